/*
 * Cash receipt transaction screen. The constructor builds a list of screen-level functionality
 * from the design class plus any configured entries, and that list feeds the insert, update and
 * delete calls. Save, print, update and update-print each first end pending row edits in every
 * grid, then validate, then run a query through GetDataBaseResultHelper, treating an empty
 * returned message as success. After a successful insert on a menu item with postings, the
 * Accounting grid's footer Amount is sent for authorization. Save and print then call
 * TransClearProcess, while the update paths call RefreshTransaction.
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
    public class FinERPCashReceiptsUC : FinanceMasterTransaction {
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public FinERPCashReceiptsUC(LandevelMenuItemData fmData) : base(fmData) {
            FMData = fmData;
            // Entries from the design class come first and configured entries are appended after
            // them; a null configured list adds nothing.
            screenFunctionalityList = new FinERPCashReceiptsDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // KeyboardNavigationMode.None stops the Tab key from moving focus within the tab
            // control.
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

        public override bool ValidTransaction() {
            if (base.ValidTransaction()) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 1 whether or not the save succeeded; SaveProcess has already shown any error.
        /// </summary>
        public override int SaveTransaction() {
            #region "Saving Process"

            if (SaveProcess())
                TransClearProcess();

            #endregion

            return 1;
        }

        public override string SavingTransaction() {
            // The insert query is built before the transaction id is checked; when the check fails
            // nothing runs and a non-empty message is returned.
            string query = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);

            if (_fdh.CheckTransId(_viewModel._transId)) {
                var execQuery = new StringBuilder();
                execQuery.AppendLine(query);
                string strMsg = new GetDataBaseResultHelper().ExecuteQueryFromDB(execQuery.ToString());

                #region "Transaction Authorization"

                if (string.IsNullOrEmpty(strMsg))
                {
                    // Authorization is requested only for menu items with postings, and only after
                    // the insert returned no message.
                    if (FMData.WithoutPostings == 0) { 
                        // The amount comes from the footer total of the Accounting tab's grid, not
                        // from the header.
                        BFD _tempBfd = _fdh.GetBFD(FTabs.Accounting.ToString(), _configData);
                        decimal amount = _tempBfd.dgFooter._footerData.GetDecimalTValue(FColumnNames.Amount.ToString());
                        var _transAuth = new TransAuthHelper();
                        _transAuth.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, amount);
                    }
                }
            
                #endregion

                return strMsg;
            }
            return "Transaction id check failed.";
        }

        /// <summary>
        /// Row edits are ended before validation so that validation and the query see committed
        /// grid rows. When validation fails nothing is shown here. When the query returns a
        /// non-empty message, one generic error box is shown and false is returned.
        /// </summary>
        public bool SaveProcess() {
            RowEditEndingProcessBeforeSave();
            if (ValidTransaction()) {
                string strMsg = SavingTransaction();
                if (string.IsNullOrEmpty(strMsg)) {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
            }
            return false;
        }

        /// <summary>
        /// Passes null sender and args, so RowEditEndingProcess must not rely on them for this
        /// call.
        /// </summary>
        void RowEditEndingProcessBeforeSave() {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        public override bool PrintTransaction() {
            if (SaveProcess()) {
                // A saved transaction is printed and cleared only if this check passes; otherwise
                // it stays saved, on screen and unprinted. PrintTransaction returns true in every
                // case.
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo)) {
                    var objLandevelPrint = new LandevelTransPrintProcess();
                    objLandevelPrint.PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }
            return true;
        }

        public override int UpdateTransaction() {
            if (UpdateProcess()) {
                RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// Requires an edit transaction id above zero; with 0 or a negative id it returns false
        /// without any message or validation.
        /// </summary>
        bool UpdateProcess() {
            RowEditEndingProcessBeforeSave();
            if (_configData._editTransDetails._EditTransId > 0) {
                if (ValidTransaction()) {
                    string query = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData,
                                                                                   _configData._editTransDetails._EditTransId,
                                                                                   screenFunctionalityList, FMData);
                    // As with saving, an empty message from the database helper means the update
                    // query succeeded.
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
            if (UpdateProcess()) {
                var objLandevelPrint = new LandevelTransPrintProcess();
                objLandevelPrint.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// The result of DeleteTransactionProcess changes nothing here; 0 is returned whatever it
        /// reports.
        /// </summary>
        public override int DeleteTransaction(bool showWindow) {
            int flag = DeleteTransactionProcess(screenFunctionalityList, showWindow);
            if (flag == 1) {
            }
            return 0;
        }

        #endregion
    }
}
