/*
 * A WPF user control that implements IReport and shows a dynamic listing report of dated vouchers
 * with products and vendors in a DevExpress-backed grid. The constructor loads the user's required
 * columns and then the saved configuration: grid columns, colour columns, a formula element,
 * group-by keys and values, and row conditions. These are kept in fields and read again on each
 * View click. A View click sends a date filter to a stored procedure, parses the returned XML into
 * rows, and applies formula, conditions and group-by in that order before binding the grid. Print,
 * export, email, pivot and chart hand the same grid, summary data and built-in column XML to
 * ConfigurationHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using ValdaVio;
using TalleTor.FusilEnums;
using TalleTor.DataModel;
using TalleTor.Constants;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    /// Interaction logic for DefinePreferredVendorReportUC.xaml
    /// </summary>
    public partial class DefinePreferredVendorReportUC : UserControl, TalleTor.Rules.IReport
    {
        /// <summary>
        /// Source of the menu item id and name that are passed to every configuration, print and
        /// export helper call.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;

        /// <summary>
        /// Holds the summary data bound to spOptions, including the From/To dates. ClearReportData
        /// replaces this object, so spOptions.DataContext must be set again each time.
        /// </summary>
        DynamicListingReportViewModel _viewModel;
        Dictionary<string, string> filterDict;

        /// <summary>
        /// The list last bound to the grid after formula, condition and group-by processing.
        /// </summary>
        List<DynamicListingReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// FormulaEle stays null unless the saved configuration has a non-empty FormulaColumn. The
        /// "ColumnsData" element created here is replaced by a "Columns" element in
        /// ApplyingConfiguration.
        /// </summary>
        XElement FormulaEle, colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// keysList, valuesList and conditionsList start empty. Group-by runs only when valuesList
        /// has items, and condition filtering runs only when conditionsList has items.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Stays null when the saved configuration has no StandardColumns element. It is still
        /// passed to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Holds the last report XML parsed in btnView_Click.
        /// </summary>
        XElement editTransactionXElement;
        TrailVersionHelper tvh;
        MSGHelper msh;
        /// <summary>
        /// Loaded once in the constructor. It is merged with the configured or built-in columns
        /// every time columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;

        public DefinePreferredVendorReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new DynamicListingReportViewModel();
            classList = new List<DynamicListingReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            editTransactionXElement = null;
            // Must run before ApplyingConfiguration, which reads this list when adding grid
            // columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Needs InitializeComponent to have run first, because it adds columns to the
            // dynamicReport control.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // Focus is set in the Loaded handler, so it runs only after the control has been
            // loaded into the visual tree.
            this.Loaded += new RoutedEventHandler(DefinePreferredVendorReportUC_Loaded);
            // Runs after ApplyingConfiguration, so Tag receives the replaced "Columns" element
            // that holds the colour-bearing columns.
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// First Control Focus 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DefinePreferredVendorReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Does not call InitializeComponent or create any helper, so every field built in the
        /// other constructor stays null here.
        /// </summary>
        public DefinePreferredVendorReportUC()
        {
        }

        #region First Loading Applying Original Code
        /// <summary>
        /// Row headers are 1-based: the row at index 0 shows "1".
        /// </summary>
        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // adding row number
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// DataGrid And Pivot Configuration Applying 
        /// </summary>
        private void ApplyingConfiguration()
        {
            // May return null or an empty element. In either case the built-in column XML is used
            // below.
            XElement configListXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            #region
            // Reset before the loop, so only colour columns from this configuration are collected.
            colorsColumnXEle = new XElement("Columns");
            if (configListXele != null && configListXele.HasElements)
            {
                foreach (XElement xele in configListXele.Elements())
                {
                    // Each child of the configuration is dispatched by element name. Unknown names
                    // are ignored.
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement tempXele = configListXele.Element("StandardColumns");
                        configColumnsListXEle = tempXele;
                        if (tempXele != null && tempXele.HasElements)
                        {
                            // Grid columns come from the saved StandardColumns, combined with the
                            // user-required columns by the helper.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, tempXele.Elements().ToList()));
                            foreach (XElement tempEle in tempXele.Elements())
                            {
                                // Only columns that carry a ColumnColor or RowColor child are
                                // collected. btnView_Click later uses them for row and cell
                                // styling.
                                if ((tempEle.Element("ColumnColor") != null || tempEle.Element("RowColor") != null) && tempEle.HasElements)
                                {
                                    colorsColumnXEle.Add(tempEle);
                                }
                            }
                        }
                        else
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement tempFormulaEle = configListXele.Element("FormulaColumn");
                        if (tempFormulaEle != null && tempFormulaEle.HasElements)
                        {
                            // An empty FormulaColumn leaves FormulaEle null, so formula processing
                            // is skipped in btnView_Click.
                            FormulaEle = tempFormulaEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read independently. If one is missing,
                        // its list keeps its previous value.
                        foreach (XElement groupByEle in xele.Elements())
                        {
                            if (groupByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByEle);
                            }
                            else if (groupByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByEle);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // Parsed condition rows; a non-empty list filters the report rows on every
                        // View click.
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            #endregion

        }
        /// <summary>
        /// XElements For Configuration Applying Data
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // Built-in layout of 26 columns numbered RNo 0 to 25. Each column gives its binding
            // property, caption, data type, width, hidden flag, total flags and pivot type. Only
            // ExchangeRate and LeadTime set Total and TotalSum to 1.
            string xmlconfig = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='BranchStr' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='7' Binding='BranchZoneStr' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='CurrencyStr' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='ExchangeRateTypeStr' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='11' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='12' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='Category' ColumnName='Product Category' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/><Column RNo='16' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='20' Binding='BaseUnitStr' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='21' Binding='PreferedVendors' ColumnName='Prefered Vendors' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='22' Binding='LeadTime' ColumnName='Lead Time' Caption='' DataType='Text' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='23' Binding='ExecutiveStr' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='24' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> <Column RNo='25' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> </StandardColumns></ReportConfigurationData>  ";
            // The string is parsed on every call, so each caller gets a new element tree.
            return XElement.Parse(xmlconfig);
        }
        #endregion

        #region IReport Members
        public int ReportID { get; set; }
        /// <summary>
        /// Report Options Method Which Program Flow is under Which Structure
        /// </summary>
        /// <returns></returns>
        public int ReportOptions()
        {
            // Tells the host to treat this control as a dynamic listing report.
            return (int)ReportOptionsType.DynamicListingReport;
        }
        /// <summary>
        /// View Report
        /// </summary>
        /// <returns></returns>
        public bool ViewReport()
        {
            // Always reports that viewing is allowed.
            return true;
        }
        /// <summary>
        /// Report Design Area
        /// </summary>
        public void PrintDesign()
        {
            // Print design is opened in Normal mode. Empty DynamicListingReportData instances
            // serve as the data shape for each of the three model arguments.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Normal.ToString());
            // Listing And Listing With Trans In One Column   -- BaseModel 
            pdh.PrintDesignProcess(new DynamicListingReportData(), new DynamicListingReportData(), new DynamicListingReportData(), PrintMode.Normal.ToString());
        }
        /// <summary>
        /// Print Report
        /// </summary>
        /// <returns></returns>
        public bool PrintReport()
        {
            // Print gets both the built-in column XML and the configured columns, which may be
            // null, along with the formula element and the summary data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Advanced Print
        /// </summary>
        /// <returns></returns>
        public bool AdvPrintReport()
        {
            // Advanced Print View
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Export Report
        /// </summary>
        /// <returns></returns>
        public string ExportReport()
        {
            // Export reads rows from the view model's summary data source, not from classList.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource.Cast<object>(), GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Email Report
        /// </summary>
        /// <param name="xele"></param>
        /// <returns></returns>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource.Cast<object>(), GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Save Config Settings
        /// </summary>
        /// <returns></returns>

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the current grid layout against the built-in columns. The method then returns
            // true regardless of the outcome.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        /// <summary>
        /// Refresh Report
        /// </summary>
        public void RefreshReport()
        {
        }
        /// <summary>
        /// Clear Report Data
        /// </summary>
        public void ClearReport()
        {
            #region Filter Ui
            // Both date pickers are reset to the current date before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            #endregion
            ClearReportData();
        }
        /// <summary>
        /// Report Data Clear Method
        /// </summary>
        private void ClearReportData()
        {
            // A fresh view model discards the old summary data. Rebinding spOptions makes the
            // filter panel show the new object, and clearing ItemsSource empties the grid.
            _viewModel = new DynamicListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        #region ForReportGridViewStyle
        void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styling is applied on every click, before the data query, using the colour columns
            // collected during configuration.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);

            // DataBase Call Mechanism
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML carries the PreferedVendors menu id and both dates in yyyyMMdd
                // form.
                XElement filterXele = _viewModel.GetReportFilterXElement((int)MenuItemId.PreferedVendors, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string returnResult = string.Empty;
                // An empty result clears the view model and the grid instead of parsing.
                returnResult = dch.GetResultFromDataBase(SPName.spc_ReportFilterXml.ToString(), filterXele, TransType.ReportHistory.ToString());
                if (!string.IsNullOrEmpty(returnResult))
                {
                    XElement reportXele = XElement.Parse(returnResult);

                    editTransactionXElement = reportXele;
                    // The parsed result is also stored in the static session field, where other
                    // code can read the last report XML.
                    LoginUserSession.reportXElement = reportXele;
                    // Row objects are built from the parsed XML. FormulaEle is passed in, and may
                    // be null.
                    var pdsl = _viewModel.GetReportDataList(reportXele, FormulaEle);

                    if (FormulaEle != null)
                    {
                        // Select is used only for its side effect, and ToList forces it to run.
                        // Each row is updated in place and the returned list is discarded.
                        pdsl.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    if (conditionsList.Count > 0)
                    {
                        // The condition filter returns a sequence, which is cast back to
                        // DynamicListingReportData and materialised.
                        pdsl = gbh.GetConditionsDataList(pdsl, conditionsList).Cast<DynamicListingReportData>().ToList();
                    }
                    // Grouping runs only when keys exist and at least one value column is set. The
                    // grouped result comes back as XML and replaces the row list.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        reportXele = gbh.GetSummaryDataList(pdsl, keysList, valuesList);
                        var gbEle = reportXele.Elements("Data").ToList();
                        // If grouping yields no Data elements, the ungrouped rows are kept rather
                        // than showing an empty grid.
                        if (gbEle != null && gbEle.Count > 0)
                        {
                            pdsl = new List<DynamicListingReportData>();
                            foreach (XElement xele in gbEle)
                            {
                                DynamicListingReportData prSum = _viewModel.GetReportData(xele);
                                pdsl.Add(prSum);
                            }
                        }
                    }
                    classList = pdsl;
                    // Setting ItemsSource to null first forces the grid to rebind, even when the
                    // same list instance is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // An empty result leaves the grid with no items source rather than an empty
                    // list.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                // Messages depend on the picker states: both empty asks for both dates, From set
                // asks for To, and otherwise asks for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                else if (dpFromDate.SelectedDate.HasValue)
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                else
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
            }
        }
        /// <summary>
        /// Clear And Add New Row For Report Datagrid No Data To Process
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid's items source. No placeholder row is added.
            dynamicReport.dgReport.ItemsSource = null;
        }
        /// <summary>
        /// Pivot  OR Chart
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the built-in columns merged with the user-required ones, not the saved
            // StandardColumns, plus the current grid and formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same column set as pivot. An empty DynamicListingReportData supplies
            // the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicListingReportData());
        }
        #endregion
    }
}
