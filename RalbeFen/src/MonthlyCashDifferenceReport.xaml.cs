/*
 * Shows a monthly report of daily cash differences for chosen branches and cash accounts in a
 * configurable grid. The constructor loads the month, year, branch and cash account choices and
 * applies the saved column layout, formulas, conditions and grouping. The View button checks the
 * selections, sends every day of the month plus branch and account ids as XML to a stored
 * procedure, and splits each returned amount into an excess or a shortage. Those rows pass through
 * the formula, condition and grouping steps before being bound to the grid. Print, export, email,
 * pivot and chart work go to the configuration helper with the same column layout and summary
 * data.
 */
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
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for MonthlyCashDifferenceReport.xaml
    /// </summary>
    public partial class MonthlyCashDifferenceReport : UserControl, IReport
    {        
        /// <summary>
        /// Menu item data this report was opened with; it supplies the menu id, the report name
        /// used on export, and the saved configuration lookup, and it is also put on the grid's
        /// Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private Int32 _menuItemId;        
        private DayEndReportViewModel _viewModel;

        /// <summary>
        /// Set up empty in the constructor and not read by any code in this class.
        /// </summary>
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently shown in the grid; after a View it points at the same list object as
        /// filterList.
        /// </summary>
        private List<DayEndReportData> classList;
        private ConfigurationHelper ch;

        /// <summary>
        /// Formula columns from the saved configuration; stays null when none are configured, and
        /// then the formula step in View is skipped.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the saved configuration; grouping runs only when
        /// valuesList has at least one entry.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element of the saved configuration, handed to the print helpers; stays
        /// null when no saved configuration has that element.
        /// </summary>
        private XElement configColumnsListXEle;
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration, which then holds only the
        /// saved columns that carry a ColumnColor or RowColor child.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        private ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;

        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        private ReportHelper rh;
        private MSGHelper msh;

        /// <summary>
        /// Working list that GetDataFromDataBase appends to; View clears it before each database
        /// call so rows from earlier runs do not pile up.
        /// </summary>
        private List<DayEndReportData> filterList;

        /// <summary>
        /// Builds the helpers and view model before the combo boxes are filled, because the branch
        /// and account lists come from the view model. ApplyingConfiguration has to run before
        /// this.Tag is set, since it replaces colorsColumnXEle and the Tag must refer to the new
        /// element.
        /// </summary>
        public MonthlyCashDifferenceReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            rh = new ReportHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new DayEndReportViewModel();
            classList = new List<DayEndReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            // msh is assigned default(MSGHelper) here and is used for every validation message in
            // GetReportValuesWhenViewClick.
            msh = default(MSGHelper);
            // The user's required columns are read once here and merged into every column list
            // built later, for the grid, pivot and chart alike.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);            
            filterList = new List<DayEndReportData>();
            
            _viewModel.MonthsList = rh.GetMonthsList();
            _viewModel.YearsList = rh.GetYerasList();
            comboMonth.ItemsSource = _viewModel.MonthsList;
            comboYear.ItemsSource = _viewModel.YearsList;


            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            comboCashAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;
            // Handlers are attached after ItemsSource is set, and a change in either combo empties
            // the grid so results from an earlier selection are not left on screen.
            comboCashAccount.SelectionChanged += comboCashAccount_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += new RoutedEventHandler(MonthlyCashDifferenceReport_Loaded);
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Once the control is loaded, the configuration helper applies its focus handling to the
        /// options panel.
        /// </summary>
        void MonthlyCashDifferenceReport_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Empties the grid whenever the branch selection changes. classList gets one blank row
        /// while the grid's ItemsSource stays null, and the grid's total summary is recalculated
        /// for the empty grid.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<DayEndReportData>();
            if (classList.Count == 0)
            {
                classList.Add(new DayEndReportData());
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// Same reset as the branch handler, run when the cash account selection changes.
        /// </summary>
        private void comboCashAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<DayEndReportData>();
            if (classList.Count == 0)
            {
                classList.Add(new DayEndReportData());
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// Parameterless constructor that skips InitializeComponent and all setup, so none of the
        /// controls or helpers exist on an instance made this way.
        /// </summary>
        public MonthlyCashDifferenceReport()
        {
        }

        /// <summary>
        /// Default column layout: Date as text, plus Cash Excess and Cash Shortages as amounts with
        /// totals and group sums turned on. Callers use Elements().Elements() to step from the root
        /// through StandardColumns down to the Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string _str = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='CashExcess' ColumnName='Cash Excess' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='CashShortages' ColumnName='Cash Shortages' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(_str);
        }

        /// <summary>
        /// Reads the saved configuration for this menu item and dispatches on each top-level
        /// element name: StandardColumns builds grid columns and collects colour columns,
        /// FormulaColumn sets FormulaEle, GroupByData fills the key and value lists, and Conditions
        /// fills conditionsList. With no configuration, or one without children, the default layout
        /// from GetColumnXElementList is used.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                foreach (XElement xe in xele.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement sColListXEle = xele.Element("StandardColumns");
                        configColumnsListXEle = sColListXEle;
                        if (sColListXEle != null && sColListXEle.HasElements)
                        {
                            // Saved columns are merged with the user's required columns before
                            // being added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, sColListXEle.Elements().ToList()));
                            foreach (XElement _xele in sColListXEle.Elements())
                            {
                                // Only columns that have a ColumnColor or RowColor child element
                                // are kept for the row and cell styling applied on View.
                                if ((_xele.Element("ColumnColor") != null || _xele.Element("RowColor") != null) && _xele.HasElements)
                                {
                                    colorsColumnXEle.Add(_xele);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the default
                            // layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement fColListXEle = xele.Element("FormulaColumn");
                        if (fColListXEle != null && fColListXEle.HasElements)
                        {
                            FormulaEle = fColListXEle;
                        }
                    }
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement xEle in xe.Elements())
                        {
                            if (xEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xEle);
                            }
                            else if (xEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xEle);
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xe);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Styles are applied before the data loads, so the colour rules are in place when the rows
        /// are bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Validation runs in a fixed order: month, then year, then branch, then cash account, and
        /// the first missing one is reported. For example, with a month chosen but no year, only
        /// "Please Select Year." is shown. Exceptions raised anywhere in this flow are caught and
        /// dropped, so the grid keeps whatever it held at that moment.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            try
            {
                if (_viewModel._summaryData.Month != null && _viewModel._summaryData.Month.Id > 0 && _viewModel._summaryData.Year != null && _viewModel._summaryData.Year.Id > 0)
                {
                    var datesList = GetDatesList();
                    var selBranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
                    if (selBranchList != null && selBranchList.Count > 0)
                    {
                        var selCashAccList = _viewModel.ComboCheckBoxAccountList.Where(x => x.Selected == true).ToList();
                        if (selCashAccList != null && selCashAccList.Count > 0)
                        {
                            filterList.Clear();
                            GetDataFromDataBase(selBranchList, selCashAccList, datesList);
                            if (filterList != null && filterList.Count > 0)
                            {
                                if (FormulaEle != null)
                                {
                                    // Select is used only for its side effect of filling formula
                                    // values on each row; the ToList call forces that to run,
                                    // because Select alone is lazy.
                                    filterList.Select(x =>
                                    {
                                        ch.GetFormulaXeleData(x, FormulaEle);
                                        return x;
                                    }).ToList();
                                }
                                if (conditionsList.Count > 0)
                                {
                                    // Conditions are applied before grouping, so the grouped
                                    // totals count only the rows that pass the conditions.
                                    filterList = gbh.GetConditionsDataList(filterList, conditionsList).Cast<DayEndReportData>().ToList();
                                }
                                if (keysList != null && valuesList != null && valuesList.Count > 0)
                                {
                                    filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList, keysList, valuesList, new DayEndReportData()).Cast<DayEndReportData>().ToList();
                                }
                                // classList and filterList now point at the same list object, so
                                // later clearing one also empties the other.
                                classList = filterList;
                                dynamicReport.dgReport.ItemsSource = null;
                                dynamicReport.dgReport.ItemsSource = classList;
                                if (classList.Count == 0)
                                {
                                    ClearandAddNewRowForReportDataGrid();
                                }
                            }
                            else
                            {
                                // An empty result resets the whole screen, selections included,
                                // through ClearReportData.
                                ClearReportData();
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Please Select Cash Account.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Please Select Branch.");
                    }
                }
                else
                {
                    // A month id below zero also ends up in the year message, because only null or
                    // zero counts as a missing month here.
                    if (_viewModel._summaryData.Month == null || _viewModel._summaryData.Month.Id == 0)
                    {
                        msh.MessageBox(MessageType.Message, "Please Select Month.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Please Select Year.");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds one date for each day of the selected month, with Year.Id used directly as the
        /// calendar year. For example, February in a leap year gives 29 dates, numbered from day 1
        /// to day 29.
        /// </summary>
        private List<DateTime> GetDatesList()
        {
            var monthId = Convert.ToInt32(_viewModel._summaryData.Month.Id);
            var yearId = Convert.ToInt32(_viewModel._summaryData.Year.Id);
            return Enumerable.Range(1, DateTime.DaysInMonth(yearId, monthId)).Select(day => new DateTime(yearId, monthId, day)).ToList();
        }

        /// <summary>
        /// Calls the monthly cash difference stored procedure with the request XML. Each child
        /// element of the result becomes one row: its Date attribute is copied as a string, and its
        /// Amount is parsed with Convert.ToDecimal under the current culture. Results are appended
        /// to filterList, which the caller clears first.
        /// </summary>
        private void GetDataFromDataBase(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList, List<DateTime> datesList)
        {
            var inputXele = GetReportDataXElement(selBranchList,selCashAccList, datesList);
            var resultStr = dch.GetResultFromDataBase(SPName.USP_GETMONTHLYCASHDIFFERECEREPORT_R001.ToString(), inputXele, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(resultStr))
            {
                var resultXele = XElement.Parse(resultStr);
                if(resultXele.HasElements)
                {
                    foreach(var _ele in resultXele.Elements())
                    {
                        var _rec = new DayEndReportData();
                        if (_ele.Attribute("Date") != null) _rec.Date = _ele.Attribute("Date").Value;
                        var amount = Decimal.Zero;
                        if (_ele.Attribute("Amount") != null) amount = Convert.ToDecimal(_ele.Attribute("Amount").Value);
                        // A positive amount is an excess, and zero or a negative amount goes to
                        // shortages with its sign kept. For example, -250 gives CashShortages =
                        // -250, and 0 gives CashShortages = 0.
                        if (amount > Decimal.Zero) _rec.CashExcess = amount;
                        else _rec.CashShortages = amount;
                        filterList.Add(_rec);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the request XML: a ReportData root with a DatesData child for each day in
        /// "yyyy-MM-dd" form, followed by one Options element that holds the month, year, two menu
        /// item ids, and BranchesData and CashAccountsData children. Options is added only when at
        /// least one branch is selected.
        /// </summary>
        public XElement GetReportDataXElement(List<ReportSelectionCommonMstData> selBranchList, List<ReportSelectionCommonMstData> selCashAccList, List<DateTime> datesList)
        {
            XElement reportDataXele = new XElement("ReportData");
            foreach (var date in datesList)
            {
                reportDataXele.Add(new XElement("DatesData", new XAttribute("Date", date.ToString("yyyy-MM-dd"))));
            }
            if (selBranchList != null && selBranchList.Count > 0)
            {
                var optionXele = new XElement("Options", new XAttribute("MonthId", _viewModel._summaryData.Month.Id), new XAttribute("Year", _viewModel._summaryData.Year.Id),new XAttribute("POSMenuItemId",Convert.ToInt32(MenuItemId.MonthlyPOS_Register_R001)), new XAttribute("SOMenuItemId", Convert.ToInt32(MenuItemId.DailySales_Register_R001)));
                // Selecting the first entry of the branch combo list sends every branch in
                // BranchList instead of only the ticked ones. Index 0 exists here because
                // selBranchList comes from that same list and is not empty.
                if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (var branch in _viewModel.BranchList)
                    {
                        XElement branchDataXele = new XElement("BranchesData", new XAttribute("BranchId", branch.Id));
                        optionXele.Add(branchDataXele);
                    }
                }
                else
                {
                    foreach (var branch in selBranchList)
                    {
                        XElement branchDataXele = new XElement("BranchesData", new XAttribute("BranchId", branch.Id));
                        optionXele.Add(branchDataXele);
                    }
                }

                if (selCashAccList != null && selCashAccList.Count > 0)
                {
                    // Same rule for accounts: with the first account entry selected, every account
                    // in CashAccountList is sent.
                    if (_viewModel.ComboCheckBoxAccountList[0].Selected)
                    {
                        foreach (var branchAccount in _viewModel.CashAccountList)
                        {
                            XElement branchAccountDataXele = new XElement("CashAccountsData", new XAttribute("CashAccountId", branchAccount.Id));
                            optionXele.Add(branchAccountDataXele);
                        }
                    }
                    else
                    {
                        foreach (var branchAccount in selCashAccList)
                        {
                            XElement branchAccountDataXele = new XElement("CashAccountsData", new XAttribute("CashAccountId", branchAccount.Id));
                            optionXele.Add(branchAccountDataXele);
                        }
                    }
                }                
                reportDataXele.Add(optionXele);
            }
            return reportDataXele;
        }

        /// <summary>
        /// Pivot and chart always receive the default column layout merged with the user's required
        /// columns, not the saved StandardColumns layout.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayEndReportData());
        }

        #region IReport Members

        public Int32 ReportID { get; set; }

        /// <summary>
        /// Returns the fixed value 1.
        /// </summary>
        public Int32 ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design with blank DayEndReportData objects as the sample data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.PrintDesign.ToString());
            pdh.PrintDesignProcess(new DayEndReportData(), new DayEndReportData(), new DayEndReportData(), PrintMode.PrintDesign.ToString());
        }

        /// <summary>
        /// Hands the grid, the default and saved column layouts, the formulas and the options panel
        /// to the helper; its result is returned unchanged.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Export and email send both the summary data and its data source along with the grid, so
        /// the header and summary values from the options panel appear in the output.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout against the default column list and always returns true.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans ch1 = new ConfigHelperForTrans();
            ch1.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            ClearReportData();
        }

        #endregion

        /// <summary>
        /// Replaces the view model and rebinds the options panel to its new summary data, then
        /// reloads every combo list and blanks the combo texts. The existing SelectionChanged
        /// handlers stay attached because the combo controls themselves are kept. Clearing
        /// classList also empties filterList when the last View bound that same list.
        /// </summary>
        private void ClearReportData()
        {            
            _viewModel = new DayEndReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            comboCashAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;

            _viewModel.MonthsList = rh.GetMonthsList();
            _viewModel.YearsList = rh.GetYerasList();
            comboMonth.ItemsSource = _viewModel.MonthsList;
            comboYear.ItemsSource = _viewModel.YearsList;
            comboMonth.Text = string.Empty;
            comboYear.Text = string.Empty;
            comboBranch.Text = string.Empty;
            comboCashAccount.Text = string.Empty;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Only detaches the grid's data; classList and filterList keep their contents.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;            
        }
    }
}
