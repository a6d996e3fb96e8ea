/*
 * Builds a credit-notes listing report inside a WPF user control, with a grid
 * (dynamicReport.dgReport) whose columns come from a saved XML configuration or from a built-in
 * column list. The constructor reads that configuration once and stores column colours, formula
 * columns, group-by keys and values, and filter conditions in fields. The View button fetches rows
 * for the chosen date range through a stored procedure, then applies currency conversion,
 * conditions, grouping and formulas in that order before binding the grid. Print, export, email,
 * pivot, chart and layout saving are handed to ConfigurationHelper and related helpers through the
 * IReport members, reusing the same fields.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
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
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// <para>Page_Name               : CreditNotesReportUC.xaml</para>
    /// <para>Description             : This page is used for Credit Notes Report</para> 
    /// </summary>
    public partial class CreditNotesReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu entry this report was opened from; it supplies the menu item id and name and is
        /// passed to every configuration, print and export helper.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        private DynamicFinanceReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        private List<DynamicFinanceReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Formula-column settings from the configuration; stays null when the configuration has no
        /// non-empty FormulaColumn element, which turns off formula evaluation on View and passes
        /// null to the print, export, pivot and chart helpers.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from GroupByData; grouping runs only when valuesList has
        /// at least one entry.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Filter conditions from the Conditions element; an empty list means rows are not filtered
        /// after loading.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Configured StandardColumns element, used by both print paths; it stays null if the
        /// configuration has no StandardColumns element at all.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Columns the current user must see, merged with the configured or built-in columns
        /// whenever the grid columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        /// <summary>
        /// Column elements that carry a ColumnColor or RowColor child; ApplyingConfiguration
        /// replaces this element, so its initial content is never used.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        private MSGHelper msh;

        #region Constructors
        public CreditNotesReportUC(LandevelMenuItemData fmData)
        {
            // InitializeComponent must run first because ApplyingConfiguration and the lines after
            // it touch spOptions and dynamicReport, which the XAML creates.
            InitializeComponent();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new DynamicFinanceReportViewModel();
            classList = new List<DynamicFinanceReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            // Filled before ApplyingConfiguration, which merges these required columns into every
            // column set it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the option panel (dates and other summary inputs) to the view model's summary
            // data, which View reads for the date range.
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += CreditNotesReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration so the Tag points to the colour element that method
            // built, not the one from the field initializer.
            this.Tag = colorsColumnXEle;
        }
        private void CreditNotesReportUC_Loaded(object sender, RoutedEventArgs e) { }
        /// <summary>
        /// Parameterless constructor skips InitializeComponent and leaves every field unset, so
        /// none of the report members can run on an instance made this way.
        /// </summary>
        public CreditNotesReportUC() { }
        #endregion
        #region Events
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a 1-based row number in the row header, for example the row at index 0 shows
            // "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the stored configuration and applies it child by child: StandardColumns builds the
        /// grid columns and collects colour columns, FormulaColumn sets FormulaEle, GroupByData
        /// fills the key and value lists, and Conditions fills the condition list. Elements with
        /// other names are ignored. When there is no configuration or it has no children, the grid
        /// gets the built-in column list instead. If the configuration has children but no
        /// StandardColumns element, no columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);//Gets entire xml configuration data
            colorsColumnXEle = new XElement("Columns");
            if (configXele != null && configXele.HasElements)
            {
                foreach (var ele in configXele.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))// it will apply configurations data to Standard Grid Columns
                    {
                        var columnSele = configXele.Element("StandardColumns");
                        configColumnsListXEle = columnSele;
                        if (columnSele != null && columnSele.HasElements)
                        {
                            // Adds the configured column elements, merged with the user's required
                            // columns, as grid columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnSele.Elements().ToList()));
                            foreach (var col in columnSele.Elements())
                            {
                                // Only columns with a colour setting are kept; btnView_Click hands
                                // this set to AssignRowAndCellStyle before loading data.
                                if ((col.Element("ColumnColor") != null || col.Element("RowColor") != null) && col.HasElements)
                                {
                                    colorsColumnXEle.Add(col);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in columns;
                            // the double Elements() steps go from the root to StandardColumns and
                            // then to its Column elements, matching the level used in the
                            // configured branch.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))// it will apply configurations data to Formula Grid Columns
                    {                        
                        var fcEle = configXele.Element("FormulaColumn");
                        if (fcEle != null && fcEle.HasElements)
                        {
                            FormulaEle = fcEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))// it is retrieve GroupBy keys and values from Config data XElement
                    {
                        // Each child of GroupByData is matched by name; if a name appears twice,
                        // the later one overwrites the earlier list.
                        foreach (var gele in ele.Elements())
                        {
                            if (gele.Name.ToString().Equals("GroupByKeys"))
                            { keysList = gbh.GetKeysList(gele); }
                            else if (gele.Name.ToString().Equals("GroupByValues"))
                            { valuesList = gbh.GetValuesList(gele); }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))// it is retrieve Condition from Config data XElement
                    {
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else//if config data is null then assign the required columns
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList()));
            }
        }
        /// <summary>
        /// Returns the built-in column definitions: 41 Column elements numbered RNo 0 to 40 inside
        /// StandardColumns, wrapped in a ReportConfigurationData root. Several columns get a TypeId
        /// attribute from a MstTypeId member, converted to its integer value when the string is
        /// built. Only Amount and AmountInCC have Total, GroupSum and TotalSum set to 1, and only
        /// Amount has PivotType 3. The XML is parsed on each call, so every caller gets a fresh
        /// element tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string colList = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.BranchGSTType).ToString() + "'/><Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZoneType).ToString() + "'/><Column RNo='8' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/><Column RNo='9' Binding='PartyGroup' ColumnName='Account Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='PartyCode' ColumnName='Account Code' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='PartyDescription' ColumnName='Account Description' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='12' Binding='PartyAddress1' ColumnName='Account Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='13' Binding='PartyAddress2' ColumnName='Account Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='14' Binding='PartyMobile' ColumnName='Account Mobile' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='15' Binding='PartyEmail' ColumnName='Account Email' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='16' Binding='PartyPAN' ColumnName='Account PAN' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='17' Binding='PartyTIN' ColumnName='Account TIN' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='18' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExecutivesList).ToString() + "'/><Column RNo='19' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CostCentresList).ToString() + "' /><Column RNo='20' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchDivisionList).ToString() + "' /><Column RNo='21' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VochTypesList).ToString() + "'/><Column RNo='22' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='23' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='24' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='25' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='26' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='27' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='28' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CurrencyList).ToString() + "'/><Column RNo='29' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateTypeList).ToString() + "'/><Column RNo='30' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='31' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='32' Binding='ContraAccount' ColumnName='Contra Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/><Column RNo='33' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='34' Binding='InstrumentType' ColumnName='Instrument Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='35' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='36' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='37' Binding='InstrumentDetails' ColumnName='Instrument Details' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='38' Binding='AmountInCC' ColumnName='Amount In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='39' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='40' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> </StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(colList);
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Applies row and cell colours before loading rows, so the styles are in place when
            // the new items are bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the built-in column list merged with required columns, not the configured
            // StandardColumns, along with the rows already shown in the grid and the current
            // formula settings.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart follows the same column and data path as pivot and also passes an empty
            // DynamicFinanceReportData instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicFinanceReportData());
        }
        /// <summary>
        /// Loads and shapes report rows when both summary date strings are non-empty; otherwise it
        /// asks for the missing date. Steps run in a fixed order: fetch, currency amount,
        /// conditions, grouping, formulas, bind. Conditions and grouping therefore see the
        /// AmountInCC values, and formulas see the grouped rows.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {            
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Builds the filter XML from the credit-notes menu id and the two dates in
                // yyyyMMdd form.
                XElement reportFilterXele = _viewModel.GetReportFilterXElement((int)MenuItemId.CreditNotesReport, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // Runs the USP_Report1 stored procedure with the filter and casts each returned
                // item to DynamicFinanceReportData.
                var data = dch.GetReportDataList(SPName.USP_Report1.ToString(), reportFilterXele, TransType.Report.ToString(), new DynamicFinanceReportData()).Cast<DynamicFinanceReportData>().ToList();
                if (data != null && data.Count > 0)
                {
                    
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Sets AmountInCC on each row in place; ToList forces the lazy Select to
                        // run, and its result is discarded. For example, Amount 100 with
                        // ExchangeRate 2 gives AmountInCC 200.
                        data.Select(x => { x.AmountInCC = x.Amount * x.ExchangeRate; return x; }).ToList();
                    }
                    if (conditionsList.Count > 0)
                    {
                        // Replaces the list with the rows that pass the configured conditions,
                        // which can leave it empty.
                        data = gbh.GetConditionsDataList(data, conditionsList).Cast<DynamicFinanceReportData>().ToList();
                    }
                    // Grouping needs a non-null key list and at least one value; the key list
                    // itself may be empty.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {                       
                        data = gbh.GroupingTheGivenListByUsingKeysAndValues(data, keysList, valuesList, new DynamicFinanceReportData()).Cast<DynamicFinanceReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Evaluates the formula columns on each row in place, again using ToList
                        // only to force the Select to run.
                        data.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    classList = data;
                    // Clearing ItemsSource first makes the grid drop its old item source before
                    // the new list is assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Covers the case where conditions or grouping removed every row; the grid is
                    // then left with no source.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows came back, so the view model, summary binding, grid and cached list
                    // are reset.
                    ClearReportData();
                }
            }
            else
            {
                // The prompt is chosen from the date pickers: no dates gives the combined message;
                // a From date alone asks for To; any other case asks for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Message, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Message, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please Select From Date.");
                }
            }
        }
        /// <summary>
        /// Despite its name, this only clears the grid's item source and adds no row.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        #region Interface Members
        public int ReportID { get; set; }
        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always reports success without doing anything; the data is loaded only by the View
        /// button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // Opens the print designer for this menu item in report mode, passing three fresh
            // empty data objects.
            NewPrintDesignHelper printDesign = new NewPrintDesignHelper(_menuItemId, PrintMode.Report.ToString());
            printDesign.PrintDesignProcess(new DynamicFinanceReportData(), new DynamicFinanceReportData(), new DynamicFinanceReportData(), PrintMode.Report.ToString());

        }
        public bool PrintReport()
        {
            // Print passes both the built-in column list and the configured columns (null when not
            // configured) with the summary data and option panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and email pass the view model's _summaryDataSource along with _summaryData,
            // while the print paths pass only _summaryData.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Sends the same export as ExportReport by email and returns the helper's result; the
            // xele argument is not passed on.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            // Saves the grid layout against the built-in column list and always returns true,
            // whatever the helper does.
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        /// <summary>
        /// Does nothing; refreshing is done only through the View button.
        /// </summary>
        public void RefreshReport()
        {
            return;
        }
        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Replaces the view model and rebinds the option panel to its new summary data, so summary
        /// values left from the previous run are discarded rather than edited. classList is cleared
        /// in place, and the grid's source is set to null first.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DynamicFinanceReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        #endregion
    }
}
