/*
 * Drives saving, printing, updating and deleting of an opening-balances finance transaction on top
 * of FinanceMasterTransaction. The constructor builds the screen functionality list once, and
 * every save, update and delete step passes that list along. A save runs SaveProcess, which
 * validates, commits pending row edits and calls SavingTransaction. SavingTransaction builds the
 * query, checks the transaction id, runs the query and sets authorization status. Print and update
 * reuse SaveProcess or UpdateProcess, then print, clear or refresh the screen.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using TalleTor.LandevelDesigner;
using ZendaVan.LandevelDesigner;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;

namespace Landevel.FinERP.Transactions
{
    public class FinERPOpeningBalancesUC : FinanceMasterTransaction
    {
        /// <summary>
        /// Functionality from FinERPOpeningBalancesDesign plus any extra entries in _configData;
        /// built once in the constructor and reused by save, update and delete.
        /// </summary>
        private List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public FinERPOpeningBalancesUC(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            screenFunctionalityList = new FinERPOpeningBalancesDesign(this).Functionality(_configData);
            // The design's own entries come first, and configured entries are appended only when
            // _configData supplies a list, so a null list adds nothing.
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // KeyboardNavigationMode.None allows no keyboard navigation inside the tab control, so
            // Tab does not move focus among its children.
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

        /// <summary>
        /// Clears the screen only after a successful save; the return value is 1 either way, so
        /// callers cannot learn the outcome from it.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }
            return 1;
        }

        public override string SavingTransaction()
        {
            // The query is built before the transaction id is checked; if the check fails, null is
            // returned and SaveProcess shows its error message.
            string query = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendLine(query);
                string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                // An empty or null result from the database call counts as success for the
                // authorization step.
                if (String.IsNullOrEmpty(result))
                {
                    // Authorization status is set only when WithoutPostings equals
                    // DefaultValue.Zero, using the DrCrSum value from the grid tab's footer as the
                    // amount.
                    if (FMData.WithoutPostings == (int)DefaultValue.Zero)
                    {
                        var bfd = _fdh.GetBFD(FTabs.Grid.ToString(), _configData);
                        decimal _amt = bfd.dgFooter._footerData.GetDecimalTValue((FinColNames.DrCrSum).ToString());
                        TransAuthHelper.Instance.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, _amt);
                    }
                }
                return result;
            }
            return null;
        }

        public bool SaveProcess()
        {
            // Validation runs on the data before pending row edits are committed; the commit then
            // happens just ahead of building the query.
            if (ValidTransaction())
            {
                RowEditEndingProcessBeforeSave();
                var result = SavingTransaction();
                // Only an empty, non-null string counts as success, so a null from a failed id
                // check or from the query call lands in the error branch.
                if (result != null && result.Length == 0)
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Critical, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the row-edit-ending handling to every entry of BfdList with null sender and
        /// event args, so its effects are in place before a save or update query reads _configData.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        /// <summary>
        /// Printing happens only if the save succeeds and the id check before print passes; the
        /// screen is cleared after printing, and true is returned in every case.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }
            return true;
        }

        /// <summary>
        /// Refreshes only after a successful update; 0 is returned either way.
        /// </summary>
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
            // An _EditTransId of zero or less means no existing transaction is loaded, so nothing
            // is validated or written and no message is shown.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    RowEditEndingProcessBeforeSave();
                    string updateQuery = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(updateQuery);
                    // Unlike SaveProcess, a null result from the update query also counts as
                    // success here.
                    if (String.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Critical, "Please check the entered values.").ShowDialog();
                    }
                }
            }
            return false;
        }

        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                // Printing comes before RefreshTransaction, so it works from the values still on
                // screen.
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }

        public override int DeleteTransaction(bool showWindow)
        {
            // The outcome of DeleteTransactionProcess leads to no further step; 0 is returned
            // regardless.
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {
            }
            return 0;
        }
    }
}
