/*
 * Shows one class section's weekly timetable in a DevExpress grid, with a row for each weekday
 * from Monday to Saturday and a column for each school period. The constructor does four things in
 * order: it applies the saved report configuration (which adds the weekday column), seeds the six
 * weekday rows, loads the school's periods sorted by Sequence, and appends a text column bound to
 * "PeriodN" for each period. The View button fetches the section's timetable and rebuilds the
 * rows. It then writes each cell by reflection, as subject names followed by the teacher names
 * returned from a second query for each subject. The IReport members pass the grid, the weekday
 * column definition and the options panel's summary data to ConfigurationHelper for print, export,
 * email, pivot and chart.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using PrivoLia; 
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using System.Linq;
using GarlaRex.Helpers;
using System.Reflection;
using ValdaVio;
using TalleTor.DataModel;
using RalbeFen.Helpers;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

#endregion

namespace RalbeFen
{
    /// <summary>
    ///     Interaction logic for ClassTimeTableReportDEUC.xaml
    /// </summary>
    public partial class ClassTimeTableReportDEUC : UserControl, IReport
    {
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        private Dictionary<string, string> filterDict;
        private EduMgmtSchedulingViewModel _viewModel;
        /// <summary>
        /// Copy of the grid rows taken after the last successful View.
        /// </summary>
        private List<EduMgmtSchedulingReportData> classList; 
        private ConfigurationHelper ch;
        List<string> keysList;
        List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        private ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Columns the user chose for this menu item; every column-building call merges these with
        /// either the configured or the default weekday column.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        private ListHelper lh;
        /// <summary>
        /// Period elements from the database sorted by their Sequence attribute; this stays null
        /// when the query returns nothing, and then no period columns are added.
        /// </summary>
        List<XElement> noofPeriodsXeleList;
        /// <summary>
        /// StandardColumns element from the saved configuration, handed to print; it stays null
        /// when the configuration has no StandardColumns child.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Field names, such as "Period3", of the columns that belong to break periods.
        /// </summary>
        List<string> BreakPeriodsList; 
        

        #region Constructor
        public ClassTimeTableReportDEUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();


            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            lh = new ListHelper();
            _viewModel = new EduMgmtSchedulingViewModel();
            classList = new List<EduMgmtSchedulingReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper(); 
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // The new view model's collection must hold at least one item here, because
            // RemoveAt(Count - 1) on an empty list throws; its last entry is dropped before the
            // weekday rows are appended.
            _viewModel._summaryDataSource.RemoveAt(_viewModel._summaryDataSource.Count - 1);

            dynamicReport.Tag = _fmData;
    
            comboClass.ItemsSource = _viewModel.ClassList;
            comboSection.ItemsSource = _viewModel.SectionList; 
           
            BreakPeriodsList = new List<string>(); 

            // Order matters: the configured columns go in first so that the weekday column is
            // leftmost, and the period list must be loaded before GetNoOfPeriodsIntheSchool reads
            // it to add the period columns.
            ApplyingConfiguration();
            AddWeekDaysBody();
            GetNoofPeriodsList();
            GetNoOfPeriodsIntheSchool();

        }
        /// <summary>
        /// Lighter constructor that only loads the periods and adds their columns; the
        /// forConfiguration flag is not read, and the configuration, view model and weekday rows
        /// are not set up here.
        /// </summary>
        public ClassTimeTableReportDEUC(Boolean forConfiguration)
        {
            InitializeComponent();
          
            dch = new DataConnHelper();
            BreakPeriodsList = new List<string>();

            GetNoofPeriodsList();
            GetNoOfPeriodsIntheSchool();

        }

        private void GetNoofPeriodsList()
        {
            XElement xele = new XElement("Trans"); 
            // An empty Trans element is sent, so the query returns the periods for the whole
            // school rather than for one class.
            string result = dch.GetResultFromDataBase(SPName.dbo_spGetNoOfPeriodsInSchool.ToString(), xele, TransType.TransType585.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement periodxele = XElement.Parse(result);

                // Every period element needs a numeric Sequence attribute, or Convert.ToInt32 or
                // the attribute lookup throws; for example, Sequence values 3, 1 and 2 come out in
                // the order 1, 2, 3, and that order sets the PeriodN numbering.
                noofPeriodsXeleList = periodxele.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("Sequence").Value)).ToList();
            }

        }

        private void ApplyingConfiguration()
        {

            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configXEle != null && configXEle.HasElements)
            {
                // Each recognised child of the configuration is handled in turn, and any other
                // child names are ignored.
                foreach (XElement columnXEle in configXEle.Elements())
                {
                    if (columnXEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element("StandardColumns") returns the first child with that name, so if
                        // the name appears twice the first element is used on both passes.
                        XElement stdColsListXEle = configXEle.Element("StandardColumns");
                        configColumnsListXEle = stdColsListXEle; 
                        if (stdColsListXEle != null && stdColsListXEle.HasElements)
                        {
                           
                            // Saved columns are used when present; an empty StandardColumns falls
                            // back to the built-in weekday column.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColsListXEle.Elements().ToList()));
                        }
                        else
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (columnXEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEle = configXEle.Element("FormulaColumn");
                    }
                    else if (columnXEle.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByXEle in columnXEle.Elements())
                        {
                            if (groupByXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // The group-by keys and values are read from the GroupByKeys and
                                // GroupByValues children of GroupByData.
                                keysList = gbh.GetKeysList(groupByXEle);
                            }
                            else if (groupByXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByXEle);
                            }
                        }
                    }
                    else if (columnXEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(columnXEle);

                    }
                }
            }
            else
            {
                // When nothing is saved for this menu item, the grid gets only the default weekday
                // column plus the user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        private void AddWeekDaysBody()
        {
            // Row labels are upper-case weekday names, and FillingBodyAtEditMode matches them
            // against the WeekDay attribute by exact, case-sensitive comparison. Timetable entries
            // for any other day, Sunday included, therefore never appear.
            EduMgmtSchedulingReportData mondayData = new EduMgmtSchedulingReportData();
            mondayData.WeekDays = "MONDAY";
            _viewModel._summaryDataSource.Add(mondayData);

            EduMgmtSchedulingReportData tuesData = new EduMgmtSchedulingReportData();
            tuesData.WeekDays = "TUESDAY";
            _viewModel._summaryDataSource.Add(tuesData);

            EduMgmtSchedulingReportData wedData = new EduMgmtSchedulingReportData();
            wedData.WeekDays = "WEDNESDAY";
            _viewModel._summaryDataSource.Add(wedData);

            EduMgmtSchedulingReportData thursData = new EduMgmtSchedulingReportData();
            thursData.WeekDays = "THURSDAY";
            _viewModel._summaryDataSource.Add(thursData);
            
            EduMgmtSchedulingReportData friData = new EduMgmtSchedulingReportData();
            friData.WeekDays = "FRIDAY";
            _viewModel._summaryDataSource.Add(friData);

            EduMgmtSchedulingReportData satData = new EduMgmtSchedulingReportData();
            satData.WeekDays = "SATURDAY";
            _viewModel._summaryDataSource.Add(satData);

        }


        /// <summary>
        /// Default column definition with a single WeekDays column. Callers use
        /// Elements().Elements() to get from the root through StandardColumns down to its Column
        /// elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string str = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='WeekDays' ColumnName='Week Days' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(str);
        }


        private void GetNoOfPeriodsIntheSchool()
        {
            if (noofPeriodsXeleList != null && noofPeriodsXeleList.Count > 0)
            {
                // The counter grows for break and teaching periods alike, so each column's number
                // is its position in the sorted list. For example, periods with Sequence 1, 2, 3
                // (a break) and 4 become Period1, Period2, Period3 and Period4, and Period3 is
                // also recorded in BreakPeriodsList.
                int i = 1;
                foreach (XElement periodXEle in noofPeriodsXeleList)
                {
                    // A break is marked by the BreakPeriod attribute being the string "1"; any
                    // other value makes a teaching period.
                    if (Convert.ToBoolean(periodXEle.Attribute("BreakPeriod").Value.Equals("1")))
                    {
                        DevExpGridTextColumn breakTextColumn = new DevExpGridTextColumn();
                        // The header has two lines: the period name on the first and
                        // "FromTime-ToTime" on the second.
                        breakTextColumn.Header = periodXEle.Attribute("PeriodName").Value + "\n" + periodXEle.Attribute("FromTime").Value + "-" + periodXEle.Attribute("ToTime").Value;
                        breakTextColumn.Width = 100;
                        breakTextColumn.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        // The binding path must match a PeriodN property on
                        // EduMgmtSchedulingReportData, because FillingBodyAtEditMode writes to the
                        // same name.
                        System.Windows.Data.Binding breakBinding = new System.Windows.Data.Binding("Period" + i.ToString());
                        breakBinding.Mode = System.Windows.Data.BindingMode.TwoWay;
                        breakBinding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                        breakTextColumn.Binding = breakBinding;
                        breakTextColumn.FieldName = "Period" + i.ToString();
                        BreakPeriodsList.Add("Period" + i.ToString()); 
                        dynamicReport.dgReport.Columns.Add(breakTextColumn);
                        
                        i++;
                    }
                    else
                    {

                        // Teaching columns are 150 wide, against 100 for breaks, and wrap their
                        // text because a cell can list several subjects and teachers.
                        DevExpGridTextColumn columnHeader = new DevExpGridTextColumn();
                        columnHeader.Header = periodXEle.Attribute("PeriodName").Value + "\n" + periodXEle.Attribute("FromTime").Value + "-" + periodXEle.Attribute("ToTime").Value;
                        columnHeader.Width = 150;
                        DevExpress.Xpf.Editors.Settings.TextEditSettings txtEditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings();
                        txtEditSettings.TextWrapping = TextWrapping.Wrap;
                        columnHeader.EditSettings = txtEditSettings;
                        columnHeader.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        System.Windows.Data.Binding textBinding = new System.Windows.Data.Binding("Period" + i.ToString());
                        textBinding.Mode = System.Windows.Data.BindingMode.TwoWay;
                        textBinding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
                        columnHeader.Binding = textBinding;
                        columnHeader.FieldName = "Period" + i.ToString();
                        dynamicReport.dgReport.Columns.Add(columnHeader);
                        i++;
                    }
                }
            }
        }
        #endregion

        #region Button

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // A class and a section must be selected first, since their Id values are read
            // directly from the summary data.
            XElement xele = new XElement("ReportData",
            new XElement("Options",
            new XAttribute("SectionId", _viewModel._summaryData.StudentSection.Id),
            new XAttribute("UserId", LoginUserSession._userId),
            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.TimeTableforATeacher)),
            new XAttribute("ClassId", _viewModel._summaryData.StudentClass.Id)
            ));

            // Any non-empty result is parsed as XML, and a result with no SectionwiseTimeTable
            // element passes null to FillingBodyAtEditMode.
            string result = dch.GetResultFromDataBase(SPName.dbo_spGetSectionwiseTimeTableUsingClassId.ToString(), xele, TransType.TransType687.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                // The rows are rebuilt from scratch so that values from a previous section do not
                // linger in period cells that the new result leaves unset.
                _viewModel._summaryDataSource.Clear();
                AddWeekDaysBody();
                XElement periodDetailsListXEle = XElement.Parse(result).Element("SectionwiseTimeTable");
              
                // Detaching the grid while the cells are filled, then reattaching it, makes the
                // grid read the rows again with their new values.
                dynamicReport.dgReport.ItemsSource = null;
                FillingBodyAtEditMode(periodDetailsListXEle);
                dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
                classList = _viewModel._summaryDataSource.ToList();
            }
            else
            {
                // An empty result resets the options and the grid to a blank week.
                ClearingReportValues();
            }

        }

		/// <summary>
		/// Each child of the timetable element is one period and holds day elements with WeekDay,
		/// RNo and PeriodId attributes. Each day element is matched to the weekday row with the
		/// same name, and its text goes into that row's "Period" + RNo property.
		/// </summary>
		private void FillingBodyAtEditMode(XElement bodyDataXEle)
		{
			if (bodyDataXEle.Attribute("AcademicYearId") != null)
			{
				_viewModel._summaryData.AcademicYear = lh.GetCommonMstData(bodyDataXEle.Attribute("AcademicYearId").Value).Name;
			}

			List<XElement> periodXEleList = bodyDataXEle.Elements().ToList();

			if (periodXEleList != null && periodXEleList.Count > 0)
			{

				foreach (XElement periodXEle in periodXEleList)
				{
					foreach (EduMgmtSchedulingReportData bodyData in _viewModel._summaryDataSource)
					{

						// Every day element needs a WeekDay attribute, or reading its Value
						// throws.
						List<XElement> dayXEleList = periodXEle.Elements().Where(x => x.Attribute("WeekDay").Value.Equals(bodyData.WeekDays)).ToList();

						if (dayXEleList != null && dayXEleList.Count > 0)
						{
                            foreach (XElement dayXEle in dayXEleList)
                            {
                                // A PeriodId of "0" marks a free period, and its cell is set to a
                                // single space.
                                if (Convert.ToBoolean(dayXEle.Attribute("PeriodId").Value.Equals("0")))
                                {
                                    // The RNo must name an existing PeriodN property; otherwise
                                    // GetProperty returns null and SetValue throws.
                                    bodyData.GetType().GetProperty("Period" + (dayXEle.Attribute("RNo").Value)).SetValue(bodyData, " ", null);

                                }
                                else
                                {
                                    if(dayXEle.Attribute("PeriodId") !=null)
                                    {
                                        string pid = dayXEle.Attribute("PeriodId").Value;
                                        // PeriodId can hold several comma-separated subject ids,
                                        // and each one is looked up separately and appended to the
                                        // same cell.
                                        string[] values = pid.Split(',');
                                        string finalValue = string.Empty; 
                                        foreach(string spid in values)
                                        {
                                            string rno =dayXEle.Attribute("RNo").Value;
                                            string wday =dayXEle.Attribute("WeekDay").Value;
                                            // The key combines the selected class id, the selected
                                            // section id and the subject id, separated by commas,
                                            // in that order.
                                            string key = _viewModel._summaryData.StudentClass.Id.ToString() + "," + _viewModel._summaryData.StudentSection.Id.ToString() + "," + spid;
                                            XElement tresultXEle = new XElement("ReportData", 
                                                new XAttribute("ClsSecSub", key), new XAttribute("RNo", rno), new XAttribute("WeekDay", wday)
                                               
                                                 );

                                            string tresult = dch.GetResultFromDataBase(SPName.dbo_spGetTeacherandPeriodNameUsingClsSecSub.ToString(), tresultXEle, TransType.TransType689.ToString());
                                            if (!string.IsNullOrEmpty(tresult))
                                            {
                                                XElement teacherlistxele =  XElement.Parse(tresult);

                                                if (teacherlistxele != null && teacherlistxele.HasElements)
                                                {
                                                    string teacher = string.Empty;
                                                    // i counts the teachers found so far; only the first
                                                    // is added without the " , " separator.
                                                    int i = 0; 
                                                       foreach(XElement teacherele in teacherlistxele.Elements())
                                                       {
                                                           // Teacher elements without a TeacherId are skipped
                                                           // and do not advance the counter.
                                                           if (teacherele.Attribute("TeacherId") != null)
                                                           {
                                                               string teacherid = teacherele.Attribute("TeacherId").Value;
                                                               if (i == 0)
                                                                   teacher = lh.GetCommonMstData(teacherid).Name;

                                                               else
                                                                   teacher = teacher + " , " + lh.GetCommonMstData(teacherid).Name;

                                                               i++;
                                                           }

                                                       }
                                                       // Subjects are separated by "/". For example, if
                                                       // PeriodId is "12,15", the query for 12 returns
                                                       // teachers T1 and T2, and the query for 15 returns
                                                       // nothing, the cell reads Name12(T1 , T2)/Name15.
                                                       if (string.IsNullOrEmpty(finalValue))
                                                       {
                                                           finalValue = lh.GetCommonMstData(spid).Name + "(" + teacher + ")";
                                                       }
                                                       else
                                                       {
                                                           finalValue = finalValue + "/" + lh.GetCommonMstData(spid).Name + "(" + teacher + ")";
                                                       }
                                                   
                                                }

                                            }
                                            else
                                            {
                                                // With no teacher result at all, only the subject
                                                // name is appended.
                                                if (string.IsNullOrEmpty(finalValue))
                                                {
                                                    finalValue = lh.GetCommonMstData(spid).Name;
                                                }
                                                else
                                                {
                                                    finalValue = finalValue + "/" + lh.GetCommonMstData(spid).Name;
                                                }

                                            }

                                        }
                                        // The cell is written once all subjects are joined; if two
                                        // day elements share a weekday and an RNo, the later one
                                        // overwrites the earlier.
                                        bodyData.GetType().GetProperty("Period" + (dayXEle.Attribute("RNo").Value)).SetValue(bodyData, finalValue, null);                   
                                    }
                                }
                                
                            }
                        
                        }

					}
				}
			}
		}

        private void btnFilterClear_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion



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
           NewPrintDesignHelper pv = new NewPrintDesignHelper(_menuItemId, PrintMode.New.ToString());
           // Blank data objects are passed in New mode, so the print layout is designed without
           // report values.
           pv.PrintDesignProcess(new EduMgmtSchedulingReportData(), new EduMgmtSchedulingReportData(), new EduMgmtSchedulingReportData(), PrintMode.New.ToString());            

        }

        public bool PrintReport()
        {

            // configColumnsListXEle is null when the configuration had no StandardColumns, and in
            // that case only the default column list describes the layout.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), null, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export uses the rows currently in the view model's collection together with the
            // options panel, which provides the header and summary values.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), null, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), null, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        
        public bool SaveConfigSettings()
        {
            // Stores the grid's current layout against the menu item and reports success without
            // checking the outcome.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The column set is the user's required columns plus the default weekday column, not
            // the saved configuration.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), null);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), null, new EduMgmtFeeManagementReportData());
           
        }

        public void RefreshReport()
        {
           
        }

        public void ClearReport()
        {
            
            ClearingReportValues();
        }

        private void ClearingReportValues()
        {
           // A fresh view model replaces the old one, so the combo lists, the selections and the
           // rows all start empty.
           _viewModel = new EduMgmtSchedulingViewModel(); 

            // Setting the DataContext to null first forces the options panel to rebind to the new
            // summary data.
            spOptions.DataContext = null; 
            spOptions.DataContext = _viewModel._summaryData;

            comboClass.ItemsSource = _viewModel.ClassList;
            comboSection.ItemsSource = _viewModel.SectionList; 

            // Clearing both selections also clears the class and section used by the next View.
            comboSection.SelectedIndex = -1;
            comboClass.SelectedIndex = -1; 

            // The new view model's last entry is dropped and the weekday rows are re-added, in the
            // same way as in the main constructor.
            _viewModel._summaryDataSource.RemoveAt(_viewModel._summaryDataSource.Count - 1);
            AddWeekDaysBody();
            // The grid is detached and then reattached to the new collection, because the old
            // collection belongs to the discarded view model.
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;

        }

        public bool AdvPrintReport()
        {
            // The same column definitions and options panel as ordinary print are used, but
            // without passing this control.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions); 
        }


    }
}
