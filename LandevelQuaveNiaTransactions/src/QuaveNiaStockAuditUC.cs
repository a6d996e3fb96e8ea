/*
 * Runs a stock audit transaction screen as a WPF control. It builds the layout from column
 * configuration, recalculates quantities and totals when fields lose focus, and routes save,
 * update, print, delete, view and import actions to helper classes. The constructor loads the
 * columns, applies menu-item and role overrides, builds the grid panel and designs the header and
 * body before the Loaded handler starts the loading process. The shared _configData holds the
 * header data and the list of body grids (BfdList), and most actions read or rebuild it. Save and
 * update count an empty database result string as success and clear or refresh the screen only
 * then.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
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
using System.Windows.Input;
using GarlaRex;

namespace Landevel.QuaveNia.Transactions
{
    /// <summary>
    /// Overrides the LandevelBaseTrans hooks for toolbar actions and field events. Addresses
    /// starting with "H" are handled as header fields and addresses starting with "B" as body grid
    /// columns.
    /// </summary>
    public class QuaveNiaStockAuditUC : LandevelBaseTrans
    {
        /// <summary>
        /// Filled once in the constructor from _configData.screenFunctionalityList. Save, update
        /// and delete pass it on when they build their queries.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;
        LandevelTransValidationHelper _valHel;
        public CustomGrid mainGrid;
        public CustomGrid mainGridPanel;
        /// <summary>
        /// One calculator instance serves every recalculation on this screen: focus changes, the
        /// Add button, body filling, import and bill value.
        /// </summary>
        QuaveNiaCalculationHelper _quaveNiaCalHelper = new QuaveNiaCalculationHelper();

        public LandevelTransProcess _oth = new LandevelTransProcess();
        LandevelTransDesigner _dh;
        /// <summary>
        /// Holds _transId, voucherNo, _voucherSeries and the import features (_ifd) for the current
        /// transaction. ImportDesignProcess replaces it, which discards those values.
        /// </summary>
        internal FTransViewModel _viewModel;
        internal LandevelDesignerHelper _fdh = new LandevelDesignerHelper();

        #region Constructor

        /// <summary>
        /// The order matters here. _configData must be complete before Design reads it, and
        /// mainGridPanel must wrap mainGrid before Design assigns it as Content.
        /// </summary>
        public QuaveNiaStockAuditUC(LandevelMenuItemData fmData) : base(fmData)
        {
            FMData = fmData;
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            _configData = new FTransFeaturesData();
            // Builds the column definitions first. The next line applies the overrides for this
            // menu item and the logged-in role on top of them, so the two calls cannot be swapped.
            _configData = new QuaveNiaScreenConfigData().GetTransactionColumns(fmData, _configData, this);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
            // Loading is deferred to the Loaded event. The screen loading process therefore runs
            // on a control that has already been designed.
            this.Loaded += BaseTransaction_Loaded;

            screenFunctionalityList = new List<ScreenLevelFunctionalityData>();

            // Only non-user transactions take their functionality list from StockAuditDesign. For
            // user transactions, whatever list the configuration already carries is kept.
            if (fmData.UserTransaction == false)
                _configData.screenFunctionalityList = new StockAuditDesign(this).Functionality(_configData);
            // The null check keeps AddRange from throwing when the configuration supplies no list.
            // In that case the field stays empty.
            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);
        }


        /// <summary>
        /// This method is used to run the screen loading process when the screen is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            // Passes the edit transaction id held in the configuration, together with viewClicked,
            // so loading works from the same _configData the constructor prepared.
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }
        /// <summary>
        /// This method is used to design Transaction
        /// </summary>
        private void Design()
        {
            // The panel becomes Content before the header and body are drawn. mainGrid is then
            // replaced by the grid that BodyDesignProcess returns.
            Content = mainGridPanel;
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }


        #endregion
        #region Inherited Methods

        #region Basic Methods
        /// <summary>
        /// This method is used to handle the context menu click in Body Grid
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// This method is used to delete or insert rows in Body Grid from the context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            // Only a CustomMenuItem with the header "Delete" returns a row. "Insert", other
            // headers and other senders all fall through to null.
            if (sender != null)
            {
                CustomMenuItem item = sender as CustomMenuItem;
                if (item != null)
                {
                    if (item.Header.Equals("Delete"))
                    {
                        // Returns the row that RowDeleteProcess hands back, so the base class
                        // receives the result of the delete.
                        FTransDynamicData addedRow = _dh.RowDeleteProcess(item, _configData, this);
                        BFD bfd = _fdh.GetBFD(item.address, _configData);
                        return addedRow;
                    }
                    else if (item.Header.Equals("Insert"))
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
        #endregion


        public override LandevelMenuItemData FMData { get; set; }

        #region Save
        /// <summary>
        /// This method is used to ensure everything is okay before saving
        /// </summary>
        /// <returns></returns>
        public override bool ValidTransaction()
        {
            // Header validation runs first. Body validation runs only when the header passes, and
            // either failure returns false.
            if (_valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (_valHel.BodyValidation(_configData)) { return true; }
            }
            return false;
        }
        /// <summary>
        /// This method is used to do tasks after saving transaction
        /// </summary>
        /// <returns></returns>
        public override int SaveTransaction()
        {
            // Returns 1 whether or not the save worked. The screen is cleared only on success, so
            // rejected input stays on screen for correction.
            if (SaveProcess()) { TransClearProcess(); }
            return 1;
        }
        /// <summary>
        /// This method is used to save a transaction and the save status
        /// </summary>
        /// <returns></returns>
        public bool SaveProcess()
        {
            // Runs the row-edit-ending logic once per body grid, with null sender and event args,
            // before validation reads the data.
            RowEditEndingProcessBeforeSave();
            if (ValidTransaction())
            {
                string result = string.Empty;
                result = SavingTransaction();
                // An empty result string from the database call means success. Any text counts as
                // failure and shows the generic error box.
                if (string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
                else
                {
                    (new CustomMessageBox(
                        MessageType.Error,
                        $"Please check the entered values." 
                        ) as Window).ShowDialog();
                }
            }
            return false;
        }
        /// <summary>
        /// Walks every grid in BfdList in index order, not just the main body grid.
        /// </summary>
        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < _configData.BfdList.Count; i++)
            {
                _dh.RowEditEndingProcess(null, null, _configData.BfdList[i]);
            }
        }

        /// <summary>
        /// This method is used to Saving Transaction
        /// </summary>
        /// <returns></returns>
        public override string SavingTransaction()
        {
            // Wraps the common save query in a builder and sends it to the database in one call.
            // The returned string is both the success check here and the result passed back to
            // SaveProcess.
            StringBuilder mainQry = new StringBuilder();
            string transQry = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            mainQry.AppendLine(transQry);
            string query = new GetDataBaseResultHelper().ExecuteQueryFromDB(mainQry.ToString());
            if (string.IsNullOrEmpty(query))
            {
                // Authorization is recorded only after a successful save and only when
                // WithoutPostings is 0. For example, a footer GrandTotal of 1500.00 becomes
                // SetAuthorizationStatus(menuId, _transId, 1500.00).
                if (FMData.WithoutPostings == 0)
                {
                    BFD bfd = _fdh.GetBFD(FTabs.TransBodyDG.ToString(), _configData);
                    decimal netAmt = bfd.dgFooter._footerData.GetDecimalTValue(FColumnNames.GrandTotal.ToString());
                    TransAuthHelper tHelper;
                    tHelper = new TransAuthHelper();
                    tHelper.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, netAmt);
                }
            }
            return query;
        }
        /// <summary>
        /// This method is used to clear the screen after saving
        /// </summary>
        public virtual void TransClearProcess()
        {
            // Resets the id, voucher number and series to 0 and empty, then clears the header and
            // the body. PrintTransaction and ReprintTransaction call this only after printing,
            // because printing still needs these values.
            _viewModel._transId = 0;
            _viewModel.voucherNo = 0;
            _viewModel._voucherSeries = string.Empty;
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }
        #endregion

        #region Update
        /// <summary>
        /// This method is used to Edit Transaction
        /// </summary>
        /// <param name="showWindow"></param>
        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }
        /// <summary>
        /// This method is used to do tasks after Updating
        /// </summary>
        /// <returns></returns>
        public override int UpdateTransaction()
        {
            // Refreshes only after a successful update. The return value is 0 in every case.
            if (UpdateProcess())
            {
                RefreshTransaction();
            }
            return 0;
        }
        /// <summary>
        /// This method is used to update the transaction and return the update status
        /// </summary>
        /// <returns></returns>
        private bool UpdateProcess()
        {
            // A zero or negative edit id means no transaction is loaded. The method then returns
            // false without validating or touching the database.
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string result = string.Empty, updateInsertQry = string.Empty;
                    LandevelTransEditProcess fUpdate;
                    fUpdate = new LandevelTransEditProcess();
                    // Builds the update query from the configuration, the edit id and the
                    // functionality list. As with save, an empty result from the database means
                    // success.
                    updateInsertQry = fUpdate.FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    result = new GetDataBaseResultHelper().ExecuteQueryFromDB(updateInsertQry);
                    if (string.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;
                    }
                    else
                    {
                        (new CustomMessageBox(
                            MessageType.Error,
                            $"Please check the entered values."
                            ) as Window).ShowDialog();
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// This method is used to Print Update Transaction
        /// </summary>
        /// <returns></returns>
        public override int UpdatePrintTransaction()
        {
            // Printing is tied to a successful update. A failed update prints nothing and does not
            // refresh.
            if (UpdateProcess())
            {
                LandevelTransPrintProcess fPrint;
                fPrint = new LandevelTransPrintProcess();
                fPrint.PrintTransactionProcess(FMData, _configData);
                RefreshTransaction();
            }
            return 0;
        }
        #endregion
        #region Print
        /// <summary>
        /// This method is used to Print Design Transaction
        /// </summary>
        public override void PrintDesignTransaction()
        {
            LandevelTransPrintProcess fPrint;
            fPrint = new LandevelTransPrintProcess();
            // Opens the print design in LandevelPrintMode.Checking mode, using the current
            // configuration and this control.
            fPrint.PrintDesignProcess(this, FMData, LandevelPrintMode.Checking, _configData);
        }
        /// <summary>
        /// This method is used to call Print Window and return the status
        /// </summary>
        /// <returns></returns>
        public override bool PrintTransaction()
        {
            // Prints only when the save succeeds and the saved id, series and number pass
            // CheckTransIdBeforePrint. The method returns true even when nothing was printed.
            if (SaveProcess())
            {
                if (_viewModel.CheckTransIdBeforePrint(_viewModel._transId, _viewModel._voucherSeries, _viewModel.voucherNo))
                {
                    LandevelTransPrintProcess fPrint;
                    fPrint = new LandevelTransPrintProcess();
                    fPrint.PrintTransactionProcess(FMData, _configData);
                    TransClearProcess();
                }
            }
            return true;
        }
        #endregion

        #region ReprintTransaction

        /// <summary>
        /// This method is used to Reprint the saved transaction
        /// </summary>
        /// <returns></returns>
        public override bool ReprintTransaction(bool showWindow)
        {
            long transId;
            TransReprintProcess tReprint;
            tReprint = new TransReprintProcess();
            // The reprint process reports the chosen transaction id. Only a positive id leads to
            // printing with the extra argument 2, followed by clearing the screen.
            transId = tReprint.ReprintTransactionProcess(FMData, _configData, this, showWindow);
            if (transId > 0)
            {
                LandevelTransPrintProcess fPrint;
                fPrint = new LandevelTransPrintProcess();
                fPrint.PrintTransactionProcess(FMData, _configData, 2);
                TransClearProcess();
            }
            return true;
        }
        #endregion

        #region CancelTransaction



        public override int CancelTransaction()
        {
            return 1;
        }

        #endregion

        #region Delete
        /// <summary>
        /// This method is used to delete a particular transaction
        /// </summary>
        /// <returns></returns>
        public override int DeleteTransaction(bool showWindow)
        {
            // Ignores the count returned by the delete process and always reports 0.
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }
        /// <summary>
        /// This method is used to delete transaction process
        /// </summary>
        /// <param name="showWindow"></param>
        /// <returns></returns>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] ignoreTans = null;
            FTransDeleteHelper dHelper = new FTransDeleteHelper();
            // Passes the header Date as a string. The helper writes the chosen transaction id into
            // the view model through the out parameter, and the returned window carries the
            // voucher series and number.
            V2DeleteTransWindow deleteTransWindow = dHelper.DeleteTransactionProcess(_configData._headerData.GetStringTValue(QuaveNiaColNames.Date.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            // A positive id starts the delete mechanism with no ignored transactions. Otherwise
            // nothing is deleted and 0 is returned.
            if (_viewModel._transId > 0) { return dHelper.DeleteMechanism(this, ignoreTans, _configData, _viewModel._transId, deleteTransWindow.VoucherSeries, deleteTransWindow.VoucherNo, FMData, _configData._headerData.GetStringTValue(QuaveNiaColNames.Date.ToString()).ToString(), screenFunctionalityList, showWindow); }
            else { return 0; }
        }
        #endregion
        #region View
        /// <summary>
        /// This method is used to View a particular transaction
        /// </summary>
        /// <returns></returns>
        public override void ViewTransaction(bool showWindow)
        {
            // The using block disposes the view process before base.ViewTransaction runs.
            using (LandevelTransViewProcess viewPro = new LandevelTransViewProcess(this))
            {
                long transId = viewPro.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);
        }
        #endregion

        #region ManualVoucher
        /// <summary>
        /// This method allow you to enter a manual voucher.
        /// </summary>
        /// <returns></returns>
        public override int ManualVoucherTransaction()
        {
            // The helper writes the manual voucher series, number and manualVoucher value straight
            // into view model fields through out parameters.
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);
            return 0;
        }
        #endregion

        /// <summary>
        /// This method allow you to configure the screen
        /// </summary>
        /// <returns></returns>
        public override bool ConfigureTransaction()
        {
            FConfigHelper confHelper;
            confHelper = new FConfigHelper();
            confHelper.TransConfigProcess(FMData, _configData, this);
            return true;
        }
        /// <summary>
        /// This method is used to get the transaction date
        /// </summary>
        /// <param name="lockDays"></param>
        /// <returns></returns>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            // Lock days come from the menu item. The date is converted from the header Date value:
            // a null value gives DateTime.MinValue, and a string that cannot be parsed throws
            // FormatException.
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(QuaveNiaColNames.Date.ToString()));
        }
        #region ReportMethods
        #endregion
        #region EventMethods
        #region WPFEvents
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
        #region DGEvents
        /// <summary>
        /// Header Date recalculates every body row and then the totals. Header Qty or Rate runs the
        /// row calculation with the header data as both the row and the header. Body Qty or
        /// SystemQty recomputes that row's difference and then the totals.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null && columnData.Address.StartsWith("H"))
            {
                BFD master = _fdh.GetBFD(FTabs.TransBodyDG.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    case "Date":
                        BFD bfd = _fdh.GetBFD(FTabs.TransBodyDG.ToString(), _configData);
                        // The four flags are passed as true, true, true, false. master and bfd
                        // both refer to the main body grid, so the totals that follow see the
                        // recalculated rows.
                        _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd, _configData._headerData, true, true, true, false);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(master, _configData);
                        _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                    case "Qty":
                    case "Rate":
                        _quaveNiaCalHelper.QuaveNiaCalculations(_configData._headerData, _configData._headerData);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(master, _configData);
                        _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                }
            }
            else if (columnData != null && columnData.Address.StartsWith("B"))
            {
                // Body columns look up their grid by the column's own address, so the totals run
                // over the grid that was actually edited.
                BFD bfd = _fdh.GetBFD(columnData.Address, _configData);
                if (rowData != null)
                {
                    switch (columnData.ColumnName)
                    {
                        case "Qty":
                            {
                                // Order matters here: the row difference first, then the grid
                                // value before round-off, then the bill value and balance.
                                _quaveNiaCalHelper.CalculateDiffQty(rowData);
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            }
                            break;
                        case "SystemQty":
                            {
                                _quaveNiaCalHelper.CalculateDiffQty(rowData);
                                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            }
                            break;
                    }
                }
            }
            // The base handler runs afterwards in every case, including a null columnData or a
            // column not listed above.
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                // Always resolves the main body grid, even for buttons that do not use it.
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.TransBodyDG.ToString(), _configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            // Adds a row built from the header, fills its SystemQty from the stock
                            // ledger, then recalculates the totals so the new row is included.
                            FTransDynamicData tScreenDinData = AddButtonClickProcess();
                            SystemQtyFilling(tScreenDinData);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "MstRefresh":
                            MstRefreshProcess();
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                }
            }
            // The base handler receives the header data rather than the row passed in.
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }

        private void SystemQtyFilling(FTransDynamicData addedRow)
        {
            // Sums InputQty minus OutputQty in the stock ledger for the row's barcode, across
            // transactions whose header is in the header's branch. For example, inputs of 120 and
            // outputs of 45 give "75".
            string qry = " select SUM(s.InputQty)-SUM(s.OutputQty) from dbo.FStockLedger s Join dbo.FHeader h on h.TransId=s.TransId where s.BarcodeId = " +
                addedRow.GetCMDTValue(FColumnNames.barcodeId.ToString()).Id + " and h.BranchId = " +
                _configData._headerData.GetCMDTValue(FColumnNames.branchId.ToString()).Id + "Group By BarcodeId";
            string result = new GetDataBaseResultHelper().GetResultFromDB(qry);
            // An empty result leaves SystemQty unchanged and skips the difference recalculation.
            if (!string.IsNullOrEmpty(result))
            {
                // The result is assigned as the string from the database. CalculateDiffQty then
                // recomputes the row's difference against the counted quantity.
                addedRow.AssignKeyValue(QuaveNiaColNames.SystemQty.ToString(), result);
                _quaveNiaCalHelper.CalculateDiffQty(addedRow);
            }
        }

        private FTransDynamicData AddButtonClickProcess()
        {
            AccPVAddProcess accPvAddP;
            accPvAddP = new AccPVAddProcess();
            // The add helper gets the header data, a new empty row list and the configuration, and
            // returns the row it adds.
            return accPvAddP.AddButtonClickProcess(_configData._headerData, new List<FTransDynamicData>(), _configData);
        }
        private void MstRefreshProcess()
        {
            // Empties the session master list before reloading it, so the reload starts fresh. The
            // screen is then refreshed with the new master data.
            LoginUserSession.LoginSessionMstList.Clear();
            GetMstListHelper mstList;
            mstList = new GetMstListHelper();
            mstList.GetLoginMstListLoading();
            RefreshTransaction();
        }
        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            // Pressing Enter in the Golden, Diamond or Silver column adds a row and passes that
            // row to the base button handler. The base key handler still runs afterwards with the
            // original row.
            if (e.Key == Key.Return)
            {
                if ((columnData != null && (columnData.ColumnName.Equals(FColumnNames.Golden.ToString()) || columnData.ColumnName.Equals(FColumnNames.Diamond.ToString()) || columnData.ColumnName.Equals(FColumnNames.Silver.ToString()))))
                {
                    FTransDynamicData tScreenDinData = AddButtonClickProcess();
                    base.ButtonProcess(sender, columnData, tScreenDinData);
                }
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }
        #endregion
        #endregion
        private void IsFinanceProcess(TransColumnPropertiesData columnData)
        {
            // Sets the visibility of columns linked to the given header column, based on the
            // header data.
            _fdh.SetLinkedColumnsVisibility(_configData._headerData, columnData);
        }
        #endregion
        #region ScreenConfig
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            // Builds the columns from a new, empty features object. The role overrides applied in
            // the constructor are not part of this result.
            return new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
        }
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            // Restore builds its result exactly the way the configuration button does, so both
            // return the same column set.
            return new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(), this);
        }
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            // Returns column definitions for another menu item's tabs, passing the fixed argument
            // 1.
            return new QuaveNiaScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(), this, 1);
        }
        #endregion
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            // The main body grid is checked first. Its rows always get the row calculation against
            // the header, even if tabId would match the taxes tab.
            if (bfd.address.Equals(FTabs.TransBodyDG.ToString()))
            {
                _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData);
            }
            else if (tabId == Convert.ToInt32(LedgerTabIds.Taxes))
            {
                // Only the tab whose id equals LedgerTabIds.Taxes goes to the tax calculation.
                // Other grids are left as they are.
                CalculateCDTaxes(rowData);
            }
        }

        internal void CalculateCDTaxes(FTransDynamicData rowData)
        {
        }


        #region Import
        public override int ImportColumns()
        {
            LandevelImportProcess iProcess;
            iProcess = new LandevelImportProcess();
            iProcess.ImportColumnsProcess(FMData, _configData);
            return 0;
        }
        public override int BrowseAndImport(CustomWindow win)
        {
            // The screen's own import runs first, then the base import.
            BrowseAndImportProcess(win);
            return base.BrowseAndImport(win);
        }
        public override int ImportCalculateTransaction()
        {
            ImportCalculationProcess();
            return 0;
        }
        private void ImportCalculationProcess()
        {
            // Fills the body master data from the import features stored by
            // BrowseAndImportProcess, recalculates each imported row against the header, and
            // rebinds the grid to the recalculated source.
            BFD bfd = _fdh.GetBFD(FTabs.TransBodyDG.ToString(), _configData);
            LandevelImportProcess impoPro;
            impoPro = new LandevelImportProcess();
            impoPro.GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                _quaveNiaCalHelper.QuaveNiaCalculations(bfd.dgBody._bodyDataSource[i], _configData._headerData);
            }
            bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
        }
        private void BrowseAndImportProcess(CustomWindow win)
        {
            LandevelImportProcess impoPro = new LandevelImportProcess();
            ImportFeaturesData ifd = new LandevelImportHelper().GetImportFeaturesData(FMData.MenuItemId);
            // An import needs at least one header column. Without one, only the message is shown.
            // The window is closed on both paths.
            if (ifd.headerList.Count() > 0)
            {
                string result = string.Empty;
                // Rebuilds _configData from the import columns merged with the screen's own
                // columns before the browse-and-import step reads it.
                _configData = impoPro.TransactionImportColumnsPreparation(ifd, new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, _configData, this), this);
                result = impoPro.TransBrowseAndImportProcess(FMData, _configData, ifd);
                // Unlike save, here a non-empty result from the import process triggers the
                // redesign and the grid binding.
                if (!string.IsNullOrEmpty(result))
                {
                    ImportDesignProcess();
                    // Must follow ImportDesignProcess, because that call replaces _viewModel and
                    // would drop _ifd if it were set earlier.
                    _viewModel._ifd = ifd;
                    BFD bfd = _fdh.GetBFD(FTabs.TransBodyDG.ToString(), _configData);
                    // Binds the body grid to the imported table's default view instead of
                    // _bodyDataSource.
                    bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else
                (new CustomMessageBox(MessageType.Information, "Import Columns Not found.") as Window).ShowDialog();
            win.Close();
        }
        private void ImportDesignProcess()
        {
            // Recreates the validation helper, view model, grid, designer and panel, then redraws.
            // _configData is kept, so the imported columns shape the new layout.
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
        }
        public override int ImportSaveTransaction()
        {
            LandevelImportProcess impoPro;
            impoPro = new LandevelImportProcess();
            // Saves using the import features that BrowseAndImportProcess stored in the view
            // model.
            impoPro.ImportSaveProcess(this, _configData, _viewModel._ifd);
            return 0;
        }
        #endregion
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            // Any non-empty typeOfInterface uses the edit-mode bill value calculation. Null or
            // empty runs the value before round-off and then the bill value and balance, and the
            // base calculation follows in both cases.
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _quaveNiaCalHelper.BillValueAndBalanceCalculationInEditMode(_configData);
            }
            else
            {
                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData);
                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
            }
            base.BillValueCalculation(bfd, typeOfInterface);
        }
    }
}
