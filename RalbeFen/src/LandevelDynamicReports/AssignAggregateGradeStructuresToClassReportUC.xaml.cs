/*
 * Builds a WPF report of grade structures assigned to classes, one row per record. The constructor
 * reads the saved configuration, or falls back to a built-in column list, and uses it to set up
 * the grid columns. The View button fetches rows for the chosen date range through a stored
 * procedure. Configured conditions filter those rows and configured keys and values may group them
 * before they are bound to the grid. Print, export, email, pivot and chart reuse the configuration
 * state captured here and hand the work to ConfigurationHelper.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using RalbeFen.Helpers;
using System.Windows.Data;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;
namespace RalbeFen.LandevelDynamicReports
{
    public partial class AssignAggregateGradeStructuresToClassReportUC : UserControl, IReport
    {
        #region Global Declaration
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Replaced by a fresh instance in ClearReportData, so code that reads _summaryData must go
        /// through this field rather than keep an older reference.
        /// </summary>
        private EduMgmtSchedulingViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<EduMgmtSchedulingReportData> classList;
        private ConfigurationHelper ch;
        private MSGHelper msh;
        /// <summary>
        /// Stays null unless the configuration holds a FormulaColumn element with children; the
        /// print, export, email, pivot and chart calls receive it as it is.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// keysList and valuesList drive grouping in GetReportValuesWhenViewClick, which groups
        /// only when valuesList is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Loaded from the Conditions element of the configuration; an empty list means fetched
        /// rows are not filtered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Holds the configured StandardColumns element, or stays null when the configuration has
        /// none; PrintReport and AdvPrintReport pass it on next to the built-in list.
        /// </summary>
        private XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        private List<XElement> userRequiredColumnsList;
        /// <summary>
        /// This initial element is replaced in ApplyingConfiguration by a new "Columns" element, so
        /// the "ColumnsData" value is never what Tag or AssignCellStyle receive.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        private DataConnHelper dch;
        #endregion

        public AssignAggregateGradeStructuresToClassReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new EduMgmtSchedulingViewModel();
            classList = new List<EduMgmtSchedulingReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            // The helpers must exist and userRequiredColumnsList must be loaded before
            // ApplyingConfiguration runs, because it reads all three.
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            // Gives the grid the report's menu id as its transaction id.
            dynamicReport.dgReport.TransactionId = MenuItemId.AssignAggregateGradeStructuresToClassReport;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration so Tag holds the colour-column element built there,
            // not the placeholder from the field initializer.
            Tag = colorsColumnXEle;
        }

        public AssignAggregateGradeStructuresToClassReportUC()
        {
        }

        #region ButtonClickEvents

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets header "1", the tenth "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion
        /// <summary>
        /// Reads the saved configuration and sets up the grid columns. It also fills the formula
        /// element, colour columns, group-by keys and values, and conditions. Children with other
        /// names are ignored. When there is no configuration, or it has no children, the built-in
        /// columns from GetColumnXElementList are used.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement xEle in configXEle.Elements())
                {
                    if (xEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement _sc = configXEle.Element("StandardColumns");
                        configColumnsListXEle = _sc;
                        if (_sc != null && _sc.HasElements)
                        {
                            // Merges the user's required columns with the configured columns
                            // before adding them to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, _sc.Elements().ToList()));
                            foreach (XElement xe in _sc.Elements())
                            {
                                // Only configured columns that carry a ColumnColor child are
                                // collected. Adding an element that already has a parent stores a
                                // copy of it under colorsColumnXEle.
                                if (xe.Element("ColumnColor") != null && xe.HasElements)
                                {
                                    colorsColumnXEle.Add(xe);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in columns.
                            // configColumnsListXEle still points at the empty element in that
                            // case.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement _formulaEle = configXEle.Element("FormulaColumn");
                        if (_formulaEle != null && _formulaEle.HasElements)
                        {
                            FormulaEle = _formulaEle;
                        }
                    }
                    else if (xEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Children of GroupByData other than GroupByKeys and GroupByValues are
                        // skipped. A repeated child overwrites the list from an earlier one.
                        foreach (XElement gbEle in xEle.Elements())
                        {
                            if (gbEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbEle);
                            }
                            else if (gbEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbEle);
                            }
                        }
                    }
                    else if (xEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Parses a new tree on every call, so callers never share or change one another's copy.
        /// The root is ReportConfigurationData holding one StandardColumns element with 16 Column
        /// elements numbered 0 to 15. Callers reach the Column elements with Elements().Elements():
        /// the first step yields StandardColumns, the second its columns.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Columns 8, 13, 14 and 15 are marked IsHidden="1". Columns tied to a lookup type get
            // a TypeId attribute, filled in from the integer value of the matching MstTypeId
            // member.
            String GetColumn = @" <ReportConfigurationData> <StandardColumns><Column RNo=""0"" Binding=""Date"" ColumnName=""Date"" Caption="""" DataType=""Date"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""0"" /><Column RNo=""1"" Binding=""VoucherNo"" ColumnName=""Voucher No"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2"" /><Column RNo=""2"" Binding=""Branch"" ColumnName=""Branch"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""0"" TypeId =""" + Convert.ToInt32(MstTypeId.Branch) + @""" /><Column RNo=""3"" Binding=""AcademicYear"" ColumnName=""Academic Year"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2"" TypeId =""" + Convert.ToInt32(MstTypeId.AcademicYear) + @"""/><Column RNo=""4"" Binding=""StdClass"" ColumnName=""Class"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""1"" TypeId =""" + Convert.ToInt32(MstTypeId.StdClass) + @"""/><Column RNo=""5"" Binding=""GradeStructure"" ColumnName=""Grade Structure"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2""  TypeId =""" + Convert.ToInt32(MstTypeId.GradeStructure) + @"""/><Column RNo=""6"" Binding=""EffectiveDate"" ColumnName=""Effective Date"" Caption="""" DataType=""Date"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2"" /><Column RNo=""7"" Binding=""Executive"" ColumnName=""Executive"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2"" TypeId =""" + Convert.ToInt32(MstTypeId.Employee) + @"""/><Column RNo=""8"" Binding=""Remarks"" ColumnName=""Remarks"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2"" /><Column RNo=""9"" Binding=""Grade"" ColumnName=""Grade"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""1""  TypeId =""" + Convert.ToInt32(MstTypeId.Grade) + @"""/><Column RNo=""10"" Binding=""FromAggregateMarks"" ColumnName=""FromAggregateMarks"" Caption="""" DataType=""Amount"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2""/><Column RNo=""11"" Binding=""ToAggregateMarks"" ColumnName=""ToAggregateMarks"" Caption="""" DataType=""Amount"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2""/><Column RNo=""12"" Binding=""LineInfo"" ColumnName=""LinInfo"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""0""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2"" /><Column RNo=""13"" Binding=""RefBillNo"" ColumnName=""Ref Bill No"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2"" /><Column RNo=""14"" Binding=""RefBillDate"" ColumnName=""Ref Bill Date"" Caption="""" DataType=""Date"" Width=""150"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2"" /><Column RNo=""15"" Binding=""VoucherType"" ColumnName=""Voucher Type"" Caption="""" DataType=""Text"" Width=""150"" IsHidden=""1""  Total=""0"" GroupSum=""0"" GroupCount=""0"" TotalSum=""0"" TotalCount=""0""  PivotType=""2"" TypeId =""" + Convert.ToInt32(MstTypeId.VoucherType) + @"""/></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(GetColumn);
        }
        #region Button Click Events
        private void btnView_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Cell styles from the colour columns are applied before the data is fetched and
            // bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs only when both dates in the summary data are set. It fetches rows, applies
        /// conditions, then grouping, and binds the result. An empty or null fetch clears the view
        /// model and the grid instead.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML is built from the report's menu id and the two date pickers'
                // selected dates as strings.
                XElement ReportFilterParameterXml = _viewModel.GetReportFilterXElement((int)MenuItemId.AssignAggregateGradeStructuresToClassReport, dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);
                // The empty EduMgmtSchedulingReportData instance is passed as the row template,
                // and the result is cast back to that type.
                List<EduMgmtSchedulingReportData> eduMgmtSchedulingReportList = dch.GetReportDataList(SPName.spGetEduMgmtSchedulingReport.ToString(), ReportFilterParameterXml, TransType.EduMgmtSchedulingReport.ToString(),
                                          new EduMgmtSchedulingReportData()).Cast<EduMgmtSchedulingReportData>().ToList();
                if (eduMgmtSchedulingReportList != null && eduMgmtSchedulingReportList.Count > 0)
                {
                    if (conditionsList.Count > 0)
                    {
                        // Conditions are applied before grouping, so grouping only sees rows that
                        // passed the conditions.
                        eduMgmtSchedulingReportList = gbh.GetConditionsDataList(eduMgmtSchedulingReportList, conditionsList).Cast<EduMgmtSchedulingReportData>().ToList();
                    }
                    // A non-null keysList is required, but only valuesList must be non-empty for
                    // grouping to run.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        eduMgmtSchedulingReportList = gbh.GroupingTheGivenListByUsingKeysAndValues(eduMgmtSchedulingReportList, keysList, valuesList, new EduMgmtSchedulingReportData()).Cast<EduMgmtSchedulingReportData>().ToList();
                    }
                    classList = eduMgmtSchedulingReportList;
                    // Cleared first so the grid drops its old rows and rebinds to the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Filtering or grouping can leave no rows even though the fetch returned some.
                    // That case only clears the grid and keeps the view model.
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
                // Picks the warning from the pickers. With neither date set, both are asked for.
                // If From is set, To is asked for; otherwise From is asked for.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }
            }
        }
        #endregion

        #region IReport Members

        public int ReportID { get; set; }
        public int ReportOptions()
        {
            return (int)ReportParameterOption.ShowPrintPreview;
        }

        /// <summary>
        /// Returns true without fetching anything; rows are loaded only through btnView_Click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.old.ToString());
            // Three empty report-data instances are passed to the print designer.
            pdh.PrintDesignProcess(new EduMgmtSchedulingReportData(), new EduMgmtSchedulingReportData(), new EduMgmtSchedulingReportData(), PrintMode.old.ToString());
        }

        public bool PrintReport()
        {
            // Receives the built-in column list and the configured columns (null when none were
            // configured) together with the summary data and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            #region Email Process
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource,
                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            #endregion
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout against the built-in column list and always returns
            // true.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Resets both pickers to the current date and time, then clears the fetched data and
            // summary.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model replaces the old one, so spOptions must be rebound to its summary
            // data or the panel keeps showing the previous values.
            _viewModel = new EduMgmtSchedulingViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Runs after ItemsSource is reset so the grid no longer holds the list being emptied.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        private void btnPivot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Uses the user's required columns merged with the built-in ones, not the configured
            // StandardColumns, along with the current grid and summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same column set as pivot, plus an empty report-data instance as the row template.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData,
                GetColumnXElementList(), FormulaEle, new EduMgmtSchedulingReportData());
        }
        public bool AdvPrintReport()
        {
            // Passes the built-in column list and the configured columns, which may be null,
            // together with the summary data and the options panel.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
