/*
 * Runs a stock-transfer entry screen. The constructor builds the column configuration and a view
 * model, Design places the header and the B1 body grid, and screen loading waits for the Loaded
 * event. Product, quantity and rate fields typed into the header are recalculated as they change,
 * and the Add button moves them into a body row, merging into an existing row of the same product
 * unless LoginUserOptions.DoNotAppendQtyWhileScanning is set. Header events (address starting with
 * H) and body events (starting with B) rerun the gross, discount and tax steps, formulas, grid
 * summary and a rounded bill value. Saving validates, runs the transaction query plus stock ledger
 * inserts as one batch, treats an empty result as success, and clears the screen; _viewModel and
 * _configData hold the state the handlers share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;


using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// StockTransferToBranchJSON
    /// </summary>
    public class StockTransferToBranchJSON : UserControl, ILandevelTransaction, ITransactionControls, IMenuItem
    {
        #region ::::::::::::::::::::Variables Declaration SEction:::::::::::::::::::::

        /// <summary>
        /// Shared working state for the screen: the main grid and panel, the helper objects called
        /// throughout, the current _transId written into ledger rows, and the manual voucher
        /// fields.
        /// </summary>
        private TransDynamicViewModel _viewModel;

        /// <summary>
        /// Column definitions, header tabs and the live header record (_headerData). It is replaced
        /// in the constructor by the instance that ApplyScreenConfiguraion returns, so later code
        /// must read it through this field rather than keep an earlier copy.
        /// </summary>
        private TransFeaturesData _configData;

        #endregion

        #region :::::::::::::::::::::::::Constructors Section:::::::::::::::::::::::::

        /// <summary>
        /// The order matters. System-defined columns come first, then the view model is built from
        /// this control and FMData, then the screen configuration is applied to those columns.
        /// MainGridProcess runs next, and Design runs last because it reads the grid and panel the
        /// view model has prepared.
        /// </summary>
        public StockTransferToBranchJSON(LandevelMenuItemData fmData)
        {
            // FMData is assigned before the view model is built because the view model constructor
            // receives it.
            this.FMData = fmData;

            _configData = new EHASTTBDesign(this).GetSystemDefinedColumns();

            _viewModel = new TransDynamicViewModel(this, this.FMData);

            // The returned configuration replaces the system-defined one, and every later step
            // uses this returned instance.
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);

            // Runs before Design, which assigns _viewModel.mainGridPanel as this control's Content
            // and passes _viewModel.mainGrid to the header and body design steps.
            _viewModel.MainGridProcess();

            this.Design();

            // Screen loading with the configured data is deferred until WPF raises Loaded for this
            // control.
            this.Loaded += StockTransferToBranchJSON_Loaded;
        }

        /// <summary>
        /// Sets nothing: FMData, _viewModel and _configData stay null on an instance made this way.
        /// Any member that reads them throws a NullReferenceException here.
        /// </summary>
        public StockTransferToBranchJSON(bool forConfiguration)
        {

        }

        #endregion




        #region ::::::::::::::::::Windows and Controls Events Section:::::::::::::::::

        /// <summary>
        /// Passes the same _configData the constructor finished with, so loading sees the applied
        /// screen configuration.
        /// </summary>
        private void StockTransferToBranchJSON_Loaded(object sender, RoutedEventArgs e)
        {
            this._viewModel.ScreenLoadingProcess(_configData);
        }

        #endregion




        #region :::::::::::::::::::::Methods and Generic Methods Decleration Section::::::::::::::::::::::::::::


        #region ::::::::Control Data Declaration and Header Design Section::::::::

        /// <summary>
        /// The panel becomes Content first. The header design step returns the header record that
        /// replaces _configData._headerData, and the body design step returns the grid that
        /// replaces _viewModel.mainGrid. The header is designed before the body.
        /// </summary>
        private void Design()
        {
            this.Content = this._viewModel.mainGridPanel;

            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);

            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }

        #endregion

        #region ::::::::::::::::::::::::::Save and Cancel Section::::::::::::::::::

        /// <summary>
        /// Runs three checks in order and stops at the first failure: header values, body values,
        /// then barcodes. Only a barcode failure shows a message from this method; a header or body
        /// failure just returns false.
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
                        new CustomMessageBox(MessageType.Error, "Mismatch of Qty and Barcodes.").ShowDialog();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks the rows of the B1 body tab through
        /// LandevelBarcodeHelper.BarcodeValidationWhileSave and returns its result unchanged.
        /// </summary>
        private bool BarcodeValidation()
        {
            TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            LandevelBarcodeHelper bHelper = new LandevelBarcodeHelper();
            if (bHelper.BarcodeValidationWhileSave(bodyData))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds one batch: the common transaction query on the first line, then the stock ledger
        /// statements from BarcodeUpdationInDB. It sends the batch in a single ExecuteQueryFromDB
        /// call and returns that call's text, which SaveProcess reads as success when empty.
        /// </summary>
        private string SavingTransaction()
        {
            string tansResult = _viewModel.GetTransCommonQuery(_configData, FMData);

            StringBuilder output = new StringBuilder();
            output.AppendLine(tansResult);
            // The ledger statements are built after GetTransCommonQuery has run, and they use
            // _viewModel._transId as it stands at that point.
            output.AppendLine(BarcodeUpdationInDB());

            return new GetDataBaseResultHelper().ExecuteQueryFromDB(output.ToString());
        }

        /// <summary>
        /// Returns true only when validation passes and the batch result is null or empty. On
        /// success it shows the post-save message and, if configured, sends SMS. Any non-empty
        /// result shows a warning and returns false without clearing, so the entered values stay on
        /// screen.
        /// </summary>
        private bool SaveProcess()
        {
            if (Validation())
            {
                string exeResult = SavingTransaction();

                if (String.IsNullOrEmpty(exeResult))
                {
                    _viewModel.GetMsgAfterSave(_configData);

                    // SMS is sent only after a successful save, and only when the configuration's
                    // SendSMS flag is true.
                    if (_configData.SendSMS)
                        new SMSHelper().AdvSMSProcess(FMData, _configData);

                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.Warning, "Please check the entered values.").ShowDialog();
                }
            }

            return false;
        }

        /// <summary>
        /// Builds ledger text for every B1 row. A row whose IsSerialNoProduct is 1 gets one insert
        /// per stored barcode. Every other row gets a single FStockLedger record: RNo 1, PRNo set
        /// to the row's 1-based position, the Product Id as BarcodeId, and the row Qty as
        /// OutputQty. For example, a normal second row with Qty 5 yields PRNo 2, RNo 1, OutputQty
        /// 5.
        /// </summary>
        private string BarcodeUpdationInDB()
        {
            StringBuilder result = new StringBuilder();

            TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            // With no body rows nothing is appended, so the save batch holds only the transaction
            // query.
            if (bodyData.dgBody._bodyDataSource.Count() > 0)
            {
                for (int i = 0; i < bodyData.dgBody._bodyDataSource.Count(); i++)
                {
                    int refRno = 0;
                    // The 1-based row position becomes the ledger PRNo, linking each ledger line
                    // back to its body row.
                    refRno = i + 1;
                    if (bodyData.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1))
                    {
                        result.Append(UpdateSerialNoQtyInDataBase(bodyData.dgBody._bodyDataSource[i], refRno, _viewModel._transId));
                    }
                    else
                    {
                        long storageBin = _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id;
                        // For rows that are not serial-number rows, the selected Product's Id is
                        // what gets stored as the ledger BarcodeId.
                        long barcodeId = bodyData.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id;

                        FStockLedgerColumns sl = new FStockLedgerColumns(0)
                        {                            
                            TransId = _viewModel._transId,                            
                            RNo = 1,             
                            PRNo = refRno,
                            BarcodeId = barcodeId,                            
                            OutputQty = bodyData.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString())                            
                        };                        

                        // InsertFStockLedger returns statement text that is appended line by line;
                        // nothing is executed until SavingTransaction runs the whole batch.
                        result.AppendLine(new LandevelBarcodeHelper().InsertFStockLedger(sl));
                    }
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Emits one FStockLedger insert per barcode in the row's BarcodesList. RNo counts barcodes
        /// from 1, PRNo is the body row position, InputQty and TabId are 0, and OutputQty is 1. For
        /// example, row 2 holding barcodes A, B and C gives three statements with RNo 1, 2, 3, all
        /// PRNo 2. A missing or non-list BarcodesList gives no statements.
        /// </summary>
        private string UpdateSerialNoQtyInDataBase(TransDynamicData rowData, int refRno, long transId)
        {
            StringBuilder output = new StringBuilder();

            List<CommonMstData> barcodeList = new List<CommonMstData>();

            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null)
            {
                // The stored member is an object, so the type test keeps any other value from
                // being used as the barcode list.
                if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                {
                    barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                }
            }

            for (int k = 0; k < barcodeList.Count(); k++)
            {
                int rNo = 0;
                rNo = k + 1;

                decimal averageValue = 0;
                if(rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) > 0)
                    averageValue = rowData.GetDecimalResultOfMember(FColumnNames.AV.ToString()) / rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString());

                // Each statement goes on its own line through AppendLine, so the statements stay
                // separate when the batch is joined and executed.
                output.AppendLine("Insert into dbo." + FTables.FStockLedger.ToString() + " (" 
                    + FTableColumns.TransId.ToString() + "," 
                    + FTableColumns.RNo.ToString() + "," 
                    + FTableColumns.PRNo.ToString() + "," 
                    + FTableColumns.BarcodeId.ToString() + "," 
                    + FTableColumns.InputQty.ToString() + "," 
                    + FTableColumns.OutputQty.ToString() + ","
                    + FTableColumns.TabId.ToString()
                    + ") values(" 
                    + transId.ToString() + ","
                    + rNo.ToString() + ","
                    + refRno.ToString() + ","
                    + barcodeList[k].Id.ToString() + ","                    
                    + "0,"                                        
                    + "1,"
                    + "0" + ")");
            }

            return output.ToString();
        }

        /// <summary>
        /// Clears the header values first, then the body rows, using the current configuration.
        /// Save, print and reprint call this only after their own success checks.
        /// </summary>
        private void ClearProcess()
        {
            _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);
            _viewModel._dh.BodyClearProcess(_configData);
        }

        private void EditTransactionProcess()
        {
            // The window is constructed with FMData, and its cwin.OKClicked flag is read right
            // after construction; no field of this control is changed here.
            NewEditTransactionWindow ewin = new NewEditTransactionWindow(FMData);

            if (ewin.cwin.OKClicked)
            {

            }
        }

        /// <summary>
        /// Asks the delete window for a transaction, passing the header Date as a string. A
        /// positive returned id then goes to ConditionsCheckHelper.CheckPendingsExecuted.
        /// </summary>
        private void DeleteTransactionProcess()
        {
            string[] tables = { FTables.FStockLedger.ToString() };

            // The out argument is the shared _viewModel._transId, so whatever the delete process
            // yields replaces the id that ledger statements use on the next save.
            NewDeleteTransactionWindow dwin = _viewModel._th.DeleteTransactionProcess(_configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(), FMData, out _viewModel._transId);

            if (_viewModel._transId > 0)
            {
                ConditionsCheckHelper cControlHelper = new ConditionsCheckHelper();
                if (cControlHelper.CheckPendingsExecuted(_viewModel._transId))
                {

                }
            }
        }

        private bool PrintMechanism(int printVariation)
        {
            NewPrintHelper print = new NewPrintHelper(FMData.MenuItemId);

            return true;
        }

        /// <summary>
        /// TransReprintProcess chooses the transaction. Only a positive id leads to printing and
        /// then clearing the screen, and the method returns true in every case.
        /// </summary>
        private bool ReprintTransactionProcess()
        {

            long transId = 0;

            transId = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData);
            if (transId > 0)
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }

            return true;
        }

        /// <summary>
        /// Shows the manual voucher dialog. If save or print was clicked, the voucher series and
        /// number are copied into the view model and the manual flag is set. The save or print runs
        /// only when the number is above 0, so clicking save with number 0 saves nothing.
        /// </summary>
        public void ManualVoucherProcess()
        {
	        ManualVoucherJSON mvwin = new ManualVoucherJSON("Manual Voucher", this.FMData);
            mvwin.cwin.ShowDialog();
            if (mvwin._data.saveClicked || mvwin._data.printClicked)
            {
                _viewModel.manualVoucherSeries = mvwin._data.VoucherSeries;
                _viewModel.manualVoucherNo = mvwin._data.VoucherNo;
                _viewModel.manualVoucher = true;

                if (_viewModel.manualVoucherNo > 0)
                {
                    if (mvwin._data.saveClicked)
                    {
                        // SaveTransaction runs while manualVoucher and the voucher number are
                        // still set, so the save path can read them from the view model.
                        this.SaveTransaction();
                    }
                    else if (mvwin._data.printClicked)
                    {
                        this.PrintTransaction();
                    }
                }

                // The number and flag are reset whatever the save or print returned, so a later
                // normal save does not reuse them. manualVoucherSeries is not reset.
                _viewModel.manualVoucherNo = 0;
                _viewModel.manualVoucher = false;
            }

        }

        #endregion

        #endregion




        #region :::::::::::::::::::::::::ILandevelTransaction Members Section::::::::::::::::::::::::

        /// <summary>
        /// Menu item data set by the main constructor and passed to nearly every helper call.
        /// LockDays is read from it for date locking.
        /// </summary>
        public LandevelMenuItemData FMData { get; set; }

        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>
        /// Returns 1 whether or not the save succeeded. The screen is cleared only on success, so a
        /// failed entry stays visible for correction.
        /// </summary>
        public int SaveTransaction()
        {
            if (SaveProcess())
            {
                ClearProcess();
            }

            return 1;
        }
        public int UpdateTransaction() { return 0; }
        public void EditTransaction()
        {
            EditTransactionProcess();
        }
        /// <summary>
        /// Opens the print design for this menu item in landscape mode, using the current
        /// configuration.
        /// </summary>
        public void PrintDesignTransaction() 
        {
            _viewModel._th.PrintDesignProcess(FMData, LandevelPrintMode.LandScape, _configData);
        }
        /// <summary>
        /// Printing always goes through a full save first. The print and clear happen only when
        /// SaveProcess succeeds, yet the method returns true either way.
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
            // The reprint helper's result is ignored, and true is returned regardless.
            ReprintTransactionProcess();
            return true;
        }
        public bool ConfigureTransaction()
        {
            // Passes FMData, the literal 1 and the current configuration, and returns true
            // whatever the helper does.
            _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData,1, _configData);
            return true;
        }
        public bool ValidTransaction() { return true; }
        public void RefreshTransaction()
        {
            // Refresh is passed straight to the view model helper with the menu item data, with no
            // local state reset here.
            _viewModel._th.NewMenuCallingWhenRefreshTransaction(FMData);
        }
        public void ClearTransaction()
        {
            // This interface member forwards to the view model helper, while the screen's own
            // reset after a save goes through ClearProcess.
            _viewModel._th.NewMenuCallingWhenClearTransaction(FMData);
        }
        public int CancelTransaction()
        {
            return 0;
        }
        public int DeleteTransaction()
        {
            // The delete flow may change _viewModel._transId, but the returned value is 0 in every
            // case.
            DeleteTransactionProcess();
            return 0;
        }
        public int GenerateStatementOfTransaction() 
        {
            // Report data for the statement is gathered from the menu item data alone, and 0 is
            // returned.
            GenerateStatementHelper helper = new GenerateStatementHelper();
            helper.GetTransactionToReportData(FMData);            
            return 0; 
        }
        public void ViewTransaction()
        {
            TransViewProcess tViewHelper = new TransViewProcess();
            // Viewing a stored transaction uses the menu item and the current configuration and
            // does not touch the entry grid here.
            tViewHelper.ViewTransactionProcess(FMData, _configData);

        }
        public int ManualVoucherTransaction() 
        {
            // Runs the manual voucher flow and returns 1 whatever that flow did.
            ManualVoucherProcess();
            return 1; 
        }
        public int ImportTransaction() { return 0; }
        public int ImportSaveTransaction() { return 0; }
        public int ImportCalculateTransaction() { return 0; }

        /// <summary>
        /// lockDays comes from FMData.LockDays. The returned date is the header's Date member, read
        /// through the header record's DateTime accessor.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }



        #endregion

        #region ::::::::::::::::::::::::::::::Calculation Events Section::::::::::::::::::::::::::::

        private void PriceListHeaderAndBodyCalculation()
        {
            TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int i = 0; i < bodyData.dgBody._bodyDataSource.Count(); i++)
            {
                BodyCalculation(bodyData.dgBody._bodyDataSource[i]);
            }
            _viewModel._dh.UpdateSummaryData(bodyData);
        }
        /// <summary>
        /// Recomputes one row in a fixed order: rates from the header, gross, discount,
        /// after-discount, product tax lookup, then tax calculation. The header's Inclusive flag
        /// goes to the after-discount and tax steps.
        /// </summary>
        private void BodyCalculation(TransDynamicData rowData)
        {
            _viewModel._fsh.GetProductRates(rowData, _configData._headerData);
            _viewModel._fsh.GetGrossValue(rowData);
            _viewModel._fsh.GetDiscValue(rowData);
            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._fsh.GetSalesProductTaxes(rowData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
        }
        private void TaxCalculation()
        {
            TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int i = 0; i < bodyData.dgBody._bodyDataSource.Count(); i++)
            {
                _viewModel._fsh.GetAssasbleValue(bodyData.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember("Inclusive"));
                _viewModel._fsh.GetNetValue(bodyData.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetSalesProductTaxes(bodyData.dgBody._bodyDataSource[i], _configData._headerData);
                _viewModel._fsh.GetTaxesCalculation(bodyData.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember("Inclusive"));
            }

            _viewModel._fsh.GetAssasbleValue(_configData._headerData, _configData._headerData.GetBoolResultOfMember("Inclusive"));
            _viewModel._fsh.GetNetValue(_configData._headerData);
            _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember("Inclusive"));

            _viewModel._dh.UpdateSummaryData(bodyData);

            this.CalculateBillValue(bodyData);
        }
        /// <summary>
        /// Used when the Inclusive checkbox changes. It reruns the full chain on every B1 row and
        /// then on the header record, then refreshes the grid summary and the bill value, so every
        /// amount reflects the new Inclusive setting.
        /// </summary>
        private void HeaderAndBodyCalculation()
        {
            TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int i = 0; i < bodyData.dgBody._bodyDataSource.Count(); i++)
            {
                _viewModel._fsh.GetProductRates(bodyData.dgBody._bodyDataSource[i], _configData._headerData);
                _viewModel._fsh.GetGrossValue(bodyData.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetDiscValue(bodyData.dgBody._bodyDataSource[i]);
                _viewModel._fsh.GetAfterDiscCalculation(bodyData.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                _viewModel._fsh.GetSalesProductTaxes(bodyData.dgBody._bodyDataSource[i], _configData._headerData);
                _viewModel._fsh.GetTaxesCalculation(bodyData.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }
            
            // The header record is passed as both row and header because it carries its own
            // product, quantity and rate entry fields.
            _viewModel._fsh.GetProductRates(_configData._headerData, _configData._headerData);
            _viewModel._fsh.GetGrossValue(_configData._headerData);
            _viewModel._fsh.GetDiscValue(_configData._headerData);
            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));            
            _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));

            // The summary runs after all rows are recalculated, so the totals use the new row
            // values.
            _viewModel._dh.UpdateSummaryData(bodyData);

            this.CalculateBillValue(bodyData);
        }

        /// <summary>
        /// BillValue is the sum of the body rows' Net values, handed to CalculateRoundoff with the
        /// header record. For example, rows with Net 100.40 and 49.35 pass 149.75. Header entry
        /// fields are not part of the sum.
        /// </summary>
        private void CalculateBillValue(TransBodyFeaturesData bfd)
        {
            _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString())), _configData._headerData);
        }

        #endregion

        #region ::::::::::::::::::::::::::::::Functionalities and Controls Load Event Section::::::::::::::
       


        private void ComboBoxLoadProcess(object sender, TransColumnPropertiesData columnData)
        {
            
        }


        #endregion

        #region :::::::::::::::::::::::::::::::::DatePicker Control Events:::::::::::::::::::::::

        /// <summary>
        /// A header date is stored on the header record in yyyymmdd form. A change to the header
        /// Date also recalculates the body rows and header for that date, then the bill value. A
        /// body date is only stored on its own row. Returns 0.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);
                TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                switch (columnData.ColumnName)
                {
                    case "Date":
                        {
                            _viewModel._fsh.PurchaseDateSelectionCalculation(bodyData, _configData._headerData);
                            _viewModel._fsh.PurchaseHeaderProductCalculationForDate(_configData._headerData);
                            CalculateBillValue(bodyData);
                            break;
                        }
                }
            }
            else if (columnData.Address.StartsWith("B"))
            {
                // Finds the row bound to the sending control; when no row is found, nothing is
                // stored.
                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                if (rowData != null)
                {
                    _viewModel._dh.AddDateyyyymmddFromatToDictionary(rowData, columnData);

                }
            }

            return 0;
        }

        #endregion

        #region ::::::::::::::::::::::::::::::TextBox Events Section::::::::::::::::::::::::::::

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            
            return 0;
        }


        /// <summary>
        /// Every focus loss is handled the same way and returns 0.
        /// </summary>
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            LastKeyBoardFocusProcess(sender, columnData);
            return 0;
        }


        /// <summary>
        /// For a header column it reruns part of the calculation chain, chosen by the column that
        /// changed. It then reruns formulas on the header and every B1 row, then the bill value.
        /// For a body column it recalculates only the sender's row, then updates the summary and
        /// the bill value.
        /// </summary>
        private void LastKeyBoardFocusProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                switch (columnData.ColumnName)
                {
                    // Quantity or rate changes the gross, so the chain restarts at gross and runs
                    // through taxes.
                    case "Qty":
                    case "Rate":
                        {
                            _viewModel._fsh.GetGrossValue(_configData._headerData);
                            _viewModel._fsh.GetDiscValue(_configData._headerData);
                            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
                            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        }
                    // A discount rate leaves gross unchanged, so the chain restarts at the
                    // discount value; product taxes are not looked up again here.
                    case "DiscRate":
                        {
                            _viewModel._fsh.GetDiscValue(_configData._headerData);
                            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        }
                    // A discount amount entered directly skips the discount step and only reruns
                    // after-discount and taxes.
                    case "Disc":
                        {
                            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            break;
                        }
                }

                // Formulas run after the column-specific steps, so they read the amounts just
                // recalculated.
                _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));

                TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                for (int i = 0; i < bodyData.dgBody._bodyDataSource.Count(); i++)
                {
                    _viewModel._fsh.FormulaCalculation(bodyData.dgBody._bodyDataSource[i], bodyData.bodyColsList.ToArray());
                }
                this.CalculateBillValue(bodyData);
            }
            else if (columnData.Address.StartsWith("B"))
            {
                // The body tab comes from the column's own address here rather than the fixed B1
                // tab used elsewhere.
                TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(columnData.Address, _configData);

                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                if (rowData != null)
                {
                    switch (columnData.ColumnName)
                    {
                        // A new product first gets its base unit, then the full BodyCalculation
                        // chain, including fresh rates.
                        case "Product":
                            {
                                _viewModel._fsh.GetBaseUnitByProduct(rowData);
                                BodyCalculation(rowData);
                                break;
                            }
                        case "Qty":
                        case "Rate":
                            {
                                _viewModel._fsh.GetGrossValue(rowData);
                                _viewModel._fsh.GetDiscValue(rowData);
                                _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                                _viewModel._fsh.GetSalesProductTaxes(rowData, _configData._headerData);
                                _viewModel._fsh.GetTaxesCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                                break;
                            }
                    }

                    _viewModel._fsh.FormulaCalculation(rowData, bodyData.bodyColsList.ToArray());
                    _viewModel._helper.FunctionCalculation(bodyData.bodyColsList.ToArray(), columnData, rowData);
                }
                // The summary and bill value are refreshed even when the sender's row was not
                // found.
                _viewModel._dh.UpdateSummaryData(bodyData);

                this.CalculateBillValue(bodyData);
            }


        }


        #endregion

        #region :::::::::::::::::::::::::::::::::::::Buttons Events Section::::::::::::::::::::::::::::



        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            ButtonsClickProcess(sender, columnData);

            return 0;
        }


        /// <summary>
        /// Does nothing when columnData is null. A header Add button moves the header entry into
        /// the body, then header formulas are rerun for any header button. A body DALDEFEN button
        /// opens barcode selection for its row.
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
                            {
                                // The header record is the source row, because the product being
                                // added is entered in header fields.
                                AddButtonClickProcess(_configData._headerData, new List<TransDynamicData>());
                                break;
                            }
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
                                {
                                    DALDEFENButtonClickProcess(rowData, null);
                                    break;
                                }
                        }
                    }
                }

                // This runs after the column-specific handling, for any address, whenever the
                // button has a positive Id.
                if (columnData.Button.Id > 0)
                {
                    ButtonDesignProcess buttonHelper = new ButtonDesignProcess();
                    buttonHelper.GetButtonDesignByButtonId(columnData);
                }
            }
        }


        #region Add Button Events

        /// <summary>
        /// Requires a selected product with Id above 0. Serial-number products go to barcode
        /// selection, composite items are refused with an error, and every other type is added as a
        /// normal product.
        /// </summary>
        private void AddButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource)
        {
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                {
                    case (int)BarcodeTypeId.SerialNumber:
                        {
                            AddSerialNoProductsProcess(rowData);
                            break;
                        }
                    case (int)BarcodeTypeId.CompositeItem:
                        {
                            new CustomMessageBox(MessageType.Error, "Composite Products can't be added.").ShowDialog();
                            break;
                        }
                    default:
                        {
                            NormalProductsAdding(rowData);
                            break;
                        }
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Product Should not be empty.").ShowDialog();
            }
        }

        /// <summary>
        /// Gets the barcode list stored on the first body row with the same product, or an empty
        /// list, and passes it to the DALDEFENSalesDesign dialog with the header storage bin. Only
        /// when the dialog reports OK are the chosen barcodes added to the body and the header
        /// product fields cleared.
        /// </summary>
        private void AddSerialNoProductsProcess(TransDynamicData rowData)
        {
            var bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            // ToList never returns null, so pList is empty when no row has this product.
            List<TransDynamicData> pList = bfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();

            List<CommonMstData> barcodeList = new List<CommonMstData>();

            if (pList != null && pList.Count() > 0)
            {
                if (pList[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null)
                {
                    if (pList[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                    {
                        barcodeList = pList[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                    }
                }
            }
            DALDEFENSalesDesign ewin = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, barcodeList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), true);

            if (ewin.cwin.OKClicked)
            {
                AddAllProductsToBody(rowData, ewin.barcodesList);
                ClearProductsFieldsInHeader();
            }
        }
        /// <summary>
        /// Unless DoNotAppendQtyWhileScanning is set, it merges into the first row with the same
        /// product. For example, a row with Qty 2 and barcodes A,B plus an entry with Qty 1 and
        /// barcode C becomes Qty 3 with Barcodes "A,B,C". With no matching row, or with the option
        /// set, a new row is added instead.
        /// </summary>
        private void AddAllProductsToBody(TransDynamicData rowData, List<CommonMstData> barcodeList)
        {
            var bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                List<TransDynamicData> pList = bfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();

                if (pList != null && pList.Count() > 0)
                {
                    // The entered quantity is added to the existing quantity, not substituted for
                    // it.
                    pList[0].AssignKeyValue(FColumnNames.Qty.ToString(), pList[0].GetDecimalResultOfMember(FColumnNames.Qty.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));

                    // Barcodes are merged only for serial-number and composite rows; other rows
                    // keep their existing barcode data.
                    if (pList[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.SerialNumber)) || pList[0].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.CompositeItem)))
                    {
                        if (pList[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null)
                        {
                            if (pList[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                            {
                                List<CommonMstData> tempbarcodeList = pList[0].GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;

                                // The new barcodes are appended to the list object already stored
                                // on the row, and the Barcodes text is rebuilt from the combined
                                // list.
                                tempbarcodeList.AddRange(barcodeList);

                                pList[0].AssignKeyValue(FColumnNames.BarcodesList.ToString(), tempbarcodeList);

                                pList[0].AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(tempbarcodeList));
                            }
                        }
                    }

                    // Rates are not fetched again for the merged row; the chain restarts at gross
                    // because the quantity changed.
                    _viewModel._fsh.GetGrossValue(pList[0]);
                    _viewModel._fsh.GetDiscValue(pList[0]);
                    _viewModel._fsh.GetAfterDiscCalculation(pList[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                    _viewModel._fsh.GetSalesProductTaxes(pList[0], _configData._headerData);
                    _viewModel._fsh.GetTaxesCalculation(pList[0], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));

                    new TransactionFunctionalityHelper().FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), pList[0]);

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
        /// Builds a new row from the grid's _bodyDict template and copies the entered values into
        /// it. RefRNo is the current row count plus one, so with 4 rows the new row gets 5. The row
        /// is added to the data source only after its barcodes and function columns are set, then
        /// the summary and bill value are refreshed.
        /// </summary>
        private void AddProductsToBody(TransBodyFeaturesData bfd, TransDynamicData rowData, List<CommonMstData> barcodesList)
        {
            TransDynamicData bodyData = new TransDynamicData((Dictionary<string, object>)bfd.dgBody._bodyDict);

            bodyData = AddProducts(rowData, bfd.dgBody._bodyDataSource.Count() + 1, bodyData);

            bodyData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(barcodesList));

            bodyData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), barcodesList);

            new TransactionFunctionalityHelper().FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), bodyData);            

            bfd.dgBody._bodyDataSource.Add(bodyData);            

            _viewModel._dh.UpdateSummaryData(bfd);
            CalculateBillValue(bfd);
        }

        /// <summary>
        /// A normal product has one barcode, fetched by product Id and wrapped in a one-item list.
        /// The list is stored on the source record, passed through the same merge-or-add path as
        /// serial products, and the header product fields are then cleared.
        /// </summary>
        private void NormalProductsAdding(TransDynamicData rowData)
        {
            CommonMstData barcodeData = new LandevelBarcodeHelper().GetBarcodeOFNormalProduct(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id);
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            barcodeList.Add(barcodeData);

            rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), barcodeList);

            AddAllProductsToBody(rowData, barcodeList);
            ClearProductsFieldsInHeader();
        }

        /// <summary>
        /// Joins the barcode Names with commas and no trailing comma. For example, A, B and C give
        /// "A,B,C", and a single barcode gives its name alone.
        /// </summary>
        private string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string barcodes = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    barcodes += barcodeList[i].Name;
                }
                else
                {
                    barcodes += barcodeList[i].Name + ",";
                }
            }
            return barcodes;
        }

        /// <summary>
        /// Copies product, barcode type, RefRNo, quantity, NLC, rate, MRP and the three GST rates
        /// from the source record. It then runs gross, discount, product tax lookup, after-discount
        /// and tax calculation; here the tax lookup comes before the after-discount step.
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
            _viewModel._fsh.GetSalesProductTaxes(bodyData, _configData._headerData);
            _viewModel._fsh.GetAfterDiscCalculation(bodyData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            _viewModel._fsh.GetTaxesCalculation(bodyData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));

            return bodyData;
        }

        /// <summary>
        /// Only the H3 header tab is cleared. After its values are cleared, focus moves to its
        /// Product combo box, if one exists, so the next product can be entered straight away.
        /// </summary>
        private void ClearProductsFieldsInHeader()
        {
            foreach (var item in _configData.TransHeaderColsList)
            {
                if (item.address.Equals(FTabs.H3.ToString()))
                {
                    _viewModel._valHel.HeaderValueClearingProcess(item.headerColsList, _configData._headerData);
                    TransColumnPropertiesData[] colsdProductCD = item.headerColsList.Where(x => x.ColumnName.Equals(FColumnNames.Product.ToString())).ToArray();
                    if (colsdProductCD != null && colsdProductCD.Count() > 0)
                    {
                        if (colsdProductCD[0].Element != null)
                        {
                            if (colsdProductCD[0].Element is ComboBox)
                            {
                                ((ComboBox)colsdProductCD[0].Element).Focus();
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region DALDEFEN Buttons Events

        /// <summary>
        /// Needs a product with Id above 0 and a Qty of at least 1; for example, Qty 0.5 shows an
        /// error. Serial-number rows open barcode selection, composite rows are refused, and other
        /// types do nothing.
        /// </summary>
        private void DALDEFENButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource)
        {
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                {
                    switch (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()))
                    {
                        case (int)BarcodeTypeId.SerialNumber:
                            {
                                DALDEFENBtnProductProcess(rowData);                                
                                break;
                            }
                        case (int)BarcodeTypeId.CompositeItem:
                            {
                                new CustomMessageBox(MessageType.Error, "Splt barcode products not allowed.").ShowDialog();
                                break;
                            }                        
                    }
                }
                else
                    new CustomMessageBox(MessageType.Error, "Qty should not be less than One.").ShowDialog();
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Product Should not be empty.").ShowDialog();
            }
        }


        /// <summary>
        /// Opens the dialog with the row's current barcode list, or an empty one. On OK the row's
        /// Barcodes text and BarcodesList are replaced with the dialog's list, not appended to it.
        /// </summary>
        private void DALDEFENBtnProductProcess(TransDynamicData rowData)
        {
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null)
            {
                if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                {
                    barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                }
            }
            DALDEFENSalesDesign ewin = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, barcodeList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), true);

            if (ewin.cwin.OKClicked)
            {
                rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(ewin.barcodesList));
                rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), ewin.barcodesList);
            }
        }


        #endregion

        #endregion

        #region :::::::::::::::::::::::::::::::::::::::::::CheckBox Events Section::::::::::::::::::::::::::




        /// <summary>
        /// Only the Inclusive checkbox triggers work, a full header and body recalculation; other
        /// checkboxes and a null columnData are ignored. Returns 0.
        /// </summary>
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                switch (columnData.ColumnName)
                {
                    case "Inclusive":
                        {
                            HeaderAndBodyCalculation();
                            break;
                        }
                }
            }

            return 0;
        }




        #endregion

        #region :::::::::::::::::::::::::::::::::::::::ComboBoxes Events Section:::::::::::::::::::::::::::

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            ComboBoxLoadProcess(sender, columnData);
            return 0;
        }
        /// <summary>
        /// For header combo boxes: Branch or Location reloads the linked selections, PriceList and
        /// TaxClass recalculate the body and the header, and Product reruns the whole chain on the
        /// header record. Function columns are then recalculated for every header combo. B1 body
        /// combos and a null columnData change nothing.
        /// </summary>
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    var bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                    switch (columnData.ColumnName)
                    {
                        case "Branch":
                        case "Location":
                            {
                                _viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, _configData);
                                break;
                            }
                        case "PriceList":
                            {
                                _viewModel._fsh.PriceListCalculation(bodyData, _configData._headerData);
                                _viewModel._fsh.PriceListCalculationForHeader(_configData._headerData);
                                break;
                            }
                        case "TaxClass":
                            {
                                _viewModel._fsh.SalesTaxClassCalculation(bodyData, _configData._headerData);
                                _viewModel._fsh.SalesTaxClassCalculationForHeader(_configData._headerData);
                                break;
                            }
                        case "Product":
                            {
                                _viewModel._fsh.GetBaseUnitByProduct(_configData._headerData);
                                _viewModel._fsh.GetProductRates(_configData._headerData, _configData._headerData);
                                _viewModel._fsh.GetGrossValue(_configData._headerData);
                                _viewModel._fsh.GetDiscValue(_configData._headerData);
                                _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                                _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
                                _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));

                                break;
                            }
                    }

                    _viewModel._helper.FunctionCalculation(_viewModel._dh.GetHeaderColumnsList(_configData), columnData, _configData._headerData);

                }
                else if (columnData.Address.Equals(FTabs.B1.ToString()))
                {
                    
                }
            }

            return 0;
        }

        #endregion




        #region ::::::::::::::::::::::::::::::::Data Grid Events::::::::::::::::::::

        /// <summary>
        /// Delegates to DataGridRowEditEndingProcess and returns 0.
        /// </summary>
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            DataGridRowEditEndingProcess(dg, e, bfd);
            return 0;
        }

        /// <summary>
        /// The grid's own row-edit ending runs only when AddNewRow approves the rows. The view
        /// model's additional functionality is recalculated in both cases.
        /// </summary>
        private void DataGridRowEditEndingProcess(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            if (AddNewRow(bfd))
            {
                _viewModel._dh.RowEditEndingProcess(dg, e, bfd);
            }
            _viewModel.CalculateAdditionalFunctionality(_configData);
        }

        /// <summary>
        /// Rows with IsSerialNoProduct 1 or 4 must pass BarcodeValidationCheck, and the first
        /// failing row returns false at once. Other rows count as valid. An empty grid returns
        /// false, so RowEditEndingProcess is skipped; for example, a normal row followed by a
        /// failing serial row also gives false.
        /// </summary>
        private bool AddNewRow(TransBodyFeaturesData bfd)
        {
            bool result = false;

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1) || bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4))
                {
                    if (BarcodeValidationCheck(bfd.dgBody._bodyDataSource[i]))
                    {
                        result = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// A row passes only when its DALDEFEN value holds feature data whose B1 body has exactly as
        /// many rows as the row's Qty. For example, Qty 3 needs 3 rows, and a missing or
        /// wrong-typed DALDEFEN fails the check.
        /// </summary>
        private bool BarcodeValidationCheck(TransDynamicData rowData)
        {
            if (rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString()) != null)
            {
                if (rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString()) is GarlaRex.Helpers.TransFeaturesData)
                {
                    GarlaRex.Helpers.TransFeaturesData daldefen = (GarlaRex.Helpers.TransFeaturesData)rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString());

                    // The B1 tab is taken from the row's own stored feature data, not from the
                    // screen's _configData.
                    TransBodyFeaturesData bodyData = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), daldefen);
                    // The decimal Qty is compared with the integer row count, so a fractional Qty
                    // such as 2.5 never matches.
                    if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) == bodyData.dgBody._bodyDataSource.Count())
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Delegates to MenuItemClickeventProcess and returns 0.
        /// </summary>
        public int MenuItemClickEvent(Object sender)
        {
            MenuItemClickeventProcess(sender);
            return 0;
        }


        /// <summary>
        /// Only a CustomMenuItem sender is handled. The header "Delete" deletes a row through the
        /// view model with the current configuration, and "Insert" calls RowInsertProcess; any
        /// other header is ignored.
        /// </summary>
        private void MenuItemClickeventProcess(Object sender)
        {
            if (sender != null)
            {
                CustomMenuItem mItem = sender as CustomMenuItem;
                if (mItem != null)
                {
                    if (mItem.Header.Equals("Delete"))
                    {
                        _viewModel._dh.RowDeleteProcess(mItem, _configData);
                    }
                    else if (mItem.Header.Equals("Insert"))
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
