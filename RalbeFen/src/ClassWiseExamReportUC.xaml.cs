/*
 * Builds a class-wise exam result report in a DevExpress grid. The constructor turns the saved
 * report configuration into grid columns, conditions and group-by settings, using a built-in
 * default layout when none is saved, and binds the filter combo boxes to the view model. Pressing
 * View sends the chosen academic year, class, section, exam, exam type and user id to the database
 * as XML. The returned rows, one per student per subject, are pivoted into one row per student
 * with up to twelve subject columns, totals, percentage, result, grade and rank. The configured
 * conditions and grouping are then applied before the list is bound to the grid. Print, export,
 * e-mail, pivot and chart actions all receive the same grid, the default column XML and the
 * formula element.
 */
using DevExpress.Xpf.Grid;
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
using ZendaVan;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ClassWiseExamReportUC.xaml
    /// </summary>
    public partial class ClassWiseExamReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item the report was opened from; its MenuItemId and MenuItemName feed the
        /// configuration lookup, printing, export and e-mail.
        /// </summary>
        LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Supplies the combo box lists and the _summaryData selection object that spOptions binds
        /// to; ClearReportData replaces the whole view model.
        /// </summary>
        private EduMgmtExamManagementReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Holds the list most recently bound to the grid by a View, after conditions and grouping
        /// were applied.
        /// </summary>
        List<EduMgmtExamManagementReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Set only when the saved configuration has a FormulaColumn element with children;
        /// otherwise it stays null and is passed on as null.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// ApplyingConfiguration replaces this with an empty "Columns" element and fills it with
        /// the saved column definitions that have a ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Group-by keys and values read from the saved configuration; grouping runs only when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the saved configuration; they are applied to the pivoted rows
        /// before any grouping.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; it is passed
        /// to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Loaded once, before ApplyingConfiguration runs, because every column-building call
        /// merges these columns with the base layout.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;

        public ClassWiseExamReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new TalleTor.Helpers.DataConnHelper();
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
            // The filter controls bind to _summaryData, so the ids read in
            // GetReportValuesWhenViewClick come from the user's selections.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.ClassWiseExamReportUC;
            dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration so Tag holds the rebuilt colour element rather
            // than the initial empty "ColumnsData" one.
            Tag = colorsColumnXEle;
            // Select assigns Visible = false as a side effect, and ToList forces it to run.
            // Without ToList the lazy query would never run and no column would be hidden. The
            // subject columns stay hidden until a View gives them headers.
            var specificColumns = dynamicReport.dgReport.Columns.Where(x => x.FieldName.StartsWith("Subject")).Select(x => x.Visible = false).ToList();
            comboAcademicYear.ItemsSource = _viewModel.AcademicYearList;
            comboClass.ItemsSource = _viewModel.ClassList;
            comboSection.ItemsSource = _viewModel.SectionList;
            comboExamType.ItemsSource = _viewModel.ExamTypelist;
            comboExam.ItemsSource = _viewModel.Examlist;
        }

        /// <summary>
        /// Creates the control without loading the XAML or any configuration; only colorsColumnXEle
        /// gets its field initializer.
        /// </summary>
        public ClassWiseExamReportUC()
        {
        }

        #region Events

        /// <summary>
        /// Row headers are one-based, so the row at index 0 shows "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the children of the saved configuration and acts on four names: StandardColumns,
        /// FormulaColumn, GroupByData and Conditions. Any other element is skipped. With no
        /// configuration, or an empty one, the default layout is used.
        /// </summary>
        void ApplyingConfiguration()
        {
            var configData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts from an empty element, so only colour definitions from the current
            // configuration are collected.
            colorsColumnXEle = new XElement(XName.Get("Columns"));
            if (configData != null && configData.HasElements)
            {
                foreach (XElement eleMent in configData.Elements())
                {
                    if (eleMent.Name.ToString().Equals("StandardColumns"))
                    {
                        var colXEle = configData.Element("StandardColumns");
                        configColumnsListXEle = colXEle;
                        if (colXEle != null && colXEle.HasElements)
                        {
                            // The saved columns, merged with the user-required columns, become the
                            // grid columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, colXEle.Elements().ToList()));
                            foreach (XElement colDef in colXEle.Elements())
                            {
                                // A column is copied into the colour list only when it has a
                                // ColumnColor child element.
                                if(colDef.Element("ColumnColor") != null && colDef.HasElements)
                                {
                                    colorsColumnXEle.Add(colDef);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element that exists but is empty falls back to the
                            // default layout. Elements().Elements() steps from the root to
                            // StandardColumns and then to its 21 Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (eleMent.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formEle = configData.Element("FormulaColumn");
                        if (formEle != null && formEle.HasElements)
                        {
                            FormulaEle = formEle;
                        }
                    }
                    else if (eleMent.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; a missing one
                        // leaves the matching list empty as set in the constructor.
                        foreach (XElement groupByEle in eleMent.Elements())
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
                    else if (eleMent.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(eleMent);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a new copy of the default layout on every call, so each caller gets its own tree
        /// and changes to it do not carry over to the next call.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // The default has 21 columns, RNo 0 to 20. Columns Subject1 to Subject12 match the
            // "Subject" prefix used to hide them and the "Subject" + n lookup in
            // GenerateSubjectColumns. Total='1' is set on MaxMarks, MarksObtained and Percentage.
            string xmldata = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='1' Binding='RollNo' ColumnName='Roll No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='2' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' /><Column RNo='3' Binding='Subject1' ColumnName='Subject1' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.MarksGradingSystem).ToString() + @"'/><Column RNo='4' Binding='Subject2' ColumnName='Subject2' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.MarksGradingSystem).ToString() + @"'/><Column RNo='5' Binding='Subject3' ColumnName='Subject3' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.MarksGradingSystem).ToString() + @"'/><Column RNo='6' Binding='Subject4' ColumnName='Subject4' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.MarksGradingSystem).ToString() + @"'/><Column RNo='7' Binding='Subject5' ColumnName='Subject5' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.MarksGradingSystem).ToString() + @"'/><Column RNo='8' Binding='Subject6' ColumnName='Subject6' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.MarksGradingSystem).ToString() + @"'/><Column RNo='9' Binding='Subject7' ColumnName='Subject7' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.MarksGradingSystem).ToString() + @"'/><Column RNo='10' Binding='Subject8' ColumnName='Subject8' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.MarksGradingSystem).ToString() + @"'/><Column RNo='11' Binding='Subject9' ColumnName='Subject9' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.MarksGradingSystem).ToString() + @"'/><Column RNo='12' Binding='Subject10' ColumnName='Subject10' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.MarksGradingSystem).ToString() + @"'/><Column RNo='13' Binding='Subject11' ColumnName='Subject11' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.MarksGradingSystem).ToString() + @"'/><Column RNo='14' Binding='Subject12' ColumnName='Subject12' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0'  TypeId ='" + Convert.ToInt32(MstTypeId.MarksGradingSystem).ToString() + @"'/><Column RNo='15' Binding='MaxMarks' ColumnName='Total Marks' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' /><Column RNo='16' Binding='MarksObtained' ColumnName='Marks Obtained' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' /><Column RNo='17' Binding='Percentage' ColumnName='Percentage' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' /><Column RNo='18' Binding='Result' ColumnName='Result' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' /><Column RNo='19' Binding='Grade' ColumnName='Grade' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.GradingSystem).ToString() + @"'/><Column RNo='20' Binding='Rank' ColumnName='Rank' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(xmldata);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Builds the request, loads the rows, pivots them, applies the configuration and binds the
        /// result. Any exception is caught and ignored, so steps already done, such as hiding
        /// columns, remain.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            try
            {
                // Hidden again on every View, so a subject column from an earlier exam does not
                // stay visible when the new result has fewer subjects.
                var specificColumns = dynamicReport.dgReport.Columns.Where(x => x.FieldName.StartsWith("Subject")).Select(x => x.Visible = false).ToList();
                XElement reportData = new XElement("ReportData");
                // The Options element with the four ids is added only when all four are positive;
                // otherwise the request carries only the exam type and the user.
                if (_viewModel._summaryData.StudentAcademicYear.Id > 0 && _viewModel._summaryData.StudentClass.Id > 0 && _viewModel._summaryData.StudentSection.Id > 0 && _viewModel._summaryData.StudentExam.Id > 0)
                {
                    XElement options = new XElement("Options", new XAttribute("AcademicYearId", _viewModel._summaryData.StudentAcademicYear.Id), new XAttribute("ClassId", _viewModel._summaryData.StudentClass.Id), new XAttribute("SectionId", _viewModel._summaryData.StudentSection.Id), new XAttribute("ExamId", _viewModel._summaryData.StudentExam.Id));
                    reportData.Add(options);
                }

                // Both branches add the same ExamTypeId element, so the request always carries it,
                // even when the id is zero.
                if (_viewModel._summaryData.StudentExamType.Id > 0)
                {
                    XElement options = new XElement("Options", new XAttribute("ExamTypeId", _viewModel._summaryData.StudentExamType.Id));
                    reportData.Add(options);
                }
                else
                {
                    XElement options = new XElement("Options", new XAttribute("ExamTypeId", _viewModel._summaryData.StudentExamType.Id));
                    reportData.Add(options);
                }

                XElement userdata = new XElement("UserData", new XAttribute("UserId", LoginUserSession._userId));
                reportData.Add(userdata);
                // The stored procedure's rows are cast to EduMgmtExamManagementReportData; the
                // pivot below expects one row per student per subject.
                var getByGivenList = dch.GetReportDataList(SPName.USP_Sum_GetTermTestScheduleErrorLogListingReportData.ToString(), reportData, TransType.Select.ToString(), new EduMgmtExamManagementReportData()).Cast<EduMgmtExamManagementReportData>().ToList();
                var generatedSubjects = GenerateSubjectColumns(getByGivenList);
                // An empty pivot result resets the filters and the grid through ClearReportData.
                if (generatedSubjects != null && generatedSubjects.Count > 0)
                {
                    // When conditions or group-by values are configured, they are applied to the
                    // pivoted list, conditions first.
                    if (conditionsList.Count > 0)
                    {
                        generatedSubjects = gbh.GetConditionsDataList(generatedSubjects, conditionsList).Cast<EduMgmtExamManagementReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null)
                    {
                        if (valuesList.Count > 0)
                        {
                            generatedSubjects = gbh.GroupingTheGivenListByUsingKeysAndValues(generatedSubjects, keysList, valuesList, new EduMgmtExamManagementReportData()).Cast<EduMgmtExamManagementReportData>().ToList();
                        }
                    }

                    classList = generatedSubjects;
                    // Clearing ItemsSource first makes the grid drop the previous rows before the
                    // new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can remove every row; the grid is then left with no
                    // ItemsSource.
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
            catch
            {

            }
        }


        /// <summary>
        /// Pivots subject rows into one row per student. For example, Maths 40 of 50 and Science 30
        /// of 50 give Subject1 = 40, Subject2 = 30, MaxMarks 100, MarksObtained 70 and Percentage
        /// 70.
        /// </summary>
        private List<EduMgmtExamManagementReportData> GenerateSubjectColumns(List<EduMgmtExamManagementReportData> filterList)
        {
            List<EduMgmtExamManagementReportData> finalList = new List<EduMgmtExamManagementReportData>();
            List<EduMgmtExamManagementReportData> newList = new List<EduMgmtExamManagementReportData>();
            // Subjects are taken in order of first appearance across the whole list, so column n
            // means the same subject for every student.
            var subjectList = filterList.Select(x => x.Subject).Distinct().ToList();
            // Students are identified by AdmissionNo; each distinct number yields one output row.
            var studentList = filterList.Select(x => x.AdmissionNo).Distinct().ToList();
            // Counts students; grid headers are set only while the first student is processed,
            // because they are shared by every row.
            int colCounter = 0;
            foreach (var AdmissionNo in studentList)
            {
                int subCounter = 0;
                // Starts at 3 and is increased before use, so the first subject gets VisibleIndex
                // 4, after the student name, roll number and admission number columns.
                int c = 3;
                colCounter++;
                var tempList = filterList.Where(x => x.AdmissionNo.Equals(AdmissionNo)).ToList();
                var newobj = new EduMgmtExamManagementReportData();
                foreach (var subjects in subjectList)
                {
                    subCounter++;
                    if (subCounter <= 12)
                    {
                        // When a student has several rows for one subject, only the first one's
                        // marks go into the subject column.
                        var allSubjects = tempList.Where(x => x.Subject.Equals(subjects)).ToList();
                        if (colCounter == 1)
                        {
                            c++;
                            // Select renames the column to the subject, shows it and sets its
                            // position; ToList forces these side effects to run.
                            var dgColumn = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Subject" + subCounter)).Select(x => { x.Header = subjects; x.Visible = true; x.VisibleIndex = c; return x; }).ToList();
                        }
                        if (subCounter == 1)
                            newobj.Subject1 = allSubjects[0].MarksObtained;
                        else if (subCounter == 2)
                            newobj.Subject2 = allSubjects[0].MarksObtained;
                        else if (subCounter == 3)
                            newobj.Subject3 = allSubjects[0].MarksObtained;
                        else if (subCounter == 4)
                            newobj.Subject4 = allSubjects[0].MarksObtained;
                        else if (subCounter == 5)
                            newobj.Subject5 = allSubjects[0].MarksObtained;
                        else if (subCounter == 6)
                            newobj.Subject6 = allSubjects[0].MarksObtained;
                        else if (subCounter == 7)
                            newobj.Subject7 = allSubjects[0].MarksObtained;
                        else if (subCounter == 8)
                            newobj.Subject8 = allSubjects[0].MarksObtained;
                        else if (subCounter == 9)
                            newobj.Subject9 = allSubjects[0].MarksObtained;
                        else if (subCounter == 10)
                            newobj.Subject10 = allSubjects[0].MarksObtained;
                        else if (subCounter == 11)
                            newobj.Subject11 = allSubjects[0].MarksObtained;
                        else if (subCounter == 12)
                            newobj.Subject12 = allSubjects[0].MarksObtained;
                    }
                }

                // Summed over every row of the student, including subjects beyond the twelfth.
                decimal totalMarks = tempList.Sum(x => x.MaxMarks);
                decimal totalMarksObtained = tempList.Sum(x => x.MarksObtained);

                newobj.Student = tempList[0].Student;
                newobj.AdmissionNo = tempList[0].AdmissionNo;
                newobj.RollNo = tempList[0].RollNo;
                newobj.MaxMarks = totalMarks;
                newobj.MarksObtained = totalMarksObtained;
                // Decimal arithmetic: 70 obtained out of 100 gives 100 * 70 / 100 = 70.
                newobj.Percentage = (100 * totalMarksObtained) / totalMarks;
                // A single Fail or Absent row makes the whole result Fail with an empty grade;
                // only passing students get a grade lookup.
                if ((tempList.Where(x => x.Result.Equals("Fail")).Count() > 0) || (tempList.Where(x => x.Result.Equals("Absent")).Count() > 0))
                {
                    newobj.Grade = string.Empty;
                    newobj.Result = "Fail";
                }
                else
                {
                    newobj.Result = "Pass";
                    // Makes one database call for each passing student.
                    GetGradebyGivenPercentage(newobj);
                }
                newList.Add(newobj);
            }

            // Dense ranking: distinct percentages are sorted in descending order and numbered from
            // 1, so 90, 90 and 85 become ranks 1, 1 and 2. Failed students are ranked as well.
            if (newList != null && newList.Count > 0)
            {
                int rank = 0;
                var dis = newList.Select(x => x.Percentage).Distinct().ToList();
                dis.Sort();
                dis.Reverse();
                foreach (var per in dis)
                {
                    rank++;
                    // ToList runs the Rank assignment inside the loop, so each group gets the
                    // current value of rank.
                    var data = newList.Where(x => x.Percentage.Equals(per)).Select(x => x.Rank = rank.ToString()).ToList();
                }
            }


            // OrderByDescending is stable, so students with equal percentages keep their pivot
            // order.
            finalList = newList.OrderByDescending(x => x.Percentage).ToList();
            var e = finalList;
            return e;
        }

        /// <summary>
        /// Sends the percentage and class id to the database and maps each returned MarksGradeId to
        /// a name in GradeList. With several returned elements the last one sets Grade. An empty
        /// response leaves Grade unchanged.
        /// </summary>
        public void GetGradebyGivenPercentage(EduMgmtExamManagementReportData data)
        {
            XElement obj = new XElement("Persentage", new XElement("PersentageData", new XAttribute("Persentage", data.Percentage), new XAttribute("ClassId", _viewModel._summaryData.StudentClass.Id)));
            var jsonRes = dch.GetResultFromDataBase(SPName.USP_Edu_Common_GetCommonMstdata.ToString(), obj, TransType.SelectByCondition.ToString());
            if (!string.IsNullOrEmpty(jsonRes))
            {
                var returnEle = XElement.Parse(jsonRes);
                foreach (XElement element in returnEle.Elements())
                {
                    data.Grade = new ListHelper().GetCommonMstDataByGivenList(element.Attribute("MarksGradeId").Value, _viewModel.GradeList).Name;
                }

            }
        }
        #endregion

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
            // Opens the print designer in edit mode, using empty data objects as templates.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.EditMode.ToString());
            npdh.PrintDesignProcess(new EduMgmtExamManagementReportData(), new EduMgmtExamManagementReportData(), new EduMgmtExamManagementReportData(), PrintMode.EditMode.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default column layout and the saved StandardColumns element, which
            // may be null.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with the summary data source and the current filter panel as header
            // content.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Stores the grid's current layout against the default column XML and returns true
            // once the call completes.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Resets the as-at date to the current time before clearing the selections and the
            // grid.
            dpAsatDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Nulls the selections on the current view model, then creates a new one and rebinds
        /// spOptions to its summary data.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel._summaryData.StudentAcademicYear = null;
            _viewModel._summaryData.StudentClass = null;
            _viewModel._summaryData.StudentSection = null;
            _viewModel._summaryData.StudentExam = null;
            _viewModel._summaryData.StudentExamType = null;
            _viewModel = new EduMgmtExamManagementReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            // ItemsSource is cleared before classList is emptied, because classList is the list
            // the grid was bound to.
            dynamicReport.dgReport.ItemsSource = null;
            this.classList.Clear();
            // Subject columns are hidden again, as in the constructor, until the next View gives
            // them headers.
            var specificColumns = dynamicReport.dgReport.Columns.Where(x => x.FieldName.StartsWith("Subject")).Select(x => x.Visible = false).ToList();
        }

        /// <summary>
        /// Leaves the grid with no rows by clearing its ItemsSource.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Builds the pivot from the default layout merged with the user-required columns, not
            // from the saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same default-based column list as the pivot, with an empty data object as
            // the row template.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EduMgmtExamManagementReportData());
        }

        public bool AdvPrintReport()
        {
            // Passes the default layout together with the saved StandardColumns element, which may
            // be null.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
