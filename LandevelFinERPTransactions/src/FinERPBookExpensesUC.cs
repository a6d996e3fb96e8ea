/*
 * Runs the expense-booking transaction screen on FinanceMasterTransaction: saving, printing,
 * updating, update-and-print, deleting and a header button for bill adjustments. Validation adds a
 * header rule on top of the base check: the bill value must not be less than the adjustments. Save
 * and update both end row edits on every grid, validate, run one query and then show a message. A
 * successful save with postings authorizes the header BillValue under the new transaction id. The
 * "BA" header button opens the adjustment object and then recalculates the bill value from the
 * Details grid.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using ZendaVan.LandevelDesigner;
using System.Windows.Input;

namespace Landevel.FinERP.Transactions
{
    /// <summary>
    /// Interaction logic for FinERPBookExpensesUC
    /// </summary>
    public class FinERPBookExpensesUC : FinanceMasterTransaction
    {
        /// <summary>
        /// Built in the constructor from the design class and then the configuration; it is reused
        /// by save, update and delete.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public FinERPBookExpensesUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            screenFunctionalityList = new FinERPBookExpensesDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null) screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // Tab navigation None on the tab control means the Tab key does not move focus through
            // it.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        public override void BaseTransaction_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            base.BaseTransaction_Loaded(sender, e);
        }

        public override LandevelMenuItemData FMData
        {
            get
            {
                return base.FMData;
            }

            set
            {
                base.FMData = value;
            }
        }

        #region TransDataValidation

        /// <summary>
        /// Passes only when the base validation and then BillValueValidation both pass; the bill
        /// check is not run if the base check fails.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                if (BillValueValidation())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Compares two header decimals. For example, BillValue 1000 with BAAdjustments 1200 fails
        /// and shows the message, while 1000 with 1000 passes because equal values are allowed.
        /// </summary>
        private bool BillValueValidation()
        {
            if (_configData._headerData.GetDecimalTValue(FinColNames.BillValue.ToString())>=
                _configData._headerData.GetDecimalTValue(FinColNames.BAAdjustments.ToString()))
            {
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.NoMessage, "Given BillValue should be greater than or equal to adjusted amount.").ShowDialog();
                return false;
            }                
        }

        #endregion

        #region Save

        /// <summary>
        /// 1 is returned on every path; the screen is cleared only after a successful SaveProcess.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                base.TransClearProcess();
            }
            return 1;
        }

        public override string SavingTransaction()
        {
            string transQry = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);

            // When the transaction id check fails, no query runs and an error text is returned,
            // so callers testing with IsNullOrEmpty do not read it as success.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder transStrBuild = new StringBuilder();
                transStrBuild.AppendLine(transQry);

                // An empty or null return means success; any text goes back to SaveProcess as the
                // error.
                string errorStr = new GetDataBaseResultHelper().ExecuteQueryFromDB(transStrBuild.ToString());

                if (string.IsNullOrEmpty(errorStr))
                {
                    if (FMData.WithoutPostings == 0)
                    {                        
                        // This screen authorizes the header BillValue rather than a grid footer
                        // total, and it does so only when WithoutPostings is 0.
                        decimal amount = _configData._headerData.GetDecimalTValue(FinColNames.BillValue.ToString());
                        TransAuthHelper transAuth = new TransAuthHelper();
                        transAuth.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, amount);
                    }
                }
                return errorStr;
            }
            else return "Transaction id check failed.";
        }
        /// <summary>
        /// Ends row edits, validates, then saves; a query error shows a generic box, while a failed
        /// bill check has already shown its own message.
        /// </summary>
        public bool SaveProcess()
        {
            // Grid edits are ended before validation so that the rule and the query use the ended
            // rows.
            RowEditEndingProcessBeforeSave();
            if (ValidTransaction())
            {
                string errorStr = SavingTransaction();
                if (string.IsNullOrEmpty(errorStr))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else

                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
            }
            return false;
        }
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }
        #endregion

        #region Print

        /// <summary>
        /// Save, then the id check on the transaction id, voucher series and number, then print and
        /// clear; true is returned even when the save fails.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    LandevelTransPrintProcess _fp = new LandevelTransPrintProcess();
                    _fp.PrintTransactionProcess(FMData, _configData, 1);
                    base.TransClearProcess();
                }
            }
            return true;
        }

        #endregion

        #region Edit, Update

        /// <summary>
        /// Refreshes only after a successful update; the return value is always 0.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                base.RefreshTransaction();
            }
            return 0;
        }
        private bool UpdateProcess()
        {
            RowEditEndingProcessBeforeSave();
            // Without an edit id above 0 the update skips validation and the query and returns
            // false.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    // The update query uses the edit id with the same functionality list as the
                    // save.
                    var updateQuery = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    string errorStr = new GetDataBaseResultHelper().ExecuteQueryFromDB(updateQuery);
                    if (string.IsNullOrEmpty(errorStr))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        #endregion

        #region UpdatePrint

        /// <summary>
        /// Prints right after a successful update, with no id check here, and then refreshes.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                LandevelTransPrintProcess _fp = new LandevelTransPrintProcess();
                _fp.PrintTransactionProcess(FMData, _configData, 1);
                base.RefreshTransaction();
            }
            return 0;
        }

        #endregion

        #region Delete

        /// <summary>
        /// 0 is returned whatever the base delete process yields.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            if (base.DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {

            }
            return 0;
        }

        #endregion

        #region ButtonProcess

        /// <summary>
        /// Acts only on header columns, whose Address starts with "H", named "BA". Every call,
        /// including a null columnData, ends in the base handler with the header data in place of
        /// rowData.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                // The Details grid is fetched before the column checks, and the bill value
                // calculation uses it.
                BFD bfdData = new LandevelDesignerHelper().GetBFD(FTabs.Details.ToString(), _configData);

                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "BA":
                                // The adjustment step runs before the recalculation, so
                                // CalculateBillValue sees whatever that step left in the header.
                                BAButtonProcess();
                                FinCalculationHelper finHelper = new FinCalculationHelper();
                                finHelper.CalculateBillValue(bfdData, _configData);
                                break;
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }

        private void BAButtonProcess()
        {            
            // Constructs the adjustment object from the header data and the BookExpAdh pending
            // type, then disposes it when the empty using block ends; any effect comes from its
            // constructor or Dispose.
            using (FBillsAdjustments fDocType = new FBillsAdjustments(_configData._headerData, Convert.ToInt32(PendingType.BookExpAdh)))
            {

            }
        }
        #endregion
    }
}
