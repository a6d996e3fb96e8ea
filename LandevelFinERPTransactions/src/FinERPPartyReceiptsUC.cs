/*
 * Implements the party receipts entry screen on top of FinanceMasterTransaction. It saves, prints,
 * updates and deletes a receipt voucher, and it handles the header bills adjustment button. Every
 * save, print, update and update-print first ends pending grid row edits and then passes through
 * ValidTransaction, which adds the header amount check to the base checks. A successful save runs
 * the insert query and may then set authorization from the header Amount. A successful update
 * refreshes the screen instead of clearing it. The functionality list built in the constructor is
 * the shared state that the insert, update and delete paths all read.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using GarlaRex.Rules;
using ZendaVan.BriroRen.Helpers;
using TalleTor.LandevelDesigner;
using ZendaVan.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Constants;

namespace Landevel.FinERP.Transactions
{
    /// <summary>
    /// Party receipts screen. It matches payments except that bills are matched as pending
    /// receipts.
    /// </summary>
    public class FinERPPartyReceiptsUC : FinanceMasterTransaction
    {
        /// <summary>
        /// Built once in the constructor and never replaced. The same list feeds the insert query,
        /// the update query and the delete process, so an entry added here affects all three.
        /// </summary>
        private List<ScreenLevelFunctionalityData> screenFunctionalityList;

        public FinERPPartyReceiptsUC(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            // The receipts design gets this screen instance and the config data. Any config
            // entries are appended after the design's own entries, so the design's entries keep
            // their order at the front.
            screenFunctionalityList = new FinERPPartyReceiptsDesign(this).Functionality(_configData);
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
            // With mode None, pressing Tab does not move focus among the elements inside the tab
            // control.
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

        /// <summary>
        /// The amount check, and its warning dialog, run only after the base checks pass.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (base.ValidTransaction())
            {
                if (AmountValidation())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fails when the HAmount is less than BAAdjustments. For example, 300 against 350 adjusted
        /// is rejected, while 350 against 350 passes.
        /// </summary>
        private bool AmountValidation()
        {
            // Both sides are read from the header data as decimals. Equal values pass, so a
            // receipt used in full against bills is accepted. Any excess of HAmount over the
            // adjusted total is not limited here.
            if (_configData._headerData.GetDecimalTValue((FinColNames.HAmount).ToString()) >= _configData._headerData.GetDecimalTValue((FinColNames.BAAdjustments).ToString()))
            {
                return true;
            }
            else
            {
                new CustomMessageBox(MessageType.Warning, "Given amount should be greater than or equal to adjusted amount.").ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// Always returns 1. Clearing happens only after a successful save.
        /// </summary>
        public override int SaveTransaction()
        {
            // SaveProcess shows its own success or error message, so a caller cannot tell success
            // from failure by the constant 1.
            if (SaveProcess())
            {
                TransClearProcess();
            }
            return 1;
        }

        /// <summary>
        /// Returns null when the transaction id check fails. An empty result means success, and
        /// authorization is then set from the header Amount when WithoutPostings is zero.
        /// </summary>
        public override string SavingTransaction()
        {
            // The query is built before the transaction id check, so it is prepared even when the
            // check then fails and nothing is executed.
            string query = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            // A failed check returns null, and SaveProcess reports that the same way as a failed
            // query.
            if (_fdh.CheckTransId(_viewModel._transId))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // The StringBuilder only appends the query followed by a line break before
                // execution.
                sb.AppendLine(query);
                string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
                // Null or empty text is success. Any other text is handed back unchanged as the
                // failure result.
                if (String.IsNullOrEmpty(result))
                {
                    if (FMData.WithoutPostings == (int)DefaultValue.Zero)
                    {
                        // Authorization uses the Amount column, not HAmount, which is the column
                        // the amount validation compares.
                        decimal _amt = _configData._headerData.GetDecimalTValue((FinColNames.Amount).ToString());
                        TransAuthHelper.Instance.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, _amt);
                    }
                }
                return result;
            }
            return null;
        }

        public bool SaveProcess()
        {
            // Row edits are committed before validation so the amount check sees final values.
            RowEditEndingProcessBeforeSave();
            if (ValidTransaction())
            {
                var result = SavingTransaction();
                // A null from the id check and a non-empty database result both end at the
                // critical message below.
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

        private void RowEditEndingProcessBeforeSave()
        {
            // Every grid in BfdList has its edit ended. The null sender and event arguments show
            // this is called directly, not from a grid event.
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        /// <summary>
        /// Prints only after a successful save whose voucher is found. It always returns true.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                // If the saved voucher is not found by id, series and number, nothing is printed
                // and the screen is not cleared, although the save has already gone through.
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    // Uses the same print call, with 1 as its last argument, as the update-print
                    // path.
                    new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }
            return true;
        }

        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                // After an update the screen is refreshed, while a save clears it with
                // TransClearProcess.
                RefreshTransaction();
            }
            // Returns 0 whether the update succeeded or failed.
            return 0;
        }

        /// <summary>
        /// Pending row edits are committed even when there is no edit id.
        /// </summary>
        private bool UpdateProcess()
        {
            RowEditEndingProcessBeforeSave();
            // An edit id of zero or less skips validation and the query and returns false without
            // showing any message.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    // The update query is built from the edit id and the same functionality list
                    // used for inserting.
                    string updateQuery = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(updateQuery);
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
                // Printing happens only after a successful update, and it comes before the
                // refresh.
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }

        public override int DeleteTransaction(bool showWindow)
        {
            // The delete result is compared with 1, but the empty branch does nothing. How
            // showWindow is used is left to the base process.
            if (DeleteTransactionProcess(screenFunctionalityList, showWindow) == 1)
            {
            }
            return 0;
        }

        #region ForBillsAdjustmentsUtilization

        /// <summary>
        /// Only header columns, whose address starts with "H", handle the bills adjustment button.
        /// Bill values are recalculated afterwards, and the base handler always runs with the
        /// header data.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            // A null columnData skips the bills logic but still reaches the base handler below.
            if (columnData != null)
            {
                // The grid data is fetched for every non-null column, even when no recalculation
                // follows.
                var bfd = new LandevelDesignerHelper().GetBFD(FTabs.Grid.ToString(), _configData);
                // Grid and other non-header addresses go straight to the base handler.
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        // Matches the ColumnName that the FinBillsAdjustment column definition
                        // sets.
                        case nameof(FinColNames.BA):
                            BAButtonProcess();
                            // Recalculation runs after the adjustment window has been disposed,
                            // against the grid data fetched above.
                            FinCalculationHelper.Instance.CalculateBillValue(bfd, _configData);
                            break;
                    }
                }
            }
            // The base handler's return value is passed back unchanged.
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }

        private void BAButtonProcess()
        {
            // Opens bills adjustment for pending receipts and disposes it on return.
            using (new FBillsAdjustments(_configData._headerData, (int)PendingType.Receipt))
            {

            }
        }
        #endregion
    }
}
