/*
 * A WPF user control that runs a transaction entry screen with a header and a body grid (tab B1)
 * of product rows. The constructor builds the column configuration and view model, and the
 * control's event handlers recalculate each row as values change: gross, discount, after-discount
 * and taxes, then the summary and a rounded BillValue. Products entered in the header are added to
 * the body, either merged into an existing row or as a new row, carrying barcode lists for serial
 * products. Saving validates the entry, then runs the common transaction query and a barcode
 * master and current stock query as one text. Import splits loaded body rows into vouchers by
 * criteria columns and saves each one in turn. `_configData._headerData` and the B1 body rows are
 * the state shared by every handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text;

using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan.DataModel;
using ValdaVio;
using System.Drawing.Printing;


using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.Views;


using ZendaVan.BriroRen.Import;

using Ionic.Zip;

using System.Net.Http;
using Newtonsoft.Json;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Implements the transaction, control-event, menu and import interfaces for one screen. Every
    /// interface method returns a fixed status (0, 1 or true) whatever the outcome, so callers
    /// cannot tell success from these values.
    /// </summary>
    public class OpeningStockJSONUC : UserControl, ILandevelTransaction, ITransactionControls, IMenuItem, ILandevelImport
    {
        /// <summary>
        /// View model that owns the main grid panel, the helper objects and the current transaction
        /// id; BrowseAndImport replaces it with a new instance.
        /// </summary>
        TransDynamicViewModel _viewModel;
        /// <summary>
        /// Screen configuration, holding header values in `_headerData` and the header and body
        /// column lists; it is reassigned in the constructor and again in BrowseAndImport.
        /// </summary>
        GarlaRex.Helpers.TransFeaturesData _configData;
        /// <summary>
        /// Order matters here: the system-defined columns are built first, the view model is built
        /// from this control, the menu's screen configuration is applied over the defaults, and the
        /// main grid is created before Design reads it.
        /// </summary>
        public OpeningStockJSONUC(LandevelMenuItemData fmData)
        {
            this.FMData = fmData;
            this._configData = new EHAOSDesign(this).GetSystemDefinedColumns();
            this._viewModel = new TransDynamicViewModel(this, FMData);
            // ApplyScreenConfiguraion returns the configuration to use, so the system-defined
            // result from the earlier line is replaced rather than modified.
            this._configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);
            // Must run before Design, because Design places `mainGridPanel` as Content and passes
            // `mainGrid` to the header and body design steps.
            this._viewModel.MainGridProcess();
            Design();
            // Screen loading is deferred to the Loaded event, so it runs only after the control
            // has been placed in a visual tree.
            this.Loaded += OpeningStockJSONUC_Loaded;
        }
        /// <summary>
        /// Leaves FMData, `_viewModel` and `_configData` unset, so an instance built this way can
        /// only use members that do not touch them.
        /// </summary>
        public OpeningStockJSONUC(bool forConfiguration)
        {

        }
        /// <summary>
        /// WPF raises Loaded again each time the control re-enters a visual tree, and
        /// ScreenLoadingProcess runs on every such event.
        /// </summary>
        void OpeningStockJSONUC_Loaded(object sender, RoutedEventArgs e)
        {
            this._viewModel.ScreenLoadingProcess(_configData);
        }
        /// <summary>
        /// The header design step returns header data that is stored back into the configuration,
        /// and the body design step returns the grid that becomes `mainGrid`.
        /// </summary>
        void Design()
        {
            this.Content = this._viewModel.mainGridPanel;
            this._configData._headerData = this._viewModel._dh.GetHeaderDesignProcess(this._configData, this._viewModel.mainGrid, _configData._headerData);
            this._viewModel.mainGrid = this._viewModel._dh.BodyDesignProcess(this._configData, this._viewModel.mainGrid);
        }

        public LandevelMenuItemData FMData { get; set; }

        #region ILandevelTransaction Members

        public int TransID { get; set; }
        public string TransName { get; set; }

        #region Save Transaction
        /// <summary>
        /// The screen is cleared only after a successful save, so entries that failed validation or
        /// saving stay on screen for correction; the return value is always 1.
        /// </summary>
        public int SaveTransaction()
        {
            if (this.SaveProcess())
            {
                this.ClearProcess();
            }
            return 1;
        }
        /// <summary>
        /// Checks the B1 body rows through the barcode helper; ValidTransaction turns a false
        /// result into the "Mismatch of Qty and Barcodes." message.
        /// </summary>
        private bool BarcodeValidation()
        {
            TransBodyFeaturesData bfd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(),this._configData);
            LandevelBarcodeHelper _helper = new LandevelBarcodeHelper();
            if (_helper.BarcodeValidationWhileSave(bfd))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true only when validation passes and executing the queries returns an empty
        /// string. A non-empty result shows a generic message and returns false.
        /// </summary>
        bool SaveProcess()
        {
            TransBodyFeaturesData bfd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);
            // Runs the row-edit-ending step with no grid or event arguments, so a body row still
            // being edited is committed before validation and query building read the rows.
            this._viewModel._dh.RowEditEndingProcess(null, null, bfd);
            if (this.ValidTransaction())
            {
                string msg = this.SavingTransaction();
                // An empty result from the query execution is treated as success.
                if (string.IsNullOrEmpty(msg))
                {
                    this._viewModel.GetMsgAfterSave(this._configData);
                    // An SMS is sent only after a successful save and only when the configuration
                    // enables it.
                    if(this._configData.SendSMS)
                        new SMSHelper().AdvSMSProcess(this.FMData, this._configData);
                    return true;
                }
                else
                {
                    CustomMessageBox cm = new CustomMessageBox(MessageType.Message, "Please check the entered values.");
                    cm.ShowDialog();
                }
            }
            else
            {
                return false;
            }
            return false;
        }
        /// <summary>
        /// Joins the common transaction query and the barcode master and current stock query (built
        /// from the B1 rows, the header data and the view model's transaction id) into one text,
        /// and executes it in a single call. The returned string is treated as error text, with
        /// empty meaning success.
        /// </summary>
        string SavingTransaction()
        {
            string stQuery = this._viewModel.GetTransCommonQuery(this._configData, FMData);
            TransBodyFeaturesData tbfd = this._viewModel._dh.GetTransBodyFeaturesData(ZendaVan.BriroRen.Helpers.FTabs.B1.ToString(), this._configData);
            string bqQueryString = new LandevelBarcodeHelper().GetBarcodeMstAndCurrentStockQueryPreparation(tbfd, _configData._headerData, this._viewModel._transId);
            StringBuilder resultStr = new StringBuilder();

            // The common query is appended before the barcode query, each on its own line.
            resultStr.AppendLine(stQuery);
            resultStr.AppendLine(bqQueryString);

            return new GetDataBaseResultHelper().ExecuteQueryFromDB(resultStr.ToString());
        }
        /// <summary>
        /// Clears the header values first and then the body rows.
        /// </summary>
        private void ClearProcess()
        {
            this._viewModel._dh.HeaderClearProcess(this._configData,_configData._headerData);
            this._viewModel._dh.BodyClearProcess(_configData);
        }


        #endregion

        #region Update Transaction
        /// <summary>
        /// Update does nothing and returns 0; EditTransaction below is empty.
        /// </summary>
        public int UpdateTransaction()
        {
            return 0;
        }

        public void EditTransaction()
        {
        }
        #endregion

        #region Print Transaction
        public void PrintDesignTransaction()
        {
            // Opens the print layout in design-only mode, without saving or printing data.
            this._viewModel._th.PrintDesignProcess(FMData, LandevelPrintMode.DesignOnly, this._configData);
        }
        /// <summary>
        /// Printing saves first. It prints and clears only when the save succeeds, and returns true
        /// even when the save failed.
        /// </summary>
        public bool PrintTransaction()
        {
            if (this.SaveProcess())
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                this.ClearProcess();
            }
            return true;
        }
        #endregion

        #region Reprint Transaction
        public bool ReprintTransaction()
        {
            this.ReprintTransactionProcess();
            return true;
        }
        /// <summary>
        /// Prints and clears only when the reprint step returns a positive value; zero or a
        /// negative value leaves the screen unchanged.
        /// </summary>
        private void ReprintTransactionProcess()
        {
            TransReprintProcess trp = new TransReprintProcess();
            long tr = trp.ReprintTransactionProcess(FMData, _configData);
            if (tr > 0)
            {
                this._viewModel._th.PrintTransactionProcess(FMData, _configData);
                this.ClearProcess();
            }
        }
        #endregion

        #region Configure Transaction

        public bool ConfigureTransaction()
        {
            // Passes the menu item data, a fixed argument of 1 and the configuration to the
            // group-filtering configuration step.
            this._viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, this._configData);
            return true;
        }

        #endregion

        #region Valid Transaction
        /// <summary>
        /// Checks run in order (header, body, then barcodes) and stop at the first failure. Only a
        /// barcode failure shows a message from this method.
        /// </summary>
        public bool ValidTransaction()
        {
            if (_viewModel._valHel.HeaderValidation(this._configData,_configData._headerData))
            {
                if (_viewModel._valHel.BodyValidation(this._configData))
                {
                    if (this.BarcodeValidation())
                    {
                        return true;
                    }
                    else
                    {
                        CustomMessageBox cm = new CustomMessageBox(MessageType.Error, "Mismatch of Qty and Barcodes.");
                        cm.ShowDialog();
                    }
                }
            }
            return false;
        }
        #endregion

        #region Refresh Transaction
        public void RefreshTransaction()
        {
            // Refresh and Clear both hand the menu item to the view model's helper instead of
            // clearing fields in this control.
            this._viewModel._th.NewMenuCallingWhenRefreshTransaction(FMData);
        }
        #endregion

        #region Clear Transaction
        public void ClearTransaction()
        {
            this._viewModel._th.NewMenuCallingWhenClearTransaction(FMData);
        }
        #endregion

        #region Cancel Transaction
        /// <summary>
        /// Cancel does nothing and returns 0.
        /// </summary>
        public int CancelTransaction()
        {
            return 0;
        }
        #endregion

        #region Delete Transaction
        public int DeleteTransaction()
        {
            this.DeleteTransactionProcess();
            return 0;
        }
        /// <summary>
        /// Passes the header Date as text. The out argument writes the chosen transaction id
        /// straight into the view model's `_transId`, which SavingTransaction later reads; the
        /// returned window is only held in a local.
        /// </summary>
        void DeleteTransactionProcess()
        {
            NewDeleteTransactionWindow win = this._viewModel._th.DeleteTransactionProcess(this._configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(), this.FMData, out this._viewModel._transId);
        }
        #endregion

        #region Generate Statement Of Transaction
        public int GenerateStatementOfTransaction()
        {
            // A new statement helper is created per call, and only the menu item data is passed to
            // it.
            GenerateStatementHelper gsh = new GenerateStatementHelper();
            gsh.GetTransactionToReportData(FMData);
            return 0;
        }
        #endregion

        #region View Transaction
        /// <summary>
        /// View the Transaction
        /// </summary>
        public void ViewTransaction()
        {
            // A new view process is created per call and receives both the menu item and the
            // current configuration.
            TransViewProcess tvp = new TransViewProcess();
            tvp.ViewTransactionProcess(FMData,_configData);
        }
        #endregion

        #region Manual Voucher Transaction
        /// <summary>
        /// Always returns 1, whether or not a voucher was saved or printed.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            this.ManualVoucherProcess();
            return 1;
        }
        /// <summary>
        /// Shows the manual voucher dialog modally. On Save or Print it puts the series and number
        /// into the view model and sets the manual flag, then saves or prints only when the number
        /// is positive. For example, number 0 sets the flags and resets them without saving.
        /// </summary>
        public void ManualVoucherProcess()
        {
            ManualVoucherJSON mv = new ManualVoucherJSON("Manual Voucher", FMData);
            mv.cwin.ShowDialog();
            // If the dialog closes without Save or Print, the view model is left untouched.
            if (mv._data.saveClicked || mv._data.printClicked)
            {
                this._viewModel.manualVoucherSeries = mv._data.VoucherSeries;
                this._viewModel.manualVoucherNo = mv._data.VoucherNo;
                this._viewModel.manualVoucher = true;
                if (this._viewModel.manualVoucherNo > 0)
                {
                    // Save takes precedence when both flags are set.
                    if (mv._data.saveClicked)
                    {
                        this.SaveTransaction();
                    }
                    else if (mv._data.printClicked)
                    {
                        this.PrintTransaction();
                    }
                }
                // The number and flag are reset after the save or print so the next ordinary save
                // does not reuse them. The series value is left as it was set.
                this._viewModel.manualVoucherNo = 0;
                this._viewModel.manualVoucher = false;
            }
        }
        #endregion

        /// <summary>
        /// Lock days come from the menu item data, and the date is the header's Date value.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return this._configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }

        #region datepickerselecteddatechanged event
        /// <summary>
        /// The column address prefix chooses the target: "H" updates the header data and "B"
        /// updates the body row that owns the sender control. In both cases the date is also stored
        /// in yyyymmdd form. Any other prefix does nothing.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                TransBodyFeaturesData fd = this._viewModel._dh.GetTransBodyFeaturesData(ZendaVan.BriroRen.Helpers.FTabs.B1.ToString(), this._configData);
                this._viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);
                // Only the header Date column triggers more work: the date-based recalculation of
                // the body and header product fields, followed by a new BillValue.
                switch (columnData.ColumnName)
                {
                    case "Date":
                        this._viewModel._fsh.PurchaseDateSelectionCalculation(fd, this._configData._headerData);
                        this._viewModel._fsh.PurchaseHeaderProductCalculationForDate(this._configData._headerData);
                        this.CalculateBillValue(fd);
                        break;
                }
            }
            else if (columnData.Address.StartsWith("B"))
            {
                TransDynamicData rowData = this._viewModel._dh.GetRowDataByControls(sender);
                // The row is null when the sender cannot be matched to a body row, and the date is
                // then ignored.
                if (rowData != null)
                {
                    this._viewModel._dh.AddDateyyyymmddFromatToDictionary(rowData, columnData);
                }
            }
            return 0;
        }

        #endregion

        #region
        /// <summary>
        /// Key presses are not handled; always returns 0.
        /// </summary>
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// Recalculates every body row from fresh product rates through BodyCalculation, then
        /// refreshes the summary; BillValue is not recomputed here.
        /// </summary>
        void PriceListHeaderAndBodyCalculation()
        {
            TransBodyFeaturesData bfd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                this.BodyCalculation(bfd.dgBody._bodyDataSource[i]);
            }
            this._viewModel._dh.UpdateSummaryData(bfd);
        }
        /// <summary>
        /// Recomputes every row from its current rates without fetching new ones (unlike
        /// BodyCalculation), then refreshes the summary and BillValue. The Inclusive flag is read
        /// from the header at each step, so its current value applies to all rows.
        /// </summary>
        void HeaderAndBodyCalculation()
        {
            TransBodyFeaturesData bfd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(),this._configData);
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                this._viewModel._fsh.GetGrossValue(bfd.dgBody._bodyDataSource[i]);
                this._viewModel._fsh.GetDiscValue(bfd.dgBody._bodyDataSource[i]);
                this._viewModel._fsh.GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[i], this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                this._viewModel._fsh.GetPurchaseProductTaxes(bfd.dgBody._bodyDataSource[i], this._configData._headerData);
                this._viewModel._fsh.GetTaxesCalculation(bfd.dgBody._bodyDataSource[i], this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }
            this._viewModel._dh.UpdateSummaryData(bfd);
            this.CalculateBillValue(bfd);
        }
        #region Lost Keyboard Focus event
        /// <summary>
        /// Header columns: PriceList and TaxClass recalculate the body, and any header column then
        /// reruns the formulas on every B1 row and recomputes BillValue. Body columns: the
        /// calculation restarts at the step the edited column feeds, then formulas and functions
        /// run for that row.
        /// </summary>
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                TransBodyFeaturesData bfd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(),this._configData);
                switch (columnData.ColumnName)
                {

                    case "PriceList":
                        this._viewModel._fsh.PriceListCalculation(bfd, this._configData._headerData);
                        this.CalculateBillValue(bfd);
                        break;
                    case "TaxClass":
                        this._viewModel._fsh.PurchaseTaxClassCalculation(bfd, this._configData._headerData);
                        this.CalculateBillValue(bfd);
                        break;
                }
                // "B1" is the same tab that `FTabs.B1.ToString()` names, so this fetches the same
                // body as above; the formula pass covers every row after any header edit.
                TransBodyFeaturesData bodyFd = this._viewModel._dh.GetTransBodyFeaturesData("B1", this._configData);
                for (int i = 0; i < bodyFd.dgBody._bodyDataSource.Count(); i++)
                {
                    this._viewModel._fsh.FormulaCalculation(bodyFd.dgBody._bodyDataSource[i], bodyFd.bodyColsList.ToArray());
                }
                this.CalculateBillValue(bodyFd);
            }
            else if (columnData.Address.StartsWith("B"))
            {
                // For body columns the tab comes from the column's own address, so the summary and
                // BillValue use the rows of the tab that was edited.
                TransBodyFeaturesData bfd = this._viewModel._dh.GetTransBodyFeaturesData(columnData.Address, this._configData);
                TransDynamicData rowData = this._viewModel._dh.GetRowDataByControls(sender);
                if (rowData != null)
                {
                    switch (columnData.ColumnName)
                    {
                        // Each step reads the output of the one before it. A Qty or Rate change
                        // therefore starts at gross value, and then discount, after-discount and
                        // taxes follow. DiscRate starts at discount value, and Disc starts at
                        // after-discount, so the earlier results are reused.
                        case "Qty":
                        case "Rate":
                            this._viewModel._fsh.GetGrossValue(rowData);
                            this._viewModel._fsh.GetDiscValue(rowData);
                            this._viewModel._fsh.GetAfterDiscCalculation(rowData, this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            this._viewModel._fsh.GetTaxesCalculation(rowData, this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        case "DiscRate":
                            this._viewModel._fsh.GetDiscValue(rowData);
                            this._viewModel._fsh.GetAfterDiscCalculation(rowData, this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            this._viewModel._fsh.GetTaxesCalculation(rowData, this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        case "Disc":
                            this._viewModel._fsh.GetAfterDiscCalculation(rowData, this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            this._viewModel._fsh.GetTaxesCalculation(rowData, this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        default:
                            break;
                    }
                    this._viewModel._fsh.FormulaCalculation(rowData, bfd.bodyColsList.ToArray());
                    this._viewModel._helper.FunctionCalculation(bfd.bodyColsList.ToArray(), columnData, rowData);
                }
                // The summary and BillValue are refreshed even when no row was found for the
                // sender.
                this._viewModel._dh.UpdateSummaryData(bfd);
                this.CalculateBillValue(bfd);
            }
            return 0;
        }
        /// <summary>
        /// The full per-row chain: rates are taken from the header's settings first, then gross,
        /// discount, after-discount, product taxes and tax amounts are computed. Used when a body
        /// Product is chosen and by PriceListHeaderAndBodyCalculation.
        /// </summary>
        void BodyCalculation(TransDynamicData rowData)
        {
            this._viewModel._fsh.GetProductRates(rowData, this._configData._headerData);
            this._viewModel._fsh.GetGrossValue(rowData);
            this._viewModel._fsh.GetDiscValue(rowData);
            this._viewModel._fsh.GetAfterDiscCalculation(rowData, this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            this._viewModel._fsh.GetPurchaseProductTaxes(rowData, this._configData._headerData);
            this._viewModel._fsh.GetTaxesCalculation(rowData, this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
        }
        /// <summary>
        /// Sums Net over every row of the given body and rounds the total into the header's
        /// BillValue. For example, rows with Net 100.40 and 50.25 pass 150.65; an empty body passes
        /// 0.
        /// </summary>
        void CalculateBillValue(TransBodyFeaturesData bfd)
        {
            this._viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString())), this._configData._headerData);
        }
        #endregion
        #region Combo Box Loaded Event
        /// <summary>
        /// Combo box loading is not handled; always returns 0.
        /// </summary>
        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }
        #endregion
        #region Combo Box Selection Changed Event
        /// <summary>
        /// A null column is ignored. Header combos run column-specific work and then the header
        /// function calculation. Body combos are handled only when the address is exactly B1, not
        /// just starting with "B", and only for Product.
        /// </summary>
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    TransBodyFeaturesData bfd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(),this._configData);
                    switch(columnData.ColumnName)
                    {
                        case "Branch":
                        case "Location":
                            // Branch or Location reloads the dependent header selections; no body
                            // values change.
                            this._viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, this._configData);
                            break;
                        case "PriceList":
                            this._viewModel._fsh.PriceListCalculation(bfd, this._configData._headerData);
                            this.CalculateBillValue(bfd);
                            break;
                        case "TaxClass":
                            this._viewModel._fsh.PurchaseTaxClassCalculation(bfd, this._configData._headerData);
                            this.CalculateBillValue(bfd);
                            break;
                        case "Product":
                            this._viewModel._fsh.GetBaseUnitByProduct(this._configData._headerData);
                            // The header data is passed both as the row to fill and as the header
                            // settings, so the header's own product fields receive base unit and
                            // rates before the Add button copies them into the body.
                            this._viewModel._fsh.GetProductRates(this._configData._headerData, this._configData._headerData);
                            break;
                        default:
                            break;
                    }
                    this._viewModel._helper.FunctionCalculation(this._viewModel._dh.GetHeaderColumnsList(this._configData), columnData, this._configData._headerData);
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    TransDynamicData rowData = this._viewModel._dh.GetRowDataByControls(sender);
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "Product":
                                this._viewModel._fsh.GetBaseUnitByProduct(rowData);
                                // A body product change computes that row from its base unit
                                // onward; the summary and BillValue are not refreshed here.
                                BodyCalculation(rowData);
                                break;
                        }
                    }
                }
            }
            return 0;
        }
        #endregion
        #region Button Event
        /// <summary>
        /// In the header, a Tag of LandevelCustomPendingsSetoffData runs the pending setoff into
        /// the body; otherwise only "Add" is handled. Body buttons handle only DALDEFEN. After
        /// either, any button with a positive Button.Id also goes through the button design lookup.
        /// </summary>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    if (columnData.Tag != null && columnData.Tag is LandevelCustomPendingsSetoffData)
                    {
                        TransBodyFeaturesData bfd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);
                        CustomPendingsSetoffHelper cpsh = new CustomPendingsSetoffHelper();
                        cpsh.CustomPendingSetoffProcess(columnData, this._configData, bfd);
                        this._viewModel._dh.UpdateSummaryData(bfd);
                        // Clears the header product entry fields after the setoff, ready for the
                        // next product.
                        this.ClearProductsFieldsInHeader();
                    }
                    else
                    {
                        switch (columnData.ColumnName)
                        {
                            case "Add":
                                AddButtonClickProcess(this._configData._headerData, new List<TransDynamicData>(), columnData);
                                break;
                        }
                    }
                    // Header formulas run after every header button, including the setoff and Add
                    // paths.
                    this._viewModel._fsh.FormulaCalculation(this._configData._headerData, this._viewModel._dh.GetHeaderColumnsList(this._configData));
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    TransDynamicData rowData = this._viewModel._dh.GetRowDataByControls(sender);
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "DALDEFEN":
                                this.DALDEFENButtonClickProcess(rowData, columnData);
                                break;
                        }
                    }
                }
                if (columnData.Button.Id > 0)
                {
                    ButtonDesignProcess bdp = new ButtonDesignProcess();
                    bdp.GetButtonDesignByButtonId(columnData);
                }
            }
            return 0;
        }
        /// <summary>
        /// The header data serves as the source row. With a product selected, serial products go
        /// through barcode entry, composite products are refused, and every other type is added
        /// directly with an empty barcode list.
        /// </summary>
        void AddButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource, TransColumnPropertiesData columnData)
        {
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                switch(rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                {
                    case (int)BarcodeTypeId.Serial:
                        this.AddSerialNoProductsProcess(rowData, columnData);
                        break;
                    case (int)BarcodeTypeId.Composite:
                        CustomMessageBox cmsg = new CustomMessageBox(MessageType.Error, "Composite Products can't be added.");
                        cmsg.ShowDialog();
                        break;
                    default:
                        this.NormalProductsAdding(rowData);
                        break;
                }
            }
            else
            {
                CustomMessageBox cm = new CustomMessageBox(MessageType.Error, "Product Should not be empty.");
                cm.ShowDialog();
            }
        }
        /// <summary>
        /// Repeats the product check, then proceeds only for product type codes 1 or 4; any other
        /// code returns silently. Qty must be at least 1, so 0.5 is refused. Rows are added only
        /// when the barcode window reports OK, and the header product fields are cleared
        /// afterwards.
        /// </summary>
        void AddSerialNoProductsProcess(TransDynamicData rowData, TransColumnPropertiesData columnData)
        {
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                if (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1) || rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4))
                {
                    if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                    {
                        TransBodyFeaturesData bfd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);
                        DALDEFENDesign daldefen = new DALDEFENDesign(rowData, columnData, bfd.dgBody._bodyDataSource);
                        if (daldefen.cwin.OKClicked)
                        {
                            this.AddAllProductsToBody(rowData, daldefen.barcodesList);
                            this.ClearProductsFieldsInHeader();
                        }
                    }
                    else
                        new CustomMessageBox(MessageType.Error, "Qty should not be less than One.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Product Should not be empty.").ShowDialog();
            }
        }
        /// <summary>
        /// Unless the user option disables it, a product already in the body is merged into the
        /// first row with the same product Id instead of adding a new row. For example, an existing
        /// Qty of 2 plus a header Qty of 3 becomes 5, and that row is fully recalculated.
        /// </summary>
        void AddAllProductsToBody(TransDynamicData rowData, List<string> barcodeList)
        {
            TransBodyFeaturesData bfd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);
            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                List<TransDynamicData> td = bfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();
                if (td != null && td.Count() > 0)
                {
                    td[0].AssignKeyValue(FColumnNames.Qty.ToString(), td[0].GetDecimalResultOfMember(FColumnNames.Qty.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                    // Only Serial or Composite rows carry barcodes; their stored list gets the new
                    // barcodes appended and the comma text is rebuilt from it.
                    if (td[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.Serial)) || td[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.Composite)))
                    {
                        // The stored value must be a `List<string>`; any other value leaves the
                        // barcodes of the merged row as they were.
                        if (td[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && td[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<string>)
                        {
                            List<string> barcodes = td[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<string>;
                            barcodes.AddRange(barcodeList);
                            td[0].AssignKeyValue(FColumnNames.BarcodesList.ToString(), barcodes);
                            td[0].AssignKeyValue(FColumnNames.Barcodes.ToString(), this.GetConatinationBarodes(barcodes));
                        }
                    }
                    // The merged row is recomputed from gross onward using its existing rates,
                    // then the summary, the all-column functions and BillValue follow.
                    this._viewModel._fsh.GetGrossValue(td[0]);
                    this._viewModel._fsh.GetDiscValue(td[0]);
                    this._viewModel._fsh.GetAfterDiscCalculation(td[0], this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                    this._viewModel._fsh.GetPurchaseProductTaxes(td[0], this._configData._headerData);
                    this._viewModel._fsh.GetTaxesCalculation(td[0], this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                    this._viewModel._dh.UpdateSummaryData(bfd);
                    TransactionFunctionalityHelper tfh = new TransactionFunctionalityHelper();
                    tfh.FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), td[0]);
                    this.CalculateBillValue(bfd);
                }
                else
                {
                    this.AddProductsToBody(bfd, rowData, barcodeList);
                }
            }
            else
            {
                this.AddProductsToBody(bfd, rowData, barcodeList);
            }
        }
        /// <summary>
        /// Joins the barcodes with commas and no trailing comma, the same result as
        /// `string.Join(",", list)`. For example, A1, B2, C3 gives "A1,B2,C3"; an empty list gives
        /// an empty string.
        /// </summary>
        string GetConatinationBarodes(List<string> barcodeList)
        {
            string str = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    str += barcodeList[i];
                }
                else
                {
                    str += barcodeList[i] + ",";
                }
            }
            return str;
        }
        /// <summary>
        /// Builds a new row from the body's column dictionary and numbers its RefRNo as the current
        /// row count plus one (three rows give 4). The number is taken before the row is added,
        /// then the summary and BillValue are refreshed.
        /// </summary>
        void AddProductsToBody(TransBodyFeaturesData bfd, TransDynamicData rowData, List<string> barcodesList)
        {
            TransDynamicData td = new TransDynamicData(bfd.dgBody._bodyDict);
            td = this.AddProducts(rowData, bfd.dgBody._bodyDataSource.Count() + 1, td);
            td.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(barcodesList));
            // The raw list is kept next to the comma text so that later merges in
            // AddAllProductsToBody can append to it.
            td.AddMemberToDict(FColumnNames.BarcodesList.ToString(), barcodesList);
            TransactionFunctionalityHelper tfh = new TransactionFunctionalityHelper();
            tfh.FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), td);
            bfd.dgBody._bodyDataSource.Add(td);
            this._viewModel._dh.UpdateSummaryData(bfd);
            this.CalculateBillValue(bfd);
        }
        /// <summary>
        /// Copies the product, its type flags, RefRNo, Qty, NLC, Rate, MRP and the three tax rates
        /// from the source row, then runs the calculation chain from gross onward. It returns the
        /// same object it was given.
        /// </summary>
        TransDynamicData AddProducts(TransDynamicData rowData, int refRno, TransDynamicData bodyData)
        {
            bodyData.AssignKeyValue(FColumnNames.Product.ToString(), rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
            bodyData.AddMemberToDict(FColumnNames.IsNonInventory.ToString(), rowData.GetIntResultOfMember(FColumnNames.IsNonInventory.ToString()));
            bodyData.AddMemberToDict(FColumnNames.IsSerialNoProduct.ToString(), rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()));
            bodyData.AddMemberToDict(FColumnNames.RefRNo.ToString(), refRno);
            bodyData.AssignKeyValue(FColumnNames.Qty.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
            bodyData.AssignKeyValue(FColumnNames.NLC.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.NLC.ToString()));
            bodyData.AssignKeyValue(FColumnNames.Rate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Rate.ToString()));
            bodyData.AssignKeyValue(FColumnNames.MRP.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.MRP.ToString()));
            bodyData.AssignKeyValue(FColumnNames.CGSTRate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.CGSTRate.ToString()));
            bodyData.AssignKeyValue(FColumnNames.SGSTRate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.SGSTRate.ToString()));
            bodyData.AssignKeyValue(FColumnNames.IGSTRate.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.IGSTRate.ToString()));
            this._viewModel._fsh.GetGrossValue(bodyData);
            this._viewModel._fsh.GetDiscValue(bodyData);
            this._viewModel._fsh.GetAfterDiscCalculation(bodyData, this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            this._viewModel._fsh.GetPurchaseProductTaxes(bodyData, this._configData._headerData);
            this._viewModel._fsh.GetTaxesCalculation(bodyData, this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            return bodyData;
        }
        void NormalProductsAdding(TransDynamicData rowData)
        {
            // An empty list gives new rows an empty Barcodes text.
            List<string> barcodesList = new List<string>();
            this.AddAllProductsToBody(rowData, barcodesList);
            this.ClearProductsFieldsInHeader();
        }
        /// <summary>
        /// Applies the same product, type and Qty checks as the serial add, but on a body row. It
        /// opens the barcode window for that row and adds no rows afterwards.
        /// </summary>
        private void DALDEFENButtonClickProcess(TransDynamicData rowData, TransColumnPropertiesData columnData)
        {
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                if (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1) || rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4))
                {
                    if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                    {
                        TransBodyFeaturesData bfd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);
                        DALDEFENDesign daldefen = new DALDEFENDesign(rowData, columnData, bfd.dgBody._bodyDataSource);
                    }
                    else
                        new CustomMessageBox(MessageType.Error, "Qty should not be less than One.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Product Should not be empty.").ShowDialog();
            }
        }
        #endregion
        #region Check Box Event
        /// <summary>
        /// A null column is ignored; only the Inclusive check box triggers a full recalculation of
        /// all rows.
        /// </summary>
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                switch (columnData.ColumnName)
                {
                    case "Inclusive":
                        this.HeaderAndBodyCalculation();
                        break;
                }
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// For each header section whose address is H3, clears its values in the header data and
        /// moves focus to its Product combo box, if one exists, so the next product can be entered
        /// at once.
        /// </summary>
        void ClearProductsFieldsInHeader()
        {
            foreach (TransHeaderFeaturesData th in this._configData.TransHeaderColsList)
            {
                if (th.address.Equals(FTabs.H3.ToString()))
                {
                    this._viewModel._valHel.HeaderValueClearingProcess(th.headerColsList, this._configData._headerData);
                    TransColumnPropertiesData[] cols = th.headerColsList.Where(x => x.ColumnName.Equals(FColumnNames.Product.ToString())).ToArray();
                    if (cols != null && cols.Count() > 0)
                    {
                        if (cols[0].Element != null)
                        {
                            if (cols[0].Element is ComboBox)
                            {
                                (cols[0].Element as ComboBox).Focus();
                            }
                        }
                    }
                }
            }
        }
        #region DataGridRowEditEnding Event
        /// <summary>
        /// The row-edit step runs only when the barcode helper allows a new row. The additional
        /// functionality calculation runs in both cases.
        /// </summary>
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            LandevelBarcodeHelper fbh = new LandevelBarcodeHelper();
            if (fbh.AddNewRow(bfd))
            {
                this._viewModel._dh.RowEditEndingProcess(dg, e, bfd);
            }
            this._viewModel.CalculateAdditionalFunctionality(_configData);
            return 0;
        }
        #endregion
        #region MenuItem Click Event
        /// <summary>
        /// Acts only when the sender is a CustomMenuItem whose header equals "Delete", and then
        /// deletes the grid row for that item; any other sender is ignored.
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cm = sender as CustomMenuItem;
                if (cm != null)
                {
                    if (((HeaderedItemsControl)cm).Header.Equals("Delete"))
                    {
                        this._viewModel._dh.RowDeleteProcess(cm, this._configData);
                    }
                }
            }
            return 0;
        }
        #endregion
        #endregion

        #region Import Transaction

        public int ImportTransaction()
        {
            // Hands this control to the view model's import process.
            this._viewModel.ImportTransactionProcess(this);
            return 0;
        }

        #region Import Save Transaction
        public int ImportSaveTransaction()
        {
            ImportSaveProcess();
            return 0;
        }
        /// <summary>
        /// Validates the header once, then splits the imported body into vouchers and saves them
        /// one by one; any exception ends the run and its message is shown.
        /// </summary>
        private void ImportSaveProcess()
        {
            // The header is validated once for all vouchers; an invalid header or an empty body
            // ends the run with no message from this method.
            try
            {
                TransBodyFeaturesData fd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);
                if (this._viewModel._valHel.HeaderValidation(this._configData, _configData._headerData))
                {
                    if (fd.dgBody._bodyDataSource.Count() > 0)
                    {
                        // Voucher criteria are column names from the import features. Each row of
                        // the table returned by GetUniqueDt drives one save pass.
                        string[] voucherCriteria = this._viewModel._ifd.voucharCriteriaList.Select(x => x.ColumnName).ToArray();
                        DataTable dt = this._viewModel.GetUniqueDt(fd.dgBody.dt, voucherCriteria);
                        // The full body is copied before the loop, because each pass replaces the
                        // body data source with one voucher's rows, and later passes must still
                        // filter from all rows.
                        List<TransDynamicData> ls = fd.dgBody._bodyDataSource.ToList();
                        string msg = string.Empty;
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            TransDynamicData[] rowData = null;
                            // Each criterion narrows the previous result by comparing text forms.
                            // With criteria Branch and VoucherNo and values "2" and "17", rows
                            // with Branch "2" are kept first, then the subset with VoucherNo "17".
                            // With no criteria the result stays null and the pass is skipped.
                            for (int j = 0; j < voucherCriteria.Count(); j++)
                            {
                                string value = dt.Rows[i][voucherCriteria[j]].ToString();
                                if (rowData != null)
                                    rowData = rowData.Where(x => x.GetResultByType(voucherCriteria[j]).ToString().Equals(value)).ToArray();
                                else
                                    rowData = ls.Where(x => x.GetResultByType(voucherCriteria[j]).ToString().Equals(value)).ToArray();
                            }
                            if (rowData != null && rowData.Count() > 0)
                            {
                                // SavingTransaction reads the B1 rows, so swapping the source here
                                // makes each save cover only this voucher.
                                fd.dgBody._bodyDataSource = new ObservableCollection<TransDynamicData>(rowData);
                                // Import columns marked IsBody are moved from the body columns
                                // into the first header section. Their header value comes from the
                                // voucher's first row. After the first pass the column is no
                                // longer among the body columns, so later passes only copy the
                                // value.
                                ImportPropertiesData[] headerInBodyList = this._viewModel._ifd.headerList.Where(x => x.IsBody).ToArray();
                                if (headerInBodyList.Count() > 0)
                                {
                                    for (int j = 0; j < headerInBodyList.Count(); j++)
                                    {
                                        TransColumnPropertiesData[] headerCols = fd.bodyColsList.Where(x => x.ColumnName.Equals(headerInBodyList[j].ColumnName)).ToArray();
                                        if (headerCols.Count() > 0)
                                        {
                                            if (this._configData.TransHeaderColsList.Count() > 0)
                                                this._configData.TransHeaderColsList[0].headerColsList.Add(headerCols[0]);
                                            if (fd.bodyColsList.Count() > 0)
                                                fd.bodyColsList.Remove(headerCols[0]);
                                        }
                                        this._configData._headerData.AddMemberToDict(headerInBodyList[j].ColumnName, rowData[0].GetObjectResultOfMember(headerInBodyList[j].ColumnName));
                                    }
                                }
                                // BillValue is computed from this voucher's rows directly,
                                // matching what CalculateBillValue would give on the swapped
                                // source.
                                this._viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), rowData.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString())), this._configData._headerData);
                                // Each pass appends its result to msg, so the success check after
                                // the loop fails if any voucher failed.
                                msg += this.SavingTransaction();
                            }
                        }
                        if (string.IsNullOrEmpty(msg))
                        {
                            CustomMessageBox cm = new CustomMessageBox(MessageType.Message, "Transactions Saved successfully.");
                            cm.ShowDialog();
                            // After every voucher saves without error text, the screen is
                            // refreshed through the menu item.
                            this.RefreshTransaction();
                        }
                        else
                        {
                            new CustomMessageBox(MessageType.Error, msg).ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the loop stops the remaining vouchers and shows only its
                // message.
                new CustomMessageBox(MessageType.Error, ex.Message).ShowDialog();
            }
        }
        #endregion

        #region Import Calculation Transaction
        public int ImportCalculateTransaction()
        {
            this.ImportCalculationProcess();
            return 0;
        }
        /// <summary>
        /// Loads master data into the imported body using the body columns and import features,
        /// then computes base unit, gross, discount, after-discount and taxes for each row. Unlike
        /// BodyCalculation, it neither fetches rates nor calls GetPurchaseProductTaxes.
        /// </summary>
        private void ImportCalculationProcess()
        {
            TransBodyFeaturesData fd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);
            ImportBrowseAndSaveProcess ibs = new ImportBrowseAndSaveProcess();
            ibs.GetBodyMstDataToSource(this._configData.TransBodyColsList.ToArray(), this._viewModel._ifd);
            for (int i = 0; i < fd.dgBody._bodyDataSource.Count(); i++)
            {
                this._viewModel._fsh.GetBaseUnitByProduct(fd.dgBody._bodyDataSource[i]);
                this._viewModel._fsh.GetGrossValue(fd.dgBody._bodyDataSource[i]);
                this._viewModel._fsh.GetDiscValue(fd.dgBody._bodyDataSource[i]);
                this._viewModel._fsh.GetAfterDiscCalculation(fd.dgBody._bodyDataSource[i], this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                this._viewModel._fsh.GetTaxesCalculation(fd.dgBody._bodyDataSource[i], this._configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }
            // Rebinds the grid to the row objects, replacing the DataTable view that
            // BrowseAndImport bound.
            fd.dgBody.ItemsSource = fd.dgBody._bodyDataSource;
        }
        #endregion

        #region columns Import Transaction
        public int ImportColumns()
        {
            // Passes the menu item and the current configuration to the view model's import column
            // setup.
            this._viewModel.ImportColumnsProcess(this.FMData,this._configData);
            return 0;
        }
        #endregion

        #region GSF Transaction
        public int GSF()
        {
            // GSF calls the view model's sample-file generation for this menu item.
            this._viewModel.GenerateImportSampleFile(FMData);
            return 0;
        }
        #endregion

        #region Browse and Import Transaction
        /// <summary>
        /// Reads the import features by menu item id, and stops with an error when no header
        /// columns are defined. Otherwise the configuration is rebuilt from the import columns over
        /// fresh system-defined columns before importing. The passed window is closed on every
        /// path.
        /// </summary>
        public int BrowseAndImport(CustomWindow win)
        {
            ImportFeaturesData ifd = this._viewModel._fih.GetImportFeaturesData(FMData.MenuItemId);
            if (ifd.headerList.Count() > 0)
            {
                // `_configData` is replaced before the import result is checked, so it stays
                // replaced even when the view model is not rebuilt.
                this._configData = this._viewModel._importhelper.TransactionImportColumnsPreparation(ifd, new EHAOSDesign(this).GetSystemDefinedColumns(), this);
                string msg = this._viewModel._importhelper.TransBrowseAndImportProcess(FMData, this._configData, ifd);
                if (!string.IsNullOrEmpty(msg))
                {
                    // Runs only when the import returns a non-empty string. The view model is
                    // rebuilt first because ImportDesignProcess reads its grid, and `_ifd` is set
                    // afterwards for ImportSaveProcess to use.
                    this._viewModel = new TransDynamicViewModel(this, FMData);
                    this.ImportDesignProcess();
                    this._viewModel._ifd = ifd;
                    TransBodyFeaturesData fd = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                    // The grid first shows the imported DataTable; ImportCalculationProcess later
                    // switches it to the row objects.
                    fd.dgBody.ItemsSource = fd.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(MessageType.Error, "Import Columns Not found.").ShowDialog();
            win.Close();
            return 0;
        }
        /// <summary>
        /// Repeats the constructor's grid creation and design against the current view model,
        /// without applying the screen configuration or adding a Loaded handler.
        /// </summary>
        void ImportDesignProcess()
        {
            this._viewModel.MainGridProcess();
            this.Design();
        }
        #endregion

        
        #endregion
    }
}
