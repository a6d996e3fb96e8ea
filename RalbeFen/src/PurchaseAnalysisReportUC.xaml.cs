/*
 * Shows a yearly purchase analysis listing report in a WPF user control. The constructor loads the
 * user's required columns and then reads the saved report configuration to build the grid columns,
 * colour rules, formula element, group-by keys and values and filter conditions; when nothing is
 * saved it uses the built-in column XML from GetColumnXElementList. Clicking View applies row and
 * cell styles, then fetches rows from a stored procedure using the view model's purchase filter.
 * Those rows are filtered by conditions, grouped, passed through the formula and bound to the
 * grid. Print, export, email, pivot and chart all hand ConfigurationHelper the same column XML,
 * formula element and summary data.
 */
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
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
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PurchaseAnalysisReportUC.xaml
    /// </summary>
    public partial class PurchaseAnalysisReportUC : UserControl, IReport
    {
        #region Declarations
        /// <summary>
        /// Menu item this report was opened for; it supplies MenuItemId and MenuItemName and is the
        /// key for loading configuration and required columns.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Replaced by ClearReportData, which also rebinds spOptions, so code should read this
        /// field at use time rather than keep an old reference.
        /// </summary>
        SalesAnalysisReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the report grid; ClearReportData empties it.
        /// </summary>
        List<SalesAnalysisReportData> classList;
        TrailVersionHelper tvh;
        ConfigurationHelper ch;
        /// <summary>
        /// The constructor's call to ApplyingConfiguration replaces this with a "Columns" element
        /// before the control's Tag is set, so the "ColumnsData" initial value is never what Tag
        /// holds.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn element with children;
        /// null makes the view step skip formulas and is passed through as is to print and export.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the saved GroupByData; grouping runs only when valuesList
        /// has at least one entry, so an empty keysList alone does not trigger it.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Saved filter conditions; an empty list means the fetched rows are used unfiltered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        DataConnHelper dch;
        /// <summary>
        /// Saved StandardColumns element; it remains null when the configuration has none, and in
        /// that case the print methods receive null here.
        /// </summary>
        XElement configColumnsListXEle;
        MSGHelper msh;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Columns the user must always see; merged into every column list this control builds.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        #endregion

        #region Constructor

        public PurchaseAnalysisReportUC(LandevelMenuItemData fmData)
        {
            // Must run first because the following lines touch comboYear, spOptions and
            // dynamicReport.
            InitializeComponent();
            _fmData = fmData;            
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new SalesAnalysisReportViewModel();
            classList = new List<SalesAnalysisReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            comboYear.ItemsSource = _viewModel.YearList();
            // Loaded before ApplyingConfiguration, which passes this list into every column merge.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The year chosen for the report is read from this summary object when View is
            // clicked.
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += PurchaseAnalysisReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration so Tag holds the rebuilt element that contains only
            // the colour-bearing columns.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Parameterless constructor; it neither calls InitializeComponent nor creates the helpers
        /// or lists, so the other members depend on the constructor that takes menu item data.
        /// </summary>
        public PurchaseAnalysisReportUC()
        {
        }

        private void PurchaseAnalysisReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded so spOptions is available when focus handling is applied.
            ch.ControlFocusApplying(spOptions);
        }

        #endregion

        #region IReport Methods

        public int ReportID { get; set; }

        /// <summary>
        /// Builds the default column set: a ReportConfigurationData root with one StandardColumns
        /// child holding 42 Column elements numbered RNo 0 to 41. Quantity columns have Total,
        /// GroupSum and TotalSum set to 1 and PivotType 3. Amount and most text columns have
        /// PivotType 2, and the first three text columns have PivotType 0. IsHidden='1' marks
        /// columns that start hidden. Callers reach the Column elements with Elements().Elements()
        /// (root, then StandardColumns, then Column). Each call parses a new element tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Only Area, BranchZone, Product and PartyName carry a TypeId, taken as the integer
            // value of the MstTypeId enum; the Environment.NewLine adds only whitespace between
            // elements.
            string columnsXml = @"<ReportConfigurationData> <StandardColumns> " + Environment.NewLine +
"<Column RNo='0' Binding='Area' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Area).ToString() + "' />" +
"<Column RNo='1' Binding='BranchZone' ColumnName='BranchZone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone).ToString() + "' />" +
"<Column RNo='2' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Product).ToString() + "' />" +
"<Column RNo='3' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='4' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='5' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='6' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='7' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='8' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='180' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='9' Binding='PartyName' ColumnName='Party Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Customer).ToString() + "'/>" +
"<Column RNo='10' Binding='PartyCode' ColumnName='Party Code' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='11' Binding='PartyDescription' ColumnName='Party Description' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='12' Binding='PartyGST' ColumnName='GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='13' Binding='LastYearSaleQty' ColumnName='Last Year Sale Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
"<Column RNo='14' Binding='LastYearSaleValue' ColumnName='Last Year Sale Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='15' Binding='ThisYearSaleQty' ColumnName='This Year Sale Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
"<Column RNo='16' Binding='ThisYearSaleValue' ColumnName='This Year Sale Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='17' Binding='AprilQty' ColumnName='April Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
"<Column RNo='18' Binding='AprilValue' ColumnName='April Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='19' Binding='MayQty' ColumnName='May Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
"<Column RNo='20' Binding='MayValue' ColumnName='May Value' Caption='' DataType='Amount' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='21' Binding='JuneQty' ColumnName='June Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
"<Column RNo='22' Binding='JuneValue' ColumnName='June Value' Caption='' DataType='Amount' Width='80' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='23' Binding='JulyQty' ColumnName='July Qty' Caption='' DataType='Qty' Width='80' IsHidden='0'  Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />" +
"<Column RNo='24' Binding='JulyValue' ColumnName='July Value' Caption='' DataType='Amount' Width='80' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />" +
"<Column RNo='25' Binding='AugustQty' ColumnName='August Qty' Caption='' DataType='Qty' Width='80' IsHidden='0'  Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
"<Column RNo='26' Binding='AugustValue' ColumnName='AugustValue' Caption='' DataType='Amount' Width='80' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='27' Binding='SeptQty' ColumnName='Sept Qty' Caption='' DataType='Qty' Width='80' IsHidden='0'  Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
"<Column RNo='28' Binding='SeptValue' ColumnName='SeptValue' Caption='' DataType='Amount' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='29' Binding='OctQty' ColumnName='Oct Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
"<Column RNo='30' Binding='OctValue' ColumnName='Oct Value' Caption='' DataType='Amount' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='31' Binding='NovQty' ColumnName='Nov Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
"<Column RNo='32' Binding='NovValue' ColumnName='Nov Value' Caption='' DataType='Amount' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='33' Binding='DecQty' ColumnName='Dec Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
"<Column RNo='34' Binding='DecValue' ColumnName='Dec Value' Caption='' DataType='Amount' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='35' Binding='JanQty' ColumnName='Jan Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
"<Column RNo='36' Binding='JanValue' ColumnName='Jan Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='37' Binding='FebQty' ColumnName='Feb Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
"<Column RNo='38' Binding='FebValue' ColumnName='Feb Value' Caption='' DataType='Amount' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='39' Binding='MarQty' ColumnName='March Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
"<Column RNo='40' Binding='MarValue' ColumnName='March Value' Caption='' DataType='Amount' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='41' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='180' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"</StandardColumns></ReportConfigurationData>";
            // XElement.Parse throws if the concatenated string is not well-formed XML, so any edit
            // to the attribute quoting above has to keep it valid.
            return XElement.Parse(columnsXml);
        }

        private void ApplyingConfiguration()
        {
            // Returns null or an empty element when nothing has been saved for this menu item,
            // which leads to the default columns at the else branch below.
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Started fresh on every call so colour columns from an earlier configuration do not
            // pile up.
            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                // Each top-level child is handled by name; children with other names are ignored.
                foreach (XElement configXEle2 in configXEle.Elements())
                {
                    if (configXEle2.Name.ToString().Equals("StandardColumns"))
                    {
                        // Takes the first StandardColumns child of the root, which is the element
                        // being visited when the configuration has only one.
                        XElement configColumnsXEle = configXEle.Element("StandardColumns");
                        configColumnsListXEle = configColumnsXEle;
                        if (configColumnsXEle != null && configColumnsXEle.HasElements)
                        {
                            // Grid columns come from the saved columns merged with the user's
                            // required ones.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsXEle.Elements().ToList()));
                            foreach (XElement configColumnsXEle2 in configColumnsXEle.Elements())
                            {
                                // A column is copied for colouring only when it has a ColumnColor
                                // or RowColor child element.
                                if ((configColumnsXEle2.Element("ColumnColor") != null || configColumnsXEle2.Element("RowColor") != null) && configColumnsXEle2.HasElements)
                                {
                                    // Because this element already has a parent in the
                                    // configuration tree, LINQ to XML adds a copy of it, not the
                                    // element itself.
                                    colorsColumnXEle.Add(configColumnsXEle2);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the built-in
                            // defaults, still merged with the required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (configXEle2.Name.ToString().Equals("FormulaColumn"))
                    {
                        // An empty FormulaColumn leaves FormulaEle as it was, so the formula step
                        // stays off.
                        XElement formEle = configXEle.Element("FormulaColumn");
                        if (formEle != null && formEle.HasElements)
                        {
                            FormulaEle = formEle;
                        }
                    }
                    else if (configXEle2.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; each replaces the
                        // list created in the constructor.
                        foreach (XElement grpByXEle in configXEle2.Elements())
                        {
                            if (grpByXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(grpByXEle);

                            }
                            else if (grpByXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(grpByXEle);
                            }
                        }
                    }
                    else if (configXEle2.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list set in the constructor with the conditions
                        // parsed from the saved element.
                        conditionsList = gbh.GetConditionsDataList(configXEle2);
                    }
                }
            }
            else
            {
                // No saved configuration at all: the built-in columns plus required columns are
                // used.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// This Method returns according to report types as below option values
        /// 1-Listing report
        /// 2-Other report type
        /// </summary>
        /// <returns></returns>
        public int ReportOptions()
        {
            // Always reports this control as a listing report (option 1).
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The print design is keyed by this report's menu item id and always uses the Standard
            // print mode.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Standard.ToString());
            //Passing empty objects as they are needed by the print design options page to get sales format data.
            pdh.PrintDesignProcess(new SalesAnalysisReportData(), new SalesAnalysisReportData(), new SalesAnalysisReportData(), PrintMode.Standard.ToString());
        }

        public bool PrintReport()
        {
            // Sends the built-in column XML as well as the saved columns, formula element, summary
            // data and the options panel to the shared print routine, and returns that routine's
            // result.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            // Same inputs as PrintReport but without the control itself or the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {

            // Exports the grid together with the summary data source and header values, titling
            // the output with the menu item's name; the helper's string result is returned
            // unchanged.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Uses the same inputs as ExportReport plus the menu item id, and returns whatever the
            // email helper reports.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            // Stores the grid's current layout against this menu item, with the built-in columns
            // as the reference set; the method returns true whatever the helper does.
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }
        #endregion //IReport Methods

        #region Other Methods

        /// <summary>
        /// Empties the year box and resets the view model, the grid and the row list.
        /// </summary>
        public void ClearReport()
        {
            comboYear.Text = string.Empty;
            ClearReportData();
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are applied from the colour columns on every click, before the data is
            // fetched and bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // With no year chosen the click does nothing and the grid keeps its current rows.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.Year))
            {
                // Filter XML built from the current view model's summary data, including the
                // chosen year.
                XElement filterXEle = _viewModel.GetReportPurchaseFilterXElement();
                // Runs the sales analysis procedure in purchase mode; the empty
                // SalesAnalysisReportData tells the helper which row type to create, and Cast
                // throws if any returned item is of another type.
                List<SalesAnalysisReportData> tList = dch.GetReportDataList(SPName.ProcGetSalesAnalysisReportData.ToString(), filterXEle, TransType.PurchaseAnalysisReport.ToString(), new SalesAnalysisReportData()).Cast<SalesAnalysisReportData>().ToList();
                if (tList != null && tList.Count > 0)
                {
                    // Conditions run first on the raw rows, so they test values before any
                    // grouping.
                    if (conditionsList.Count > 0)
                    {
                        tList = gbh.GetConditionsDataList(tList, conditionsList).Cast<SalesAnalysisReportData>().ToList();
                    }
                    if ((keysList != null) && (valuesList != null) && (valuesList.Count > 0))
                    {
                        // Grouping works on the filtered rows and returns new
                        // SalesAnalysisReportData rows built from the keys and values.
                        tList = gbh.GroupingTheGivenListByUsingKeysAndValues(tList, keysList, valuesList, new SalesAnalysisReportData()).Cast<SalesAnalysisReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Select is lazy; ToList forces it so GetFormulaXeleData is called once
                        // per row, after grouping, so formulas see grouped rows.
                        List<SalesAnalysisReportData> newtList = tList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    classList = tList;
                    // Setting the source to null first makes the grid let go of the previous list
                    // before the new one is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The list can be empty here when the conditions or grouping remove every
                    // fetched row.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows came back: everything is reset, including a new view model bound to
                    // spOptions.
                    ClearReportData();
                }
            }
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid's source; classList and the view model are kept.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void ClearReportData()
        {
            // A new view model replaces the summary data, so spOptions is rebound to its new
            // summary object on the next line.
            _viewModel = new SalesAnalysisReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Clears the list in place; after a successful view this is the same list the grid was
            // bound to.
            classList.Clear();
        }

        #endregion //Other Methods

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the built-in columns merged with the required columns, not the saved
            // StandardColumns, together with the grid and current summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart gets the same merged default columns as pivot, plus an empty row object that
            // gives the helper the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesAnalysisReportData());
        }

        private void comboYear_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }

        private void comboYear_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }
    }
}
