/*
 * Runs a stock audit execution screen. It builds a header-and-body transaction grid and fills the
 * body with barcode stock rows for a chosen bin and planning record. It counts physical stock by
 * raising a row's Qty by one for each barcode typed, read from a text file, or matched by product.
 * CalculateDiffQty compares each row's counted Qty with its SystemQty and writes the result into
 * DiffQty, DiffAdd, DiffLess and the stock-posting in and out columns. Save, hold, unhold and
 * delete each send their transaction query together with a CYRARELCurrentStockHelper stock query.
 * Most methods share _configData, while the hold and unhold fields are set before a dialog opens
 * and read by that dialog's OK handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Text;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using GarlaRex;
using GarlaRex.Rules;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.Others;
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using TalleTor.FusilEnums;
using System.IO;
using ZendaVan.BriroRen.TransHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Screen control for the stock audit execution transaction; it overrides the FusilBaseTrans
    /// hooks for menu clicks, save, update, print, delete, hold, import and field events, and
    /// routes each one to the shared designer, view model and calculation helpers.
    /// </summary>
    public class CYRARELStockAuditExecutionUC : FusilBaseTrans
    {
        #region ScreenLevelFunctionalities

        /// <summary>
        /// Copy of the screen functionality rows taken in the constructor. The save and hold
        /// queries use this list, while update and delete pass _configData.screenFunctionalityList
        /// instead.
        /// </summary>
        List<ScreenLevelFunctionalityData> screenFunctionalityList;

        #endregion ScreenLevelFunctionalities

        #region Properties

        /// <summary>
        /// Header and body validation helper used by ValidTransaction; ImportDesignProcess replaces
        /// it with a fresh instance.
        /// </summary>
        FusilTransValidationHelper _valHel;

        /// <summary>
        /// Grid that the designer fills with header and body controls; Design keeps whatever grid
        /// BodyDesignProcess returns.
        /// </summary>
        public CustomGrid mainGrid;
        /// <summary>
        /// Panel that MainGridProcess builds around mainGrid; Design sets it as the control's
        /// content.
        /// </summary>
        public CustomGrid mainGridPanel;
        public CYRARELCalculationHelper _cyrarelCalHelper;
        public FusilTransProcess _oth;

        FusilTransDesigner _dh;

        internal FTransViewModel _viewModel;
        internal FIDevExpHelper _dexph;
        CYRARELTransHelper _cyrarelHelper;
        /// <summary>
        /// Row captured by the Copy menu item and handed to Paste. It stays null until a Copy has
        /// run, so a Paste before any Copy passes null to RowPasteProcess.
        /// </summary>
        FTransDynamicData copyRowData;

        /// <summary>
        /// Menu data for the unhold menu id, built by HoldProcess. It, holdvs and holdvno are read
        /// later by the hold dialog's OK handler, so HoldProcess must set all three before the
        /// dialog opens.
        /// </summary>
        FusilMenuItemData holdMenuData;

        /// <summary>
        /// Voucher series that HoldProcess resolves for the hold voucher.
        /// </summary>
        string holdvs;

        /// <summary>
        /// Hold voucher number; it starts as the series' max voucher number and is then overwritten
        /// with the HoldId shown in the hold control's header.
        /// </summary>
        int holdvno;

        /// <summary>
        /// Hold dialog window, kept so the OK handler can close it whatever the save outcome.
        /// </summary>
        private FICustomWindow holdWin;

        /// <summary>
        /// Unhold dialog, kept so its OK handler can read the ticked rows from the dialog's own
        /// configuration and close its window.
        /// </summary>
        private UnHoldTransaction unholduc;

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Member Constructor
        /// </summary>
        public CYRARELStockAuditExecutionUC(FusilMenuItemData fmData)
            : base(fmData)
        {
            // Stored on this class's FMData override, which the view model below and the later
            // save, print and delete processes read.
            FMData = fmData;
            _valHel = new FusilTransValidationHelper();
            _viewModel = new FTransViewModel(FMData);

            mainGrid = new CustomGrid();
            _dh = new FusilTransDesigner(this);
            // The configuration is built in three steps, each feeding the next: an empty features
            // object, then the screen's transaction columns, then the role-specific configuration
            // for this menu item and the logged-in role.
            this._configData = new FTransFeaturesData(0);
            this._configData = new CYRARELScreenConfigData().GetTransactionColumns(fmData, this._configData, this);
            this._configData = new FApplyScreenConfigHelper().ApplyConfiguration(fmData.MenuItemId, LoginUserSession._userRoleId, this._configData);

            // The panel must exist before Design runs, because Design makes it the content and
            // lays out the header and body inside mainGrid.
            mainGridPanel = this._oth.MainGridProcess(mainGrid);

            this.Design();

            // Screen loading runs on the Loaded event, after the constructor has designed the
            // screen.
            this.Loaded += new RoutedEventHandler(BaseTransaction_Loaded);

            screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            // Only non-user transactions get functionality rows from RGFSAEDesign. A user
            // transaction keeps what the applied configuration supplied, and a null list leaves
            // the local list empty.
            if (!fmData.UserTransaction)
                this._configData.screenFunctionalityList = new RGFSAEDesign(this).Functionality(this._configData);
            if (this._configData.screenFunctionalityList != null)
                screenFunctionalityList.AddRange(this._configData.screenFunctionalityList);
        }
        #endregion Constructors

        #region Custom Transaction Functionality

        /// <summary>
        /// Base Transaction Loaded Event
        /// </summary>
        public virtual void BaseTransaction_Loaded(object sender, RoutedEventArgs e)
        {
            // Hands the configuration, the current edit transaction id and the view flag to the
            // shared loading process.
            this._oth.ScreenLoadingProcess(this._configData, this._configData._editTransDetails._EditTransId, viewClicked, this.FMData, this);            
        }

        /// <summary>
        /// Sets the panel as content, then builds the header and then the body into mainGrid,
        /// keeping the grid that the body step returns.
        /// </summary>
        private void Design()
        {
            base.Content = this.mainGridPanel;
            this._dh.GetHeaderDesignProcess(_configData, this.mainGrid);
            this.mainGrid = this._dh.BodyDesignProcess(_configData, this.mainGrid);
        }

        #endregion Custom Transaction Functionality

        #region FusilBaseTrans Functionality

        public override FTransDynamicData MenuItemClick(object sender)
        {
            return this.MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Dispatches on the menu item's Header text. Only Delete returns a row; every other item,
        /// and a null or non-menu sender, returns null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem menuItem = sender as CustomMenuItem;
                if (menuItem != null)
                {
                    if (menuItem.Header.Equals("Delete"))
                    {
                        FTransDynamicData rowDataInMenuItemClick = this._dh.RowDeleteProcess(menuItem, this._configData, this);
                        // After the row is removed, the bill value before roundoff is recomputed
                        // for the menu's tab, then bill value and balance for the whole
                        // transaction, so the totals drop the deleted row.
                        var bfd = this._fdh.GetBFD(menuItem.address, this._configData);
                        this._cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, this._configData);
                        this._cyrarelCalHelper.CalculateBillValueAndBalance(this._configData);
                        return rowDataInMenuItemClick;
                    }
                    else if (menuItem.Header.Equals("Modify"))
                    {
                        var rowData = this._dh.RowModifyProcess(menuItem, this._configData, this);
                    }
                    else if (menuItem.Header.Equals("Copy"))
                    {
                        // Keeps the copied row in copyRowData until a later Paste uses it.
                        this.copyRowData = this._dh.RowCopyProcess(menuItem, this._configData);
                    }
                    else if (menuItem.Header.Equals("Paste"))
                    {
                        this._dh.RowPasteProcess(menuItem, this._configData, this.copyRowData, this);
                    }
                }
            }
            return null;

        }

        public override FusilMenuItemData FMData { get; set; }

        /// <summary>
        /// Header validation runs first, and body validation runs only when the header passes;
        /// either failure returns false.
        /// </summary>
        public override bool ValidTransaction()
        {
            base.ValidTransaction();
            if (this._valHel.HeaderValidation(this._configData, this._configData._headerData))
            {
                if (this._valHel.BodyValidation(this._configData))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the screen only after a successful save; the returned 1 does not reflect the
        /// outcome.
        /// </summary>
        public override int SaveTransaction()
        {
            if (this.SaveProcess())
            {
                this.TransClearProcess();
            }
            return 1;
        }

        /// <summary>
        /// Returns true when the combined save script ran with an empty result. A non-empty result
        /// shows a generic error and leaves the entered data on screen.
        /// </summary>
        public bool SaveProcess()
        {
            // Runs the row-edit-ending step on every body tab, with null sender and args, before
            // validation reads the rows.
            this.RowEditEndingProcessBeforeSave();
            if (this.ValidTransaction())
            {
                string savingData = this.SavingTransaction();
                if (string.IsNullOrEmpty(savingData))
                {
                    this._viewModel.GetMsgAfterSave(this._configData, this.FMData);
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
                }
            }
            return false;
        }

        private void RowEditEndingProcessBeforeSave()
        {
            for (int i = 0; i < this._configData.BfdList.Count; i++)
            {
                this._dh.RowEditEndingProcess(null, null, this._configData.BfdList[i]);
            }
        }

        /// <summary>
        /// The transaction save and the current-stock update are sent as one script. An empty
        /// result means success; an id rejected by CheckTransId returns a message and runs nothing.
        /// </summary>
        public override string SavingTransaction()
        {
            // The common query is built first; CheckTransId then checks _viewModel._transId as it
            // stands after that call.
            string fsquery = this._viewModel.GetFTransCommonQuery(this._configData, this.FMData, this.screenFunctionalityList);
            if (this._fdh.CheckTransId(this._viewModel._transId))
            {
                StringBuilder _querBuilder = new StringBuilder();
                _querBuilder.AppendLine(fsquery);
                _querBuilder.AppendLine(new CYRARELCurrentStockHelper().RGFFCurrentStockUpdationQuery(this._viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(_querBuilder.ToString());
            }
            return "Invalid transaction id.";
        }

        /// <summary>
        /// Clears the header first and then the body of the shared configuration.
        /// </summary>
        public virtual void TransClearProcess()
        {
            this._fdh.HeaderClearProcess(_configData);
            this._fdh.BodyClearProcess(_configData);
        }

        public override void EditTransaction(bool showWindow)
        {
            base.EditTransaction(showWindow);
        }

        /// <summary>
        /// Refreshes the screen only after a successful update; 0 is returned either way.
        /// </summary>
        public override int UpdateTransaction()
        {
            if (this.UpdateProcess())
            {
                this.RefreshTransaction();
            }
            return 0;
        }

        private bool UpdateProcess()
        {
            // Updating requires an edit id above zero. For a new transaction nothing runs, and
            // false comes back without a message.
            if (this._configData._editTransDetails._EditTransId > 0)
            {
                if (this.ValidTransaction())
                {
                    // Only the prepared update query runs here; no stock query is appended as it
                    // is in SavingTransaction.
                    string fEditQuery = new FusilTransEditProcess().FPrepareUpdateQuery(this._configData, this._configData._editTransDetails._EditTransId, this._configData.screenFunctionalityList, this.FMData);
                    string isSaved = new GetDataBaseResultHelper().ExecuteQueryFromDB(fEditQuery);
                    if (string.IsNullOrEmpty(isSaved))
                    {
                        // On an empty result the update message is shown and true is returned, so
                        // the caller refreshes the screen.
                        this._viewModel.GetMsgAfterUpdate(this._configData, this.FMData);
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
        /// Updates, then prints with mode 1 and refreshes only when the update succeeded.
        /// PrintTransaction also uses mode 1, while reprint uses mode 2.
        /// </summary>
        public override int UpdatePrintTransaction()
        {
            if (this.UpdateProcess())
            {
                new FusilTransPrintProcess().PrintTransactionProcess(this.FMData, this._configData, 1);
                this.RefreshTransaction();
            }
            return 0;
        }

        public override void PrintDesignTransaction()
        {
            new FusilTransPrintProcess().PrintDesignProcess(this, this.FMData, FusilPrintMode.oldPrintMode, this._configData);
        }

        /// <summary>
        /// Saves without clearing, then checks the saved id, series and number, prints, and clears
        /// last, so the print still reads the saved data in _configData. True is returned
        /// regardless of outcome.
        /// </summary>
        public override bool PrintTransaction()
        {
            if (this.SaveProcess())
            {
                if (this._viewModel.CheckTransIdBeforePrint(this._viewModel._transId, this._viewModel._voucherSeries, this._viewModel.voucherNo))
                {
                    new FusilTransPrintProcess().PrintTransactionProcess(this.FMData, this._configData, 1);
                    this.TransClearProcess();
                }
            }
            return true;
        }

        public override bool ReprintTransaction(bool showWindow)
        {
            // The reprint process returns the chosen transaction id; printing and refreshing
            // happen only when it is above zero.
            var transId = new TransReprintProcess().ReprintTransactionProcess(this.FMData, this._configData, this, showWindow);
            if (transId > 0)
            {
                new FusilTransPrintProcess().PrintTransactionProcess(this.FMData, this._configData, 2);
                this.RefreshTransaction();
            }
            return true;
        }

        public override int CancelTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Runs the delete process and returns 0 whatever it produced.
        /// </summary>
        public override int DeleteTransaction(bool showWindow)
        {
            this.DeleteTransactionProcess(this._configData.screenFunctionalityList, showWindow);
            return 0;
        }

        /// <summary>
        /// The delete helper supplies the chosen transaction id through _viewModel._transId and the
        /// selected voucher series and number in formData. With no id above zero, nothing is
        /// deleted and 0 is returned.
        /// </summary>
        public virtual int DeleteTransactionProcess(List<ScreenLevelFunctionalityData> screenFunctionalityList, bool showWindow)
        {
            string[] otherTableNames = null;

            FTransDeleteHelper fdh = new FTransDeleteHelper();
            V2DeleteTransWindow formData = fdh.DeleteTransactionProcess(this._configData._headerData.GetStringTValue(FCols.VoucherDate.ToString()).ToString(), this.FMData, out this._viewModel._transId, showWindow);
            if (this._viewModel._transId > 0)
            {
                // The stock query for the deleted id is built first and handed to DeleteMechanism,
                // so the deletion and the stock update go through one helper call; no other tables
                // are named.
                string cyrarelCurrentStockUpdateQuery = new CYRARELCurrentStockHelper().CYRARELUpdateFcurrentStockQueryInDelete(this._viewModel._transId);
                return fdh.DeleteMechanism(this, otherTableNames, this._configData, this._viewModel._transId, formData.VoucherSeries, formData.VoucherNo,
                    this.FMData, this._configData._headerData.GetStringTValue(FCols.VoucherDate.ToString()).ToString(), screenFunctionalityList, cyrarelCurrentStockUpdateQuery, showWindow);
            }
            return 0;
        }

        public override void ViewTransaction(bool showWindow)
        {
            // The view process is disposed as soon as its view step returns, before the base view
            // logic runs.
            using (FusilTransViewProcess tvh = new FusilTransViewProcess(this))
            {
                long ViewTransId = tvh.ViewTransactionProcess(this.FMData, this._configData, this, showWindow);
            }
            base.ViewTransaction(showWindow);
        }

        public override int ManualVoucherTransaction()
        {
            // The manual voucher series, number and data come back through out parameters straight
            // into the view model fields.
            this._fdh.ManualVoucherProcess(this, this.FMData, out this._viewModel.manualVoucherSeries, out this._viewModel.manualVoucherNo, out this._viewModel.manualVoucher);
            return 0;
        }

        public override bool ConfigureTransaction()
        {
            new FConfigHelper().DevExpTransConfigProcess(this.FMData, this._configData, this);
            return true;
        }

        /// <summary>
        /// Lock days come from the menu data, and the transaction date from the header's
        /// VoucherDate value.
        /// </summary>
        public override DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = this.FMData.LockDays;
            return Convert.ToDateTime(_configData._headerData.GetTValue(FCols.VoucherDate.ToString()));
        }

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
        /// Header fields recalculate header-driven values, and the body fields Qty and SystemQty
        /// recompute that row's differences. The base handler runs in every case, including a null
        /// columnData.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    BFD bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
                    switch (columnData.ColumnName)
                    {
                        case "Date":
                            // A date change recalculates every body row against the header, then
                            // the bill value before roundoff, then bill value and balance. The
                            // totals come last so they use the new row values.
                            this._cyrarelCalHelper.CYRARELCalculationsForAllRows(bfd, this._configData._headerData, true, false, false, false);
                            this._cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, this._configData);
                            this._cyrarelCalHelper.CalculateBillValueAndBalance(this._configData);
                            break;

                        case "HProduct":
                            // A header product change recalculates header values, with the header
                            // data passed as both source and target.
                            this._cyrarelCalHelper.CYRARELHeaderCalculations(this._configData._headerData, this._configData._headerData, true, true, true);
                            break;

                        default:
                            break;
                    }
                }
                else if (columnData != null && columnData.Address.StartsWith("B"))
                {
                    var bfd = this._fdh.GetBFD(columnData.Address, this._configData);
                    if (rowData != null)
                    {
                        var trasQty = rowData.GetDecimalTValue(FCols.BasicValue.ToString());
                        switch (columnData.ColumnName)
                        {
                            case "Qty":
                                // Editing either side of the comparison re-derives the surplus and
                                // shortage columns for this row only.
                                this.CalculateDiffQty(rowData);
                                break;
                            case "SystemQty":
                                this.CalculateDiffQty(rowData);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        #region ButtonOnClick Events

        /// <summary>
        /// Header buttons are dispatched by column name. The base handler is then called with the
        /// header data rather than the clicked row.
        /// </summary>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                var bfd = new FusilDesignerHelper().GetBFD(FTabs.B1.ToString(), this._configData);
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Hold":
                            HoldProcess();
                            break;

                        case "UnHold":
                            UnHoldProcess();
                            break;

                        case "OutAdd":
                            new CustomMessageBox(MessageType.Information, "Work in progress.").ShowDialog();
                            break;

                        case "GetData":
                            // The planning record is read from the rowData the header button event
                            // passes in.
                            GetDataButtonClikProcss(rowData);
                            break;

                        case "BBrowse":
                            BBrowseProcess();
                            break;

                        default:
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            default:
                                break;
                        }
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, this._configData._headerData);
        }

        public override int CheckBoxProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    var bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
                    switch (columnData.ColumnName)
                    {
                        // Toggling Inclusive recalculates the header, then every body row, then
                        // the totals. The totals come last because they are built from the
                        // recalculated rows.
                        case "Inclusive":
                            this._cyrarelCalHelper.CYRARELCalculations(this._configData._headerData, this._configData._headerData, false, false, false, false);
                            this._cyrarelCalHelper.CYRARELCalculationsForAllRows(bfd, this._configData._headerData, false, false, false, false);
                            this._cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, this._configData);
                            this._cyrarelCalHelper.CalculateBillValueAndBalance(this._configData);
                            break;

                        default:
                            break;
                    }
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    var bfd = this._fdh.GetBFD(columnData.Address, this._configData);
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            default:
                                break;
                        }
                    }
                }
            }
            return base.CheckBoxProcess(sender, columnData, rowData);
        }

        public override int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null)
            {
                if (sender is CustomComboBox)
                {
                    if (columnData.ColumnName == CYRARELColNames.PlaningData.ToString())
                    {
                        // Lists planning records dated on or after the voucher date, formatted
                        // yyyyMMdd, whose TransId does not appear as a LinkedId in FLinkedData,
                        // the table the unhold handler inserts into.
                        string query = "Select TransId as Id,PlanningName as Name From dbo.CYRARELStockPanningData  where PlanningDate >= '" + this._configData._headerData.GetDateyyyyMMddTValue(FCols.VoucherDate.ToString()) + "' and TransId not in (select LinkedId from dbo.FLinkedData)";
                        DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query.ToString());
                        // With no matching rows, the combo keeps its current item source.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            CustomComboBox comboBox = sender as CustomComboBox;
                            if (comboBox != null)
                            {
                                comboBox.ItemsSource = PlanDataItemSourceList(dt);
                            }
                        }
                    }
                }
            }
            return base.ComboBoxLoadedProcess(sender, columnData, rowData);
        }

        /// <summary>
        /// Maps each row's Id and Name columns to CommonMstData in row order; an empty table gives
        /// an empty list.
        /// </summary>
        private List<CommonMstData> PlanDataItemSourceList(DataTable dt)
        {
            List<CommonMstData> comboLst = new List<CommonMstData>();
            for (int i = 0; dt.Rows.Count > i; i++)
            {
                CommonMstData comboData = new CommonMstData();
                comboData.Id = Convert.ToInt64(dt.Rows[i]["Id"]);
                comboData.Name = dt.Rows[i]["Name"].ToString();
                comboLst.Add(comboData);
            }
            return comboLst;
        }
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            // Only the Enter key triggers a product lookup or a barcode scan; every key still
            // reaches the base handler.
            if (e.Key == Key.Return)
            {
                if (columnData != null)
                {
                    if (columnData.ColumnName.Equals(FCols.SProductName.ToString()) ||
                        columnData.ColumnName.Equals(FCols.SProductCode.ToString()) ||
                        columnData.ColumnName.Equals(FCols.SProduct.ToString()))
                    {
                        if (columnData.ColumnName.Equals(FCols.SProductCode.ToString()))
                        {
                            // Finds Product-type session master entries whose Code matches the
                            // typed product code, ignoring case. The first match becomes SProduct,
                            // and no match leaves SProduct as it was.
                            var cM = LoginUserSession.LoginSessionMstList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeGroups.Product)) && x.Code.ToLower().Equals(this._configData._headerData.GetStringTValue(FCols.SProductCode.ToString()).ToLower())).ToList();
                            if (cM != null && cM.Count() > 0)
                            {
                                this._configData._headerData.AssignKeyValue(FCols.SProduct.ToString(), cM[0]);
                            }
                        }
                    }
                    else if (columnData.ColumnName.Equals(FCols.SBarcode.ToString()))
                    {
                        // The barcode field is emptied after the scan so the next scan starts from
                        // a blank field.
                        this.BarcodeScanningProcess(this._configData._headerData.GetStringTValue(FCols.SBarcode.ToString()));
                        this._configData._headerData.AssignKeyValue(FCols.SBarcode.ToString(), string.Empty);
                    }
                }
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }

        #endregion ButtonOnClick Events

        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            // Both the config button and restore rebuild the columns from a fresh features object,
            // without the role configuration the constructor applies.
            return new CYRARELScreenConfigData().GetTransactionColumns(this.FMData, new FTransFeaturesData(0), this);
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            return new CYRARELScreenConfigData().GetTransactionColumns(this.FMData, new FTransFeaturesData(0), this);
        }

        public override FTransFeaturesData GetSubWindowsConfigData(object sender, int menuItemId)
        {
            // Sub-window columns are built for the given menu item id from a fresh features
            // object, with 1 as the final argument.
            return new CYRARELScreenConfigData().GetOtherTabsColumnsInViewProcess(menuItemId, new FTransFeaturesData(0), this, 1);
        }

        private void HoldProcess()
        {
            if (HoldValidation())
            {
                holdMenuData = new FusilMenuItemData();
                // The hold is filed under the unhold menu id, so the unhold dialog, which is
                // opened with that same id, can list it.
                holdMenuData.MenuItemId = Convert.ToInt32(MenuItemId.StockAuditNewExecutionUnhold);
                holdMenuData.MenuItemName = MenuItemId.StockAuditNewExecutionUnhold.ToString();
                // The hold voucher series comes from the voucher series text properties for the
                // unhold menu data and the SAEHold key, and holdvno starts at that series' max
                // voucher number.
                holdvs = _viewModel.vsd.GetAdvancedVoucherSeries(_viewModel.GetVoucherSeriesTextProperties(_configData, holdMenuData), "SAEHold");
                holdvno = _viewModel.vsd.GetMaxVoucherNo(holdvs, holdMenuData.MenuItemId);
                using (HoldTransactionUC utuc = new HoldTransactionUC(holdvs, holdvno))
                {
                    // holdvno is replaced by the HoldId in the hold control's header; this is the
                    // value the OK handler saves and reports.
                    holdvno = utuc._configData._headerData.GetIntTValue(FCols.HoldId.ToString());
                    this.holdWin = utuc.cwin;
                    utuc.cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(cwin__ButtonOkClickEvent);
                    // ShowDialog blocks until the window closes, so the OK handler runs while utuc
                    // is still alive; the control is disposed afterwards.
                    utuc.cwin.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Holding is allowed only for a new transaction that is not being viewed. An edit id above
        /// zero gives the Edit mode message, and view mode gives the View mode message.
        /// </summary>
        private bool HoldValidation()
        {
            if (_configData._editTransDetails._EditTransId == 0)
            {
                if (viewClicked == false)
                {
                    return true;
                }
                new CustomMessageBox(MessageType.Information, "You can not hold the transaction in View mode.").ShowDialog();
            }
            else
                new CustomMessageBox(MessageType.Information, "You can not hold the transaction in Edit mode.").ShowDialog();
            return false;
        }

        /// <summary>
        /// Validates and saves the hold. A null result means CheckTransId rejected the id, and an
        /// empty string means success, which shows the hold voucher number and clears the screen.
        /// The dialog closes whatever the outcome, including failed validation.
        /// </summary>
        private void cwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            if (ValidTransaction())
            {
                string savingHoldData = SavingHoldTransaction(holdMenuData, holdvs, holdvno);
                if (savingHoldData != null && string.IsNullOrEmpty(savingHoldData))
                {
                    new CustomMessageBox(MessageType.Information, "Hold Transaction saved successfully with VoucherNo " + _viewModel.vsd.GetVoucherSeriesNoWithCharacter(holdvs, holdvno)).ShowDialog();
                    TransClearProcess();
                }
            }
            holdWin.Close();
        }

        /// <summary>
        /// Follows the same pattern as SavingTransaction, but with the hold query and the hold
        /// stock query. A rejected id returns null rather than a message, and the OK handler treats
        /// that as no success.
        /// </summary>
        public string SavingHoldTransaction(FusilMenuItemData holdMenuData, string vs, int vno)
        {
            String fsquery = this._viewModel.HoldTransSaveQuery(this._configData, holdMenuData, vs, vno, this.screenFunctionalityList);
            if (this._fdh.CheckTransId(this._viewModel._transId))
            {
                StringBuilder _querBuilder = new StringBuilder();
                _querBuilder.AppendLine(fsquery);
                _querBuilder.AppendLine(new CYRARELCurrentStockHelper().RGFFCurrentStockUpdationInHoldTransQuery(this._viewModel._transId));
                return new GetDataBaseResultHelper().ExecuteQueryFromDB(_querBuilder.ToString());
            }
            return null;
        }

        private void UnHoldProcess()
        {
            // The dialog lists holds for the header's InvType id under the unhold menu id, and is
            // kept in unholduc so the OK handler can read its body and close it.
            using (UnHoldTransaction unholdWin = new UnHoldTransaction((_configData._headerData.GetCMDTValue(FCols.InvType.ToString()).Id),Convert.ToInt32(MenuItemId.StockAuditNewExecutionUnhold)))
            {
                this.unholduc = unholdWin;
                unholdWin.cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(unholdcwin__ButtonOkClickEvent);
                unholdWin.cwin.ShowDialog();
            }
        }

        /// <summary>
        /// Requires exactly one row ticked in the Hold column. More than one, or none, shows a
        /// message and leaves the dialog open.
        /// </summary>
        private void unholdcwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            if (this.unholduc != null)
            {
                var BodyBFD = this._fdh.GetBFD(FTabs.B1.ToString(), this.unholduc._configData);
                var resultRows = this._dexph.GetBodyDataSource(BodyBFD).ToList();
                if (resultRows != null && resultRows.Count > 0)
                {
                    var resultData = resultRows.Where(x => x.GetBooleanTValue(UnHoldEnum.Hold.ToString())).ToList();
                    if (resultData.Count == 1)
                    {
                        long hId = 0;
                        var holdData = resultData[0].GetStringTValue(FCols.HoldId.ToString());
                        // hId is parsed from the row's PTransId, and text that does not parse
                        // leaves it at 0. TransEdit then loads the hold into this screen as an
                        // UnHold edit with that id.
                        long.TryParse(resultData[0].GetStringTValue(UnHoldEnum.PTransId.ToString()), out hId);
                        new FusilTransEditProcess().TransEdit(FMData, this._configData, this, hId, TypeOfInterface.UnHold.ToString());
                        // Only for a hold id above zero do the FLinkedData insert and the hold's
                        // stock update run, together in one database call.
                        if (hId > 0)
                        {
                            StringBuilder linkQuery = new StringBuilder();
                            linkQuery.AppendLine(this.PrepareFLinkedDataTableQuery(hId));
                            linkQuery.AppendLine(new CYRARELCurrentStockHelper().CYRARELUpdateFcurrentStockQueryInHoldTransDelete(hId));
                            new GetDataBaseResultHelper().ExecuteQueryFromDB(linkQuery.ToString());
                        }
                        hId = 0;
                        this.unholduc.cwin.Close();
                    }
                    else if (resultData.Count > 1)
                    {
                        new CustomMessageBox(MessageType.Information, "Please select only one voucher.").ShowDialog();
                    }
                    else if (resultData.Count == 0)
                    {
                        new CustomMessageBox(MessageType.Information, "Please select atleaset one voucher.").ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Builds an insert for FLinkedData with TransId set to the view model's current
        /// transaction id and LinkedId set to the given id; for example, current 15 and hold 42
        /// give the row TransId 15, LinkedId 42.
        /// </summary>
        private string PrepareFLinkedDataTableQuery(long transId)
        {
            Dictionary<string, object> dictValue = new Dictionary<string, object>();
            dictValue.Add("TransId", this._viewModel._transId);
            dictValue.Add("LinkedId", transId);
            return new PrepareQueryHelper().PrepareInsertQuery(FTables.FLinkedData.ToString(), dictValue);
        }

        /// <summary>
        /// A file import needs a bin in the header and rows already in the body, because scanned
        /// lines only raise Qty on rows that are already loaded; each missing precondition shows
        /// its own message.
        /// </summary>
        private void BBrowseProcess()
        {
            if (this._configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id > 0)
            {
                string fileName = OpenDialogMethod();
                if (!string.IsNullOrEmpty(fileName))
                {
                    var bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
                    var rowList = this._dexph.GetBodyDataSource(bfd).ToList();
                    if (rowList != null && rowList.Count > 0)
                    {
                        // Every non-empty file line is applied as one scan before the body summary
                        // is refreshed.
                        Dictionary<string, int> barcodeList = this.GetIntegrationHelperData(fileName);
                        new FIDevExpHelper().UpdateBodySummaryData(bfd);
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Error, "Body should not be empty.").ShowDialog();
                    }
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Please select Bin.").ShowDialog();
            }
        }

        /// <summary>
        /// Returns the chosen path, or an empty string when the dialog is not confirmed with OK.
        /// </summary>
        private string OpenDialogMethod()
        {
            string path = string.Empty;
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.Filter = "All files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return openFileDialog1.FileName;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Reads the file line by line, skipping empty lines and treating every other line as one
        /// scan, so a barcode listed three times adds 3 to its row. An unmatched line shows its own
        /// message. A missing file or any exception, including one from a scan, shows a message and
        /// ends the reading; the dictionary is returned as created.
        /// </summary>
        public Dictionary<string, int> GetIntegrationHelperData(string fileName)
        {
            Dictionary<string, int> keyValues = new Dictionary<string, int>();
            try
            {
                if (!string.IsNullOrEmpty(fileName) && System.IO.File.Exists(fileName))
                {
                    System.IO.StreamReader file = new System.IO.StreamReader(fileName);
                    string line = string.Empty;
                    using (file)
                    {
                        while ((line = file.ReadLine()) != null)
                        {
                            if (!string.IsNullOrEmpty(line))
                            {
                                this.BarcodeScanningProcess(line);
                            }
                        }
                    }
                    file.Close();
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "file Not Exists.").ShowDialog();
                }
            }
            catch (Exception ex)
            {
                new CustomMessageBox(MessageType.Error, ex.Message).ShowDialog();
            }
            return keyValues;
        }

        private FTransDynamicData OutAddButtonClickProcess()
        {
            // Builds a row from the header data through RGFSIAddProcess, passing an empty list as
            // the existing rows.
            return new RGFSIAddProcess().AddButtonClickProcess(this._configData._headerData, (new List<FTransDynamicData>()), this._configData);
        }

        /// <summary>
        /// Adds one unit to the first body row whose Product matches SProduct and whose Barcode is
        /// empty. SQty must be at least 1, but the matched row still grows by exactly 1.
        /// </summary>
        private void AddButtonClickProcess(FTransDynamicData rowData)
        {
            if (rowData.GetCMDTValue(FCols.SProduct.ToString()).Id > 0)
            {
                if (rowData.GetDecimalTValue(FCols.SQty.ToString()) >= 1)
                {
                    var bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
                    var rowList = this._dexph.GetBodyDataSource(bfd);
                    if (rowList != null && rowList.Count > 0)
                    {
                        bool validation = false;
                        for (int i = 0; rowList.Count > i; i++)
                        {
                            var productId = rowList[i].GetCMDTValue(FCols.Product.ToString()).Id;
                            if (productId.Equals(rowData.GetCMDTValue(FCols.SProduct.ToString()).Id)
                                && string.IsNullOrEmpty(rowList[i].GetStringTValue(FCols.Barcode.ToString())))
                            {
                                rowList[i].AssignKeyValue(FCols.Qty.ToString(), rowList[i].GetDecimalTValue(FCols.Qty.ToString()) + 1);
                                this.CalculateDiffQty(rowList[i]);
                                validation = true;
                                break;
                            }
                        }
                        if (!validation)
                            new CustomMessageBox(MessageType.Information, "Please select valid product.").ShowDialog();
                        // The body summary is refreshed even when no row matched.
                        new FIDevExpHelper().UpdateBodySummaryData(bfd);
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Information, "Please select planning data.").ShowDialog();
                    }
                }
                else
                    new CustomMessageBox(MessageType.Information, "Qty should not be less than One.").ShowDialog();
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Product Should not be empty.").ShowDialog();
            }
        }

        private void GetDataButtonClikProcss(FTransDynamicData rowData)
        {
            // Needs a bin in the header and a planning record in rowData; otherwise a message
            // names the missing one.
            if (this._configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id > 0)
            {
                if (rowData.GetCMDTValue(CYRARELColNames.PlaningData.ToString()).Id > 0)
                {
                    string productIds = string.Empty;
                    string brandIds = string.Empty;
                    string categoryIds = string.Empty;
                    List<long> productList = new List<long>();
                    List<long> brandList = new List<long>();
                    List<long> categoryList = new List<long>();
                    #region Planning Selection Query
                    // Reads the planning record's comma-separated product, brand and category id
                    // lists; when no record matches, all three stay empty.
                    string sqlcommand1 = "select ProductIds,BrandIds,CategoryIds from dbo.CYRARELStockPanningData where TransId =" + rowData.GetCMDTValue(CYRARELColNames.PlaningData.ToString()).Id.ToString();
                    DataTable dtplan = new GetDataBaseResultHelper().GetDataTableByQuery(sqlcommand1);
                    if (dtplan != null && dtplan.Rows.Count > 0)
                    {
                        productIds = dtplan.Rows[0]["ProductIds"].ToString();
                        brandIds = dtplan.Rows[0]["BrandIds"].ToString();
                        categoryIds = dtplan.Rows[0]["CategoryIds"].ToString();
                    }
                    #endregion Planning Selection Query
                    #region DataRetriving Query
                    // ToIdList reduces each list to parsed numbers joined by commas, so only
                    // digits and commas reach the SQL below, and an empty list becomes 0.
                    productIds = this.ToIdList(productIds);
                    brandIds = this.ToIdList(brandIds);
                    categoryIds = this.ToIdList(categoryIds);
                    // Fills three temp tables with barcode, attribute and current-stock rows in
                    // the header bin, filtered by product, brand and category ids. A list of
                    // exactly 1 instead takes every id from dbo.Mst with the fixed TypeId, GroupId
                    // 0 and Inactive 0, and a list of 0 matches nothing. The final select
                    // intersects the non-empty tables on ProductId and BarcodeId and leaves empty
                    // tables out; when all three are empty, nothing is selected.
                    string sqlcommand = " CREATE TABLE #ProductsData (BarcodeId bigint, Barcode nVARCHAR(max),ProductId bigint,BrandId bigint,CategoryId bigint,Qty decimal(18,6)) " +
                        " CREATE TABLE #BrandsData (BarcodeId bigint, Barcode nVARCHAR(max),ProductId bigint,BrandId bigint,CategoryId bigint,Qty decimal(18,6)) " +
                        " CREATE TABLE #CategoryData (BarcodeId bigint, Barcode nVARCHAR(max),ProductId bigint,BrandId bigint,CategoryId bigint,Qty decimal(18,6)) " +
                        " IF ('" + productIds + "' = '1')  Insert into #ProductsData SELECT a.BarcodeId as BarcodeId, Barcode, ProductId,BrandId,CategoryId,Qty  from dbo.FBarcodeMst a join dbo.FBAttributes b on a.BarcodeId = b.BarcodeId " +
                        " join dbo.FCurrentStock c on a.BarcodeId = c.BarcodeId Where a.ProductId IN(select MstId from dbo.Mst where TypeId = 1119 and GroupId = 0 and Inactive =0)  and BinId = " + this._configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id.ToString() + " ELSE " +
                        "  Insert into #ProductsData SELECT a.BarcodeId as BarcodeId, Barcode, ProductId,BrandId,CategoryId,Qty from dbo.FBarcodeMst a join dbo.FBAttributes b on a.BarcodeId = b.BarcodeId join dbo.FCurrentStock c on a.BarcodeId = c.BarcodeId Where a.ProductId IN(" + productIds + ") and a.ProductId > 0 and BinId = " + this._configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id.ToString() +
                        " IF ('" + brandIds + "' = '1')  Insert into #BrandsData SELECT a.BarcodeId as BarcodeId, Barcode, ProductId,BrandId,CategoryId,Qty  from dbo.FBarcodeMst a join dbo.FBAttributes b on a.BarcodeId = b.BarcodeId join dbo.FCurrentStock c on a.BarcodeId = c.BarcodeId " +
                        " Where b.BrandId IN(select MstId from dbo.Mst where TypeId = 1121 and GroupId = 0 and Inactive =0)  and BinId = " + this._configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id.ToString() + " ELSE  Insert into #BrandsData SELECT a.BarcodeId as BarcodeId, Barcode, ProductId,BrandId,CategoryId,Qty from dbo.FBarcodeMst a join dbo.FBAttributes b on a.BarcodeId = b.BarcodeId join dbo.FCurrentStock c on a.BarcodeId = c.BarcodeId " +
                        " Where b.BrandId IN(" + brandIds + ") and b.BrandId > 0 and BinId = " + this._configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id.ToString() +
                        " IF ('" + categoryIds + "' = '1')  Insert into #CategoryData SELECT a.BarcodeId as BarcodeId, Barcode, ProductId,BrandId,CategoryId,Qty  from dbo.FBarcodeMst a join dbo.FBAttributes b on a.BarcodeId = b.BarcodeId join dbo.FCurrentStock c on a.BarcodeId = c.BarcodeId Where b.CategoryId IN(select MstId from dbo.Mst where TypeId = 1123 and GroupId = 0 and Inactive =0)  and BinId = " + this._configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id.ToString() + " ELSE   Insert into #CategoryData SELECT a.BarcodeId as BarcodeId, Barcode, ProductId,BrandId,CategoryId,Qty " +
                        " from dbo.FBarcodeMst a join dbo.FBAttributes b on a.BarcodeId = b.BarcodeId join dbo.FCurrentStock c on a.BarcodeId = c.BarcodeId Where b.CategoryId IN(" + categoryIds + ") and b.CategoryId > 0 and BinId = " + this._configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id.ToString() +
                        " declare @pcount int set @pcount= (select count(*) from #ProductsData) " +
                        " declare @brndcount int set @brndcount= (select count(*) from #BrandsData) " +
                        " declare @categcount int set @categcount= (select count(*) from #CategoryData) " +

                        " if(@pcount >0 and @brndcount > 0 and @categcount > 0) begin select a.BarcodeId, a.Barcode, a.ProductId, a.BrandId, a.CategoryId,a.Qty  " +
                        " from #ProductsData a " +
                        " join #BrandsData b on a.ProductId = b.ProductId " +
                        " and a.BarcodeId = b.BarcodeId join #CategoryData c on a.ProductId = c.ProductId  " +
                        " and a.BarcodeId = c.BarcodeId end " +

                        " else if(@pcount >0 and @brndcount >0 and @categcount = 0) begin select a.BarcodeId, a.Barcode, a.ProductId, a.BrandId, a.CategoryId,a.Qty " +
                        " from #ProductsData a " +
                        " join #BrandsData b on a.ProductId = b.ProductId " +
                        " and a.BarcodeId = b.BarcodeId end " +

                        " else if(@pcount > 0 and @brndcount = 0 and @categcount = 0) begin select a.BarcodeId, a.Barcode, a.ProductId, a.BrandId, a.CategoryId,a.Qty from #ProductsData a end " +

                        " else if(@pcount > 0 and @brndcount = 0 and @categcount > 0) begin select a.BarcodeId, a.Barcode, a.ProductId, a.BrandId, a.CategoryId,a.Qty " +
                        " from #ProductsData a " +
                        " join #CategoryData b on a.ProductId = b.ProductId " +
                        " and a.BarcodeId = b.BarcodeId end " +

                        " else if(@pcount = 0 and @brndcount > 0 and @categcount = 0) begin select a.BarcodeId, a.Barcode, a.ProductId, a.BrandId, a.CategoryId,a.Qty from #BrandsData a end " +

                        " else if(@pcount = 0 and @brndcount > 0 and @categcount > 0) begin select a.BarcodeId, a.Barcode, a.ProductId, a.BrandId, a.CategoryId,a.Qty " +
                        " from #BrandsData a " +
                        " join #CategoryData b on a.ProductId = b.ProductId " +
                        " and a.BarcodeId = b.BarcodeId  end " +

                        " else if(@pcount = 0 and @brndcount = 0 and @categcount > 0) begin select a.BarcodeId, a.Barcode, a.ProductId, a.BrandId, a.CategoryId,a.Qty from #CategoryData a  " +
                        " end" +

                        " drop table #ProductsData,#BrandsData,#CategoryData";
                    #endregion DataRetriving Query
                    DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(sqlcommand);

                    // The body is cleared before the result is checked, so a query with no rows
                    // leaves the body empty.
                    _fdh.BodyClearProcess(_configData);

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        var bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
                        for (int i = 0; dt.Rows.Count > i; i++)
                        {
                            // Each result row becomes a new body row built from the tab's default
                            // values, carrying the ids, the barcode text and the bin's current
                            // stock as SystemQty.
                            FTransDynamicData rowData1 = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(new FIDevExpHelper().GetBodyDict(bfd)));
                            rowData1.AssignKeyValue(FCols.Product.ToString(), Convert.ToInt64(dt.Rows[i]["ProductId"]));
                            rowData1.AssignKeyValue(FCols.Brand.ToString(), Convert.ToInt64(dt.Rows[i]["BrandId"]));
                            rowData1.AssignKeyValue(FCols.Category.ToString(), Convert.ToInt64(dt.Rows[i]["CategoryId"]));
                            rowData1.AssignKeyValue(FCols.Barcode.ToString(), dt.Rows[i]["Barcode"].ToString());
                            rowData1.AssignKeyValue(CYRARELColNames.SystemQty.ToString(), Convert.ToDecimal(dt.Rows[i]["Qty"]));
                            // HiddenBarcodeId is added when the default dictionary lacks it and
                            // overwritten otherwise; the single-entry Barcodes list below pairs
                            // that id with the barcode text.
                            if (!rowData1._MyDict.ContainsKey(FCols.HiddenBarcodeId.ToString()))
                                rowData1.AddMemberToDict(FCols.HiddenBarcodeId.ToString(), FDataTypes.NI.ToString(), Convert.ToInt32(dt.Rows[i]["BarcodeId"]));
                            else
                                rowData1.AssignKeyValue(FCols.HiddenBarcodeId.ToString(), Convert.ToInt32(dt.Rows[i]["BarcodeId"]));
                            List<CommonMstData> CMDList = new List<CommonMstData>();
                            CommonMstData cmd = new CommonMstData();
                            cmd.Id = rowData1.GetIntTValue(FCols.HiddenBarcodeId.ToString());
                            cmd.Name = rowData1.GetStringTValue(FCols.Barcode.ToString());
                            CMDList.Add(cmd);
                            rowData1.AddMemberToDict(FCols.Barcodes.ToString(), FDataTypes.BRANELOR.ToString(), CMDList);
                            // The row is calculated and its difference is taken from the default
                            // Qty against SystemQty before the row joins the grid.
                            new CYRARELCalculationHelper().CYRARELCalculations(rowData1, this._configData._headerData, false, true, true, false);
                            this.CalculateDiffQty(rowData1);
                            new FIDevExpHelper().AddItemsToSource(bfd, rowData1);
                        }
                    }
                }
                else
                    new CustomMessageBox(MessageType.Information, "Please select planning data.").ShowDialog();
            }
            else
                new CustomMessageBox(MessageType.Information, "Please select bin.").ShowDialog();
        }

        /// <summary>
        /// Example: " 5, x,7 " gives "5,7". Null, empty or all-invalid input gives "0", which keeps
        /// the IN lists of the data query valid.
        /// </summary>
        private string ToIdList(string ids)
        {
            List<long> idList = new List<long>();
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string part in ids.Split(','))
                {
                    long id;
                    if (long.TryParse(part.Trim(), out id))
                        idList.Add(id);
                }
            }
            return idList.Count > 0 ? string.Join(",", idList) : "0";
        }

        /// <summary>
        /// Matches the barcode exactly, with case and spacing included, against each row's Barcode.
        /// The first match gains 1 in Qty and has its differences recomputed. No match shows a
        /// message, the body summary refreshes either way, and an empty body asks for planning data
        /// first.
        /// </summary>
        private void BarcodeScanningProcess(string barcode)
        {
            if (!string.IsNullOrEmpty(barcode))
            {
                var bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
                var rowData = this._dexph.GetBodyDataSource(bfd).ToList();
                if (rowData != null && rowData.Count > 0)
                {
                    bool resultBoolean = false;
                    for (int i = 0; rowData.Count > i; i++)
                    {
                        if(rowData[i].GetStringTValue(FCols.Barcode.ToString()).Equals(barcode))
                        {
                            rowData[i].AssignKeyValue(FCols.Qty.ToString(), rowData[i].GetDecimalTValue(FCols.Qty.ToString()) + 1);
                            this.CalculateDiffQty(rowData[i]);
                            resultBoolean = true;
                            break;
                        }
                    }
                    if (!resultBoolean)
                        new CustomMessageBox(MessageType.Information, "Please select valid barcode.").ShowDialog();
                    new FIDevExpHelper().UpdateBodySummaryData(bfd);
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Please select planning data.").ShowDialog();
                }
            }
            else
                new CustomMessageBox(MessageType.Information, "Please enter barcode.").ShowDialog();
        }

        /// <summary>
        /// DiffQty is the counted Qty minus SystemQty. Zero or more goes to DiffAdd and the
        /// posting-in column, with the out side zeroed; a negative result goes as a positive amount
        /// to DiffLess and the posting-out column, with the in side zeroed. Example: Qty 7 and
        /// SystemQty 10 give DiffQty -3, DiffLess 3, out 3, DiffAdd 0 and in 0, while Qty 12 gives
        /// DiffQty 2, DiffAdd 2, in 2, and both out columns 0.
        /// </summary>
        private void CalculateDiffQty(FTransDynamicData rowdata)
        {
            var scanedQty = rowdata.GetDecimalTValue(FCols.Qty.ToString());
            var systemQty = rowdata.GetDecimalTValue(CYRARELColNames.SystemQty.ToString());
            var result = scanedQty - systemQty;
            rowdata.AssignKeyValue(CYRARELColNames.DiffQty.ToString(), scanedQty - systemQty);
            if (result >= 0)
            {
                rowdata.AssignKeyValue(CYRARELColNames.DiffAdd.ToString(), result);
                // The posting-in column is added to the row's dictionary on first use and
                // overwritten after that.
                if (!rowdata._MyDict.ContainsKey(CYRARELColNames.DiffQtyInForStockPosting.ToString()))
                    rowdata.AddMemberToDict(CYRARELColNames.DiffQtyInForStockPosting.ToString(), FDataTypes.DE.ToString(), result);
                else
                    rowdata.AssignKeyValue(CYRARELColNames.DiffQtyInForStockPosting.ToString(), result);
                rowdata.AssignKeyValue(CYRARELColNames.DiffLess.ToString(), 0m);
                rowdata.AssignKeyValue(CYRARELColNames.DiffQtyOutForStockPosting.ToString(), 0m);
            }
            else
            {
                rowdata.AssignKeyValue(CYRARELColNames.DiffLess.ToString(), Math.Abs(result));
                // The posting-out column follows the same add-or-overwrite rule for a shortage.
                if (!rowdata._MyDict.ContainsKey(CYRARELColNames.DiffQtyOutForStockPosting.ToString()))
                    rowdata.AddMemberToDict(CYRARELColNames.DiffQtyOutForStockPosting.ToString(), FDataTypes.DE.ToString(), Math.Abs(result));
                else
                    rowdata.AssignKeyValue(CYRARELColNames.DiffQtyOutForStockPosting.ToString(), Math.Abs(result));
                rowdata.AssignKeyValue(CYRARELColNames.DiffAdd.ToString(), 0m);
                rowdata.AssignKeyValue(CYRARELColNames.DiffQtyInForStockPosting.ToString(), 0m);
            }
        }

        public override int ImportColumns()
        {
            new FusilImportProcess().ImportColumnsProcess(this.FMData, _configData);
            return 0;
        }

        public override int BrowseAndImport(CustomWindow win)
        {
            // Runs this screen's import first, then the base import handling with the same window.
            BrowseAndImportProcess(win);
            return base.BrowseAndImport(win);
        }

        public override int ImportCalculateTransaction()
        {
            this.ImportCalculationProcess();
            return 0;
        }

        /// <summary>
        /// Loads master data for all body tabs from the stored import features. Each row's
        /// comma-separated Barcode text then becomes a Barcodes list, the row is recalculated, and
        /// finally the grid is rebound to the updated rows.
        /// </summary>
        private void ImportCalculationProcess()
        {
            var bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
            ObservableCollection<FTransDynamicData> bodyResult;
            FusilImportProcess ip = new FusilImportProcess();
            ip.GetBodyMstDataToSource(this._configData.BfdList.ToArray(), this._viewModel._ifd);
            bodyResult = this._dexph.GetBodyDataSource(bfd);
            for (int j = 0; j < bodyResult.Count(); j++)
            {
                var result = bodyResult[j].GetStringTValue(FCols.Barcode.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    string[] multiBarcodes = result.Split(new char[] { ',' });
                    if (multiBarcodes != null && multiBarcodes.Count() > 0)
                    {
                        // The barcode type for this menu decides the list form. LBarcode keeps
                        // each text with id 0, and GBarcode looks up BarcodeId in FBarcodeMst,
                        // dropping barcodes with no match; for example, "A1,B2" under GBarcode
                        // with only A1 on file yields one entry.
                        var ttd = new CYRARELMenuHelper().GetTransBarcodeTypes(this.FMData);
                        List<CommonMstData> comList = new List<CommonMstData>();
                        for (int i = 0; i < multiBarcodes.Count(); i++)
                        {
                            if (ttd.Equals(TransBarcodeTypes.LBarcode.ToString()))
                            {
                                comList.Add(new CommonMstData(0, multiBarcodes[i]));
                            }
                            else if (ttd.Equals(TransBarcodeTypes.GBarcode.ToString()))
                            {
                                // Single quotes in the barcode are doubled so the text stays a
                                // single SQL literal.
                                var barXmlHelper = "Select BarcodeId  from dbo.FBarcodeMst where barcode = '" + multiBarcodes[i].Replace("'", "''") + "'";
                                string resultXmlHelper = new GetDataBaseResultHelper().GetResultFromDB(barXmlHelper);
                                if (!string.IsNullOrEmpty(resultXmlHelper))
                                {
                                    comList.Add(new CommonMstData(Convert.ToInt32(resultXmlHelper), multiBarcodes[i]));
                                }
                            }
                        }
                        bodyResult[j].AddMemberToDict(FCols.Barcodes.ToString(), FDataTypes.BRANELOR.ToString(), comList);
                    }
                }
                // Rows without barcode text skip the list step but are still recalculated.
                this._cyrarelCalHelper.CYRARELCalculations(bodyResult[j], this._configData._headerData, false, false, true, false);
            }
            this._dexph.AssignItemSourceToDataGrid(bfd, bodyResult);
        }

        /// <summary>
        /// Import runs only when import columns are configured; the configuration is then rebuilt
        /// from those columns, and choosing a file triggers a full screen rebuild. The import
        /// window closes on every path.
        /// </summary>
        private void BrowseAndImportProcess(CustomWindow win)
        {
            CustomWindow ImpWin = win;
            FusilImportProcess ip = new FusilImportProcess();
            var ifd = new FusilImportHelper().GetImportFeaturesData(FMData.MenuItemId);
            if (ifd.headerList.Count() > 0)
            {
                this._configData = ip.TransactionImportColumnsPreparation(ifd, new CYRARELScreenConfigData().GetTransactionColumns(this.FMData, this._configData, this), this);
                string filename = ip.TransBrowseAndImportProcess(this.FMData, this._configData, ifd);
                if (!string.IsNullOrEmpty(filename))
                {
                    // ImportDesignProcess replaces _viewModel, so the import features are stored
                    // after it; storing them first would lose them with the old view model.
                    ImportDesignProcess();
                    this._viewModel._ifd = ifd;
                    var BodyBfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
                    // The body grid is bound to the default view of its underlying DataTable.
                    BodyBfd.dgBody.ItemsSource = BodyBfd.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(MessageType.Information, "Import Columns Not found.").ShowDialog();
            ImpWin.Close();
        }

        /// <summary>
        /// Recreates the validator, view model, grid and designer, then re-runs Design so the
        /// screen follows the import configuration; state held on the previous view model is not
        /// carried over.
        /// </summary>
        private void ImportDesignProcess()
        {
            this._valHel = new FusilTransValidationHelper();
            this._viewModel = new FTransViewModel(FMData);

            this.mainGrid = new CustomGrid();
            this._dh = new FusilTransDesigner(this);

            this.mainGridPanel = this._oth.MainGridProcess(mainGrid);
            this.Design();
        }

        public override int ImportSaveTransaction()
        {
            // Saving uses the import features that BrowseAndImportProcess stored on the view
            // model.
            new FusilImportProcess().ImportSaveProcess(this, this._configData, this._viewModel._ifd);
            return 0;
        }

        public override int ImportCalculateSummaryValues(List<FTransDynamicData> bodyDataSource)
        {
            // Recomputes the bill value before roundoff for the main body tab, then bill value and
            // balance.
            var bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData);
            this._cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, this._configData);
            this._cyrarelCalHelper.CalculateBillValueAndBalance(this._configData);
            return 0;
        }

        public override void BodyValuesFilling(BFD bfd, FTransDynamicData rowData, long transId, int tabId, string transactionType, FTransFeaturesData btnConfigData)
        {
            // Only the main body tab (tab 0, B1) gets the CYRAREL row calculations. The charges tab
            // uses the charges, deductions and taxes helper instead.
            if (tabId == 0 && bfd.address.Equals(FTabs.B1.ToString()))
            {
                // AssignProperties is true only for the Add interface and is passed on to
                // BodyValuesFillingProcess as editClicked.
                bool AssignProperties = false;
                if (TypeOfInterface.Add.ToString().Equals(transactionType))
                    AssignProperties = true;
                // A named interface runs the row calculation with only the third flag set, while
                // an empty or null type sets the first three.
                if (!string.IsNullOrEmpty(transactionType))
                {
                    this._cyrarelCalHelper.CYRARELCalculations(rowData, this._configData._headerData, false, false, true, false);
                }
                else
                {
                    this._cyrarelCalHelper.CYRARELCalculations(rowData, this._configData._headerData, true, true, true, false);
                }
                this.BodyValuesFillingProcess(bfd, rowData, transId, tabId, AssignProperties, transactionType);
            }
            else if (tabId.Equals((int)LedgerTabIds.ChargesTab))
            {
                new FusilTransHelper().CalculateChargesDeductionsTaxes(rowData, false);
            }
        }

        private void BodyValuesFillingProcess(BFD bfd, FTransDynamicData rowData, long transId, int tabId, bool editClicked, string transactionType)
        {
            var pTransId = rowData.GetLongTValue(FCols.PTransId.ToString());
            switch (bfd.address)
            {
                case "B1":
                    int index = 0;
                    string barColumn = FCols.BarcodeId.ToString();
                    // Rows whose PTransId text is not empty take their barcode index from
                    // PBarcodeId; other rows take it from BarcodeId.
                    if (!string.IsNullOrEmpty(rowData.GetStringTValue(FCols.PTransId.ToString())))
                    {
                        index = rowData.GetIntTValue(FCols.PBarcodeId.ToString());
                        barColumn = FCols.PBarcodeId.ToString();
                    }
                    else
                        index = rowData.GetIntTValue(FCols.BarcodeId.ToString());

                    // Product properties are set on the row from its Product column before the
                    // barcodes are assigned.
                    new FusilTransHelper().SetProductProperties(rowData, FCols.Product.ToString());

                    var binId = this._configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id;
                    // For the PulseP2S menu, whether as the menu itself or as its base menu,
                    // barcode assignment uses the header's SBinId instead of BinId; the barcode
                    // property filling below still uses BinId.
                    if (this.FMData.MenuItemId.Equals(Convert.ToInt32(MenuItemId.PulseP2S)) || this.FMData.BaseMenuItemId.Equals(Convert.ToInt32(MenuItemId.PulseP2S)))
                        binId = this._configData._headerData.GetCMDTValue(FCols.SBinId.ToString()).Id;
                    this._cyrarelCalHelper.AssignCYRARELBarcodes(transId, index, rowData, tabId, pTransId, FCols.Barcode.ToString(), editClicked, binId, transactionType);
                    // Barcode properties are filled for the row's barcode in the header bin as of
                    // the voucher date, formatted yyyy-MM-dd.
                    this._cyrarelHelper.BarcodePropetiesFillingProcessInEdit(rowData.GetStringTValue(FCols.Barcode.ToString()), this._configData._headerData.GetCMDTValue(FCols.BinId.ToString()).Id, this._configData._headerData.GetDateTimeTValue(FCols.VoucherDate.ToString()).ToString("yyyy-MM-dd"), rowData);

                    // Order matters: PDiscPerQty comes from Qty and PDiscount, PCost then reads
                    // that PDiscPerQty together with BasicValue, and margins are computed last.
                    this._cyrarelHelper.CalculatePDiscPerQty(rowData, rowData.GetDecimalTValue(FCols.Qty.ToString()), rowData.GetDecimalTValue(FCols.PDiscount.ToString()));
                    this._cyrarelHelper.CalculatePCost(rowData, rowData.GetDecimalTValue(FCols.BasicValue.ToString()), rowData.GetDecimalTValue(CYRARELColNames.PDiscPerQty.ToString()), this._configData);
                    this._cyrarelHelper.CalculateMargings(rowData);
                    break;
                
                default:
                    break;
            }
        }

        public override FTransDynamicData ModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, String currentCellValue)
        {
            // The modify helper works on the row first, then the base modify logic runs on the
            // same row.
            new CYRARELModifyHelper().ProcessForPurchaseModifyRowProcess(colsList, rowData, currentCellValue, this, _configData);
            return base.ModifyRowProcess(colsList, rowData, currentCellValue);
        }

        /// <summary>
        /// A non-empty interface type uses the edit-mode bill calculation, and for UnHold every
        /// body row's BarcodeId is then set to 0. Without a type, the bill value before roundoff
        /// and then bill value and balance are recalculated. The base calculation runs in both
        /// cases.
        /// </summary>
        public override void BillValueCalculation(BFD bfd, string typeOfInterface)
        {
            if (typeOfInterface != null && !string.IsNullOrEmpty(typeOfInterface))
            {
                this._cyrarelCalHelper.BillValueAndBalanceCalculationInEditMode(this._configData);
                if (typeOfInterface.Equals(TypeOfInterface.UnHold.ToString()))
                {
                    ObservableCollection<FTransDynamicData> DataSource = this._dexph.GetBodyDataSource(bfd);
                    if (DataSource != null && DataSource.Count > 0)
                    {
                        for (int i = 0; i < DataSource.Count; i++)
                        {
                            DataSource[i].AssignKeyValue(FCols.BarcodeId.ToString(), 0);
                        }
                    }
                }
            }
            else
            {
                this._cyrarelCalHelper.CalculateBVBfrRoundoff(bfd, this._configData);
                this._cyrarelCalHelper.CalculateBillValueAndBalance(this._configData);
            }
            base.BillValueCalculation(bfd, typeOfInterface);
        }

        #endregion FusilBaseTrans Functionality

    }
}
