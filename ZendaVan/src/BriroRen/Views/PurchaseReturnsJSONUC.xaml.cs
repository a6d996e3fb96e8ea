/*
 * Runs a purchase-returns entry screen as a WPF UserControl whose layout comes from a
 * system-defined column set adjusted by the saved screen configuration. `_configData` holds the
 * columns and the header row (`_headerData`), and `_viewModel` holds the grid and helpers. Every
 * calculation reads and writes these two shared objects. Control events from header fields
 * (addresses starting with "H") and body rows (starting with "B") recompute gross, discount,
 * after-discount and tax values, then pass the summed body Net to a round-off into BillValue. The
 * header "Add" button turns the header product line into a body row. Saving validates the header,
 * the body and the barcode counts, runs one SQL batch that adds stock-ledger inserts for every
 * body row, and clears the screen only when the batch returns no message.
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
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows;
using FensaLia;

namespace ZendaVan.BriroRen.Views
{
    public class PurchaseReturnsJSONUC : UserControl, ILandevelTransaction, ITransactionControls, IMenuItem
    {
        /// <summary>
        /// Supplies the grid panel that becomes this control's Content and the helpers all
        /// calculations go through; its `_transId` is written into every stock-ledger insert built
        /// at save time.
        /// </summary>
        TransDynamicViewModel _viewModel = default;
        /// <summary>
        /// Column configuration plus the header row values (`_headerData`); the constructor
        /// replaces it once the screen configuration has been applied.
        /// </summary>
        TransFeaturesData _configData = default;

        /// <summary>
        /// The order here matters: the column set must exist before the view model applies the
        /// screen configuration, and `MainGridProcess` must run before `Design`, which reads
        /// `mainGridPanel` and `mainGrid`.
        /// </summary>
        public PurchaseReturnsJSONUC(LandevelMenuItemData fmData)
        {
            FMData = fmData;
            //EHAPRDesign object
            _configData = new EHAPRDesign((IMenuItem)this).GetSystemDefinedColumns();
            _viewModel = new TransDynamicViewModel(this, FMData);
            // The configured column set returned here replaces the system-defined one, so the rest
            // of the screen works only with the configured columns.
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);
            _viewModel.MainGridProcess();
            // `Design` fills `_headerData`, so the default round-off account on the next line can
            // only be set after it.
            Design();
            _viewModel._fsh.DefaultRoundOffAccountForPurchase(_configData._headerData);
            // Screen loading waits for the Loaded event rather than running in the constructor.
            this.Loaded += PurchaseReturnsJSONUC_Loaded;
        }

        /// <summary>
        /// Sets no fields, so on an instance built this way only members that never touch
        /// `_viewModel`, `_configData` or `FMData` can be used.
        /// </summary>
        public PurchaseReturnsJSONUC(bool forConfiguration)
        {
        }

        private void PurchaseReturnsJSONUC_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel.ScreenLoadingProcess(_configData);
        }

        /// <summary>
        /// Places the grid panel as Content first, then lets the header design return the updated
        /// header row and the body design return the grid that replaces `mainGrid`.
        /// </summary>
        private void Design()
        {
            Content = _viewModel.mainGridPanel;
            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);
            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }

        #region "ILandevelTransaction"

        public LandevelMenuItemData FMData { get; set; }

        public int TransID { get; set; }

        public string TransName { get; set; }

        /// <summary>
        /// Returns 1 whether or not the save went through; the screen is cleared only after a
        /// successful save, so a failed save keeps the entered data for correction.
        /// </summary>
        public int SaveTransaction()
        {
            if (SaveProcess())
            {
                ClearProcess();
            }
            return 1;
        }

        public int UpdateTransaction()
        {
            return 0;
        }

        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        public void PrintDesignTransaction()
        {
            // Opens the print design in preview-emulator mode with the current configuration;
            // nothing is saved.
            _viewModel._th.PrintDesignProcess(FMData, LandevelPrintMode.PreviewEmulator, _configData);
        }

        /// <summary>
        /// Prints only after a successful save, so the printout reflects stored data, and clears
        /// afterwards; always returns true, even when validation or the save fails.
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
            // Returns true regardless of whether a transaction was picked for reprint.
            ReprintTransactionProcess();
            return true;
        }

        public bool ConfigureTransaction()
        {
            _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, _configData);
            return true;
        }

        /// <summary>
        /// Always true; the real checks run in `Validation` during `SaveProcess`.
        /// </summary>
        public bool ValidTransaction()
        {
            return true;
        }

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

        public int GenerateStatementOfTransaction()
        {
            // A fresh helper is created on each call; only `FMData` is passed, and the result
            // value is always 0.
            GenerateStatementHelper _gsh = new GenerateStatementHelper();
            _gsh.GetTransactionToReportData(FMData);
            return 0;
        }

        public void ViewTransaction()
        {
            TransViewProcess _newTran = new TransViewProcess();
            _newTran.ViewTransactionProcess(FMData, _configData);
        }

        public int ManualVoucherTransaction()
        {
            // Returns 1 whether the manual voucher dialog led to a save, a print or neither.
            ManualVoucherProcess();
            return 1;
        }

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
        /// The lock-day count comes from the menu item, while the date is read from the header's
        /// Date member, which the date picker keeps up to date.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }

        /// <summary>
        /// Checks short-circuit in the order header, body, barcodes; only a barcode mismatch raises
        /// a message from this method, while header or body failures just return false here.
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
                        new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error, "Mismatch of Qty and Barcodes.").ShowDialog();
                }
            }
            return false;
        }

        private bool BarcodeValidation()
        {
            // Only tab B1 is checked, the same body tab that the ledger inserts and bill value
            // use.
            TransBodyFeaturesData _bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            LandevelBarcodeHelper _fsh = new LandevelBarcodeHelper();
            if (_fsh.BarcodeValidationWhileSave(_bfd))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Builds one script, the common transaction query followed by the stock-ledger inserts,
        /// each appended as its own line, and executes it in one call; the returned text is empty
        /// or null on success.
        /// </summary>
        private string SavingTransaction()
        {
            string ResultStr = _viewModel.GetTransCommonQuery(_configData, FMData);
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(ResultStr);
            // The ledger statements follow the transaction query in the same batch and take
            // `_viewModel._transId` for their TransId.
            sb.AppendLine(BarcodeUpdationInDB());

            return new GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());
        }

        /// <summary>
        /// Validation must pass before any SQL is built; after a successful run the view model
        /// produces its after-save message, and an SMS goes out only when `SendSMS` is configured.
        /// </summary>
        private bool SaveProcess()
        {
            if (Validation())
            {
                // save called.
                string Msg = SavingTransaction();
                // Any non-empty result counts as a failure: a generic warning is shown, false is
                // returned, and the screen keeps its values.
                if (string.IsNullOrEmpty(Msg))
                {
                    _viewModel.GetMsgAfterSave(_configData);
                    if (_configData.SendSMS)
                        new SMSHelper().AdvSMSProcess(FMData, _configData);
                    return true;
                }
                else
                    new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Warning, "Please check the entered values.").ShowDialog();
            }
            return false;
        }

        /// <summary>
        /// Emits ledger inserts per body row, where the row's 1-based position becomes PRNo. Rows
        /// with IsSerialNoProduct 1 get one insert per barcode; any other row gets a single insert
        /// carrying its Qty as output. Example: three rows where row 2 is serial with two barcodes
        /// gives four inserts with PRNo 1, 2, 2, 3.
        /// </summary>
        private string BarcodeUpdationInDB()
        {
            StringBuilder _sb = new StringBuilder();
            TransBodyFeaturesData _bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            // With an empty body nothing is appended, so the batch holds only the common
            // transaction query.
            if (_bfd.dgBody._bodyDataSource.Count() > 0)
            {
                for (int _j = 0; _j < _bfd.dgBody._bodyDataSource.Count(); _j++)
                {
                    int _refRno = _j + 1;
                    if (_bfd.dgBody._bodyDataSource[_j].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1))
                    {
                        _sb.Append(UpdateSerialNoQtyInDataBase(_bfd.dgBody._bodyDataSource[_j], _refRno, _viewModel._transId));
                    }
                    else
                    {
                        long _storageBinId = _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id;
                        long _barcodeId = _bfd.dgBody._bodyDataSource[_j].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id;
                        // A non-serial row maps to exactly one ledger entry, so RNo is fixed at 1
                        // and the whole row Qty goes out under the product's barcode Id.
                        FStockLedgerColumns _fslc = new FStockLedgerColumns(0)
                        {
                            TransId = _viewModel._transId,
                            RNo = 1,
                            PRNo = _refRno,
                            BarcodeId = _barcodeId,
                            OutputQty = (_bfd.dgBody._bodyDataSource[_j].GetDecimalResultOfMember(FColumnNames.Qty.ToString())),
                        };
                        _sb.AppendLine((new LandevelBarcodeHelper().InsertFStockLedger(_fslc))); // insert statement for Barcode.
                    }
                }
            }
            return _sb.ToString();
        }

        /// <summary>
        /// Writes one insert per barcode in the row's BarcodesList, each moving one unit out. RNo
        /// is the barcode's 1-based index, and InputQty and TabId are 0. A missing or non-list
        /// BarcodesList leaves the list empty and yields no inserts. Example: Qty 3 with barcodes
        /// X, Y, Z gives RNo 1, 2, 3, each with OutputQty 1.
        /// </summary>
        private string UpdateSerialNoQtyInDataBase(TransDynamicData rowData, int refRno, long transId)
        {
            StringBuilder _sb = new StringBuilder();
            List<CommonMstData> _barcodesList = new List<CommonMstData>();
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                _barcodesList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
            }
            for (int j = 0; j < _barcodesList.Count(); j++)
            {
                int _indexRole = 0;
                _indexRole = j + 1;

                decimal _avgRate = 0;
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) > 0)
                    _avgRate = (rowData.GetDecimalResultOfMember(FColumnNames.AV.ToString()) / rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));

                // The values appear in the same order as the column list: transaction id, barcode
                // index, body row position, barcode Id, then the literals 0, 1 and 0.
                _sb.AppendLine("Insert into dbo." + FTables.FStockLedger.ToString() + " (" + FTableColumns.TransId.ToString() + "," + FTableColumns.RNo.ToString() + "," + FTableColumns.PRNo.ToString() + "," + FTableColumns.BarcodeId.ToString() + "," + FTableColumns.InputQty.ToString() + "," + FTableColumns.OutputQty.ToString() + "," + FTableColumns.TabId.ToString() + ") values(" + transId.ToString() + "," + _indexRole.ToString() + "," + refRno.ToString() + "," + _barcodesList[j].Id.ToString() + ",0,1,0)");
            }
            return _sb.ToString();
        }

        /// <summary>
        /// Clears the header first, then the body, leaving the screen ready for the next entry.
        /// </summary>
        private void ClearProcess()
        {
            _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);
            _viewModel._dh.BodyClearProcess(_configData);
        }

        private void EditTransactionProcess()
        {
            NewEditTransactionWindow _cwe = new NewEditTransactionWindow(FMData);
            if (_cwe.cwin.OKClicked)
            {

            }
        }

        private void DeleteTransactionProcess()
        {
            string[] _tableNames = new string[] { FTables.FStockLedger.ToString() };
            // The delete helper writes the chosen transaction id into `_viewModel._transId`
            // through its out parameter; the header Date is passed as text.
            NewDeleteTransactionWindow _cdw = _viewModel._th.DeleteTransactionProcess(_configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(), FMData, out _viewModel._transId);
            // The pending check runs only when a transaction was actually chosen (id above 0).
            if (_viewModel._transId > 0)
            {
                ConditionsCheckHelper _cch = new ConditionsCheckHelper();
                if (_cch.CheckPendingsExecuted(_viewModel._transId))
                {
                }
            }
        }

        private bool PrintMechanism(int printVariation)
        {
            NewPrintHelper _printHelper = new NewPrintHelper(FMData.MenuItemId);
            return true;
        }

        /// <summary>
        /// A positive id from the reprint picker triggers printing with the current configuration
        /// and then clears the screen; otherwise nothing happens and true is still returned.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            long _transId;
            TransReprintProcess _trp = new TransReprintProcess();
            _transId = _trp.ReprintTransactionProcess(FMData, _configData);
            if (_transId > 0)
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }

            return true;
        }

        /// <summary>
        /// When Save or Print is clicked, the manual series and number are put on the view model
        /// before the save or print path runs, so those paths can read them. A number of 0 or less
        /// saves nothing. The manual flags are reset afterwards in every case, so later ordinary
        /// saves do not reuse them.
        /// </summary>
        public void ManualVoucherProcess()
        {
            ManualVoucherJSON _mwin = new ManualVoucherJSON("Manual Voucher", FMData);
            _mwin.cwin.ShowDialog();
            if (_mwin._data.saveClicked || _mwin._data.printClicked)
            {
                _viewModel.manualVoucherSeries = _mwin._data.VoucherSeries;
                _viewModel.manualVoucherNo = _mwin._data.VoucherNo;
                _viewModel.manualVoucher = true;
                if (_viewModel.manualVoucherNo > 0)
                {
                    if (_mwin._data.saveClicked)
                    {
                        SaveTransaction();
                    }
                    else if (_mwin._data.printClicked)
                    {
                        PrintTransaction();
                    }
                }
                _viewModel.manualVoucherNo = 0;
                _viewModel.manualVoucher = false;
            }
        }

        #endregion

        #region ITransactionControls Members

        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            // Header fields have addresses starting with "H" and body cells with "B"; any other
            // address is ignored.
            if (columnData.Address.StartsWith("H"))
            {
                // The picked date is recorded in the header dictionary before the Date
                // recalculation below runs.
                _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);
                TransBodyFeaturesData _bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    case "Date":
                        // A header Date change reruns the purchase date calculations over body tab
                        // B1 and the header product line, then recomputes the bill value from the
                        // body Nets.
                        _viewModel._fsh.PurchaseDateSelectionCalculation(_bfd, _configData._headerData);
                        _viewModel._fsh.PurchaseHeaderProductCalculationForDate(_configData._headerData);
                        CalculateBillValue(_bfd);
                        break;
                }
            }
            else if (columnData.Address.StartsWith("B"))
            {
                // The row is found from the control that raised the event; a null row, for a
                // control outside any row, is skipped.
                TransDynamicData _rowData = _viewModel._dh.GetRowDataByControls(sender);
                if (_rowData != null)
                {
                    _viewModel._dh.AddDateyyyymmddFromatToDictionary(_rowData, columnData);
                }
            }
            return 0;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, System.Windows.Input.KeyEventArgs e)
        {

            return 0;
        }

        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            LastKeyBoardFocusProcess(sender, columnData);
            return 0;
        }

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            ComboBoxLoadProcess(sender, columnData);
            return 0;
        }

        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            // A null `columnData` does nothing; a body (B1) address currently needs no handling
            // here.
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    TransBodyFeaturesData _bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                    switch (columnData.ColumnName)
                    {
                        case "Branch":
                        case "Location":
                            _viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, _configData);
                            break;
                        case "PriceList":
                            _viewModel._fsh.PriceListCalculation(_bfd, _configData._headerData);
                            break;
                        case "TaxClass":
                            _viewModel._fsh.SalesTaxClassCalculation(_bfd, _configData._headerData);
                            break;
                        case "PurchaseAccount":
                            _viewModel._fsh.DefaultRoundOffAccountForPurchase(_configData._headerData);
                            break;
                        // Runs the full chain on the header product line: base unit, rates, gross,
                        // discount, after-discount and taxes, each step reading what the previous
                        // one set, with the Inclusive flag read from the header each time.
                        case "Product":
                            _viewModel._fsh.GetBaseUnitByProduct(_configData._headerData);
                            _viewModel._fsh.GetProductRates(_configData._headerData, _configData._headerData);
                            _viewModel._fsh.GetGrossValue(_configData._headerData);
                            _viewModel._fsh.GetDiscValue(_configData._headerData);
                            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetPurchaseProductTaxes(_configData._headerData, _configData._headerData);
                            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        case "RoundoffType":
                            CalculateBillValue(_bfd);
                            break;
                    }
                    // Header function columns are recalculated after every header combo change,
                    // including columns not named in the switch.
                    _viewModel._helper.FunctionCalculation(_viewModel._dh.GetHeaderColumnsList(_configData), columnData, _configData._headerData);
                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                }
            }

            return 0;
        }

        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            ButtonsClickProcess(sender, columnData);
            return 0;
        }

        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                switch (columnData.ColumnName)
                {
                    // Every after-discount and tax step takes the Inclusive flag, so toggling it
                    // reruns the whole chain on every body row and on the header line.
                    case "Inclusive":
                        HeaderAndBodyCalculation();
                        break;
                }
            }
            return 0;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, System.Windows.Controls.DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            DataGridRowEditEndingProcess(dg, e, bfd);
            return 0;
        }

        /// <summary>
        /// Each edit restarts the chain at the step that depends on it. Qty or Rate restart at
        /// gross, DiscRate at the discount value, and Disc at the after-discount value; header
        /// edits then rerun the header formulas, each B1 row's formulas and the bill value.
        /// </summary>
        private void LastKeyBoardFocusProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                switch (columnData.ColumnName)
                {
                    case "Qty":
                    case "Rate":
                        _viewModel._fsh.GetGrossValue(_configData._headerData);
                        _viewModel._fsh.GetDiscValue(_configData._headerData);
                        _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        _viewModel._fsh.GetPurchaseProductTaxes(_configData._headerData, _configData._headerData);
                        _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        break;
                    case "DiscRate":
                        _viewModel._fsh.GetDiscValue(_configData._headerData);
                        _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        break;
                    case "Disc":
                        _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                        break;
                }
                _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));

                TransBodyFeaturesData _bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                for (int j = 0; j < _bfd.dgBody._bodyDataSource.Count(); j++)
                {
                    _viewModel._fsh.FormulaCalculation(_bfd.dgBody._bodyDataSource[j], _bfd.bodyColsList.ToArray());
                }
                CalculateBillValue(_bfd);
            }
            else if (columnData.Address.StartsWith("B"))
            {
                // Body features come from the edited cell's own address, and those are the
                // features the summary and bill value use below.
                TransBodyFeaturesData _bfd = _viewModel._dh.GetTransBodyFeaturesData(columnData.Address, _configData);
                TransDynamicData _rowData = _viewModel._dh.GetRowDataByControls(sender);
                if (_rowData != null)
                {
                    switch (columnData.ColumnName)
                    {
                        case "Product":
                            // `BodyCalculation` refetches rates for the new product, so the base
                            // unit must be set first.
                            _viewModel._fsh.GetBaseUnitByProduct(_rowData);
                            BodyCalculation(_rowData);
                            break;
                        case "Qty":
                        case "Rate":
                            _viewModel._fsh.GetGrossValue(_rowData);
                            _viewModel._fsh.GetDiscValue(_rowData);
                            _viewModel._fsh.GetAfterDiscCalculation(_rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetPurchaseProductTaxes(_rowData, _configData._headerData);
                            _viewModel._fsh.GetTaxesCalculation(_rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                    }
                    _viewModel._fsh.FormulaCalculation(_rowData, _bfd.bodyColsList.ToArray());
                    _viewModel._helper.FunctionCalculation(_bfd.bodyColsList.ToArray(), columnData, _rowData);
                }
                // Summary and bill value are refreshed even when no row was found for the sender.
                _viewModel._dh.UpdateSummaryData(_bfd);
                CalculateBillValue(_bfd);
            }
        }

        private void PriceListHeaderAndBodyCalculation()
        {
            TransBodyFeaturesData _bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int j = 0; j < _bfd.dgBody._bodyDataSource.Count(); j++)
            {
                BodyCalculation(_bfd.dgBody._bodyDataSource[j]);
            }

            _viewModel._dh.UpdateSummaryData(_bfd);
        }

        /// <summary>
        /// The standard row chain: rates from the header context, then gross, discount,
        /// after-discount and taxes, with the header's Inclusive flag.
        /// </summary>
        private void BodyCalculation(TransDynamicData rowData)
        {
            _viewModel._fsh.GetProductRates(rowData, _configData._headerData);
            _viewModel._fsh.GetGrossValue(rowData);
            _viewModel._fsh.GetDiscValue(rowData);
            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._fsh.GetPurchaseProductTaxes(rowData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));

        }

        private void TaxCalculation()
        {
            TransBodyFeaturesData _bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int j = 0; j < _bfd.dgBody._bodyDataSource.Count(); j++)
            {
                _viewModel._fsh.GetAssasbleValue(_bfd.dgBody._bodyDataSource[j], _configData._headerData.GetBoolResultOfMember("Inclusive"));
                _viewModel._fsh.GetNetValue(_bfd.dgBody._bodyDataSource[j]);
                _viewModel._fsh.GetPurchaseProductTaxes(_bfd.dgBody._bodyDataSource[j], _configData._headerData);
                _viewModel._fsh.GetTaxesCalculation(_bfd.dgBody._bodyDataSource[j], _configData._headerData.GetBoolResultOfMember("Inclusive"));
            }
            _viewModel._fsh.GetAssasbleValue(_configData._headerData, _configData._headerData.GetBoolResultOfMember("Inclusive"));
            _viewModel._fsh.GetNetValue(_configData._headerData);
            _viewModel._fsh.GetPurchaseProductTaxes(_configData._headerData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember("Inclusive"));
            _viewModel._dh.UpdateSummaryData(_bfd);
            CalculateBillValue(_bfd);
        }

        /// <summary>
        /// Recomputes every B1 row and then the header product line with the same chain, and only
        /// then refreshes the summary and bill value, so the bill value sees the new Nets.
        /// </summary>
        private void HeaderAndBodyCalculation()
        {
            TransBodyFeaturesData _bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int j = 0; j < _bfd.dgBody._bodyDataSource.Count(); j++)
            {
                _viewModel._fsh.GetProductRates(_bfd.dgBody._bodyDataSource[j], _configData._headerData);
                _viewModel._fsh.GetGrossValue(_bfd.dgBody._bodyDataSource[j]);
                _viewModel._fsh.GetDiscValue(_bfd.dgBody._bodyDataSource[j]);
                _viewModel._fsh.GetAfterDiscCalculation(_bfd.dgBody._bodyDataSource[j], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                _viewModel._fsh.GetPurchaseProductTaxes(_bfd.dgBody._bodyDataSource[j], _configData._headerData);
                _viewModel._fsh.GetTaxesCalculation(_bfd.dgBody._bodyDataSource[j], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }
            _viewModel._fsh.GetProductRates(_configData._headerData, _configData._headerData);
            _viewModel._fsh.GetGrossValue(_configData._headerData);
            _viewModel._fsh.GetDiscValue(_configData._headerData);
            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._fsh.GetPurchaseProductTaxes(_configData._headerData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._dh.UpdateSummaryData(_bfd);
            CalculateBillValue(_bfd);
        }

        /// <summary>
        /// Sums the Net of every body row and hands the total to the round-off into the header's
        /// BillValue. For example, Nets 100.40 and 49.35 give 149.75; an empty body gives 0.
        /// </summary>
        private void CalculateBillValue(TransBodyFeaturesData bfd)
        {
            _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString())), _configData._headerData);
        }

        private void ComboBoxLoadProcess(object sender, TransColumnPropertiesData columnData)
        {
        }

        /// <summary>
        /// Header "Add" moves the header product line into the body and reruns the header formulas.
        /// Body "DALDEFEN" opens the barcode dialog for that row. Any button with a positive Id
        /// also gets its button design loaded, whatever its address.
        /// </summary>
        private void ButtonsClickProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            AddButtonClickProcess(_configData._headerData, new List<TransDynamicData>());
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
                                DALDEFENButtonClickProcess(rowData, null);
                                break;
                        }
                    }
                }
                if (columnData.Button.Id > 0)
                {
                    ButtonDesignProcess _newTran = new ButtonDesignProcess();
                    _newTran.GetButtonDesignByButtonId(columnData);
                }
            }
        }

        /// <summary>
        /// A product (Id above 0) is required. IsSerialNoProduct 1 opens the barcode dialog, 4 is
        /// rejected, and any other value is added with its single barcode.
        /// </summary>
        private void AddButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource)
        {
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                {
                    case 1:
                        AddSerialNoProductsProcess(rowData);
                        break;
                    case 4:
                        new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error, "Composite Products can't be added.").ShowDialog();
                        break;
                    default:
                        NormalProductsAdding(rowData);
                        break;
                }
            }
            else
            {
                new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error, "Product Should not be empty.").ShowDialog();
            }
        }
        /// <summary>
        /// If adding products have already present into the body then Qty should be add up. 
        /// </summary>
        /// <param name="rowData"></param>
        private void AddSerialNoProductsProcess(TransDynamicData rowData)
        {
            TransBodyFeaturesData _bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            // Looks for body rows with the same product; the first match's BarcodesList, if
            // present, is handed to the dialog, otherwise an empty list.
            List<TransDynamicData> _adpResult = _bfd.dgBody._bodyDataSource.Where(x => (x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id).Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();
            List<CommonMstData> _barcodesList = new List<CommonMstData>();
            if (_adpResult != null && _adpResult.Count() > 0)
            {
                if (_adpResult[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && _adpResult[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                {
                    _barcodesList = _adpResult[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                }
            }

            DALDEFENSalesDesign _esd = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, _barcodesList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), true);//SerialNoProducts
            // Nothing reaches the body unless the dialog was confirmed with OK; after that the
            // header product fields are cleared for the next entry.
            if (_esd.cwin.OKClicked)
            {
                AddAllProductsToBody(rowData, _esd.barcodesList);
                ClearProductsFieldsInHeader();
            }
        }

        /// <summary>
        /// Unless the user option `DoNotAppendQtyWhileScanning` is set, a product already in the
        /// body is merged into its first matching row instead of adding a new row. Example: an
        /// existing Qty of 2 plus a new 3 becomes 5. With the option set, or with no match, a new
        /// row is added.
        /// </summary>
        private void AddAllProductsToBody(TransDynamicData rowData, List<CommonMstData> barcodeList)
        {
            TransBodyFeaturesData _bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            if (!(LoginUserOptions.DoNotAppendQtyWhileScanning))
            {
                List<TransDynamicData> _adpResult = _bfd.dgBody._bodyDataSource.Where(x => (x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id).Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();
                if (_adpResult != null && _adpResult.Count() > 0)
                {
                    _adpResult[0].AssignKeyValue(FColumnNames.Qty.ToString(), (_adpResult[0].GetDecimalResultOfMember(FColumnNames.Qty.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString())));
                    // Only rows typed `SingleBarcodeforManyUnits` or `SerialNoProduct` carry
                    // barcode lists to extend; other merged rows only gain quantity.
                    if (_adpResult[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.SingleBarcodeforManyUnits)) || _adpResult[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.SerialNoProduct)))
                    {
                        if (_adpResult[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && _adpResult[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                        {
                            List<CommonMstData> _barcodesListTemp = _adpResult[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                            // The row's own list object is extended in place, and the comma-joined
                            // Barcodes text is rebuilt from it.
                            _barcodesListTemp.AddRange(barcodeList);
                            _adpResult[0].AssignKeyValue(FColumnNames.BarcodesList.ToString(), _barcodesListTemp);
                            _adpResult[0].AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(_barcodesListTemp));
                        }
                    }
                    // Rates are not refetched on a merge, so the row's existing rate applies to
                    // the larger quantity.
                    _viewModel._fsh.GetGrossValue(_adpResult[0]);
                    _viewModel._fsh.GetDiscValue(_adpResult[0]);
                    _viewModel._fsh.GetAfterDiscCalculation(_adpResult[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                    _viewModel._fsh.GetPurchaseProductTaxes(_adpResult[0], _configData._headerData);
                    _viewModel._fsh.GetTaxesCalculation(_adpResult[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));

                    _viewModel._dh.UpdateSummaryData(_bfd);
                    CalculateBillValue(_bfd);
                }
                else
                {
                    AddProductsToBody(_bfd, rowData, barcodeList);
                }
            }
            else
            {
                AddProductsToBody(_bfd, rowData, barcodeList);
            }
        }

        private void AddProductsToBody(TransBodyFeaturesData bfd, TransDynamicData rowData, List<CommonMstData> barcodesList)
        {
            // The new row starts from the body's dictionary template, and its RefRNo is the next
            // position. Example: four rows give RefRNo 5.
            TransDynamicData _bodyData = new TransDynamicData(bfd.dgBody._bodyDict);
            _bodyData = AddProducts(rowData, bfd.dgBody._bodyDataSource.Count() + 1, _bodyData);
            _bodyData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(barcodesList));
            _bodyData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), barcodesList);
            bfd.dgBody._bodyDataSource.Add(_bodyData);

            _viewModel._dh.UpdateSummaryData(bfd);
            CalculateBillValue(bfd);
        }

        /// <summary>
        /// A normal product gets its single barcode looked up and stored on the header row as a
        /// one-item list, then follows the same add-or-merge path as serial products.
        /// </summary>
        private void NormalProductsAdding(TransDynamicData rowData)
        {
            CommonMstData _barcode = new LandevelBarcodeHelper().GetBarcodeOFNormalProduct(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id);
            List<CommonMstData> _barcodeList = new List<CommonMstData>();
            _barcodeList.Add(_barcode);
            rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), _barcodeList);
            AddAllProductsToBody(rowData, _barcodeList);
            ClearProductsFieldsInHeader();
        }

        /// <summary>
        /// Joins barcode names with commas and no trailing comma. Example: A, B, C gives "A,B,C";
        /// one item gives just its name; an empty list gives an empty string.
        /// </summary>
        private string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string _barcodes = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    _barcodes += barcodeList[i].Name;
                }
                else
                {
                    _barcodes = _barcodes + barcodeList[i].Name + ",";
                }
            }
            return _barcodes;
        }

        /// <summary>
        /// Copies product, barcode type, RefRNo, Qty, NLC, Rate, MRP and the three GST rates from
        /// the header line. It does not fetch rates, so the header's rate carries over, and it then
        /// computes the row values.
        /// </summary>
        private TransDynamicData AddProducts(TransDynamicData rowData, int refRno, TransDynamicData bodyData)
        {
            bodyData.AssignKeyValue(FColumnNames.Product.ToString(), rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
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
        /// Only header section H3 is cleared. Focus then returns to its Product field when that is
        /// a ComboBox, so the next item can be entered at once.
        /// </summary>
        private void ClearProductsFieldsInHeader()
        {
            foreach (TransHeaderFeaturesData headerSection in _configData.TransHeaderColsList)
            {
                if (headerSection.address.Equals(FTabs.H3.ToString()))
                {
                    _viewModel._valHel.HeaderValueClearingProcess(headerSection.headerColsList, _configData._headerData);
                    TransColumnPropertiesData[] _tcpd = headerSection.headerColsList.Where(x => x.ColumnName.Equals(FColumnNames.Product.ToString())).ToArray();
                    if (_tcpd != null && _tcpd.Count() > 0)
                    {
                        if (_tcpd[0].Element != null)
                        {
                            if (_tcpd[0].Element is ComboBox)
                            {
                                ((ComboBox)_tcpd[0].Element).Focus();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires a product and a Qty of at least 1. IsSerialNoProduct 1 opens the barcode
        /// dialog, 4 is rejected, and other types do nothing.
        /// </summary>
        private void DALDEFENButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource)
        {
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                {
                    switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                    {
                        case 1:                            
                            DALDEFENBtnProductProcess(rowData);
                            break;
                        case 4:
                            new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error, "Splt barcode products not allowed.").ShowDialog();
                            break;
                    }
                }
                else
                    new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error, "Qty should not be less than One.").ShowDialog();
            }
            else
            {
                new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Error, "Product Should not be empty.").ShowDialog();
            }
        }

        /// <summary>
        /// The dialog starts from the row's current BarcodesList, or an empty list. On OK both the
        /// list and its comma-joined text are replaced with the dialog's selection.
        /// </summary>
        private void DALDEFENBtnProductProcess(TransDynamicData rowData)
        {
            List<CommonMstData> _barcodesListTemp = new List<CommonMstData>();
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
            {
                _barcodesListTemp = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
            }
            DALDEFENSalesDesign _esd = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, _barcodesListTemp, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), true);//SerialNoProducts
            if (_esd.cwin.OKClicked)
            {
                rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(_esd.barcodesList));
                rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), _esd.barcodesList);
            }
        }

        private void DataGridRowEditEndingProcess(TransEntryDataGrid dg, System.Windows.Controls.DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            // The grid's row-end handling runs only when `AddNewRow` passes, while the
            // additional-functionality calculation runs after every edit ending.
            if (AddNewRow(bfd))
            {
                _viewModel._dh.RowEditEndingProcess(dg, e, bfd);
            }
            _viewModel.CalculateAdditionalFunctionality(_configData);
        }

        /// <summary>
        /// Returns true only when the body has at least one row and every row of type 1 or 4 passes
        /// `BarcodeValidationCheck`; the first failing row returns false at once. An empty body
        /// returns false. Example: a normal row plus a serial row with Qty 2 and two entries gives
        /// true.
        /// </summary>
        private bool AddNewRow(TransBodyFeaturesData bfd)
        {
            bool _newRow = false;
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1) || bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4))
                {
                    if (BarcodeValidationCheck(bfd.dgBody._bodyDataSource[i]))
                    {
                        _newRow = true;
                    }
                    else
                        return false;
                }
                else
                {
                    _newRow = true;
                }
            }
            return _newRow;
        }

        /// <summary>
        /// A row passes only when its DALDEFEN data holds exactly as many body entries as the row Qty;
        /// Qty 3 needs three entries, and a row with no DALDEFEN data fails.
        /// </summary>
        private bool BarcodeValidationCheck(TransDynamicData rowData)
        {
            if (rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString()) is TransFeaturesData)
            {
                TransFeaturesData _feature = (TransFeaturesData)rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString());
                TransBodyFeaturesData _bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _feature);
                // A decimal Qty is compared with an entry count, so a fractional Qty such as 2.5
                // can never match.
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) == _bfd.dgBody._bodyDataSource.Count())
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        #endregion

        #region IMenuItem Members

        public int MenuItemClickEvent(object sender)
        {
            MenuItemClickeventProcess(sender);
            return 0;
        }

        /// <summary>
        /// Senders that are not a `CustomMenuItem` are ignored. The Header is matched exactly
        /// against "Delete" and "Insert", and any other header does nothing.
        /// </summary>
        private void MenuItemClickeventProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem _cmi = sender as CustomMenuItem;
                if (_cmi != null)
                {
                    if (_cmi.Header.Equals("Delete"))
                    {
                        _viewModel._dh.RowDeleteProcess(_cmi, _configData);
                    }
                    else if (_cmi.Header.Equals("Insert"))
                    {
                        RowInsertProcess();
                    }
                }
            }
        }

        private void RowInsertProcess()
        {
        }

        #endregion
    }
}
