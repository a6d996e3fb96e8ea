/*
 * Runs a WPF transaction screen for stock conversion, built on LandevelBaseTrans and driven by one
 * shared _configData object that holds header data, body grids (BFD) and column setup. The
 * constructor builds that configuration, collects screen functionality entries and lays out the
 * grid, and the base class then calls the overridden hooks for save, update, print, delete, view
 * and import. Saving runs grid row-edit ending, then header, body and raw-material/finished-goods
 * quantity validation, then executes one query whose empty result means success. Header and body
 * field events recalculate values through _quaveNiaCalHelper, each ending with the bill value
 * totals. Import needs BrowseAndImport first, because it stores the import data in
 * _viewModel._ifd, which the import calculate and import save steps then read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GarlaRex;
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

namespace Landevel.QuaveNia.Transactions
{
    public class QuaveNiaStockConversionUC : LandevelBaseTrans
    {
        /// <summary>
        /// Passed to the save, update and delete query builders; the constructor fills it from
        /// StockConversionDesign only for non-user transactions and then appends the
        /// configuration's own entries.
        /// </summary>
        private List<ScreenLevelFunctionalityData> screenFunctionalityList;
        private LandevelTransValidationHelper _valHel;

        /// <summary>
        /// Receives the header and body layout in Design; mainGridPanel is the wrapper built around
        /// it and is what becomes the control's Content.
        /// </summary>
        public CustomGrid mainGrid;
        public CustomGrid mainGridPanel;
        private QuaveNiaCalculationHelper _quaveNiaCalHelper = new QuaveNiaCalculationHelper();
        public LandevelTransProcess _oth = new LandevelTransProcess();
        private LandevelTransDesigner _dh;
        /// <summary>
        /// Holds the current transaction id, voucher series and number and the import data;
        /// ImportDesignProcess replaces it, which drops any of these values set before.
        /// </summary>
        internal FTransViewModel _viewModel;
        internal LandevelDesignerHelper _fdh = new LandevelDesignerHelper();

        /// <summary>
        /// Order matters: _configData must exist before the functionality list is built and before
        /// Design runs, because both read it. The Loaded handler is attached only after the layout
        /// exists.
        /// </summary>
        public QuaveNiaStockConversionUC(LandevelMenuItemData fmData)
            : base(fmData)
        {
            FMData = fmData;
            _valHel = new LandevelTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            // The configuration is built in three passes, and each pass takes the previous object
            // and returns the one kept: an empty FTransFeaturesData(0), then the screen's columns,
            // then the configuration applied for this menu item and the logged-in user's role.
            _configData = new FTransFeaturesData(0);
            _configData = new QuaveNiaScreenConfigData().GetTransactionColumns(fmData, _configData, this);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, _configData);
            screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            // For user transactions the list starts empty and holds only the configuration's
            // entries added below.
            if (!fmData.UserTransaction)
                screenFunctionalityList = new StockConversionDesign(this).Functionality(_configData);

            if (_configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(_configData.screenFunctionalityList);

            mainGridPanel = _oth.MainGridProcess(mainGrid);
            Design();
            this.Loaded += BaseTransaction_Loaded;
            // Turns off Tab-key cycling inside the configuration's tab control.
            KeyboardNavigation.SetTabNavigation(_configData.tabControl, KeyboardNavigationMode.None);
        }

        #region Common Transaction Buttons
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            // Hands the edit transaction id and the base class's viewClicked flag to the shared
            // loading routine each time the control is loaded.
            _oth.ScreenLoadingProcess(_configData, _configData._editTransDetails._EditTransId, viewClicked, FMData, this);
        }

        void Design()
        {
            // Content is set to the panel first, then the header and body are built into mainGrid;
            // the grid returned by the body step replaces the field.
            Content = mainGridPanel;
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Returns the row-delete result only for a menu item whose Header equals "Delete". A null
        /// sender, a sender that is not a CustomMenuItem, "Insert" or any other header all return
        /// null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem mi = sender as CustomMenuItem;
                if (mi != null)
                {
                    if (mi.Header.Equals("Delete"))
                    {
                        FTransDynamicData result = _dh.RowDeleteProcess(mi, _configData, this);
                        BFD bfd = _fdh.GetBFD(mi.address, _configData);
                        return result;
                    }
                    else if (mi.Header.Equals("Insert"))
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

        public override LandevelMenuItemData FMData
        {
            get;
            set;
        }
        /// <summary>
        /// The checks short-circuit: body validation runs only after the header passes, and the
        /// quantity check runs only after both. Any failure returns false.
        /// </summary>
        public override bool ValidTransaction()
        {
            if (_valHel.HeaderValidation(_configData, _configData._headerData))
                if (_valHel.BodyValidation(_configData))
                    if (ValidateRMQtyFGQty())
                        return true;

            return false;
        }

        /// <summary>
        /// Reads the RMQty and FGQty footer totals of the Body grid, and both must be above zero.
        /// Example: RMQty 10 and FGQty 0 warns with the FGQty column caption and returns false.
        /// RMQty 0 warns about RMQty whatever FGQty holds. If the column is missing from
        /// bodyColsList, no message is shown but the result is still false.
        /// </summary>
        private bool ValidateRMQtyFGQty()
        {
            var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
            Decimal Rqty = bfd.dgFooter._footerData.GetDecimalTValue(QuaveNiaColNames.RMQty.ToString());
            Decimal Fqty = bfd.dgFooter._footerData.GetDecimalTValue(QuaveNiaColNames.FGQty.ToString());

            if (Rqty > 0)
            {
                if (Fqty > 0)
                {
                    return true;
                }
                else
                {
                    var hList = bfd.bodyColsList.Where(x => x.ColumnName.Equals(QuaveNiaColNames.FGQty.ToString())).ToList();
                    if (hList != null && hList.Count > 0)
                    {
                        new CustomMessageBox(MessageType.Warning, "Please Enter Required Field '" + hList[0].Caption + "'").ShowDialog();
                    }
                }
            }
            else
            {
                var hList = bfd.bodyColsList.Where(x => x.ColumnName.Equals(QuaveNiaColNames.RMQty.ToString())).ToList();
                if (hList != null && hList.Count > 0)
                {
                    new CustomMessageBox(MessageType.Warning, "Please Enter Required Field '" + hList[0].Caption + "'").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// Returns 1 whether or not the save succeeded; the screen is cleared only after a
        /// successful save.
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
        /// Row-edit ending runs on every grid before validation, so validation and the query see
        /// values as that step leaves them. A validation failure returns false with no message from
        /// here. A non-empty database result shows an error and returns false.
        /// </summary>
        public bool SaveProcess()
        {
            RowEditEndingProcessBeforeSave();
            if (ValidTransaction())
            {
                string strOutput = SavingTransaction();
                if (string.IsNullOrEmpty(strOutput))
                {
                    _viewModel.GetMsgAfterSave(_configData, FMData);
                    return true;
                }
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

        /// <summary>
        /// Builds the whole save as one query and executes it; an empty result string is taken as
        /// success. Only then, and only when WithoutPostings is 0, is the authorization status set
        /// from the Body footer's BillValue and _viewModel._transId as it stands after the query.
        /// The raw result is returned for SaveProcess to judge.
        /// </summary>
        public override string SavingTransaction()
        {
            StringBuilder sb = new StringBuilder();
            string currentQuery = _viewModel.GetFTransCommonQuery(_configData, FMData, screenFunctionalityList);
            sb.AppendLine(currentQuery);
            string transBySaveCategory = new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
            if (string.IsNullOrEmpty(transBySaveCategory))
            {
                if (FMData.WithoutPostings == 0)
                {
                    BFD bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                    Decimal value = bfd.dgFooter._footerData.GetDecimalTValue(FColumnNames.BillValue.ToString());
                    TransAuthHelper tah = new TransAuthHelper();
                    tah.SetAuthorizationStatus(FMData.MenuItemId, _viewModel._transId, value);
                }
            }
            return transBySaveCategory;
        }

        /// <summary>
        /// Zeroes the transaction id and voucher number and empties the series before clearing
        /// header and body. PrintTransaction checks these values before calling this, so clearing
        /// must come after printing.
        /// </summary>
        public virtual void TransClearProcess()
        {
            _viewModel._transId = 0;
            _viewModel.voucherNo = 0;
            _viewModel._voucherSeries = string.Empty;
            _fdh.HeaderClearProcess(_configData);
            _fdh.BodyClearProcess(_configData);
        }

        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }

        /// <summary>
        /// Always returns 0; the screen is refreshed only when the update succeeded.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (UpdateProcess())
            {
                base.RefreshTransaction();
            }
            return 0;
        }

        /// <summary>
        /// Runs only for a screen holding a transaction being edited (edit id above 0); otherwise
        /// it returns false silently. As with saving, an empty result from the update query means
        /// success.
        /// </summary>
        private bool UpdateProcess()
        {
            if (_configData._editTransDetails._EditTransId > 0)
            {
                if (ValidTransaction())
                {
                    string query = new LandevelTransEditProcess().FPrepareUpdateQuery(_configData, _configData._editTransDetails._EditTransId, screenFunctionalityList, FMData);
                    string result = new GetDataBaseResultHelper().ExecuteQueryFromDB(query);
                    if (string.IsNullOrEmpty(result))
                    {
                        _viewModel.GetMsgAfterUpdate(_configData, FMData);
                        return true;

                    }
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        /// <summary>
        /// After a successful update it prints with mode 1, the same mode PrintTransaction uses,
        /// and then refreshes.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (UpdateProcess())
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 1);
                base.RefreshTransaction();
            }
            return 0;
        }

        public override void PrintDesignTransaction()
        {
            new LandevelTransPrintProcess().PrintDesignProcess(this, FMData, LandevelPrintMode.Standard, _configData);
        }

        /// <summary>
        /// Saves first, then prints only if the view model's id, series and number pass
        /// CheckTransIdBeforePrint. It returns true even when saving or printing did not happen.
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
        /// Prints with mode 2 only when the reprint step returns a transaction id above 0, then
        /// clears the screen. It always returns true.
        /// </summary>
        public override bool ReprintTransaction(bool showWindow)
        {
            long transId = new ZendaVan.BriroRen.TransHelper.TransReprintProcess().ReprintTransactionProcess(FMData, _configData, this, showWindow);
            if (transId > 0)
            {
                new LandevelTransPrintProcess().PrintTransactionProcess(FMData, _configData, 2);
                TransClearProcess();
            }
            return true;
        }

        public override int CancelTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Always returns 0 and discards the result of DeleteTransactionProcess.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            DeleteTransactionProcess(screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The delete helper gets the header Date as a string and writes the chosen transaction id
        /// into _viewModel._transId. Only an id above 0 goes on to the delete mechanism, which
        /// takes its voucher series and number from the returned window. The table list passed on
        /// is null.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] deletingTables = null;
            FTransDeleteHelper dh = new FTransDeleteHelper();
            var win = dh.DeleteTransactionProcess(_configData._headerData.GetStringTValue(QuaveNiaColNames.Date.ToString()).ToString(), FMData, out _viewModel._transId, showWindow);
            if (_viewModel._transId > 0)
            {
                return dh.DeleteMechanism(this, deletingTables, _configData, _viewModel._transId, win.VoucherSeries, win.VoucherNo, FMData, _configData._headerData.GetStringTValue(QuaveNiaColNames.Date.ToString()).ToString(), screenFunctionalityList, showWindow);
            }
            return 0;
        }

        /// <summary>
        /// The view process is disposed when the using block ends, before the base view logic runs.
        /// </summary>
        public override void ViewTransaction(bool showWindow)
        {
            using (LandevelTransViewProcess vh = new LandevelTransViewProcess(this))
            {
                var result = vh.ViewTransactionProcess(FMData, _configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);
        }

        /// <summary>
        /// Writes the manual voucher series, number and flag straight into the view model through
        /// out parameters.
        /// </summary>
        public override int ManualVoucherTransaction()
        {
            _fdh.ManualVoucherProcess(this, FMData, out _viewModel.manualVoucherSeries, out _viewModel.manualVoucherNo, out _viewModel.manualVoucher);
            return 0;
        }
        public override bool ConfigureTransaction()
        {
            new FConfigHelper().TransConfigProcess(FMData, _configData, this);
            return true;
        }
        #endregion
        #region Common Methods

        /// <summary>
        /// lockDays comes from the menu data. The date is the header Date value converted with
        /// Convert.ToDateTime, so a value that is not a date throws there.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(QuaveNiaColNames.Date.ToString()));
        }
        /// <summary>
        /// Always returns 0.
        /// </summary>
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
        /// <summary>
        /// For header columns, Date recalculates every body row against the header, and Qty or Rate
        /// recalculate the header data, passed as both row and header. For body columns, Qty or
        /// SystemQty recompute the difference quantity of that row on the row's own grid. Every
        /// branch ends with the pre-round-off bill value and then the bill value and balance, and
        /// the base handler runs in every case.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null && columnData.Address.StartsWith("H"))
            {
                var bfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    case "Date":
                        _quaveNiaCalHelper.QuaveNiaCalculationsForAllRows(bfd, _configData._headerData, true, true, false, false);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                        _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                    case "Qty":
                    case "Rate":
                        _quaveNiaCalHelper.QuaveNiaCalculations(_configData._headerData, _configData._headerData, false, false, false, false);
                        _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                        _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                        break;
                    default:
                        break;
                }
            }
            else if (columnData != null && columnData.Address.StartsWith("B"))
            {
                var currentBFD = _fdh.GetBFD(columnData.Address, _configData);
                if (rowData != null)
                {
                    switch (columnData.ColumnName)
                    {
                        case "Qty":
                            _quaveNiaCalHelper.CalculateDiffQty(rowData);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(currentBFD, _configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "SystemQty":
                            _quaveNiaCalHelper.CalculateDiffQty(rowData);
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(currentBFD, _configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        default:
                            break;
                    }
                }
            }

            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        /// <summary>
        /// Add runs the add process and then recalculates bill values on the Body grid. MstRefresh
        /// reloads master data. The base handler always receives the header data, not rowData.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                BFD currentBfd = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), _configData);

                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            FTransDynamicData trans = AddButtonClickProcess();
                            _quaveNiaCalHelper.CalculateBVBfrRoundoff(currentBfd, _configData, null);
                            _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
                            break;
                        case "MstRefresh":
                            MstRefreshProcess();
                            break;
                        default:
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    if (rowData != null)
                    {

                    }
                }
            }
            return base.ButtonProcess(sender, columnData, _configData._headerData);
        }
        private FTransDynamicData AddButtonClickProcess()
        {
            return new AccSCAddProcess().AddButtonClickProcess(_configData._headerData, new List<FTransDynamicData>(), _configData);
        }

        /// <summary>
        /// The session master list is cleared before it is reloaded, so no old entries stay behind,
        /// and then the screen is refreshed.
        /// </summary>
        private void MstRefreshProcess()
        {
            LoginUserSession.LoginSessionMstList.Clear();
            new GetMstListHelper().GetLoginMstListLoading();
            RefreshTransaction();
        }

        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        default:
                            break;
                    }
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    switch (columnData.ColumnName)
                    {
                        default:
                            break;
                    }
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }

        /// <summary>
        /// Pressing Return in a NoOfCases, Qty or NetValue column runs the same add process as the
        /// Add button and passes the new row to the base button handler. Unlike ButtonProcess, no
        /// bill value recalculation follows here, and the base key handler still runs afterwards.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (columnData != null && (columnData.ColumnName.Equals(FColumnNames.NoOfCases.ToString()) || columnData.ColumnName.Equals(FColumnNames.Qty.ToString()) || columnData.ColumnName.Equals(FColumnNames.NetValue.ToString())))
                {
                    FTransDynamicData trans = AddButtonClickProcess();
                    base.ButtonProcess(sender, columnData, trans);
                }
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }
        private void IsFinanceProcess(TransColumnPropertiesData columnData)
        {
            _fdh.SetLinkedColumnsVisibility(_configData._headerData, columnData);
        }

        /// <summary>
        /// Both this and the restore handler return a fresh column set built from
        /// FTransFeaturesData(0); neither applies the role configuration the constructor applies.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, new FTransFeaturesData(0), this);
        }

        /// <summary>
        /// Builds the column set for the given menu item's other tabs, passing 1 as the last
        /// argument.
        /// </summary>
        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            return new QuaveNiaScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(0), this, 1);
        }
        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            // Body rows are recalculated when values are filled. The costing tab is matched by
            // its tab id instead of its address.
            if (bfd.address.Equals(FTabs.Body.ToString()))
            {
                _quaveNiaCalHelper.QuaveNiaCalculations(rowData, _configData._headerData, false, false, true, false);
            }
            else if (tabId == Convert.ToInt32(LedgerTabIds.Costing))
            {
                CalculateCDTaxes(rowData);
            }
        }

        internal void CalculateCDTaxes(FTransDynamicData rowData)
        {

        }

        public override int ImportColumns()
        {
            new LandevelImportProcess().ImportColumnsProcess(FMData, _configData);
            return 0;
        }

        public override int BrowseAndImport(CustomWindow win)
        {
            BrowseAndImportProcess(win);
            return base.BrowseAndImport(win);
        }

        public override int ImportCalculateTransaction()
        {
            ImportCalculationProcess();
            return 0;
        }

        /// <summary>
        /// Reads the import data stored by BrowseAndImportProcess, so a browse must come first.
        /// Master data is filled into the body source, each body row is recalculated, and the grid
        /// is rebound to the source only after the loop, so it shows the recalculated rows.
        /// </summary>
        private void ImportCalculationProcess()
        {
            BFD currentBfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
            new LandevelImportProcess().GetBodyMstDataToSource(_configData.BfdList.ToArray(), _viewModel._ifd);
            for (int i = 0; i < currentBfd.dgBody._bodyDataSource.Count(); i++)
            {
                _quaveNiaCalHelper.QuaveNiaCalculations(currentBfd.dgBody._bodyDataSource[i], _configData._headerData, false, false, true, false);
            }
            currentBfd.dgBody.ItemsSource = currentBfd.dgBody._bodyDataSource;
        }

        /// <summary>
        /// Gets the import columns for this menu item and warns when there are none. Otherwise
        /// _configData is rebuilt from the import columns and a fresh column set. Here a non-empty
        /// result from the import means success, the reverse of saving, and it leads to a redesign.
        /// The import data is stored after ImportDesignProcess because that step makes a new view
        /// model. The window is closed on every path.
        /// </summary>
        void BrowseAndImportProcess(CustomWindow win)
        {
            var er = new LandevelImportProcess();
            ImportFeaturesData dt = new LandevelImportHelper().GetImportFeaturesData(FMData.MenuItemId);
            if (dt.headerList.Count() > 0)
            {
                _configData = er.TransactionImportColumnsPreparation(dt, new QuaveNiaScreenConfigData().GetTransactionColumns(FMData, _configData, this), this);
                string result = er.TransBrowseAndImportProcess(FMData, _configData, dt);
                if (!string.IsNullOrEmpty(result))
                {
                    ImportDesignProcess();
                    _viewModel._ifd = dt;
                    BFD cBfd = _fdh.GetBFD(FTabs.Body.ToString(), _configData);
                    cBfd.dgBody.ItemsSource = cBfd.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(MessageType.Warning, "Import Columns Not found.").ShowDialog();

            win.Close();
        }

        /// <summary>
        /// Replaces the validation helper, view model, grid, designer and panel and lays out the
        /// screen again from the current _configData. The new view model starts without a
        /// transaction id or import data. The Loaded handler is not attached again.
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

        /// <summary>
        /// Saves the imported rows using the import data kept in the view model.
        /// </summary>
        public override int ImportSaveTransaction()
        {
            new LandevelImportProcess().ImportSaveProcess(this, _configData, _viewModel._ifd);
            return 0;
        }

        /// <summary>
        /// A non-empty typeOfInterface uses the edit-mode bill value calculation. Otherwise the
        /// pre-round-off value is computed for the given grid before the bill value and balance.
        /// The base logic runs in both cases.
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                _quaveNiaCalHelper.BillValueAndBalanceCalculationInEditMode(_configData);
            }
            else
            {
                _quaveNiaCalHelper.CalculateBVBfrRoundoff(bfd, _configData, null);
                _quaveNiaCalHelper.CalculateBillValueAndBalance(_configData);
            }
            base.BillValueCalculation(bfd, typeOfInterface);
        }
        #endregion
    }
}
