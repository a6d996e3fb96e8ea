/*
 * Runs a sales invoice entry screen as a WPF UserControl whose header and body grids are built
 * from column definitions. The constructor lays system columns under the screen configuration,
 * builds the grid and defers loading to the Loaded event. Control events from the grids and header
 * (combo changes, focus loss, dates, buttons, check boxes) recompute row values, refresh the
 * footer summary and recalculate the rounded bill value from the sum of row Net values. A save
 * validates header and body, then runs one SQL batch: common rows, one Summary insert, and one
 * StockLedger and one StockValuation insert per body row. The import path rebuilds the screen from
 * a file, then splits the body rows into vouchers by criteria columns and saves each one;
 * _viewModel and _configData are shared by every method, and the import replaces both.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Import;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Callers outside the class reach it only through the four interfaces. Most of their methods
    /// return a fixed 0, 1 or true whatever happened, so the return value cannot be read as
    /// success.
    /// </summary>
    public class SalesInvoiceUC : UserControl, ILandevelTransaction, ITransactionControls, IMenuItem, ILandevelImport
    {
        /// <summary>
        /// Holds the grid, the transaction id and the helper objects used throughout.
        /// BrowseAndImport replaces it with a new instance, so no method should keep a reference to
        /// its members across an import.
        /// </summary>
        TransDynamicViewModel _viewModel;

        /// <summary>
        /// Holds the header values in _headerData and the header and body column lists. It is
        /// reassigned in the constructor and in BrowseAndImport.
        /// </summary>
        TransFeaturesData _configData;
        /// <summary>
        /// The order is required. System columns come first, so the screen configuration can be
        /// applied over them. MainGridProcess must run before Design, because Design reads
        /// mainGridPanel and mainGrid. The round-off default runs last, because Design reassigns
        /// _configData._headerData.
        /// </summary>
        public SalesInvoiceUC(LandevelMenuItemData fmData)
        {
            FMData = fmData;
            JALVEMEXInvoiceDesign design = new JALVEMEXInvoiceDesign(this);

            _configData = design.GetSystemDefinedColumns();

            _viewModel = new TransDynamicViewModel(this, FMData);
            _configData = _viewModel.ApplyScreenConfiguraion(fmData, _configData);

            _viewModel.MainGridProcess();
            Design();
            _viewModel._fsh.DefaultRoundOffAccountForSales(_configData._headerData);
            // Loading waits until the control is in the visual tree, and by then _configData holds
            // the final configuration.
            this.Loaded += SalesInvoiceUC_Loaded;
        }

        private void SalesInvoiceUC_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel.ScreenLoadingProcess(_configData);
        }

        /// <summary>
        /// Finds the header control for the Product column and focuses it. Nothing happens if the
        /// control is missing or is not a ComboBox.
        /// </summary>
        private void ProductComboBoxFocus()
        {
            object element = _viewModel._dh.GetControlByColumnName(_viewModel._dh.GetHeaderColumnsList(_configData), FColumnNames.Product.ToString());

            if (element != null && element is ComboBox)
            {
                ((ComboBox)element).Focus();
            }
        }

        public SalesInvoiceUC(bool forConfiguration)
        {
        }

        /// <summary>
        /// Content is set to the panel first. The header is built into mainGrid and stored back as
        /// the new header data. The body builder returns a grid that replaces mainGrid.
        /// </summary>
        private void Design()
        {
            Content = _viewModel.mainGridPanel;

            _configData._headerData = _viewModel._dh.GetHeaderDesignProcess(_configData, _viewModel.mainGrid, _configData._headerData);

            _viewModel.mainGrid = _viewModel._dh.BodyDesignProcess(_configData, _viewModel.mainGrid);
        }

        #region IMenuItem Implemetation
        public TalleTor.Constants.LandevelMenuItemData FMData { get; set; }

        /// <summary>
        /// Chooses the action by the exact header text, "Delete" or "Insert". A null sender, a
        /// sender that is not a CustomMenuItem, or any other header does nothing, and 0 is always
        /// returned.
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cmi = sender as CustomMenuItem;
                if (cmi != null)
                {
                    if (((HeaderedItemsControl)cmi).Header.Equals("Delete"))
                    {
                        // The helper removes the row and returns it, or null. The linked rows in
                        // the second body tab are then removed by the private method below.
                        TransDynamicData deletedRow = _viewModel._dh.RowDeleteProcess(cmi, _configData);

                        RowDeleteProcess(deletedRow);
                    }
                    else if (((HeaderedItemsControl)cmi).Header.Equals("Insert"))
                    {
                        RowInsertProcess();
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Removes from the FTabs.B2 body every row whose RefRNo equals that of the deleted row.
        /// Example: if the deleted row has RefRNo 3 and the B2 rows have 3, 3 and 5, both rows with
        /// 3 are removed and the row with 5 stays. A null row does nothing.
        /// </summary>
        private void RowDeleteProcess(TransDynamicData deletedRow)
        {
            if (deletedRow != null)
            {
                int refRno = deletedRow.GetIntResultOfMember(FColumnNames.RefRNo.ToString());
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B2.ToString(), _configData);
                if (bfd.dgBody._bodyDataSource.Count() > 0)
                {
                    // ToArray fixes the matches before removal begins. Removing items while the
                    // Where query still enumerates the same collection would change it in the
                    // middle of enumeration.
                    TransDynamicData[] array = bfd.dgBody._bodyDataSource.Where(x => x.GetIntResultOfMember(FColumnNames.RefRNo.ToString()).Equals(refRno)).ToArray();
                    if (array != null && array.Count() > 0)
                    {
                        for (int i = 0; i < array.Count(); i++)
                        {
                            bfd.dgBody._bodyDataSource.Remove(array[i]);
                        }
                    }
                }
            }
        }

        private void RowInsertProcess()
        {
        }
        #endregion

        #region ILandevelTransaction implementation
        public int TransID { get; set; }
        public string TransName { get; set; }

        /// <summary>
        /// The screen is cleared only when the save succeeds. A failed save keeps the entered
        /// values so they can be corrected. It returns 1 in both cases.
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
        /// Failed validation returns false with no message from this method. An empty result from
        /// the database call means success. Any other text shows a general error box and returns
        /// false.
        /// </summary>
        private bool SaveProcess()
        {
            if (ValidTransaction())
            {
                string result = SavingTransaction();

                if (string.IsNullOrEmpty(result))
                {
                    _viewModel.GetMsgAfterSave(_configData);

                    return true;
                }
                else
                {
                    CustomMessageBox msgBox = new CustomMessageBox(MessageType.Error, "Please check the entered values.");
                    msgBox.ShowDialog();
                }
            }

            return false;
        }

        /// <summary>
        /// Body validation runs only after the header passes.
        /// </summary>
        public bool ValidTransaction()
        {
            if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (_viewModel._valHel.BodyValidation(_configData))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Joins the four SQL texts, one per line, in the fixed order common, summary, stock
        /// ledger, stock valuation, and runs them in a single call. The returned string is empty on
        /// success, as its callers read it.
        /// </summary>
        private string SavingTransaction()
        {
            StringBuilder sb = new StringBuilder();

            string commonQuery = _viewModel.GetTransCommonQuery(_configData, FMData);

            string summaryQuery = GetSummaryQuery();

            string stockLedgerQuery = StockLedgerQuery();

            string stockValuation = StockValuationQuery();

            sb.AppendLine(commonQuery);

            sb.AppendLine(summaryQuery);

            sb.AppendLine(stockLedgerQuery);

            sb.AppendLine(stockValuation);

            string result = new TalleTor.Helpers.GetDataBaseResultHelper().ExecuteQueryFromDB(sb.ToString());

            return result;
        }

        /// <summary>
        /// Builds one insert into the Summary table from the FTabs.B1 footer totals plus the
        /// round-off type, round-off and bill value from the header. The footer must already be
        /// current (UpdateSummaryData runs after every body change), or stale totals are saved.
        /// </summary>
        private string GetSummaryQuery()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            Dictionary<string, object> queryFeaturesData = new Dictionary<string, object>();

            queryFeaturesData.Add("MenuItemId", FMData.MenuItemId);
            queryFeaturesData.Add("TransId", _viewModel._transId);
            queryFeaturesData.Add("Qty", bfd.dgFooter._footerData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
            queryFeaturesData.Add("Gross", bfd.dgFooter._footerData.GetDecimalResultOfMember(FColumnNames.Gross.ToString()));
            queryFeaturesData.Add("Disc", bfd.dgFooter._footerData.GetDecimalResultOfMember(FColumnNames.Disc.ToString()));
            queryFeaturesData.Add("AddlDisc", bfd.dgFooter._footerData.GetDecimalResultOfMember(FDMSColumnNames.AddlDisc.ToString()));
            queryFeaturesData.Add("GrossMinusDisc", bfd.dgFooter._footerData.GetDecimalResultOfMember(FColumnNames.GMD.ToString()));
            queryFeaturesData.Add("AssVal", bfd.dgFooter._footerData.GetDecimalResultOfMember(FColumnNames.AV.ToString()));
            queryFeaturesData.Add("ServiceTax", bfd.dgFooter._footerData.GetDecimalResultOfMember(FColumnNames.CGST.ToString()));
            queryFeaturesData.Add("CST", bfd.dgFooter._footerData.GetDecimalResultOfMember(FColumnNames.IGST.ToString()));
            queryFeaturesData.Add("VAT", bfd.dgFooter._footerData.GetDecimalResultOfMember(FColumnNames.SGST.ToString()));
            // The round-off type is a master record, and only its Id is stored.
            queryFeaturesData.Add("RoundoffTypeId", _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.RoundoffType.ToString()).Id);
            queryFeaturesData.Add("Roundoff", _configData._headerData.GetDecimalResultOfMember(FColumnNames.Roundoff.ToString()));
            queryFeaturesData.Add("BillValue", _configData._headerData.GetDecimalResultOfMember(FColumnNames.BillValue.ToString()));
            queryFeaturesData.Add("Net", bfd.dgFooter._footerData.GetDecimalResultOfMember(FColumnNames.Net.ToString()));


            return new PrepareQueryHelper().PrepareInsertQuery(FDMSTables.Summary.ToString(), queryFeaturesData);
        }

        /// <summary>
        /// Builds one StockLedger insert per body row and concatenates them. RNo is the 1-based
        /// grid position: three rows give RNo 1, 2 and 3. An empty body gives an empty string,
        /// which adds only a blank line to the batch.
        /// </summary>
        private string StockLedgerQuery()
        {
            string result = string.Empty;

            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                Dictionary<string, object> queryFeaturesData = new Dictionary<string, object>();

                queryFeaturesData.Add("MenuItemId", FMData.MenuItemId);
                queryFeaturesData.Add("TransId", _viewModel._transId);
                queryFeaturesData.Add("RNo", i + 1);
                // The date goes into the SQL text exactly as given, so it is formatted as
                // yyyy-MM-dd and wrapped in single quotes here.
                queryFeaturesData.Add("Date", "'" + _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString("yyyy-MM-dd") + "'");
                queryFeaturesData.Add("BranchId", _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.Branch.ToString()).Id);
                queryFeaturesData.Add("LocationId", _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.Location.ToString()).Id);
                queryFeaturesData.Add("BinId", _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id);
                queryFeaturesData.Add("ProductId", bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id);
                // Each row's Qty and AV fields become the output quantity and output value.
                queryFeaturesData.Add("OutputQty", bfd.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                queryFeaturesData.Add("OutputValue", bfd.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.AV.ToString()));

                result = result + new PrepareQueryHelper().PrepareInsertQuery(FDMSTables.StockLedger.ToString(), queryFeaturesData);
            }

            return result;
        }

        /// <summary>
        /// Same per-row loop as the ledger query, writing to StockValuation. Branch and location
        /// are left out; only the bin is kept.
        /// </summary>
        private string StockValuationQuery()
        {
            string result = string.Empty;

            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                Dictionary<string, object> queryFeaturesData = new Dictionary<string, object>();

                queryFeaturesData.Add("MenuItemId", FMData.MenuItemId);
                queryFeaturesData.Add("TransId", _viewModel._transId);
                queryFeaturesData.Add("RNo", i + 1);
                queryFeaturesData.Add("Date", "'" + _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString("yyyy-MM-dd") + "'");
                queryFeaturesData.Add("BinId", _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()).Id);
                queryFeaturesData.Add("ProductId", bfd.dgBody._bodyDataSource[i].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id);
                queryFeaturesData.Add("OutputQty", bfd.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                queryFeaturesData.Add("OutputValue", bfd.dgBody._bodyDataSource[i].GetDecimalResultOfMember(FColumnNames.AV.ToString()));

                result = result + new PrepareQueryHelper().PrepareInsertQuery(FDMSTables.StockValuation.ToString(), queryFeaturesData);
            }


            return result;
        }

        /// <summary>
        /// Clears the header first, then the body.
        /// </summary>
        private void ClearProcess()
        {
            _viewModel._dh.HeaderClearProcess(_configData, _configData._headerData);

            _viewModel._dh.BodyClearProcess(_configData);
        }

        public int UpdateTransaction()
        {
            return 0;
        }

        public void EditTransaction()
        {
        }

        public void PrintDesignTransaction()
        {
            _viewModel._th.PrintDesignProcess(FMData, LandevelPrintMode.PrintDesign, _configData);
        }

        public bool UpdatePrintTransaction()
        {
            return true;
        }

        /// <summary>
        /// Printing runs only after a successful save, and the screen is cleared after printing. It
        /// returns true even when the save fails.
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
        /// A positive id means a transaction was picked for reprint. The print then uses the
        /// current _configData and afterwards clears the screen.
        /// </summary>
        public bool ReprintTransaction()
        {
            long transId = new TransReprintProcess().ReprintTransactionProcess(FMData, _configData);
            if (transId > 0)
            {
                _viewModel._th.PrintTransactionProcess(FMData, _configData);

                ClearProcess();
            }

            return true;
        }

        private void CaluculationOfSummary()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            CalculateBillValue(bfd);
        }

        public bool ConfigureTransaction()
        {
            _viewModel._th.ConfigurationInTransactionsForGroupFiltering(FMData, 1, _configData);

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

        private void DeleteTransactionProcess()
        {
            string[] deleteTables = new string[] { FTables.StockValuation.ToString(), FTables.StockLedger.ToString() };

            // The header date is passed as text by DateTime.ToString(), so its format follows the
            // current culture. The chosen id is written straight into _viewModel._transId through
            // the out parameter.
            NewDeleteTransactionWindow win = _viewModel._th.DeleteTransactionProcess(_configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString(), FMData, out _viewModel._transId);
            {
                if (_viewModel._transId > 0)
                {
                }
            }
        }

        public int GenerateStatementOfTransaction()
        {
            GenerateStatementHelper gsHelper = new GenerateStatementHelper();

            gsHelper.GetTransactionToReportData(FMData);

            return 0;
        }

        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        private void ViewTransactionProcess()
        {
            long transId = new TransViewProcess().ViewTransactionProcess(FMData, _configData);

            if (transId > 0)
            {
            }
        }

        public int ManualVoucherTransaction()
        {
            ManualVoucherProcess();

            return 1;
        }

        /// <summary>
        /// The dialog is modal, so its flags are read only after it closes. The series and number
        /// are stored on the view model. Save or print runs only for a number above 0, and save
        /// wins if both flags are set. The number and the manual flag are reset afterwards, so they
        /// last only for this call.
        /// </summary>
        public void ManualVoucherProcess()
        {
            ManualVoucherJSON res = new ManualVoucherJSON("Manual Voucher", FMData);

            res.cwin.ShowDialog();
            if (res._data.saveClicked || res._data.printClicked)
            {
                _viewModel.manualVoucherSeries = res._data.VoucherSeries;
                _viewModel.manualVoucherNo = res._data.VoucherNo;
                _viewModel.manualVoucher = true;
                if (_viewModel.manualVoucherNo > 0)
                {
                    if (res._data.saveClicked)
                    {
                        SaveTransaction();
                    }
                    else if (res._data.printClicked)
                    {
                        PrintTransaction();
                    }
                }
                _viewModel.manualVoucherNo = 0;
                _viewModel.manualVoucher = false;
            }
        }

        /// <summary>
        /// Returns the header date and gives the menu item's lock days to the caller.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = FMData.LockDays;

            return _configData._headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString());
        }
        #endregion

        #region ITransactionsControls Implemetation
        /// <summary>
        /// The column address prefix chooses the branch: "H" for header columns and "B" for body
        /// columns. Only the Date header column triggers a recalculation of all rows, with all
        /// three flags true, and then a new bill value.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData.Address.StartsWith(FTabs.H.ToString()))
            {
                _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);
                _viewModel._dh.AddDateyyyymmddFromatToDictionary(_configData._headerData, columnData);

                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                switch (columnData.ColumnName)
                {
                    case "Date":
                        _viewModel._fsh.DMSCalculationsForAllRows(bfd, _configData._headerData, true, true, true);

                        CalculateBillValue(bfd);
                        break;
                }
            }
            else if (columnData.Address.StartsWith(FTabs.B.ToString()))
            {
                // The row is found from the control that raised the event. If no row is found, the
                // date is not stored.
                TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);

                if (rowData != null)
                {
                    _viewModel._dh.AddDateyyyymmddFromatToDictionary(rowData, columnData);
                }
            }

            return 0;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }

        /// <summary>
        /// A header column reruns the formula calculation over all header columns. A body column
        /// recalculates that row, then its formulas and functions, and then the footer and bill
        /// value. A null columnData does nothing.
        /// </summary>
        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith(FTabs.H.ToString()))
                {
                    string columnName = columnData.ColumnName;
                    _viewModel._fsh.FormulaCalculation(_configData._headerData, _viewModel._dh.GetHeaderColumnsList(_configData));
                }
                else if (columnData.Address.StartsWith(FTabs.B.ToString()))
                {
                    TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(columnData.Address, _configData);

                    TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);

                    if (rowData != null)
                    {
                        // The five listed columns all run the same row calculation with all flags
                        // false. Other body columns skip it but still get the formula and function
                        // passes below.
                        switch (columnData.ColumnName)
                        {
                            case "Qty":
                            case "Rate":
                                _viewModel._fsh.DMSCalculations(rowData, _configData._headerData, false, false, false);
                                break;
                            case "DiscRate":
                                _viewModel._fsh.DMSCalculations(rowData, _configData._headerData, false, false, false);
                                break;
                            case "Disc":
                                _viewModel._fsh.DMSCalculations(rowData, _configData._headerData, false, false, false);
                                break;
                            case "AddlDiscRate":
                                _viewModel._fsh.DMSCalculations(rowData, _configData._headerData, false, false, false);
                                break;
                            case "AddlDisc":
                                _viewModel._fsh.DMSCalculations(rowData, _configData._headerData, false, false, false);
                                break;
                        }

                        _viewModel._fsh.FormulaCalculation(rowData, bfd.bodyColsList.ToArray());

                        _viewModel._helper.FunctionCalculation(bfd.bodyColsList.ToArray(), columnData, rowData);
                    }

                    // The summary and bill value are refreshed for any body column, even when no
                    // row was found for the sender.
                    _viewModel._dh.UpdateSummaryData(bfd);
                    CalculateBillValue(bfd);
                }
            }

            return 0;
        }

        /// <summary>
        /// Sums Net over every body row and passes the total to CalculateRoundoff, which sets the
        /// header BillValue. Example: rows with Net 100.40 and 50.25 pass 150.65. With an empty
        /// body nothing is recalculated, and BillValue keeps its previous value.
        /// </summary>
        private void CalculateBillValue(TransBodyFeaturesData bfd)
        {
            if (bfd.dgBody._bodyDataSource.Count > 0)
            {
                _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), bfd.dgBody._bodyDataSource.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString())), _configData._headerData);
            }
        }

        private void AssignCashCardValues()
        {
        }

        private void CalculateRefund()
        {
        }

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        /// <summary>
        /// Only header combos act. Each recalculation case passes a different pattern of the three
        /// flags to DMSCalculationsForAllRows: PriceList and Date set the first, TaxClass the
        /// second and DiscStructure the third. The function calculation at the end runs for every
        /// header combo, including names that match no case.
        /// </summary>
        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith(FTabs.H.ToString()))
                {
                    TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                    switch (columnData.ColumnName)
                    {
                        case "Branch":
                        case "Location":
                            // A Branch or a Location change reloads the dependent lists, then
                            // copies the header Location into every body row.
                            _viewModel._th.HeaderBranchLocationStorageBinLoadingProcess(columnData, _configData);
                            AssignLocationtoBody(bfd);
                            break;
                        case "StorageBin":
                            AssignStorageBintoBody(bfd);
                            break;
                        case "Date":
                        case "PriceList":
                            _viewModel._fsh.DMSCalculationsForAllRows(bfd, _configData._headerData, true, false, false);
                            CalculateBillValue(bfd);
                            break;
                        case "TaxClass":
                            _viewModel._fsh.DMSCalculationsForAllRows(bfd, _configData._headerData, false, true, false);
                            CalculateBillValue(bfd);
                            break;
                        case "SalesAccount":
                            // The round-off account default is reapplied before the sales account
                            // is copied into each row.
                            _viewModel._fsh.DefaultRoundOffAccountForSales(_configData._headerData);
                            AssignSalesAccounttoBody(bfd);
                            break;
                        case "DiscStructure":
                            _viewModel._fsh.DMSCalculationsForAllRows(bfd, _configData._headerData, false, false, true);
                            CalculateBillValue(bfd);
                            break;
                        case "RoundoffType":
                            CalculateBillValue(bfd);
                            break;
                        case "Party":
                            EnablePartyWiseDiscStructure();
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
        /// Looks up a value in MstPreferences for the selected party and uses it as the Id of a
        /// disc structure. An empty result sets the header DiscStructure to null. A non-empty
        /// result is matched against the DiscStructure combo items, and the first match is
        /// assigned; with no match the header is left unchanged. A party Id of 0 or less changes
        /// nothing.
        /// </summary>
        private void EnablePartyWiseDiscStructure()
        {
            long partyId = _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.Party.ToString()).Id;

            if (partyId > 0)
            {
                string query = " Select PurchaseUnitId from dbo." + FTables.MstPreferences.ToString() + " a Where a.MstId IN(" + partyId.ToString() + ")";

                string result = new TalleTor.Helpers.GetDataBaseResultHelper().GetResultFromDB(query);

                if (!string.IsNullOrEmpty(result))
                {
                    TransColumnPropertiesData columnData = _viewModel._dh.GetColumnPropertiesDataByColumnName(_viewModel._dh.GetHeaderColumnsList(_configData), FDMSColumnNames.DiscStructure.ToString());

                    if (columnData.Element != null)
                    {
                        ComboBox cmb = columnData.Element as ComboBox;

                        if (cmb != null)
                        {
                            // The combo's ItemsSource must be a List<CommonMstData>. Any other
                            // type gives null, and the value is skipped.
                            List<CommonMstData> uniqueList = cmb.ItemsSource as List<CommonMstData>;

                            if (uniqueList != null && uniqueList.Count() > 0)
                            {
                                // Convert.ToInt64 throws if the stored value is not numeric.
                                long discStructId = Convert.ToInt64(result);

                                List<CommonMstData> list = uniqueList.Where(x => x.Id.Equals(discStructId)).ToList();

                                if (list != null && list.Count() > 0)
                                {
                                    _configData._headerData.AssignKeyValue(FDMSColumnNames.DiscStructure.ToString(), list[0]);
                                }
                            }
                        }
                    }
                }
                else
                {
                    _configData._headerData.AssignKeyValue(FDMSColumnNames.DiscStructure.ToString(), null);
                }
            }
        }

        /// <summary>
        /// Copies the header Location into each body row. The StorageBin and SalesAccount methods
        /// below follow the same pattern.
        /// </summary>
        private void AssignLocationtoBody(TransBodyFeaturesData bfd)
        {
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.Location.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.Location.ToString()));
            }
        }

        private void AssignStorageBintoBody(TransBodyFeaturesData bfd)
        {
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.StorageBin.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()));
            }
        }

        private void AssignSalesAccounttoBody(TransBodyFeaturesData bfd)
        {
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.SalesAccount.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.SalesAccount.ToString()));
            }
        }

        /// <summary>
        /// Header buttons add a line, bulk-add products, or fill the discount rates into all rows.
        /// The Boolean check below also skips a null columnData.
        /// </summary>
        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                // The body features are fetched for every button, even those that do not use them.
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                if (columnData.Address.StartsWith(FTabs.H.ToString()))
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            // "Add" uses the header data itself as the source row, because the
                            // product and quantity are entered in header fields.
                            AddButtonClickProcess(_configData._headerData, new List<TransDynamicData>());
                            ProductComboBoxFocus();
                            break;
                        case "AddProduct":
                            AddProductsButtonProcess();
                            break;
                        case "DiscPersFill":
                            DiscPercentageFillButtonProcess();
                            break;
                        case "AddlDrFill":
                            AddlDiscPercentageFillButtonProcess();
                            break;
                    }
                }
                else if (columnData.Address.StartsWith(FTabs.B.ToString()))
                {
                    TransDynamicData rowData = _viewModel._dh.GetRowDataByControls(sender);

                    if (rowData != null)
                    {
                        string columnName = columnData.ColumnName;

                    }
                }
            }

            if (columnData != null && columnData.DataType.Equals(FDataTypes.Boolean.ToString()))
            {
                CalculateRefund();
            }
            return 0;
        }

        /// <summary>
        /// Reads OKClicked right after the window is built. Rows in the window's own config with
        /// Qty above 0 are selected. If there are any, the screen body is cleared and rebuilt with
        /// one row per selected product, so existing lines are replaced, not appended. If none are
        /// selected, the body is left as it was.
        /// </summary>
        private void AddProductsButtonProcess()
        {
            AddProductsWindow addProd = new AddProductsWindow(_configData._headerData);

            if (addProd.cwin.OKClicked)
            {
                TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), addProd._configData);

                TransDynamicData[] sourceData = bfd.dgBody._bodyDataSource.Where(x => x.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) > 0).ToArray();

                if (sourceData != null && sourceData.Count() > 0)
                {
                    TransBodyFeaturesData outerbfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                    outerbfd.dgBody._bodyDataSource.Clear();

                    for (int i = 0; i < sourceData.Count(); i++)
                    {
                        // Each new row is created from the body's field dictionary, so it carries
                        // every configured body column.
                        TransDynamicData bodyData = new TransDynamicData(outerbfd.dgBody._bodyDict);

                        bodyData.AssignKeyValue(FColumnNames.Product.ToString(), sourceData[i].GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
                        bodyData.AssignKeyValue(FColumnNames.Qty.ToString(), sourceData[i].GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                        bodyData.AssignKeyValue(FColumnNames.Location.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.Location.ToString()));
                        bodyData.AssignKeyValue(FColumnNames.StorageBin.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()));
                        bodyData.AssignKeyValue(FColumnNames.SalesAccount.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.SalesAccount.ToString()));

                        // New rows are fully calculated with all three flags true before the
                        // function pass and before they are added.
                        _viewModel._fsh.DMSCalculations(bodyData, _configData._headerData, true, true, true);

                        new TransactionFunctionalityHelper().FunctionCalculationForAllCols(outerbfd.bodyColsList.ToArray(), bodyData);

                        outerbfd.dgBody._bodyDataSource.Add(bodyData);
                    }

                    _viewModel._dh.UpdateSummaryData(outerbfd);
                    CalculateBillValue(outerbfd);

                    ClearProductsFieldsInHeader();
                }
            }
        }

        /// <summary>
        /// Copies the header DiscPercentage into each row's DiscRate. Each row then gets its
        /// discount value, its after-discount amounts and its taxes, in that order, because each
        /// step uses the one before it. The header field is then reset to 0.
        /// </summary>
        private void DiscPercentageFillButtonProcess()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                bfd.dgBody._bodyDataSource[i].AssignKeyValue(FColumnNames.DiscRate.ToString(), _configData._headerData.GetDecimalResultOfMember(FColumnNames.DiscPercentage.ToString()));

                _viewModel._fsh.GetDiscValue(bfd.dgBody._bodyDataSource[i]);

                _viewModel._fsh.GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));

                _viewModel._fsh.GetTaxesCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }

            _configData._headerData.AssignKeyValue(FColumnNames.DiscPercentage.ToString(), 0m);
            // The footer and bill value are then refreshed from the reworked rows.
            _viewModel._dh.UpdateSummaryData(bfd);
            CalculateBillValue(bfd);
        }

        /// <summary>
        /// Same flow for the additional discount. The header AddlDiscRate is copied into each row,
        /// the additional discount value is computed, and the header field is reset to 0.
        /// </summary>
        private void AddlDiscPercentageFillButtonProcess()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                bfd.dgBody._bodyDataSource[i].AssignKeyValue(FDMSColumnNames.AddlDiscRate.ToString(), _configData._headerData.GetDecimalResultOfMember(FDMSColumnNames.AddlDiscRate.ToString()));

                _viewModel._fsh.GetAddlDiscValue(bfd.dgBody._bodyDataSource[i]);

                _viewModel._fsh.GetAfterDiscCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));

                _viewModel._fsh.GetTaxesCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString()));
            }
            _configData._headerData.AssignKeyValue(FDMSColumnNames.AddlDiscRate.ToString(), 0m);
            _viewModel._dh.UpdateSummaryData(bfd);
            CalculateBillValue(bfd);
        }

        /// <summary>
        /// Adds only when the header has a product Id above 0 and a quantity of at least 1. A
        /// quantity of 0.5 is ignored.
        /// </summary>
        private void AddButtonClickProcess(TransDynamicData rowData, List<TransDynamicData> cpBodyDataSource)
        {
            if (rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id > 0)
            {
                if (rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()) >= 1)
                {
                    NormalProductsAdding(rowData);
                }
            }
        }

        /// <summary>
        /// After the rows change, the product entry fields in the header are cleared and focus
        /// returns to the product combo.
        /// </summary>
        private void NormalProductsAdding(TransDynamicData rowData)
        {
            AddAllProductsToBody(rowData);
            ClearProductsFieldsInHeader();
        }


        /// <summary>
        /// Unless DoNotAppendQtyWhileScanning is set, an existing row for the same product Id
        /// absorbs the header quantity. Example: existing Qty 2 plus header Qty 3 gives 5. Only the
        /// first matching row is updated. If there is no match, or the option is set, a new row is
        /// added.
        /// </summary>
        private void AddAllProductsToBody(TransDynamicData rowData)
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                List<TransDynamicData> bodyDataList = bfd.dgBody._bodyDataSource.Where(x => x.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id.Equals(rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()).Id)).ToList();

                if (bodyDataList != null && bodyDataList.Count() > 0)
                {
                    bodyDataList[0].AssignKeyValue(FColumnNames.Qty.ToString(), bodyDataList[0].GetDecimalResultOfMember(FColumnNames.Qty.ToString()) + rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
                    rowData.AssignKeyValue(FColumnNames.Location.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.Location.ToString()));
                    rowData.AssignKeyValue(FColumnNames.StorageBin.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()));
                    rowData.AssignKeyValue(FColumnNames.SalesAccount.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.SalesAccount.ToString()));
                    // The merged row is recalculated with the first flag false and the other two
                    // true.
                    _viewModel._fsh.DMSCalculations(bodyDataList[0], _configData._headerData, false, true, true);

                    _viewModel._dh.UpdateSummaryData(bfd);

                    new TransactionFunctionalityHelper().FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), bodyDataList[0]);

                    CalculateBillValue(bfd);
                }
                else
                {
                    AddProductsToBody(bfd, rowData);
                }
            }
            else
            {
                AddProductsToBody(bfd, rowData);
            }
        }

        /// <summary>
        /// The new row is added before the summary refresh so the footer includes it. The function
        /// pass and bill value follow.
        /// </summary>
        private void AddProductsToBody(TransBodyFeaturesData bfd, TransDynamicData rowData)
        {
            TransDynamicData bodyData = new TransDynamicData(bfd.dgBody._bodyDict);

            bodyData = AddProducts(rowData, bfd.dgBody._bodyDataSource.Count() + 1, bodyData);

            bfd.dgBody._bodyDataSource.Add(bodyData);

            _viewModel._dh.UpdateSummaryData(bfd);

            new TransactionFunctionalityHelper().FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), bodyData);

            CalculateBillValue(bfd);
        }

        /// <summary>
        /// Copies the product and quantity from the source row and the location, bin and sales
        /// account from the header, then runs the full row calculation.
        /// </summary>
        private TransDynamicData AddProducts(TransDynamicData rowData, int refRno, TransDynamicData bodyData)
        {
            bodyData.AssignKeyValue(FColumnNames.Product.ToString(), rowData.GetCommonMstDataResultOfMember(FColumnNames.Product.ToString()));
            bodyData.AssignKeyValue(FColumnNames.Qty.ToString(), rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()));
            bodyData.AssignKeyValue(FColumnNames.Location.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.Location.ToString()));
            bodyData.AssignKeyValue(FColumnNames.StorageBin.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.StorageBin.ToString()));
            bodyData.AssignKeyValue(FColumnNames.SalesAccount.ToString(), _configData._headerData.GetCommonMstDataResultOfMember(FColumnNames.SalesAccount.ToString()));

            _viewModel._fsh.DMSCalculations(bodyData, _configData._headerData, true, true, true);

            return bodyData;
        }

        /// <summary>
        /// For each header section whose address is FTabs.H2, clears its values and focuses its
        /// Product ComboBox, if it has one.
        /// </summary>
        private void ClearProductsFieldsInHeader()
        {

            foreach (TransHeaderFeaturesData feature in _configData.TransHeaderColsList)
            {
                if (feature.address.Equals(FTabs.H2.ToString()))
                {
                    _viewModel._valHel.HeaderValueClearingProcess(feature.headerColsList, _configData._headerData);

                    TransColumnPropertiesData[] array = feature.headerColsList.Where(x => x.ColumnName.Equals(FColumnNames.Product.ToString())).ToArray();

                    if (array != null && array.Count() > 0)
                    {
                        if (array[0].Element != null)
                        {
                            if (array[0].Element is ComboBox)
                            {
                                ((ComboBox)array[0].Element).Focus();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the header Inclusive check box acts. It recalculates all rows with all flags false,
        /// then the bill value.
        /// </summary>
        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            if (columnData != null)
            {
                if (columnData.Address.StartsWith(FTabs.H.ToString()))
                {
                    TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

                    switch (columnData.ColumnName)
                    {
                        case "Inclusive":
                            _viewModel._fsh.DMSCalculationsForAllRows(bfd, _configData._headerData, false, false, false);
                            CalculateBillValue(bfd);
                            break;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// The view model's extra calculations run when a grid row edit ends. The grid, event and
        /// body arguments are not used.
        /// </summary>
        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            _viewModel.CalculateAdditionalFunctionality(_configData);

            return 0;
        }
        #endregion

        #region ILandevelImport implemeaion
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
        /// Import columns are looked up by menu item. If none are found, an information box is
        /// shown. Otherwise the config is rebuilt for import and the file is imported. Here a
        /// non-empty result is what triggers the rebuild of the view model and layout. The window
        /// is closed on every path.
        /// </summary>
        public int BrowseAndImport(CustomWindow win)
        {
            ImportFeaturesData ifd = _viewModel._fih.GetImportFeaturesData(FMData.MenuItemId);

            if (ifd.headerList.Count() > 0)
            {
                _configData = _viewModel._importhelper.TransactionImportColumnsPreparation(ifd, _configData, this);

                string result = _viewModel._importhelper.TransBrowseAndImportProcess(FMData, _configData, ifd);

                if (!string.IsNullOrEmpty(result))
                {
                    // The new view model gets _ifd only after it is created. Setting it earlier
                    // would put it on the old instance, which is then discarded.
                    _viewModel = new TransDynamicViewModel(this, FMData);

                    ImportDesignProcess();

                    _viewModel._ifd = ifd;

                    TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
                    // After import the grid shows the DataTable's DefaultView, not the row
                    // collection.
                    bfd.dgBody.ItemsSource = bfd.dgBody.dt.DefaultView;
                }
            }
            else
                new CustomMessageBox(MessageType.Information, "Import Columns Not found.").ShowDialog();

            win.Close();
            return 0;
        }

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
        /// Saves one voucher per distinct combination of the voucher criteria columns. Example:
        /// with criteria [Party] and rows for Party A, A and B, two vouchers are saved, with 2 rows
        /// and 1 row. This needs valid header data and at least one body row.
        /// </summary>
        private void ImportSaveProcess()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            if (_viewModel._valHel.HeaderValidation(_configData, _configData._headerData))
            {
                if (bfd.dgBody._bodyDataSource.Count() > 0)
                {
                    string[] voucherCriteria = _viewModel._ifd.voucharCriteriaList.Select(x => x.ColumnName).ToArray();

                    DataTable dt = _viewModel.GetUniqueDt(bfd.dgBody.dt, voucherCriteria);

                    // The full row set is kept apart, because the loop replaces _bodyDataSource
                    // with each voucher's subset.
                    List<TransDynamicData> comanBodyDataSource = bfd.dgBody._bodyDataSource.ToList();
                    string result = string.Empty;
                    for (int v = 0; v < dt.Rows.Count; v++)
                    {
                        TransDynamicData[] bList = null;

                        for (int i = 0; i < voucherCriteria.Count(); i++)
                        {
                            string value = dt.Rows[v][voucherCriteria[i]].ToString();

                            // ToArray runs the filter at once. The lambda captures i, and a
                            // deferred query would read i only after the loop had moved on. Values
                            // are compared as strings.
                            if (bList != null)
                                bList = bList.Where(x => x.GetResultByType(voucherCriteria[i]).ToString().Equals(value)).ToArray();
                            else
                                bList = comanBodyDataSource.Where(x => x.GetResultByType(voucherCriteria[i]).ToString().Equals(value)).ToArray();
                        }
                        if (bList != null && bList.Count() > 0)
                        {
                            // The body source is narrowed to this voucher's rows, so the summary,
                            // ledger and valuation queries read only those rows.
                            bfd.dgBody._bodyDataSource = new ObservableCollection<TransDynamicData>(bList);

                            ImportPropertiesData[] headerInBodyList = _viewModel._ifd.headerList.Where(x => x.IsBody).ToArray();

                            if (headerInBodyList.Count() > 0)
                            {
                                for (int i = 0; i < headerInBodyList.Count(); i++)
                                {
                                    TransColumnPropertiesData[] filterArray = bfd.bodyColsList.Where(x => x.ColumnName.Equals(headerInBodyList[i].ColumnName)).ToArray();

                                    if (filterArray.Count() > 0)
                                    {
                                        // Columns marked as header-in-body move from the body
                                        // column list to the first header section. Their value
                                        // comes from the first row of the voucher.
                                        if (_configData.TransHeaderColsList.Count() > 0)
                                            _configData.TransHeaderColsList[0].headerColsList.Add(filterArray[0]);

                                        if (bfd.bodyColsList.Count() > 0)
                                            bfd.bodyColsList.Remove(filterArray[0]);
                                    }

                                    _configData._headerData.AddMemberToDict(headerInBodyList[i].ColumnName, bList[0].GetObjectResultOfMember(headerInBodyList[i].ColumnName));
                                }
                            }

                            decimal net = bList.Sum(x => x.GetDecimalResultOfMember(FColumnNames.Net.ToString()));

                            // The bill value is rounded from this voucher's own Net total before
                            // saving.
                            CalculateRoundOffForSI(net);

                            // The results of all saved vouchers are joined, so the success
                            // message below shows only when every save succeeded. It also shows
                            // when no voucher matched, because result stays empty.
                            result = result + SavingTransaction();
                            _viewModel.SetVSNOToFMData(_configData);
                        }
                    }

                    if (string.IsNullOrEmpty(result))
                    {
                        new CustomMessageBox(MessageType.Information, "Transactions Saved successfully.").ShowDialog();
                        RefreshTransaction();
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.Error, result).ShowDialog();
                    }
                }
            }
        }
        /// <summary>
        /// Passes the given Net total unchanged to the round-off calculation for BillValue.
        /// </summary>
        private void CalculateRoundOffForSI(decimal net)
        {
            decimal tempValue = net;

            _viewModel._fsh.CalculateRoundoff(FColumnNames.BillValue.ToString(), tempValue, _configData._headerData);
        }

        public int ImportCalculateTransaction()
        {
            ImportCalculationProcess();

            return 0;
        }

        /// <summary>
        /// Fills master data for the body columns, recalculates every row with all flags false,
        /// then rebinds the grid to the row collection so the results appear.
        /// </summary>
        private void ImportCalculationProcess()
        {
            TransBodyFeaturesData bfd = _viewModel._dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);

            new ImportBrowseAndSaveProcess().GetBodyMstDataToSource(_configData.TransBodyColsList.ToArray(), _viewModel._ifd);
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                _viewModel._fsh.DMSCalculations(bfd.dgBody._bodyDataSource[i], _configData._headerData, false, false, false);
            }

            bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
        }

        #endregion

    }
}
