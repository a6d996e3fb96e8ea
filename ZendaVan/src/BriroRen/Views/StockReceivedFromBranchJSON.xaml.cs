/*
 * Runs a data-entry screen for stock received from a branch inside a transaction framework that
 * calls its public interface members. The constructor builds the column configuration, applies
 * screen settings and lays out header and body, and the Loaded event finishes loading. Saving goes
 * from SaveTransaction or PrintTransaction through SaveProcess and ValidTransaction (header, body,
 * barcode counts) into SavingTransaction, which joins several prepared query batches, including
 * stock ledger inserts per barcode, and runs them in one database call. Control events recompute
 * row values with the view model's `_fsh` chain (gross, discount, after-discount, taxes) and then
 * refresh the rounded bill value. All members share `_viewModel`, `_configData` and the body rows
 * of tab B1.
 */
namespace ZendaVan.BriroRen.Views
{
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using TalleTor.Rules;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ZendaVan.BriroRen.Helpers;
    using ZendaVan.BriroRen.TransHelper;
    using ZendaVan.BriroRen.Tool;
    using Newtonsoft.Json;
    using ZendaVan.BriroRen.Import;
    using System.Xml.Linq;
    public class StockReceivedFromBranchJSON : UserControl, ILandevelTransaction, ITransactionControls, IMenuItem
    {
        /// <summary>
        /// Holds the helpers (`_dh`, `_th`, `_fsh`, `_valHel`, `_helper`, `_ifd`), the main grid
        /// and `_transId`, which the save queries and the delete window read or write.
        /// </summary>
        TransDynamicViewModel _viewModel;
        /// <summary>
        /// Column and tab configuration plus the entered header values in `_headerData`; the
        /// constructor replaces the first instance with the one returned by
        /// ApplyScreenConfiguraion.
        /// </summary>
        TransFeaturesData _configData;

        /// <summary>
        /// The order is needed: the system-defined columns must exist before the screen
        /// configuration is applied to them, and MainGridProcess builds the grid that Design then
        /// fills. Loading waits for the Loaded event so it runs on the final configuration.
        /// </summary>
        public StockReceivedFromBranchJSON(LandevelMenuItemData fmData)
        {
            FMData = fmData;
            _configData = new EHASRFBDesign(this).GetSystemDefinedColumns();
            _viewModel = new TransDynamicViewModel(this, FMData);
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);
            _viewModel.MainGridProcess();
            Design();
            this.Loaded += StockReceivedFromBranchJSON_Loaded;
        }

        /// <summary>
        /// An instance built this way has neither a view model nor configuration, so only members
        /// that touch neither of them can be used on it.
        /// </summary>
        public StockReceivedFromBranchJSON(bool forConfiguration)
        {
        }

