/*
 * Shows an exam-wise attendance report in a dynamic data grid for one menu item. The constructor
 * loads the user's required columns and then the stored report configuration.
 * ApplyingConfiguration builds the grid columns from saved StandardColumns, or from the built-in
 * column list in GetColumnXElementList. It also keeps the formula element, the group-by keys and
 * values, and the row conditions in fields. On View, the date range is checked, a stored procedure
 * returns rows, and conditions then grouping are applied before the rows are bound. The IReport
 * members and the pivot and chart buttons pass the grid, summary data and column definitions on to
 * ConfigurationHelper.
 */
using DevExpress.Data;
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
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for ExamWiseAttendanceReportUC.xaml
    /// </summary>
    public partial class ExamWiseAttendanceReportUC : UserControl, IReport
    {
        int _menuItemId;
        LandevelMenuItemData _fmData;
        EduMgmtAttendanceReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<EduMgmtAttendanceReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Holds the FormulaColumn element only when the configuration has one with children.
        /// Otherwise it stays null and null is passed to the print, export, pivot and chart
        /// helpers.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from GroupByData. Grouping runs only when valuesList is
        /// non-empty.
        /// </summary>
        List<string> keysList, valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// This initial element is replaced by a new "Columns" element in ApplyingConfiguration.
        /// Anything holding the first one would not see later colour columns.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Set whenever a StandardColumns element exists, even an empty one. It stays null when the
        /// configuration has none, and printing passes it as it is.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        List<XElement> userRequiredColumnsList;

        DataConnHelper dch;
        MSGHelper msh;

        public ExamWiseAttendanceReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            dch = new DataConnHelper();
            _viewModel = new EduMgmtAttendanceReportViewModel();
            classList = new List<EduMgmtAttendanceReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Must be filled before ApplyingConfiguration runs, because every column build merges
            // this list with the standard or default columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();
            // Binds the options panel to the summary object of the current view model.
            // ClearReportData rebinds it after replacing the view model.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.ExamWiseAttendanceReport;
            dynamicReport.Tag = _fmData;
            // Runs after ApplyingConfiguration so the Tag holds the replaced colour-columns
            // element, not the one created with the field.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Does not call InitializeComponent or create any helper or list, so none of the report
        /// methods can run on an instance built this way.
        /// </summary>
        public ExamWiseAttendanceReportUC()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Gives rows 1-based numbers in the header: the row at index 0 shows "1", and the row
            // at index 4 shows "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void ApplyingConfiguration()
        {


            // Returns null or an element whose child names pick the branch below. A null or
            // childless result falls through to the built-in default columns.
            XElement configDataXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configDataXele != null && configDataXele.HasElements)
            {
                foreach (XElement dataXele in configDataXele.Elements())
                {
                    if (dataXele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looks up the first StandardColumns child by name, not the loop variable
                        // itself. With several such children, each pass reads that same first one.
                        XElement standardsColumnsXEle = configDataXele.Element("StandardColumns") as XElement;
                        configColumnsListXEle = standardsColumnsXEle;
                        if (standardsColumnsXEle != null && standardsColumnsXEle.HasElements)
                        {
                            // Builds the grid columns from the saved column set merged with the
                            // user's required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardsColumnsXEle.Elements().ToList()));
                            foreach (XElement item in standardsColumnsXEle.Elements())
                            {
                                // Only columns that carry a ColumnColor child are collected.
                                // btnView_Click later uses them to style the grid cells.
                                if (item.Element("ColumnColor") != null && item.HasElements)
                                {
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the defaults.
                            // Elements().Elements() steps from the root through StandardColumns
                            // down to its Column elements, giving the 20 columns numbered 0 to 19.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (dataXele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumnXele = configDataXele.Element("FormulaColumn") as XElement;
                        if (FormulaColumnXele != null && FormulaColumnXele.HasElements)
                        {
                            FormulaEle = FormulaColumnXele;
                        }
                    }
                    else if (dataXele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement grpXele in dataXele.Elements())
                        {
                            if (grpXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Replaces the whole list each time a GroupByKeys element is met,
                                // so the last one wins.
                                keysList = gbh.GetKeysList(grpXele);
                            }
                            else if (grpXele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(grpXele);
                            }
                        }
                    }
                    else if (dataXele.Name.ToString().Equals("Conditions"))
                    {
                        // Uses the overload that parses XML conditions. The other overload, called
                        // in GetReportValuesWhenViewClick, filters data rows with these
                        // conditions.
                        conditionsList = gbh.GetConditionsDataList(dataXele);
                    }
                }
            }
            else
            {
                // No configuration at all: the same default column set as the
                // empty-StandardColumns case.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default column layout: root, then StandardColumns, then one Column element
        /// per field. Each Column carries a binding, caption, type, width, hidden flag, totals
        /// flags and pivot type. TypeId values are integer casts of MstTypeId members. The last
        /// three columns, RNo 17 to 19, start hidden. The string is rebuilt and parsed on every
        /// call, so each caller gets its own new tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlString = " <ReportConfigurationData> <StandardColumns>" +
                             "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +
                             "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                             "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' />" +
                             "<Column RNo='3' Binding='AcademicYear' ColumnName='Academic Year' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.EducationYear).ToString() + "'/>" +
                             "<Column RNo='4' Binding='StdClass' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StudentClass).ToString() + "'/>" +
                             "<Column RNo='5' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.StudentSection).ToString() + "'/>" +
                             "<Column RNo='6' Binding='Exams' ColumnName='Exam' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Exam).ToString() + "'/>" +
                             "<Column RNo='7' Binding='ExamType' ColumnName='Exam Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExamType).ToString() + "'/>" +
                             "<Column RNo='8' Binding='ExamDate' ColumnName='Exam Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +
                             "<Column RNo='9' Binding='Subject' ColumnName='Subject' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Subject).ToString() + "'/>" +
                             "<Column RNo='10' Binding='Teacher' ColumnName='Teacher' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Faculty).ToString() + "'/>" +
                             "<Column RNo='11' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "'/>" +
                             "<Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                             "<Column RNo='13' Binding='RollNo' ColumnName='Roll No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                             "<Column RNo='14' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
                             "<Column RNo='15' Binding='Attendance' ColumnName='Attendance' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                             "<Column RNo='16' Binding='LineInfo' ColumnName='Line Info' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                             "<Column RNo='17' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                             "<Column RNo='18' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                             "<Column RNo='19' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType).ToString() + "'/>" +
                             "</StandardColumns> </ReportConfigurationData> ";
            // XElement.Parse throws on malformed XML, so any change to the literal above must keep
            // it well formed.
            return XElement.Parse(xmlString);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied before the data is fetched, from the colour columns found
            // during configuration.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);

            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {

            // Both view-model date strings must be non-empty before the database is queried.
            // Otherwise the else branch only shows a prompt.
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter takes the report id and the picker date strings. The check above,
                // however, was made on the view-model strings.
                XElement spParamXele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.ExamWiseAttendanceReport), dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);

                // The dummy instance tells the helper which row type to build. Cast throws if any
                // returned item is of another type.
                List<EduMgmtAttendanceReportData> eduAttendanceReportDataSource = dch.GetReportDataList(SPName.FsDyn_EduMgmtReport_125.ToString(), spParamXele, TransType.DynReportOrTransDataList.ToString(), new EduMgmtAttendanceReportData()).Cast<EduMgmtAttendanceReportData>().ToList();

                if (eduAttendanceReportDataSource != null && eduAttendanceReportDataSource.Count > 0)
                {

                    // Conditions filter the rows before grouping, so grouping only sees the rows
                    // that pass.
                    if (conditionsList.Count > 0)
                    {
                        eduAttendanceReportDataSource = gbh.GetConditionsDataList(eduAttendanceReportDataSource, conditionsList).Cast<EduMgmtAttendanceReportData>().ToList();
                    }
                    // Grouping needs a non-empty values list. A keys list with no values leaves
                    // the rows ungrouped.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        eduAttendanceReportDataSource = gbh.GroupingTheGivenListByUsingKeysAndValues(eduAttendanceReportDataSource, keysList, valuesList, new EduMgmtAttendanceReportData()).Cast<EduMgmtAttendanceReportData>().ToList();
                    }

                    classList = eduAttendanceReportDataSource as List<EduMgmtAttendanceReportData>;
                    // Clearing ItemsSource first makes the grid drop the old binding before the
                    // new list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions can remove every row even when the query returned some. An empty
                    // result then leaves the grid with no source.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }

                }
                else
                {
                    // No rows from the query resets the view model, the summary binding and the
                    // grid, as ClearReport does.
                    ClearReportData();
                }
            }
            else
            {

                // Picks the prompt from the pickers. With both empty it asks for both dates. With
                // only From set it asks for To. In every other case it asks for From.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
            }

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

            // The helper is tied to this menu item and to listing-report mode. The same mode
            // string is passed again to the process call.
            NewPrintDesignHelper pDesign = new NewPrintDesignHelper(_menuItemId, PrintMode.ListingReport.ToString());

            // Three new empty report-row instances are passed, so the designer works from the row
            // type rather than loaded data.
            pDesign.PrintDesignProcess(new EduMgmtAttendanceReportData(), new EduMgmtAttendanceReportData(), new EduMgmtAttendanceReportData(), PrintMode.ListingReport.ToString());

        }

        public bool PrintReport()
        {
            // Printing receives both the built-in default columns and the configured
            // StandardColumns element, which may be null. It also receives the formula, the
            // summary and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Export uses the view model's summary data source together with the summary object.
            // Both are replaced when ClearReportData creates a new view model.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the current grid layout against the built-in default columns. The method
            // returns true whatever the helper does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = System.DateTime.Now;
            dpToDate.SelectedDate = System.DateTime.Now;
            ClearReportData();
        }
        void ClearReportData()
        {
            // A new view model replaces the summary objects. The next line must rebind spOptions,
            // or the panel would stay bound to the discarded summary.
            _viewModel = new EduMgmtAttendanceReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;

            // Runs after ItemsSource is set to null, so emptying the list that may have been bound
            // does not touch the grid.
            classList.Clear();

        }
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot gets the default columns merged with the user's required columns, not any
            // saved StandardColumns. It also gets the grid, the summary and the formula.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Builds the same merged default column list as the pivot. The last argument is a new
            // EduMgmtFeeManagementReportData instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtFeeManagementReportData());

        }

        public bool AdvPrintReport()
        {
            // Advanced printing gets the default columns and the configured StandardColumns
            // element, which is null when none was saved, but no formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
