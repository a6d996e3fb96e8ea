/*
 * Loads a date-filtered report into a WPF user control and offers pivot, chart, print, export and
 * e-mail on the rows shown. The constructor reads a stored configuration that decides the grid
 * columns, formula columns, row conditions and group-by keys and values. It does this only after
 * userRequiredColumnsList is loaded, because column setup reads that list. The View button runs a
 * stored procedure over the chosen dates and parses its XML result into rows. The rows then pass
 * through formula, condition and group-by steps, in that order, before they are bound to the grid.
 * The fixed column definition built by GetColumnXElementList is the fallback column set and also
 * goes to every pivot, chart, print, export and e-mail helper.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using System.Linq;
using DevExpress.Xpf.Grid;
using Object = System.Object;
using GarlaRex;
using PrivoLia;
using System.Text;
using GarlaRex.Helpers;
using TalleTor.Rules;
using System.Windows.Media.Animation;
using RalbeFen.Helpers;
using TalleTor.DataModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

#endregion

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for DefineInventoryLevelsReportUC.xaml
    /// </summary>
    public partial class DefineInventoryLevelsReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed to the constructor; it selects the stored configuration and print
        /// design, and the constructor puts it in the grid host's Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Supplies the date range and summary values bound to spOptions. ClearReportData replaces
        /// it, which also replaces what the options panel shows.
        /// </summary>
        private DynamicListingReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid: either detail rows or, when group-by runs, the summary
        /// rows built from them.
        /// </summary>
        private List<DynamicListingReportData> classList;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        /// <summary>
        /// FormulaColumn element from the configuration. It stays null unless that element exists
        /// and has children, and null skips the per-row formula step.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys. The summary step needs this list to be non-null, but it may be empty.
        /// </summary>
        private List<string> keysList;
        /// <summary>
        /// Group-by values. The summary step runs only when this list holds at least one entry.
        /// </summary>
        private List<string> valuesList;
        /// <summary>
        /// Row filters from the Conditions element; they are applied only when the list has
        /// entries.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the configuration. It stays null when the configuration has
        /// none and is handed to the print helpers as is.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Last parsed query result. ClearReportData keeps it, so the next Loaded event still
        /// publishes it to the session.
        /// </summary>
        private XElement editTransactionXElement;
        /// <summary>
        /// Set after a query returns data and cleared by ClearReportData. While set, each Loaded
        /// event runs the query again.
        /// </summary>
        private bool editTransactionCheking = false;
        /// <summary>
        /// The initial ColumnsData element is replaced by an empty Columns element in
        /// ApplyingConfiguration. That happens before the constructor copies it into Tag, so Tag
        /// holds the Columns element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        private TrailVersionHelper tvh;
        private MSGHelper msh;
        /// <summary>
        /// User-selected columns, merged with the column definitions each time grid columns are
        /// built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        /// <summary>
        /// The order matters: userRequiredColumnsList must be filled before ApplyingConfiguration
        /// uses it. spOptions is bound only after the view model exists.
        /// </summary>
        public DefineInventoryLevelsReportUC(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;
            this.dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            this._viewModel = new DynamicListingReportViewModel();
            this.classList = new List<DynamicListingReportData>();
            this.filterDict = new Dictionary<string, string>();
            this.keysList = new List<string>();
            this.valuesList = new List<string>();
            this.conditionsList = new List<ReportConfigConditionsData>();
            this.ch = new ConfigurationHelper();
            this.gbh = new ReportConfigGroupByHelper();
            this.msh = new MSGHelper();
            this.editTransactionXElement = null;
            // Read here, before ApplyingConfiguration, because every column-building branch there
            // merges this list with the column definitions.
            this.userRequiredColumnsList = ch.GetUserRequiredColumnsList(this._fmData);
            this.ApplyingConfiguration();
            this.spOptions.DataContext = this._viewModel._summaryData;
            this.Loaded += DefineInventoryLevelsReportUC_Loaded;
            this.dynamicReport.Tag = _fmData;
            // Runs after ApplyingConfiguration, so Tag gets the Columns element holding the
            // colour-bearing columns, not the field's initial ColumnsData element.
            this.Tag = colorsColumnXEle;
        }
        #region Constructors
        /// <summary>
        /// Calls neither InitializeComponent nor any helper constructor. Every helper field stays
        /// null, so members that use ch, dch or the grid need the other constructor.
        /// </summary>
        public DefineInventoryLevelsReportUC()
        {

        }
        #endregion
        #region Events
        private void DefineInventoryLevelsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Applies focus handling to the options panel on every load, not only the first one.
            ch.ControlFocusApplying(this.spOptions);
            // Once a query has returned data, each reload of the control fetches the report again
            // with the current dates.
            if (editTransactionCheking) {
                GetReportValuesWhenViewClick();
            }
            // Publishes the last parsed result to the session, or null if no query has returned
            // data yet.
            LoginUserSession.reportXElement = editTransactionXElement;
        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets header "1" and the tenth gets "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();

        }
        #endregion

        #region Methods

        /// <summary>
        /// Walks the children of the stored configuration and fills the column, formula, group-by
        /// and condition state. If the configuration has children but none named StandardColumns,
        /// no grid columns are added here. If it is null or empty, the built-in columns are used.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement ReportConfigurationDataXEle = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            // Starts a fresh colour collection so only colour-bearing columns from this
            // configuration end up in it.
            this.colorsColumnXEle =  new XElement("Columns");
                if (ReportConfigurationDataXEle != null && ReportConfigurationDataXEle.HasElements)
                {
                    foreach (XElement xele in ReportConfigurationDataXEle.Elements())
                    {
                        if (xele.Name.ToString().Equals("StandardColumns")) {
                            // Looks up the first StandardColumns child rather than using xele, so
                            // a repeated StandardColumns element would process the first one
                            // again.
                            XElement StandardElementList = ReportConfigurationDataXEle.Element("StandardColumns");
                            this.configColumnsListXEle = StandardElementList;
                            if (StandardElementList != null && StandardElementList.HasElements)
                            {
                                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, StandardElementList.Elements().ToList()));
                                foreach (XElement xelement in StandardElementList.Elements()) {
                                    // A column counts as coloured if it has a ColumnColor or
                                    // RowColor child. In LINQ to XML, adding an element that
                                    // already has a parent adds a copy, so the configuration tree
                                    // keeps its own column.
                                    if ((xelement.Element("ColumnColor") != null || xelement.Element("RowColor") != null) && xelement.HasElements) {
                                        colorsColumnXEle.Add(xelement);
                                    }
                                }
                            }
                            else {
                                // An empty StandardColumns falls back to the built-in definition.
                                // Elements().Elements() steps from the root through
                                // StandardColumns down to its Column elements.
                                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                            }
                        }
                        else if(xele.Name.ToString().Equals("FormulaColumn"))
                        {
                            XElement FormulaColumnElementList = ReportConfigurationDataXEle.Element("FormulaColumn");
                            if (FormulaColumnElementList != null && FormulaColumnElementList.HasElements)
                            {
                            this.FormulaEle = FormulaColumnElementList;
                            }
                        }
                        else if(xele.Name.ToString().Equals("GroupByData"))
                        {
                            // Only GroupByKeys and GroupByValues children are read; other children
                            // of GroupByData are ignored.
                            foreach (XElement xe in xele.Elements())
                            {
                                if (xe.Name.ToString().Equals("GroupByKeys"))
                                {
                                    this.keysList = this.gbh.GetKeysList(xe);
                                }
                                else if (xe.Name.ToString().Equals("GroupByValues"))
                                {
                                    this.valuesList = this.gbh.GetValuesList(xe);
                                }
                            }

                        }
                        else if (xele.Name.ToString().Equals("Conditions"))
                        {
                            // Replaces the condition list outright, so a later Conditions element
                            // would overwrite an earlier one.
                            this.conditionsList = this.gbh.GetConditionsDataList(xele);

                        }
                    }
                }
                else
                {
                    // With no usable configuration, the grid gets the 32 built-in columns merged
                    // with the user-required ones.
                    this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles from the colour columns are set before the data is fetched, so
            // the new rows are drawn with them.
            this.ch.AssignRowAndCellStyle(this.dynamicReport, this.dynamicReport.dgReport, this.colorsColumnXEle);
            this.GetReportValuesWhenViewClick();
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Uses the built-in columns merged with the user-required ones, not the configured
            // StandardColumns, along with the current grid, summary values and formula element.
            ch.PivotProcess(this._fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as the pivot, plus an empty data object.
            ch.ChartProcess(this._fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), FormulaEle, new DynamicListingReportData());
        }
        /// <summary>
        /// Fetches, transforms and binds the rows. It needs both date strings to be set; otherwise
        /// it only tells the user which date picker is empty.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Builds the filter from the view model's date strings, using the
                // BranchWiseProductGroupWisePurchaseReport menu item id, not _menuItemId.
                XElement reportFilterXEle = this._viewModel.GetReportFilterXElement(Convert.ToInt32(LandevelEnums.MenuItemId.BranchWiseProductGroupWisePurchaseReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                string resultXmlStr = String.Empty;
                // An empty or null result goes to ClearReportData; anything else must be XML that
                // XElement.Parse accepts.
                resultXmlStr = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_RPT1060.ToString(), reportFilterXEle, LandevelEnums.TransType.DefineInventoryLvl.ToString());
                if (!string.IsNullOrEmpty(resultXmlStr))
                {
                    XElement finalOutputXEle = XElement.Parse(resultXmlStr);
                    // Stored before any transform runs, so the field and the session keep the raw
                    // result, not the filtered or summarised rows.
                    editTransactionXElement = finalOutputXEle;
                    LoginUserSession.reportXElement = finalOutputXEle;
                    List<DynamicListingReportData> reportDataList = this._viewModel.GetReportDataListForDefineInventoryLevels(finalOutputXEle, FormulaEle);
                    
                    if (FormulaEle != null)
                    {
                        // Select is lazy, so ToList forces GetFormulaXeleData to run on each row.
                        // The list it returns is discarded, so only what the call does to the row
                        // objects remains.
                        reportDataList.Select(x => {
                            this.ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    if (this.conditionsList.Count > 0)
                    {
                        // Filtering runs after formulas, so conditions can test formula values.
                        reportDataList = this.gbh.GetConditionsDataList(reportDataList, this.conditionsList).Cast<DynamicListingReportData>().ToList();
                    }
                    // Group-by runs on the filtered rows. If the summary has no Data elements, the
                    // filtered detail rows stay as they are.
                    if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                    {
                        finalOutputXEle = gbh.GetSummaryDataList(reportDataList, this.keysList, this.valuesList);
                        List<XElement> summaryDataListXEle = finalOutputXEle.Elements("Data").ToList();
                        // ToList never returns null, so in practice only the count decides whether
                        // detail rows are replaced by summary rows.
                        if (summaryDataListXEle != null && summaryDataListXEle.Count > 0)
                        {
                            reportDataList = new List<DynamicListingReportData>();
                            foreach (XElement xele in summaryDataListXEle)
                            {
                                DynamicListingReportData data = this._viewModel.GetReportData(xele);
                                reportDataList.Add(data);
                            }
                        }
                    }
                    this.classList = reportDataList;
                    // Clearing ItemsSource first drops the old binding before the new list is
                    // assigned.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = this.classList;
                    // From here on, each Loaded event runs the query again.
                    this.editTransactionCheking = true;
                    // A query that returns XML but no rows, or whose rows were all filtered out,
                    // leaves the grid with no source.
                    if (this.classList.Count == 0)
                    {
                        this.ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    this.ClearReportData();
                }
            }
            else
            {
                // The messages come from the pickers, not the strings. Both empty gives the
                // combined message. A From date with no To date asks for the To date. Any other
                // case asks for the From date.
                if(!this.dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue) {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                } else {
                    if (this.dpFromDate.SelectedDate.HasValue)
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select To Date.");
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date.");
                    }
                }
                
            }
        }

        /// <summary>
        /// Replaces the view model and rebinds spOptions to the new summary data. The options panel
        /// then shows that object instead of the previous choices. The reload flag is cleared, but
        /// editTransactionXElement is kept.
        /// </summary>
        private void ClearReportData()
        {
            this._viewModel = new DynamicListingReportViewModel();
            this.editTransactionCheking = false;
            this.spOptions.DataContext = this._viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
        }
        /// <summary>
        /// Only detaches the grid's source; the view model and reload flag are left as they are.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }
        /// <summary>
        /// Builds the fixed column definition. Each call parses a fresh tree, so a caller that
        /// changes it does not affect other callers. It holds 32 Column elements with RNo from 0 to
        /// 31 under StandardColumns, inside a ReportConfigurationData root. Callers that need the
        /// columns themselves go two levels down with Elements().Elements().
        /// </summary>
        public XElement GetColumnXElementList()
        {
            StringBuilder strBldr = new StringBuilder();
            strBldr.Append("<ReportConfigurationData>");
            strBldr.Append(" <StandardColumns>");
            // Each Column's attributes are read by helpers such as
            // GetUserRequiredColumnsWithDefaultColumns and PivotProcess. IsHidden='1' marks
            // columns left out of the default view.
            strBldr.Append("<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />");
            strBldr.Append("<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>");
            strBldr.Append("<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>");
            strBldr.Append("<Column RNo='6' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> ");
            strBldr.Append("<Column RNo='7' Binding='BranchStr' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>");
            strBldr.Append("<Column RNo='8' Binding='BranchZoneStr' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>");
            strBldr.Append("<Column RNo='9' Binding='DueDate' ColumnName='Effective From' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='10' Binding='ProductCategoryStr' ColumnName='Product Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>");
            strBldr.Append("<Column RNo='11' Binding='SaleDays' ColumnName='Sale Days' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='12' Binding='StockDays' ColumnName='Stock Days' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='13' Binding='CurrencyStr' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>");
            strBldr.Append("<Column RNo='14' Binding='ExchangeRateTypeStr' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>");
            strBldr.Append("<Column RNo='15' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='16' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='17' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='18' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='19' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' />");
            strBldr.Append("<Column RNo='20' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='21' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>");
            strBldr.Append("<Column RNo='22' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>");
            strBldr.Append("<Column RNo='23' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>");
            strBldr.Append("<Column RNo='24' Binding='BaseUnitStr' ColumnName='Base Unit' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>");
            strBldr.Append("<Column RNo='25' Binding='MinLevel' ColumnName='Min Level' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='26' Binding='MaxLevel' ColumnName='Max Level' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='27' Binding='AvgSalesPerDay' ColumnName='Avg Sales Per Day' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='28' Binding='ComputerReOrderLevel' ColumnName='Computer ReOrder Level' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='29' Binding='ReOrderLevel' ColumnName='ReOrder Level' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append("<Column RNo='30' Binding='ExecutiveStr' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>");
            strBldr.Append("<Column RNo='31' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />");
            strBldr.Append(" </StandardColumns>");
            // XElement.Parse ignores the trailing spaces after the root element.
            strBldr.Append("</ReportConfigurationData>  ");
            return XElement.Parse(strBldr.ToString());
        }

        #endregion

        public int ReportID
        {
            get; set;
        }
        public int ReportOptions()
        {
            // This report offers a single report option.
            return (int)TalleTor.LandevelEnums.ReportCount.One;
        }

        /// <summary>
        /// Always reports success without any work; loading is done by the View button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Opens the print designer for this menu item in PrintVoucher mode, passing empty data
            // objects.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.PrintVoucher.ToString());
            pdh.PrintDesignProcess(new DynamicListingReportData(), new DynamicListingReportData(), new DynamicListingReportData(), ValdaVio.PrintMode.PrintVoucher.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in columns and the configured StandardColumns, which is null
            // when the configuration has none, together with the formula element and options
            // panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, this.dynamicReport, this.GetColumnXElementList(), this.FormulaEle, this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, this.dynamicReport, this.GetColumnXElementList(), this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }
        public string ExportReport()
        {
           // Exports the grid together with the view model's summary source and summary values,
           // named after the menu item.
           return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, this.GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Sends the same content as ExportReport by e-mail for this menu item.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, _viewModel._summaryDataSource, this.GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the grid's current layout against the menu item, using the built-in columns as
            // the reference set. It returns true whatever happens inside.
            cht.DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport,this.GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
            
        }

        public void ClearReport()
        {
            // Both pickers get the current date and time. ClearReportData then rebinds spOptions
            // to a new summary object.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
    }
}
