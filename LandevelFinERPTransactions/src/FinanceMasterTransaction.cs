/*
 * Runs a WPF finance voucher entry screen. It builds its layout from screen configuration and
 * sends save, update, print, reprint, delete, view, import and field-edit events to shared
 * designer, calculation and view-model helpers. The constructor loads the column configuration
 * into _configData, applies role overrides, builds the grid panel and designs the header and body.
 * Load-time processing waits for the Loaded event. Field events on header ("H") and body ("B")
 * addresses recalculate row values, keep a row's debit and credit from both being positive through
 * a signed DrCrSum, and recompute the bill value. Save and update first run row-edit-ending on
 * each body grid, then validate and execute a query, treating an empty result string as success.
 */
using GarlaRex;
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
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Landevel.FinERP.Transactions
{
    /// <summary>
    /// _configData, _fdh and viewClicked are inherited from the base class. Every handler here
    /// reads and writes whatever _configData currently holds, so code that replaces it (the
    /// constructor and BrowseAndImportProcess) changes what all later handlers work on.
    /// </summary>
    public class FinanceMasterTransaction :LandevelBaseTrans
    {
        #region FIELD DECLARATION =====================================================================
        /// <summary>
        /// Header and body validator used by ValidTransaction; ImportDesignProcess creates a new
        /// one.
        /// </summary>
        private LandevelTransValidationHelper _valHel;
        /// <summary>
        /// Inner grid that the header and body designers fill; the body designer's return value
        /// replaces it in Design.
        /// </summary>
        public CustomGrid mainGrid;
        /// <summary>
        /// Panel returned by MainGridProcess for mainGrid; Design sets it as the screen's Content.
        /// </summary>
        public CustomGrid mainGridPanel;
        /// <summary>
        /// Computes row values and the bill value after field changes, deletes and imports.
        /// </summary>
        private FinCalculationHelper _finCalHelper = new FinCalculationHelper();
        /// <summary>
        /// Builds the grid panel and runs the load-time screen processing.
        /// </summary>
        public LandevelTransProcess _oth = new LandevelTransProcess();
        public LandevelTransDesigner _dh;
        /// <summary>
        /// Holds the transaction id, voucher number and series, manual voucher outputs and the
        /// import features for this screen; TransClearProcess resets the first three.
        /// </summary>
        internal FTransViewModel _viewModel;


        #endregion

        #region TRANSACTION CONSTRUCTOR ===============================================================
        /// <summary>
        /// The order of steps matters: the configuration is fully built (columns, then role
        /// overrides) before Design reads it, and mainGridPanel exists before Design assigns it as
        /// Content.
        /// </summary>
        public FinanceMasterTransaction(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(fmData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            _configData = new FTransFeaturesData();
            // Column layout for this menu item, built from a fresh feature object.
            _configData = new FinScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
            // Role-based overrides for the menu item and the logged-in user's role; the result
            // replaces _configData.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
            // Screen-loading work waits until the control is loaded, after Design has populated
            // the grids.
            this.Loaded += new RoutedEventHandler(BaseTransaction_Loaded);
        }        
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            // Passes the edit transaction id held in the configuration and the base viewClicked
            // flag to the shared screen-loading process.
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }
        private void Design()
        {
            // Content is set before the header and body are designed into mainGrid.
            this.Content = mainGridPanel;
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData,mainGrid);
        }      
        #endregion

        #region CONTEXTMENU CONTROL CLICK PROCESS ======================================================
        //CONTEXT MENU ITEM CLICKED
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }       
        /// <summary>
        /// A Delete item removes the row through the designer, then finds the grid by the menu
        /// item's address and recomputes the bill value so totals drop the removed row; the
        /// designer's result is returned. An Insert item, any other header, a non-CustomMenuItem
        /// sender or a null sender all return null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender!=null)
            {
                var menuItem = sender as CustomMenuItem;
                if(menuItem != null)    
                {
                    if (menuItem.Header.Equals(LandevelContextMenu.Delete.ToString()))
                    {
                        var clickDelete = _dh.RowDeleteProcess(menuItem, _configData, this);
                        BFD bfd = _fdh.GetBFD(menuItem.address, _configData);
                        _finCalHelper.CalculateBillValue(bfd, _configData);
                        return clickDelete;
                    }
                    else if (menuItem.Header.Equals(LandevelContextMenu.Insert.ToString()))
                    {
                        RowInsertProcess();
                    }
                }
            }
            return null;
        }
        private void RowInsertProcess()
        {
        }

        //DATA ASSIGNING AFTER SAVE SUCCESSFULLY
        public override LandevelMenuItemData FMData { get; set; }
        #endregion

        #region TRANSACTION CONTROL PROCESS ===========================================================

        #region --------- SAVING PROCCESS --------
        public override bool ValidTransaction()
        {
            // The base check runs first; body validation runs only after header validation passes,
            // and both must pass for true.
            base.ValidTransaction();
            if (_valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (_valHel.BodyValidation(_configData))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Clears the form only after a successful save; returns 1 whether or not the save
        /// succeeded.
        /// </summary>
        public override int SaveTransaction()
        {
            if (SaveProcess())
            {
                TransClearProcess();
            }

            return 1;
        }
        /// <summary>
        /// Saves only when the menu item is a user transaction and validation passes. An empty
        /// string from SavingTransaction counts as success and shows the post-save message; any
        /// other string shows an error and returns false. PrintTransaction depends on this result.
        /// </summary>
        public bool SaveProcess()
        {
            RowEditEndingProcessBeforeSave();

            if (FMData.UserTransaction)
            {
                if (ValidTransaction())
                {
                    string str = SavingTransaction();
                    
                    if (string.IsNullOrEmpty(str))
                    {
                        _viewModel.GetMsgAfterSave(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Runs the same row-edit-ending logic the grid event uses, once for each BFD, with a null
        /// grid and null event arguments, so that validation sees each body after this processing.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }
        /// <summary>
        /// The query is built by the view model from the configuration and screen functionality
        /// list. The helper's result string is returned, and callers treat a non-empty value as a
        /// failure.
        /// </summary>
        public override string SavingTransaction()
        {            
            StringBuilder transCommonQueryBuilder = new StringBuilder();
            string transQueryForSaving = _viewModel.GetFTransCommonQuery(_configData, FMData, _configData.screenFunctionalityList);                    
            transCommonQueryBuilder.AppendLine(transQueryForSaving);
            return new GetDataBaseResultHelper().ExecuteQueryFromDB(transCommonQueryBuilder.ToString());
        }
        /// <summary>
        /// Resets the view model's id, voucher number and series, then clears the header and body
        /// so the next entry starts as a new voucher.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _viewModel._transId = 0;
            _viewModel.voucherNo = 0;
            _viewModel._voucherSeries = String.Empty;
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }
        #endregion


        #region --------- UPDATE PROCCESS --------
        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }
        /// <summary>
        /// Refreshes the screen only after a successful update; returns 0 either way.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }
        /// <summary>
        /// Follows the same pattern as SaveProcess, but it requires a positive edit transaction id
        /// instead of the UserTransaction flag. With no loaded transaction (id 0 or less), it
        /// returns false without validating.
        /// </summary>
        private bool UpdateProcess()
        {
            RowEditEndingProcessBeforeSave();
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    // The update query is keyed on the edit transaction id and built from the
                    // current header and body configuration.
                    string refQuery = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, _configData.screenFunctionalityList, FMData);
                    string recStatus = new GetDataBaseResultHelper().ExecuteQueryFromDB(refQuery);
                    if (string.IsNullOrEmpty(recStatus))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// After a successful update it prints with mode 1, the same mode as a new print, and then
        /// refreshes; returns 0 either way.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                LandevelTransPrintProcess _prtProcess = new LandevelTransPrintProcess();
                _prtProcess.PrintTransactionProcess(FMData, _configData, 1);
                RefreshTransaction();
            }
            return 0;
        }
        #endregion
        
        #region ------- PRINT PROCESS ---------
        public override void PrintDesignTransaction()
        {
            new LandevelTransPrintProcess().PrintDesignProcess(this, FMData, LandevelPrintMode.Print, _configData);
        }
        /// <summary>
        /// Saves first, then prints only if the view model confirms the transaction id, series and
        /// number set by the save. Clears the form after printing. Returns true even when the save
        /// or check fails.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    LandevelTransPrintProcess _prtProcess = new LandevelTransPrintProcess();
                    _prtProcess.PrintTransactionProcess(FMData, _configData, 1);
                    TransClearProcess();
                }
            }
            return true;
        }
        /// <summary>
        /// The reprint process returns the chosen transaction's id. A positive id prints with mode
        /// 2, as opposed to mode 1 for new and updated prints, and then clears the form.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long _transId = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData, this, showWindow);
            if (_transId>0)
            {
                LandevelTransPrintProcess _prtProcess = new LandevelTransPrintProcess();
                _prtProcess.PrintTransactionProcess(FMData, _configData, 2);
                TransClearProcess();
            }
            return true;
        }
        #endregion

        #region ------- CANCELLATION ---------
        public override int CancelTransaction()
        {
            return 1;
        }
        /// <summary>
        /// Returns 0 regardless of what DeleteTransactionProcess returns.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(_configData.screenFunctionalityList, showWindow);
            return 0;
        }
        /// <summary>
        /// The delete helper looks up the transaction for the header's current voucher series and
        /// writes its id straight into the view model. Only a positive id goes on to
        /// DeleteMechanism, which uses the series and number from the returned window; otherwise it
        /// returns 0.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] _editHeaderKeys = null;
            V2DeleteTransWindow rw = new FTransDeleteHelper().DeleteTransactionProcess(_configData._headerData.GetStringTValue(FColumnNames.VoucherSeries.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                return new FTransDeleteHelper().DeleteMechanism(this, _editHeaderKeys, _configData, _viewModel._transId, rw.VoucherSeries, rw.VoucherNo, FMData, _configData._headerData.GetStringTValue(FColumnNames.VoucherSeries.ToString()).ToString(), screenFunctionalityList, showWindow);
            }
            return 0;
        }
        #endregion

        #region ------- VIEW DATA GRID -------

        public override void ViewTransaction(bool showWindow)
        {
            // The view process gets this screen and is disposed by the using block before the base
            // view handling runs.
            using (LandevelTransViewProcess view = new LandevelTransViewProcess(this))
            {
                long transId = view.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);
        }
        #endregion

        #region --------- CHECK LOCKING ---------
        /// <summary>
        /// Gives the lock check the header Date and the menu item's allowed lock days.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(FinColNames.Date.ToString()));
        }
        #endregion

        #endregion

        #region MANUAL VOUCHER ========================================================================
        public override int ManualVoucherTransaction()
        {
            // The manual voucher process fills the view model's manual series, number and flag
            // through out parameters.
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);
            return 0;
        }

        #endregion

        #region TRANSACTION CONFIGURATION =============================================================
        public override bool ConfigureTransaction()
        {
            // Opens the configuration process for this screen; returns true in every case.
            new FConfigHelper().TransConfigProcess(FMData, _configData, this);
            return true;
        }
        #endregion

        #region DATAGRID ROW EDIT ENDING PROCESS =======================================================

        /// <summary>
        /// After the designer's row-edit-ending, the new row's ConfigId is set to the account
        /// chosen in the header. Party, CashAccount and CardAccount are checked in that order. When
        /// several are present, the last one wins, so CardAccount overrides CashAccount, which
        /// overrides Party. A null result from the designer passes through unchanged.
        /// </summary>
        public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            FTransDynamicData dynaData = _dh.RowEditEndingProcess(dg, e, bfd);
            if (dynaData != null)
            {

                if (_configData._headerData._MyDict.ContainsKey(FColumnNames.Party.ToString()))
                    dynaData.AssignKeyValue(FColumnNames.ConfigId.ToString(), _configData._headerData.GetCMDTValue(FColumnNames.Party.ToString()));
                if (_configData._headerData._MyDict.ContainsKey(FColumnNames.CashAccount.ToString()))
                    dynaData.AssignKeyValue(FColumnNames.ConfigId.ToString(), _configData._headerData.GetCMDTValue(FColumnNames.CashAccount.ToString()));
                if (_configData._headerData._MyDict.ContainsKey(FColumnNames.CardAccount.ToString()))
                    dynaData.AssignKeyValue(FColumnNames.ConfigId.ToString(), _configData._headerData.GetCMDTValue(FColumnNames.CardAccount.ToString()));
            }             
            return dynaData;
        }


        #endregion

        #region DATE PICKER SELECTED DATE CHANGED =====================================================
        public override int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {

            }
            else if (columnData.Address.StartsWith("B"))
            {

            }
            return 0;
        }
        #endregion

        #region LOST KEYBOARD FOCUS LANDEVEL TRANSACTION =================================================

        /// <summary>
        /// Header fields: Date recalculates every table1 row; TaxClass does that and also
        /// recomputes the bill value; RoundoffType recomputes the bill value and derives Amount;
        /// Party, CashAccount and CardAccount copy the selection into each row's ConfigId. Body
        /// fields need a non-null rowData and act on the grid at the column's address. Every path
        /// ends in the base handler.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if(columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case nameof(FinColNames.Date):
                            {
                                // table1 is the body grid that these header fields act on.
                                BFD bfd = _fdh.GetBFD(FTabs.table1.ToString(), _configData);
                                _finCalHelper.FinCalculationsForAllRows(bfd, _configData._headerData, true);
                                
                                break;
                            }
                        case nameof(FinColNames.TaxClass):
                            {
                                BFD bfd = _fdh.GetBFD(FTabs.table1.ToString(), _configData);
                                _finCalHelper.FinCalculationsForAllRows(bfd, _configData._headerData, true);
                                _finCalHelper.CalculateBillValue(bfd, _configData);
                                break;
                            }
                        case nameof(FinColNames.RoundoffType):
                            {
                                BFD bfd = _fdh.GetBFD(FTabs.table1.ToString(), _configData);
                                _finCalHelper.CalculateBillValue(bfd, _configData);
                                // Amount becomes the negated bill value; for example, a BillValue
                                // of 1250.50 gives an Amount of -1250.50.
                                _configData._headerData.AssignKeyValue(FinColNames.Amount.ToString(), -_configData._headerData.GetDecimalTValue(FinColNames.BillValue.ToString()));
                                break;
                            }
                        case nameof(FinColNames.Party):
                            {
                                BFD bfd = _fdh.GetBFD(FTabs.table1.ToString(), _configData);
                                for (int i = 0; i < bfd.dgBody._bodyDataSource.Count; i++)
                                {
                                    // Keeps each existing row's ConfigId in step with the header
                                    // Party, matching what DataGridRowEditEnding does for new
                                    // rows.
                                    bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.ConfigId.ToString(), _configData._headerData.GetCMDTValue(FColumnNames.Party.ToString()));
                                }                                
                                break;
                            }
                        case nameof(FinColNames.CashAccount):
                            {
                                BFD bfd = _fdh.GetBFD(FTabs.table1.ToString(), _configData);
                                for (int i = 0; i < bfd.dgBody._bodyDataSource.Count; i++)
                                {
                                    bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.ConfigId.ToString(), _configData._headerData.GetCMDTValue(FColumnNames.CashAccount.ToString()));
                                }                                
                                break;
                            }
                        case nameof(FinColNames.CardAccount):
                            {
                                BFD bfd = _fdh.GetBFD(FTabs.table1.ToString(), _configData);
                                for (int i = 0; i < bfd.dgBody._bodyDataSource.Count; i++)
                                {
                                    bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.ConfigId.ToString(), _configData._headerData.GetCMDTValue(FColumnNames.CardAccount.ToString()));
                                }                                
                                break;
                            }
                        default:
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    // The grid is chosen by the column's own address, so edits update the total of
                    // the grid they came from.
                    BFD bfd = _fdh.GetBFD(columnData.Address, _configData);
                    if(rowData!=null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case nameof(FinColNames.Amount):
                                _finCalHelper.FinCalculations(rowData, _configData._headerData, true);
                                _finCalHelper.CalculateBillValue(bfd, _configData);
                                break;
                            // Account columns share the Amount path: recalculate the row, then the
                            // bill value.
                            case nameof(FinColNames.Account):
                            case nameof(FinColNames.Party):
                            case nameof(FinColNames.ContraAccount):
                                _finCalHelper.FinCalculations(rowData, _configData._headerData, true);
                                _finCalHelper.CalculateBillValue(bfd, _configData);
                                break;
                            case nameof(FinColNames.Debit):
                                {
                                    // A positive debit on a row that already has a credit clears
                                    // the credit. For example, entering Debit 500 over Credit 200
                                    // leaves Credit 0 and DrCrSum 500.
                                    decimal debit = rowData.GetDecimalTValue(FinColNames.Debit.ToString());
                                    if (rowData.GetDecimalTValue(FinColNames.Credit.ToString()) > 0)
                                    {
                                        if (debit > 0)
                                        {
                                            rowData.AssignKeyValue(FinColNames.Credit.ToString(), (decimal)0.00);
                                        }
                                    }
                                    // DrCrSum holds the signed line value, with debits positive
                                    // and credits negative. A zero or negative debit leaves the
                                    // row's credit, if any, as its value.
                                    if (debit > 0)
                                        rowData.AssignKeyValue(FinColNames.DrCrSum.ToString(), debit);
                                    else
                                        rowData.AssignKeyValue(FinColNames.DrCrSum.ToString(), -rowData.GetDecimalTValue(FinColNames.Credit.ToString()));
                                    // The bill value is recomputed after DrCrSum changes, so the
                                    // total includes this row's new signed value.
                                    _finCalHelper.CalculateBillValue(bfd, _configData);                                    
                                    break;
                                }
                            case nameof(FinColNames.Credit):
                                // Mirrors the Debit case. Credit 300 over Debit 100 sets Debit to
                                // 0 and DrCrSum to -300; a credit of zero or less sets DrCrSum to
                                // the row's Debit.
                                decimal credit = rowData.GetDecimalTValue(FinColNames.Credit.ToString());
                                if (rowData.GetDecimalTValue(FinColNames.Debit.ToString()) > 0)
                                {
                                    if (credit > 0)
                                    {
                                        rowData.AssignKeyValue(FinColNames.Debit.ToString(), (decimal)0.00);
                                    }
                                }
                                if (credit > 0)
                                    rowData.AssignKeyValue(FinColNames.DrCrSum.ToString(), -credit);
                                else
                                    rowData.AssignKeyValue(FinColNames.DrCrSum.ToString(), rowData.GetDecimalTValue(FinColNames.Debit.ToString()));
                                _finCalHelper.CalculateBillValue(bfd, _configData);
                                break;
                            default:
                                break;
                        }
                    }                        
                }
            }

            // Local processing runs first, and then the base handler receives the same arguments.
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }
        #endregion

        #region CHECK BOX CHECK PROCESS ===============================================================
        /// <summary>
        /// Only the header Inclusive box has an effect. The header is recalculated first, with
        /// itself as both row and header, so the pass over all rows and the bill value then see the
        /// header after its own recalculation.
        /// </summary>
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    BFD bfd = _fdh.GetBFD(FTabs.table1.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case nameof(FinColNames.Inclusive):
                            _finCalHelper.FinCalculations(_configData._headerData, _configData._headerData, true);
                            _finCalHelper.FinCalculationsForAllRows(bfd, _configData._headerData, true);
                            _finCalHelper.CalculateBillValue(bfd, _configData);
                            break;

                        default:
                            break;
                    }
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }       
        private void CalculateBillValue(BFD bfd)
        {
            if(FillingValidation(bfd))
            {

            }
        }
        /// <summary>
        /// This function is used to verify if the entries are filled in order to raise event on lost focus 
        /// </summary>
        /// <param name="bfd"></param>
        /// <returns></returns>
        private bool FillingValidation(BFD bfd)
        {
            // Outside view mode this returns true; in view mode it is true only when the body has
            // at least one row, so viewClicked with an empty grid gives false.
            if (viewClicked)
            {
                if(bfd.dgBody._bodyDataSource.Count> 0)
                {
                    return true;
                }
            }
            else
                return true;
            return false;
        }

        #endregion

        #region BUTTON PROCESS ========================================================================
        /// <summary>
        /// Only the header MstRefresh button has a handler here. The base handler always receives
        /// the header data as its row argument.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if(columnData != null)
            {
                BFD bfdBody = new LandevelDesignerHelper().GetBFD(FTabs.table2.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case nameof(FinColNames.MstRefresh):
                            MstRefreshProcess();
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    BFD bfd = _fdh.GetBFD(columnData.Address, _configData);
                    if (rowData != null)
                    {

                    }
                }
            }
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }
        /// <summary>
        /// Clears the session's cached master list, reloads it through the helper and then
        /// refreshes the transaction, in that order.
        /// </summary>
        private void MstRefreshProcess()
        {
            LoginUserSession.LoginSessionMstList.Clear();
            new GetMstListHelper().GetLoginMstListLoading();
            RefreshTransaction();
        }
        #endregion

        #region GET TRANSCATION CONFIGURATION DATA ====================================================

        /// <summary>
        /// Builds a fresh column configuration from the menu item and returns it; _configData is
        /// not changed.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new FinScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
        }
        /// <summary>
        /// Returns the same fresh build as the configuration button, leaving _configData untouched.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new FinScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
        }
        /// <summary>
        /// Builds columns for the given menu item id rather than this screen's own id.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new FinScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(), this);
        }
        #endregion

        #region FILLING BODY VALUES  ==================================================================

        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            BodyRowValuesCalculationProcess(bfd,rowData, transId, tabId);
        }
        /// <summary>
        /// Only table1 rows are recalculated, but the header Balance is updated for any grid.
        /// </summary>
        private void BodyRowValuesCalculationProcess(BFD bfd, FTransDynamicData rowData, long transId, int tabId)
        {
            if (bfd.address == FTabs.table1.ToString())
            {
                // Runs the row calculation with false as its third argument, where the edit
                // handlers pass true.
                _finCalHelper.FinCalculations(rowData, _configData._headerData, false);
                decimal drCrSum = rowData.GetDecimalTValue(FinColNames.DrCrSum.ToString());
                // Splits the signed DrCrSum back into columns: 750 sets Debit to 750, -750 sets
                // Credit to 750, and 0 sets neither.
                if(drCrSum>0)
                {
                    rowData.AssignKeyValue(FinColNames.Debit.ToString(), drCrSum);
                }
                if (drCrSum < 0)
                {
                    rowData.AssignKeyValue(FinColNames.Credit.ToString(), Math.Abs(drCrSum));
                }
            }
            // Balance is HAmount minus BAAdjustments when HAmount is present, otherwise BillValue
            // minus BAAdjustments; for example, 1000 and 250 give 750. With neither key, Balance
            // is left unchanged.
            if (_configData._headerData._MyDict.ContainsKey(FinColNames.HAmount.ToString()))
                _configData._headerData.AssignKeyValue(FinColNames.Balance.ToString(), _configData._headerData.GetDecimalTValue(FinColNames.HAmount.ToString()) - _configData._headerData.GetDecimalTValue(FinColNames.BAAdjustments.ToString()));
            else if (_configData._headerData._MyDict.ContainsKey(FinColNames.BillValue.ToString()))
                _configData._headerData.AssignKeyValue(FinColNames.Balance.ToString(), _configData._headerData.GetDecimalTValue(FinColNames.BillValue.ToString()) - _configData._headerData.GetDecimalTValue(FinColNames.BAAdjustments.ToString()));

        }
        #endregion

        #region IMPORT PROCESS ========================================================================

        public override int ImportColumns()
        {
            // Runs the import-column setup for this menu item's configuration; returns 0.
            new LandevelImportProcess().ImportColumnsProcess(FMData, _configData);            
            return 0;
        }
        /// <summary>
        /// This function is used to call temp function with parameters and import to defined transaction maintenance
        /// </summary>
        /// <param name="win"></param>
        /// <returns></returns>
        public override int BrowseAndImport(CustomWindow win)
        {
            // The local browse and import runs before the base handler.
            BrowseAndImportProcess(win);
            return base.BrowseAndImport(win);         
        }
        public override int ImportCalculateTransaction()
        {
            ImportCalculationProcess();
            return 0;
        }
        /// <summary>
        /// Depends on _viewModel._ifd, which is set only by a successful BrowseAndImportProcess.
        /// Master data is loaded into the body sources first, then each table1 row is recalculated
        /// and gets its signed DrCrSum.
        /// </summary>
        private void ImportCalculationProcess()
        {
            BFD bfd = _fdh.GetBFD(FTabs.table1.ToString(), _configData);
            LandevelImportProcess _impHpr = new LandevelImportProcess();
            _impHpr.GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {                
                _finCalHelper.FinCalculations(bfd.dgBody._bodyDataSource[i], _configData._headerData, true);
                decimal debitValue = bfd.dgBody._bodyDataSource[i].GetDecimalTValue(FinColNames.Debit.ToString());
                decimal creditValue = bfd.dgBody._bodyDataSource[i].GetDecimalTValue(FinColNames.Credit.ToString());
                // Credit is checked after debit, so a row with both positive ends with DrCrSum =
                // -credit; a row with neither keeps its existing DrCrSum.
                if (debitValue > 0)
                    bfd.dgBody._bodyDataSource[i].AssignKeyValue(FinColNames.DrCrSum.ToString(), debitValue);
                if (creditValue > 0)
                    bfd.dgBody._bodyDataSource[i].AssignKeyValue(FinColNames.DrCrSum.ToString(), -creditValue);

            }
            // Rebinds the grid to the row list, replacing the DataTable view bound during browse.
            bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;            
        }
        /// <summary>
        /// Without import columns for the menu item, it shows a message. Otherwise the columns are
        /// rebuilt from the current _configData, prepared for import, and the result replaces
        /// _configData. The window closes on every path.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            LandevelImportProcess _impHpr = new LandevelImportProcess();
            ImportFeaturesData ifd = new LandevelImportHelper().GetImportFeaturesData(FMData.MenuItemId);            
            if (ifd.headerList.Count() > 0)
            {
                _configData = _impHpr.TransactionImportColumnsPreparation(ifd, new FinScreenConfigData().GetTransactionColumns(FMData, _configData, this), this);
                string bdt = _impHpr.TransBrowseAndImportProcess(FMData, _configData, ifd);

                // A non-empty result from the browse means data was loaded, so the screen is
                // redesigned and table1 is bound to the loaded DataTable.
                if (!string.IsNullOrEmpty(bdt))
                {
                    // ImportDesignProcess creates a new view model, so _ifd has to be assigned
                    // after it; the other order would lose the import features.
                    ImportDesignProcess();
                    _viewModel._ifd = ifd;
                    BFD bfd = _fdh.GetBFD(FTabs.table1.ToString(), _configData);
                    bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(MessageType.Info, "Import Columns Not found.").ShowDialog();

            win.Close();
        }
        /// <summary>
        /// Mirrors the constructor's rebuild but keeps the import-prepared _configData. It does not
        /// reattach the Loaded handler or rerun the screen-loading process.
        /// </summary>
        private void ImportDesignProcess()
        {
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);            
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
        }
        public override int ImportSaveTransaction()
        {            
            // Saves through the import process using the import features stored on the view model;
            // returns 0.
            new LandevelImportProcess().ImportSaveProcess(this, _configData, _viewModel._ifd);                      
            return 0;
        }
        #endregion
    }
}
