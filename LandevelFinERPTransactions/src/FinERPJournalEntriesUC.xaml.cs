/*
 * Handles a journal voucher screen through the shared save, update, print and delete flow. It adds
 * a balance rule: the Accounting footer's Debit and Credit totals must be equal. Otherwise a
 * notification with their absolute gap stops the save or update. After a successful insert, for
 * menu items with postings, authorization is requested for the Accounting footer DrCrSum value
 * rather than Amount. Print saves first and prints only when the saved voucher is found again by
 * id, series and number. Updates need an edit transaction id and refresh the screen.
 */
using System.Collections.Generic;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Windows;
using System.Windows.Input;
using System.Text;

namespace Landevel.FinERP.Transactions {
    /// <summary>
    /// Journal voucher screen; on top of the common checks, total debits must equal total credits,
    /// and authorization uses the DrCrSum footer total.
    /// </summary>
    public class FinERPJournalEntriesUC : FinanceMasterTransaction {
        /// <summary>
        /// Passed to the insert query, the update query and the delete process, so all three see
        /// the same functionality entries.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public FinERPJournalEntriesUC(LandevelMenuItemData fmData) : base(fmData) {
            FMData = fmData;
            // The journal entries design supplies the first entries, and any list already in the
            // config data is appended after them.
            screenFunctionalityList = new FinERPJournalEntriesDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // With KeyboardNavigationMode.None, the Tab key does not move focus among the tab
            // control's children.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        #region "Standard Methods"

        /// <summary>
        /// Passes the load event to the base screen unchanged.
        /// </summary>
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e) {
            base.BaseTransaction_Loaded(sender, e);
        }

        public override LandevelMenuItemData FMData {
            get { return base.FMData; }
            set { base.FMData = value; }
        }

        /// <summary>
        /// Save and update both call this, so an unbalanced voucher can be neither inserted nor
        /// updated.
        /// </summary>
        public override bool ValidTransaction() {
            if (base.ValidTransaction()) {
                // The debit and credit balance is checked only once the common checks pass.
                if (ValidTransactionValues())
                {
                    return true;
                }
            }
            return false ;
        }

        /// <summary>
        /// Returns the balance check's result unchanged; unlike that check, this method is public.
        /// </summary>
        public bool ValidTransactionValues() {
            if (ValidateDebitCreditValue())
                return true;
            return false;
        }

        /// <summary>
        /// Returns 1 whether or not the save worked; only the cleared screen and the after-save
        /// message show success.
        /// </summary>
        public override int SaveTransaction() {
            #region "Saving Process"

            if (SaveProcess())
                TransClearProcess();


            #endregion

            return 1;
        }

        /// <summary>
        /// Returns null or empty on success and message text otherwise; SaveProcess treats any
        /// non-empty text as a failure.
        /// </summary>
        public override string SavingTransaction() {
            string query = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);

            if (_fdh.CheckTransId(_viewModel._transId)) {
                // When the transaction id check fails nothing is executed and a message is returned.
                var execQuery = new StringBuilder();
                // AppendLine makes the text sent to the database end with a line break after the
                // query.
                execQuery.AppendLine(query);
                string strMsg = new GetDataBaseResultHelper().ExecuteQueryFromDB(execQuery.ToString());

                #region "Transaction Authorization"

                if (string.IsNullOrEmpty(strMsg))
                {
                    if (FMData.WithoutPostings == 0)
                    {
                        // The same Accounting grid the balance check reads, so the authorized
                        // value comes from the footer that was just validated.
                        BFD _tempBfd = _fdh.GetBFD(FTabs.Accounting.ToString(), _configData);
                        // Unlike the other voucher screens, the authorized amount is the DrCrSum
                        // footer value, not Amount.
                        decimal amount = _tempBfd.dgFooter._footerData.GetDecimalTValue(FinColNames.DrCrSum.ToString());
                        var _transAuth = new TransAuthHelper();
                        // For example, a DrCrSum footer value of 1200 is sent together with the
                        // menu item id and the transaction id that was just inserted.
                        _transAuth.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, amount);
                    }
                }
            
