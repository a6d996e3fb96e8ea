/*
 * Runs a WPF card settlement transaction screen. The constructor builds it in a fixed order:
 * system columns, view model, screen configuration, main grid, header and body design, then the
 * default round-off account. Remaining screen loading waits for the Loaded event. In the first
 * body grid (B1), rows flagged Settled drive the header's PendingBalance and BalanceTotal. On
 * save, those same rows each add an FPendingBranch insert after the header query, and both run in
 * one database call. The host window calls the interface methods here, and several of them just
 * return 0. All members share _viewModel and _configData.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Views.Designs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.BriroRen.Views.Sales
{
    //This interfaces will be mandatory. By implementing all below interface for passing functions to global window
    //Example: Save button will call SaveTransaction()
    public class DALDEFENCardSettlementUC : UserControl, IMenuItem, IFusilTransaction, ITransactionControls
    {
        /// <summary>
        /// Shared by every member. It holds the main grid, the helpers (_dh, _fsh, _th, _valHel),
        /// the current _transId and the manual voucher flags.
        /// </summary>
        private TransDynamicViewModel _viewModel;
        /// <summary>
        /// Returned by ApplyScreenConfiguraion. Its _headerData is replaced by Design and then read
        /// by validation, balance calculation and the date lookup.
        /// </summary>
        private TransFeaturesData _configData;

        public DALDEFENCardSettlementUC(FusilMenuItemData fmData)
        {
            //Assign important Menu Data.
            FMData = fmData;
            //Get System defined Columns which will always be with us.
            EHACSDesign _configDB = new EHACSDesign(this);

            // The system-defined columns are the base configuration handed to
            // ApplyScreenConfiguraion below.
            TransFeaturesData configData = _configDB.GetSystemDefinedColumns();

            //Load System ViewModel.
            _viewModel = new TransDynamicViewModel(this, FMData);

            //Later apply screen configuration if any.
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, configData);
            // Design reads mainGridPanel and mainGrid, so it is called only after the view model
            // has processed its main grid.
            _viewModel.MainGridProcess();

            //loading basic grid.
            Design();

            //Load the default Round off Account.

            _viewModel._fsh.DefaultRoundOffAccountForSales(_configData._headerData);

            // ScreenLoadingProcess is deferred to Loaded so it runs only once the control is part
            // of the displayed window.
            this.Loaded += new RoutedEventHandler(DALDEFENCardSettlementUC_Loaded);
        }

        /// <summary>
        /// Assigns nothing, so FMData, _viewModel and _configData stay unset; every other member
        /// reads at least one of them.
        /// </summary>
        public DALDEFENCardSettlementUC(bool forConfiguration)
        {
        }

        private void DALDEFENCardSettlementUC_Loaded(object sender, RoutedEventArgs e)
        {
            //Execute after screen is fully loaded.
            _viewModel.ScreenLoadingProcess(_configData);
        }

        /// <summary>
        /// Finds the header control bound to the Product column. If there is no such control, or it
        /// is not a ComboBox, nothing is focused.
        /// </summary>
        private void ProductComboBoxFocus()
        {
            //Get the ComboBox of Product.
            object conObj = _viewModel._dh.GetControlByColumnName(_viewModel._dh.GetHeaderColumnsList(_configData), FColumnNames.Product.ToString());

            //Check if ComboBox Found or Not
            if (conObj != null && conObj is ComboBox)
            {
                //Focus the Control.
                ((ComboBox)conObj).Focus();
            }
        }

        //Design the basic main grid for Transaction.
        //Design the Header and Body for transaction.
        private void Design()
        {
            // The panel becomes the control's content first; the header and body design calls then
            // fill mainGrid.
            this.Content = _viewModel.mainGridPanel;
            //HeaderDesign
            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);
            //BodyDesign
            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }

        /*-----------------------IMenuItem Interface's Methods----------------------- */
        public FusilMenuItemData FMData { get; set; }

        //Menu Item Click Event for Delete and Insert of Rows in Grid (Using TransEntryDataGrid)
        public int MenuItemClickEvent(object sender)
        {
            // A null sender, or a sender that is not a CustomMenuItem, falls through to the return
            // with no change.
            if (sender != null)
            {
                //Check if its CustomMenuItem
                var mnu = sender as CustomMenuItem;
                if (mnu != null)
                {
                    //Check if its Delete
                    if (mnu.Header.Equals("Delete"))
                    {
                        // The design helper removes the row from its grid and returns it. The
                        // returned row's RefRNo then identifies the linked rows in the second
                        // body.
                        TransDynamicData deletedRow = _viewModel._dh.RowDeleteProcess(mnu, _configData);
                        //Remove the related rows of the second body after deleting the particular row.
                        RowDeleteProcess(deletedRow);
                    }
                    //Check If its Insert in Grid.
                    else if (mnu.Header.Equals("Insert"))
                    {
                        // RowInsertProcess has an empty body, so Insert changes nothing here.
                        RowInsertProcess();
                    }
                }
            }
            // Returns 0 whichever branch ran.
            return 0;
        }
		/// <summary>
		/// Keeps B2 in step with the grid a row was deleted from. A null deletedRow leaves B2
		/// untouched.
		/// </summary>
		private void RowDeleteProcess(TransDynamicData deletedRow)
        {
            if (deletedRow != null)
            {
                // Example: if the deleted row has RefRNo 3, every B2 row whose RefRNo is 3 is
                // removed below.
                int pNo = deletedRow.GetIntResultOfMember(FColumnNames.RefRNo.ToString());

                #region Body

                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);

                if (bfd.dgBody._bodyDataSource.Count() > 0)
                {
                    // ToArray takes a snapshot of the matches first. Removing items while still
                    // enumerating the Where query over the same source would change the collection
                    // mid-enumeration.
                    TransDynamicData[] r = bfd.dgBody._bodyDataSource.Where(x => x.GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(pNo)).ToArray();

                    if (r != null && r.Count() > 0)
                    {
                        for (int i = 0; i < r.Count(); i++)
                        {
                            bfd.dgBody._bodyDataSource.Remove(r[i]);
                        }
                    }
                }


                #endregion Body
            }
        }

        private void RowInsertProcess()
        {
        }
        /*-----------------------IFusilTransaction Interface's Methods----------------------- */

        public int TransID { get; set; }
        public string TransName { get; set; }
        /// <summary>
        /// Returns 1 whether or not the save succeeded. Clearing happens only on success, so a
        /// failed save keeps the entered values on screen.
        /// </summary>
        public int SaveTransaction()
        {
            //Check if everything in the grid is good as expected for saving.Call Validation Method and code.
            //Check Header and Body Validation.
            if (SaveProcess())
            {
                //Clear Toggle Button and Normal Button
                ClearProcess();
            }
            return 1;
        }

        /// <summary>
        /// Validation must pass before anything is built. An empty string from SavingTransaction
        /// means success, and any other text means the database call failed.
        /// </summary>
        private bool SaveProcess()
        {
            if (ValidTransaction())
            {
                //Now build the transaction.
                string transBuildStatus = SavingTransaction();
                if (string.IsNullOrEmpty(transBuildStatus))
                {
                    //transaction saved.
                    _viewModel.GetMsgAfterSave(_configData);
                    return true;
                }
                // The database result text is not shown; the user sees a fixed message instead.
                CustomMessageBox FNameAlreadyExists = new CustomMessageBox(MessageType.Critical, "Please check the entered values.");
                FNameAlreadyExists.ShowDialog();
                return false;
            }
            return false;
        }

        /// <summary>
        /// Joins the header query and the pending-branch inserts line by line and runs them in a
        /// single ExecuteQueryFromDB call.
        /// </summary>
        private string SavingTransaction()
        {
            StringBuilder StrBld = new StringBuilder();
            string transHeaderQuery = _viewModel.GetTransCommonQuery(_configData, FMData);


            // If no B1 row is Settled, this is empty and only the header query runs.
            string transBodyQuery = PendingBranchQuery();

            StrBld.AppendLine(transHeaderQuery);
            StrBld.AppendLine(transBodyQuery);


            return new GetDataBaseResultHelper().ExecuteQueryFromDB(StrBld.ToString());
        }

        /// <summary>
        /// Builds one FPendingBranch insert per B1 row whose Settled value is true. Each insert
        /// pairs the view model's current _transId with that row's TransId value. Example: with 5
        /// rows of which 2 are settled, two inserts are appended in grid order.
        /// </summary>
        private string PendingBranchQuery()
        {
            string pendingBranchQuery = string.Empty;
            #region Body
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count; i++)
            {
                if (bfd.dgBody._bodyDataSource[i].GetBoolResultOfMember(FColumnNames.Settled.ToString()))
                {
                    Dictionary<string, object> values = new Dictionary<string, object>();
                    values.Add("TransId", _viewModel._transId);
                    values.Add("PendingBranchId", bfd.dgBody._bodyDataSource[i].GetStringResultOfMember("TransId"));

                    // Each insert is appended exactly as PrepareInsertQuery returns it.
                    pendingBranchQuery += new PrepareQueryHelper().PrepareInsertQuery(FTables.FPendingBranch.ToString(), values);
                }
            }

            #endregion Body
            return pendingBranchQuery;
        }

        /// <summary>
        /// Clears the header first, then the body grids.
        /// </summary>
        private void ClearProcess()
        {
            _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);
            _viewModel._dh.BodyClearProcess(_configData);
        }

        /// <summary>
        /// Prints and clears only when the reprint helper returns an id above 0. The method returns
        /// true either way.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            long transId = 0;
            transId = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData);
            if (transId > 0)
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                //Clear 
                ClearProcess();
            }
            return true;
        }

        /// <summary>
        /// Returns 0 without touching the screen.
        /// </summary>
        public int UpdateTransaction()
        {
            return 0;
        }

        public void EditTransaction()
        {
        }

        public void PrintDesignTransaction()
        {
            _viewModel._th.PrintDesignProcess(FMData, FusilPrintMode.Design, _configData);
        }

        /// <summary>
        /// Printing happens only after a successful save. Returns true even when the save fails.
        /// </summary>
        public bool PrintTransaction()
        {
            //First Save
            if (SaveProcess())
            {
                //Process Print
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                //Clear 
                ClearProcess();
            }
            return true;
        }

        public bool ReprintTransaction()
        {
            ReprintTransactionProcess();
            return true;
        }

        public bool ConfigureTransaction()
        {
            // Hands the menu data and configuration to the transaction helper and always reports
            // true.
            _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, _configData);
            return true;
        }

        /// <summary>
        /// Body validation runs only when header validation passes. Both must succeed to return
        /// true.
        /// </summary>
        public bool ValidTransaction()
        {
            //Check if Everything in Order!
            if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (_viewModel._valHel.BodyValidation(_configData))
                {
                    return true;
                }
            }
            return false;
        }

        public void RefreshTransaction()
        {
            // Passes only the menu data to the transaction helper; nothing on this screen is
            // cleared directly.
            _viewModel._th.NewMenuCallingWhenRefreshTransaction(FMData);
        }

        public void ClearTransaction()
        {
            _viewModel._th.NewMenuCallingWhenClearTransaction(FMData);
        }

        public int CancelTransaction()
        {
            return 0;
        }

        public int DeleteTransaction()
        {
            DeleteTransactionProcess();
            return 0;
        }

        /// <summary>
        /// The delete helper receives the header date as text and writes the chosen id into
        /// _viewModel._transId through its out parameter.
        /// </summary>
        private void DeleteTransactionProcess()
        {
            #region
            string[] additionalTablesToDelete = { FTables.FStockLedger.ToString(), FTables.FCompositeProducts.ToString(), FTables.FPendingBranch.ToString() };
            NewDeleteTransactionWindow deleter = _viewModel._th.DeleteTransactionProcess(_configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(), FMData, out _viewModel._transId);
            #endregion
            if (_viewModel._transId > 0)
            {
            }
        }

        public int GenerateStatementOfTransaction()
        {
            return 0;
        }

        public void ViewTransaction()
        {
            long vtransId = 0;
            // The id returned by the view helper is kept only in a local variable.
            vtransId = new TransViewProcess().ViewTransactionProcess(FMData, _configData);
        }

        private void ViewTransactionProcess()
        {
            long transId = 0;
            transId = new TransViewProcess().ViewTransactionProcess(FMData, _configData);

            if (transId > 0)
            {
            }
        }

        /// <summary>
        /// Always returns 1, whatever the voucher dialog led to.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            ManualVoucherProcess();
            return 1;
        }

        /// <summary>
        /// Maintain the process for manual voucher
        /// </summary>
        public void ManualVoucherProcess()
        {
            // The dialog is modal, so the save and print flags are read only after it closes.
            ManualVoucherJSON man = new ManualVoucherJSON("Manual Voucher", FMData);
            man.cwin.ShowDialog();
            if (man._data.saveClicked || man._data.printClicked)
            {
                // The manual series, number and flag are set on the view model before
                // SaveTransaction or PrintTransaction runs, so they are in place for that whole
                // call.
                _viewModel.manualVoucherSeries = man._data.VoucherSeries;
                _viewModel.manualVoucherNo = man._data.VoucherNo;
                _viewModel.manualVoucher = true;

                // A voucher number of 0 or less skips saving and printing, but the flags below are
                // still reset.
                if (_viewModel.manualVoucherNo > 0)
                {
                    if (man._data.saveClicked)
                    {
                        SaveTransaction();
                    }
                    else if (man._data.printClicked)
                    {
                        PrintTransaction();
                    }
                }
                // Resetting here means the manual voucher settings last only for the save or print
                // triggered above.
                _viewModel.manualVoucherNo = 0;
                _viewModel.manualVoucher = false;
            }
        }

        /// <summary>
        /// Lock days come from the menu data. The date comes from the header's Date column.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;

            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }

        /// <summary>
        /// Import Transaction. Click on Import Button.
        /// </summary>
        /// <returns></returns>
        public int ImportTransaction()
        {
            // Returns 0 with no import action. The two import methods below do the same.
            return 0;
        }

        /// <summary>
        /// Import Frm Save Trans. Right Click :: Save.
        /// </summary>
        /// <returns></returns>
        public int ImportSaveTransaction()
        {
            return 0;
        }

        /// <summary>
        /// Import Save Recalculate. Right Click :: Recalculate.
        /// </summary>
        /// <returns></returns>
        public int ImportCalculateTransaction()
        {
            return 0;
        }

        /*-----------------------ITransactionControls Interface's Methods----------------------- */

        /// <summary>
        /// Hanldes DatePickerSelectedDateChanged Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="columnData"></param>
        /// <returns></returns>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        /// <summary>
        /// Hanldes TextBoxPreviewKeyDown Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="columnData"></param>
        /// <returns></returns>
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }

        /// <summary>
        /// Handles LostKeyboardFocus Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="columnData"></param>
        /// <returns></returns>
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            // Only header columns (address starting with H) are handled. A Charges change first
            // recalculates the balances, so the formulas that follow see the updated
            // PendingBalance and BalanceTotal.
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    if (columnData.ColumnName == FColumnNames.Charges.ToString())
                    {
                        RecivedAmtCalucation();
                    }
					// Runs for every header column that loses focus, not only Charges.
					_viewModel._fsh.FormulaCalculation(_configData._headerData,_viewModel._dh.GetHeaderColumnsList(_configData));
                

                }

            }
            return 0;
        }

        /// <summary>
        /// Adds up PendingBalance over the settled B1 rows into the header's PendingBalance, then
        /// sets BalanceTotal to that sum minus the header Charges. Example: settled rows of 500 and
        /// 300 with Charges 20 give PendingBalance 800 and BalanceTotal 780.
        /// </summary>
        private void RecivedAmtCalucation()
        {
            TransBodyFeaturesData TransBodyDataSettle = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            // An empty B1 grid leaves both header values as they were, rather than resetting them
            // to zero.
            if (TransBodyDataSettle.dgBody._bodyDataSource.Count() > 0)
            {
                decimal value = TransBodyDataSettle.dgBody._bodyDataSource.Where(x => x.GetBoolResultOfMember(FColumnNames.Settled.ToString()))
                  .Sum(x => x.GetDecimalResultOfMember(FColumnNames.PendingBalance.ToString()));
               _configData._headerData.AssignKeyValue(FColumnNames.PendingBalance.ToString(), value);

                decimal total = value - _configData._headerData.GetDecimalResultOfMember(FColumnNames.Charges.ToString());

				_configData._headerData.AssignKeyValue(FColumnNames.BalanceTotal.ToString(), total);
            }
        }

        /// <summary>
        /// Handles ComboBoLoaded Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="columnData"></param>
        /// <returns></returns>
        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        /// <summary>
        /// Handles ComboBox SelectionChanged Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="columnData"></param>
        /// <returns></returns>
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        /// <summary>
        /// Handles FusilButton Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="columnData"></param>
        /// <returns></returns>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            // Only header buttons whose Tag is FusilCustomFillingData are acted on. Any other
            // button returns 0 unchanged.
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    #region Fusil Custom Filling

                    if (columnData.Tag != null && columnData.Tag is FusilCustomFillingData)
                    {
                        var TransBodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                        // Registers a TransId member with default 0 in the B1 body dictionary
                        // before custom filling runs. PendingBranchQuery later reads TransId from
                        // each B1 row.
                        TransBodyData.dgBody.AddMemberToDict("TransId", 0, TransBodyData.dgBody._bodyDict);

                        LandevelCustomFillingHelper customFilling = new LandevelCustomFillingHelper();

                        customFilling.LandevelButtonActionProcess(columnData, _configData, FMData.MenuItemId);
                    }

                    #endregion Fusil Custom Filling 
                }
            }
            return 0;
        }

        /// <summary>
        /// Handles CheckBox Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="columnData"></param>
        /// <returns></returns>
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                // Any checkbox in a B1 column triggers the balance recalculation, so toggling a
                // row keeps the header totals current.
                if (columnData.Address.StartsWith("B1"))
                {
                    RecivedAmtCalucation();
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns 0 without inspecting the edited row.
        /// </summary>
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            return 0;
        }
    }
}
