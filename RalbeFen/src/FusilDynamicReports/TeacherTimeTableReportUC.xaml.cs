/*
 * Shows one teacher's weekly timetable as a grid with one row per weekday from Monday to Saturday
 * and one column per school period. At construction it loads the period definitions from the
 * database and builds a column for each one, in Sequence order. It then applies any saved per-role
 * captions and widths to those columns. When the user clicks View, it fetches the selected
 * teacher's timetable and writes "Break" or "class,section,subject" into each row's Period
 * properties by reflection. Print, export and email then work from the filled rows through the
 * IReport members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using FensaLia;
using GarlaRex.ControlFactory;
using ZendaVan;
using System.Windows;
using GarlaRex.Helpers;
using System.Windows.Controls;
using PrivoLia;
using TalleTor.Helpers;
using TalleTor.Rules;
using System.Windows.Data;
using System.Data;
using DevExpress.Xpf.Printing;
using TalleTor.Constants;
using ValdaVio;
using TalleTor.DataModel;
using GarlaRex;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    /// Interaction logic for TeacherTimeTableReportUC.xaml
    /// </summary>
    public partial class TeacherTimeTableReportUC : UserControl, IReport
    {
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId;
        EduMgmtSchedulingViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Snapshot of the grid rows, taken after each successful View; export and email read this
        /// list, so it stays empty until View has filled it.
        /// </summary>
        List<EduMgmtSchedulingReportData> classList;
        ConfigurationHelper ch;
        List<ReportConfigConditionsData> conditionsList;
        ReportConfigGroupByHelper gbh;
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        ListHelper lh;
        MSGHelper msh;
        /// <summary>
        /// Period definitions sorted by their numeric Sequence attribute. Both column building and
        /// configuration matching read this list, so it has to be loaded before either runs.
        /// </summary>
        List<XElement> noofPeriodsXeleList;
        public int ReportID { get; set; }
        /// <summary>
        /// The order of calls matters: the period list must load before the columns are built, and
        /// the saved configuration can only be applied once the columns exist. The view model's
        /// collection loses its last item before the six weekday rows go in, and ClearReport
        /// repeats this same step.
        /// </summary>
        public TeacherTimeTableReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            lh = new ListHelper();
            _viewModel = new EduMgmtSchedulingViewModel();
            classList = new List<EduMgmtSchedulingReportData>();
            filterDict = new Dictionary<string, string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            spOptions.DataContext = _viewModel._summaryData;
            dynamicTTReport.ItemsSource = _viewModel._summaryDataSource;
            _viewModel._summaryDataSource.RemoveAt(_viewModel._summaryDataSource.Count - 1);
            dynamicTTReport.LoadingRow += dgReport_LoadingRow;
            dynamicTTReport.Tag = _fmData;
            comboTeacher.ItemsSource = _viewModel.TeachersList;
            AddWeekDaysBody();
            GetNoofPeriodsList();
            GetNoOfPeriodsIntheSchool();
            ApplyingConfiguration();

        }
        /// <summary>
        /// Loads the period list and builds the columns, but leaves the view model and the other
        /// helpers unset. Any member that reads them cannot be used on an instance made this way.
        /// </summary>
        public TeacherTimeTableReportUC(bool forConfiguration)
        {
            InitializeComponent();
            dch = new DataConnHelper();
            GetNoofPeriodsList();
            GetNoOfPeriodsIntheSchool();
        }

        /// <summary>
        /// Asks for the saved layout for this menu item and the logged-in user's role. Each child
        /// of every "ReportData" element is passed on as one column setting. If the result is
        /// empty, the columns keep the headers and widths they were built with.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement cInputXEle = new XElement("ReportConfiguration",
                                  new XElement("ReportConfigurationData",
                                  new XAttribute("MenuItemId", _menuItemId),
                                  new XAttribute("UserRoleId", LoginUserSession._userRoleId))
                                     );
            var result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_GetReportsConfiguration.ToString(),
                                          cInputXEle, TalleTor.LandevelEnums.TransType.Select.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                var configXEle = XElement.Parse(result);
                foreach (var reportXEle in configXEle.Elements())
                {
                    if (reportXEle.Name.ToString() == "ReportData")
                    {
                        foreach (var eachColXele in reportXEle.Elements())
                        {
                            ApplyingReportConfiguration(eachColXele);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Column headers are built as "PeriodName\nFrom-To", so the text before the first newline
        /// is the period name. A setting is applied only when that name matches a loaded period.
        /// For example, "P1\n09:00-09:45" matches the period named "P1". RNo is used directly as
        /// the index into the grid's Columns.
        /// </summary>
        private void ApplyingReportConfiguration(XElement element)
        {
            var columnDesignName = element.Attribute("ColumnName").Value;
            var dName = columnDesignName.Split('\n');
            if (dName != null && dName.Count() > 0)
            {
                var columnName = dName[0];
                var designNameXEleList = noofPeriodsXeleList.Where(x => x.Attribute("PeriodName").Value.Equals(columnName)).ToList();
                if (designNameXEleList != null && designNameXEleList.Count > 0)
                {
                    // An empty Caption keeps the built header. A Width of 1 or less keeps the
                    // built width of 100 or 150.
                    if (!string.IsNullOrEmpty(element.Attribute("Caption").Value))
                    {
                        dynamicTTReport.Columns[Convert.ToInt32(element.Attribute("RNo").Value)].Header = element.Attribute("Caption").Value;
                    }
                    if (Convert.ToDouble(element.Attribute("Width").Value) > 1)
                    {
                        dynamicTTReport.Columns[Convert.ToInt32(element.Attribute("RNo").Value)].Width =
                           Convert.ToDouble(element.Attribute("Width").Value);
                    }
                }
            }
        }

        /// <summary>
        /// If the query returns nothing, the list is left as it was, and GetNoOfPeriodsIntheSchool
        /// then adds no columns.
        /// </summary>
        void GetNoofPeriodsList()
        {
            XElement rXElement = new XElement(TalleTor.FusilEnums.CommonXml.Trans.ToString());
            var result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_EdumGetSchedulingReportData.ToString(), rXElement, TalleTor.LandevelEnums.TransType.EdumNoOfPeriodsList.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                var xele = XElement.Parse(result);
                noofPeriodsXeleList = xele.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("Sequence").Value)).ToList();

            }
        }
        /// <summary>
        /// Row headers show a 1-based position, so the weekday rows are numbered 1 to 6.
        /// </summary>
        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// WeekDays values are upper-case names. FillingBodyAtEditMode matches the WeekDay
        /// attribute against them with a case-sensitive comparison, so the server data has to use
        /// the same spelling.
        /// </summary>
        void AddWeekDaysBody()
        {
            var wek1 = new EduMgmtSchedulingReportData();
            wek1.WeekDays = "MONDAY";
            _viewModel._summaryDataSource.Add(wek1);
            var wek2 = new EduMgmtSchedulingReportData();
            wek2.WeekDays = "TUESDAY";
            _viewModel._summaryDataSource.Add(wek2);
            var wek3 = new EduMgmtSchedulingReportData();
            wek3.WeekDays = "WEDNESDAY";
            _viewModel._summaryDataSource.Add(wek3);
            var wek4 = new EduMgmtSchedulingReportData();
            wek4.WeekDays = "THURSDAY";
            _viewModel._summaryDataSource.Add(wek4);
            var wek5 = new EduMgmtSchedulingReportData();
            wek5.WeekDays = "FRIDAY";
            _viewModel._summaryDataSource.Add(wek5);
            var wek6 = new EduMgmtSchedulingReportData();
            wek6.WeekDays = "SATURDAY";
            _viewModel._summaryDataSource.Add(wek6);
        }
        /// <summary>
        /// j counts periods in Sequence order starting at 1, so the third period is bound to
        /// property "Period3". Break and normal periods share this count, which means
        /// EduMgmtSchedulingReportData needs a Period property for every loaded period.
        /// </summary>
        void GetNoOfPeriodsIntheSchool()
        {
            if (noofPeriodsXeleList != null && noofPeriodsXeleList.Count > 0)
            {
                int j = 1;
                foreach (var column in noofPeriodsXeleList)
                {
                    // Break periods get a narrower 100-wide column of the read-only column type.
                    // Other periods get a 150-wide text column that is set read-only explicitly.
                    if (Convert.ToBoolean(column.Attribute("BreakPeriod").Value.Equals("1")))
                    {
                        var tcolumn = new EntryDataGridReadOnlyTextColumn();
                        // For example, PeriodName "P1", FromTime "09:00" and ToTime "09:45"
                        // produce the two-line header "P1\n09:00-09:45". The same text is kept as
                        // DesignName.
                        tcolumn.Header = column.Attribute("PeriodName").Value + "\n" + column.Attribute("FromTime").Value + "-" + column.Attribute("ToTime").Value;
                        tcolumn.DesignName = tcolumn.Header.ToString();

                        tcolumn.Width = 100;
                        Binding binding = new Binding("Period" + j.ToString());
                        binding.Mode = BindingMode.TwoWay;
                        binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                        ((DataGridBoundColumn)tcolumn).Binding = binding;
                        tcolumn.BindingMember = "Period" + j.ToString();
                        dynamicTTReport.Columns.Add(tcolumn);
                        j++;
                    }
                    else
                    {
                        var tcolumn = new EntryDataGridTextColumn();
                        tcolumn.Header = column.Attribute("PeriodName").Value + "\n" + column.Attribute("FromTime").Value + "-" + column.Attribute("ToTime").Value;
                        tcolumn.DesignName = tcolumn.Header.ToString();

                        tcolumn.Width = 150;
                        Binding binding = new Binding("Period" + j.ToString());
                        binding.Mode = BindingMode.TwoWay;
                        binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                        ((DataGridBoundColumn)tcolumn).Binding = binding;
                        tcolumn.BindingMember = "Period" + j.ToString();
                        tcolumn.IsReadOnly = true;
                        dynamicTTReport.Columns.Add(tcolumn);
                        j++;
                    }
                }
            }
        }
        /// <summary>
        /// Reads the teacher's Id from the options data, so a teacher has to be selected before
        /// View is clicked.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {


            XElement paginginutXele = new XElement(TalleTor.FusilEnums.CommonXml.ReportData.ToString(),
                                      new XElement(TalleTor.FusilEnums.CommonXml.Options.ToString(),
                                      new XAttribute(TalleTor.FusilEnums.CommonXml.MenuItemId.ToString(), Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.TeacherTimeTable)),
                                      new XAttribute(TalleTor.FusilEnums.CommonXml.TeacherId.ToString(), _viewModel._summaryData.Teacher.Id)));

            var rResult1 = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_EdumGetReport.ToString(),
                                                    paginginutXele,
                                                    TalleTor.LandevelEnums.TransType.GetTeacherTimeTable.ToString());
            if (!string.IsNullOrEmpty(rResult1))
            {
                // The rows are rebuilt from scratch, so values from an earlier teacher do not
                // carry over into empty cells.
                _viewModel._summaryDataSource.Clear();
                AddWeekDaysBody();

                var prrResult = XElement.Parse(rResult1);
                var bodyDataXEle = prrResult.Element("TeacherTimeTable");
                // The grid is detached while the rows are filled through reflection and reattached
                // afterwards, so it binds again to the finished rows.
                dynamicTTReport.ItemsSource = null;
                FillingBodyAtEditMode(bodyDataXEle);
                dynamicTTReport.ItemsSource = _viewModel._summaryDataSource;
                classList = _viewModel._summaryDataSource.ToList();
            }
            else
            {
                // An empty result resets the whole view, including the teacher selection.
                ClearReport();
            }
        }
        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer with empty report objects, so the layout is designed against
        /// the data shape rather than real values.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.DESIGN.ToString());
            pdh.PrintDesignProcess(new EduMgmtSchedulingReportData(), new EduMgmtSchedulingReportData(), new EduMgmtSchedulingReportData(), ValdaVio.PrintMode.DESIGN.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        /// <summary>
        /// The local ch is a NewPrintHelper and hides the ConfigurationHelper field of the same
        /// name. Printing sends the options data as both header and footer, along with the weekday
        /// rows.
        /// </summary>
        bool PrintMechanism()
        {
            var pResult = false;
            NewPrintHelper ch = new NewPrintHelper(_menuItemId);
            if (_viewModel._summaryDataSource != null && _viewModel._summaryDataSource.Count > 0)
            {
                pResult = ch.PrintProcess(_viewModel._summaryData, _viewModel._summaryDataSource, _viewModel._summaryData, true);
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.InformationMessage, "Please Select Body.");
            }
            return pResult;
        }
        /// <summary>
        /// Each child of the TeacherTimeTable element holds period entries. For each weekday row,
        /// the entries whose WeekDay matches that row are written into property "Period"+RNo.
        /// </summary>
        void FillingBodyAtEditMode(XElement bodyDataXEle)
        {
            var weekdysList = bodyDataXEle.Elements().ToList();
            if (weekdysList != null && weekdysList.Count > 0)
            {
                foreach (var eachweekday in weekdysList)
                {
                    foreach (var eachBodyData in _viewModel._summaryDataSource)
                    {

                        var periodsList = eachweekday.Elements().Where(x => x.Attribute("WeekDay").Value.Equals(eachBodyData.WeekDays)).ToList();
                        if (periodsList != null && periodsList.Count > 0)
                        {
                            foreach (var period in periodsList)
                            {
                                // An empty ClassSectionId marks a break, and its cell gets the
                                // literal text "Break".
                                if (Convert.ToBoolean(period.Attribute("ClassSectionId").Value.Equals(string.Empty)))
                                {
                                    eachBodyData.GetType().GetProperty("Period" + period.Attribute("RNo").Value).
                                       SetValue(eachBodyData, "Break", null);
                                }
                                else
                                {
                                    var classobj = string.Empty;
                                    var sectionobj = string.Empty;
                                    var subjectobj = string.Empty;

                                    // A non-empty ClassSectionId must be exactly three
                                    // comma-separated numeric ids: class, section and subject. For
                                    // example, "3,7,12" becomes the names of class 3, section 7
                                    // and subject 12, joined with commas. Any other number of
                                    // parts leaves the cell unset.
                                    var ids = period.Attribute("ClassSectionId").Value.Split(',');
                                    if (ids != null && ids.Count() == 3)
                                    {
                                        var classId = Convert.ToInt64(ids[0]);
                                        var sectionId = Convert.ToInt64(ids[1]);
                                        var subjectId = Convert.ToInt64(ids[2]);

                                        // The names come from the view model's master lists, so
                                        // those lists must contain every id the timetable refers
                                        // to.
                                        classobj = lh.GetCommonMstDataByGivenList(classId, _viewModel.ClassList).Name;
                                        sectionobj = lh.GetCommonMstDataByGivenList(sectionId, _viewModel.SectionList).Name;
                                        subjectobj = lh.GetCommonMstDataByGivenList(subjectId, _viewModel.SubjectsList).Name;

                                        eachBodyData.GetType().GetProperty("Period" + period.Attribute("RNo").Value).
                                        SetValue(eachBodyData, classobj + "," + sectionobj + "," + subjectobj, null);
                                    }
                                }
                            }
                        }
                    }
                }


            }
        }
        /// <summary>
        /// Exports the grid together with the classList snapshot, under the menu item's name.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithSummaryForStaticReports(dynamicTTReport, classList, null, _fmData.MenuItemName);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileSendToEmailForStaticReports(_menuItemId, dynamicTTReport, classList, null, _fmData.MenuItemName);
        }
        /// <summary>
        /// Saves the grid's current layout through ConfigHelperForTrans and always reports success.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().ConfigurationInReportsLayOut(_fmData, this, dynamicTTReport);
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// A new view model replaces the old one. Setting DataContext to null first forces the
        /// options panel to rebind, even if the new object were considered equal to the old one.
        /// The columns are kept, and only the rows and the teacher selection are reset.
        /// </summary>
        public void ClearReport()
        {
            _viewModel = new EduMgmtSchedulingViewModel();
            spOptions.DataContext = null;
            spOptions.DataContext = _viewModel._summaryData;
            comboTeacher.ItemsSource = _viewModel.TeachersList;
            comboTeacher.SelectedIndex = -1;
            // This repeats the constructor's step of dropping the collection's last item before
            // the six weekday rows are added.
            _viewModel._summaryDataSource.RemoveAt(_viewModel._summaryDataSource.Count - 1);
            AddWeekDaysBody();
            dynamicTTReport.ItemsSource = null;
            dynamicTTReport.ItemsSource = _viewModel._summaryDataSource;
        }
        public bool AdvPrintReport()
        {
            return true;
        }
    }
}
