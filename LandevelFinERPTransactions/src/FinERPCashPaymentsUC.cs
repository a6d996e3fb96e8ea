/*
 * Handles saving, printing, updating, update-and-print and deleting for a cash payment-style
 * finance transaction screen on FinanceMasterTransaction. The constructor builds a functionality
 * list, and the save query, the update query and the base delete process all take it. Save and
 * update each end row edits on every grid, validate through the base rules, run one query and show
 * the matching message. When postings apply, a successful save sends the Details footer Amount and
 * the transaction id to TransAuthHelper.
 */
using TalleTor.Constants;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Text;
using GarlaRex.ControlFactory;
using ZendaVan.LandevelDesigner;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using GarlaRex.Helpers;
using TalleTor.Helpers;

namespace Landevel.FinERP.Transactions
{
    public class FinERPCashPaymentsUC : FinanceMasterTransaction
    {
        /// <summary>
        /// Design-class entries followed by any configuration entries; it is set once and shared by
        /// save, update and delete.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public FinERPCashPaymentsUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;

            screenFunctionalityList = new FinERPCashPaymentsDesign(this).Functionality(_configData);
            // The configuration list is appended only if it is not null, after the design entries.
            if (_configData.screenFunctionalityList != null) screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // Setting the mode to None stops the Tab key from moving focus through the tab
            // control.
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

        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                return true;
            }
            else
                return false;
        }

        #endregion

        #region Save

        /// <summary>
        /// Clears the screen only after a successful SaveProcess; 1 is returned either way.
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

            // When the transaction id check fails, no query runs and an error text is returned, so
            // callers testing with IsNullOrEmpty do not read it as success.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                StringBuilder transStrBuild = new StringBuilder();
                transStrBuild.AppendLine(transQry);

                // The helper returns error text; a null or empty string means the query succeeded.
                string errorStr = new GetDataBaseResultHelper().ExecuteQueryFromDB(transStrBuild.ToString());

                if (string.IsNullOrEmpty(errorStr))
                {
                    // Authorization is set only after a successful query and only when
                    // WithoutPostings is 0.
                    if (FMData.WithoutPostings == 0)
                    {
                        BFD bfdDetails = _fdh.GetBFD(FTabs.Details.ToString(), _configData);
                        // The amount is the Amount value held in the Details grid's footer data.
                        decimal amount = bfdDetails.dgFooter._footerData.GetDecimalTValue(FColumnNames.Amount.ToString());
                        TransAuthHelper transAuth = new TransAuthHelper();
                        transAuth.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, amount);
                    }
                }
                return errorStr;
            }
            else return "Transaction id check failed.";
        }

        /// <summary>
        /// Runs in order: end row edits, validate, save, then message. It returns false for a
        /// failed validation or a query error, and only the query error shows a box here.
        /// </summary>
        public bool SaveProcess()
        {
            // Ending row edits first means validation and the query work on the rows as ended.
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
        /// Print requires a successful save and a passing id check on the transaction id, voucher
        /// series and number; the method returns true on every path.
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
        /// Refreshes only when UpdateProcess returns true; 0 is returned on every path.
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
            // Only a loaded transaction with an edit id above 0 goes on to validation and the
            // update query; otherwise false is returned.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    // The update is keyed by the edit id and shares the functionality list used by
                    // the save query.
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
        /// Prints straight after a successful update, with no id check, then refreshes.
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
    }
}
