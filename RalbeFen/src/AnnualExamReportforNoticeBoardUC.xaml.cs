/*
 * Builds a WPF report that lays out each student's annual exam results as a single grid row, for a
 * chosen academic year, class and section. The constructor loads a saved layout, or falls back to
 * a default column set. It also reads formula, group-by and condition settings that later shape
 * the rows. Clicking View runs a stored procedure and pivots its per-exam rows into per-student
 * rows. Those rows get up to nine exam column groups, totals, a grade looked up in the database
 * and a dense rank. The filtered or grouped list is then bound to the grid. The IReport members
 * hand the grid, default layout and summary options to shared helpers for print, export, email,
 * pivot and chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using GarlaRex.Helpers;

using PrivoLia;
using TalleTor.Constants;
using TalleTor.Rules;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;
using ValdaVio;
using RalbeFen.Helpers;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using System.Data;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AnnualExamReportforNoticeBoardUC.xaml
    /// </summary>
    public partial class AnnualExamReportforNoticeBoardUC : UserControl, IReport
    {
        /// <summary>
        /// Menu entry that created this control; its MenuItemId and MenuItemName key the saved
        /// configuration, printing and export.
        /// </summary>
        private FusilMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the selected year, class and section plus lookup lists; ClearReportData replaces
        /// it with a fresh instance.
        /// </summary>
        private EduMgmtExamManagementReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; reassigned on each View and emptied by
        /// ClearReportData.
        /// </summary>
        List<EduMgmtExamManagementReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Formula column settings from the saved configuration; stays null unless that section
        /// exists and has child elements, and is passed as-is to print, export, pivot and chart.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by key names; grouping runs only when the values list below is also non-empty.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Row filter conditions; applied after pivoting only when at least one condition was
        /// configured.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, or null when the configuration has no such section; used
        /// by the print helpers.
        /// </summary>
        private XElement configColumnsListXEle;        
        private ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Columns the user chose to show; merged with either the saved or the default column list
        /// whenever columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        /// <summary>
        /// Collects saved columns that carry a ColumnColor setting; ApplyingConfiguration replaces
        /// this element before the constructor stores it in Tag.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Order matters: userRequiredColumnsList must be loaded before ApplyingConfiguration
        /// builds columns. Columns must exist before the following query hides every column whose
        /// field name starts with "Exam". DynamicColumns shows those exam columns again once exam
        /// names are known.
        /// </summary>
        public AnnualExamReportforNoticeBoardUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new EduMgmtExamManagementReportViewModel();
            classList = new List<EduMgmtExamManagementReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The options panel binds to the summary object, so the combo selections write
            // straight into the Ids checked on View.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.EdiAnnualExamReportForNoticeBoard;
            dynamicReport.Tag = _fmData;
            // Tag receives the colour-column element built during ApplyingConfiguration, not the
            // initial "ColumnsData" element.
            this.Tag = colorsColumnXEle;
            (from x in dynamicReport.dgReport.Columns where x.FieldName.StartsWith("Exam") select x.Visible = false).ToList();
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            comboClass.ItemsSource = _viewModel.ClassList;
            comboSection.ItemsSource = _viewModel.SectionList;
        }
        /// <summary>
        /// Leaves every field unset and skips InitializeComponent, so only the constructor taking
        /// menu data yields a working control.
        /// </summary>
        public AnnualExamReportforNoticeBoardUC()
        {          
        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a 1-based row number in the header, e.g. the row at index 0 displays "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Walks the saved configuration's child sections and dispatches on the element name. Grid
        /// columns are added only in the StandardColumns branch, or when no configuration with
        /// children exists at all. In both cases the default list from GetColumnXElementList is
        /// used when no saved columns are available.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement dataXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (dataXele != null && dataXele.HasElements)
            {
                foreach (XElement conFigEle in dataXele.Elements())
                {
                    if (conFigEle.Name.ToString().Equals(TransLayOut.StandardColumns))
                    {
                        // Looks the section up again by name on the root, so the first
                        // StandardColumns element is the one used.
                        XElement colColorXele = dataXele.Element(TransLayOut.StandardColumns);
                        configColumnsListXEle = colColorXele;
                        if (colColorXele != null && colColorXele.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, colColorXele.Elements().ToList()));
                            foreach (XElement eachColumnEle in colColorXele.Elements())
                            {
                                // Only columns that have a ColumnColor child are kept for Tag;
                                // columns without colour settings are skipped.
                                if (eachColumnEle.Element(TransLayOut.ColumnColor) != null && eachColumnEle.HasElements)
                                {
                                    colorsColumnXEle.Add(eachColumnEle);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns exists but is empty, so the default layout is used.
                            // The double Elements() steps from the root through StandardColumns to
                            // the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (conFigEle.Name.ToString().Equals(TransLayOut.FormulaColumn))
                    {
                        XElement formulaXele = dataXele.Element(TransLayOut.FormulaColumn);
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            FormulaEle = formulaXele;
                        }
                    }
                    else if (conFigEle.Name.ToString().Equals(TransLayOut.GroupByData))
                    {
                        // Keys and values are read from separate child elements; a missing child
                        // leaves the corresponding list as it was before.
                        foreach (XElement gpbyEle in conFigEle.Elements())
                        {
                            if (gpbyEle.Name.ToString().Equals(TransLayOut.GroupByKeys))
                            {
                                keysList = gbh.GetKeysList(gpbyEle);
                            }
                            else if (gpbyEle.Name.ToString().Equals(TransLayOut.GroupByValues))
                            {
                                valuesList = gbh.GetValuesList(gpbyEle);
                            }
                        }
                    }
                    else if (conFigEle.Name.ToString().Equals(TransLayOut.Conditions))
                    {
                        conditionsList = gbh.GetConditionsDataList(conFigEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Returns a newly parsed default layout on every call, so callers may change the result
        /// freely. There are 34 columns: student identity, nine exam slots of obtained marks,
        /// percentage and grade, then totals, final grade and rank. Grade columns carry the
        /// Marksgrade type id. Only the two total columns have Total='1'.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string spcol = " <ReportConfigurationData> " +
        "<StandardColumns>" +
        "<Column RNo='0' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
         "<Column RNo='1' Binding='RollNo' ColumnName='Roll No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
          "<Column RNo='2' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='3' Binding='Exam1obtMarks' ColumnName='Exam1 Obt Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='4' Binding='Exam1Percentage' ColumnName='Exam1 Percentage' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='5' Binding='Exam1Grade' ColumnName='Exam1 Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Marksgrade) + "'/>" +
        "<Column RNo='6' Binding='Exam2obtMarks' ColumnName='Exam2 Obt Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='7' Binding='Exam2Percentage' ColumnName='Exam2 Percentage' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='8' Binding='Exam2Grade' ColumnName='Exam2 Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Marksgrade) + "'/>" +
        "<Column RNo='9' Binding='Exam3obtMarks' ColumnName='Exam3 Obt Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='10' Binding='Exam3Percentage' ColumnName='Exam3 Percentage' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='11' Binding='Exam3Grade' ColumnName='Exam3 Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Marksgrade) + "'/>" +
        "<Column RNo='12' Binding='Exam4obtMarks' ColumnName='Exam4 Obt Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='13' Binding='Exam4Percentage' ColumnName='Exam4 Percentage' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='14' Binding='Exam4Grade' ColumnName='Exam4 Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Marksgrade) + "'/>" +
        "<Column RNo='15' Binding='Exam5obtMarks' ColumnName='Exam5 Obt Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='16' Binding='Exam5Percentage' ColumnName='Exam5 Percentage' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='17' Binding='Exam5Grade' ColumnName='Exam5 Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Marksgrade) + "'/>" +
        "<Column RNo='18' Binding='Exam6obtMarks' ColumnName='Exam6 Obt Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='19' Binding='Exam6Percentage' ColumnName='Exam6 Percentage' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='20' Binding='Exam6Grade' ColumnName='Exam6 Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Marksgrade) + "'/>" +
        "<Column RNo='21' Binding='Exam7obtMarks' ColumnName='Exam7 Obt Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='22' Binding='Exam7Percentage' ColumnName='Exam7 Percentage' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='23' Binding='Exam7Grade' ColumnName='Exam7 Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Marksgrade) + "'/>" +
        "<Column RNo='24' Binding='Exam8obtMarks' ColumnName='Exam8 Obt Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='25' Binding='Exam8Percentage' ColumnName='Exam8 Percentage' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='26' Binding='Exam8Grade' ColumnName='Exam8 Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Marksgrade) + "'/>" +
        "<Column RNo='27' Binding='Exam9obtMarks' ColumnName='Exam9 Obt Marks' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='28' Binding='Exam9Percentage' ColumnName='Exam9 Percentage' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' />" +
        "<Column RNo='29' Binding='Exam9Grade' ColumnName='Exam9 Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Marksgrade) + "'/>" +
        "<Column RNo='30' Binding='MarksObtained' ColumnName='Total Obtained Marks' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' />" +
        "<Column RNo='31' Binding='Percentage' ColumnName='Percentage' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' />" +
        "<Column RNo='32' Binding='Grade' ColumnName='Final Grade' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Marksgrade) + "'/>" +
         "<Column RNo='33' Binding='Rank' ColumnName='Final Rank' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' />" +
        "</StandardColumns> " +
       "</ReportConfigurationData> ";
            // The string has a ReportConfigurationData root containing StandardColumns with Column
            // children, which is why callers reach the columns with Elements().Elements().
            return XElement.Parse(spcol);
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Runs only when year, class and section all have an Id above zero; otherwise nothing
        /// changes. The rows go through a fixed order: fetch, pivot per student, filter by
        /// conditions, group, bind. Any exception is swallowed by the empty catch, leaving the grid
        /// as it was.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            try
            {
                XElement reportMainEle = new XElement("ReportData");
                if (_viewModel._summaryData.StudentAcademicYear.Id > 0 && _viewModel._summaryData.StudentClass.Id > 0 && _viewModel._summaryData.StudentSection.Id > 0)
                {
                    // The stored procedure receives the selections and the logged-in user id as
                    // attributes of an Options element under a ReportData root.
                    XElement optionsEle = new XElement("Options",
                    new XAttribute("AcademicYearId", _viewModel._summaryData.StudentAcademicYear.Id),
                    new XAttribute("ClassId", _viewModel._summaryData.StudentClass.Id),
                    new XAttribute("SectionId", _viewModel._summaryData.StudentSection.Id),
                    new XAttribute("UserId", LoginUserSession._userId));
                    reportMainEle.Add(optionsEle);
                    // The helper returns untyped objects built from the supplied
                    // EduMgmtExamManagementReportData template; they are cast back to that type.
                    List<EduMgmtExamManagementReportData> filterList = dch.GetReportDataList(SPName.Edi_sp_Get_Exam_Management_Report.ToString(), reportMainEle, TransType.StudentExamSchColorWise.ToString(),
                        new EduMgmtExamManagementReportData()).Cast<EduMgmtExamManagementReportData>().ToList();

                    // A null or empty result resets the selections and grid through
                    // ClearReportData instead of showing an empty grid.
                    if (filterList != null && filterList.Count > 0)
                    {
                        List<EduMgmtExamManagementReportData> datasourcelst = DynamicColumns(filterList);
                        if (datasourcelst != null && datasourcelst.Count > 0)
                        {
                            //Conditions;
                            if (conditionsList.Count > 0)
                            {
                                // Conditions filter the already pivoted rows, so they can test the
                                // Exam columns, totals and Rank.
                                datasourcelst = gbh.GetConditionsDataList(datasourcelst, conditionsList).Cast<EduMgmtExamManagementReportData>().ToList();
                            }
                            //GroupBy Keys and Values
                            if (keysList != null && valuesList != null && valuesList.Count > 0)
                            {
                                // Grouping needs both lists present and at least one value; an
                                // empty keys list with values still reaches the helper.
                                datasourcelst = gbh.GroupingTheGivenListByUsingKeysAndValues(datasourcelst, keysList, valuesList,
                                    new EduMgmtExamManagementReportData()).Cast<EduMgmtExamManagementReportData>().ToList();
                            }

                            classList = datasourcelst;
                            // Clearing ItemsSource first makes the grid drop the previous rows
                            // before the new list is bound.
                            dynamicReport.dgReport.ItemsSource = null;
                            dynamicReport.dgReport.ItemsSource = classList;

                            // Conditions or grouping can remove every row, in which case the grid
                            // source is cleared again.
                            if (classList.Count == 0)
                            {
                                ClearandAddNewRowForReportDataGrid();
                            }
                        }
                        else
                            ClearReportData();
                    }
                    else
                        ClearReportData();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Pivots one-row-per-exam data into one row per admission number. The first nine distinct
        /// exams fill the Exam1 to Exam9 slots, and exam column headers, visibility and order are
        /// set while the first student is processed. Totals, percentage, grade and rank are then
        /// added. The result is sorted by percentage, highest first.
        /// </summary>
        public List<EduMgmtExamManagementReportData> DynamicColumns(List<EduMgmtExamManagementReportData> filterList)
        {
            (from x in dynamicReport.dgReport.Columns where x.FieldName.StartsWith("Exam") select x.Visible = false).ToList();
            List<EduMgmtExamManagementReportData> ListforExcelsheet = new List<EduMgmtExamManagementReportData>();
            List<EduMgmtExamManagementReportData> templstall = new List<EduMgmtExamManagementReportData>();
            // Exam slots follow first appearance in the fetched list, so slot 1 is the exam named
            // in the first row.
            var distinctExams = filterList.Select(x => x.Exams).Distinct().ToList();
            var distinctEobjames = filterList.OrderBy(x => Convert.ToDateTime(x.Date)).Select(x => x.Exams).Distinct().ToList();
            // Each distinct admission number becomes exactly one output row.
            var distinctAdmissionNo = filterList.Select(x => x.AdmissionNo).Distinct().ToList();
            int recCount = 0;
            foreach (string AdmissionNo in distinctAdmissionNo)
            {
                int cnt = 0;
                int examno = 0;
                recCount = recCount + 1;
                // Every fetched row for this student; the identity fields later come from its
                // first element.
                List<EduMgmtExamManagementReportData> filterearlierList = filterList.Where(x => x.AdmissionNo.Equals(AdmissionNo)).ToList();
                EduMgmtExamManagementReportData obj = new EduMgmtExamManagementReportData();
                foreach (string Exams in distinctExams)
                {
                    cnt = cnt + 1;
                    // Exams past the ninth get no column slot, but their marks still count in the
                    // totals below.
                    if (cnt <= 9)
                    { 
                        // Column setup happens once, during the first student; later students only
                        // fill values.
                        if (recCount == 1)
                        {
                            // Visible indices start at 3 and advance by 3 per exam, e.g. exam 1
                            // uses 3, 4, 5 and exam 2 uses 6, 7, 8, after the three identity
                            // columns.
                            examno = examno + 3;

                            (from x in dynamicReport.dgReport.Columns where x.FieldName.Equals("Exam" + cnt.ToString() + "obtMarks") select x.Header = Exams + "Obtained Marks"
                            ).ToList();

                            (from x in dynamicReport.dgReport.Columns
                             where x.FieldName.Equals("Exam" + cnt.ToString() + "obtMarks")
                             select x.Visible = true).ToList();

                            (from x in dynamicReport.dgReport.Columns where x.FieldName.Equals("Exam" + cnt.ToString() + "obtMarks") select x.VisibleIndex = examno).ToList();


                            (from x in dynamicReport.dgReport.Columns where x.FieldName.Equals("Exam" + cnt.ToString() + "Percentage") select x.Header = Exams + " Percentage"
                             ).ToList();
                            (from x in dynamicReport.dgReport.Columns where x.FieldName.Equals("Exam" + cnt.ToString() + "Percentage") select x.Visible = true).ToList();

                            (from x in dynamicReport.dgReport.Columns where x.FieldName.Equals("Exam" + cnt.ToString() + "Percentage") select x.VisibleIndex = examno + 1).ToList();



                            (from x in dynamicReport.dgReport.Columns where x.FieldName.Equals("Exam" + cnt.ToString() + "Grade") select x.Header = Exams + " Grade"
                            ).ToList();
                            (from x in dynamicReport.dgReport.Columns where x.FieldName.Equals("Exam" + cnt.ToString() + "Grade")  select x.Visible = true).ToList();

                            (from x in dynamicReport.dgReport.Columns where x.FieldName.Equals("Exam" + cnt.ToString() + "Grade")  select x.VisibleIndex = examno + 2).ToList();
                        }

                        // Starts as a blank object so a student with no row for this exam fails
                        // the Exams check below and leaves that slot empty.
                        EduMgmtExamManagementReportData writingObj = new EduMgmtExamManagementReportData();
                        foreach (EduMgmtExamManagementReportData eobj in filterearlierList)
                        {
                            if (eobj.Exams.Equals(Exams))
                            {
                                // Uses the first row matching the exam name; any later duplicate
                                // rows for the same exam are ignored here.
                                writingObj = eobj;
                                break;
                            }
                        }
                        if (writingObj != null && !string.IsNullOrEmpty(writingObj.Exams))
                        {
                            // Per-exam percentage is obtained times 100 over maximum, e.g. 45 of
                            // 50 gives 90. MaxMarks must be non-zero or the decimal division
                            // throws.
                            decimal maxMarks = writingObj.MaxMarks;
                            decimal obtMarks = writingObj.MarksObtained;
                            // The slot number cnt picks which of the nine property triples
                            // receives the marks, percentage and grade.
                            if (cnt == 1)
                            {
                                obj.Exam1obtMarks = writingObj.MarksObtained;
                                obj.Exam1Percentage = (100 * obtMarks) / maxMarks;
                                // Each grade lookup is a separate database call, so one student
                                // can cost up to ten calls in total.
                                obj.Exam1Grade = GetGradebyGivenPercentage(obj.Exam1Percentage);
                            }
                            else if (cnt == 2)
                            {
                                obj.Exam2obtMarks = writingObj.MarksObtained;
                                obj.Exam2Percentage = (100 * obtMarks) / maxMarks;
                                obj.Exam2Grade = GetGradebyGivenPercentage(obj.Exam2Percentage);
                            }
                            else if (cnt == 3)
                            {
                                obj.Exam3obtMarks = writingObj.MarksObtained;
                                obj.Exam3Percentage = (100 * obtMarks) / maxMarks;
                                obj.Exam3Grade = GetGradebyGivenPercentage(obj.Exam3Percentage);
                            }
                            else if (cnt == 4)
                            {
                                obj.Exam4obtMarks = writingObj.MarksObtained;
                                obj.Exam4Percentage = (100 * obtMarks) / maxMarks;
                                obj.Exam4Grade = GetGradebyGivenPercentage(obj.Exam4Percentage);
                            }
                            else if (cnt == 5)
                            {
                                obj.Exam5obtMarks = writingObj.MarksObtained;
                                obj.Exam5Percentage = (100 * obtMarks) / maxMarks;
                                obj.Exam5Grade = GetGradebyGivenPercentage(obj.Exam5Percentage);

                            }
                            else if (cnt == 6)
                            {
                                obj.Exam6obtMarks = writingObj.MarksObtained;
                                obj.Exam6Percentage = (100 * obtMarks) / maxMarks;
                                obj.Exam6Grade = GetGradebyGivenPercentage(obj.Exam6Percentage);
                            }
                            else if (cnt == 7)
                            {
                                obj.Exam7obtMarks = writingObj.MarksObtained;
                                obj.Exam7Percentage = (100 * obtMarks) / maxMarks;
                                obj.Exam7Grade = GetGradebyGivenPercentage(obj.Exam7Percentage);
                            }
                            else if (cnt == 8)
                            {
                                obj.Exam8obtMarks = writingObj.MarksObtained;
                                obj.Exam8Percentage = (100 * obtMarks) / maxMarks;
                                obj.Exam8Grade = GetGradebyGivenPercentage(obj.Exam8Percentage);
                            }
                            else if (cnt == 9)
                            {
                                obj.Exam9obtMarks = writingObj.MarksObtained;
                                obj.Exam9Percentage = (100 * obtMarks) / maxMarks;
                                obj.Exam9Grade = GetGradebyGivenPercentage(obj.Exam9Percentage);
                            }
                        }
                    }
                }
                // Totals sum every row of the student, e.g. 45/50 and 30/50 give 75/100, so
                // Percentage is 75.
                decimal maxMarks1 = filterearlierList.Sum(x => x.MaxMarks);
                decimal obtMarks1 = filterearlierList.Sum(x => x.MarksObtained);
                // Identity fields are copied from the student's first fetched row.
                obj.Student = filterearlierList[0].Student;
                obj.AdmissionNo = filterearlierList[0].AdmissionNo;
                obj.RollNo = filterearlierList[0].RollNo;
                obj.MaxMarks = maxMarks1;
                obj.MarksObtained = obtMarks1;
                obj.Percentage = (100 * obtMarks1) / maxMarks1;
                obj.Grade = GetGradebyGivenPercentage(obj.Percentage);
                templstall.Add(obj);
            }
            if (templstall != null && templstall.Count > 0)
            {
                // Dense ranking on distinct percentages sorted high to low, so ties share a rank
                // with no gap. For example, 90, 90 and 80 get ranks 1, 1 and 2.
                int rank = 0;
                List<decimal> lst = templstall.Select(x => x.Percentage).Distinct().ToList();
                lst.Sort();
                lst.Reverse();
                foreach (decimal per in lst)
                {
                    rank++;
                    // The trailing ToList forces the Select to run, which is what assigns Rank;
                    // without it nothing would be set.
                    templstall.Where(x => x.Percentage.Equals(per)).Select(x =>
                        x.Rank = rank.ToString()).ToList();
                }
            }

            // An empty input yields the empty list created at the top.
            if (templstall != null && templstall.Count > 0)
                ListforExcelsheet = templstall.OrderByDescending(x => x.Percentage).ToList();
            return ListforExcelsheet;
        }
        
        /// <summary>
        /// Sends the percentage and the selected class id to a stored procedure and maps each
        /// returned MarksGradeId to a name in the view model's GradeList. With several result
        /// elements, the last one wins. A null or empty result returns an empty string.
        /// </summary>
        public string GetGradebyGivenPercentage(decimal Percentage)
        {
            string mstGrade = string.Empty;
            XElement maxMarksSubEle = new XElement("Persentage"
                , new XElement("PersentageData",
                new XAttribute("Persentage", Percentage),
                 new XAttribute("ClassId", _viewModel._summaryData.StudentClass.Id)));

            // The class id comes from the current selection, so grades follow the grading set for
            // that class.
            string resultStr = dch.GetResultFromDataBase(SPName.Edi_sp_Get_Grade_Year_Wise.ToString(),
                maxMarksSubEle, TransType.GetMarksGrounpId.ToString());
            if (!string.IsNullOrEmpty(resultStr))
            {
                XElement rootEle = XElement.Parse(resultStr);
                foreach (XElement gEle in rootEle.Elements())
                {
                    mstGrade = new ListHelper().GetCommonMstDataByGivenList(gEle.Attribute("MarksGradeId").Value
                        , _viewModel.GradeList).Name;

                }
            }
            return mstGrade;
        }
        #region IReport Members
        /// <summary>
        /// Report identifier exposed through IReport; this class never reads it.
        /// </summary>
        public int ReportID { get; set; }
        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always reports success without doing any work.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer for this menu item, using blank data objects as templates for
        /// each of the three data arguments.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.PrintDesign.ToString());
            pdh.PrintDesignProcess(new EduMgmtExamManagementReportData(), new EduMgmtExamManagementReportData(), new EduMgmtExamManagementReportData(),
                PrintMode.PrintDesign.ToString());
        }

        /// <summary>
        /// Prints through the shared helper using the live grid, the default layout, the saved
        /// columns (null when not configured) and the formula settings.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle,
                _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Exports the grid with the summary data source and the options panel for the header; the
        /// menu item name is passed for the output.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, 
                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName,
                _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// The xele parameter is not used; the export and email are built the same way as in
        /// ExportReport.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,
                dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName,
                _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Stores the grid's current layout against this menu item, using the default columns as
        /// the reference; the result is always true.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Resets the date picker to now before the selections and grid are cleared.
            dpAsatDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Clear the record in Report
        /// </summary>
        private void ClearReportData()
        {
            // Clears the selections on the old summary object before replacing the whole view
            // model. spOptions is then rebound, because it still points at the old summary. The
            // combo boxes keep the lists they were given in the constructor, since their
            // ItemsSource is not reassigned.
            _viewModel._summaryData.StudentAcademicYear = null;
            _viewModel._summaryData.StudentClass = null;
            _viewModel._summaryData.StudentSection = null;          
            _viewModel = new EduMgmtExamManagementReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The list is emptied in place rather than replaced.
            classList.Clear();
            (from x in dynamicReport.dgReport.Columns where x.FieldName.StartsWith("Exam") select x.Visible = false).ToList();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the data source; no placeholder row is added.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion
        /// <summary>
        /// Builds the pivot from the user's columns merged with the default layout, plus the
        /// current grid and summary.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);

        }

        /// <summary>
        /// Like the pivot, the chart uses the merged default columns and a blank data object as the
        /// row template.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,

                    GetColumnXElementList().Elements().Elements().ToList()),

                    dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtExamManagementReportData());
        }
        /// <summary>
        /// Advanced printing takes the default layout and the saved StandardColumns element, which
        /// may be null.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport,
                GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
