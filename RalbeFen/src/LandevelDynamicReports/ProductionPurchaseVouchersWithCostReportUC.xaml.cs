/*
 * Builds a production purchase report with cost columns inside a WPF user control. On construction
 * it reads saved report configuration to set the grid columns, a formula element, group-by keys
 * and values, and filter conditions, falling back to a built-in column layout. When View is
 * clicked with both dates picked, it fetches rows by date range through a stored procedure, can
 * convert amounts by exchange rate, applies formulas, conditions and grouping, then binds the rows
 * to the grid and recomputes summary data. The last result is kept in classList, and its emptiness
 * decides whether print, export and email go ahead; the configuration state set in the constructor
 * feeds every later view, print, export, chart and pivot call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.Text.RegularExpressions;
using TalleTor.Constants;
using TalleTor.Rules;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using GarlaRex;
using GarlaRex.Helpers;
using System.Data;
using GarlaRex.ControlFactory;
using RalbeFen.Helpers;
using TalleTor.DataModel;
using ValdaVio;
using PrivoLia.ProductionModels;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for ProductionPurchaseVouchersWithCostReportUC.xaml
    /// </summary>
    public partial class ProductionPurchaseVouchersWithCostReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item data passed to the constructor; used for the configuration lookup, stored on
        /// dynamicReport.Tag, and its MenuItemName is used as the export and email title.
        /// </summary>
        LandevelMenuItemData _fmData;
        public int ReportID { get; set; }
        private int _menuItemId;
        /// <summary>
        /// Replaced by a new instance in ClearReportData, so anything bound to its summary data or
        /// summary data source must be pointed at the new instance afterwards, as that method does
        /// for spOptions and the grid.
        /// </summary>
        private ProductionPurchaseReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows last bound to the grid by a View; print, export and email do nothing but warn, or
        /// return early, while it is null or empty.
        /// </summary>
        List<ProductionPurchaseReportData> classList;
        /// <summary>
        /// FormulaEle stays null unless the saved configuration has a non-empty FormulaColumn
        /// element, and a null value skips the formula step on View.
        /// </summary>
        ConfigurationHelper ch; XElement FormulaEle;
        /// <summary>
        /// All three lists start empty; on View, conditions apply only when conditionsList has
        /// items and grouping only when valuesList has items.
        /// </summary>
        List<string> keysList, valuesList; List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the saved configuration, or null when there is none; print
        /// column selection receives it together with the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Loaded once in the constructor before ApplyingConfiguration, which merges it with either
        /// the configured or the built-in columns.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;

        public ProductionPurchaseVouchersWithCostReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionPurchaseReportViewModel();
            classList = new List<ProductionPurchaseReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>(); valuesList = new List<string>(); conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            // Must be loaded before ApplyingConfiguration, because every column-adding branch
            // there passes this list in.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel and the grid to the fresh view model's empty summary so they
            // show something before the first View.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.SalesInvoices;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            this.Loaded += ProductionPurchaseVouchersWithCostReportUC_Loaded;
            dynamicReport.Tag = _fmData;
        }

        void ProductionPurchaseVouchersWithCostReportUC_Loaded(object sender, RoutedEventArgs e)
        {

        }

        #region NO PARAMETER CONTRUCTORS
        public ProductionPurchaseVouchersWithCostReportUC()
        {

        }
        #endregion

        #region Apply Configuration        
        /// <summary>
        /// Walks the top-level children of the saved configuration; each recognised element name
        /// sets its own piece of state, and unrecognised names are ignored. Columns are added here
        /// only from a StandardColumns child or from the no-configuration branch, so a
        /// configuration with children but no StandardColumns adds no columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (xele != null && xele.HasElements)
            {
                foreach (XElement configXEle in xele.Elements())
                {
                    if (configXEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnsXEle = xele.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXEle;
                        // A StandardColumns element with no Column children falls back to the
                        // built-in layout; Elements().Elements() there steps from the root through
                        // StandardColumns down to the Column elements.
                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));
                        }
                        else { dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList())); }
                    }
                    else if (configXEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXele = xele.Element("FormulaColumn");
                        // An empty FormulaColumn element leaves FormulaEle unchanged.
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            FormulaEle = formulaXele;
                        }
                    }
                    else if (configXEle.Name.ToString().Equals("GroupByData"))
                    {
                        XElement groupByDataXEle = configXEle;
                        // Only GroupByKeys and GroupByValues children are read; a later duplicate
                        // of either replaces the list taken from an earlier one.
                        foreach (XElement groupbyDataXEle in groupByDataXEle.Elements())
                        {
                            if (groupbyDataXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                XElement groupByKeysXEle = groupbyDataXEle;
                                keysList = gbh.GetKeysList(groupByKeysXEle);
                            }
                            else if (groupbyDataXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupbyDataXEle);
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
                // With no saved configuration, or one without children, the grid gets the user's
                // required columns merged with the built-in layout.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion

        #region Event Handlers
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }
        #endregion

        #region Get Report Value When View Click

        /// <summary>
        /// Does nothing at all if either date picker is empty. Otherwise the date range comes from
        /// the view model's yyyyMMdd strings, and the fetched rows go through currency conversion,
        /// formulas, conditions and grouping, in that order, before binding.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (dpFromDate.SelectedDate != null && dpToDate.SelectedDate != null)
            {
                // The else branch below runs when both pickers have values but the view model's
                // formatted date strings are empty; it shows a prompt chosen by which picker is
                // empty.
                if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
                {
                    XElement filterXele = _viewModel.GetReportFilterXElement(0, Convert.ToInt32(MenuItemId.PPurchaseRegister), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                    // The helper returns base objects that are cast back to
                    // ProductionPurchaseReportData before any further step.
                    List<ProductionPurchaseReportData> classInValues = dch.GetReportDataList(SPName.ProductionPurchaseReportView.ToString(), filterXele, TransType.ProductionPurchaseInvoice.ToString(), new ProductionPurchaseReportData()).Cast<ProductionPurchaseReportData>().ToList();
                    // A null or empty result resets the whole report through ClearReportData
                    // instead of binding anything.
                    if (classInValues != null && classInValues.Count > 0)
                    {
                        if (LoginUserOptions.RequiredCurrencyCalculations)
                        {
                            // The Select lambda mutates each row and ToList forces it to run; the
                            // returned list is discarded because the rows themselves are changed.
                            // Example: Gross 100 with ExchangeRate 2.5 gives GrossInCC 250, and
                            // every other InCC field is scaled the same way.
                            classInValues.Select(x => { x.GrossInCC = x.Gross * x.ExchangeRate; x.VATInCC = x.VAT * x.ExchangeRate; x.DiscInCC = x.Disc * x.ExchangeRate; x.NetInCC = x.Net * x.ExchangeRate; x.AddlDiscInCC = x.AddlDisc * x.ExchangeRate; x.EdCessInCC = x.EdCess * x.ExchangeRate; x.SHEdCessInCC = x.SHEdCess * x.ExchangeRate; x.TotalDiscInCC = x.TotalDisc * x.ExchangeRate; x.EDMInCC = x.EDM * x.ExchangeRate; x.CustomsDutyInCC = x.CustomsDuty * x.ExchangeRate; x.BEDInCC = x.BED * x.ExchangeRate; x.AddlDutyInCC = x.AddlDuty * x.ExchangeRate; x.CSTInCC = x.CST * x.ExchangeRate; x.TotalTaxesInCC = x.TotalTaxes * x.ExchangeRate; x.TotalExciseInCC = x.TotalExcise * x.ExchangeRate; return x; }).ToList();
                        }
                        if (FormulaEle != null)
                        {
                            // Same forced-evaluation pattern: each row is passed to the formula
                            // helper together with FormulaEle and the list produced by ToList is
                            // thrown away.
                            classInValues.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                        }
                        if (conditionsList.Count > 0)
                        {
                            // Conditions replace the list with the rows the helper returns, so
                            // this step can leave zero rows.
                            classInValues = gbh.GetConditionsDataList(classInValues, conditionsList).Cast<ProductionPurchaseReportData>().ToList();
                        }
                        // keysList is only null-checked, so grouping still runs with an empty key
                        // list as long as valuesList has entries.
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            classInValues = gbh.GroupingTheGivenListByUsingKeysAndValues(classInValues, keysList, valuesList, new ProductionInventoryReportData()).Cast<ProductionPurchaseReportData>().ToList();
                        }

                        classList = classInValues;
                        // Clearing ItemsSource first makes the grid take the assignment as a new
                        // source even when the same list instance is assigned again.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                        // Summary totals are computed from the final filtered and grouped rows,
                        // using the built-in column layout and the formula element.
                        _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                        // When conditions removed every row, one blank row is shown instead of an
                        // empty grid; classList stays empty, so print, export and email still see
                        // no data.
                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                        ClearReportData();
                }
                else
                {
                    if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                    {
                        msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                    }
                    else if (dpFromDate.SelectedDate != null)
                    {
                        msh.MessageBox(MessageType.Information, "Please Select To Date.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please Select From Date.");
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Parses the built-in default layout on every call, so each caller gets its own
        /// independent tree. It holds 19 columns, RNo 0 to 18; Qty and the amount columns have
        /// Total, GroupSum and TotalSum set to 1, while Date, Voucher No, Product, Product Group
        /// and Rate have them set to 0.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string formattedText = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='4' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='5' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='6' Binding='Gross' ColumnName='Basic' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='7' Binding='BED' ColumnName='BED' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='8' Binding='EdCess' ColumnName='Ed Cess' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='9' Binding='SHEdCess' ColumnName='SH Ed Cess' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='10' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='11' Binding='CST' ColumnName='CST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='12' Binding='Total' ColumnName='Total' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='13' Binding='TCCharges' ColumnName='Freight' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='14' Binding='ServiceTax' ColumnName='S.Tax' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='15' Binding='Landed' ColumnName='Landed' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='16' Binding='Credits' ColumnName='Credits' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='17' Binding='NoMV' ColumnName='NoMV' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='18' Binding='CostPerKg' ColumnName='Cost Per Kg' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(formattedText);
        }
        public int ReportOptions()
        {
            return 1;
        }
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design in DynamicReport mode, passing three new, empty
        /// ProductionPurchaseReportData objects to the design process.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.DynamicReport.ToString());
            pdh.PrintDesignProcess(new ProductionPurchaseReportData(), new ProductionPurchaseReportData(), new ProductionPurchaseReportData(), PrintMode.DynamicReport.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }
        /// <summary>
        /// Returns false without printing when there are no rows, after showing a message.
        /// Otherwise the printed columns are worked out from the saved StandardColumns and the
        /// built-in layout, and the helper's result is returned.
        /// </summary>
        private bool PrintMechanism()
        {
            bool isPrint = false;
            NewPrintHelper nph = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                List<ReportColumnsData> printColumnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                isPrint = nph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, printColumnsList, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Body.");
            }
            return isPrint;
        }
        /// <summary>
        /// Returns the helper's result string when there are rows; with no rows it shows a message
        /// and returns an empty string.
        /// </summary>
        public string ExportReport()
        {
            if (classList != null && classList.Count > 0)
            {
                return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Information, "No Data Found to Export.");
                return string.Empty;
            }
        }
        /// <summary>
        /// With no rows it returns true and sends nothing; otherwise the helper's result is
        /// returned.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            if (classList != null && classList.Count > 0)
            {
                return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            else
                return true;
        }
        /// <summary>
        /// Saves the grid's current layout against this menu item with the built-in column list,
        /// and returns true whatever that call does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets both date pickers to the current date and time and then clears the data.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Swaps in a new view model and rebinds the options panel and the grid to it, because both
        /// still point at the old instance; classList is emptied in place rather than replaced.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProductionPurchaseReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            classList.Clear();
        }
        /// <summary>
        /// Shows one blank row without changing classList or the summary data.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionPurchaseReportData> temp = new List<ProductionPurchaseReportData>();
            temp.Add(new ProductionPurchaseReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = temp;
        }

        /// <summary>
        /// The chart gets the user's required columns merged with the built-in layout, not with the
        /// saved StandardColumns.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData,ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData,GetColumnXElementList(), FormulaEle,new ProductionPurchaseReportData());
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot gets the same built-in layout merge as the chart, along with the current
            // grid and summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        /// <summary>
        /// Unlike PrintReport, this performs no row check here and passes the grid control, both
        /// the built-in and the saved column lists, the summary data and the options panel to the
        /// helper.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
