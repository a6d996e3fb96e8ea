/*
 * Hosts a configurable sales order cancellation entry screen as a WPF control and routes user
 * actions and field edits to helpers on a shared view model. The constructor builds the column
 * configuration, lets the view model apply the screen settings and build the grid, then lays out
 * header and body. Loading is deferred to the Loaded event. Saving validates the header and then
 * the body, runs one database query and, on success, shows the post-save message, optionally sends
 * SMS and clears the screen. Edits to header and body fields recompute row values, summaries and
 * the rounded bill value through the same helpers.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using Microsoft.SqlServer.Dac.Model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Implements the transaction, control, menu and import contracts. Members with nothing to do
    /// return 0. The save and manual voucher entry points return 1.
    /// </summary>
    public class SalesOrdersCancellationJSONUC: UserControl, ILandevelTransaction, ITransactionControls, IMenuItem, ILandevelImport
    { 
        /// <summary>
        /// Owns the grid panel and the helpers (_dh, _fsh, _th, _valHel, _helper) that every
        /// handler in this control calls through.
        /// </summary>
        private TransDynamicViewModel _viewModel;
        /// <summary>
        /// Starts as the system-defined columns and is replaced by the configured version in the
        /// constructor. Its _headerData holds the header values read by validation, calculations
        /// and the date lookups.
        /// </summary>
        private TransFeaturesData _configData;
        
        /// <summary>
        /// The order matters: the system columns are produced first because ApplyScreenConfiguraion
        /// takes them as input, and MainGridProcess runs before Design because Design reads
        /// mainGridPanel and mainGrid.
        /// </summary>
        public SalesOrdersCancellationJSONUC(LandevelMenuItemData fmData)
        {
            this.FMData = fmData;
            this._configData = new EHASOCDesign(this).GetSystemDefinedColumns();
            this._viewModel = new TransDynamicViewModel(this, FMData);
            // Overwrites the system-defined configuration with the one returned for this menu
            // item, so every later call sees the configured columns.
            this._configData = this._viewModel.ApplyScreenConfiguraion(fmData, this._configData);
            this._viewModel.MainGridProcess();
            this.Design();
            // Screen loading waits for Loaded so it runs only after the control has been placed in
            // the visual tree.
            this.Loaded += SalesOrdersCancellationJSONUC_Loaded;
        }

        /// <summary>
        /// Sets no fields, so FMData, _viewModel and _configData stay null on an instance built
        /// this way.
        /// </summary>
        public SalesOrdersCancellationJSONUC(bool forConfiguration)
        {
        }
        
        private void SalesOrdersCancellationJSONUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Passes the configuration produced by the constructor, so it depends on the
            // constructor having finished Design first.
            this._viewModel.ScreenLoadingProcess(this._configData);

        }
        public LandevelMenuItemData FMData { get; set; }         
        
        public int TransID { get; set; } 
        public string TransName { get; set; } 

        /// <summary>
        /// Puts the view model's panel on screen first. The header design returns updated header
        /// data and the body design returns the grid, and both are stored back so later handlers
        /// see the designed versions.
        /// </summary>
        private void Design()
        {
            this.Content = this._viewModel.mainGridPanel;
            this._configData._headerData = this._viewModel._dh.GetHeaderDesignProcess(this._configData, this._viewModel.mainGrid, this._configData._headerData);
            this._viewModel.mainGrid = this._viewModel._dh.BodyDesignProcess(this._configData, this._viewModel.mainGrid);
        }
        /// <summary>
        /// Returns 1 whether or not the save succeeded. The screen is cleared only when SaveProcess
        /// reports success.
        /// </summary>
        public int SaveTransaction()
        {
            if (SaveProcess())
            {
                this.ClearProcess();
            }
            return 1;
        }

        /// <summary>
        /// Returns false without saving when validation fails. An empty result string from the
        /// query means success; any other text is treated as failure and only a generic message is
        /// shown.
        /// </summary>
        private bool SaveProcess()
        {
            if (this.ValidTransaction())
            {
                string saveResult =  this.SavingTransaction();
                if (string.IsNullOrEmpty(saveResult))
                {
                    this._viewModel.GetMsgAfterSave(this._configData);

                    // SMS is sent only after a successful save and only when the configuration
                    // enables it.
                    if (this._configData.SendSMS) new SMSHelper().AdvSMSProcess(this.FMData, this._configData);
                    
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Info, "Please check the entered values.").ShowDialog();
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Wraps the single common transaction query in a StringBuilder. AppendLine adds a trailing
        /// newline before the text is executed, and the helper's result string is returned
        /// unchanged for SaveProcess to interpret.
        /// </summary>
        private string SavingTransaction()
        {
            string transQry = this._viewModel.GetTransCommonQuery(this._configData, this.FMData);            
                        
            var queriesBuilder            = new System.Text.StringBuilder();
            queriesBuilder.AppendLine(transQry);

            string resultMsg = new TalleTor.Helpers.GetDataBaseResultHelper().ExecuteQueryFromDB(queriesBuilder.ToString());

            return resultMsg;
        }

        /// <summary>
        /// Resets the header values and the body grid together so the next entry starts empty.
        /// </summary>
        private void ClearProcess()
        {
            this._viewModel._dh.HeaderClearProcess(this._configData, this._configData._headerData);
            this._viewModel._dh.BodyClearProcess(this._configData);
        }
        
        /// <summary>
        /// Updating is not supported here and reports 0.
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
            this._viewModel._th.PrintDesignProcess(this.FMData, LandevelPrintMode.Designer, this._configData);
        }

        /// <summary>
        /// Prints only after a successful save, then clears. It returns true even when the save or
        /// validation failed.
        /// </summary>
        public bool PrintTransaction()
        {
            if (this.SaveProcess())
            {
                this._viewModel._th.PrintTransactionProcess(this.FMData, this._configData);
                this.ClearProcess();
            }
            return true;

        }

        public bool ReprintTransaction()
        {
            // The transaction is printed and the screen cleared only when the reprint lookup
            // returns a positive id; 0 or less does nothing further.
            Int64 Id = new TransReprintProcess().ReprintTransactionProcess(this.FMData, this._configData);
            if (Id > 0)
            {
                this._viewModel._th.PrintTransactionProcess(this.FMData, this._configData);
                this.ClearProcess();
            }
          
            return true;
        }

        public bool ConfigureTransaction()
        {

            // Opens the configuration mode for group filtering using the current menu item and
            // screen configuration.
            this._viewModel._th.ConfigurationInTransactionsForGroupFiltering(this.FMData, (int)TransUIDesignModeEnum.Configuration, this._configData);
            return true;
        }
        
        /// <summary>
        /// The body is validated only after the header passes, so a header failure returns false
        /// without body checks.
        /// </summary>
        public bool ValidTransaction()
        {
            if (this._viewModel._valHel.HeaderValidation(this._configData, this._configData._headerData))
            {
                if (this._viewModel._valHel.BodyValidation(this._configData))
                {
                    return true;
                }                
            }

            return false;
        }        

        public void RefreshTransaction()
        {
            // Refresh and clear both delegate to the transaction helper with the current menu item
            // rather than resetting this control's own fields.
            this._viewModel._th.NewMenuCallingWhenRefreshTransaction(this.FMData);
        }

        public void ClearTransaction()
        {
            this._viewModel._th.NewMenuCallingWhenClearTransaction(this.FMData);
        }

        public int CancelTransaction()
        {
            return 0;
        }
        
        /// <summary>
        /// Always returns 0. The selected transaction id is written into the view model through the
        /// out argument.
        /// </summary>
        public int DeleteTransaction()
        {
            this.DeleteTransactionProcess();
            return 0;
        }

        private void DeleteTransactionProcess()
        {
            string[] tranDtColVar = null;
            // The header Date is passed as its string form.
            NewDeleteTransactionWindow win = this._viewModel._th.DeleteTransactionProcess(this._configData._headerData.GetDateTimeResultOfMember(nameof(FColumnNames.Date)).ToString(), this.FMData, out this._viewModel._transId);
        }
        

        public int GenerateStatementOfTransaction()
        {
            // Passes only the menu item; the statement is built without the current screen values.
            new GenerateStatementHelper().GetTransactionToReportData(this.FMData);
            return 0;
        }
        public void ViewTransaction()
        {
            // Shows the transaction viewer for this menu item and configuration; the returned id
            // is not used here.
            long id = new TransViewProcess().ViewTransactionProcess(this.FMData, this._configData);
        }

        public int ManualVoucherTransaction()
        {
            ManualVoucherProcess();
            return 1;
        }

        /// <summary>
        /// The dialog is modal, so its save and print flags are read only after it closes. If both
        /// flags are set, save takes precedence. A voucher number of 0 or less skips both actions
        /// but still resets the fields.
        /// </summary>
        public void ManualVoucherProcess()
        {
            var curWindow = new ManualVoucherJSON("Manual Voucher", this.FMData);
            ((Window)curWindow.cwin).ShowDialog();

            if (curWindow._data.saveClicked || curWindow._data.printClicked)
            {
                // The manual series, number and flag sit on the view model only while the save or
                // print below runs.
                this._viewModel.manualVoucherSeries = curWindow._data.VoucherSeries;
                this._viewModel.manualVoucherNo = curWindow._data.VoucherNo;
                this._viewModel.manualVoucher = true;

                if (this._viewModel.manualVoucherNo > 0)
                {
                    if (curWindow._data.saveClicked)
                    {
                        this.SaveTransaction();
                    }
                    else if (curWindow._data.printClicked)
                    {
                        this.PrintTransaction();
                    }
                }
                // Resetting here prevents the next ordinary save from reusing the manual voucher
                // number.
                this._viewModel.manualVoucherNo = 0;
                this._viewModel.manualVoucher = false;
            }
        }

        /// <summary>
        /// Returns the header Date and hands back the menu item's lock days through the out
        /// parameter for the caller to compare.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = this.FMData.LockDays;
            return this._configData._headerData.GetDateTimeResultOfMember(nameof(FColumnNames.Date));
        }

        /// <summary>
        /// The import entry points perform no work and report 0.
        /// </summary>
        public int ImportTransaction()
        {
            return 0;
        }

        public int ImportSaveTransaction()
        {
            return 0;
        }

        public int ImportCalculateTransaction()
        {
            return 0;
        }

        /// <summary>
        /// The column address decides the area: an address starting with "H" is a header field and
        /// one starting with "B" is a body field, such as "B1". The header check runs first.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith(FTabs.H.ToString()))
            {
                this._viewModel._dh.AddDateyyyymmddFromatToDictionary(this._configData._headerData, columnData);
                TransBodyFeaturesData bfData = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);
                switch (columnData.ColumnName)
                {
                    case nameof(FColumnNames.Date):                        
                        // A header Date change recalculates the B1 rows for the new date and the
                        // header product values, then recomputes the bill value from the updated
                        // nets.
                        this._viewModel._fsh.PurchaseDateSelectionCalculation(bfData, this._configData._headerData);
                        this._viewModel._fsh.PurchaseHeaderProductCalculationForDate(this._configData._headerData);
                        this.CalculateBillValue(bfData);
                        break;
                }
            }
            else if (columnData.Address.StartsWith(FTabs.B.ToString()))
            {
                TransDynamicData rowData = this._viewModel._dh.GetRowDataByControls(sender);
                // The row lookup can yield null when the sender is not inside a grid row; the date
                // is then not stored.
                if (rowData != null)
                {
                    this._viewModel._dh.AddDateyyyymmddFromatToDictionary(rowData, columnData);
                }
            }

            return 0;
        }

        /// <summary>
        /// Key presses in text boxes are not handled and report 0.
        /// </summary>
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }

        /// <summary>
        /// Reruns the full BodyCalculation, including product rates, for every B1 row and then
        /// refreshes the summary once after the loop.
        /// </summary>
        private void PriceListHeaderAndBodyCalculation()
        {
            TransBodyFeaturesData bfData = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);

            for (int i = 0; i < bfData.dgBody._bodyDataSource.Count(); i++)
            {
                this.BodyCalculation(bfData.dgBody._bodyDataSource[i]);
            }

            this._viewModel._dh.UpdateSummaryData(bfData);
        }

        /// <summary>
        /// Same per-row sequence as BodyCalculation but without reloading product rates, so
        /// existing rates are kept. The summary is updated once at the end.
        /// </summary>
        private void HeaderAndBodyCalculation()
        {
            TransBodyFeaturesData bfData = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);

            for (int i = 0; i < bfData.dgBody._bodyDataSource.Count(); i++)
            {
                this._viewModel._fsh.GetGrossValue(bfData.dgBody._bodyDataSource[i]);
                this._viewModel._fsh.GetDiscValue(bfData.dgBody._bodyDataSource[i]);                
                this._viewModel._fsh.GetAfterDiscCalculation(bfData.dgBody._bodyDataSource[i],
                                                            this._configData._headerData.GetBoolResultOfMember(nameof(FColumnNames.Inclusive)));
                this._viewModel._fsh.GetSalesProductTaxes(bfData.dgBody._bodyDataSource[i], this._configData._headerData);
                this._viewModel._fsh.GetTaxesCalculation(bfData.dgBody._bodyDataSource[i],
                                                        this._configData._headerData.GetBoolResultOfMember(nameof(FColumnNames.Inclusive)));
            }

            this._viewModel._dh.UpdateSummaryData(bfData);
        }

        /// <summary>
        /// Runs the row steps in a fixed order: product rates, gross, discount, after-discount
        /// value, product taxes and tax amounts. The header Inclusive flag is passed to the
        /// after-discount and tax steps.
        /// </summary>
        private void BodyCalculation(TransDynamicData rowData)
        {
            this._viewModel._fsh.GetProductRates(rowData, this._configData._headerData);
            this._viewModel._fsh.GetGrossValue(rowData);
            this._viewModel._fsh.GetDiscValue(rowData);
            this._viewModel._fsh.GetAfterDiscCalculation(rowData, 
                                                        this._configData._headerData.GetBoolResultOfMember(nameof(FColumnNames.Inclusive)));
            this._viewModel._fsh.GetSalesProductTaxes(rowData, this._configData._headerData);
            this._viewModel._fsh.GetTaxesCalculation(rowData,
                                                    this._configData._headerData.GetBoolResultOfMember(nameof(FColumnNames.Inclusive)));
        }

        /// <summary>
        /// Sums Net over every B1 row and rounds it into BillValue on the header. For example, nets
        /// of 100.40 and 50.35 give 150.75 before rounding, and an empty grid gives 0.
        /// </summary>
        private void CalculateBillValue(TransBodyFeaturesData bfd)
        {
            this._viewModel._fsh.CalculateRoundoff(nameof(FColumnNames.BillValue),
                                bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(nameof(FColumnNames.Net))),
                                this._configData._headerData);
        }
        /// <summary>
        /// A header field reruns formulas on the header and on every B1 row and then recomputes the
        /// bill value. A body field recalculates only its own row, using the tab named by the
        /// column's address.
        /// </summary>
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith(FTabs.H.ToString()))
            {
                //-- Calling Formula Calculation
                this._viewModel._fsh.FormulaCalculation(this._configData._headerData, this._viewModel._dh.GetHeaderColumnsList(this._configData));

                TransBodyFeaturesData bfData = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);
                for (int i = 0; i < bfData.dgBody._bodyDataSource.Count(); i++)
                {
                    this._viewModel._fsh.FormulaCalculation(bfData.dgBody._bodyDataSource[i], bfData.bodyColsList.ToArray());
                }

                this.CalculateBillValue(bfData);
            }
            else if (columnData.Address.StartsWith(FTabs.B.ToString()))
            {
                var bfData = this._viewModel._dh.GetTransBodyFeaturesData(columnData.Address, this._configData);

                TransDynamicData rowData = this._viewModel._dh.GetRowDataByControls(sender);
                if (rowData != null)
                {
                    switch (columnData.ColumnName)
                    {
                        // A new product reloads the base unit and then runs the whole row chain,
                        // including rates.
                        case nameof(FColumnNames.Product):
                            this._viewModel._fsh.GetBaseUnitByProduct(rowData);
                            
                            this.BodyCalculation(rowData);
                            break;
                        // Quantity and rate changes keep the current rate and recompute from gross
                        // onward.
                        case nameof(FColumnNames.Qty):
                        case nameof(FColumnNames.Rate):
                            this._viewModel._fsh.GetGrossValue(rowData);
                            this._viewModel._fsh.GetDiscValue(rowData);
                            this._viewModel._fsh.GetAfterDiscCalculation(rowData,
                                                                        this._configData._headerData.GetBoolResultOfMember(nameof(FColumnNames.Inclusive)));
                            this._viewModel._fsh.GetSalesProductTaxes(rowData, this._configData._headerData);
                            this._viewModel._fsh.GetTaxesCalculation(rowData,
                                                                    this._configData._headerData.GetBoolResultOfMember(nameof(FColumnNames.Inclusive)));
                            break;
                        // A discount rate change skips gross and product tax lookup and recomputes
                        // the discount, the after-discount value and the taxes.
                        case nameof(FColumnNames.DiscRate):
                            this._viewModel._fsh.GetDiscValue(rowData);
                            this._viewModel._fsh.GetAfterDiscCalculation(rowData,
                                                                        this._configData._headerData.GetBoolResultOfMember(nameof(FColumnNames.Inclusive)));
                            this._viewModel._fsh.GetTaxesCalculation(rowData,
                                                                    this._configData._headerData.GetBoolResultOfMember(nameof(FColumnNames.Inclusive)));
                            break;
                        // A direct discount amount change keeps that amount and recomputes only
                        // the after-discount value and the taxes.
                        case nameof(FColumnNames.Disc):
                            this._viewModel._fsh.GetAfterDiscCalculation(rowData,
                                                                        this._configData._headerData.GetBoolResultOfMember(nameof(FColumnNames.Inclusive)));
                            this._viewModel._fsh.GetTaxesCalculation(rowData,
                                                                    this._configData._headerData.GetBoolResultOfMember(nameof(FColumnNames.Inclusive)));
                            break;
                    }

                    // Formulas and functions run for every body column edit, including columns
                    // that have no case above.
                    this._viewModel._fsh.FormulaCalculation(rowData, bfData.bodyColsList.ToArray());
                    this._viewModel._helper.FunctionCalculation(bfData.bodyColsList.ToArray(), columnData, rowData);
                }
                // The summary and bill value are refreshed even when no row was found for the
                // sender.
                this._viewModel._dh.UpdateSummaryData(bfData);

                this.CalculateBillValue(bfData);
            }

            return 0;
        }

        /// <summary>
        /// ComboBox loading is not handled and reports 0.
        /// </summary>
        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        /// <summary>
        /// A null column is ignored. Branch or Location reloads the dependent storage data,
        /// PriceList recalculates rates, and TaxClass recalculates taxes across the B1 rows. Header
        /// functions then run for any header combo, and a B1 combo does nothing.
        /// </summary>
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith(FTabs.H.ToString()))
                {
                    TransBodyFeaturesData bfData = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);

                    switch (columnData.ColumnName)
                    {
                        case nameof(FColumnNames.Branch):
                        case nameof(FColumnNames.Location):                            
                            this._viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, this._configData);
                            break;
                        case nameof(FColumnNames.PriceList):
                            this._viewModel._fsh.PriceListCalculation(bfData, this._configData._headerData);
                            break;
                        case nameof(FColumnNames.TaxClass):
                            this._viewModel._fsh.SalesTaxClassCalculation(bfData, this._configData._headerData);
                            break;
                    }

                    this._viewModel._helper.FunctionCalculation(this._viewModel._dh.GetHeaderColumnsList(this._configData), columnData, this._configData._headerData);
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                }
            }
            return 0;
        }
        /// <summary>
        /// Only header buttons act: they run the pending set-off against the B1 grid and then
        /// refresh its summary. Body buttons and a null column are ignored.
        /// </summary>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith(FTabs.H.ToString()))
                {
                    TransBodyFeaturesData bfData = this._viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), this._configData);

                    new CustomPendingsSetoffHelper().CustomPendingSetoffProcess(columnData, this._configData, bfData);
                    this._viewModel._dh.UpdateSummaryData(bfData);
                }
            }
            return 0;
        }

        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, System.Windows.Controls.DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            // Row commit handling is delegated entirely to the design helper with the grid and its
            // tab data.
            this._viewModel._dh.RowEditEndingProcess(dg, e, bfd);
            return 0;
        }

        /// <summary>
        /// The remaining menu, import and browse entry points do nothing and report 0.
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            return 0;
        }

        public int ImportColumns()
        {
            return 0;
        }

        public int GSF()
        {
            return 0;
        }

        public int BrowseAndImport(CustomWindow win)
        {
            return 0;
        }
    }
}
