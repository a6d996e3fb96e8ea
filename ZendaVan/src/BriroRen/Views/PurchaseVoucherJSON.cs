/*
 * Implements a purchase voucher entry screen as a WPF UserControl that the host drives through
 * interface callbacks for menu items, toolbar actions, control events and import. The constructor
 * builds the column configuration, hands it to a TransDynamicViewModel that holds the grid,
 * helpers and transaction id, and lays out header and body; later members reach almost all work
 * through that view model and the shared _configData. Control events recompute line values through
 * a chain of calculation calls, refresh the summary, and rederive the bill value as the body Net
 * total plus charges minus deductions, followed by round-off and balance. Saving validates header,
 * body and barcodes, runs one combined query text, and clears the screen only when the returned
 * text is empty. The import path replaces both the configuration and the view model, then saves
 * one voucher per row of a table built from the voucher-criteria columns.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZendaVan.BriroRen.Views
{
    public class PurchaseVoucherJSON : UserControl, ILandevelTransaction, ITransactionControls, IMenuItem, ILandevelImport
    {
        #region Field and Properties

        /// <summary>
        /// Holds the main grid, the helper objects and per-transaction state such as _transId and
        /// the manual voucher flags. BrowseAndImport replaces it with a new instance, so anything
        /// read from the old one before an import is not carried over.
        /// </summary>
        TransDynamicViewModel _viewModel;
        /// <summary>
        /// Column configuration plus the header values in _headerData, shared by nearly every
        /// handler here. It is assigned twice in the constructor and rebuilt from scratch in
        /// BrowseAndImport.
        /// </summary>
        TransFeaturesData _configData;

        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here: the view model must exist before ApplyScreenConfiguraion can overlay
        /// the screen settings on the system columns, and MainGridProcess must run before Design,
        /// which places mainGridPanel as Content and designs into mainGrid.
        /// </summary>
        public PurchaseVoucherJSON(LandevelMenuItemData fmData)
        {
            FMData = fmData;
            // Starting point only; the next assignment replaces this with the configured result.
            _configData = new EHAPVDesign(this).GetSystemDefinedColumns();
            _viewModel = new TransDynamicViewModel(this, FMData);
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);
            _viewModel.MainGridProcess();
            Design();
            // Runs after Design because Design replaces _configData._headerData with the designed
            // header; the same call runs again whenever PurchaseAccount changes.
            _viewModel._fsh.DefaultRoundOffAccountForPurchase(_configData._headerData);
            // Screen loading is deferred to the Loaded event instead of running in the
            // constructor.
            Loaded += PurchaseVoucherJSON_Loaded;
        }

        /// <summary>
        /// WPF raises Loaded again if the control is removed and re-added to a tree, so
        /// ScreenLoadingProcess can run more than once for one instance.
        /// </summary>
        private void PurchaseVoucherJSON_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel.ScreenLoadingProcess(_configData);
        }

        /// <summary>
        /// Shared by the constructor and ImportDesignProcess. The header design call returns the
        /// header data, which replaces _configData._headerData, and the body design call returns
        /// the grid, which replaces _viewModel.mainGrid.
        /// </summary>
        private void Design()
        {
            this.Content = _viewModel.mainGridPanel;
            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);
            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }

        /// <summary>
        /// Leaves FMData, _viewModel and _configData unset, so members that read any of them cannot
        /// be used on an instance built this way.
        /// </summary>
        public PurchaseVoucherJSON(bool forConfiguration)
        {
        }
        #endregion
        #region ILandevelTransaction Members

        public LandevelMenuItemData FMData { get; set; }

        #endregion

        #region IMenuItem Members

        /// <summary>
        /// Dispatches on the menu item's Header, which must equal "Delete" or "Insert" exactly
        /// (case-sensitive). Senders that are null or not a CustomMenuItem, and any other header,
        /// are ignored. The return value is always 0.
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem mi = sender as CustomMenuItem;
                if (mi != null)
                {
                    if (mi.Header.Equals("Delete"))
                    {
                        // The menu item itself is passed on, together with the configuration.
                        _viewModel._dh.RowDeleteProcess(mi, _configData);
                    }
                    else if (mi.Header.Equals("Insert"))
                    {
                        RowInsertProcess();
                    }
                }
            }
            return 0;
        }

        private void RowInsertProcess()
        {
        }

        #endregion
        #region ITransactionControls Members

        /// <summary>
        /// Header, body and barcode checks run in that order and stop at the first failure. Only a
        /// barcode failure shows a message from here; a header or body failure just returns false.
        /// </summary>
        private bool Validation()
        {
            if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (_viewModel._valHel.BodyValidation(_configData))
                {
                    if (BarcodeValidation())
                    {
                        return true;
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Info, "Mismatch of Qty and Barcodes.").ShowDialog();
                    }
                }
            }
            return false;
        }

        private bool BarcodeValidation()
        {
            // Only the body of the B1 tab is checked.
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            LandevelBarcodeHelper _barcodeHelper = new LandevelBarcodeHelper();
            // The helper's result is returned unchanged.
            if (_barcodeHelper.BarcodeValidationWhileSave(bfd))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 1 whether or not the save succeeded, so callers cannot tell the outcome from the
        /// return value. The screen is cleared only after a successful save.
        /// </summary>
        public int SaveTransaction()
        {
            if (SaveProcess())
            {
                ClearProcess();
            }

            return 1;
        }

        /// <summary>
        /// Builds one batch: the common transaction query, then the barcode master and current
        /// stock query, each on its own line through AppendLine, and sends both in a single call.
        /// The returned string is treated by both callers as success when null or empty and as
        /// error text otherwise. ImportSaveProcess calls this once per imported voucher, with the
        /// body source swapped to that voucher's rows.
        /// </summary>
        private string SavingTransaction()
        {
            string _transCommonQuery = _viewModel.GetTransCommonQuery(_configData, FMData);
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            string _barcodeDetailsQuery = string.Empty;
            LandevelBarcodeHelper _barcodeHelper = new LandevelBarcodeHelper();
            // The barcode query is built from the B1 body, the header data and the view model's
            // current _transId. DeleteTransactionProcess also writes that field.
            _barcodeDetailsQuery = _barcodeHelper.GetBarcodeMstAndCurrentStockQueryPreparation(bfd, _configData._headerData, _viewModel._transId);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(_transCommonQuery);
            sb.AppendLine(_barcodeDetailsQuery);

            return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
        }

        /// <summary>
        /// Runs the row-edit-ending step on the B1 body, with a null grid and null event args,
        /// before validation, so that validation and the query see the body as that step leaves it.
        /// </summary>
        private bool SaveProcess()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            _viewModel._dh.RowEditEndingProcess(null, null, bfd);

            if (Validation())
            {
                string result = SavingTransaction();

                if (string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(_configData);
                    // An SMS goes out only after a successful save, and only when the
                    // configuration has SendSMS set.
                    if (_configData.SendSMS)
                        new SMSHelper().AdvSMSProcess(FMData, _configData);
                    return true;

                }
                // Any non-empty result gets this generic message; the result text itself is not
                // shown.
                new CustomMessageBox(MessageType.Error, "Please check the entered values.").ShowDialog();
            }

            return false;
        }

        /// <summary>
        /// Header values are cleared before the body.
        /// </summary>
        private void ClearProcess()
        {
            _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);
            _viewModel._dh.BodyClearProcess(_configData);
        }

        public string EditResult { get; set; }

        public long EditTransId { get; set; }
        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        private void EditTransactionProcess()
        {
            NewEditTransactionWindow winSample = new NewEditTransactionWindow(FMData);
            if (winSample.cwin.OKClicked)
            {
            }
        }

        public int UpdateTransaction()
        {
            return 0;
        }
        public bool UpdatePrintTransaction()
        {
            return true;
        }

        public void PrintDesignTransaction()
        {
            // The same print helper is called in design mode instead of printing a saved voucher.
            _viewModel._th.PrintDesignProcess(FMData, LandevelPrintMode.Design, _configData);
        }


        /// <summary>
        /// Printing happens only after a successful save, and the screen is then cleared; the
        /// method returns true in every case.
        /// </summary>
        public bool PrintTransaction()
        {
            if (SaveProcess())
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }
            return true;
        }
        public bool ReprintTransaction()
        {
            ReprintTransactionProcess();
            return true;
        }

        /// <summary>
        /// A positive id from the reprint selection triggers printing with the current
        /// configuration, followed by a clear. An id of zero or less does nothing. The id itself is
        /// not passed to the print call.
        /// </summary>
        private void ReprintTransactionProcess()
        {
            long id = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData);
            if (id > 0)
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);

                ClearProcess();
            }
        }

        public bool ConfigureTransaction()
        {

            _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, _configData);
            return true;
        }

        public bool ValidTransaction()
        {
            return true;
        }
        /// <summary>
        /// Delegates to the menu helper with FMData; unlike ClearProcess, it does not clear the
        /// header or body here.
        /// </summary>
        public void RefreshTransaction()
        {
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
        /// The out argument writes straight into _viewModel._transId, the same field
        /// SavingTransaction later uses to build the barcode query. The pending check runs only
        /// when that id is positive.
        /// </summary>
        private void DeleteTransactionProcess()
        {
            string[] pendingTableName = new string[] { FTables.FStockLedger.ToString() };

            // The header Date is passed as its default DateTime string form.
            NewDeleteTransactionWindow cw = _viewModel._th.DeleteTransactionProcess(_configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(), FMData, out _viewModel._transId);


            if (_viewModel._transId > 0)
            {
                ConditionsCheckHelper cch = new ConditionsCheckHelper();
                if (cch.CheckPendingsExecuted(_viewModel._transId))
                {
                }
            }
        }

        public int GenerateStatementOfTransaction()
        {
            GenerateStatementHelper ssh = new GenerateStatementHelper();
            ssh.GetTransactionToReportData(FMData);

            return 0;
        }

        public void ViewTransaction()
        {
            new TransViewProcess().ViewTransactionProcess(FMData, _configData);
        }

        public int ManualVoucherTransaction()
        {
            ManualVoucherProcess();
            return 0;
        }

        /// <summary>
        /// When the dialog reports save or print, the series, number and manual flag are copied
        /// into the view model. Save or print runs only for a number above 0, with save taking
        /// priority if both are reported. Afterwards the number is reset to 0 and the flag to false
        /// whatever the outcome, but the series is left as set. Example: VoucherNo 0 with save
        /// clicked sets the flags, saves nothing, then resets them.
        /// </summary>
        public void ManualVoucherProcess()
        {
            ManualVoucherJSON win = new ManualVoucherJSON("Manual Voucher", FMData);
            win.cwin.ShowDialog();
            if (win._data.saveClicked || win._data.printClicked)
            {
                _viewModel.manualVoucherSeries = win._data.VoucherSeries;
                _viewModel.manualVoucherNo = win._data.VoucherNo;
                _viewModel.manualVoucher = true;

                if (_viewModel.manualVoucherNo > 0)
                {
                    if (win._data.saveClicked)
                    {
                        SaveTransaction();
                    }
                    else if (win._data.printClicked)
                    {
                        PrintTransaction();
                    }
                }

                _viewModel.manualVoucherNo = 0;
                _viewModel.manualVoucher = false;
            }
        }

        /// <summary>
        /// The lock days come from the menu data, and the date comes from the header Date member.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }
        #endregion
        #region IDynamicTransaction Members

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }


        /// <summary>
        /// Only header columns (Address starting with "H") are acted on. Each named case refreshes
        /// values that depend on that column, and FunctionCalculation then runs for every header
        /// column change, including names the switch does not list. The return value is always 0.
        /// </summary>
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        ////for branch type, location type
                        case "Branch":
                        // Branch and Location share one loading path.
                        case "Location":
                            _viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, _configData);
                            break;
                        case "PriceList":
                            // Line values change with the price list, so the bill value is
                            // recomputed right after.
                            _viewModel._fsh.PriceListCalculation(bfd, _configData._headerData);
                            CalculateBillValue(bfd);
                            break;
                        case "TaxClass":
                            // Line taxes change with the tax class, so the bill value is
                            // recomputed right after.
                            _viewModel._fsh.PurchaseTaxClassCalculation(bfd, _configData._headerData);
                            CalculateBillValue(bfd);
                            break;
                        case "PurchaseAccount":
                            // Re-derives the round-off account, as the constructor does at
                            // start-up.
                            _viewModel._fsh.DefaultRoundOffAccountForPurchase(_configData._headerData);
                            break;
                        case "Product":
                            _viewModel._fsh.GetBaseUnitByProduct(_configData._headerData);
                            // The base unit is set before rates are fetched. Header data is passed
                            // as both arguments, because product entry fields live in the header.
                            _viewModel._fsh.GetProductRates(_configData._headerData, _configData._headerData);
                            break;
                        case "RoundoffType":
                            // Only the bill value depends on the round-off type, so no line values
                            // are recalculated.
                            CalculateBillValue(bfd);

                            break;
                    }
                    _viewModel._helper.FunctionCalculation(_viewModel._dh.GetHeaderColumnsList(_configData), columnData, _configData._headerData);
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {

                }
            }
            return 0;
        }


        /// <summary>
        /// For header buttons, the ColumnName switch and the OtherTabId switch both run, so a
        /// single button can match both. Header formulas are then recalculated. For body buttons,
        /// the row is found from the sending control. The Money check at the end runs for both
        /// header and body columns.
        /// </summary>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            // The header data serves as the entry row, since the product fields
                            // being added are header fields.
                            AddButtonClickProcess(_configData._headerData, new List<TransDynamicData>(), columnData);
                            break;
                        default:
                            break;
                    }

                    switch (columnData.OtherTabId)
                    {
                        case (int)ExpandersId.Payments:
                            PaymentsProcess();
                            break;
                        case (int)ExpandersId.ChargesDeductions:
                            ChargesDeductionsProcess();
                            break;
                        default:
                            break;
                    }

                    _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));
                }
                else if (columnData.Address.StartsWith("B"))
                {
                    TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "DALDEFEN":
                                DALDEFENButtonClickProcess(rowData, columnData);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // Any button bound to a Money column refreshes the balance.
            if (columnData.DataType.Equals(FDataTypes.Money.ToString()))
            {
                _viewModel._fsh.CalculateBalance(_configData._headerData);
            }
            return 0;
        }

        /// <summary>
        /// The using block has no body, so everything the window does happens while it is
        /// constructed or disposed; the header data and the P classification are passed to it.
        /// </summary>
        private void PaymentsProcess()
        {
            using (PaymentsUI w = new PaymentsUI(_configData._headerData, (int)TranClassificationType.P))
            {

            }
        }

        /// <summary>
        /// After the window is constructed, the bill value is recomputed, and that computation
        /// reads CDTotalCharges and CDDeductions from the header.
        /// </summary>
        private void ChargesDeductionsProcess()
        {
            using (ChargesDeductionsJSONUC w = new ChargesDeductionsJSONUC(_configData._headerData, (int)TranClassificationType.P))
            {
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                CalculateBillValue(bfd);
            }
        }

        /// <summary>
        /// Opens the DALDEFENDesign window only when the row has a product with an Id above 0, a
        /// ProductBarcode or CompositeProductBarcode type, and a Qty of at least 1. Other product
        /// types are passed over without a message, and the window's result is not read here.
        /// Example: Qty 0.5 shows the one-or-more message.
        /// </summary>
        private void DALDEFENButtonClickProcess(TransDynamicData rowData, TransColumnPropertiesData columnData)
        {
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                if (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals((int)BarcodeTypeId.ProductBarcode) ||
                    rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals((int)BarcodeTypeId.CompositeProductBarcode))
                {
                    if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                    {
                        TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                        DALDEFENDesign barcodeOffline = new DALDEFENDesign(rowData, columnData, bfd.dgBody._bodyDataSource);
                    }
                    else
                        new CustomMessageBox(MessageType.Info, "Qty should not be less than One.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Info, "Product Should not be empty.").ShowDialog();
            }
        }

        /// <summary>
        /// Routes by IsSerialNoProduct: ProductBarcode goes through barcode entry,
        /// CompositeProductBarcode is refused with a message, and every other value is added
        /// directly with an empty barcode list.
        /// </summary>
        private void AddButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource, TransColumnPropertiesData columnData)
        {
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                {
                    case (int)BarcodeTypeId.ProductBarcode:
                        AddSerialNoProductsProcess(rowData, columnData);
                        break;
                    case (int)BarcodeTypeId.CompositeProductBarcode:
                        new CustomMessageBox(MessageType.Info, "Composite Products can't be added.").ShowDialog();
                        break;
                    default:
                        NormalProductsAdding(rowData);
                        break;
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Info, "Product Should not be empty.").ShowDialog();
            }
        }

        /// <summary>
        /// Repeats the product and type checks, then adds rows only if the barcode window reports
        /// OK, passing the barcodes it collected. The header product fields are cleared only on
        /// that path.
        /// </summary>
        private void AddSerialNoProductsProcess(TransDynamicData rowData, TransColumnPropertiesData columnData)
        {
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                if (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals((int)BarcodeTypeId.ProductBarcode) ||
                    rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals((int)BarcodeTypeId.CompositeProductBarcode))
                {
                    if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                    {
                        TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                        DALDEFENDesign barcodeOffline = new DALDEFENDesign(rowData, columnData, bfd.dgBody._bodyDataSource);

                        if (barcodeOffline.cwin.OKClicked)
                        {
                            AddAllProductsToBody(rowData, barcodeOffline.barcodesList);
                            ClearProductsFieldsInHeader();
                        }
                    }
                    else
                        new CustomMessageBox(MessageType.Info, "Qty should not be less than One.").ShowDialog();
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Info, "Product Should not be empty.").ShowDialog();
            }
        }

        /// <summary>
        /// Unless DoNotAppendQtyWhileScanning is true (any other value counts as not true), a
        /// product already in the body is merged into the first matching row instead of being added
        /// as a new row. Example: a row with Qty 2 and barcodes A,B, merged with Qty 3 and barcodes
        /// C,D,E, becomes Qty 5 with A,B,C,D,E. The row is then recalculated, and the summary and
        /// bill value are refreshed.
        /// </summary>
        private void AddAllProductsToBody(TransDynamicData rowData, List<string> barcodeList)
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            if (LoginUserOptions.DoNotAppendQtyWhileScanning != true)
            {
                // Matching is by product Id alone, so other differences between rows, such as
                // rate, are not considered.
                List<TransDynamicData> bodyExistsData = bfd.dgBody._bodyDataSource
                    .Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();

                if (bodyExistsData != null && bodyExistsData.Count() > 0)
                {
                    // Only the first match is updated, even when several rows share the product.
                    bodyExistsData[0].AssignKeyValue(FColumnNames.Qty.ToString(), (bodyExistsData[0].GetDecimalResultOfMember(FColumnNames.Qty.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString())));

                    if (bodyExistsData[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.ProductBarcode)) ||
                        bodyExistsData[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.CompositeProductBarcode)))
                    {
                        // Barcodes are appended only when the existing row is a barcode type and
                        // already stores a List<string>; otherwise only Qty changes.
                        if (bodyExistsData[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null)
                            if (bodyExistsData[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<string>)
                            {
                                List<string> barList = bodyExistsData[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<string>;
                                // The list object stored in the row is extended in place, and the
                                // reassignment stores the same reference back. The Barcodes text
                                // is rebuilt from the whole list.
                                barList.AddRange(barcodeList);
                                bodyExistsData[0].AssignKeyValue(FColumnNames.BarcodesList.ToString(), barList);
                                bodyExistsData[0].AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(barList));
                            }
                    }

                    // Gross, discount, product taxes, after-discount value and taxes are
                    // recomputed in that order, because each step uses values set by the ones
                    // before it.
                    _viewModel._fsh.GetGrossValue(bodyExistsData[0]);
                    _viewModel._fsh.GetDiscValue(bodyExistsData[0]);
                    _viewModel._fsh.GetPurchaseProductTaxes(bodyExistsData[0], _configData._headerData);
                    _viewModel._fsh.GetAfterDiscCalculation(bodyExistsData[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                    _viewModel._fsh.GetTaxesCalculation(bodyExistsData[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));

                    TransactionFunctionalityHelper tfh = new TransactionFunctionalityHelper();
                    // Column functions run after the line values are final.
                    tfh.FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), bodyExistsData[0]);

                    _viewModel._dh.UpdateSummaryData(bfd);

                    CalculateBillValue(bfd);
                }

                else
                {
                    AddProductsToBody(bfd, rowData, barcodeList);
                }
            }
            else
            {
                AddProductsToBody(bfd, rowData, barcodeList);
            }
        }
        /// <summary>
        /// Joins the barcodes with commas and no trailing comma, so the result matches
        /// string.Join(",", list). Example: ["A","B","C"] gives "A,B,C", and an empty list gives an
        /// empty string.
        /// </summary>
        private string GetConatinationBarodes(List<string> barcodeList)
        {
            string concatenatedBarList = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    concatenatedBarList += barcodeList[i];
                }
                else
                {
                    concatenatedBarList += barcodeList[i] + ",";
                }
            }

            return concatenatedBarList;
        }

        /// <summary>
        /// Starts each new row from the body's _bodyDict template, sets RefRNo to the current row
        /// count plus one (three rows give 4), stores both the joined Barcodes text and the list
        /// itself, runs the column functions, and then appends the row. The summary and bill value
        /// are refreshed after the row is in the source.
        /// </summary>
        private void AddProductsToBody(TransBodyFeaturesData bfd, TransDynamicData rowData, List<string> barcodesList)
        {
            // A fresh object per row, so rows do not share member storage through the template.
            TransDynamicData bodyData = new TransDynamicData(bfd.dgBody._bodyDict);//template
            bodyData = AddProducts(rowData, bfd.dgBody._bodyDataSource.Count() + 1, bodyData);

            bodyData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(barcodesList));
            // The list passed in is stored as is; for normal products it is the empty list created
            // in NormalProductsAdding.
            bodyData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), barcodesList);

            TransactionFunctionalityHelper tfh = new TransactionFunctionalityHelper();
            tfh.FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), bodyData);

            bfd.dgBody._bodyDataSource.Add(bodyData);

            _viewModel._dh.UpdateSummaryData(bfd);

            CalculateBillValue(bfd);
        }

        /// <summary>
        /// Copies the product, its inventory and barcode flags, the given RefRNo, and the quantity,
        /// cost, rate, MRP and GST rates from the entry row into the body row. It then computes
        /// gross, discount, product taxes, after-discount value and taxes in that order. The row
        /// passed in is returned.
        /// </summary>
        private TransDynamicData AddProducts(TransDynamicData rowData, int refRno, TransDynamicData bodyData)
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


            _viewModel._fsh.GetGrossValue(bodyData);
            _viewModel._fsh.GetDiscValue(bodyData);
            _viewModel._fsh.GetPurchaseProductTaxes(bodyData, _configData._headerData);
            _viewModel._fsh.GetAfterDiscCalculation(bodyData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._fsh.GetTaxesCalculation(bodyData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));

            return bodyData;
        }

        /// <summary>
        /// Normal products pass through the same merge-or-add path as barcode products, with an
        /// empty barcode list.
        /// </summary>
        private void NormalProductsAdding(TransDynamicData rowData)
        {
            List<string> serialNoList = new List<string>();
            AddAllProductsToBody(rowData, serialNoList);
            ClearProductsFieldsInHeader();
        }

        /// <summary>
        /// Only the header group whose address is H3 is cleared. Its Product combo box, if one is
        /// found, then gets keyboard focus for the next entry.
        /// </summary>
        private void ClearProductsFieldsInHeader()
        {
            foreach (TransHeaderFeaturesData th in _configData.TransHeaderColsList)
            {
                if (th.address.Equals(FTabs.H3.ToString()))
                {
                    _viewModel._valHel.HeaderValueClearingProcess(th.headerColsList, _configData._headerData);

                    TransColumnPropertiesData[] productContainers = th.headerColsList.Where(x => x.ColumnName.Equals(FColumnNames.Product.ToString())).ToArray();
                    if (productContainers != null && productContainers.Count() > 0)
                    {
                        if (productContainers[0].Element != null)
                        {
                            if (productContainers[0].Element is ComboBox)
                            {
                                ((ComboBox)productContainers[0].Element).Focus();
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Only the Inclusive checkbox is handled. Toggling it recalculates the lines and then the
        /// bill value.
        /// </summary>
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    case "Inclusive":
                        _viewModel._fsh.InclusiveCalculation(bfd, _configData._headerData);
                        CalculateBillValue(bfd);
                        break;
                }
            }
            return 0;
        }

        /// <summary>
        /// For header dates, the helper first adds the formatted date to the header data, and a
        /// change of Date then re-runs the date-dependent header and line calculations. For body
        /// dates, only the formatted value is added to the row found from the sender. The return
        /// value is always 0.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);

                switch (columnData.ColumnName)
                {
                    case "Date":
                        _viewModel._fsh.PurchaseDateSelectionCalculation(bfd, _configData._headerData);
                        _viewModel._fsh.PurchaseHeaderProductCalculationForDate(_configData._headerData);
                        CalculateBillValue(bfd);
                        break;
                }
            }
            else if (columnData.Address.StartsWith("B"))
            {
                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                if (rowData != null)
                {
                    _viewModel._dh.AddDateyyyymmddFromatToDictionary(rowData, columnData);
                }
            }

            return 0;
        }

        /// <summary>
        /// When focus leaves a header field, header formulas run first, then formulas for every
        /// body row, then header column functions and the bill value. When it leaves a body field,
        /// the amount chain restarts at the step the edited column feeds. Qty or Rate restarts at
        /// gross, DiscRate at the discount, and Disc at the after-discount value. Formulas and
        /// functions for that row follow.
        /// </summary>
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));

                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
                {
                    _viewModel._fsh.FormulaCalculation(bfd.dgBody._bodyDataSource[i], bfd.bodyColsList.ToArray());
                }

                _viewModel._helper.FunctionCalculation(_viewModel._dh.GetHeaderColumnsList(_configData), columnData, _configData._headerData);
                CalculateBillValue(bfd);
            }
            else if (columnData.Address.StartsWith("B"))
            {
                // The body is looked up by the column's own Address here, not by B1.
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(columnData.Address, _configData);

                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                if (rowData != null)
                {
                    switch (columnData.ColumnName)
                    {
                        case "Qty":
                        case "Rate":
                            _viewModel._fsh.GetGrossValue(rowData);
                            _viewModel._fsh.GetDiscValue(rowData);
                            // In this path the after-discount value is computed before the product
                            // tax lookup, while the adding path computes the product taxes first.
                            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetPurchaseProductTaxes(rowData, _configData._headerData);
                            _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        case "DiscRate":
                            _viewModel._fsh.GetDiscValue(rowData);
                            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        case "Disc":
                            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                    }
                    _viewModel._fsh.FormulaCalculation(rowData, bfd.bodyColsList.ToArray());

                    _viewModel._helper.FunctionCalculation(bfd.bodyColsList.ToArray(), columnData, rowData);
                }

                // The summary and bill value are refreshed even when no row was found for the
                // sender.
                _viewModel._dh.UpdateSummaryData(bfd);

                CalculateBillValue(bfd);
            }
            return 0;
        }

        /// <summary>
        /// Sums Net over all body rows and passes the total on to round-off and balance. With an
        /// empty body nothing is recomputed, so the bill value and balance keep whatever they held
        /// before.
        /// </summary>
        private void CalculateBillValue(TransBodyFeaturesData bfd)
        {
            if (bfd.dgBody._bodyDataSource.Count() > 0)
            {
                decimal net = bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString()));

                CalculateRoundOffForPV(net);

                _viewModel._fsh.CalculateBalance(_configData._headerData);
            }
        }

        /// <summary>
        /// The bill amount is body net plus total charges minus deductions. For example, a net of
        /// 1000, charges of 50 and deductions of 20 give 1030, which is passed to the round-off
        /// calculation for the BillValue column.
        /// </summary>
        private void CalculateRoundOffForPV(decimal net)
        {
            decimal deductionVal = _configData._headerData.GetDecimalResultOfMember(FColumnNames.CDDeductions.ToString());
            decimal totalChargesVal = _configData._headerData.GetDecimalResultOfMember(FColumnNames.CDTotalCharges.ToString());
            decimal billAmnt = net + totalChargesVal - deductionVal;
            _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), billAmnt, _configData._headerData);
        }


        /// <summary>
        /// The standard row-edit-ending step runs only when the barcode helper's AddNewRow returns
        /// true for this body, while the additional functionality always runs.
        /// </summary>
        public int DataGridRowEditEnding(TransEntryDataGrid dg, System.Windows.Controls.DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            LandevelBarcodeHelper _barcodeHelper = new LandevelBarcodeHelper();
            if (_barcodeHelper.AddNewRow(bfd))
            {
                _viewModel._dh.RowEditEndingProcess(dg, e, bfd);
            }
            _viewModel.CalculateAdditionalFunctionality(_configData);
            return 0;
        }

        public int TransID { get; set; }

        public string TransName { get; set; }

        #endregion

        #region IEntryTransaction Members

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }

        #endregion
        #region ILandevelImport Members

        public int ImportTransaction()
        {
            _viewModel.ImportTransactionProcess(this);
            return 0;
        }
        public int ImportColumns()
        {
            _viewModel.ImportColumnsProcess(FMData, _configData);
            return 0;
        }
        public int GSF()
        {
            _viewModel.GenerateImportSampleFile(FMData);
            return 0;
        }
        /// <summary>
        /// Import needs import columns defined for this menu item. The configuration is rebuilt
        /// from fresh EHAPVDesign system columns, so screen configuration is not reapplied. A
        /// non-empty result from the browse step leads to a new view model, a fresh layout and a
        /// grid bound to the imported DataTable. The calling window is closed on every path.
        /// </summary>
        public int BrowseAndImport(CustomWindow win)
        {
            ImportFeaturesData ifd = _viewModel._fih.GetImportFeaturesData(FMData.MenuItemId);
            if (ifd.headerList.Count() > 0)
            {
                _configData = _viewModel._importhelper.TransactionImportColumnsPreparation(ifd, new EHAPVDesign(this).GetSystemDefinedColumns(), this);
                string result = _viewModel._importhelper.TransBrowseAndImportProcess(FMData, _configData, ifd);
                if (!string.IsNullOrEmpty(result))
                {
                    // A new instance is needed because the layout is rebuilt around the new
                    // configuration; state held by the previous view model does not carry over.
                    _viewModel = new TransDynamicViewModel(this, FMData);

                    ImportDesignProcess();

                    // Must be set on the new view model, because ImportSaveProcess reads the
                    // voucher criteria and header list from _viewModel._ifd.
                    _viewModel._ifd = ifd;
                    TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                    (bfd.dgBody as TransEntryDataGrid).ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(MessageType.Info, "Import Columns Not found.").ShowDialog();

            (win as CustomWindow).Close();
            return 0;
        }

        /// <summary>
        /// Repeats only the grid and design steps of the constructor, without
        /// ApplyScreenConfiguraion or the default round-off account.
        /// </summary>
        private void ImportDesignProcess()
        {
            _viewModel.MainGridProcess();
            Design();
        }


        public int ImportSaveTransaction()
        {
            ImportSaveProcess();
            return 0;
        }

        /// <summary>
        /// Each row of the table that GetUniqueDt returns for the voucher-criteria columns is saved
        /// as a separate voucher, made from the body rows whose criteria values match it. Example:
        /// with the single criterion VoucherNo and rows numbered 1, 1, 2, two vouchers are saved,
        /// the first with two lines. Error texts from all saves are collected, and the success
        /// message and refresh appear only when every save returned empty.
        /// </summary>
        private void ImportSaveProcess()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (bfd.dgBody._bodyDataSource.Count() > 0)
                {
                    string[] voucherCriteria = _viewModel._ifd.voucharCriteriaList.Select(x => x.ColumnName).ToArray();
                    DataTable uniqueVoucherDt = _viewModel.GetUniqueDt(bfd.dgBody.dt, voucherCriteria);
                    // A snapshot taken before the loop, because the body source is replaced on
                    // each pass; every voucher is filtered from the original rows.
                    List<TransDynamicData> bodyDataListInit = bfd.dgBody._bodyDataSource.ToList();

                    string errorMsg = string.Empty;

                    for (int k = 0; k < uniqueVoucherDt.Rows.Count; k++)
                    {
                        TransDynamicData[] temp = null;

                        // Each criterion narrows the previous result. Values are compared by their
                        // string forms, so 5 and "5" match. With no criteria, temp stays null and
                        // the row is skipped.
                        for (int i = 0; i < voucherCriteria.Count(); i++)
                        {
                            string cellValue = uniqueVoucherDt.Rows[k][voucherCriteria[i]].ToString();
                            if (temp != null)
                                temp = temp.Where(x => x.GetResultByType(voucherCriteria[i]).ToString().Equals(cellValue)).ToArray();
                            else
                                temp = bodyDataListInit.Where(x => x.GetResultByType(voucherCriteria[i]).ToString().Equals(cellValue)).ToArray();
                        }

                        if (temp != null)
                        {
                            // The body source is not restored afterwards, so after the loop it
                            // holds only the last voucher's rows.
                            bfd.dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<TransDynamicData>(temp);

                            ImportPropertiesData[] headerInBodyList = _viewModel._ifd.headerList.Where(x => x.IsBody == true).ToArray();
                            if (headerInBodyList.Count() > 0)
                            {
                                for (int i = 0; i < headerInBodyList.Count(); i++)
                                {
                                    TransColumnPropertiesData[] headerInBody = bfd.bodyColsList.Where(x => x.ColumnName.Equals(headerInBodyList[i].ColumnName)).ToArray();
                                    if (headerInBody.Count() > 0)
                                    {
                                        // Body columns flagged IsBody in the import header list
                                        // are moved into the first header group. After the first
                                        // voucher they are no longer in bodyColsList, so the move
                                        // happens only once, while the value copy below runs for
                                        // every voucher.
                                        if (_configData.TransHeaderColsList.Count() > 0)
                                            _configData.TransHeaderColsList[0].headerColsList.Add(headerInBody[0]);

                                        if (bfd.bodyColsList.Count() > 0)
                                            bfd.bodyColsList.Remove(headerInBody[0]);
                                    }

                                    // The header takes that column's value from the first row of
                                    // the current voucher.
                                    _configData._headerData.AddMemberToDict(headerInBodyList[i].ColumnName, temp[0].GetObjectResultOfMember(headerInBodyList[i].ColumnName));
                                }
                            }

                            // The bill value is derived from this voucher's rows alone; unlike
                            // CalculateBillValue, the balance is not recalculated here.
                            decimal net = temp.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString()));

                            CalculateRoundOffForPV(net);

                            string result = SavingTransaction();

                            // Error texts are appended with no separator between them.
                            errorMsg += result;
                        }
                    }

                    if (string.IsNullOrEmpty(errorMsg))
                    {
                        new CustomMessageBox(MessageType.Info, "Transactions Saved successfully.").ShowDialog();
                        RefreshTransaction();
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Error, errorMsg).ShowDialog();
                    }
                }
            }
        }
        public int ImportCalculateTransaction()
        {
            ImportCalculationProcess();
            return 0;
        }
        /// <summary>
        /// Fills master data for the body columns, then recalculates gross, discount,
        /// after-discount value and taxes for each row, without the product tax lookup the entry
        /// paths use. The grid is then rebound to the row collection instead of the DataTable view
        /// that BrowseAndImport set.
        /// </summary>
        private void ImportCalculationProcess()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            ImportBrowseAndSaveProcess ibasp = new ImportBrowseAndSaveProcess();
            ibasp.GetBodyMstDataToSource(_configData.TransBodyColsList.ToArray(), _viewModel._ifd);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                _viewModel._fsh.GetGrossValue(bfd.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetDiscValue(bfd.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                _viewModel._fsh.GetTaxesCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }

            (bfd.dgBody as TransEntryDataGrid).ItemsSource = bfd.dgBody._bodyDataSource;

        }


        #endregion
    }
}
