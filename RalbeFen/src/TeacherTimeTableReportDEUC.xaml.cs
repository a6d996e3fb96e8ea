/*
 * Shows one teacher's weekly timetable as a grid with six weekday rows and one column per school
 * period. The main constructor loads saved report configuration for the standard columns and
 * group-by settings, then seeds the weekday rows. It then reads period timings from the database,
 * sorts them by Sequence and appends one column per period, bound to Period1, Period2 and so on in
 * that order. The View button fetches the selected teacher's schedule, rebuilds the weekday rows
 * and fills each PeriodN property by reflection. Printing, exporting, emailing and saving layout
 * pass the grid, row source, summary data and options panel to helper classes.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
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

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for TeacherTimeTableReportDEUC.xaml
    /// </summary>
    public partial class TeacherTimeTableReportDEUC : UserControl, IReport
    {
        private FusilMenuItemData _fmData;
        private int _menuItemId;
        private EduMgmtSchedulingViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Copy of the filled rows, replaced after each successful View; ClearReport does not reset
        /// it.
        /// </summary>
        private List<EduMgmtSchedulingReportData> classList;
        private ConfigurationHelper ch;
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        private ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Columns the user chose for this menu item, merged with either the saved or the default
        /// column list when the grid columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        private ListHelper lh;
        /// <summary>
        /// Period timing elements sorted by their numeric Sequence attribute; stays null when the
        /// timing query returns nothing, and then no period columns are added.
        /// </summary>
        private List<XElement> noofPeriodsXeleList;
        /// <summary>
        /// The saved StandardColumns element, kept for the print paths; it stays null when the
        /// saved configuration has no such element.
        /// </summary>
        private XElement configColumnsListXEle;

        /// <summary>
        /// Order matters here: the view model must exist before the panel and grid are bound to it,
        /// and the period list must be loaded before the period columns are built from it.
        /// </summary>
        public TeacherTimeTableReportDEUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;
            this.dch = new DataConnHelper();
            this.lh = new ListHelper();
            this._viewModel = new EduMgmtSchedulingViewModel();
            this.classList = new List<EduMgmtSchedulingReportData>();
            this.filterDict = new Dictionary<string, string>();
            this.conditionsList = new List<ReportConfigConditionsData>();
            this.keysList = new List<string>();
            this.valuesList = new List<string>();
            this.ch = new ConfigurationHelper();
            this.gbh = new ReportConfigGroupByHelper();
            this.userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // Drops the last entry the new view model's row source holds before the six weekday
            // rows are appended, so the source must hold at least one row at this point.
            _viewModel._summaryDataSource.RemoveAt(_viewModel._summaryDataSource.Count - 1);
            dynamicReport.Tag = this._fmData;
            comboTeacher.ItemsSource = _viewModel.TeachersList;
            // Adds the configured or default columns first, so the period columns added afterwards
            // appear to their right.
            ApplyingConfiguration();
            AddWeekDaysBody();
            this.GetNoofPeriodsList();
            GetNoOfPeriodsIntheSchool();
        }

        /// <summary>
        /// Builds only the period columns; the view model, configuration helper and menu data stay
        /// unset, so this instance only serves layout configuration.
        /// </summary>
        public TeacherTimeTableReportDEUC(bool forConfiguration)
        {
            InitializeComponent();
            this.dch = new DataConnHelper();
            this.GetNoofPeriodsList();
            this.GetNoOfPeriodsIntheSchool();
        }

        /// <summary>
        /// Walks the top-level elements of the saved configuration. StandardColumns adds grid
        /// columns, GroupByData fills the key and value lists, and Conditions fills the condition
        /// list. With no saved configuration, or an empty one, only the default Week Days column is
        /// merged with the user's columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationData = this.ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (!(configurationData == null) && configurationData.HasElements)
            {
                foreach (XElement xEle in configurationData.Elements())
                {
                    if (xEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement xEle1 = configurationData.Element("StandardColumns");
                        this.configColumnsListXEle = xEle1;
                        if (xEle1 != null && xEle1.HasElements)
                        {

                            dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, xEle1.Elements().ToList()));
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the default
                            // definition: root, then StandardColumns, then its single Column
                            // element.
                            dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement xEle1 = configurationData.Element("FormulaColumn");

                    }
                    else if (xEle.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement innerXEle in xEle.Elements())
                        {
                            if (innerXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(innerXEle);
                            }
                            else if (innerXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(innerXEle);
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
                dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }


        /// <summary>
        /// Builds the fixed default layout: one Week Days text column bound to WeekDays and 150
        /// wide. Print, export, email and layout saving also receive this definition.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xEleString = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='WeekDays' ColumnName='Week Days' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(xEleString);
        }

        /// <summary>
        /// Sends an empty Trans element and, on a non-empty reply, orders the returned children by
        /// integer Sequence, so sequences 3, 1, 2 come out as 1, 2, 3. Every child must carry a
        /// numeric Sequence attribute, or the conversion throws.
        /// </summary>
        private void GetNoofPeriodsList()
        {
            XElement inputXEle = new XElement("Trans");

            string getPeriodTimingData = dch.GetResultFromDataBase(SPName.USP_GET_PERIODTIMING_DATA.ToString(), inputXEle, TransType.GETPERIODTIMINGDATA.ToString());

            if (!string.IsNullOrEmpty(getPeriodTimingData))
            {
                XElement outputXEle = XElement.Parse(getPeriodTimingData);
                noofPeriodsXeleList = outputXEle.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("Sequence").Value)).ToList();
            }
        }

        /// <summary>
        /// Appends rather than replaces, so callers clear or trim the source first. The upper-case
        /// day names must equal the WeekDay attribute values exactly, because FillingBodyAtEditMode
        /// matches them with a case-sensitive Equals.
        /// </summary>
        private void AddWeekDaysBody()
        {
            EduMgmtSchedulingReportData data = new EduMgmtSchedulingReportData();
            data.WeekDays = "MONDAY";
            this._viewModel._summaryDataSource.Add(data);

            EduMgmtSchedulingReportData data1 = new EduMgmtSchedulingReportData();
            data1.WeekDays = "TUESDAY";
            this._viewModel._summaryDataSource.Add(data1);

            EduMgmtSchedulingReportData data2 = new EduMgmtSchedulingReportData();
            data2.WeekDays = "WEDNESDAY";
            this._viewModel._summaryDataSource.Add(data2);

            EduMgmtSchedulingReportData data3 = new EduMgmtSchedulingReportData();
            data3.WeekDays = "THURSDAY";
            this._viewModel._summaryDataSource.Add(data3);

            EduMgmtSchedulingReportData data4 = new EduMgmtSchedulingReportData();
            data4.WeekDays = "FRIDAY";
            this._viewModel._summaryDataSource.Add(data4);

            EduMgmtSchedulingReportData data5 = new EduMgmtSchedulingReportData();
            data5.WeekDays = "SATURDAY";
            this._viewModel._summaryDataSource.Add(data5);
        }


        /// <summary>
        /// Gives every period a column, breaks included, and numbers the bindings by position. For
        /// example, timings ordered as first period, break, second period bind to Period1, Period2
        /// and Period3. The header shows the period name, then a line break, then the from and to
        /// times.
        /// </summary>
        private void GetNoOfPeriodsIntheSchool()
        {
            if (this.noofPeriodsXeleList != null && this.noofPeriodsXeleList.Count > 0)
            {
                int columnCount = 1;
                foreach (XElement noofPeridoXele in noofPeriodsXeleList)
                {
                    // A BreakPeriod value of "1" marks a break. Its column is 100 wide with no
                    // editor settings; other periods get 150 and wrapping text so long cell
                    // entries stay readable.
                    if (Convert.ToBoolean(noofPeridoXele.Attribute("BreakPeriod").Value.Equals("1")))
                    {
                        DevExpGridTextColumn column = new DevExpGridTextColumn();
                        column.Header = noofPeridoXele.Attribute("PeriodName").Value + "\n" + noofPeridoXele.Attribute("FromTime").Value + "-" + noofPeridoXele.Attribute("ToTime").Value;
                        column.Width = 100d;
                        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;

                        // The binding path and FieldName must name a PeriodN property that exists
                        // on the row type. FillingBodyAtEditMode writes to the same names by
                        // reflection.
                        Binding bind = new Binding("Period" + columnCount);
                        bind.Mode = BindingMode.TwoWay;
                        bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                        column.Binding = bind;
                        column.FieldName = "Period" + columnCount;

                        this.dynamicReport.dgReport.Columns.Add(column);
                        columnCount = columnCount + 1;
                    }
                    else
                    {
                        DevExpGridTextColumn column = new DevExpGridTextColumn();
                        column.Header = noofPeridoXele.Attribute("PeriodName").Value + "\n" + noofPeridoXele.Attribute("FromTime").Value + "-" + noofPeridoXele.Attribute("ToTime").Value;
                        column.Width = 150d;
                        DevExpress.Xpf.Editors.Settings.TextEditSettings TextEditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings();
                        TextEditSettings.TextWrapping = System.Windows.TextWrapping.Wrap;
                        column.EditSettings = TextEditSettings;
                        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                        Binding bind = new Binding("Period" + columnCount);
                        bind.Mode = BindingMode.TwoWay;
                        bind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                        column.Binding = bind;
                        column.FieldName = "Period" + columnCount;

                        this.dynamicReport.dgReport.Columns.Add(column);
                        columnCount = columnCount + 1;
                    }

                }
            }
        }

        /// <summary>
        /// Requires a teacher to be selected, since the teacher's Id is read straight from the
        /// summary data. The request carries the teacher timetable menu id and that teacher id
        /// inside ReportData/Options.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            XElement inputXEle = new XElement("ReportData",
            new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.TEACHERTIMETABLE)),
            new XAttribute("TeacherId", this._viewModel._summaryData.Teacher.Id)));

            string getTeacherTimeTableData = dch.GetResultFromDataBase(SPName.USP_EDUMGMT_SCHEDULING_REPORT.ToString(), inputXEle, TransType.TEACHERTIMETABLE.ToString());

            if (!string.IsNullOrEmpty(getTeacherTimeTableData))
            {
                // Rows are rebuilt from scratch, so cells from a previously viewed teacher do not
                // remain.
                _viewModel._summaryDataSource.Clear();
                AddWeekDaysBody();
                // The reply must contain a TeacherTimeTable element, because a missing element
                // passes null to the fill step.
                XElement outputXEle = XElement.Parse(getTeacherTimeTableData).Element("TeacherTimeTable"); ;
                // The grid is detached while the rows are filled and reattached afterwards, so it
                // rebinds to the completed rows.
                dynamicReport.dgReport.ItemsSource = null;
                FillingBodyAtEditMode(outputXEle);
                dynamicReport.dgReport.ItemsSource = this._viewModel._summaryDataSource;
                this.classList = this._viewModel._summaryDataSource.ToList();
            }
            else
            {
                // An empty reply resets the whole view, including the teacher selection.
                ClearReport();
            }
        }
        /// <summary>
        /// For each group under TeacherTimeTable and each weekday row, picks the entries whose
        /// WeekDay equals the row's day. Each entry's RNo selects the PeriodN property to set, so
        /// RNo 3 writes Period3. An empty ClassSectionId writes a single space.
        /// </summary>
        private void FillingBodyAtEditMode(XElement bodyDataXEle)
        {
            List<XElement> bodyXele = bodyDataXEle.Elements().ToList();
            if (bodyXele != null && bodyXele.Count > 0)
            {
                foreach (var weekdayXEle in bodyXele)
                {
                    foreach (var bodyData in this._viewModel._summaryDataSource)
                    {
                        List<XElement> periodXEle = weekdayXEle.Elements().Where(x => x.Attribute("WeekDay").Value.Equals(bodyData.WeekDays)).ToList();
                        if (periodXEle != null && periodXEle.Count > 0)
                        {
                            foreach (var prXEle in periodXEle)
                            {
                                if (Convert.ToBoolean(prXEle.Attribute("ClassSectionId").Value.Equals(string.Empty)))
                                {
                                    bodyData.GetType().GetProperty("Period" + prXEle.Attribute("RNo").Value).SetValue(bodyData, " ", null);
                                }
                                else
                                {
                                    string className = string.Empty;
                                    string sectionName = string.Empty;
                                    string subjectName = string.Empty;
                                    // A non-empty ClassSectionId is read as class id, section id
                                    // and subject id separated by commas. Any other number of
                                    // parts leaves the cell unchanged.
                                    string[] classSectionSubjectIdArray = prXEle.Attribute("ClassSectionId").Value.Split(',');
                                    if (classSectionSubjectIdArray != null && classSectionSubjectIdArray.Count() == 3)
                                    {
                                        long classId = Convert.ToInt64(classSectionSubjectIdArray[0]);
                                        long sectionId = Convert.ToInt64(classSectionSubjectIdArray[1]);
                                        long subjectId = Convert.ToInt64(classSectionSubjectIdArray[2]);
                                        className = this.lh.GetCommonMstDataByGivenList(classId, this._viewModel.ClassList).Name;
                                        sectionName = this.lh.GetCommonMstDataByGivenList(sectionId, this._viewModel.SectionList).Name;
                                        subjectName = this.lh.GetCommonMstDataByGivenList(subjectId, this._viewModel.SubjectsList).Name;
                                        // Each id is resolved to a name through the view model's
                                        // master lists. For example, "4,2,7" becomes subject 7's
                                        // name, then class 4's and section 2's names in
                                        // parentheses, as "Subject (Class - Section)".
                                        bodyData.GetType().GetProperty("Period" + prXEle.Attribute("RNo").Value).SetValue(bodyData, subjectName + " (" + className + " - " + sectionName + ")", null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        public int ReportID { get; set; }

        /// <summary>
        /// Returns a fixed option value of 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Reports success without loading anything; data is loaded only through the View button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print-design preview for this menu item with three empty row objects as sample
        /// data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper printHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.PRINTPREVIEW.ToString());
            printHelper.PrintDesignProcess(new EduMgmtSchedulingReportData(), new EduMgmtSchedulingReportData(), new EduMgmtSchedulingReportData(), PrintMode.PRINTPREVIEW.ToString());
        }

        /// <summary>
        /// Passes the saved StandardColumns element along with the default layout, so printing can
        /// honour the configured columns.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), null, this.configColumnsListXEle, this._viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Exports the current row source with the report header and summary values under the menu
        /// item's name.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), null, this._fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Sends the exported rows, header and summary values by email through the configuration
        /// helper.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), null, this._fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against the default column definition and reports true
        /// whatever the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cfHelper = new ConfigHelperForTrans();
            cfHelper.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Replaces the view model and rebinds everything to it. Setting DataContext to null first
        /// makes the options panel pick up the new summary object. The trim-and-seed steps repeat
        /// the constructor's, so the grid is left with six empty weekday rows. The columns stay in
        /// place, because only ItemsSource is reset.
        /// </summary>
        public void ClearReport()
        {

            this._viewModel = new EduMgmtSchedulingViewModel();
            spOptions.DataContext = null;
            this.spOptions.DataContext = this._viewModel._summaryData;
            this.comboTeacher.ItemsSource = _viewModel.TeachersList;
            this.comboTeacher.SelectedIndex = -1;
            _viewModel._summaryDataSource.RemoveAt(_viewModel._summaryDataSource.Count - 1);
            AddWeekDaysBody();
            this.dynamicReport.dgReport.ItemsSource = null;
            this.dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
        }

        /// <summary>
        /// Uses the advanced print path with the grid control itself, the default layout and the
        /// saved StandardColumns element.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, this.dynamicReport, GetColumnXElementList(), this.configColumnsListXEle, this._viewModel._summaryData, spOptions);
        }
    }
}
