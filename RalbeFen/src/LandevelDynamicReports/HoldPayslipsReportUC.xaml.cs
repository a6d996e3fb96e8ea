/*
 * Lists held payslips for one chosen pay year and one or more months, as a WPF user control that
 * plugs into the report host. The constructor fills the month and year pickers and reads the saved
 * report configuration. From it, the constructor builds grid columns, colour rules, a formula
 * element, grouping keys and values, and filter conditions. The View button turns the picker
 * selections into a ReportData XML request and fetches rows through DataConnHelper. It converts
 * month numbers to names, then applies conditions, grouping and formulas in that order before
 * binding the grid. Print, export, email, pivot, chart and layout-save actions hand the same
 * column layout and formula element to the shared helpers.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Helpers;
using GarlaRex;
using GarlaRex.ControlFactory;
using System.Xml.Linq;
using PrivoLia.PayRollModel;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using ValdaVio;
using RalbeFen.Helpers;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for HoldPayslipsReportUC.xaml
    /// </summary>
    public partial class HoldPayslipsReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened from; supplies the menu id and name, keys the saved
        /// configuration lookup and is stored on dynamicReport.Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        public int ReportID { get; set; }
        int _menuItemId;
        EmployeeInfoReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<EmployeeInfoListingData> classList;
        ConfigurationHelper ch;
        ListHelper lh;
        /// <summary>
        /// Stays null unless the saved configuration has a non-empty FormulaColumn element; when
        /// null, the View path skips formula evaluation, and print, export and pivot receive null.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys and values from the GroupByData section; grouping on View runs only when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter rules from the Conditions section; an empty list means View shows the fetched
        /// rows unfiltered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration before the constructor
        /// copies it to this.Tag, so the "ColumnsData" instance is never the one used; it ends up
        /// holding the configured columns that carry a ColumnColor or RowColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; print and
        /// advanced print receive it alongside the default layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        ReportHelper rh;

        /// <summary>
        /// Backs the month check-box combo: entry 0 is "All" with id 0 and the months follow, and
        /// each entry's Selected flag records the user's tick.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxMonthList;

        public HoldPayslipsReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            rh = new ReportHelper();
            _viewModel = new EmployeeInfoReportViewModel();
            classList = new List<EmployeeInfoListingData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ComboCheckBoxMonthList = new List<ReportSelectionCommonMstData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            lh = new ListHelper();
            // Must be loaded before ApplyingConfiguration, which merges these user-required
            // columns into every column set it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Also fills _viewModel.PayMonthsList, which the "All" branch of the View path reads
            // later.
            ComboCheckBoxMonthList = GetComboCheckBoxMonthList();
            comboMonth.ItemsSource = ComboCheckBoxMonthList;
            AssignComboBoxItemSource();
            ApplyingConfiguration();
            // Binding the options panel to _summaryData is what delivers the chosen year into
            // _summaryData.PayYear for the View check.
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += HoldPayslipsReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Runs after ApplyingConfiguration, so the tag holds the colour-rule element built
            // there.
            this.Tag = colorsColumnXEle;
        }

        private void HoldPayslipsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Creates no XAML content, helpers or lists; only the constructor taking a menu item sets
        /// the control up.
        /// </summary>
        public HoldPayslipsReportUC()
        {

        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a 1-based row number in the row header; the row at index 0 is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        ///  To Assign Combobox Data
        /// </summary>
        void AssignComboBoxItemSource()
        {
            _viewModel.PayYearsList = rh.GetYerasList();
            comboYear.ItemsSource = _viewModel.PayYearsList;
        }

        /// <summary>
        /// Builds the check-box list as "All" followed by one entry per month from ReportHelper; n
        /// months give n+1 entries, with "All" at index 0.
        /// </summary>
        List<ReportSelectionCommonMstData> GetComboCheckBoxMonthList()
        {
            List<ReportSelectionCommonMstData> FinalList = new List<ReportSelectionCommonMstData>();
            FinalList.Add(new ReportSelectionCommonMstData(0, "All"));
            _viewModel.PayMonthsList = rh.GetMonthsList();

            foreach (var item in _viewModel.PayMonthsList)
            {
                ReportSelectionCommonMstData ss = new ReportSelectionCommonMstData(item.Id, item.Name);
                FinalList.Add(ss);
            }
            return FinalList;
        }

        /// <summary>
        /// To Apply Configuration If there is config
        /// </summary>
        void ApplyingConfiguration()
        {
            // Walks the top-level sections of the saved configuration and routes each by name:
            // columns with their colour rules, the formula, group-by keys and values, and
            // conditions. Sections with other names are ignored.
            XElement ReportConfigValues = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            // With no configuration, or an empty one, the grid gets the built-in default columns
            // plus the user-required columns.
            if (ReportConfigValues != null && ReportConfigValues.HasElements)
            {
                foreach (var item in ReportConfigValues.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looked up by name, so if several StandardColumns sections exist, each
                        // pass reads the first one.
                        XElement xele = (ReportConfigValues.Element("StandardColumns"));
                        configColumnsListXEle = xele;
                        if (((xele) != null) && (xele.HasElements))
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (xele.Elements()).ToList()));
                            foreach (var item1 in (xele.Elements()))
                            {
                                // Only columns that have a colour child are copied into the colour
                                // rules used to style rows and cells on View.
                                if ((item1.Element("ColumnColor") != null || item1.Element("RowColor") != null) && item1.HasElements)
                                {
                                    colorsColumnXEle.Add(item1);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns section with no children also falls back to the
                            // defaults; Elements().Elements() steps from the root through
                            // StandardColumns to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements()).ToList()));
                        }

                    }
                    if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement xele = ReportConfigValues.Element("FormulaColumn");
                        if (((xele) != null) && (xele.HasElements))
                        {
                            FormulaEle = xele;
                        }
                    }
                    if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child of
                        // GroupByData is ignored.
                        foreach (var item1 in item.Elements())
                        {
                            if (item1.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item1);
                            }
                            else if (item1.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item1);
                            }
                        }
                    }
                    if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements()).ToList()));
            }
        }

        //this is for Configuration
        /// <summary>
        /// To Get the Column XElement List
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // The built-in column layout. Each Column gives its binding property, header, data
            // type, width, hidden flag and the total and group-sum flags the shared helpers read;
            // TypeId carries the integer value of the named MstTypeId member.
            var strxml = " <ReportConfigurationData>" +
                            " <StandardColumns>" +
                               "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                               "<Column RNo='3' Binding='VoucherSeriesNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
 
                                "<Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "'  PivotType='2'/>" +
                                "<Column RNo='5' Binding='PayLocation' ColumnName='Pay Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' PivotType='2' />" +
                                "<Column RNo='6' Binding='EYear' ColumnName='Year' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' PivotType='2'/>" +
                                "<Column RNo='7' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Month).ToString() + "' PivotType='2'/>" +
                                "<Column RNo='8' Binding='EmployeeCode' ColumnName='Employee Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' />" +
                                "<Column RNo='9' Binding='EmployeeName' ColumnName='Employee' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='10' Binding='PayStructure' ColumnName='Pay Structure' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.PayStructure).ToString() + "' PivotType='2'/>" +
                                "<Column RNo='11' Binding='LoanAccount' ColumnName='LoanAccount' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='12' Binding='AdvanceAccount' ColumnName='AdvanceAccount' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='13' Binding='WorkingDays' ColumnName='Working Days' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' PivotType='2'/>" +
                                "<Column RNo='14' Binding='Leaves' ColumnName='Leaves' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                "<Column RNo='15' Binding='AdjustedLeaves' ColumnName='Adjusted Leaves' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                "<Column RNo='16' Binding='LOPDays' ColumnName='LOP Days' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' PivotType='2'/>" +
                                "<Column RNo='17' Binding='PaidDays' ColumnName='Paid Days' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' PivotType='2'/>" +
                                "<Column RNo='18' Binding='OTHours' ColumnName='OT Hours' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                "<Column RNo='19' Binding='OTHoursPay' ColumnName='OT Hours Pay' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                "<Column RNo='20' Binding='Expense' ColumnName='Adv Expence A/C' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' PivotType='2'/>" +
                                "<Column RNo='21' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.LandevelUser).ToString() + "' PivotType='2'/>" +
                                "<Column RNo='22' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' PivotType='2'/>" +

                                "<Column RNo='23' Binding='ActualSalary' ColumnName='Actual Salary' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='24' Binding='GrossSalary' ColumnName='Gross Salary' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='25' Binding='Earnings' ColumnName='Earnings' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='26' Binding='Deductions' ColumnName='Deductions' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='27' Binding='EmplrEarnings' ColumnName='Emplr Earnings' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='28' Binding='EmpEarnings' ColumnName='Emp Earnings' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='29' Binding='LoanAmount' ColumnName='LoanAmount' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='30' Binding='AdvanceAmount' ColumnName='AdvanceAmount' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='31' Binding='NetSalary' ColumnName='Net Salary' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='32' Binding='RoundOff' ColumnName='RoundOff' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='33' Binding='FinalSalary' ColumnName='Final Salary' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='34' Binding='CTC' ColumnName='CTC' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                              "</StandardColumns>" +
                              " </ReportConfigurationData> ";
            // Parsed again on every call, so each caller gets its own element tree and changes
            // made by one caller do not reach the next.
            return XElement.Parse(strxml);
        }


        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are set from the colour rules before the new data is bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);

            GetReportValuesWhenViewClick();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart take the built-in default layout merged with user columns, not the
            // saved StandardColumns layout the grid may be showing.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements()).ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements().Elements()).ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EmployeeInfoListingData());
        }

        /// <summary>
        /// To get the values while View btn is clicked
        /// </summary>
        void GetReportValuesWhenViewClick()
        {

            var FinalCheckedList = ComboCheckBoxMonthList.Where(x => x.Selected == true).ToList();

            // Needs at least one ticked month and a year whose id is positive; otherwise no
            // request is sent and a prompt is shown instead.
            if (FinalCheckedList != null && FinalCheckedList.Count > 0 && _viewModel._summaryData.PayYear != null && _viewModel._summaryData.PayYear.Id > 0)
            {
                XElement root = new XElement("ReportData");
                // Request shape: ReportData holds an Options element with the year and pending
                // type, one OptionsData child per month, and two MenuItemIdData elements.
                XElement xmlOptions = new XElement("Options", new XAttribute("YearId", _viewModel._summaryData.PayYear.Id), new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.HoldPayslip)));
                // Both payslip menu ids are sent, so the request covers service and non-service
                // payslips together.
                XElement xmlPendingTypeId = new XElement("MenuItemIdData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ServicePayslips)));
                XElement xmlPendingTypeId2 = new XElement("MenuItemIdData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.NonServicePayslips)));

                // When "All" is ticked, every month from PayMonthsList is sent once and other
                // ticks are ignored. For example, "All" plus one month sends each month once, and
                // "All" itself (id 0) is never sent.
                if (ComboCheckBoxMonthList[0].Selected == true)
                {
                    foreach (var item in _viewModel.PayMonthsList)
                    {
                        XElement xmlMonthIdList = new XElement("OptionsData", new XAttribute("MonthId", item.Id));
                        xmlOptions.Add(xmlMonthIdList);
                    }
                    root.Add(xmlOptions, xmlPendingTypeId, xmlPendingTypeId2);
                }
                else
                {
                    // Without "All", only the ticked months go in; "All" is absent because its
                    // flag is false on this branch.
                    foreach (ReportSelectionCommonMstData item in FinalCheckedList)
                    {
                        XElement xmlMonthIdList = new XElement("OptionsData", new XAttribute("MonthId", item.Id));
                        xmlOptions.Add(xmlMonthIdList);

                    }
                    root.Add(xmlOptions, xmlPendingTypeId, xmlPendingTypeId2);
                }

                // The same ReportData tree is passed with the stored procedure name and trans
                // type; each returned item is cast back to EmployeeInfoListingData.
                List<EmployeeInfoListingData> FinalList = dch.GetReportDataList((SPName.NewPendingLeaveSummarySSactionProc).ToString(), root, (TransType.HoldPayslip).ToString(), new EmployeeInfoListingData()).Cast<EmployeeInfoListingData>().ToList();

                if (FinalList != null && FinalList.Count > 0)
                {
                    // ToList forces the lambda to run, which rewrites each row's month number as
                    // its name in place; the projected list itself is discarded.
                    FinalList.Select(x =>
                    {
                        x.Month = _viewModel.GetMonthName(Convert.ToInt32(x.Month)).ToString();
                        return x;
                    }).ToList();

                    // Must follow the name conversion, so SelectedMonth becomes the month name, a
                    // space and the year rather than the raw number.
                    FinalList.Select(x =>
                    {
                        x.SelectedMonth = x.Month + " " + x.EYear.ToString();
                        return x;
                    }).ToList();
                    // Conditions run before grouping, so groups are built only from rows that pass
                    // the filters.
                    if (conditionsList.Count > 0)
                    {
                        FinalList = gbh.GetConditionsDataList(FinalList, conditionsList).Cast<EmployeeInfoListingData>().ToList();
                    }
                    if ((keysList != null) && (valuesList != null) && (valuesList.Count > 0))
                    {
                        FinalList = gbh.GroupingTheGivenListByUsingKeysAndValues(FinalList, keysList, valuesList, new EmployeeInfoListingData()).Cast<EmployeeInfoListingData>().ToList();
                    }
                    // Formulas are evaluated per row after grouping, so grouped rows also get
                    // their computed values.
                    if (FormulaEle != null)
                    {
                        FinalList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = FinalList;
                    // Setting ItemsSource to null first forces the grid to rebind even when the
                    // new list is the same object.
                    dynamicReport.dgReport.ItemsSource = null; dynamicReport.dgReport.ItemsSource = classList;


                    // Conditions can filter out every fetched row, leaving an empty list; in that
                    // case the grid is emptied rather than left showing the list.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // When the fetch returns no rows, the whole screen is reset, including the
                    // year and month selections.
                    ClearReportData();
                }
            }
            else if (_viewModel._summaryData.PayYear == null || _viewModel._summaryData.PayYear.Id <= 0)
            {
                msh.MessageBox(MessageType.Information, "Please Select Year.");
                comboYear.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Month.");
                comboMonth.Focus();
            }
        }



        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        //this is for Print action

        /// <summary>
        /// To Get the ReportOptions values
        /// </summary>
        public int ReportOptions()
        {
            // Returns the fixed value 1 to the report host.
            return 1;
        }

        /// <summary>
        /// To view Report
        /// </summary>
        public bool ViewReport()
        {
            // Reports success to the host without doing any work.
            return true;
        }

        /// <summary>
        /// To get the print Design values
        /// </summary>
        public void PrintDesign()
        {
            // The print designer receives empty data objects in regular print mode, not the rows
            // shown in the grid.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId);
            npdh.PrintDesignProcess(new EmployeeInfoListingData(), new EmployeeInfoListingData(), new EmployeeInfoListingData(), (PrintMode.RegularPrint).ToString());
        }

        /// <summary>
        /// To Print the Report
        /// </summary>
        public bool PrintReport()
        {
            // Printing uses both the built-in layout and the saved StandardColumns element, which
            // is null when none was configured.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// To Get The Exported File
        /// </summary>
        public string ExportReport()
        {
            // Export reads _summaryDataSource from the view model, while the options panel
            // supplies the header values from _summaryData.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// To Send The Exported File to Email
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.
                ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport,
                        _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// To save the configured columns show
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // The current grid layout is saved against the built-in column definitions, and true
            // is returned once the helper call comes back.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// This function is for refreshing the Screen
        /// </summary>
        public void RefreshReport()
        {

        }

        /// <summary>
        /// To clear report
        /// </summary>
        public void ClearReport()
        {
            ClearReportData();
        }

        void ClearReportData()
        {
            // A fresh view model discards the previous year and month lists, so the panel is
            // rebound and the month list is rebuilt on the new model below.
            _viewModel = new EmployeeInfoReportViewModel();

            spOptions.DataContext = _viewModel._summaryData;
            _viewModel._summaryData.PayYear = null;
            comboMonth.Text = string.Empty;
            // Rebuilding the list clears every tick and also refills PayMonthsList on the new view
            // model for the next View.
            ComboCheckBoxMonthList = GetComboCheckBoxMonthList();
            comboMonth.ItemsSource = ComboCheckBoxMonthList;
            comboMonth.Focus();

            // The grid is detached before classList is cleared, so the grid does not hold onto the
            // list while it is being emptied.
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// To Advance print the report
        /// </summary>
        public bool AdvPrintReport()
        {
            // Advanced print takes the same layout inputs as PrintReport: the built-in columns,
            // the saved StandardColumns element and the options panel.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    } //end class
}//end namespace
