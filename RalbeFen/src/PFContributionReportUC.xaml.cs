/*
 * Builds a PF contribution listing report inside a WPF user control. On construction it reads the
 * saved report configuration to create the grid columns, capture formula, group-by and condition
 * settings, and fill the month, year and pay-location pickers. When View is pressed it validates
 * the selections and loads the pay component ids. It then sends month, year, those ids, the user
 * and the chosen pay-location ids as XML to a stored procedure, post-processes the returned rows
 * and binds them to the grid. The IReport members pass the grid, column XML and summary data to
 * ConfigurationHelper for printing, export, email, pivot, chart and layout saving.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.PayRollModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using ValdaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using TalleTor.FusilEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class PFContributionReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed by the host; its MenuItemId keys the configuration lookups and its
        /// MenuItemName titles exports and emails.
        /// </summary>
        private FusilMenuItemData _fmData;

        private int _menuItemId;

        /// <summary>
        /// Holds the selection state in _summaryData, which is bound to spOptions, plus the picker
        /// lists; ClearReportData swaps in a new instance, so every binding has to be re-pointed
        /// after that.
        /// </summary>
        private PaySlipReportsViewModel _viewModel;

        public int ReportID { get; set; }

        private Dictionary<string, string> filterDict;

        /// <summary>
        /// Rows currently bound to the grid after post-processing; emptied by ClearReportData.
        /// </summary>
        private List<EmployeeInfoListingData> classList;

        /// <summary>
        /// Snapshot of the grid's visible rows, taken when exporting.
        /// </summary>
        private List<EmployeeInfoListingData> finalList;

        private ConfigurationHelper ch;

        private DataConnHelper dch;

        /// <summary>
        /// Formula column definitions from configuration; stays null when none are configured, in
        /// which case formula evaluation is skipped and null goes to the print, pivot and chart
        /// helpers.
        /// </summary>
        private XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values from configuration; grouping runs only when the values list is
        /// non-empty.
        /// </summary>
        private List<string> keysList;

        private List<string> valuesList;

        /// <summary>
        /// Filter conditions from configuration; the condition step on fetched rows runs only when
        /// this has entries.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// StandardColumns element of the saved configuration; remains null when the configuration
        /// has none, and is handed to the print helpers as is.
        /// </summary>
        private XElement configColumnsListXEle;

        private ReportConfigGroupByHelper gbh;

        private MSGHelper msh;

        /// <summary>
        /// The initializer value is replaced inside ApplyingConfiguration by a "Columns" element
        /// holding the columns that carry a ColumnColor, which drives cell styling.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");

        /// <summary>
        /// Columns the user must always see; merged with saved or built-in columns whenever grid
        /// columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Numeric period last sent to the report query; set only after the View selections pass
        /// validation.
        /// </summary>
        private int monthId = 0;
        private int yearId = 0;

        /// <summary>
        /// Helpers and lists are created before ApplyingConfiguration because that method uses ch,
        /// gbh and userRequiredColumnsList and overwrites the group-by and condition lists.
        /// </summary>
        public PFContributionReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new PaySlipReportsViewModel();
            classList = new List<EmployeeInfoListingData>();
            finalList = new List<EmployeeInfoListingData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            // Must be loaded before ApplyingConfiguration, which merges it into every column set
            // it builds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;

            // The list is stored on the view model before binding because
            // GetReportValuesWhenViewClick reads the Selected flags from this same list instance.
            _viewModel.ComboCBPayLocationsList = _viewModel.GetComboCBPayLocationsList();
            comboPayLocation.ItemsSource = _viewModel.ComboCBPayLocationsList;
            comboMonth.ItemsSource = _viewModel.MonthsList;
            comboYear.ItemsSource = _viewModel.YearsList;

            dynamicReport.dgReport.Height = 500;
            // By this point ApplyingConfiguration has reassigned the field, so Tag receives the
            // colour-columns element and not the initializer value.
            this.Tag = colorsColumnXEle;

        }

        /// <summary>
        /// Performs no initialisation: InitializeComponent is not called and every field stays at
        /// its default.
        /// </summary>
        public PFContributionReportUC()
        {
        }

        /// <summary>
        /// Walks the top-level children of the saved configuration, and each child's name selects
        /// which setting it fills; children with other names are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement mstConfigEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            // With no configuration or an empty one, only the built-in columns are used,
            // FormulaEle stays null and the condition and group-by lists stay empty.
            if (mstConfigEle != null && mstConfigEle.HasElements)
            {
                foreach (XElement columnXEle in mstConfigEle.Elements())
                {
                    if (columnXEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so the first one wins
                        // if the configuration repeats it.
                        XElement stdColumnEle = mstConfigEle.Element("StandardColumns");
                        configColumnsListXEle = stdColumnEle;
                        if (stdColumnEle != null && stdColumnEle.HasElements)
                        {
                            // Grid columns come from the saved columns merged with the
                            // user-required ones.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColumnEle.Elements().ToList()));
                            foreach (XElement col3 in stdColumnEle.Elements())
                            {
                                // Only columns that carry a ColumnColor child are kept for the
                                // cell styling applied on View.
                                if (col3.Element("ColumnColor") != null && col3.HasElements)
                                {
                                    // Adding an element that already has a parent makes LINQ to
                                    // XML copy it, so the saved configuration tree is left
                                    // unchanged.
                                    colorsColumnXEle.Add(col3);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no columns falls back to the built-in
                            // layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (columnXEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement frmlaColumnEle = mstConfigEle.Element("FormulaColumn");
                        if (frmlaColumnEle != null && frmlaColumnEle.HasElements)
                        {
                            FormulaEle = frmlaColumnEle;
                        }
                    }
                    else if (columnXEle.Name.ToString().Equals("GroupByData"))
                    {
                        // A missing GroupByKeys or GroupByValues child leaves that list as it was,
                        // empty from the constructor.
                        foreach (XElement ele in columnXEle.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(ele);
                            }
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(ele);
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
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Built-in default layout, parsed again on every call so each caller gets its own tree;
        /// callers use Elements().Elements() to step from the root through StandardColumns to the
        /// Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlStr = " <ReportConfigurationData> " +
                              "<StandardColumns>" +
                              "<Column RNo='1' Binding='EmployeeName' ColumnName='Employee' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
							  "<Column RNo='2' Binding='EmployeeCode' ColumnName='Code' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
							  "<Column RNo='3' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
							  "<Column RNo='4' Binding='EmpEmail' ColumnName='Email' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
							  "<Column RNo='5' Binding='PayLocation' ColumnName='Pay Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' PivotType='2' />" +
							  "<Column RNo='6' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.MonthType) + "' PivotType='2'/>" +
							  "<Column RNo='7' Binding='EYear' ColumnName='Year' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' PivotType='2'/>" +
							  "<Column RNo='8' Binding='Salary' ColumnName='Actual Salary' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
							  "<Column RNo='8' Binding='NetSalary' ColumnName='Net Salary' Caption='' DataType='Amount' Width='100' IsHidden='1'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
							  "<Column RNo='9' Binding='BasicPay' ColumnName='Actual BasicPay' Caption='' DataType='Amount' Width='100' IsHidden='1'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
							  "<Column RNo='9' Binding='NetBasicPay' ColumnName='Net BasicPay' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
							  "<Column RNo='10' Binding='PFContribution' ColumnName='PF Contribution' Caption='' DataType='Amount' Width='100' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
							  "<Column RNo='11' Binding='EMPPFContribution' ColumnName='EMP PFContribution' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
							  "<Column RNo='12' Binding='EMPLRPFContribution' ColumnName='EMPLR PFContribution' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
							  "</StandardColumns>" +
                              " </ReportConfigurationData> ";
            // The Month column's TypeId is filled from MstTypeId.MonthType as an integer before
            // parsing.
            return XElement.Parse(xmlStr);
        }

        /// <summary>
        /// Maps an English month name to 1 through 12 with a case-sensitive match; e.g. "March"
        /// gives 3, while "march", an unknown name or null falls through to the default and gives
        /// 1.
        /// </summary>
        public int GetMonthId(string month)
        {
            string text = month;
            switch (text)
            {
                case "January":
                    return 1;
                case "February":
                    return 2;
                case "March":
                    return 3;
                case "April":
                    return 4;
                case "May":
                    return 5;
                case "June":
                    return 6;
                case "July":
                    return 7;
                case "August":
                    return 8;
                case "September":
                    return 9;
                case "October":
                    return 10;
                case "November":
                    return 11;
                case "December":
                    return 12;
                default:
                    return 1;
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied from the configured colour columns before the data is
            // loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Selection is taken from the Selected flags of the combo's own list, not from the
            // combo text.
            List<ReportSelectionCommonMstData> selectedLocationsList = _viewModel.ComboCBPayLocationsList.Where((ReportSelectionCommonMstData x) => x.Selected).ToList();
            // Requires a month name, a positive year and at least one ticked location; otherwise
            // the branches below report only the first missing item, checked in the order month,
            // year, location.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.Month) && _viewModel._summaryData.Year > 0 && selectedLocationsList != null && selectedLocationsList.Count > 0)
            {
                // Must run before the Options element is built, since it fills the component ids
                // that element reads.
                GetPaycomponentpfids();
                // E.g. "April" becomes 4 for the query.
                monthId = GetMonthId(_viewModel._summaryData.Month);
                yearId = _viewModel._summaryData.Year;
                XElement reportDataXEle = new XElement("ReportData");
                XElement optionsEle = new XElement("Options", new XAttribute("Month", monthId), new XAttribute("Year", yearId), new XAttribute("BasicPayId", _viewModel._summaryData.BasicPayId), new XAttribute("PfId", _viewModel._summaryData.PFId), new XAttribute("EmpPfId", _viewModel._summaryData.EMPPFId), new XAttribute("EmplrPfId", _viewModel._summaryData.EMPLRPFId), new XAttribute("UserId", LoginUserSession._userId));
                if (selectedLocationsList != null && selectedLocationsList.Count > 0)
                {
                    // The first combo entry acts as an all-locations choice: when it is ticked,
                    // every id in PayLocationsList is sent instead of only the ticked entries.
                    if (_viewModel.ComboCBPayLocationsList[0].Selected)
                    {
                        foreach (CommonMstData item in _viewModel.PayLocationsList)
                        {
                            XElement payLocationsEle = new XElement("OptionsData", new XAttribute("PayLocationId", item.Id));
                            optionsEle.Add(payLocationsEle);
                        }
                    }
                    else
                    {
                        foreach (ReportSelectionCommonMstData item2 in selectedLocationsList)
                        {
                            XElement payLocationsEle2 = new XElement("OptionsData", new XAttribute("PayLocationId", item2.Id));
                            optionsEle.Add(payLocationsEle2);
                        }
                    }
                }
                reportDataXEle.Add(optionsEle);
                // The stored procedure's rows come back as a List<object>; each one is cast to
                // EmployeeInfoListingData, so a row of another type throws.
                List<EmployeeInfoListingData> itemList = (from EmployeeInfoListingData x in (List<object>)dch.GetReportDataList(SPName.usp_PayrollReports.ToString(), reportDataXEle, TransType.PFContribution.ToString(), (object)new EmployeeInfoListingData())
                                                          select x).ToList();
                if (itemList != null && itemList.Count > 0)
                {
                    // ToList forces the side-effecting Select; Month is expected as numeric text
                    // and is replaced with the name from GetMonthName, e.g. "4" becomes that
                    // month's name.
                    itemList.Select(x =>
                    {
                        x.Month = _viewModel.GetMonthName(Convert.ToInt32(x.Month)).ToString();
                        return x;
                    }).ToList();
                    // Conditions filter the rows first, then grouping runs, then formulas, so
                    // formulas are evaluated on the grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        itemList = ((List<object>)gbh.GetConditionsDataList(itemList, conditionsList)).Cast<EmployeeInfoListingData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        itemList = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(itemList, keysList, valuesList, new EmployeeInfoListingData())).Cast<EmployeeInfoListingData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the Select so the formula is evaluated on every row.
                        itemList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = itemList;
                    if (classList != null && classList.Count > 0)
                    {
                        try
                        {
                            // Clearing ItemsSource before reassigning it makes the grid rebind
                            // even when the same list instance is set again.
                            dynamicReport.dgReport.ItemsSource = null;
                            dynamicReport.dgReport.ItemsSource = classList;
                            
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // Reached when the condition or grouping steps leave no rows; only the
                        // grid is cleared and the selections are kept.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // Reached when the database returns no rows; the whole form is reset,
                    // selections included.
                    ClearReportData();
                }
            }
            else if (string.IsNullOrEmpty(_viewModel._summaryData.Month))
            {
                msh.MessageBox(MessageType.Alert, "Please Select Month.");
            }
            else if (_viewModel._summaryData.Year == 0)
            {
                msh.MessageBox(MessageType.Alert, "Please Select Year.");
            }
            else if (selectedLocationsList == null || selectedLocationsList.Count == 0)
            {
                msh.MessageBox(MessageType.Alert, "Please Select Pay Location.");
            }
        }

        /// <summary>
        /// Queries the component ids with an empty ReportData element. Any child may carry any of
        /// the four attributes, and later children overwrite earlier values. An empty result or a
        /// missing attribute leaves the current id in _summaryData.
        /// </summary>
        private void GetPaycomponentpfids()
        {
            XElement selectionXEle2 = new XElement("ReportData");
            string result2 = dch.GetResultFromDataBase(SPName.usp_PayrollReports.ToString(), selectionXEle2, TransType.PFComponentId.ToString()).ToString();
            if (!string.IsNullOrEmpty(result2))
            {
                XElement tempDataEle2 = XElement.Parse(result2);
                foreach (XElement itemEle2 in tempDataEle2.Elements())
                {
                    if (itemEle2.Attribute("BasicPayId") != null)
                        _viewModel._summaryData.BasicPayId = Convert.ToInt64(itemEle2.Attribute("BasicPayId").Value);
                    if (itemEle2.Attribute("PFId") != null)
                        _viewModel._summaryData.PFId = Convert.ToInt64(itemEle2.Attribute("PFId").Value);
                    if (itemEle2.Attribute("EMPPFId") != null)
                        _viewModel._summaryData.EMPPFId = Convert.ToInt64(itemEle2.Attribute("EMPPFId").Value);
                    if (itemEle2.Attribute("EMPLRPFId") != null)
                        _viewModel._summaryData.EMPLRPFId = Convert.ToInt64(itemEle2.Attribute("EMPLRPFId").Value);
                }
            }
        }


        /// <summary>
        /// Always reports 1 to the host.
        /// </summary>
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
            // Uses the NoTax print mode and three blank EmployeeInfoListingData instances as the
            // sample data for the designer.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.NoTax.ToString());
            pdh.PrintDesignProcess(new EmployeeInfoListingData(), new EmployeeInfoListingData(), new EmployeeInfoListingData(), PrintMode.NoTax.ToString());

        }
        public bool PrintReport()
        {
            // Passes the built-in column layout alongside the saved StandardColumns and formula
            // settings.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Copies rows in visible order through GetRow, so an export follows the grid's current
        /// filtering and sorting; any row that is not EmployeeInfoListingData is added as null
        /// because of the as cast.
        /// </summary>
        private List<EmployeeInfoListingData> filterList()
        {
            List<EmployeeInfoListingData> filterClassList = new List<EmployeeInfoListingData>();
            for (int i = 0; i < dynamicReport.dgReport.VisibleRowCount; i++)
            {
                filterClassList.Add(dynamicReport.dgReport.GetRow(i) as EmployeeInfoListingData);
            }
            return filterClassList;
        }

        public string ExportReport()
        {
            try
            {
                // The snapshot is refreshed on each export so it matches the grid at that moment.
                finalList = filterList();
                return ch.ExportReportWithHeaderandSummaryForListingReportForDefaultorsReport(dynamicReport, (from item in finalList
                                                                                                              select item).ToList(), (from item in _viewModel._summaryDataSource
                                                                                                                                      select item).ToList(), _fmData.MenuItemName, _viewModel._summaryData, spOptions, _menuItemId);
            }
            catch
            {
                // Any exception during export is reported to the caller as an empty string.
                return string.Empty;
            }
        }


        public bool EmailReport(XElement xele)
        {
            // Sends the live grid rather than the filtered snapshot, along with the built-in
            // columns, formulas and summary data.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, (from item in _viewModel._summaryDataSource
                                                                                                                                                              select item).ToList(), GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }


        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout against the built-in column list; the return value
            // is always true.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            ClearReportData();
        }

        /// <summary>
        /// Creates a new view model and rebinds every picker to it; setting DataContext to null
        /// first forces spOptions to rebind. Component ids loaded earlier are dropped and are
        /// loaded again on the next View.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new PaySlipReportsViewModel();
            spOptions.DataContext = null;
            spOptions.DataContext = _viewModel._summaryData;
            comboMonth.ItemsSource = _viewModel.MonthsList;
            comboMonth.SelectedIndex = -1;
            comboYear.ItemsSource = _viewModel.YearsList;
            comboYear.SelectedIndex = -1;
            _viewModel.ComboCBPayLocationsList = _viewModel.GetComboCBPayLocationsList();
            comboPayLocation.ItemsSource = _viewModel.ComboCBPayLocationsList;
            comboPayLocation.Text = string.Empty;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        /// <summary>
        /// Clears only the grid and leaves the selections and classList as they are.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot is built from the built-in columns merged with the user-required ones, not
            // from the saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column source as the pivot, plus a blank EmployeeInfoListingData as the row
            // prototype for the chart.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EmployeeInfoListingData());
        }

        public bool AdvPrintReport()
        {
            // Uses the saved StandardColumns and the built-in layout but not the formula settings.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
