/*
 * Shows an opening-balances report in a grid and hands printing, export, email, pivot and chart
 * work to ConfigurationHelper. The constructor reads the saved configuration for the menu item.
 * From it, it builds the grid columns and stores the formula element, group-by keys and values,
 * filter conditions and colour columns in fields. On View, rows come from the
 * paOpeningBalancesReport stored procedure for the from and to dates held in the view model's
 * summary object. Each row's amount is then moved into debit or credit, and the rows pass through
 * the stored conditions, grouping and formula before they are bound. ClearReportData swaps in a
 * new view model, so the options panel has to be rebound each time.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using RalbeFen.Transactions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for OpeningBalancesReportUC.xaml
    /// </summary>
    public partial class OpeningBalancesReportUC : UserControl, IReport
    {
        #region variables
        /// <summary>
        /// Set once by the constructor. It supplies MenuItemId and MenuItemName, is the key for the
        /// configuration lookups, and is also placed on dynamicReport.Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        public int ReportID { get; set; }
        private int _menuItemId;
        /// <summary>
        /// Holds _summaryData, which is the options panel's DataContext and the source of the View
        /// dates. ClearReportData replaces the whole object, so anything bound to the old instance
        /// must be pointed at the new one.
        /// </summary>
        private PrivoLia.DynamicFinanceReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// The list last bound to the grid. ClearReportData empties it after unbinding the grid.
        /// </summary>
        private List<DynamicFinanceReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn element with children. When
        /// null, View skips the formula step, and print and export receive null.
        /// </summary>
        System.Xml.Linq.XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the GroupByData section. When a section is absent,
        /// they stay the empty lists made in the constructor.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the Conditions section. An empty list means View does no
        /// filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element. It stays null when the configuration has none
        /// and is passed to the print helpers as it is.
        /// </summary>
        System.Xml.Linq.XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Loaded in the constructor before ApplyingConfiguration, because every column build
        /// merges these user-required columns into the column list.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// The "ColumnsData" element made here is replaced by ApplyingConfiguration before the
        /// constructor stores it in Tag. So Tag and the View styling both see the "Columns" element
        /// that holds the colour-bearing columns.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        #endregion

        #region Constructors

        /// <summary>
        /// Order matters here. The helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration adds grid columns and fills the configuration fields. Tag is set
        /// afterwards so that it receives the rebuilt colours element.
        /// </summary>
        public OpeningBalancesReportUC(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new PrivoLia.DynamicFinanceReportViewModel();
            classList = new List<DynamicFinanceReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            this.ApplyingConfiguration();
            // The View step reads FromDateAsyyyyMMdd and ToDateAsyyyyMMdd from this summary
            // object.
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += OpeningBalancesReportUC_Loaded;
            dynamicReport.Tag =  _fmData;
            this.Tag = colorsColumnXEle;
        }

        private void OpeningBalancesReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Skips InitializeComponent and leaves every helper and list field unset.
        /// </summary>
        public OpeningBalancesReportUC()
        {
        }
        #endregion Constructors
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are one-based: the row at index 0 shows "1" and the row at index 4 shows
            // "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Walks the top-level children of the stored configuration and dispatches on each child's
        /// name. Grid columns are added only in the StandardColumns branch or when the
        /// configuration is null or empty. A configuration that has other sections but no
        /// StandardColumns child therefore adds no columns here.
        /// </summary>
        void ApplyingConfiguration()
        {
            System.Xml.Linq.XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a fresh colours container on each run, so colour columns from an earlier
            // configuration are not carried over.
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                foreach (var item in xele.Elements())
                {
                    if (item.Name.ToString().Equals(ConfigurationHelper.ConfigKeyValues.StandardColumns.ToString()))
                    {
                        // Element() returns the first StandardColumns child by name, which is the
                        // same section that the loop is handling.
                        System.Xml.Linq.XElement configColumnsXEle = xele.Element(ConfigurationHelper.ConfigKeyValues.StandardColumns.ToString());
                        configColumnsListXEle = configColumnsXEle;
                        if (configColumnsXEle != null && configColumnsXEle.HasElements)
                        {
                            // The grid gets the configured columns merged with the user-required
                            // columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsXEle.Elements().ToList()));
                            foreach (var item1 in configColumnsXEle.Elements())
                            {
                                // A column is kept for row and cell styling only when it carries a
                                // ColumnColor or RowColor child element.
                                if ((item1.Element(ConfigurationHelper.ConfigKeyValues.ColumnColor.ToString()) != null || item1.Element(ConfigurationHelper.ConfigKeyValues.RowColor.ToString()) != null) && item1.HasElements)
                                {
                                    // item1 already belongs to the configuration tree, so LINQ to
                                    // XML adds a copy of it rather than moving it.
                                    colorsColumnXEle.Add(item1);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns section falls back to the built-in layout.
                            // Elements().Elements() steps from the root through StandardColumns
                            // down to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals(ConfigurationHelper.ConfigKeyValues.FormulaColumn.ToString()))
                    {
                        System.Xml.Linq.XElement configFormulaXEle = xele.Element(ConfigurationHelper.ConfigKeyValues.FormulaColumn.ToString());
                        if (configFormulaXEle != null && configFormulaXEle.HasElements)
                        {
                            // An empty FormulaColumn section leaves FormulaEle as it was.
                            FormulaEle = configFormulaXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals(ConfigurationHelper.ConfigKeyValues.GroupByData.ToString()))
                    {
                        // Each matching child replaces the whole list, so if GroupByKeys or
                        // GroupByValues appears twice, the last one wins.
                        foreach (var item1 in item.Elements())
                        {
                            if (item1.Name.ToString().Equals(ConfigurationHelper.ConfigKeyValues.GroupByKeys.ToString()))
                            {
                                keysList = gbh.GetKeysList(item1);
                            }
                            else if (item1.Name.ToString().Equals(ConfigurationHelper.ConfigKeyValues.GroupByValues.ToString()))
                            {
                                valuesList = gbh.GetValuesList(item1);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals(ConfigurationHelper.ConfigKeyValues.Conditions.ToString()))
                    {
                        // The whole Conditions element is parsed into condition objects.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                // With no stored configuration, or one without children, the columns come from the
                // built-in layout.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        public XElement GetColumnXElementList()
        {
            // Built-in layout used as the default and as the base for pivot, chart, print, export
            // and email. Binding values must match DynamicFinanceReportData property names. RNo
            // gives the order, IsHidden='1' columns start hidden, and Total/GroupSum/TotalSum mark
            // the amount columns that are summed. TypeId is filled from LandevelEnums.MstTypeId
            // for columns that map to master types. The string is parsed again on every call, so
            // each caller gets its own copy.
            string columnListString = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='AsAtDate' ColumnName='As At Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Branch).ToString() + "'/><Column RNo='8' Binding='BranchZoneForOpeningBalance' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.BranchZone).ToString() + "'/><Column RNo='9' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='10' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Executive).ToString() + "'/><Column RNo='11' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.CostCentre).ToString() + "' /><Column RNo='12' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Division).ToString() + "' /><Column RNo='13' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.VoucherType).ToString() + "'/><Column RNo='14' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='15' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='16' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='17' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='18' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='19' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='20' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Currency).ToString() + "'/><Column RNo='21' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.ExchangeRateType).ToString() + "'/><Column RNo='22' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='23' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='24' Binding='ContraAccount' ColumnName='Contra Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='25' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='26' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='27' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='28' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='29' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='30' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> </StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(columnListString);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles from the colour columns are applied on every View click, before
            // the data is loaded.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot helper gets its columns from the built-in layout merged with the
            // user-required columns, not from configColumnsListXEle. It also gets a second,
            // freshly parsed copy of the layout.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as the pivot, plus an empty DynamicFinanceReportData instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicFinanceReportData());
        }
        /// <summary>
        /// Runs in a fixed order: fetch, split amounts into debit and credit, filter by conditions,
        /// group, then apply the formula. The conditions and grouping therefore see the Debit and
        /// Credit values already filled, grouping only gets rows that passed the conditions, and
        /// the formula runs on the grouped rows.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            // Both dates must be non-empty yyyyMMdd strings on the summary object. If either is
            // missing, nothing is fetched and a prompt is shown instead.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML is built from the menu item id and the two date strings.
                var filterXEle = _viewModel.GetReportFilterXElement(_menuItemId, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                var getResultList = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.paOpeningBalancesReport.ToString(), filterXEle, TalleTor.LandevelEnums.TransType.FinanceInDynamicReports.ToString(), new DynamicFinanceReportData()).Cast<DynamicFinanceReportData>().ToList();
                // A null or empty result clears the grid and also replaces the view model and its
                // summary.
                if (getResultList != null && getResultList.Count > 0)
                {
                    FillDebitAndCreditData(getResultList);
                    if (conditionsList.Count > 0)
                    {
                        // The filtered list replaces the fetched one.
                        getResultList = gbh.GetConditionsDataList(getResultList, conditionsList).Cast<DynamicFinanceReportData>().ToList();
                    }
                    // Grouping runs only when there is at least one value. keysList is only
                    // checked for null, so an empty key list with values still calls the grouping
                    // helper.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        getResultList = gbh.GroupingTheGivenListByUsingKeysAndValues(getResultList, keysList, valuesList, new DynamicFinanceReportData()).Cast<DynamicFinanceReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Select with ToList is used only to run GetFormulaXeleData on each row.
                        // The resulting list is discarded, and the rows are changed in place.
                        getResultList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    classList = getResultList;
                    // Clearing the source first makes the grid drop the old list before the new
                    // one is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Reachable only when filtering or grouping removed every row, because an
                    // empty fetch goes to ClearReportData instead.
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
                // The message depends on the pickers. Neither picked asks for both dates, a from
                // date alone asks for the to date, and any other case asks for the from date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please Select From Date.");
                }
            }
        }
        /// <summary>
        /// Changes the rows in place. FinanceTypeId 1 puts Amount into Debit and 2 puts it into
        /// Credit; any other value leaves both unset. For Normal MECC rows, OBAmountInCC goes to
        /// the same side as Amount. For other rows, BRSId decides the side instead. Example: Amount
        /// 500, FinanceTypeId 2, non-Normal, BRSId equal to IsDr gives Credit 500 and DebitInCC
        /// equal to OBAmountInCC.
        /// </summary>
        void FillDebitAndCreditData(List<DynamicFinanceReportData> filterList)
        {
            foreach (var item in filterList)
            {
                if (item.MECC == (int)TalleTor.LandevelEnums.ModuleExcellLedger.Normal)
                {
                    if (item.FinanceTypeId.Equals(1))
                    {
                        item.Debit = item.Amount;
                        item.DebitInCC = item.OBAmountInCC;
                    }
                    else if (item.FinanceTypeId.Equals(2))
                    {
                        item.Credit = item.Amount;
                        item.CreditInCC = item.OBAmountInCC;
                    }
                }
                else
                {
                    if (item.FinanceTypeId.Equals(1))
                    {
                        item.Debit = item.Amount;
                    }
                    else if (item.FinanceTypeId.Equals(2))
                    {
                        item.Credit = item.Amount;
                    }

                    // BRSId is compared as a long, so the enum values are cast to long. A BRSId
                    // matching neither IsDr nor IsCr leaves both CC amounts unset.
                    if (item.BRSId.Equals((long)DataTableRowPosts.IsDr))
                    {
                        item.DebitInCC = item.OBAmountInCC;
                    }
                    else if (item.BRSId.Equals((long)DataTableRowPosts.IsCr))
                    {
                        item.CreditInCC = item.OBAmountInCC;
                    }
                }
            }
        }
        void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid. classList and the summary are left as they are.
            dynamicReport.dgReport.ItemsSource = null;
        }
        public int ReportOptions()
        {
            // Reports to the host that only the detailed view is offered, as the enum's integer
            // value.
            return Convert.ToInt32(TalleTor.LandevelEnums.ReportOptionType.OnlyDetailedReport);
        }
        public bool ViewReport()
        {
            // Always reports success.
            return true;
        }

        public void PrintDesign()
        {
            // Opens the print designer for this menu item in Design mode, with three empty data
            // instances.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Design.ToString());
            pdh.PrintDesignProcess(new DynamicFinanceReportData(), new DynamicFinanceReportData(), new DynamicFinanceReportData(), PrintMode.Design.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in layout and the configured columns (null when none are
            // configured), along with the summary and the options panel used for the printed
            // header.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with _summaryDataSource and _summaryData, under the menu item's
            // name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName,_viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Builds the same kind of export file as ExportReport and hands it to the helper for
            // emailing.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout for this menu item against the built-in column
            // layout. True is returned whenever the call returns without throwing.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(this._fmData, this, (DevExpress.Xpf.Grid.GridControl)dynamicReport.dgReport,GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        { }
        public void ClearReport()
        {
            // Both pickers are reset to the current date and time, not left empty.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // The options panel is pointed at the new summary object; otherwise it would stay
            // bound to the discarded one.
            _viewModel = new PrivoLia.DynamicFinanceReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound before the list it showed is emptied.
            classList.Clear();
        }
    }
}