        /// <summary>
        /// Runs once the control is loaded, passing the configuration that the constructor and
        /// Design have already completed.
        /// </summary>
        void StockReceivedFromBranchJSON_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel.ScreenLoadingProcess(_configData);
        }

        /// <summary>
        /// The panel becomes the content first; the header design returns the header data and the
        /// body design returns the grid, and both results are written back so later handlers read
        /// the designed versions.
        /// </summary>
        void Design()
        {
            this.Content = _viewModel.mainGridPanel;
            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);
            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }

        public LandevelMenuItemData FMData
        {
            get;
            set;
        }

        public int TransID
        {
            get;
            set;
        }

        public string TransName
        {
            get;
            set;
        }

        /// <summary>
        /// Reports 1 whether or not the save went through. The form is cleared only after a
        /// successful save, so entries that fail validation stay on screen to be corrected.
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
        /// Returns 0 without doing anything.
        /// </summary>
        public int UpdateTransaction()
        {
            return 0;
        }

        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        /// <summary>
        /// Opens the print design in preview mode for this menu item with the current
        /// configuration.
        /// </summary>
        public void PrintDesignTransaction()
        {
            _viewModel._th.PrintDesignProcess(FMData, LandevelPrintMode.PrintPreview, _configData);
        }

        /// <summary>
        /// Printing happens only after a successful save, and the form is cleared after printing;
        /// the method returns true in every case.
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

        /// <summary>
        /// A positive code from the reprint process triggers a print with the current configuration
        /// and then clears the form; any other code leaves the screen as it is. Returns true in
        /// every case.
        /// </summary>
        public bool ReprintTransaction()
        {
            long errorCode = 0;
            errorCode = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData);
            if (errorCode > 0)
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);
                ClearProcess();
            }
            return true;
        }

        public bool ConfigureTransaction()
        {
            // The value 1 is passed unchanged to the group-filtering configuration helper.
            _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, _configData);
            return true;
        }

        /// <summary>
        /// The checks run in order and stop at the first failure: header, then body, then barcodes.
        /// Only a barcode failure shows a message from this method; header or body failures just
        /// return false.
        /// </summary>
        public bool ValidTransaction()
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
        /// Delegates to LandevelBarcodeHelper on the body of tab B1 and returns its verdict
        /// unchanged.
        /// </summary>
        private bool BarcodeValidation()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            LandevelBarcodeHelper fbaHelper = new LandevelBarcodeHelper();
            if (fbaHelper.BarcodeValidationWhileSave(bfd))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void RefreshTransaction()
        {
            _viewModel._th.NewMenuCallingWhenRefreshTransaction(FMData);
        }

        public void ClearTransaction()
        {
            _viewModel._th.NewMenuCallingWhenClearTransaction(FMData);
        }

        /// <summary>
        /// Returns 0 without doing anything.
        /// </summary>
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
        /// The header date is passed as text, and the id of the chosen transaction comes back
        /// through the out argument straight into `_viewModel._transId`.
        /// </summary>
        private void DeleteTransactionProcess()
        {
            string[] deleteTables = { FTables.FStockLedger.ToString() };
            NewDeleteTransactionWindow dtWindow = _viewModel._th.DeleteTransactionProcess(_configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(), FMData, out _viewModel._transId);
            if (_viewModel._transId > 0)
            {

            }
        }

        /// <summary>
        /// Hands the menu item to the statement helper for report data and always returns 0.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            GenerateStatementHelper gsHelper = new GenerateStatementHelper();
            gsHelper.GetTransactionToReportData(FMData);
            

            return 0;
        }

        /// <summary>
        /// The error code returned by the view process is not acted on here.
        /// </summary>
        public void ViewTransaction()
        {
            long errCode = 0;
            errCode = new TransViewProcess().ViewTransactionProcess(FMData, _configData);
        }

        public int ManualVoucherTransaction()
        {
            ManualVoucherProcess();
            return 1;
        }

        /// <summary>
        /// Returns the header Date and hands back the menu item's lock days through the out
        /// parameter.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;
            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }

        public int ImportTransaction()
        {
            return 0;
        }

        public int ImportSaveTransaction()
        {
            ImportSaveProcess();
            return 0;
        }

        public int ImportCalculateTransaction()
        {
            ImportCalculationProcess();
            return 0;
        }

        /// <summary>
        /// The save counts as successful only when SavingTransaction returns an empty string; any
        /// other text is treated as failure and replaced by a generic warning. An SMS is sent only
        /// after a successful save and only when SendSMS is set.
        /// </summary>
        private bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string saveMsg = SavingTransaction();
                if (String.IsNullOrEmpty(saveMsg))
                {
                    _viewModel.GetMsgAfterSave(_configData);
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
        /// The six batches are appended in a fixed order, one per line, and run as one text through
        /// ExecuteQueryFromDB. Its returned string is passed back unchanged, and callers treat an
        /// empty result as success.
        /// </summary>
        private string SavingTransaction()
        {
            string resSaveTrans = _viewModel.GetingTransKeyValues(_configData, FMData);
            // The later builders all take `_viewModel._transId`, which is read only after
            // GetingTransKeyValues has run.
            string hUserColsQuery = _viewModel._th.UserRequiredColumnsHeaderQueryPreparation(_configData, _viewModel._transId);
            string resBody = _viewModel._th.GetBodyQueryPreparation(_viewModel._transId, _configData);
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            // Adds the stock ledger inserts built from the body rows and their barcodes.
            string fStLedQry = GetBarcodeMstAndCurrentStockQueryPreparation(bfd, _configData._headerData, _viewModel._transId);
            string ps = _viewModel._th.GetPendingSetoffQuery(_viewModel._transId, _configData, FMData.MenuItemId);
            string btnQry = _viewModel._th.ButtonsQueryPreparation(_configData, _viewModel._transId);
            StringBuilder queryBuilder = new StringBuilder();
            queryBuilder.AppendLine(resSaveTrans);
            queryBuilder.AppendLine(hUserColsQuery);
            queryBuilder.AppendLine(resBody);
            queryBuilder.AppendLine(fStLedQry);
            queryBuilder.AppendLine(btnQry);
            queryBuilder.AppendLine(ps);
            
            return new GetDataBaseResultHelper().ExecuteQueryFromDB(queryBuilder.ToString());
        }

        /// <summary>
        /// Builds FStockLedger inserts for each inventory row of the body. Rows of serial types 1
        /// or 4 get one insert per known barcode with quantity 1. Other inventory rows get a single
        /// insert carrying the row's Qty. Non-inventory rows add nothing, and an empty result adds
        /// only a blank line to the save batch.
        /// </summary>
        public string GetBarcodeMstAndCurrentStockQueryPreparation(TransBodyFeaturesData bfd, TransDynamicData headerData, long transId)
        {
            StringBuilder queryBuilder = new StringBuilder();
            int maxBarcodeMstId = new LandevelBarcodeHelper().GetMaxBarcodeMstId();
            int cunt = 0;
            // When the grid keeps a blank entry row, the last row is left out; for example five
            // rows with a default row give four processed rows.
            if (bfd.DontRequiredDefaultRow == 1)
                cunt = bfd.dgBody._bodyDataSource.Count();
            else
                cunt = bfd.dgBody._bodyDataSource.Count() - 1;
            for (int i = 0; i < cunt; i++)
            {
                // Body rows are stored 1-based in PRNo, so the first grid row is written as 1.
                int currentRow = i + 1;
                if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsNonInventory.ToString()).Equals(0))
                {
                    // Serial types 1 and 4 carry their barcodes as comma-separated text in
                    // Barcodes.
                    if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1) || bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4))
                    {
                        string barcodeNames = bfd.dgBody._bodyDataSource[i].GetStringResultOfMember(FColumnNames.Barcodes.ToString());
                        if (!String.IsNullOrEmpty(barcodeNames))
                        {
                            // Split does not trim, so in "A, B" the second name is looked up as "
                            // B", and a trailing comma yields an empty name.
                            string[] barArr = barcodeNames.Split(',');
                            string barcodequery = string.Empty;
                            string fStockLedgerQuery = string.Empty;
                            string bin = string.Empty;
                            string mfgdate = headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString("yyyy-MM-dd");
                            long pId = bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FTransactionDefaultKeys.Product.ToString()).Id;
                            long sBId = headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id;
                            for (int barCount = 0; barCount < barArr.Count(); barCount++)
                            {
                                // RNo follows the barcode's position in the list, so gaps remain
                                // when a name is not found; for "A,B,C" with B unknown, the
                                // inserts get RNo 1 and 3.
                                int inputBidx = barCount + 1;
                                LandevelBarcodeHelper fbHelper = new LandevelBarcodeHelper();
                                int barcodeMstId = fbHelper.BarcodeExists(barArr[barCount]);
                                // Only barcodes that already exist in the barcode master are
                                // written, each as one unit.
                                if (barcodeMstId > 0)
                                {
                                    FStockLedgerColumns fsLedgerCol = new FStockLedgerColumns(0)
                                    {
                                        TransId = transId,
                                        RNo = inputBidx,
                                        PRNo = currentRow,
                                        BarcodeId = barcodeMstId,
                                        InputQty = 1,
                                    };
                                    fStockLedgerQuery += fbHelper.InsertFStockLedger(fsLedgerCol);
                                }
                            }
                            if (!string.IsNullOrEmpty(barcodequery))
                            {
                                queryBuilder.AppendLine(barcodequery);
                            }
                            if (!string.IsNullOrEmpty(fStockLedgerQuery))
                            {
                                queryBuilder.AppendLine(fStockLedgerQuery);
                            }
                        }
                    }
                    else
                    {
                        // For rows without serial barcodes the product Id is stored as the
                        // BarcodeId and the whole Qty goes into one ledger line with RNo 1.
                        long bin = headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id;
                        long barcodeMstId = bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FTransactionDefaultKeys.Product.ToString()).Id;
                        FStockLedgerColumns fsLedgerCol = new FStockLedgerColumns(0)
                        {
                            TransId = transId,
                            RNo = 1,
                            PRNo = currentRow,
                            BarcodeId = barcodeMstId,
                            InputQty = bfd.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FTransactionDefaultKeys.Qty.ToString()),
                        };
                        queryBuilder.AppendLine(new LandevelBarcodeHelper().InsertFStockLedger(fsLedgerCol));
                    }
                }
            }
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Clears header values first and then the body rows.
        /// </summary>
        private void ClearProcess()
        {
            _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);
            _viewModel._dh.BodyClearProcess(_configData);
        }

        private void EditTransactionProcess()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(FMData);
            if (editWindow.cwin.OKClicked)
            {

            }
        }

        /// <summary>
        /// The manual series and number are placed on the view model so that the save or print
        /// triggered here picks them up. They are reset to 0 and false afterwards, whatever
        /// happened, so later ordinary saves use the normal numbering.
        /// </summary>
        public void ManualVoucherProcess()
        {
            ManualVoucherJSON mvObj = new ManualVoucherJSON("Manual Voucher", FMData);
            mvObj.cwin.ShowDialog();
            if (mvObj._data.saveClicked || mvObj._data.printClicked)
            {
                _viewModel.manualVoucherSeries = mvObj._data.VoucherSeries;
                _viewModel.manualVoucherNo = mvObj._data.VoucherNo;
                _viewModel.manualVoucher = true;
                // A number of zero or less means nothing is saved or printed, although the dialog
                // was accepted.
                if (_viewModel.manualVoucherNo > 0)
                {
                    if (mvObj._data.saveClicked)
                    {
                        SaveTransaction();
                    }
                    else if (mvObj._data.printClicked)
                    {
                        PrintTransaction();
                    }
                }
                _viewModel.manualVoucherNo = 0;
                _viewModel.manualVoucher = false;
            }
        }

        #region PrintMechanism
        bool PrintMechanism(int printVariation)
        {
            NewPrintHelper _printHelper = new NewPrintHelper(FMData.MenuItemId);
            return true;
        }

        /// <summary>
        /// Shows the reprint dialog with the voucher series box focused and passes its values on
        /// only when OK is clicked; it returns true either way.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow reWindow = new ReprintWindow(FMData.MenuItemId);
            reWindow.txtVoucherSeries.Focus();
            reWindow.cwin.ShowDialog();
            if (reWindow.cwin.OKClicked)
            {
                ReprintMechanism(reWindow.VoucherSeries, reWindow.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// A positive number together with a non-empty series reprints that voucher and refreshes
        /// the screen; otherwise the general reprint path runs instead.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !String.IsNullOrEmpty(reprintVoucherSeries))
            {
                DoReprintMechanism(reprintVoucherSeries, reprintVoucherNo);
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// Sends the menu item id, series and number as attributes of a Voucher/VoucherData XML
        /// element to the FGetReprintData procedure. A non-empty result goes on to PrintMechanism
        /// with variation 2. An empty result falls back to ReprintTransaction and returns false,
        /// and any exception also ends in false after building a warning with its message.
        /// </summary>
        public bool DoReprintMechanism(string vs, int vno)
        {
            try
            {
                XElement iXEle = new XElement("Voucher",
                    new XElement("VoucherData",
                        new XAttribute("MenuItemId", FMData.MenuItemId),
                        new XAttribute("VS", vs),
                        new XAttribute("VN", vno)
                        )
                        );
                string result = string.Empty;
                result = new DataConnHelper().GetResultFromDataBase(SPName.FGetReprintData.ToString(), iXEle, TransType.Transactions.ToString());
                if (!String.IsNullOrEmpty(result))
                {
                    return this.PrintMechanism(2);
                }
                else
                {
                    CustomMessageBox cmbox = new CustomMessageBox(MessageType.Error, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox cmBox = new CustomMessageBox(MessageType.Warning, ex.Message);
            }
            return false;
        }

        #endregion
        /// <summary>
        /// Splits the imported body into vouchers and saves each one separately. Each distinct
        /// combination of the voucher criteria columns becomes one voucher holding the rows that
        /// match all of its values. For example, with criterion VoucherNo and rows 1, 1, 2, two
        /// saves run, with two rows and one row.
        /// </summary>
        private void ImportSaveProcess()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData))
            {
                // With no imported rows, nothing is saved and no message is shown.
                if (bfd.dgBody._bodyDataSource.Count() > 0)
                {
                    // Column names that decide which rows belong to the same voucher.
                    string[] voucherCriteria = _viewModel._ifd.voucharCriteriaList.Select(x => x.ColumnName).ToArray();
                    DataTable uniquedt = _viewModel.GetUniqueDt(bfd.dgBody.dt, voucherCriteria);
                    List<TransDynamicData> transBodyRes = bfd.dgBody._bodyDataSource.ToList();
                    string resSave = string.Empty;
                    for (int rcnt = 0; rcnt < uniquedt.Rows.Count; rcnt++)
                    {
                        // Stays null until the first criterion is applied, so with no criteria
                        // columns the matching for this unique row is skipped and nothing is saved
                        // for it.
                        TransDynamicData[] expArr = null;
                        for (int vcnt = 0; vcnt < voucherCriteria.Count(); vcnt++)
                        {
                            string value = uniquedt.Rows[rcnt][voucherCriteria[vcnt]].ToString();
                            // Each criteria column narrows the rows matched so far. Every pass
                            // compares after ToString.
                            if (expArr != null)
                                expArr = expArr.Where(x => x.GetResultByType(voucherCriteria[vcnt]).ToString().Equals(value)).ToArray();
                            else
                                expArr = transBodyRes.Where(x => x.GetResultByType(voucherCriteria[vcnt]).ToString().Equals(value)).ToArray();
                        }
                        if (expArr != null)
                        {
                            // The body source is replaced with just this voucher's rows before the
                            // save runs.
                            bfd.dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<TransDynamicData>(expArr);
                            // Columns flagged IsBody in the import header list are moved from the
                            // body column list into the first header group. After the first
                            // voucher they are no longer in the body list, so the move happens
                            // once, but the header value is still copied for every voucher.
                            ImportPropertiesData[] headerInBodyList = _viewModel._ifd.headerList.Where(x => x.IsBody == true).ToArray();
                            if (headerInBodyList.Count() > 0)
                            {
                                for (int i = 0; i < headerInBodyList.Count(); i++)
                                {
                                    TransColumnPropertiesData[] headerInBody = bfd.bodyColsList.Where(x => x.ColumnName.Equals(headerInBodyList[i].ColumnName)).ToArray();
                                    if (headerInBody.Count() > 0)
                                    {
                                        if (this._configData.TransHeaderColsList.Count() > 0)
                                            this._configData.TransHeaderColsList[0].headerColsList.Add(headerInBody[0]);
                                        if (bfd.bodyColsList.Count() > 0)
                                            bfd.bodyColsList.Remove(headerInBody[0]);
                                    }
                                    // The header value comes from the first row of this voucher.
                                    this._configData._headerData.AddMemberToDict(headerInBodyList[i].ColumnName, expArr[0].GetObjectResultOfMember(headerInBodyList[i].ColumnName));
                                }
                            }
                            // BillValue is set from the rounded sum of Net over this voucher's
                            // rows only.
                            _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), expArr.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString())), this._configData._headerData);
                            // Save results are concatenated across vouchers.
                            resSave += SavingTransaction();
                        }
                    }
                    // The results of all vouchers are joined, so success is reported only when
                    // every save succeeded.
                    if (String.IsNullOrEmpty(resSave))
                    {
                        new CustomMessageBox(MessageType.Error, "Transactions Saved successfully.").ShowDialog();
                        RefreshTransaction();
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Error, resSave).ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes gross, discount, after-discount and taxes for every body row using the header
        /// Inclusive flag. Rates, product taxes, summary and bill value are not recalculated here.
        /// </summary>
        private void ImportCalculationProcess()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int curRowIdx = 0; curRowIdx < bfd.dgBody._bodyDataSource.Count(); curRowIdx++)
            {
                _viewModel._fsh.GetGrossValue(bfd.dgBody._bodyDataSource[curRowIdx]);
                _viewModel._fsh.GetDiscValue(bfd.dgBody._bodyDataSource[curRowIdx]);
                _viewModel._fsh.GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[curRowIdx], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                _viewModel._fsh.GetTaxesCalculation(bfd.dgBody._bodyDataSource[curRowIdx], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }
        }

        /// <summary>
        /// Address prefixes tell header controls (H) from body controls (B). A header date is
        /// stored on the header data, and a change of Date reruns the date-based purchase
        /// calculations before the bill value is refreshed. A body date is stored on the row that
        /// owns the control, and a row that cannot be found is ignored. Always returns 0.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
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
        /// Key presses are not handled; returns 0.
        /// </summary>
        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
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

        /// <summary>
        /// Only header combos trigger work. Branch and Location reload the dependent lists,
        /// PriceList and TaxClass recompute the body, and Product computes a one-line preview on
        /// the header data itself. After any header selection the function columns of the header
        /// are recalculated. A null column does nothing.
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
                        case "Branch":
                        case "Location":
                            _viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, _configData);
                            break;
                        case "PriceList":
                            _viewModel._fsh.PriceListCalculation(bfd, _configData._headerData);
                            break;
                        case "TaxClass":
                            _viewModel._fsh.SalesTaxClassCalculation(bfd, _configData._headerData);
                            break;
                        case "Product":
                            _viewModel._fsh.GetBaseUnitByProduct(_configData._headerData);
                            // Qty is set to 1 before rates and values are derived, so the header
                            // shows the figures for one unit of the chosen product.
                            _configData._headerData.AssignKeyValue(FColumnNames.Qty.ToString(), 1);
                            _viewModel._fsh.GetProductRates(_configData._headerData, _configData._headerData);
                            _viewModel._fsh.GetGrossValue(_configData._headerData);
                            _viewModel._fsh.GetDiscValue(_configData._headerData);
                            _viewModel._fsh.GetAfterDiscCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetSalesProductTaxes(_configData._headerData, _configData._headerData);
                            _viewModel._fsh.GetTaxesCalculation(_configData._headerData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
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
        /// Runs when Inclusive is toggled. Every row goes through the full value chain with
        /// purchase product taxes, then the summary and bill value are refreshed so totals match
        /// the new inclusive setting.
        /// </summary>
        private void HeaderAndBodyCalculation()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int curRowIdx = 0; curRowIdx < bfd.dgBody._bodyDataSource.Count(); curRowIdx++)
            {
                _viewModel._fsh.GetGrossValue(bfd.dgBody._bodyDataSource[curRowIdx]);
                _viewModel._fsh.GetDiscValue(bfd.dgBody._bodyDataSource[curRowIdx]);
                _viewModel._fsh.GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[curRowIdx], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                _viewModel._fsh.GetPurchaseProductTaxes(bfd.dgBody._bodyDataSource[curRowIdx], _configData._headerData);
                _viewModel._fsh.GetTaxesCalculation(bfd.dgBody._bodyDataSource[curRowIdx], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }
            _viewModel._dh.UpdateSummaryData(bfd);
            CalculateBillValue(bfd);
        }

        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            ButtonsClickProcess(sender, columnData);
            return 0;
        }

        /// <summary>
        /// Only the Inclusive check box triggers a recalculation; other check boxes and a null
        /// column do nothing.
        /// </summary>
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                switch (columnData.ColumnName)
                {
                    case "Inclusive":
                        HeaderAndBodyCalculation();
                        break;
                }
            }
            return 0;
        }

        /// <summary>
        /// Delegates to the row-edit-ending process and always returns 0.
        /// </summary>
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            DataGridRowEditEndingProcess(dg, e, bfd);
            return 0;
        }

        /// <summary>
        /// On leaving a header field, formulas are rerun on the header and then on every body row,
        /// and the bill value is refreshed. On leaving a body field, only the row that owns the
        /// control is recomputed, and then the summary and bill value of that body are refreshed.
        /// </summary>
        private void LastKeyBoardFocusProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith("H"))
            {
                _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                for (int curRowIdx = 0; curRowIdx < bfd.dgBody._bodyDataSource.Count(); curRowIdx++)
                {
                    _viewModel._fsh.FormulaCalculation(bfd.dgBody._bodyDataSource[curRowIdx], bfd.bodyColsList.ToArray());
                }
                CalculateBillValue(bfd);
            }
            else if (columnData.Address.StartsWith("B"))
            {
                // The body is looked up by the column's own address, unlike the header branch,
                // which always uses B1.
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(columnData.Address, _configData);
                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);
                if (rowData != null)
                {
                    // Each step feeds the next, so the chain starts at the value that changed: Qty
                    // or Rate from gross, DiscRate from the discount amount, and a typed Disc from
                    // the after-discount value.
                    switch (columnData.ColumnName)
                    {
                        case "Product":
                            _viewModel._fsh.GetBaseUnitByProduct(rowData);
                            BodyCalculation(rowData);
                            break;
                        case "Qty":
                        case "Rate":
                            _viewModel._fsh.GetGrossValue(rowData);
                            _viewModel._fsh.GetDiscValue(rowData);
                            _viewModel._fsh.GetAfterDiscCalculation(rowData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                            _viewModel._fsh.GetSalesProductTaxes(rowData, _configData._headerData);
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

                    // Row formulas and functions run after the value chain so they see the updated
                    // amounts.
                    _viewModel._fsh.FormulaCalculation(rowData, bfd.bodyColsList.ToArray());
                    _viewModel._helper.FunctionCalculation(bfd.bodyColsList.ToArray(), columnData, rowData);
                }
                _viewModel._dh.UpdateSummaryData(bfd);
                CalculateBillValue(bfd);
            }
        }

        /// <summary>
        /// Reprices every body row through BodyCalculation and refreshes the summary; the bill
        /// value is not recomputed here.
        /// </summary>
        private void PriceListHeaderAndBodyCalculation()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int curRowIdx = 0; curRowIdx < bfd.dgBody._bodyDataSource.Count(); curRowIdx++)
            {
                BodyCalculation(bfd.dgBody._bodyDataSource[curRowIdx]);
            }
            _viewModel._dh.UpdateSummaryData(bfd);
        }

        /// <summary>
        /// Full recalculation of one row: rates first, then gross, discount, after-discount, sales
        /// product taxes and taxes, each using the header Inclusive flag where needed.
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

        /// <summary>
        /// The bill value is the rounded sum of Net over every row in the body source; for example
        /// Nets of 100.40 and 50.35 pass 150.75 to CalculateRoundoff for BillValue.
        /// </summary>
        private void CalculateBillValue(TransBodyFeaturesData bfd)
        {
            _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString())), _configData._headerData);
        }

        private void ComboBoxLoadProcess(object sender, TransColumnPropertiesData columnData)
        {

        }

        /// <summary>
        /// A header button runs the pending set-off process on body B1 and then refreshes the
        /// summary. A body DALDEFEN button opens barcode entry for its row. After either branch,
        /// any column with a linked button id gets its button design process.
        /// </summary>
        private void ButtonsClickProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("H"))
                {
                    TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                    // The body dictionary is the template for new rows, so these keys with
                    // defaults of empty text and 0 make rows created during set-off carry barcode
                    // fields.
                    if (!bfd.dgBody._bodyDict.ContainsKey(FColumnNames.BarcodeIds.ToString()))
                        bfd.dgBody._bodyDict.Add(FColumnNames.BarcodeIds.ToString(), string.Empty);
                    if (!bfd.dgBody._bodyDict.ContainsKey(FColumnNames.IsSerialNoProduct.ToString()))
                        bfd.dgBody._bodyDict.Add(FColumnNames.IsSerialNoProduct.ToString(), 0);
                    new CustomPendingsSetoffHelper().CustomPendingSetoffProcess(columnData, _configData, bfd);
                    _viewModel._dh.UpdateSummaryData(bfd);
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
                    ButtonDesignProcess bdProcess = new ButtonDesignProcess();
                    bdProcess.GetButtonDesignByButtonId(columnData);
                }
            }
        }

        /// <summary>
        /// Takes the product chosen in the header, writes it with Qty 1 into the last body row, and
        /// computes that row's values. It then appends a new blank row from the template, refreshes
        /// the summary and clears the header product fields. Without a header product only an error
        /// message is shown.
        /// </summary>
        private void AddButtonClickProcess()
        {
            if (_configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                TransDynamicData addProductData = bfd.dgBody._bodyDataSource[bfd.dgBody._bodyDataSource.Count - 1];
                addProductData.AssignKeyValue(FColumnNames.Product.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
                addProductData.AssignKeyValue(FColumnNames.Qty.ToString(), 1);
                _viewModel._fsh.GetBaseUnitByProduct(addProductData);
                _viewModel._fsh.GetProductRates(addProductData, _configData._headerData);
                _viewModel._fsh.GetGrossValue(addProductData);
                _viewModel._fsh.GetDiscValue(addProductData);
                _viewModel._fsh.GetAfterDiscCalculation(addProductData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                _viewModel._fsh.GetSalesProductTaxes(addProductData, _configData._headerData);
                _viewModel._fsh.GetTaxesCalculation(addProductData, _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
                bfd.dgBody._bodyDataSource.Add(new TransDynamicData(bfd.dgBody._bodyDict));
                _viewModel._dh.UpdateSummaryData(bfd);

                ClearProductsFieldsInHeader();
            }
            else
            {
                CustomMessageBox cmbox = new CustomMessageBox(MessageType.Error, "Please Enter Required Fields.");
                cmbox.ShowDialog();
            }
        }

        /// <summary>
        /// Only the H3 header group is cleared, and focus returns to its Product combo box so the
        /// next product can be picked.
        /// </summary>
        private void ClearProductsFieldsInHeader()
        {
            foreach (TransHeaderFeaturesData thd in _configData.TransHeaderColsList)
            {
                if (thd.address.Equals(FTabs.H3.ToString()))
                {
                    _viewModel._valHel.HeaderValueClearingProcess(thd.headerColsList, _configData._headerData);
                    TransColumnPropertiesData[] productArr = thd.headerColsList.Where(x => x.ColumnName.Equals(FColumnNames.Product.ToString())).ToArray();
                    if (productArr != null && productArr.Count() > 0)
                    {
                        if (productArr[0].Element != null)
                        {
                            if (productArr[0].Element is ComboBox)
                            {
                                ((ComboBox)productArr[0].Element).Focus();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens barcode entry only for serial rows (IsSerialNoProduct above 0). The row must have
        /// a product and a Qty of at least 1; otherwise a message explains which is missing.
        /// Non-serial rows are ignored silently.
        /// </summary>
        private void DALDEFENButtonClickProcess(TransDynamicData rowData, TransColumnPropertiesData columnData)
        {

            if (rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()) > 0)
            {
                if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
                {
                    if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                    {
                        DALDEFENBtnProductProcess(rowData);
                    }
                    else
                        new CustomMessageBox(MessageType.Error, "Qty should not be less than One.").ShowDialog();
                }
                else
                {
                    new CustomMessageBox(MessageType.Error, "Product Should not be empty.").ShowDialog();
                }
            }
        }

        /// <summary>
        /// Builds the barcode list for the dialog from the cached BarcodesList or, if that is
        /// empty, from the parallel BarcodeIds and Barcodes texts, then opens the barcode dialog.
        /// On OK the row gets the chosen list and its names joined by commas.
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
            if (barcodeList.Count() == 0)
            {
                string barcodeIds = rowData.GetStringResultOfMember(FColumnNames.BarcodeIds.ToString());
                // Only a comma at position 0 is removed; if spaces come before it, the text is
                // left as it is.
                if (barcodeIds.Trim().StartsWith(","))
                {
                    int identifier = barcodeIds.IndexOf(",");
                    if (identifier == 0)
                    {
                        barcodeIds = barcodeIds.Substring(identifier + 1);
                    }
                }
                string[] barcodeIdsArr = barcodeIds.Split(',');
                string[] barcodeArr = rowData.GetStringResultOfMember(FColumnNames.Barcodes.ToString()).Split(',');
                // Ids and names are paired by position only when both lists have the same length;
                // for example ",12, 15" with "A,B" gives {12, A} and {15, B}.
                if (barcodeIdsArr.Count() == barcodeArr.Count())
                {
                    if (barcodeIdsArr != null && barcodeIdsArr.Count() > 0)
                    {
                        int count = 0;
                        foreach (string barIds in barcodeIdsArr)
                        {
                            // Whitespace inside each entry is removed before conversion, so " 15"
                            // becomes 15; non-numeric text makes Convert.ToInt64 throw a
                            // FormatException.
                            string idStr = string.Concat(barIds.Where(x => !Char.IsWhiteSpace(x)));
                            CommonMstData cmnMstData = new CommonMstData();
                            if (!String.IsNullOrEmpty(idStr))
                                cmnMstData.Id = Convert.ToInt64(idStr);
                            if (barcodeArr.Count() > count)
                            {
                                string nameStr = string.Concat(barcodeArr[count].Where(x => !Char.IsWhiteSpace(x)));
                                if (!String.IsNullOrEmpty(nameStr))
                                    cmnMstData.Name = nameStr;
                            }
                            // Entries without a positive id are dropped, but the name position
                            // still advances with the id list.
                            if (cmnMstData.Id > 0)
                                barcodeList.Add(cmnMstData);
                            count++;
                        }
                        rowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), barcodeList);
                    }
                }
                if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) != null)
                {
                    if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is List<CommonMstData>)
                    {
                        barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as List<CommonMstData>;
                    }
                }
            }
            // The dialog gets the row, its product id, the current barcode list, the header
            // storage bin and the Qty column name; the boolean argument is passed as false.
            DALDEFENSalesDesign daldefenObj = new DALDEFENSalesDesign(rowData, rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id, barcodeList, _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id, FColumnNames.Qty.ToString(), false);
            if (daldefenObj.cwin.OKClicked)
            {
                rowData.AssignKeyValue(FColumnNames.Barcodes.ToString(), GetConatinationBarodes(daldefenObj.barcodesList));
                rowData.AssignKeyValue(FColumnNames.BarcodesList.ToString(), daldefenObj.barcodesList);
            }
        }


        /// <summary>
        /// Joins the barcode names with commas and no trailing comma; for example A, B, C give
        /// "A,B,C", and an empty list gives an empty string.
        /// </summary>
        private string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string barcodes = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if (i == barcodeList.Count() - 1)
                {
                    barcodes = barcodes + barcodeList[i].Name;
                }
                else
                {
                    barcodes = barcodes + barcodeList[i].Name + ",";
                }
            }
            return barcodes;
        }

        /// <summary>
        /// The framework's row-edit-ending step runs only when AddNewRow approves the rows, while
        /// the additional calculations run in every case.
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
        /// Returns false as soon as a serial row (type 1 or 4) fails its barcode check. Otherwise
        /// it returns true when at least one row was checked, so an empty body gives false.
        /// </summary>
        private bool AddNewRow(TransBodyFeaturesData bfd)
        {
            bool stts = false;
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1) || bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4))
                {
                    if (BarcodeValidationCheck(bfd.dgBody._bodyDataSource[i]))
                    {
                        stts = true;
                    }
                    else
                        return false;
                }
                else
                    stts = true;
            }
            return stts;
        }

        /// <summary>
        /// The row's DALDEFEN member holds the configuration from the barcode dialog, and its B1
        /// body must have exactly as many rows as the row's Qty. For example Qty 3 with three
        /// barcode rows passes, and a fractional Qty such as 2.5 never matches. A missing or
        /// other-typed member fails.
        /// </summary>
        private bool BarcodeValidationCheck(TransDynamicData rowData)
        {
            if (rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString()) != null && rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString()) is TransFeaturesData)
            {
                TransFeaturesData configData = (TransFeaturesData)rowData.GetObjectResultOfMember(FColumnNames.DALDEFEN.ToString());
                TransBodyFeaturesData dfBodyTrans = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), configData);
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) == dfBodyTrans.dgBody._bodyDataSource.Count())
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        public int MenuItemClickEvent(object sender)
        {
            MenuItemClickeventProcess(sender);
            return 0;
        }

        /// <summary>
        /// Menu items are matched by their literal captions "Delete" and "Insert"; any other item
        /// or a sender that is not a CustomMenuItem is ignored.
        /// </summary>
        private void MenuItemClickeventProcess(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem tsMenuItem = sender as CustomMenuItem;
                if (tsMenuItem != null)
                {
                    if (tsMenuItem.Header.Equals("Delete"))
                    {
                        _viewModel._dh.RowDeleteProcess(tsMenuItem, _configData);
                    }
                    else if (tsMenuItem.Header.Equals("Insert"))
                    {
                        RowInsertProcess();
                    }
                }
            }
        }

        private void RowInsertProcess()
        {

        }
    }
}
