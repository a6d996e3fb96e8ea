/*
 * Shows receivable balances as at a chosen date in a WPF user control. The constructor creates
 * helpers and then reads the saved report configuration. That configuration supplies the grid
 * columns, the columns that carry colors, a formula element, group-by keys and values, and filter
 * conditions; when nothing is saved, the built-in default column XML is used instead. On View,
 * styles are applied, rows are fetched from a stored procedure, filtered and grouped, then bound
 * to the grid and summarized by the view model. The report-menu members pass that grid, the
 * summary data and the column XML to helper classes for print, export, email, SMS, pivot and
 * chart.
 */
using DevExpress.Data;
using PrivoLia.ReportsModel;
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
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;



namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for ReceivableBalancesReportNewUC.xaml
    /// </summary>
    public partial class ReceivableBalancesReportNewUC : UserControl, IReportWithSMS
    {
        #region Global Variables
        /// <summary>
        /// Menu item data passed to the constructor; its MenuItemId and MenuItemName, and the
        /// object itself, are handed to the configuration and print helpers.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Replaced by a fresh instance in ClearReportData, which rebinds spOptions to the new
        /// summary data.
        /// </summary>
        private ReceivableBalancesReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows last bound to the grid, after filtering and grouping; bulk email sends this list.
        /// </summary>
        private List<ReceivableBalancesReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Replaced by a new "Columns" element at the start of ApplyingConfiguration, so this
        /// initial element is only kept when the parameterless constructor is used.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn with child elements; it is
        /// passed to the summary update and to every print and export helper.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Filled from GroupByKeys in the saved configuration; if none is found it stays the empty
        /// list made in the constructor.
        /// </summary>
        private List<string> keysList;
        /// <summary>
        /// Grouping runs only when this list is non-empty, so without GroupByValues in the
        /// configuration rows are never grouped.
        /// </summary>
        private List<string> valuesList;
        /// <summary>
        /// When non-empty, these conditions filter the fetched rows before any grouping.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the saved configuration, or null when none was saved; the
        /// print helpers receive it alongside the default column XML.
        /// </summary>
        private XElement configColumnsListXEle;
        /// <summary>
        /// Used both to read group-by and condition settings from the configuration and to group
        /// the fetched rows.
        /// </summary>
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        private ListHelper lh;
        private MSGHelper msh;
        /// <summary>
        /// Runs the stored procedure that loads the report rows.
        /// </summary>
        private DataConnHelper dch;
        /// <summary>
        /// Merged with the default columns when building pivots and charts.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        #endregion

        #region Constructor
        /// <summary>
        /// The order matters: InitializeComponent must create dynamicReport and spOptions, and ch
        /// and gbh must exist before ApplyingConfiguration runs, because that method uses all of
        /// them.
        /// </summary>
        public ReceivableBalancesReportNewUC(LandevelMenuItemData fmData)
        {
            //Initialize Controls Method
            InitializeComponent();
            //Initialing fmData Object with Global _fmData
            _fmData = fmData;
            //Initialing Trial Helper Object
            tvh = new TrailVersionHelper();
            // Only needed when the View button fetches data.
            dch = new DataConnHelper();
            //Initial _menuItemId
            _menuItemId = _fmData.MenuItemId;
            //Initial ViewModel
            _viewModel = new ReceivableBalancesReportViewModel();
            //Initial Class List
            classList = new List<ReceivableBalancesReportData>();
            //Initial List Helper Object
            lh = new ListHelper();
            //Assigning Report Summary Values to Data Context
            spOptions.DataContext = _viewModel._summaryData;
            //Initialing filter Dictionary Object
            filterDict = new Dictionary<string, string>();
            //Initialing Message Helper Object
            msh = new MSGHelper();
            //Initial List Of Keys
            keysList = new List<string>();
            //Initial List of Values
            valuesList = new List<string>();
            //Initial Conditions List
            conditionsList = new List<ReportConfigConditionsData>();
            //Initial Configuration Helper Object
            ch = new ConfigurationHelper();
            //Initial GroupBy Helper Object
            gbh = new ReportConfigGroupByHelper();
            //Method for  configurations
            ApplyingConfiguration();
            // ApplyingConfiguration does not replace _viewModel, so this binds the same summary
            // object as the earlier assignment.
            spOptions.DataContext = _viewModel._summaryData;
            //Initial UserRequiredColumnsList To Variable
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            //When Button Loaded Event 
            Loaded += new RoutedEventHandler(ReceivableBalancesReportNewUC_Loaded);
            // Tag receives the color column element built by ApplyingConfiguration, not the
            // field's initial "ColumnsData" element, because that method reassigns the field
            // first.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Skips InitializeComponent, the helpers and the configuration; only the field initializer
        /// for colorsColumnXEle runs.
        /// </summary>
        public ReceivableBalancesReportNewUC()
        {
        }
        #endregion

        #region Events

        private void ReceivableBalancesReportNewUC_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// GetIndex is zero-based, so the row at index 0 gets header "1", index 9 gets "10".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region Methods
        //Applying Configuration Method
        private void ApplyingConfiguration()
        {
            //Call GetConfigurationData
            XElement aX = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            //Initial Column XEle 
            colorsColumnXEle = new XElement("Columns");
            //if Not Null
            if (aX != null && aX.HasElements)
            {
                //if Child Elements Loop With Each Element
                foreach (var ele in aX.Elements())
                {
                    //When StandardColumns
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        //Load the StandardColumns element
                        XElement stdColumns = aX.Element("StandardColumns");
                        //Initial StandardColumns
                        configColumnsListXEle = stdColumns;
                        //If StandardColumns has Elements and Not Null
                        if (stdColumns != null && stdColumns.HasElements)
                        {
                            //Add Data Grid Columns With the Binding with event
                            dynamicReport.AddDataGridColumns(aX);
                            //Loop with Each Column
                            foreach (XElement column in stdColumns.Elements())
                            {
                                // A column is kept for styling only if it has a ColumnColor or
                                // RowColor child; having either child already makes HasElements
                                // true.
                                if ((column.Element("ColumnColor") != null || column.Element("RowColor") != null) && column.HasElements)
                                {
                                    //Add Element to colorColumnsXEle
                                    colorsColumnXEle.Add(column);
                                }
                            }
                        }
                        else
                        {
                            //Add Data Grid Columns
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    //When FormulaColumn
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        //Load FormulaColumn Element
                        XElement formulaColumn = aX.Element("FormulaColumn");
                        //Checking Not Null and Have Child Elements
                        if (formulaColumn != null && formulaColumn.HasElements)
                        {
                            //Initial Formula Element
                            FormulaEle = formulaColumn;
                        }
                    }
                    //When GroupByData
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        //Loop with Inner ChildElements
                        foreach (XElement groupXele in ele.Elements())
                        {
                            //When GroupByKeys
                            if (groupXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // If GroupByData holds more than one GroupByKeys element, the last
                                // one wins.
                                keysList = gbh.GetKeysList(groupXele);
                            }
                            //When GroupByValues
                            else if (groupXele.Name.ToString().Equals("GroupByValues"))
                            {
                                // As with keys, the last GroupByValues element overwrites any
                                // earlier one.
                                valuesList = gbh.GetValuesList(groupXele);
                            }
                        }
                    }
                    //When Conditions
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        //Get the Condtions List
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }

                }
            }
            else
            {
                //Assigin Default When First Time Loading
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }

        }

        //Getting Columns As xml Format
        public XElement GetColumnXElementList()
        {
            // Default layout of 15 columns, RNo 0 to 14. Six are visible (Party, Group, Code,
            // Description, Branch, Balance) and nine are hidden (IsHidden='1'). Only the two
            // Amount columns, Balance and Balance In CC, have Total, GroupSum and TotalSum set to
            // 1. Binding and ColumnName can differ, for example Binding MstGroup with ColumnName
            // Group, and Binding MobileNo with ColumnName Mobile.
            string aStrEleDefault = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='1' Binding='MstGroup' ColumnName='Group' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='5' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='6' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='7' Binding='City' ColumnName='City' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='8' Binding='MobileNo' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='9' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='PreExecutive' ColumnName='PreExecutive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /><Column RNo='12' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='13' Binding='Balance' ColumnName='Balance' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='14' Binding='BalanceInCC' ColumnName='Balance In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns> </ReportConfigurationData> ";

            // Each call parses a new tree, so callers that change the returned element do not
            // alter the default for later calls.
            return XElement.Parse(aStrEleDefault);
        }

        //When View Button Click
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are reapplied from the color columns on every click, before the data is
            // fetched and bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();

        }
        //When View Button Click
        private void GetReportValuesWhenViewClick()
        {
            //if Items are Not Null
            if (dpAsAt.SelectedDate.HasValue)
            {
                // Builds the procedure input as a ReportData root holding one Options element
                // whose AsAt attribute uses the fixed yyyy-MM-dd pattern and whose UserId comes
                // from the logged-in session.
                XElement xmlNew = new XElement("ReportData",
                            new XElement("Options",
                            new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")),
                            new XAttribute("UserId", LoginUserSession._userId)
                                )
                        );

                // Cast throws an InvalidCastException if any returned item is not a
                // ReceivableBalancesReportData.
                List<ReceivableBalancesReportData> aList = dch.GetReportDataList(SPName.USP_REPORT_BALANCES_RECEIVABLE.ToString(), xmlNew, TransType.REPORT.ToString(), new ReceivableBalancesReportData()).Cast<ReceivableBalancesReportData>().ToList();

                // A null or empty result goes to ClearReport, which also resets the date picker to
                // now.
                if (aList != null && aList.Count > 0)
                {

                    // Filtering runs before grouping, so grouped totals are built only from rows
                    // that passed the conditions.
                    if (conditionsList.Count > 0)
                    {
                        aList = new ReportConfigGroupByHelper().GetConditionsDataList(aList, conditionsList).Cast<ReceivableBalancesReportData>().ToList();
                    }
                    // Only valuesList is checked for content; an empty keysList still reaches the
                    // grouping helper.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // The blank ReceivableBalancesReportData instance is passed to the helper
                        // along with the keys and values, and the helper's result is cast back to
                        // that type.
                        aList = gbh.GroupingTheGivenListByUsingKeysAndValues(aList, keysList, valuesList, new ReceivableBalancesReportData()).Cast<ReceivableBalancesReportData>().ToList();
                    }

                    //Assign Values to the Class List
                    classList = aList;
                    //Assign value to ItemSource
                    dynamicReport.dgReport.ItemsSource = classList;
                    //Update the viewData
                    _viewModel.UpdateSummaryData(classList, FormulaEle);
                    // Filtering can remove every row; in that case classList and the summary are
                    // already updated with the empty list, and this step only detaches the grid
                    // source.
                    if (aList.Count == 0)
                    {
                        //To Clear and Add New Row For Report Datagrid
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // The user's chosen date is lost here and replaced with the current date.
                    ClearReport();
                }
            }
            else
            {
                //Soft Message in English
                msh.MessageBox(MessageType.Information, "Please Select AsAt Date.");
            }
        }


        //Clear the Report Data 
        private void ClearReportData()
        {
            //Initial ViewModel
            _viewModel = new ReceivableBalancesReportViewModel();
            //Assigning Report Summary Values to Data Context
            spOptions.DataContext = _viewModel._summaryData;
            // The grid is detached first, so clearing classList afterwards empties a list the grid
            // no longer uses.
            dynamicReport.dgReport.ItemsSource = null;
            //Clear the Classlist
            classList.Clear();
        }

        #endregion

        #region IReportControls Members

        //New Code For Report Menu Controls
        public int ReportID { get; set; }

        //Report Menu Controls Events
        public int ReportOptions()
        {
            //1- For only showing Menu Items for Reports(No Show Buttons of View,Clear,Refresh)
            return (int)ReportOptionTypes.Menu_Only;
        }

        /// <summary>
        /// Returns true without loading anything; rows are only loaded through btnView_Click.
        /// </summary>
        public bool ViewReport()
        {

            return true;
        }

        public void PrintDesign()
        {
            // Print design always uses portrait mode for this report.
            NewPrintDesignHelper design = new NewPrintDesignHelper(_menuItemId, PrintMode.Portrait.ToString());
            design.PrintDesignProcess(new ReceivableBalancesReportData(), new ReceivableBalancesReportData(), new ReceivableBalancesReportData(), PrintMode.Portrait.ToString());
        }

        public bool PrintReport()
        {
            // Both the default column XML and the saved configColumnsListXEle are passed; the
            // latter is null when no configuration was saved.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, neither this control nor FormulaEle is passed to the advanced
            // print helper.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Passes _summaryDataSource as well as _summaryData and returns whatever string the
            // export helper gives back.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Sends an export built from the same inputs as ExportReport, keyed by the menu item
            // id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Returns true whatever the helper does; saving uses the default column XML as the
            // base layout.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Called from the report menu and also after a fetch returns no rows.
        /// </summary>
        public void ClearReport()
        {
            // Resetting the date means an immediate View loads balances as at today.
            dpAsAt.SelectedDate = DateTime.Now;
            // Gives a fresh view model, rebinds spOptions, detaches the grid and empties
            // classList.
            ClearReportData();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only the grid source is cleared; classList and the summary keep the values set
            // before this call.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // GetColumnXElementList().Elements().Elements() steps from ReportConfigurationData
            // through StandardColumns to its 15 Column elements, which are merged with the user's
            // required columns before pivoting.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same merged column list as the pivot, plus a blank
            // ReceivableBalancesReportData instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ReceivableBalancesReportData());
        }

        public void SMSReport()
        {
            // Sends from the rows currently bound to the grid together with the summary, the
            // default columns and the formula element.
            ch.SendSMSForReports(_fmData, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        public void BulkEmailReport()
        {
            // Sends classList, the rows last loaded after filtering and grouping; after
            // ClearReport the list is empty.
            new BulkEmailHelper().SendBulkEmailsForReports(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, classList, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
    }
}
