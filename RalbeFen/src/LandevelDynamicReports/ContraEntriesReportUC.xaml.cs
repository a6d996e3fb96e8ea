/*
 * Shows a date-ranged contra entries listing in the grid hosted by dynamicReport, and serves the
 * host through IReport for printing, export, email and saving the layout. The constructor reads
 * the saved report configuration once and keeps its parts in fields: grid columns, colour rules, a
 * formula element, group-by keys and values, and row conditions. When no configuration exists, the
 * built-in default layout from GetColumnXElementList supplies the columns. Clicking View fetches
 * rows for the chosen dates and passes them through currency conversion, conditions, grouping and
 * formulas, in that order, before binding them. The print, export, pivot and chart actions reuse
 * the same fields together with the default layout.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System.Collections.Generic;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for ContraEntriesReportUC.xaml
    /// </summary>
    public partial class ContraEntriesReportUC : UserControl, IReport
    {
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the configured columns that carry a ColumnColor or RowColor child.
        /// ApplyingConfiguration replaces this initial ColumnsData element before the constructor
        /// stores the field in Tag, so both Tag and btnView_Click see the rebuilt Columns element.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Its _summaryData backs spOptions. ClearReportData replaces the whole instance and
        /// rebinds spOptions, so any outside reference kept to the old _summaryData would stop
        /// reflecting the screen.
        /// </summary>
        DynamicFinanceReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows last bound by View; ClearReportData empties this list.
        /// </summary>
        List<DynamicFinanceReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Set only when the configuration holds a FormulaColumn element with children. Otherwise
        /// it stays null and is passed on as null to the pivot, chart, print and export helpers.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Filled from GroupByData. Grouping runs only when valuesList is non-empty, so keys
        /// without values change nothing.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row rules from the Conditions section; an empty list skips filtering on View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The StandardColumns element from the configuration, or null when there is none. The
        /// print paths receive it next to the default layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        MSGHelper msh;
        List<XElement> userRequiredColumnsList;
        public ContraEntriesReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new DynamicFinanceReportViewModel();
            classList = new List<DynamicFinanceReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Loaded before ApplyingConfiguration, because each of its column-building branches
            // merges these user-required columns into the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Builds the grid columns and fills the configuration fields. It also replaces
            // colorsColumnXEle, which is why the Tag assignment below has to come after this call.
            ApplyingConfiguration();
            this.spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += ContraEntriesReportUC_Loaded;
            // dynamicReport gets the menu item data as its Tag, while this control's own Tag
            // carries the colour rules.
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }

        void ContraEntriesReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public ContraEntriesReportUC()
        {

        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers the row headers from 1: the row at index 0 shows "1" and the row at index 4
            // shows "5".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ApplyingConfiguration()
        {
            // Reads the stored configuration for this menu item and dispatches each top-level
            // child by name. Children with any other name are ignored.
            XElement configCols = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configCols != null && configCols.HasElements)
            {
                foreach (XElement _xele in configCols.Elements())
                {
                    if (_xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so if several exist,
                        // each pass reuses that first one.
                        XElement colsele = configCols.Element("StandardColumns");
                        configColumnsListXEle = colsele;
                        if (colsele != null && colsele.HasElements)
                        {
                            // Grid columns come from the configured list merged with the
                            // user-required columns; the default layout is not consulted on this
                            // path.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, colsele.Elements().ToList()));
                            foreach (XElement item in colsele.Elements())
                            {
                                // Only columns with a colour child go into colorsColumnXEle. Each
                                // item already belongs to the configuration tree, so LINQ to XML
                                // adds a copy rather than moving it.
                                if ((item.Element("ColumnColor") != null || item.Element("RowColor") != null) && item.HasElements)
                                { colorsColumnXEle.Add(item); }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the default layout.
                            // Elements().Elements() steps from the root, through StandardColumns,
                            // to its Column children.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (_xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement frmleEle = configCols.Element("FormulaColumn");
                        if (frmleEle != null && frmleEle.HasElements)
                        {
                            // A FormulaColumn with no children leaves FormulaEle null, which turns
                            // off formula evaluation on View.
                            FormulaEle = frmleEle;
                        }
                    }
                    else if (_xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are read independently. A missing GroupByKeys leaves
                        // keysList as the empty list created in the constructor.
                        foreach (XElement item in _xele.Elements())
                        {
                            if (item.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item);
                            }
                            if (item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item);
                            }
                        }
                    }
                    else if (_xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(_xele);
                    }
                }

            }
            else
            {
                // A null configuration, or one with no children, shows the default layout. A
                // configuration that has children but no StandardColumns adds no columns through
                // any branch.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        public XElement GetColumnXElementList()
        {
            // Builds the default column layout, parsing it into a fresh tree on every call so that
            // callers never share one instance. RNo sets the order and IsHidden='1' columns start
            // hidden. Only Amount and AmountInCC set Total, GroupSum and TotalSum to 1. Each
            // TypeId is the integer value of a MstTypeId member, joined into the markup.
            string columnStr = " <ReportConfigurationData>" +
                                    " <StandardColumns>" +
                                    "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +
                                    "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

                                    "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "'/>" +
                                    "<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone).ToString() + "'/>" +
                                    "<Column RNo='8' Binding='BodyAccount' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/>" +
                                    "<Column RNo='9' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Salesman).ToString() + "'/>" +
                                    "<Column RNo='10' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.CostCenter).ToString() + "' />" +
                                    "<Column RNo='11' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Divisons).ToString() + "' />" +
                                    "<Column RNo='12' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType).ToString() + "'/>" +
                                    "<Column RNo='13' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='14' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='15' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='16' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='17' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='18' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='19' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Currency).ToString() + "'/>" +
                                    "<Column RNo='20' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType).ToString() + "'/>" +
                                    "<Column RNo='21' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='22' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                                    "<Column RNo='23' Binding='ContraAccount' ColumnName='Contra Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/>" +
                                    "<Column RNo='24' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +

                                    "<Column RNo='25' Binding='InstrumentType' ColumnName='Instrument Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='26' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='27' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='28' Binding='InstrumentDetails' ColumnName='Instrument Details' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='29' Binding='AmountInCC' ColumnName='Amount In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +

                                    "<Column RNo='30' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='31' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                                " </StandardColumns>" +
                            " </ReportConfigurationData> ";
            // Parse throws if the markup is not well formed, so any edited column string must keep
            // its quotes and closing tags balanced.
            return XElement.Parse(columnStr);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are attached from colorsColumnXEle before the data is fetched and bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart work from the default layout merged with the user-required columns,
            // not from the configured StandardColumns. Each call parses the default layout twice.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicFinanceReportData());
        }

        private void GetReportValuesWhenViewClick()
        {
            // Proceeds only when the view model holds both dates as yyyyMMdd strings. Otherwise
            // the message shown depends on which date picker lacks a selection.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement filterEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.ContraEntriesReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // Rows come from Usp_Get_ReportData with GetReportData as the transaction type.
                // Cast throws if the helper returns any item that is not a
                // DynamicFinanceReportData.
                List<DynamicFinanceReportData> reportInfoList = dch.GetReportDataList(SPName.Usp_Get_ReportData.ToString(), filterEle, TransType.GetReportData.ToString(), new DynamicFinanceReportData()).Cast<DynamicFinanceReportData>().ToList();
                // A null or empty fetch resets the view model and the grid through
                // ClearReportData.
                if (reportInfoList != null && reportInfoList.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // ToList forces the deferred Select to run, so each row's AmountInCC is
                        // set in place while the returned list is discarded. For example, Amount
                        // 200 with ExchangeRate 3.75 gives AmountInCC 750.
                        reportInfoList.Select(x => { x.AmountInCC = x.Amount * x.ExchangeRate; return x; }).ToList();
                    }
                    // Filtering happens before grouping, so conditions act on raw rows and grouped
                    // totals include only the rows that pass.
                    if (conditionsList.Count > 0)
                    {
                        reportInfoList = gbh.GetConditionsDataList(reportInfoList, conditionsList).Cast<DynamicFinanceReportData>().ToList();
                    }
                    // Grouping needs a non-empty valuesList and a non-null keysList. It replaces
                    // the row list with whatever the helper builds from those keys and values.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        reportInfoList = gbh.GroupingTheGivenListByUsingKeysAndValues(reportInfoList, keysList, valuesList, new DynamicFinanceReportData()).Cast<DynamicFinanceReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Formulas run last, on the filtered and grouped rows, and update each row
                        // in place through the same forced Select pattern.
                        reportInfoList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    classList = reportInfoList;
                    // Clearing ItemsSource first makes the grid drop its previous binding before
                    // it takes the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can leave no rows even when the fetch returned some.
                    // That case only unbinds the grid and, unlike an empty fetch, keeps the view
                    // model.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else { ClearReportData(); }
            }
            else
            {
                // The guard above checks the view model strings, while these messages check the
                // pickers. No selection on either gives the combined message, a From selection
                // means To is missing, and any other case reports From as missing.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList and the view model keep their contents.
            this.dynamicReport.dgReport.ItemsSource = null;
        }
        #region IReport members

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // ReportOptions always returns 1 and ViewReport always returns true; neither depends
            // on the state of the report.
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // The design helper is built for this menu item in Basic mode and receives three empty
            // DynamicFinanceReportData instances instead of report rows.
            NewPrintDesignHelper printHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Basic.ToString());
            printHelper.PrintDesignProcess(new DynamicFinanceReportData(), new DynamicFinanceReportData(), new DynamicFinanceReportData(), PrintMode.Basic.ToString());
        }
        public bool PrintReport()
        {
            // Print gets both the default layout and configColumnsListXEle, which is null when the
            // configuration has no StandardColumns, along with the current summary data and
            // spOptions.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Export and email read _summaryDataSource, while print reads _summaryData. Both come
            // from whichever view model is current, so after ClearReportData they come from the
            // new instance.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return (ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions));
        }
        public bool SaveConfigSettings()
        {
            // Saves the live grid layout against the default column list. The method returns true
            // whatever the helper does, because no result is read from it.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }
        public void ClearReport()
        {
            // Resets both pickers to the current date and time, then discards the rows and the
            // view model.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model replaces the old one, and spOptions is rebound so that its controls
            // show the fresh summary data.
            _viewModel = new DynamicFinanceReportViewModel();
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        #endregion



    }
}
