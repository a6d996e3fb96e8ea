/*
 * A WPF user control for a payroll report that lists pending loans within a chosen date range. The
 * constructor loads the user's column choices and the saved report configuration, then builds grid
 * columns, a formula element, group-by keys and values, and filter conditions. Those settings are
 * stored in fields that the View, Pivot, Chart, print, export and email paths all read. Pressing
 * View fetches rows through a stored procedure, then filters, groups and applies formulas in that
 * order before binding the rows to the grid. Clearing replaces the view model and rebinds the
 * options panel so it shows fresh summary data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using PrivoLia.PayRollModel;
using GarlaRex.Helpers;

using System.Xml.Linq;

using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Data.Common;

using GarlaRex;
using TalleTor.Helpers;
using TalleTor.Rules;
using TalleTor.DataModel;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PayRollPendigLoansReportUC.xaml
    /// </summary>
    public partial class PayRollPendigLoansReportUC : UserControl, IReport
    {
        #region Decalaration

        /// <summary>
        /// Menu item passed to the constructor; it identifies the report for configuration lookups,
        /// printing and the grid's Tag.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData = null;
        int _menuItemId = 0;
        /// <summary>
        /// Holds the summary data that the options panel binds to; ClearReportData swaps in a new
        /// instance, so code should read it through this field each time.
        /// </summary>
        PrivoLia.PayRollModel.PayRollLoansReportViewModel _viewModel = null;

        private Dictionary<string, string> filterDict = null;

        /// <summary>
        /// The rows last bound to the grid; the View path replaces it and ClearReportData empties
        /// it.
        /// </summary>
        List<PayRollLoansListingReportData> classList = null;

        private ConfigurationHelper ch = null;
        private ListHelper lh = null;

        /// <summary>
        /// Formula column definition from the saved configuration; it stays null unless that
        /// section has child elements.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Group-by keys and values; View groups rows only when valuesList is non-null and
        /// non-empty, so an empty keysList alone does not stop grouping.
        /// </summary>
        private List<string> keysList = null;
        private List<string> valuesList = null;
        /// <summary>
        /// Filter conditions from the saved configuration; a non-empty list makes View filter rows
        /// before grouping.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;

        /// <summary>
        /// The saved StandardColumns element, kept for the print paths; it stays null when the
        /// configuration has no such section.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = null;

        private TrailVersionHelper tvh;

        /// <summary>
        /// Columns the user picked for this menu item, merged with the column definitions wherever
        /// columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;

        private DataConnHelper dch = null;

        MSGHelper msh;



        #endregion

        #region Constructor

        public PayRollPendigLoansReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            // InitializeComponent must run first because the steps below touch spOptions and
            // dynamicReport, which it creates.
            InitializeComponent();

            #region Initialization

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();

            _viewModel = new PayRollLoansReportViewModel();

            classList = new List<PayRollLoansListingReportData>();

            filterDict = new Dictionary<string, string>();

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();



            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();

            msh = new MSGHelper();

            lh = new ListHelper();


            #endregion

            // This must be loaded before ApplyingConfiguration, which passes it to every
            // column-building call.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();

            // The options panel binds to the summary data, and the View path reads its date
            // strings from there.
            spOptions.DataContext = _viewModel._summaryData;

            Loaded += PayRollPendigLoansReportUC_Loaded;

            dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// This constructor does not call InitializeComponent or create the helpers and lists, so
        /// the report members depend on the other constructor having run.
        /// </summary>
        public PayRollPendigLoansReportUC()
        {
        }

        #endregion




        void PayRollPendigLoansReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Done on Loaded, not in the constructor, so the panel's controls are in the visual
            // tree when focus handling is applied.
            ch.ControlFocusApplying(spOptions);
        }

        #region Applying Configuration
        /// <summary>
        /// Reads the saved configuration and dispatches on each child element's name. With no
        /// configuration, or one without child elements, the grid gets the built-in default columns
        /// merged with the user's choices.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configData != null && configData.HasElements)
            {
                foreach (XElement configXEle in configData.Elements())
                {
                    if (configXEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement xEle = configData.Element("StandardColumns");
                        configColumnsListXEle = xEle;
                        if (xEle != null && xEle.HasElements)
                        {
                            // Saved column definitions take priority; if the StandardColumns
                            // section exists but is empty, the built-in defaults are used instead.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, xEle.Elements().ToList()));
                        }
                        else
                        {
                            // The call goes Elements().Elements() because GetColumnXElementList
                            // returns the ReportConfigurationData root. The first step reaches
                            // StandardColumns and the second reaches its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (configXEle.Name.ToString().Equals("FormulaColumn"))//Adding Formula Column Here.
                    {
                        XElement xEle = configData.Element("FormulaColumn");
                        if (xEle != null && xEle.HasElements)
                        {
                            FormulaEle = xEle;
                        }
                    }
                    else if (configXEle.Name.ToString().Equals("GroupByData"))
                    {
                        // When keys or values appear more than once, the last section read
                        // replaces the earlier lists.
                        foreach (XElement grpByEle in configXEle.Elements())
                        {
                            if (grpByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(grpByEle);
                            }
                            else if (grpByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(grpByEle);
                            }
                        }
                    }
                    else if (configXEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(configXEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default column layout as XML and parses it on every call, so each caller gets
        /// a new tree. The Branch and Designation columns get a TypeId spliced in from the
        /// MstTypeId enum values.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string ss = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='VoucherSeriesNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "'  PivotType='2'/><Column RNo='5' Binding='PayLocation' ColumnName='Pay Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' PivotType='2' /><Column RNo='6' Binding='EmployeeCode' ColumnName='Employee Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' /><Column RNo='7' Binding='EmployeeName' ColumnName='Employee' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='LoanAccount' ColumnName='LoanAccount' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='9' Binding='JoiningDate' ColumnName='Joining Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='10' Binding='BankName' ColumnName='Bank Name' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' PivotType='2'/><Column RNo='11' Binding='AccountNo' ColumnName='Account No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0'  PivotType='2'/><Column RNo='12' Binding='Designation' ColumnName='Designation' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Designation) + "' PivotType='2'/><Column RNo='13' Binding='Department' ColumnName='Department' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' PivotType='2'/><Column RNo='14' Binding='EffectiveDate' ColumnName='Effective Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='TotalAmount' ColumnName='Loan Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='Tenure' ColumnName='Tenure' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' PivotType='2'/><Column RNo='18' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='Year' ColumnName='Year' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='20' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='21' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(ss);
        }

        #endregion

        #region View Button

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        //If Date Range is Selected by the user
        //Get Data and itemsSource
        private void GetReportValuesWhenViewClick()
        {
            // Both date strings must be non-empty before any data is fetched; otherwise the code
            // only shows a message.
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is built for the Loan pending type over the chosen range and passed
                // to the SP_G_PayRollLoan_List procedure.
                XElement xFilters = _viewModel.GetReportFilterXElementForPending(Convert.ToInt32(TalleTor.LandevelEnums.PendingType.Loan), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                List<PayRollLoansListingReportData> li = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.SP_G_PayRollLoan_List.ToString(),
                xFilters, TalleTor.LandevelEnums.TransType.PayRollLoan.ToString(), new PayRollLoansListingReportData()).Cast<PayRollLoansListingReportData>().ToList();

                if (li != null && li.Count > 0)
                {
                    // Select with a side-effecting lambda followed by ToList forces the lambda to
                    // run on each row. Month arrives as numeric text, for example "3", which
                    // Convert.ToInt32 turns into 3 for GetMonthName; non-numeric text would throw
                    // a FormatException.
                    li.Select(x => { x.Month = _viewModel.GetMonthName(Convert.ToInt32(x.Month)).ToString(); return x; }).ToList();
                    // This has to run after the month conversion. If Month became "March" and Year
                    // is 2020, SelectedMonth becomes "March 2020".
                    li.Select(x => { x.SelectedMonth = x.Month + " " + x.Year.ToString(); return x; }).ToList();

                    // The order is conditions, then grouping, then formulas, so grouping sees only
                    // rows that passed the conditions and formulas are computed on the grouped
                    // rows.
                    if (conditionsList.Count > 0)
                    {
                        li = gbh.GetConditionsDataList(li, conditionsList).Cast<PayRollLoansListingReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        li = gbh.GroupingTheGivenListByUsingKeysAndValues(li, keysList, valuesList, new PayRollLoansListingReportData()).Cast<PayRollLoansListingReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        li.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    classList = li;
                    // Setting ItemsSource to null first makes the grid reset even when it is given
                    // the same list instance it already shows.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Filtering by conditions can leave no rows even though the fetch returned
                    // some, so the grid is cleared in that case.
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
            else
            {
                // The message is chosen from the pickers. Neither set asks for both dates; only
                // From set asks for To Date; any other case asks for From Date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select From Date.");
                }
            }
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        #region Pivot Button

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and Chart always use the built-in default columns merged with the user's
            // choices, never the saved StandardColumns section, and pass whatever rows the grid
            // currently holds.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        #endregion

        #region Chart Button

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PayRollLoansListingReportData());
        }

        #endregion

        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// ReportOptions and ViewReport return constants.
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
            // The print designer is given one named body object, "Loans Body", plus listing-report
            // data instances and Listing print mode.
            NewPrintDesignHelper designHelper = new NewPrintDesignHelper(_menuItemId);
            List<PrivoLia.PrintingDataObjects> lstPDO = new List<PrivoLia.PrintingDataObjects>();
            lstPDO.Add(new PrivoLia.PrintingDataObjects { Name = "Loans Body", Obj = new PayRollLoansBodyData() });

            designHelper.PrintDesignProcess(new PayRollLoansListingReportData(), lstPDO, new PayRollLoansListingReportData() { }, ValdaVio.PrintMode.Listing.ToString());
        }

        public bool PrintReport()
        {
            // Unlike export and email, the print paths also receive the saved StandardColumns
            // element, which is null when the configuration had none.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against the default column definitions and returns true
        /// whatever that call does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            RalbeFen.Helpers.ConfigHelperForTrans objAutoSaveHelper = new RalbeFen.Helpers.ConfigHelperForTrans();
            objAutoSaveHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date, not cleared, so the date-required checks
            // in View pass right after a clear.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // Replacing the view model discards the summary data, so the options panel must be
            // rebound on the next line or it would keep showing the old instance.
            _viewModel = new PayRollLoansReportViewModel();

            spOptions.DataContext = _viewModel._summaryData;

            // The grid is detached before classList is emptied, because classList may be the very
            // list the grid is still bound to.
            dynamicReport.dgReport.ItemsSource = null;

            classList.Clear();
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #endregion
    }
}