                #endregion

                return strMsg;
            }
            // Any non-empty text makes SaveProcess show its error box; this wording is not
            // displayed there.
            return "Invalid transaction id.";
        }

        public bool SaveProcess() {
            // Open row edits are ended first so the footer debit and credit totals are current
            // when they are compared.
            RowEditEndingProcessBeforeSave();
            if (ValidTransaction()) {
                string strMsg = SavingTransaction();
                if (string.IsNullOrEmpty(strMsg)) {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                // Shown both for a database message and for a failed id check; the returned text
                // itself is not displayed.
                new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
            }
            return false;
        }

        void RowEditEndingProcessBeforeSave() {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                // Null sender and event arguments are passed, so the row-edit ending runs for each
                // grid without a real edit event.
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        /// <summary>
        /// Returns true in every case, even when the save or the id check fails.
        /// </summary>
        public override bool PrintTransaction() {
            if (SaveProcess()) {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo)) {
                    var objLandevelPrint = new LandevelTransPrintProcess();
                    objLandevelPrint.PrintTransactionProcess(FMData, _configData, 1);
                    // The screen is cleared only when both the save and the print check succeed.
                    TransClearProcess();
                }
            }
            return true;
        }

        /// <summary>
        /// Returns 0 in every case; on success the screen is refreshed rather than cleared.
        /// </summary>
        public override int UpdateTransaction() {
            if (UpdateProcess()) {
                RefreshTransaction();
            }
            return 0;
        }

        bool UpdateProcess() {
            // Grid edits are ended even when the id check below then stops the update.
            RowEditEndingProcessBeforeSave();
            // Update needs an edit transaction id above zero; otherwise nothing runs.
            if (_configData._editTransDetails._EditTransId > 0) {
                if (ValidTransaction()) {
                    // The update query is keyed by the edit transaction id, while the insert uses
                    // the view model's transaction id.
                    string query = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData,
                                                                                   _configData._editTransDetails._EditTransId,
                                                                                   screenFunctionalityList, FMData);
                    // Runs the update directly, with no transaction id check and no authorization
                    // request as on the insert path.
                    string strMsg = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
                    if (string.IsNullOrEmpty(strMsg))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        public override int UpdatePrintTransaction() {
            // Prints right after a successful update, without the CheckTransIdBeforePrint step
            // that print-after-save uses, then refreshes the screen.
            if (UpdateProcess()) {
                var objLandevelPrint = new LandevelTransPrintProcess();
                objLandevelPrint.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }

        public override int DeleteTransaction(bool showWindow) {
            // The constructor's functionality list goes to the shared delete process, along with
            // the showWindow flag.
            int flag = DeleteTransactionProcess(screenFunctionalityList, showWindow);
            if (flag == 1) {
            }
            return 0;
        }

        #endregion
        /// <summary>
        /// Compares the Debit and Credit totals in the Accounting footer for exact equality.
        /// </summary>
        bool ValidateDebitCreditValue()
        {
            BFD _bfd = _fdh.GetBFD(FTabs.Accounting.ToString(), _configData);

            // Both totals come from the footer, so they only reflect rows whose edits have been
            // ended.
            decimal debit = _bfd.dgFooter._footerData.GetDecimalTValue(FinColNames.Debit.ToString());
            decimal credit = _bfd.dgFooter._footerData.GetDecimalTValue(FinColNames.Credit.ToString());
            // The comparison is exact, with no rounding tolerance: 100.00 against 99.99 is refused
            // with a gap of 0.01.
            if (debit == credit) {
                return true;
            }
            // The message gives the absolute gap; for example, debits of 1000 and credits of 950
            // report 50.
            new CustomMessageBox(MessageType.Notification, "Total Debits and Credits Should be equal." + "The Diffrence is " + Math.Abs(debit - credit)+ ".").ShowDialog();
            // Returns false after the notification; SaveProcess and UpdateProcess then add no
            // error box of their own.
            return false;
        }
    }
}
