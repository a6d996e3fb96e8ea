/*
 * Handles a contra entry voucher screen. The constructor builds one functionality list, and the
 * save, update and delete paths all pass it on. Each save or update first ends open grid edits,
 * then validates, then runs a single query, and shows an error box when the database returns text.
 * A successful insert requests authorization for the Accounting footer Amount total, unless the
 * menu item is without postings. Print saves first and clears the screen after printing. Update
 * and update-print need an edit transaction id and refresh the screen instead of clearing it.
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
using System.Windows;
using System.Windows.Input;
using System.Text;

namespace Landevel.FinERP.Transactions {
    /// <summary>
    /// Screen for contra entry vouchers; it works the same way as cash receipts, with authorization
    /// by the Accounting footer Amount total.
    /// </summary>
    public class FinERPContraEntriesUC : FinanceMasterTransaction {
        /// <summary>
        /// Passed to the insert query, the update query and the delete process, so an entry added
        /// here reaches all three.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public FinERPContraEntriesUC(LandevelMenuItemData fmData) : base(fmData) {
            // Stored through the FMData override below, which writes straight to the base
            // property.
            FMData = fmData;
            // The design's own functionality list comes first and any list already held in the
            // config data is appended after it.
            screenFunctionalityList = new FinERPContraEntriesDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // With KeyboardNavigationMode.None, the Tab key does not move focus among the tab
            // control's children.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        #region "Standard Methods"

        /// <summary>
        /// Passes the load event to the base screen unchanged; no contra-specific setup happens on
        /// load.
        /// </summary>
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e) {
            base.BaseTransaction_Loaded(sender, e);
        }

        /// <summary>
        /// Both accessors forward to the base property, so this class and the base screen read the
        /// same menu item data.
        /// </summary>
        public override LandevelMenuItemData FMData {
            get { return base.FMData; }
            set { base.FMData = value; }
        }

        /// <summary>
        /// Contra entries add no checks of their own; the result is exactly the base checks'
        /// result.
        /// </summary>
        public override bool ValidTransaction() {
            if (base.ValidTransaction()) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 1 whether or not the save worked; success shows only as the cleared screen and
        /// the after-save message.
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
            // Built before the id check, so the query is prepared even when it is never executed.
            string query = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);

            // When the transaction id check fails nothing is executed and a message is returned.
            if (_fdh.CheckTransId(_viewModel._transId)) {
                // AppendLine makes the text sent to the database end with a line break after the
                // query.
                var execQuery = new StringBuilder();
                execQuery.AppendLine(query);
                string strMsg = new GetDataBaseResultHelper().ExecuteQueryFromDB(execQuery.ToString());

                #region "Transaction Authorization"

                // Authorization is requested only after a successful insert, and only for menu
                // items with postings.
                if (string.IsNullOrEmpty(strMsg))
                {
                    if (FMData.WithoutPostings == 0) { 
                        BFD _tempBfd = _fdh.GetBFD(FTabs.Accounting.ToString(), _configData);
                        decimal amount = _tempBfd.dgFooter._footerData.GetDecimalTValue(FColumnNames.Amount.ToString());
                        var _transAuth = new TransAuthHelper();
                        // For example, a footer Amount of 2500 is sent together with the menu item
                        // id and the transaction id that was just inserted.
                        _transAuth.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, amount);
                    }
                }
            
                #endregion

                return strMsg;
            }
            // A non-empty result, so SaveProcess shows its error box instead of the after-save
            // message.
            return "Transaction id check failed.";
        }

        /// <summary>
        /// True only when validation passes and the insert returns no message; that true is what
        /// lets save clear the screen and print go ahead.
        /// </summary>
        public bool SaveProcess() {
            // Open row edits in all grids are committed before validation reads their values.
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
            // Also reached when validation fails, and in that case this error box is not shown.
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
                // Printing needs the saved transaction to be found again by id, series and voucher
                // number.
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo)) {
                    var objLandevelPrint = new LandevelTransPrintProcess();
                    objLandevelPrint.PrintTransactionProcess(FMData, _configData, 1);
                    // The screen is cleared only when both the save and the print check succeed; a
                    // failed check leaves the saved values on screen.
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
            // Without an edit transaction id above zero the update does nothing and returns false.
            if (_configData._editTransDetails._EditTransId > 0) {
                if (ValidTransaction()) {
                    // The update query is keyed by the edit transaction id, while the insert uses
                    // the view model's transaction id.
                    string query = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData,
                                                                                   _configData._editTransDetails._EditTransId,
                                                                                   screenFunctionalityList , FMData);
                    // Runs the update directly, with no transaction id check and no authorization
                    // request as on the insert path.
                    string strMsg = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
                    if (string.IsNullOrEmpty(strMsg)) {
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
            // The functionality list built in the constructor goes to the shared delete process,
            // along with the showWindow flag.
            int flag = DeleteTransactionProcess(screenFunctionalityList, showWindow);
            if (flag == 1) {
            }
            return 0;
        }
        #endregion
    }
}
