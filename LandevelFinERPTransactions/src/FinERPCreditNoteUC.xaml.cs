/*
 * Credit note transaction screen. Save, print, update and delete follow the same sequence: end row
 * edits, validate, run the query and treat an empty message as success. Validation also requires
 * the header BillValue to be at least the header BAAdjustments. A header button for the BA column
 * constructs and disposes a bill-adjustments object for pending credits and then recalculates the
 * bill value from the body grid. After a successful insert with postings, authorization uses the
 * footer Amount of the body grid.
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
    public class FinERPCreditNoteUC : FinanceMasterTransaction {
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public FinERPCreditNoteUC(LandevelMenuItemData fmData) : base(fmData) {
            FMData = fmData;
            // The design class's functionality list comes first; any configured entries are
            // appended, and a null configured list is skipped.
            screenFunctionalityList = new FinERPCreditNotesDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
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
        /// The bill check runs only after base validation passes, so its notification appears only
        /// for data that is otherwise valid.
        /// </summary>
        public override bool ValidTransaction() {
            if (base.ValidTransaction()) {
                if (BillValueValidation())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Compares two header values. Equality passes: BillValue 500 with BAAdjustments 500
        /// returns true, while BillValue 499.99 shows the notification and returns false.
        /// </summary>
        bool BillValueValidation() {

            if (_configData._headerData.GetDecimalTValue(FinColNames.BillValue.ToString()) >=
                _configData._headerData.GetDecimalTValue(FinColNames.BAAdjustments.ToString()))
            {
                return true;
            }
            
                new CustomMessageBox(MessageType.Notification,"Given BillValue should be greater than or equal to adjusted amount.").ShowDialog();
                return false;
            
        }

        public override int SaveTransaction() {
            #region "Saving Process"

            // Returns 1 even when SaveProcess failed, so callers cannot tell success from this
            // value.
            if (SaveProcess())
                TransClearProcess();

            #endregion

            return 1;
        }

        public override string SavingTransaction() {
            string query = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);

            if (_fdh.CheckTransId(_viewModel._transId)) {
                var execQuery = new StringBuilder();
                execQuery.AppendLine(query);
                string strMsg = new GetDataBaseResultHelper().ExecuteQueryFromDB(execQuery.ToString());

                #region "Transaction Authorization"

                // Authorization is requested only after the insert succeeds, using the body grid's
                // footer Amount total, and is skipped when the menu item is without postings.
                if (string.IsNullOrEmpty(strMsg))
                {
                    if (FMData.WithoutPostings == 0) { 
                        BFD _tempBfd = _fdh.GetBFD(FTabs.TabBody.ToString(), _configData);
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
        /// Row edits are ended first so that the bill check and the query use committed values. A
        /// failed validation has already shown its own message, so the generic error box appears
        /// only when the query returns a message.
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

        void RowEditEndingProcessBeforeSave() {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        public override bool PrintTransaction() {
            if (SaveProcess()) {
                // If the id check fails after a successful save, the transaction is neither
                // printed nor cleared, and true is still returned.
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

        bool UpdateProcess() {
            RowEditEndingProcessBeforeSave();
            // Updating is only possible for a loaded existing transaction, meaning an edit id
            // above zero; otherwise it returns false silently, before validation.
            if (_configData._editTransDetails._EditTransId > 0) {
                if (ValidTransaction()) {
                    string query = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData,
                                                                                   _configData._editTransDetails._EditTransId,
                                                                                   screenFunctionalityList, FMData);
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
            // Printing happens only after a successful update, and the screen is refreshed rather
            // than cleared afterwards.
            if (UpdateProcess()) {
                var objLandevelPrint = new LandevelTransPrintProcess();
                objLandevelPrint.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }

        public override int DeleteTransaction(bool showWindow) {
            // Whatever DeleteTransactionProcess returns, this method returns 0.
            int flag = DeleteTransactionProcess(screenFunctionalityList, showWindow);
            if (flag == 1) {
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// Only columns whose Address starts with "H" and whose name is "BA" get extra handling.
        /// The base ButtonProcess is always called afterwards, and it receives the header data
        /// rather than rowData.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData) {
            if (columnData != null) {
                // The body grid is fetched for every non-null column, though only the BA case uses
                // it.
                var _tempBfd = new LandevelDesignerHelper().GetBFD(FTabs.TabBody.ToString(), _configData);

                if (columnData.Address.StartsWith("H")) {
                    switch (columnData.ColumnName) {
                        case "BA":
                            BAButtonProcess();
                            var _finHelper = new FinCalculationHelper();
                            // The bill value is recalculated from the body grid only after the
                            // adjustments object has been created and disposed.
                            _finHelper.CalculateBillValue(_tempBfd, _configData);

                            break;
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }

        /// <summary>
        /// The using block has an empty body, so any effect comes from FBillsAdjustments'
        /// constructor and Dispose. It receives the header data and the Credit pending type as an
        /// int.
        /// </summary>
        void BAButtonProcess() {
            using
                (var objBilladj = new FBillsAdjustments(_configData._headerData, (int)PendingType.Credit)) {
            }
        }
    }
}
