/*
 * Shows one month's attendance for the chosen pay locations as one grid row per employee, with up
 * to 31 day columns whose headers carry the attendance dates. The constructor fills the month,
 * year and location combos. It then reads the saved report configuration into the grid columns and
 * into the formula, grouping and condition fields, and this must happen before any View click. A
 * View click checks the choices, builds an XML filter, fetches the day rows from the report
 * procedure, runs conditions, grouping and formulas over them, pivots them per employee and binds
 * the result. The selected locations reach the filter builder through a shared field, and
 * _viewModel holds the choices that the options panel edits and that ClearReportData replaces. The
 * IReport members hand the grid, the built-in column layout, the saved columns and the summary
 * data to configuration helpers for printing, export, e-mail, layout saving and clearing.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.PayRollModel;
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
using System.Xml.XPath;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for EmployeePeriodicAttendanceReportUC.xaml
    /// </summary>
    public partial class EmployeePeriodicAttendanceReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened for. It supplies the id used to look up the saved
        /// configuration and the user columns, the name used by export and e-mail, and the object
        /// placed in dynamicReport.Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Copied from _fmData once in the constructor and used by print design, printing, advanced
        /// printing and e-mail. The filter builder does not read it and sends the report's fixed
        /// enum id instead.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Holds the month, year and pay location choices and the summary data that the options
        /// panel is bound to. ClearReportData replaces the whole instance, so code should read it
        /// through this field each time rather than keep its own reference.
        /// </summary>
        private EmployeeInfoReportViewModel _viewModel;
        /// <summary>
        /// Used only to run the attendance report procedure in GetReportValuesWhenViewClick.
        /// </summary>
        DataConnHelper dch;
        TrailVersionHelper tvh;
        /// <summary>
        /// The per-employee rows bound to the grid after a View click. ClearReportData empties this
        /// list in place, so the field keeps the same instance after a clear.
        /// </summary>
        List<EmployeeInfoListingData> classList;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Shared configuration helper. It reads the saved layout and user columns, merges them
        /// into grid columns, evaluates formulas and carries out print, export, e-mail, pivot and
        /// chart.
        /// </summary>
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn element with children. A
        /// null value skips the formula step of a View click and is passed unchanged to print,
        /// export, e-mail, pivot and chart.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by key names from the GroupByKeys element. It starts as an empty list, so the null
        /// test in the view pipeline fails only if the helper hands back null.
        /// </summary>
        List<string> keysList;
        /// <summary>
        /// Starts empty, which keeps grouping off when the configuration has no GroupByValues
        /// element.
        /// </summary>
        List<string> valuesList;
        /// <summary>
        /// Starts empty so that the Count test in the view pipeline holds when the configuration
        /// has no Conditions section. ApplyingConfiguration replaces it when that section exists.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element. It stays null when there is no saved configuration or no
        /// such section, and the print helpers then receive null for it.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Reads the grouping and condition sections of the configuration and later applies them to
        /// the fetched rows.
        /// </summary>
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Shows the information messages for a missing month, year or pay location.
        /// </summary>
        MSGHelper msh;
        /// <summary>
        /// Columns the user picked for this menu item, loaded once. ApplyingConfiguration, pivot
        /// and chart merge it with either the saved columns or the built-in columns.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Snapshot of the ticked location entries taken on the latest View click. It is null until
        /// the first click, and in that state the filter builder adds no OptionsData.
        /// </summary>
        List<ReportSelectionCommonMstData> selLoactionList;

        /// <summary>
        /// Setup runs in a fixed order: helpers and empty lists first, then user columns, combo
        /// sources, configuration and finally the panel's DataContext. Each later step reads what
        /// an earlier one created.
        /// </summary>
        public EmployeePeriodicAttendanceReportUC(LandevelMenuItemData fmData)
        {
            // Must come first, because the XAML defines comboMonth, comboYear, comboPayLocation,
            // spOptions and dynamicReport, which the following lines use.
            InitializeComponent();
            _fmData = fmData;
            // A null fmData throws here, before any helper is created.
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            // The view model is created before the combos, so their sources and the options panel
            // all point at this one instance.
            _viewModel = new EmployeeInfoReportViewModel();
            classList = new List<EmployeeInfoListingData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // This must run before ApplyingConfiguration, which merges these user columns into the
            // grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Month and year sources come from this view model instance. ClearReportData sets them
            // again after it replaces the view model.
            comboMonth.ItemsSource = _viewModel.GetMonthsList();
            comboYear.ItemsSource = _viewModel.YearsList;
            // The list is stored on the view model because the View click and the filter builder
            // read the ticks from it.
            _viewModel.ComboCBPayLocationsList = _viewModel.GetComboCheckBoxPayLocationsList();
            // The combo shows the very list object stored on the view model, which is the list the
            // View click filters by Selected.
            comboPayLocation.ItemsSource = _viewModel.ComboCBPayLocationsList;
            // Configuration is applied before the DataContext is set, so the columns exist before
            // any binding.
            ApplyingConfiguration();
            // The options panel binds to _summaryData. Any method that replaces _viewModel must
            // rebind it, as ClearReportData does.
            spOptions.DataContext = _viewModel._summaryData;
            // Focus handling waits for Loaded, when the controls in spOptions are part of the
            // visual tree. WPF can raise Loaded more than once if the control is attached again.
            Loaded += EmployeePeriodicAttendanceReportUC_Loaded;
            // Gives the dynamicReport control access to this report's menu item through its Tag.
            dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// Each Loaded event hands the options panel to the helper's focus routine.
        /// </summary>
        private void EmployeePeriodicAttendanceReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// This constructor skips InitializeComponent and leaves every field null.
        /// </summary>
        public EmployeePeriodicAttendanceReportUC()
        {
        }

        #region Functions
        /// <summary>
        /// Row headers are 1-based: the first row shows "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is the row's position among the grid's current items, so the numbers follow
            // the displayed order. For example, the third row gets header 3.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the saved configuration for this menu item. StandardColumns sets the grid columns,
        /// FormulaColumn sets FormulaEle, GroupByData fills keysList and valuesList, and Conditions
        /// fills conditionsList. Sections that are absent leave these empty or null.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Looks up the saved configuration by the menu item and its id. All three
            // column-adding calls below go through GetUserRequiredColumnsWithDefaultColumns, so
            // the user's columns are merged in whichever layout is used.
            XElement configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // HasElements means at least one child element. A configuration element that has only
            // attributes or text counts as empty and takes the built-in layout.
            if (configXele != null && configXele.HasElements)
            {
                // Top-level sections are matched by exact, case-sensitive name. Any other element
                // name is passed over, and the sections may appear in any order.
                foreach (XElement ele in configXele.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        // The element is also stored in the field because PrintReport and
                        // AdvPrintReport pass it on.
                        XElement configColumnsListXEle = configXele.Element("StandardColumns");
                        this.configColumnsListXEle = configColumnsListXEle;
                        if (configColumnsListXEle != null && configColumnsListXEle.HasElements)
                        {
                            // For example, a saved StandardColumns with five Column children hands
                            // those five, merged with the user-required columns, to the grid
                            // instead of the 95 built-in columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsListXEle.Elements().ToList()));
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in layout from GetColumnXElementList.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        // A FormulaColumn element without children leaves FormulaEle null. No
                        // formulas then run on View, and print and export receive null.
                        XElement configFormulaColumn = configXele.Element("FormulaColumn");
                        if (configFormulaColumn != null && configFormulaColumn.HasElements)
                        {
                            // The element itself is kept and is handed to GetFormulaXeleData for
                            // each row on View.
                            FormulaEle = configFormulaColumn;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement subele in ele.Elements())
                        {
                            // GroupByKeys and GroupByValues are matched by exact name inside
                            // GroupByData, and any other child is passed over.
                            if (subele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Keys and values are read independently. A config with keys but
                                // no values leaves grouping off in the view pipeline.
                                keysList = gbh.GetKeysList(subele);
                            }
                            else if (subele.Name.ToString().Equals("GroupByValues"))
                            {
                                // If GroupByData appears more than once, the loop visits each one
                                // and the later element's lists replace the earlier ones.
                                valuesList = gbh.GetValuesList(subele);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        // The whole Conditions element goes to the helper, which turns it into the
                        // condition list applied to the fetched rows.
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
                // A configuration that holds only FormulaColumn, GroupByData or Conditions added
                // no columns in the loop, so the built-in layout is added here. Without this step
                // the grid would stay without columns.
                if (configXele.Element("StandardColumns") == null)
                {
                    // Same merge as the empty StandardColumns case: the user-required columns plus
                    // the 95 built-in Column elements.
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                // With no saved configuration at all, only the built-in layout is used, and
                // grouping, conditions and formulas stay empty.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// The View button does nothing but run the full view pipeline.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs the whole view pipeline: validate, fetch, apply conditions, group, apply formulas,
        /// pivot per employee, bind.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {

            // The selected entries are kept in a field because
            // GetReportFilterXElementForAttendence reads them.
            selLoactionList = _viewModel.ComboCBPayLocationsList.Where(x => x.Selected).ToList();

            // Month, year and at least one pay location are required. An Id of 0 means nothing is
            // chosen.
            if (_viewModel._summaryData.HeaderMonth.Id > 0 && _viewModel._summaryData.HeaderYear.Id > 0 && (selLoactionList != null && selLoactionList.Count > 0))
            {
                // The filter carries the ids of the chosen month and year, the user id, and one
                // OptionsData per location. GetReportFilterXElementForAttendence shows the rule
                // for when the first location entry is ticked.
                XElement xEle = GetReportFilterXElementForAttendence();
                // This local shadows the field of the same name. The field is changed only by the
                // assignment further down.
                List<EmployeeInfoListingData> classList = dch.GetReportDataList(SPName.RptPrdAttendance.ToString(), xEle, TransType.Report.ToString(), new EmployeeInfoListingData()).Cast<EmployeeInfoListingData>().ToList();
                // Rows continue through the pipeline only when the cast result holds at least one
                // item. A null or empty result takes the reset branch.
                if (classList != null && classList.Count > 0)
                {
                    // Conditions run before grouping so that grouping sees only the rows that
                    // pass.
                    if (conditionsList.Count > 0)
                    {
                        // If no row meets the conditions, the list becomes empty, grouping and
                        // formulas then work on nothing, and the pivot returns an empty list.
                        classList = gbh.GetConditionsDataList(classList, conditionsList).Cast<EmployeeInfoListingData>().ToList();
                    }

                    // Grouping needs at least one value column. An empty keysList is still passed
                    // through.
                    if (keysList != null && (valuesList != null && valuesList.Count > 0))
                    {
                        // Grouped rows replace the day rows, so the pivot works on the grouped
                        // rows and on their EmployeeName and Attendance values.
                        classList = gbh.GroupingTheGivenListByUsingKeysAndValues(classList, keysList, valuesList, new EmployeeInfoListingData()).Cast<EmployeeInfoListingData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // ToList forces the projection to run, which calls GetFormulaXeleData once
                        // per row. The returned list is not kept, so any formula result has to be
                        // written onto the row objects themselves.
                        classList.Select(x =>
                        {
                            // FormulaEle is shared by every row, and only the row argument
                            // changes.
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    // The pivot runs last, after conditions, grouping and formulas have been
                    // applied to the raw day rows.
                    List<EmployeeInfoListingData> filterList = GetFilterList(classList);

                    // The bound list is replaced when the pivot yields rows. Otherwise
                    // this.classList is emptied.
                    if (filterList != null && filterList.Count > 0)
                    {
                        // The pivoted list becomes the field, which ClearReportData later empties.
                        this.classList = filterList;
                    }
                    else
                    {
                        // A fresh empty list replaces the field, so an earlier list that
                        // ClearReportData cleared is not reused.
                        this.classList = new List<EmployeeInfoListingData>();
                    }
                    // Setting null first makes the grid rebind even when the same list instance is
                    // assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    // The grid binds to the field, not to the local list of day rows.
                    dynamicReport.dgReport.ItemsSource = this.classList;

                    if (this.classList.Count == 0)
                    {
                        // An empty pivot leaves the grid with no ItemsSource at all, rather than
                        // bound to the empty list.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No data for the chosen filter resets the whole screen, including the month,
                    // year and location choices.
                    ClearReportData();
                }
            }
            else
            {
                // The messages follow the order of the checks above, so only the first missing
                // choice is reported.
                if (_viewModel._summaryData.HeaderMonth.Id == 0)
                {
                    // Example: with a year chosen but month Id 0, only this message shows and
                    // focus moves to the month combo, even if no pay location is ticked either.
                    msh.MessageBox(MessageType.Information, "Please select the month.");
                    comboMonth.Focus();
                }
                else if (_viewModel._summaryData.HeaderYear.Id == 0)
                {
                    // Reached when the month Id is not 0 and the year Id is 0.
                    msh.MessageBox(MessageType.Information, "Please select the year");
                    comboYear.Focus();
                }
                else
                {
                    // Reached when neither the month Id nor the year Id is 0 and the check above
                    // still failed, which on the usual path means no location entry is ticked.
                    msh.MessageBox(MessageType.Information, "Please select the paylocation.");
                    comboPayLocation.Focus();
                }
            }
        }

        /// <summary>
        /// Turns the per-day rows into one row per employee, with one DayN cell per record. The
        /// j-th record of an employee fills DayN where N = j, so an employee with records for the
        /// 1st, 2nd and 3rd gets Day1, Day2 and Day3 and leaves Day4 to Day31 unset. Records beyond
        /// the 31st match no branch and are dropped. The input order decides which day lands in
        /// which column.
        /// </summary>
        private List<EmployeeInfoListingData> GetFilterList(List<EmployeeInfoListingData> filterList)
        {
            // Holds one output row per distinct EmployeeName. An empty input gives an empty list.
            List<EmployeeInfoListingData> rtnList = new List<EmployeeInfoListingData>();
            // Rows are keyed by EmployeeName alone, so records that share a name end up in one
            // output row. Distinct keeps first-appearance order, so the output rows follow the
            // order in which each name first occurs.
            List<string> empNamesList = filterList.Select(x => x.EmployeeName).Distinct().ToList();

            // Distinct and ToList do not return null, so only the Count test decides whether any
            // rows are built.
            if (empNamesList != null && empNamesList.Count > 0)
            {
                foreach (string emp in empNamesList)
                {
                    // Where keeps the source order, so the day slots follow the order in which the
                    // records arrive.
                    List<EmployeeInfoListingData> emplistList = filterList.Where(x => x.EmployeeName.Equals(emp)).ToList();
                    // i counts records only to pick the first one; j chooses the DayN slot. Both
                    // restart at zero for each employee.
                    int i = 0;
                    int j = 0;
                    // A new row object per employee. DayN properties that no record reaches keep
                    // whatever default EmployeeInfoListingData gives them.
                    EmployeeInfoListingData eReportData = new EmployeeInfoListingData();
                    foreach (EmployeeInfoListingData e in emplistList)
                    {
                        // Incremented before the tests, so the first record fills slot 1.
                        j += 1;

                        // Worked example: employee A has records dated the 1st, 2nd and 3rd, and
                        // employee B, who comes later, has records dated the 1st and 2nd. A gets
                        // Day1 to Day3 and B gets Day1 and Day2. The Day1 and Day2 headers end
                        // with B's dates, and Day3 keeps A's date.
                        if (j == 1)
                        {
                            // The grid columns are shared by all rows, so a header is overwritten
                            // by every employee that reaches this slot. The last employee with a
                            // j-th record sets the date shown above DayN.
                            eReportData.Day1 = e.Attendance;
                            // The column is found by FieldName. A configuration that leaves out
                            // DayN makes this null, and the value is still stored on the row
                            // although no column shows it.
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day1")).FirstOrDefault();
                            // Without this null test, a missing DayN column would throw when its
                            // header is set.
                            if (column != null)
                            {
                                // The header takes the AttendanceDate of this one record, so a
                                // header reflects one employee's record, not a fixed day of the
                                // month.
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 2)
                        {
                            // Each remaining branch repeats the slot 1 steps for its own DayN
                            // property and FieldName. A change to how slots are filled has to be
                            // made in all 31 branches.
                            eReportData.Day2 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day2")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 3)
                        {
                            eReportData.Day3 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day3")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 4)
                        {
                            eReportData.Day4 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day4")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 5)
                        {
                            eReportData.Day5 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day5")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 6)
                        {
                            eReportData.Day6 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day6")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 7)
                        {
                            eReportData.Day7 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day7")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 8)
                        {
                            eReportData.Day8 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day8")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 9)
                        {
                            eReportData.Day9 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day9")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 10)
                        {
                            eReportData.Day10 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day10")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 11)
                        {
                            eReportData.Day11 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day11")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 12)
                        {
                            eReportData.Day12 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day12")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 13)
                        {
                            eReportData.Day13 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day13")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 14)
                        {
                            eReportData.Day14 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day14")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 15)
                        {
                            eReportData.Day15 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day15")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 16)
                        {
                            eReportData.Day16 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day16")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 17)
                        {
                            eReportData.Day17 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day17")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 18)
                        {
                            eReportData.Day18 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day18")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 19)
                        {
                            eReportData.Day19 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day19")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 20)
                        {
                            eReportData.Day20 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day20")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 21)
                        {
                            eReportData.Day21 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day21")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 22)
                        {
                            eReportData.Day22 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day22")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 23)
                        {
                            eReportData.Day23 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day23")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 24)
                        {
                            eReportData.Day24 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day24")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 25)
                        {
                            eReportData.Day25 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day25")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 26)
                        {
                            eReportData.Day26 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day26")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 27)
                        {
                            eReportData.Day27 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day27")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 28)
                        {
                            eReportData.Day28 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day28")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 29)
                        {
                            eReportData.Day29 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day29")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 30)
                        {
                            eReportData.Day30 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day30")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }
                        else if (j == 31)
                        {
                            // Day31 is the last slot and matches the Day31 column at RNo 93 in the
                            // built-in layout.
                            eReportData.Day31 = e.Attendance;
                            GridColumn column = dynamicReport.dgReport.Columns.Where(x => x.FieldName.Equals("Day31")).FirstOrDefault();
                            if (column != null)
                            {
                                column.Header = e.AttendanceDate;
                            }
                        }

                        // Only the first record of an employee supplies the non-day fields. Later
                        // records add only their Attendance value to the next DayN slot.
                        i += 1;
                        // Because i and j advance together, this is the same record that filled
                        // Day1.
                        if (i == 1)
                        {
                            // These fields come from the first record in source order for this
                            // name. Values that differ on later records of the same name are not
                            // shown.
                            eReportData.Date = e.Date;
                            eReportData.VoucherSeriesNo = e.VoucherSeriesNo;
                            eReportData.MenuItemId = e.MenuItemId;
                            eReportData.Branch = e.Branch;
                            eReportData.VoucherType = e.VoucherType;
                            eReportData.Executive = e.Executive;
                            eReportData.Department = e.Department;
                            eReportData.Designation = e.Designation;
                            eReportData.PayLocation = e.PayLocation;
                            eReportData.Remarks = e.Remarks;
                            eReportData.Month = e.Month;
                            eReportData.EmpId = e.EmpId;
                            // EmployeeName is copied from the first record, so it equals the key
                            // that collected these records.
                            eReportData.EmployeeName = e.EmployeeName;
                            eReportData.FirstName = e.FirstName;
                            eReportData.LastName = e.LastName;
                            eReportData.DOB = e.DOB;
                            eReportData.Gender = e.Gender;
                            eReportData.FatherName = e.FatherName;
                            eReportData.BloodGroup = e.BloodGroup;
                            eReportData.MartialStatus = e.MartialStatus;
                            eReportData.Spouse = e.Spouse;
                            eReportData.Nationality = e.Nationality;
                            eReportData.ResidentialStatus = e.ResidentialStatus;
                            eReportData.PlaceOfBirth = e.PlaceOfBirth;
                            eReportData.MobileNo = e.MobileNo;
                            eReportData.EmpEmail = e.EmpEmail;
                            eReportData.EmpType = e.EmpType;
                            eReportData.Address1 = e.Address1;
                            eReportData.Address2 = e.Address2;
                            eReportData.City = e.City;
                            eReportData.State = e.State;
                            eReportData.Country = e.Country;
                            eReportData.PinCode = e.PinCode;
                            eReportData.Phone = e.Phone;
                            eReportData.Department = e.Department;
                            eReportData.Status = e.Status;
                            eReportData.JoiningDate = e.JoiningDate;
                            eReportData.ConfirmationDate = e.ConfirmationDate;
                            eReportData.Designation = e.Designation;
                            eReportData.NoticePeriod = e.NoticePeriod;
                            eReportData.BankName = e.BankName;
                            eReportData.BankBranch = e.BankBranch;
                            eReportData.AccountNo = e.AccountNo;
                            eReportData.AccountName = e.AccountName;
                            eReportData.IFSCCode = e.IFSCCode;
                            eReportData.MICRCode = e.MICRCode;
                            eReportData.BranchDetails = e.BranchDetails;
                            eReportData.PANNo = e.PANNo;
                            eReportData.UAN = e.UAN;
                            eReportData.NoNeedPF = e.NoNeedPF;
                            eReportData.PFNumber = e.PFNumber;
                            eReportData.PFJoinDate = e.PFJoinDate;
                            eReportData.FamilyPFNo = e.FamilyPFNo;
                            eReportData.ProbationPeriod = e.ProbationPeriod;
                            eReportData.NoNeedESI = e.NoNeedESI;
                            eReportData.ESINo = e.ESINo;
                            eReportData.ESIDetails = e.ESIDetails;
                            eReportData.ESIJoiningDate = e.ESIJoiningDate;
                            eReportData.Category = e.Category;
                            eReportData.Periodicity = e.Periodicity;
                            eReportData.LWFJoinDate = e.LWFJoinDate;
                            eReportData.Payment = e.Payment;
                            eReportData.OtherDetails = e.OtherDetails;
                        }
                    }
                    // One row is added per distinct name, even when none of its records filled a
                    // day slot.
                    rtnList.Add(eReportData);
                }
            }
            // Returns new row objects. The input list and its records are not changed, apart from
            // the grid column headers rewritten on the way.
            return rtnList;
        }

        private void ColumnNamesModification()
        {
            foreach (GridColumn column in dynamicReport.dgReport.Columns)
            {

            }
        }

        /// <summary>
        /// Builds the filter sent to the attendance procedure: one Options element carrying month,
        /// year and user, plus one OptionsData child per pay location id. This depends on
        /// selLoactionList, which only GetReportValuesWhenViewClick sets.
        /// </summary>
        public XElement GetReportFilterXElementForAttendence()
        {
            // The result has the shape ReportData, then one Options element with MenuItemId,
            // Month, Year and UserId attributes, then zero or more OptionsData children, each with
            // a PayLocationId attribute.
            XElement filterXEle = new XElement("ReportData");
            // Month and Year send the Id of the selected combo item, not its text. MenuItemId is
            // always this report's fixed id, whatever _fmData holds.
            XElement optionsXEle = new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.EmployeePeriodicAttendanceReport)), new XAttribute("Month", _viewModel._summaryData.HeaderMonth.Id), new XAttribute("Year", _viewModel._summaryData.HeaderYear.Id), new XAttribute("UserId", LoginUserSession._userId));

            // When selLoactionList is null or empty, no OptionsData is added and the procedure
            // receives only month, year and user. On the View path, selLoactionList was just taken
            // from ComboCBPayLocationsList, so a non-empty selection means that list has an entry
            // at index 0.
            if (selLoactionList != null && selLoactionList.Count > 0)
            {
                // When the first combo entry is ticked, every id in PayLocationsList is sent and
                // the individual ticks are ignored. Otherwise only the ticked entries are sent.
                if (_viewModel.ComboCBPayLocationsList[0].Selected)
                {
                    // PayLocationsList is reloaded in ClearReportData, so this branch sees the
                    // current master list after a clear.
                    foreach (CommonMstData comboCBDataModel in _viewModel.PayLocationsList)
                    {
                        // Example: if PayLocationsList holds ids 4, 7 and 9 and the first combo
                        // entry is ticked, three OptionsData elements with 4, 7 and 9 are added,
                        // whatever else is ticked.
                        XElement optionsDataXEle = new XElement("OptionsData", new XAttribute("PayLocationId", comboCBDataModel.Id));
                        optionsXEle.Add(optionsDataXEle);
                    }                    
                }
                else
                {
                    foreach (ReportSelectionCommonMstData comboCBDataModel in selLoactionList)
                    {
                        {
                            // Example: with the first entry unticked and two entries with ids 7
                            // and 9 ticked, exactly two OptionsData elements are added, in the
                            // combo's order.
                            XElement optionsDataXEle = new XElement("OptionsData", new XAttribute("PayLocationId", comboCBDataModel.Id));
                            optionsXEle.Add(optionsDataXEle);
                        }
                    }                    
                }
            }

            filterXEle.Add(optionsXEle);
            return filterXEle;
        }

        /// <summary>
        /// The built-in column layout. The Day1 to Day31 bindings, RNo 63 to 93, must match the
        /// DayN property names that GetFilterList fills and whose headers it rewrites. Renaming
        /// them would break both the binding and the header lookup.
        /// GetColumnXElementList().Elements().Elements() yields these Column elements, one level
        /// under StandardColumns.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // The TypeId attributes of the Branch, Month, Designation, Voucher Type and Executive
            // columns are filled from MstTypeId values while the string is built. Calling
            // Elements().Elements() on the parsed result yields 95 Column elements, RNo 0 to 94.
            string xml = " <ReportConfigurationData> <StandardColumns>" +
                                    "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='3' Binding='VoucherSeriesNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.BranchMst).ToString() + "' />" +
                                    "<Column RNo='5' Binding='PayLocation' ColumnName='Pay Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' />" +
                                    "<Column RNo='6' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Month).ToString() + "'/>" +
                                    "<Column RNo='7' Binding='Department' ColumnName='Department' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'/>" +
                                    "<Column RNo='8' Binding='Designation' ColumnName='Designation' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Designation).ToString() + "'/>" +
                                    "<Column RNo='9' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.EmpVoucherMst).ToString() + "'/>" +
                                    "<Column RNo='10' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Executives).ToString() + "'/>" +
                                    "<Column RNo='11' Binding='EmpId' ColumnName='Emp No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' />" +
                                    "<Column RNo='12' Binding='EmployeeName' ColumnName='Emp Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='13' Binding='FirstName' ColumnName='Emp FirstName' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='14' Binding='LastName' ColumnName='Emp LastName' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='15' Binding='DOB' ColumnName='Emp DOB' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='16' Binding='Gender' ColumnName='Emp Gender' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='17' Binding='FatherName' ColumnName='Emp FatherName' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='18' Binding='BloodGroup' ColumnName='Emp BloodGroup' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='19' Binding='MartialStatus' ColumnName='Emp MartialStatus' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='20' Binding='Spouse' ColumnName='Emp Spouse' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='21' Binding='Nationality' ColumnName='Emp Nationality' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='22' Binding='ResidentialStatus' ColumnName='Emp ResidentialStatus' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='23' Binding='PlaceOfBirth' ColumnName='Emp ResidentialStatus' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='24' Binding='MobileNo' ColumnName='Emp MobileNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='25' Binding='EmpEmail' ColumnName='Emp EmpEmail' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='26' Binding='EmpType' ColumnName='Emp Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='27' Binding='Address1' ColumnName='Emp Address1' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='28' Binding='Address2' ColumnName='Emp Address2' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='29' Binding='City' ColumnName='Emp City' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='30' Binding='State' ColumnName='Emp State' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='31' Binding='Country' ColumnName='Emp Country' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='32' Binding='PinCode' ColumnName='Emp PinCode' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='33' Binding='Phone' ColumnName='Emp Phone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='34' Binding='Department' ColumnName='Department' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' PivotType='2'/>" +
                                    "<Column RNo='35' Binding='Status' ColumnName='Emp Status' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='36' Binding='JoiningDate' ColumnName='Joining Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='37' Binding='ConfirmationDate' ColumnName='Emp ConfirmationDate' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='38' Binding='Designation' ColumnName='Designation' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Designation).ToString() + "' PivotType='2'/>" +                                    
                                    "<Column RNo='39' Binding='NoticePeriod' ColumnName='Emp NoticePeriod' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='40' Binding='BankName' ColumnName='Bank Name' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' PivotType='2'/>" +
                                    "<Column RNo='41' Binding='BankBranch' ColumnName='Emp BankBranch' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='42' Binding='AccountNo' ColumnName='Account No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0'  PivotType='2'/>" +
                                    "<Column RNo='43' Binding='AccountName' ColumnName='Emp AccountName' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='44' Binding='IFSCCode' ColumnName='Emp IFSCCode' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='45' Binding='MICRCode' ColumnName='Emp MICRCode' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='46' Binding='BranchDetails' ColumnName='Emp BranchDetails' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='47' Binding='PANNo' ColumnName='PAN No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                    "<Column RNo='48' Binding='UAN' ColumnName='UAN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                    "<Column RNo='49' Binding='NoNeedPF' ColumnName='Emp NoneedPF' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                    "<Column RNo='50' Binding='PFNumber' ColumnName='PF No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                    "<Column RNo='51' Binding='PFJoinDate' ColumnName='Emp PFJoinDate' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='52' Binding='FamilyPFNo' ColumnName='Emp FamilyPFNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='53' Binding='ProbationPeriod' ColumnName='Emp ProbationPeriod' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='54' Binding='NoNeedESI' ColumnName='Emp NoNeedESI' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                    "<Column RNo='55' Binding='ESINo' ColumnName='ESI No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                    "<Column RNo='56' Binding='ESIDetails' ColumnName='Emp ESIDetails' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                    "<Column RNo='57' Binding='ESIJoiningDate' ColumnName='Emp ESIJoiningDate' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                    "<Column RNo='58' Binding='Category' ColumnName='Emp Category' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                    "<Column RNo='59' Binding='Periodicity' ColumnName='Emp Periodicity' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                    "<Column RNo='60' Binding='LWFJoinDate' ColumnName='Emp LWFJoinDate' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                    "<Column RNo='61' Binding='Payment' ColumnName='Emp Payment' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                    "<Column RNo='62' Binding='OtherDetails' ColumnName='Emp OtherDetails' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +

                                    "<Column RNo='63' Binding='Day1' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='64' Binding='Day2' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='65' Binding='Day3' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='66' Binding='Day4' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='67' Binding='Day5' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='68' Binding='Day6' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='69' Binding='Day7' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='70' Binding='Day8' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='71' Binding='Day9' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='72' Binding='Day10' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='73' Binding='Day11' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='74' Binding='Day12' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='75' Binding='Day13' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='76' Binding='Day14' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='77' Binding='Day15' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='78' Binding='Day16' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='79' Binding='Day17' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='80' Binding='Day18' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='81' Binding='Day19' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='82' Binding='Day20' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='83' Binding='Day21' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='84' Binding='Day22' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='85' Binding='Day23' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='86' Binding='Day24' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='87' Binding='Day25' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='88' Binding='Day26' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='89' Binding='Day27' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='90' Binding='Day28' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='91' Binding='Day29' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='92' Binding='Day30' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='93' Binding='Day31' ColumnName='Attendance Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                                    "<Column RNo='94' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0'/>" +
                                 "</StandardColumns> </ReportConfigurationData> ";

            // The XML is parsed again on every call, so each caller gets its own tree.
            return XElement.Parse(xml);
        }

        private void HideColumns()
        {
        }
        #endregion

        #region IReport Members

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Fixed values for the IReport contract. They do not depend on the report state.
            return 1;
        }

        public bool ViewReport()
        {
            // Returns true without fetching anything. The grid is filled only through the View
            // button.
            return true;
        }

        public void PrintDesign()
        {
            // Print design runs in Preview mode for this menu item and receives three new, empty
            // EmployeeInfoListingData objects.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Preview.ToString());
            pdh.PrintDesignProcess(new EmployeeInfoListingData(), new EmployeeInfoListingData(), new EmployeeInfoListingData(), PrintMode.Preview.ToString());
        }

        /// <summary>
        /// Returns whatever the helper reports. The helper receives this control, the grid control,
        /// the formula element, the summary data and the options panel.
        /// </summary>
        public bool PrintReport()
        {
            // Print, export and e-mail always receive the built-in layout, with the saved
            // StandardColumns passed separately where the helper takes it.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export works from the grid itself, the summary data source and the menu item name,
            // together with the built-in layout and the formula element.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // E-mail goes through the helper with the same inputs as export plus the menu item id,
            // and returns the helper's result.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cft = new ConfigHelperForTrans();
            // The layout is saved against the built-in column list, so saved columns keep the
            // built-in bindings.
            cft.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            // Reports success once the helper call returns.
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Clearing from the host runs the same full reset as a View that finds no data.
            ClearReportData();
        }
        #endregion

        /// <summary>
        /// Resets the screen to its starting state: a new view model, an empty grid, fresh combo
        /// sources, cleared location text and a reloaded pay location master list. The
        /// configuration fields and the grid columns are left as they are.
        /// </summary>
        private void ClearReportData()
        {
            // A new view model means a new _summaryData, so the panel is rebound on the next line.
            // Without that, the combos would keep writing into the discarded instance.
            _viewModel = new EmployeeInfoReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            // The grid is unbound before the list is cleared. A plain List raises no change
            // notices, so clearing it alone would not empty what the grid shows.
            dynamicReport.dgReport.ItemsSource = null;
            // Clear works on the list instance in the field, which after a View is the pivoted
            // list the grid was showing.
            classList.Clear();
            // Setting the sources to null before reassigning forces the combos to drop their old
            // items and selections.
            comboPayLocation.ItemsSource = null;
            // A new check-box list is built and stored before the combo is bound to it, so the
            // combo and the View click share one list.
            _viewModel.ComboCBPayLocationsList = _viewModel.GetComboCheckBoxPayLocationsList();
            comboPayLocation.ItemsSource = _viewModel.ComboCBPayLocationsList;
            // Clears whatever text the location combo still displays.
            comboPayLocation.Text = string.Empty;
            comboMonth.ItemsSource = null;
            // Months and years come from the new view model, so earlier choices are gone from both
            // combos.
            comboMonth.ItemsSource = _viewModel.GetMonthsList();
            comboYear.ItemsSource = null;
            comboYear.ItemsSource = _viewModel.YearsList;
            // Reloaded here because the "all locations" branch of the filter builder iterates this
            // list.
            _viewModel.PayLocationsList = new ListHelper().GetCommonMstDataList(MstTypeId.PayLocation);
            // Focus goes to the month combo, the first choice the View click checks.
            comboMonth.Focus();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid. The field list and the columns are untouched.
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Pivot receives the merged column list, the grid, the summary data, the built-in layout
        /// and the formula element. Each GetColumnXElementList call here parses a separate tree.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart use the user columns merged with the built-in layout, not the saved
            // StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart takes the same inputs as pivot plus a new, empty EmployeeInfoListingData
            // object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EmployeeInfoListingData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print gets the built-in layout and the saved StandardColumns, which is null
            // when the configuration has no such section.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
