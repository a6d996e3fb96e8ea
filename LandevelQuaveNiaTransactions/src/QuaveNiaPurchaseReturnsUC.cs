/*
 * Drives a purchase returns screen, using a functionality list built from the PRDesign layout plus
 * any list in the configuration data. Saving succeeds only on an empty database result. It then
 * sets authorization status unless postings are skipped, shows the post-save message and clears
 * the screen. Updates need an edit id above zero and refresh the screen afterwards. Header button
 * clicks are routed by column name: the BA button recalculates bill value and balance inside a
 * bills-adjustment scope for new bill pendings. Every click then goes on to the base handler with
 * the header data.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using TalleTor.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.LandevelDesigner;
using TalleTor.Helpers;
using System;

namespace Landevel.QuaveNia.Transactions
{
    public class QuaveNiaPurchaseReturnsUC : QuaveNiaPurchaseMasterTransaction
    {
        /// <summary>
        /// Holds the PRDesign entries first, then any entries from _configData; it is handed to the
        /// insert, update and delete query builders.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public QuaveNiaPurchaseReturnsUC(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            screenFunctionalityList = new PRDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // Sets Tab navigation on the tab control to None, so the Tab key does not move focus
            // through it or its children.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }
        public override void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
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
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                return true;
            }
            return false;
        }
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }
            // Returns 1 whether or not saving succeeded; the screen is cleared only on success, so
            // the entered values stay for correction after a failure.
            return 1;
        }
        public override string SavingTransaction()
        {
            // The query is built before the id check, so it is built even when the check fails and
            // null is returned.
            string commonItemQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                System.Text.StringBuilder sqlQuery = new System.Text.StringBuilder();
                sqlQuery.AppendLine(commonItemQuery);
                string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sqlQuery.ToString());
                // An empty result means the query succeeded; authorization status is then set from
                // the header's net amount unless WithoutPostings is non-zero.
                if (string.IsNullOrEmpty(result))
                {
                    if (FMData.WithoutPostings == 0)
                    {
                        decimal transNetAmount = _configData._headerData.GetDecimalTValue(FColumnNames.TransNetAmount.ToString());
                        new TransAuthHelper().SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, transNetAmount);
                    }
                }
                return result;
            }
            return null;
        }
        /// <summary>
        /// Runs validation, the save and the post-save message but not the clear, which
        /// SaveTransaction and PrintTransaction each do themselves.
        /// </summary>
        public bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string transSaveResult = SavingTransaction();
                // A null result from a failed id check does not count as success here; only an
                // empty result does.
                if (transSaveResult != null && transSaveResult.Length == 0)
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                {
                    new CustomMessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }
        /// <summary>
        /// Prints and clears only after a successful save and a passing CheckTransIdBeforePrint;
        /// returns true even when nothing was saved or printed.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, (int)LandevelEnums.PrintTypes.Print);
                    TransClearProcess();
                }
            }
            return true;
        }
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }
        private bool UpdateProcess()
        {
            // Nothing runs unless _EditTransId is above 0; an empty update result counts as
            // success and triggers the post-update message.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string queryValue = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    string transUpdateResult = new GetDataBaseResultHelper().ExecuteQueryFromDB(queryValue);
                    if (string.IsNullOrEmpty(transUpdateResult))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(LandevelEnums.MessageType.Error, "Please check the entered values.").ShowDialog();
                    }
                }
            }
            return false;
        }
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, (int)LandevelEnums.PrintTypes.Print);
                RefreshTransaction();
            }
            return 0;
        }
        public override int DeleteTransaction(bool showWindow)
        {
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == (int)LandevelEnums.ProcessResults.Success)
            {

            }
            return 0;
        }
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), _configData);
                // Only columns whose Address starts with "H" are routed by name; Address must not
                // be null here.
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "BA":
                            BAButtonProcess();
                            break;
                    }
                }
            }
            // Runs for every click, BA included; the base receives _configData._headerData rather
            // than the rowData argument.
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }
        private void BAButtonProcess()
        {
            // The bills-adjustment object is built from the header data with the NewBillPending
            // type. Bill value and balance are recalculated while it exists, and it is disposed
            // when the block ends.
            using (new FBillsAdjustments(_configData._headerData, Convert.ToInt32(LandevelEnums.PendingType.NewBillPending)))
            {
                new QuaveNiaCalculationHelper().CalculateBillValueAndBalance(_configData);
            }
        }
    }
}
