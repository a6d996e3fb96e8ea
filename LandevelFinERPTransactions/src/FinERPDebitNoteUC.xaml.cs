/*
 * Handles a debit note screen in the shared save, update, print and delete flow. It adds one rule:
 * the header bill value must be at least the header's adjusted amount before anything is written.
 * The BA header button passes the header data to the bill-adjustment helper with the debit pending
 * type, then recomputes the bill value from the BodyControls grid. The footer Amount total of that
 * same grid goes to authorization after a successful insert. Save clears the screen on success,
 * and print saves, checks the id, then prints and clears. Update paths need an edit transaction id
 * and refresh the screen afterwards.
 */
using System.Collections.Generic;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text;

namespace Landevel.FinERP.Transactions {
    /// <summary>
    /// Debit note screen; the same as the credit note screen, except that its bill-adjustment
    /// dialog uses the debit pending type.
    /// </summary>
    public class FinERPDebitNoteUC : FinanceMasterTransaction {
        /// <summary>
        /// Passed to the insert query, the update query and the delete process, so all three see
        /// the same functionality entries.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public FinERPDebitNoteUC(LandevelMenuItemData fmData) : base(fmData) {
            FMData = fmData;
            // The debit notes design supplies the first entries, and any list already in the
            // config data is appended after them.
            screenFunctionalityList = new FinERPDebitNotesDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // With KeyboardNavigationMode.None, the Tab key does not move focus among the tab
            // control's children.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        #region "Standard Methods"

        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e) {
            base.BaseTransaction_Loaded(sender, e);
        }

        public override LandevelMenuItemData FMData {
            get { return base.FMData; }
            set { base.FMData = value; }
        }

        /// <summary>
        /// Both save and update go through here, so the bill value rule also stops edits of saved
        /// notes.
        /// </summary>
        public override bool ValidTransaction() {
            if (base.ValidTransaction()) {
                // The bill value check runs only after the common checks pass.
                if (BillValueValidation())
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Both sides are read from the header data as decimals; the adjusted side is the header's
        /// BAAdjustments value.
        /// </summary>
        bool BillValueValidation() {

            // Equal values pass; a bill value of 300 against 320 adjusted is refused with a
            // notification.
            if (_configData._headerData.GetDecimalTValue(FinColNames.BillValue.ToString()) >=
                _configData._headerData.GetDecimalTValue(FinColNames.BAAdjustments.ToString()))
            {
                return true;
            }

                // This is a notification rather than an error box, and the caller adds no further
                // message for this failure.
                new CustomMessageBox(MessageType.Notification, "Given BillValue should be greater than or equal to adjusted amount.").ShowDialog();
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
            // Built before the id check, so the query is prepared even when it is never executed.
            string query = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);

            // When the transaction id check fails nothing is executed and an error message is returned.
            if (_fdh.CheckTransId(_viewModel._transId)) {
                var execQuery = new StringBuilder();
                // AppendLine makes the text sent to the database end with a line break after the
                // query.
                execQuery.AppendLine(query);
                string strMsg = new GetDataBaseResultHelper().ExecuteQueryFromDB(execQuery.ToString());

                #region "Transaction Authorization"

                // Authorization by the body grid's footer Amount total follows only a successful
                // insert, and only for menu items with postings.
                if (string.IsNullOrEmpty(strMsg))
                {
                    if (FMData.WithoutPostings == 0) { 
                        // Both this lookup and ButtonProcess use the BodyControls grid, so the
                        // authorized amount and the recalculated bill value come from the same
                        // grid.
                        BFD _tempBfd = _fdh.GetBFD(FTabs.BodyControls.ToString(), _configData);
                        decimal amount = _tempBfd.dgFooter._footerData.GetDecimalTValue(FColumnNames.Amount.ToString());
                        var _transAuth = new TransAuthHelper();
                        // For example, a footer Amount of 1800 is sent together with the menu item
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
        /// True only when validation passes and the insert returns no message; print and the screen
        /// clear depend on that true.
        /// </summary>
        public bool SaveProcess() {
            // Open row edits are ended first so validation and the query read current values.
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
        /// Returns whatever the base handler returns.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData) {
            // A null column skips the BA handling but still reaches the base handler with the
            // header data.
            if (columnData != null) {
                // Fetched before the address check, so the grid is looked up for every non-null
                // column, even when BA is not pressed.
                var _tempBfd = new LandevelDesignerHelper().GetBFD(FTabs.BodyControls.ToString(), _configData);

                // Only header columns, whose address starts with H, are handled; the base handler
                // is always called afterwards.
                if (columnData.Address.StartsWith("H")) {
                    // Only the BA column has a case; any other header column goes straight on to
                    // the base handler.
                    switch (columnData.ColumnName) {
                        case "BA":
                            // The bill value is recalculated from the body grid after the
                            // adjustment dialog closes.
                            BAButtonProcess();
                            var _finHelper = new FinCalculationHelper();
                            _finHelper.CalculateBillValue(_tempBfd, _configData);

                            break;
                    }
                }
            }
            // The header data is passed in place of the rowData argument, for header and body
            // buttons alike.
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }

        /// <summary>
        /// Builds FBillsAdjustments from the header data and the Debit pending type cast to int;
        /// the using block disposes it when the block ends.
        /// </summary>
        void BAButtonProcess() {
            using
                (var objBilladj = new FBillsAdjustments(_configData._headerData, (int)PendingType.Debit)) {
            }
        }
    }
}
