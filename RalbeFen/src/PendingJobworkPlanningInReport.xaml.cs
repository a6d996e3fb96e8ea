/*
 * Builds a WPF report of pending jobwork-in quantities for a date range, and implements the
 * IReport actions by handing the grid and its settings to ConfigurationHelper. The constructor
 * reads the user's saved configuration once. It builds the grid columns and keeps the formula,
 * condition and group-by settings in fields. Pressing View fetches rows, then applies currency
 * conversion, formulas, condition filtering and grouping in that order before binding them. Print,
 * export, email, pivot and chart then work from the bound grid together with the built-in column
 * list and the stored formula element.
 */
using PrivoLia.Helpers;
using PrivoLia.ProductionModels;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex.ControlFactory;
using GarlaRex;
using GarlaRex.Helpers;

namespace RalbeFen
{
    public partial class PendingJobworkPlanningInReport : UserControl, IReport
    {
        LandevelMenuItemData _fmData; int _menuItemId;
        ProductionJobworkInReportViewModel _viewModel;
        Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// Holds the list most recently bound to the grid after all post-processing.
        /// </summary>
        List<ProductionJobworkInReportData> classList = new List<ProductionJobworkInReportData>();
        ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// Set only when the saved configuration has a non-empty FormulaColumn element; while null,
        /// the formula step on View is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the saved configuration; grouping on View runs only when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList = new List<string>(); List<string> valuesList = new List<string>();
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; it is passed
        /// to the print helpers alongside the built-in column list.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch = new DataConnHelper(); MSGHelper msh;
        /// <summary>
        /// Order matters: userRequiredColumnsList must be loaded before ApplyingConfiguration,
        /// which merges it into every column set it adds.
        /// </summary>
        public PendingJobworkPlanningInReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new ProductionJobworkInReportViewModel();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel to the summary data whose From and To date strings are
            // checked before the View fetch runs.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.PendingJobworkPlanningInReport;
            dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// Leaves _fmData, _viewModel and the columns unset and does not call InitializeComponent,
        /// so the report members that read them need the other constructor.
        /// </summary>
        public PendingJobworkPlanningInReport()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from one in the row header, so the first row shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #region Standard Methods
        /// <summary>
        /// Columns are added inside this loop only when the configuration contains a
        /// StandardColumns child; the fallback to built-in columns happens only when the
        /// configuration is null or has no children at all.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (xele != null && xele.HasElements)
            {
                foreach (var item in xele.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        var ele = xele.Element("StandardColumns"); configColumnsListXEle = ele;
                        // An empty StandardColumns element falls back to the built-in column
                        // definitions from GetColumnXElementList, merged with the user's required
                        // columns.
                        if (ele != null && ele.HasElements) { dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, ele.Elements().ToList())); }
                        else { dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList())); }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var ele = xele.Element("FormulaColumn");
                        if (ele != null && ele.HasElements) { FormulaEle = ele; }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var item1 in item.Elements())
                        {
                            // Other children of GroupByData are ignored, so a missing GroupByKeys
                            // or GroupByValues leaves that list as loaded before.
                            if (item1.Name.ToString().Equals("GroupByKeys")) { keysList = gbh.GetKeysList(item1); }
                            else if (item1.Name.ToString().Equals("GroupByValues")) { valuesList = gbh.GetValuesList(item1); }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions")) { conditionsList = gbh.GetConditionsDataList(item); }
                }
            }
            else { dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));  }
        }

        /// <summary>
        /// Parses the string again on every call, so each caller gets its own XElement tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Defines the built-in layout: 19 columns numbered RNo 0 to 18. Only RaisedQty and
            // PendingQty set Total, GroupSum and TotalSum to 1. Several columns take their TypeId
            // from the MstTypeId enum, inserted as integers.
            var response = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (int)MstTypeId.M001_Branch + @"' /><Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (int)MstTypeId.Currency + @"' /><Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (int)MstTypeId.ExchangeRateType + @"' /><Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='120' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='6' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='7' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (int)MstTypeId.PriceList + @"' /><Column RNo='8' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (int)MstTypeId.VoucherType + @"' /><Column RNo='9' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (int)MstTypeId.Executive + @"' /><Column RNo='10' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='13' Binding='Product' ColumnName='Finished Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'  /><Column RNo='14' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'  /><Column RNo='15' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (int)MstTypeId.UnitConversion + @"' /><Column RNo='16' Binding='RaisedQty' ColumnName='Raised Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='17' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='18' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns></ReportConfigurationData>  ";
            // Callers read the Column elements with Elements().Elements(), going from the root
            // through StandardColumns.
            return XElement.Parse(response);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both date strings on the bound summary data must be non-empty; otherwise one of the
            // three prompts below is shown.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is built from the date pickers' string values, with JobworkIn as the
                // pending type.
                var blwsXele = _viewModel.GetPendingReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr, Convert.ToInt32(PendingType.JobworkIn), Convert.ToInt32(MenuItemId.JobworkInDetailedPendingWithQtyAndValueReport));
                // Cast throws if the returned list holds anything that is not
                // ProductionJobworkInReportData.
                List<ProductionJobworkInReportData> obj = dch.GetReportDataList(SPName.UFN_GetRpt_JobworkInDetailedPendingWithQtyAndValue.ToString(), blwsXele, TransType.COMMON.ToString(), new ProductionJobworkInReportData()).Cast<ProductionJobworkInReportData>().ToList();
                if (obj != null && obj.Count > 0)
                {
                    // ToList only forces the lazy Select to run; its returned list is discarded,
                    // so the assignments inside the lambda are the point. For example, Gross 200
                    // with ExchangeRate 1.5 gives GrossInCC 300.
                    if (LoginUserOptions.RequiredCurrencyCalculations) { obj.Select(x => { x.GrossInCC = x.Gross * x.ExchangeRate; return x; }).ToList(); }
                    if (FormulaEle != null) { obj.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList(); }
                    // Condition filtering can remove every row, which is why the count is checked
                    // again after binding.
                    if (conditionsList.Count > 0) { obj = gbh.GetConditionsDataList(obj, conditionsList).Cast<ProductionJobworkInReportData>().ToList(); }
                    // Grouping replaces the row list with a grouped list, so later steps and the
                    // grid see grouped rows only.
                    if (keysList != null && valuesList != null && valuesList.Count > 0) { obj = gbh.GroupingTheGivenListByUsingKeysAndValues(obj, keysList, valuesList, new ProductionJobworkInReportData()).Cast<ProductionJobworkInReportData>().ToList(); }
                    classList = obj;
                    // Clears the existing binding before the new list is assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Filtering can leave an empty list; the grid is then unbound rather than
                    // showing an empty collection.
                    if (classList.Count == 0) { ClearandAddNewRowForReportDataGrid(); }
                }
                else { ClearReportData(); }
            }
            else
            {
                // The prompt is chosen from the pickers. With neither date set, it asks for both.
                // With only From set, it asks for To. Otherwise it asks for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue) { msh.MessageBox(MessageType.Information, "Please Select From Date and To Date."); }
                else if (dpFromDate.SelectedDate.HasValue) { msh.MessageBox(MessageType.Information, "Please Select To Date."); }
                else { msh.MessageBox(MessageType.Information, "Please Select From Date."); }
            }
        }

        #endregion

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
            // Creates the print-design helper for this menu item in Sales print mode before
            // running the design process.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Sales.ToString());
            pdh.PrintDesignProcess(new ProductionJobworkInReportData(), new ProductionJobworkInReportData(), new ProductionJobworkInReportData(), PrintMode.Sales.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in column list and the saved StandardColumns element, along
            // with the formula element and the summary panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with header and summary values, titled with the menu item's name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Uses the same inputs as ExportReport plus the menu item id. The xele argument is not
            // passed on.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configForTrans = new ConfigHelperForTrans();
            // Saves the grid's current layout for this menu item, using the built-in column list
            // as the reference.
            configForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Resets both dates to today before clearing the rows.
            dpFromDate.SelectedDate = System.DateTime.Now;
            dpToDate.SelectedDate = System.DateTime.Now;
            ClearReportData();
        }

        void ClearReportData()
        {
            // A new view model discards the old summary values, so the options panel must be
            // rebound to the new summary object on the next line.
            _viewModel = new ProductionJobworkInReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound first, so clearing the list does not change what the grid shows
            // mid-reset.
            classList.Clear();
        }
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivoting uses the built-in columns merged with the user's required columns, not the
            // saved StandardColumns configuration.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Charting uses the same merged column set as pivot, plus a blank data instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionJobworkInReportData());
        }

        public bool AdvPrintReport()
        {
            // Like PrintReport, but without the control itself; it passes only the grid, the
            // column lists, the summary data and the options panel.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
