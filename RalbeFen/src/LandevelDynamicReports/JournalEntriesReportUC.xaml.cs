/*
 * Builds a parameter-driven journal entries report as a WPF user control that loads rows for a
 * date range and shows them in a grid. At construction it reads the saved report configuration for
 * the menu item, then sets up the grid columns, cell colouring rules, formula columns, grouping
 * keys and values, and filter conditions; a built-in column set is used when no standard columns
 * are saved. The View button fetches rows through the data connection helper and then, in order,
 * fills Debit or Credit from Amount, optionally derives the currency-converted amounts, applies
 * the conditions, groups the rows, evaluates formulas and binds the result. Pivot, chart, print,
 * export, email and layout-saving commands pass the grid, the summary data and the column
 * definitions to the configuration helpers.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for JournalEntriesReportUC.xaml
    /// </summary>
    public partial class JournalEntriesReportUC : UserControl, IReport
    {
        #region Variable Declation

        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Replaced by a fresh "Columns" element in ApplyingConfiguration, which fills it with only
        /// the saved columns that carry a ColumnColor or RowColor child; the control's Tag and the
        /// row and cell styling both use that element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        DynamicFinanceReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Holds the rows last bound to the grid; ClearReportData empties it when the report is
        /// reset.
        /// </summary>
        List<DynamicFinanceReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn element with children;
        /// while null, the formula step in GetReportValuesWhenViewClick is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys and values read from GroupByData; grouping runs only when the values list
        /// has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions read from the saved configuration; an empty list leaves the fetched
        /// rows unfiltered.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when none is saved; the print helpers receive
        /// it next to the built-in defaults.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must always see; they are merged with both the saved and the default
        /// column lists before the grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;



        #endregion

        #region  Constructors

        public JournalEntriesReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;

            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();

            _menuItemId = _fmData.MenuItemId;
            _viewModel = new DynamicFinanceReportViewModel();
            classList = new List<DynamicFinanceReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            // Must be read before ApplyingConfiguration, which merges this list into every column
            // list it gives to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Builds the grid columns and fills colorsColumnXEle, FormulaEle, keysList, valuesList
            // and conditionsList, which the View and print paths read later.
            ApplyingConfiguration();
            // The options panel binds to the summary data, which holds the from and to dates that
            // GetReportValuesWhenViewClick checks.
            spOptions.DataContext = _viewModel._summaryData;

            this.Loaded += JournalEntriesReportUC_Loaded;
            dynamicReport.Tag = _fmData;

            // Assigned after ApplyingConfiguration so the Tag holds the rebuilt colour element
            // rather than the empty one from the field initializer.
            this.Tag = colorsColumnXEle;
        }

        private void JournalEntriesReportUC_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Calls neither InitializeComponent nor any helper constructor, so every field stays at
        /// its default value.
        /// </summary>
        public JournalEntriesReportUC()
        {

        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Numbers rows from one in the row header: the row at index 0 is shown as "1", index 4 as
        /// "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion

        #region Applying Congifuration

        /// <summary>
        /// Reads the saved configuration for this menu item and handles each top-level child by
        /// name; a null or childless configuration falls through to the built-in default columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var configList = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configList != null && configList.HasElements)
            {
                foreach (var configEle in configList.Elements())
                {

                    if (configEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element takes the first StandardColumns child of the configuration;
                        // whatever it returns, including null, is stored as the configured column
                        // list.
                        var stdColumnsXEle = configList.Element("StandardColumns");
                        configColumnsListXEle = stdColumnsXEle;
                        if (stdColumnsXEle != null && stdColumnsXEle.HasElements)
                        {
                            // Grid columns come from the saved standard columns merged with the
                            // user's required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,stdColumnsXEle.Elements().ToList()));

                            foreach (var item in stdColumnsXEle.Elements())
                            {
                                // Only columns that define a column or row colour go into the
                                // colour element that later drives row and cell styles.
                                if ((item.Element("ColumnColor") != null || item.Element("RowColor") != null) && item.HasElements)
                                {
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in columns: root, then StandardColumns, then its Column
                            // elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (configEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaColumnEle = configList.Element("FormulaColumn");
                        if (formulaColumnEle != null && formulaColumnEle.HasElements)
                        {
                            FormulaEle = formulaColumnEle;
                        }
                    }
                    else if (configEle.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByData may contain GroupByKeys and GroupByValues children; a child
                        // with another name is ignored, and a missing one leaves its list as it
                        // was.
                        foreach (XElement item in configEle.Elements())
                        {
                            if (item.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item);
                            }
                            else if (item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item);
                            }
                        }
                    }
                    else if (configEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(configEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }


        /// <summary>
        /// Returns the built-in column set as a parsed ReportConfigurationData root holding one
        /// StandardColumns element with 30 Column entries, RNo 0 through 29. Callers reach the
        /// Column elements with two Elements() steps. The TypeId attributes are built from the
        /// integer values of the master type enum at run time, so each call parses a new tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string configData =
                    " <ReportConfigurationData> " +
                        " <StandardColumns>" +

                        "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' " +
                        "Width='100' IsHidden='0'  Total='0' GroupSum='0' " +
                        "GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +

                        "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' " +
                        "Width='100' IsHidden='1'  Total='0' GroupSum='0' " +
                        "GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

                        "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' " +
                        "Width='100' IsHidden='1'  Total='0' GroupSum='0' " +
                        "GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

                        "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' " +
                        "Width='100' IsHidden='0'  Total='0' GroupSum='0' " +
                        "GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

                        "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' " +
                        "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0' PivotType='2'/>" +

                        "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' " +
                        "Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0' PivotType='2'/>" +

                        "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Branch) + "'/>" +


                        "<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.BranchZone) + "'/>" +

                        "<Column RNo='8' Binding='Account' ColumnName='Account' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='1' />" +

                        "<Column RNo='9' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Executive) + "'/>" +

                        "<Column RNo='10' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.CostCentre) + "' />" +

                        "<Column RNo='11' Binding='Division' ColumnName='Division' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Division) + "' />" +

                        "<Column RNo='12' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.VoucherType) + "'/>" +

                        "<Column RNo='13' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' />" +

                        "<Column RNo='14' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' />" +

                        "<Column RNo='15' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' />" +

                        "<Column RNo='16' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' />" +

                        "<Column RNo='17' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' />" +

                        "<Column RNo='18' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' />" +

                        "<Column RNo='19' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Currency) + "'/>" +

                        "<Column RNo='20' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.ExchangeRateType) + "'/>" +

                        "<Column RNo='21' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' " +
                        "Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' />" +

                        "<Column RNo='22' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' />" +

                        "<Column RNo='23' Binding='ContraAccount' ColumnName='Contra Account' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='1' />" +

                        "<Column RNo='24' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' " +
                        "Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +

                        "<Column RNo='25' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' " +
                        "Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +

                        "<Column RNo='26' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' " +
                        "Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                        "<Column RNo='27' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' " +
                        "Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                        "<Column RNo='28' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' " +
                        "Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2' />" +

                        "<Column RNo='29' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' " +
                        "Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' " +
                        "TotalCount='0'  PivotType='2'/>" +

                        " </StandardColumns>" +

                        " </ReportConfigurationData> ";

            // XElement.Parse throws if the string is not well-formed XML, so every quote and
            // closing tag above must stay balanced.
            var xele = XElement.Parse(configData);
            return xele;
        }



        #endregion


        #region Get Values Methods

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are applied to the grid from the colour element before the data
            // is loaded.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivoting gets the built-in columns merged with the required columns, plus the
            // default configuration root and any formula element, rather than the saved column
            // list.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicFinanceReportData());
        }



        /// <summary>
        /// Loads and shapes the report rows only when both summary dates are filled; otherwise it
        /// tells the user which date picker is empty. Each step after the fetch works on the list
        /// left by the one before it, so the order of conversion, filtering, grouping and formulas
        /// sets the final rows.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {

            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is built with the journal entries register menu id and the two
                // yyyyMMdd date strings, independent of _menuItemId.
                var repFilterData = _viewModel.GetReportFilterXElement(Convert.ToInt32(LandevelEnums.MenuItemId.JournalEntriesRegister), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The DynamicReport procedure returns items shaped by the empty
                // DynamicFinanceReportData prototype; each one is cast back to that type.
                var listData = dch.GetReportDataList(LandevelEnums.SPName.DynamicReport.ToString(), repFilterData, LandevelEnums.TransType.DynamicList.ToString(), new DynamicFinanceReportData()).Cast<DynamicFinanceReportData>().ToList();

                if (listData != null && listData.Count > 0)
                {

                    // ToList forces the lazy Select so its assignment runs on every matching row.
                    // A row whose FinanceTypeId is the Debit value with Amount 500 gets Debit 500,
                    // and Credit is not touched by this step.
                    listData.Where(x => x.FinanceTypeId.Equals((int)LandevelEnums.VoucherFinanceType.Debit)).Select(y => { y.Debit = y.Amount; return y; }).ToList();
                    listData.Where(x => x.FinanceTypeId.Equals((int)LandevelEnums.VoucherFinanceType.Credit)).Select(y => { y.Credit = y.Amount; return y; }).ToList();

                    if(LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Runs only when the login options ask for currency calculations. A row
                        // with Debit 500, Credit 0 and ExchangeRate 2 gets DebitInCC 1000 and
                        // CreditInCC 0.
                        listData.Select(x => { x.DebitInCC = x.Debit * x.ExchangeRate; x.CreditInCC = x.Credit * x.ExchangeRate; return x; }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Conditions are applied before grouping, so grouped totals are built only
                        // from rows that pass the conditions.
                        listData = gbh.GetConditionsDataList(listData, conditionsList).Cast<DynamicFinanceReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping replaces the list with the grouped rows built from the keys and
                        // values lists.
                        listData = gbh.GroupingTheGivenListByUsingKeysAndValues(listData, keysList, valuesList, new DynamicFinanceReportData()).Cast<DynamicFinanceReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Formulas are evaluated on every row after grouping, so they see grouped
                        // values; ToList again forces the lazy Select to run.
                        listData.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = listData;
                    // The grid source is cleared before the new list is bound in its place.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The list can be empty here when the conditions or the grouping removed every
                    // fetched row; the grid source is then cleared again.
                    if (classList.Count == 0) ClearandAddNewRowForReportDataGrid();
                }
                else
                {
                    // When the procedure returns no rows, the view model and summary data are
                    // replaced and the grid is emptied.
                    ClearReportData();
                }
            }
            else
            {
                // The message depends on the date pickers rather than the summary strings. Neither
                // picked gives the message for both dates; only From picked asks for To Date;
                // every other case asks for From Date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please Select From Date.");
                }
            }
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        #region REPORT COMMANDS
        public int ReportID
        {
            get; set;
        }

        public int ReportOptions()
        {
            // Marks the report as parameter based, meaning it is shown with its date parameters.
            return (int)LandevelEnums.ReportOptions.ParameterBased;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The print design editor opens in standard mode with empty data objects in place of
            // real rows.
            var npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Standard.ToString());
            npdh.PrintDesignProcess(new DynamicFinanceReportData(), new DynamicFinanceReportData(), new DynamicFinanceReportData(), PrintMode.Standard.ToString());
        }

        public bool PrintReport()
        {
            // Printing gets both the built-in default columns and the saved column list, with the
            // formula element, the summary data and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle,configColumnsListXEle,_viewModel._summaryData,spOptions);
        }

        public bool AdvPrintReport()
        {
            // Advanced printing gets the same column lists and summary data as PrintReport,
            // without the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(),configColumnsListXEle, _viewModel._summaryData,spOptions);
        }

        public string ExportReport()
        {
            // The export uses the grid, the summary data source and the menu item name, along with
            // the default columns and formula element.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport,_viewModel._summaryDataSource,GetColumnXElementList(),FormulaEle,_fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Emailing sends an exported file built from the same inputs as ExportReport, plus the
            // menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,dynamicReport.dgReport, _viewModel._summaryDataSource,GetColumnXElementList(),FormulaEle,_fmData.MenuItemName,_viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the current grid layout against the built-in column set; the method returns
            // true once the call completes.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both date pickers are reset to the current date and time before the report data is
            // cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        #endregion

        /// <summary>
        /// Replaces the view model, so the summary data bound to the options panel is a new object;
        /// the panel's DataContext must be reset to it or the panel would keep showing the old one.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DynamicFinanceReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            // The grid is detached before classList is emptied, because that list is the grid's
            // current source after a View.
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
    }
}
