/*
 * Builds and shows a production sales report in a grid inside `dynamicReport`, with a summary
 * panel bound to the view model. The constructor reads stored configuration to choose grid
 * columns, a formula element, grouping keys and values, and row conditions. A View click then
 * checks both dates, loads rows through a stored procedure, and adds exchange-rate amounts. It
 * applies the formula, filters by the conditions and groups the rows, in that order, then binds
 * and summarizes them. Print, export, email, pivot, chart and advanced print pass `classList`, the
 * summary data, `FormulaEle` and the column XML to helper classes. `ClearReportData` replaces the
 * view model, so every binding to it is reset there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using RalbeFen.Helpers;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Xml.Linq;
using TalleTor.Rules;
using ValdaVio;
using PrivoLia.ProductionModels;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.FusilDynamicReports
{
    public partial class ProductionSalesBookReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item given to the constructor; supplies the menu id, the report name used in export
        /// and email, and the key for the configuration lookup. It is also stored in
        /// `dynamicReport.Tag`.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the date strings, the summary data bound to `spOptions`, and the summary data
        /// source bound to the grid. Because `ClearReportData` swaps in a new instance, anything
        /// bound to the old one must be rebound there.
        /// </summary>
        ProductionSalesReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// The steps run in a set order: the helpers and lists must exist before
        /// `ApplyingConfiguration` runs, because that method uses `ch`, `gbh` and
        /// `userRequiredColumnsList` and overwrites the default lists.
        /// </summary>
        public ProductionSalesBookReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();

            _viewModel = new ProductionSalesReportViewModel();
            classList = new List<ProductionSalesReportData>();
            filterDict = new Dictionary<String, String>();
            keysList = new List<String>();
            valuesList = new List<String>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            // Loaded before `ApplyingConfiguration` because every column set it builds is merged
            // with these user-required columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The initial bindings point at the first view model; after a reset, `ClearReportData`
            // repeats these two bindings for the new instance.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.ProductionSales;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            this.Loaded += SalesBookReportUC_Loaded;
            dynamicReport.Tag = _fmData;
        }

        void SalesBookReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Numbers rows from one in the row header; for example, the row at index 0 shows "1" and
        /// the row at index 4 shows "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #region Variable
        /// <summary>
        /// Rows currently shown in the grid. Printing and exporting run only when it is non-empty,
        /// and `ClearReportData` empties it in place.
        /// </summary>
        List<ProductionSalesReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Set only when the configuration has a non-empty `FormulaColumn` element; while it is
        /// null, the formula step in the View flow is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys from the configuration. Grouping runs only when the values list (next
        /// field) is non-null and has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Starts empty, so the `Count` check in the View flow is safe when the configuration has
        /// no `Conditions` element.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured `StandardColumns` element, or null when the configuration has none. The
        /// print routines receive it together with the default column XML.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        MSGHelper msh;
        List<XElement> userRequiredColumnsList;

        #endregion

        /// <summary>
        /// Runs none of the setup in the other constructor: the helpers, lists and grid bindings
        /// stay unset. Members that use them need an instance built with menu item data.
        /// </summary>
        public ProductionSalesBookReportUC()
        {

        }
        /// <summary>
        /// Reads each top-level element of the stored configuration and routes it by name. Column
        /// elements go straight to the grid. Formula, grouping and condition elements are kept in
        /// fields for the View flow. Elements with any other name are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // When no configuration exists, or it has no child elements, the default column list
            // from `GetColumnXElementList` is used (see the else branch at the end).
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId); if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement eachXEle in configXEle.Elements())
                {
                    if (eachXEle.Name.ToString().Equals("StandardColumns")) //Select StandardColumns Element in Configuration
                    {
                        // Reads the first child named `StandardColumns` from the root, and keeps
                        // it for the print methods even when it has no columns.
                        XElement standardColxEle = configXEle.Element("StandardColumns"); configColumnsListXEle = standardColxEle;
                        if (standardColxEle != null && standardColxEle.HasElements)//If Element Exist Load Configuration Columns in DataGrid
                        {
                            // Passes the configured column elements and the user-required columns
                            // to `ch`, which combines them into one column set for the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColxEle.Elements().ToList()));
                        }
                        else // If element Not Exist Get Default Columns List and Load in DataGrid.
                        {
                            // `Elements().Elements()` steps from the `ReportConfigurationData`
                            // root, through `StandardColumns`, to the `Column` elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (eachXEle.Name.ToString().Equals("FormulaColumn"))//Select FormulaColumn Element in Configuration for Apply any columns transaction manual
                    {
                        XElement formulaEle = configXEle.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (eachXEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Only `GroupByKeys` and `GroupByValues` children are read; a later child
                        // with the same name replaces the list set by an earlier one.
                        foreach (XElement ele in eachXEle.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(ele);
                            }
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(ele);
                            }
                        }
                    }
                    else if (eachXEle.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty default list with the parsed conditions; these later
                        // filter rows in the View flow.
                        conditionsList = gbh.GetConditionsDataList(eachXEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Loads report rows for the chosen date range and shapes them in a fixed order: currency
        /// amounts, formula, condition filter, then grouping. It then binds the result and computes
        /// the summary.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both date strings must be non-empty; otherwise no data is requested, and the else
            // branch shows a prompt.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML carries the report menu id and both dates in yyyyMMdd form.
                XElement xeleresult = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.ProductionSalesReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The new `ProductionSalesReportData` instance tells the helper which row type to
                // build; the result is cast back to that type.
                List<ProductionSalesReportData> productionSalesReportData = dch.GetReportDataList(SPName.ProductionSaleReport.ToString(), xeleresult, TransType.ProductionSaleReport.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();

                if (productionSalesReportData != null && productionSalesReportData.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // `ToList` forces the lazy `Select` to run; its result is discarded, and
                        // the rows are changed in place. For example, `Gross` 100 with
                        // `ExchangeRate` 2.5 gives `GrossInCC` 250.
                        productionSalesReportData.Select(x => { x.GrossInCC = x.Gross * x.ExchangeRate; x.VATInCC = x.VAT * x.ExchangeRate; x.DiscInCC = x.Disc * x.ExchangeRate; x.NetInCC = x.Net * x.ExchangeRate; x.CSTInCC = x.CST * x.ExchangeRate; return x; }).ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Runs after the currency step, so any formula that reads the `InCC`
                        // fields sees them already filled.
                        productionSalesReportData.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    if (conditionsList.Count > 0)
                    {
                        // Filtering can remove every row, which leads to the empty-grid case
                        // below.
                        productionSalesReportData = gbh.GetConditionsDataList(productionSalesReportData, conditionsList).Cast<ProductionSalesReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Replaces the row list with the grouped rows built from the keys and
                        // value fields.
                        productionSalesReportData = gbh.GroupingTheGivenListByUsingKeysAndValues(productionSalesReportData, keysList, valuesList, new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();
                    }

                    _viewModel._reportDataSource = productionSalesReportData;
                    classList = productionSalesReportData;
                    // Setting the source to null first makes the grid drop its old rows before the
                    // new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The summary uses the default column XML, not the configured columns.
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                    if (classList.Count == 0)
                    {
                        // Conditions or grouping left no rows. The grid shows one blank row, but
                        // `classList` stays empty, so print and export still refuse.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // The data source returned no rows, so the whole view model and grid are
                    // reset.
                    ClearReportData();
                }
            }
            else
            {
                // Chooses the prompt from the pickers: both empty asks for both dates; a set From
                // date means only To is missing; otherwise only From is missing.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null) { msh.MessageBox(MessageType.Information, "Please Select From Date and To Date."); }
                else if (dpFromDate.SelectedDate != null) { msh.MessageBox(MessageType.Information, "Please Select To Date."); }
                else { msh.MessageBox(MessageType.Information, "Please Select From Date."); }
            }
        }


        /// <summary>
        /// Returns the default column layout: a `ReportConfigurationData` root holding one
        /// `StandardColumns` element with one `Column` per row field. `Branch`, `BranchZone`,
        /// `Account`, `TaxClass` and `VoucherType` also carry a `TypeId` taken from `MstTypeId`.
        /// Only numeric columns have `Total`, `GroupSum` and `TotalSum` set to 1 and `PivotType`
        /// set to 2.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            //Total : 0 or 1 	GroupSum: 0 or 1 		GroupCount: 0 or 1 	  TotalSum: 0 or 1 			TotalCount: 0 or 1	PivotType: 0 or 1 or 2
            string columnsXEle = @" <ReportConfigurationData> <StandardColumns>" +
     "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
     "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
     "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" +
     Convert.ToInt32(MstTypeId.Branch).ToString() + "' />" +
     "<Column RNo='3' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" +
     Convert.ToInt32(MstTypeId.BranchZone).ToString() + "'/>" +
     "<Column RNo='4' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" +
     Convert.ToInt32(MstTypeId.AccPostingGrp).ToString() + "'/>" +
     "<Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
     "<Column RNo='6' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
     "<Column RNo='7' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='8' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='9' Binding='FreeQty' ColumnName='Free Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='10' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='11' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='12' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='13' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='14' Binding='ServiceTax' ColumnName='ST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='15' Binding='ServiceTaxInCC' ColumnName='ST In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='16' Binding='BED' ColumnName='BED' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='17' Binding='BEDInCC' ColumnName='BED In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='18' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='19' Binding='VATInCC' ColumnName='VAT In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='20' Binding='CST' ColumnName='CST' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='21' Binding='CSTInCC' ColumnName='CST In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='22' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='23' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
     "<Column RNo='24' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
     "<Column RNo='25' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" +
     Convert.ToInt32(MstTypeId.EleTaxClass).ToString() + "'/>" +
     "<Column RNo='26' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" +
     Convert.ToInt32(MstTypeId.VoucherType).ToString() + "'/>" +
     "<Column RNo='27' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
     "<Column RNo='28' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/></StandardColumns> </ReportConfigurationData> ";
            // Each call parses the string into a new tree, so a caller that changes the result
            // does not affect later calls.
            return XElement.Parse(columnsXEle);
        }

        #region IReport Members

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Print design receives three blank row instances in place of real data, in new-print
            // mode.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.New.ToString());
            pdh.PrintDesignProcess(new ProductionSalesReportData(), new ProductionSalesReportData(), new ProductionSalesReportData(), PrintMode.New.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }
        /// <summary>
        /// Returns false and shows a message when there are no rows; otherwise it returns the print
        /// helper's result.
        /// </summary>
        private bool PrintMechanism()
        {
            bool isSuccess = false;
            NewPrintHelper npH = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                // The printed columns come from the configured `StandardColumns` element, with the
                // default column XML passed in as well.
                List<ReportColumnsData> ltClmns = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                isSuccess = npH.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, ltClmns, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Body.");
            }
            return isSuccess;
        }
       
        public string ExportReport()
        {
            if (classList != null && classList.Count > 0)
            {
                // Returns the helper's result, which includes the header and summary values.
                return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
                // The empty string signals that nothing was exported.
                return string.Empty;
            }
        }
        public bool EmailReport(XElement xele)
        {
            // Unlike print and export, this does not check `classList` before handing the grid to
            // the helper.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            // This local `ch` hides the `ConfigurationHelper` field of the same name for the rest
            // of the method.
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            // Saves the current grid layout against the menu item, with the default columns as the
            // base; the method then returns true unconditionally.
            ch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        public void RefreshReport()
        {
           
        }

        public void ClearReport()
        {
            // Resets both pickers to today before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Replaces the view model instead of clearing it, rebinds the summary panel and the grid
        /// to the new instance, and empties `classList` so print and export see no rows.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProductionSalesReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // A one-row placeholder list that is bound to the grid but stored in no field.
            List<ProductionSalesReportData> ltNew = new List<ProductionSalesReportData>();
            ltNew.Add(new ProductionSalesReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = ltNew;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the default columns merged with the user-required ones, not the
            // configured `StandardColumns`.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart is built the same way as pivot and also passes a blank row instance to mark
            // the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionSalesReportData());
        }
        #region Advanced Print Mechanism
        public bool AdvPrintReport()
        {
            // Advanced print passes both the default column XML and the configured columns
            // element, which may be null.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion
        #endregion
    }
}
