/*
 * A WPF user control that shows a listing of price changes for a chosen date range in a DevExpress
 * grid. The constructor reads the user's required columns and the saved report configuration,
 * which sets the grid columns, a formula element, group-by keys and values, and filter conditions.
 * On View, the dates are checked, a filter is sent to a stored procedure, and the returned XML is
 * turned into rows. Those rows are filtered by the conditions, may be replaced by grouped summary
 * rows, have the formula applied, and are bound to the grid. The IReport members pass the grid,
 * the built-in column XML, the formula and the summary data to the configuration helper for
 * printing, export, email, pivot and chart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
namespace RalbeFen {
    /// <summary>
    /// Interaction logic for SetPricesReportNewUC.xaml
    /// </summary>
    public partial class SetPricesReportNewUC : UserControl, IReport {
        FusilMenuItemData _fmData;
        int _menuItemId;
        DynamicListingReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<DynamicListingReportData> classList;
        List<XElement> userRequiredColumnsList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn element with children; row
        /// building, printing and export all receive it either way.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Starts empty, so grouping in the view step only runs once the configuration supplies
        /// GroupByValues.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        MSGHelper msh;
        List<PrivoLia.ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Holds the stored StandardColumns element even when it has no children; stays null when
        /// the configuration has no such element. It is passed on to the print routines.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// ApplyingConfiguration replaces this initial value with a new "Columns" element before
        /// the constructor stores it in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ReportConfigGroupByHelper gbh;
        public SetPricesReportNewUC(FusilMenuItemData fmData) {
            InitializeComponent();
            this._fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new DynamicListingReportViewModel();
            classList = new List<DynamicListingReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            msh = new MSGHelper();
            conditionsList = new List<PrivoLia.ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            // Must be loaded before ApplyingConfiguration, which merges these columns with the
            // stored or built-in columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The options panel binds to the summary data, and the view step reads the from and to
            // dates back from it as yyyyMMdd strings.
            this.spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += SetPricesReportNewUC_Loaded;
            this.dynamicReport.Tag = _fmData;
            // Exposes the columns that carry a ColumnColor setting to whatever reads this
            // control's Tag.
            this.Tag = colorsColumnXEle;
        }
        private void SetPricesReportNewUC_Loaded(object sender, RoutedEventArgs e) {
            ch.ControlFocusApplying(spOptions);
        }
        /// <summary>
        /// Skips InitializeComponent and leaves every helper and list unset, so no other member of
        /// this control can run on an instance made this way.
        /// </summary>
        public SetPricesReportNewUC() { }

        /// <summary>
        /// Walks the top-level children of the stored configuration and handles four names:
        /// StandardColumns, FormulaColumn, GroupByData and Conditions. Grid columns are added only
        /// when StandardColumns is present or the whole configuration is missing or empty. A
        /// configuration that has other elements but no StandardColumns therefore adds no columns
        /// here.
        /// </summary>
        private void ApplyingConfiguration() {
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");

            if (configXEle != null && configXEle.HasElements) {
                foreach (XElement ele in configXEle.Elements()) {
                    if (ele.Name.ToString().Equals("StandardColumns")) {
                        XElement configEle = configXEle.Element("StandardColumns");
                        configColumnsListXEle = configEle;
                        if (configEle != null && configEle.HasElements) {
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configEle.Elements().ToList()));
                            foreach (XElement colNameXEle in configEle.Elements()) {
                                // Only column elements with a ColumnColor child are collected for
                                // the color list.
                                if (colNameXEle.Element("ColumnColor") != null && colNameXEle.HasElements) {
                                    colorsColumnXEle.Add(colNameXEle);
                                }
                            }
                        } else {
                            // A StandardColumns element with no children falls back to the
                            // built-in list. Elements().Elements() steps from the root through
                            // StandardColumns to each Column.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    } else if (ele.Name.ToString().Equals("FormulaColumn")) {
                        XElement formulaEle = configXEle.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements) {
                            this.FormulaEle = formulaEle;
                        }
                    } else if (ele.Name.ToString().Equals("GroupByData")) {
                        // Each GroupByKeys or GroupByValues child overwrites the earlier list, so
                        // the last one of each name wins.
                        foreach (XElement Xele in ele.Elements()) {
                            if (Xele.Name.ToString().Equals("GroupByKeys")) {
                                this.keysList = gbh.GetKeysList(Xele);
                            } else if (Xele.Name.ToString().Equals("GroupByValues")) {
                                this.valuesList = gbh.GetValuesList(Xele);
                            }
                        }
                    } else if (ele.Name.ToString().Equals("Conditions")) {
                        this.conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            } else {
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

        }

        private void btnView_Click(object sender, RoutedEventArgs e) {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs the whole report pipeline: fetch, build rows, filter by conditions, optionally
        /// group, apply the formula, then bind to the grid. Any stage can be skipped when its
        /// configuration is empty.
        /// </summary>
        private void GetReportValuesWhenViewClick() {
            // Both date strings must be present before the database is queried; otherwise the else
            // branch tells the user which date is missing.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd)) {
                // The filter XML carries this report's menu id and the two dates in yyyyMMdd form.
                XElement xeleDate = _viewModel.GetReportFilterXElement(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SetPricesReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // An empty or null result from the stored procedure clears the grid instead of
                // parsing.
                string strData = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.FR_RPT_AllReportsCommon.ToString(), xeleDate, TalleTor.LandevelEnums.TransType.SetPricesReport.ToString());
                if (!string.IsNullOrEmpty(strData)) {
                    XElement masXele = XElement.Parse(strData);
                    // The formula element is given to row building here and is applied again
                    // further down, after grouping.
                    List<DynamicListingReportData> reportList = _viewModel.GetReportDataList(masXele, FormulaEle);
                    if (conditionsList.Count > 0) {
                        // The helper's result is cast back to the row type, so every item it
                        // returns must be a DynamicListingReportData, or the cast throws.
                        reportList = gbh.GetConditionsDataList(reportList, conditionsList).Cast<DynamicListingReportData>().ToList();
                    }
                    // Grouping needs a keys list and a non-empty values list. The detail rows are
                    // replaced only when the summary XML yields at least one Data element; for
                    // example, three Data elements give three summary rows. Otherwise the detail
                    // rows are kept.
                    if (keysList != null && valuesList != null && valuesList.Count > 0) {
                        masXele = gbh.GetSummaryDataList(reportList, keysList, valuesList);
                        List<XElement> summaryList = masXele.Elements("Data").ToList();
                        if (summaryList != null && summaryList.Count > 0) {
                            reportList = new List<DynamicListingReportData>();
                            foreach (XElement xele in summaryList) {
                                DynamicListingReportData reportDatas = _viewModel.GetReportData(xele);
                                reportList.Add(reportDatas);
                            }
                        }
                    }
                    if (FormulaEle != null) {
                        // Select is lazy, so the ToList call is what makes each row go through
                        // GetFormulaXeleData. The lambda returns the same row, so changes land on
                        // the objects in reportList.
                        var updates = reportList.Select(x => {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = reportList;
                    // Setting the source to null first makes the grid drop the previous rows
                    // before the new list is bound.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = classList;
                    // An empty result leaves the grid with no source rather than an empty list.
                    if (classList.Count == 0) {
                        this.dynamicReport.dgReport.ItemsSource = null;
                    }
                } else {
                    ClearReportData();
                }
            } else {
                // These checks read the date pickers, not the summary strings. Neither picked asks
                // for both dates, only From picked asks for To, and any other case asks for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue) {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                } else if (dpFromDate.SelectedDate.HasValue) {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select To Date.");
                } else {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
            }
        }

        #region IReport Implement

        /// <summary>
        /// Parses a fresh tree from the built-in definition of 20 columns (RNo 0 to 19) on each
        /// call. It serves as the fallback column set and as the column list for print, export,
        /// email, pivot, chart and saving settings.
        /// </summary>
        public XElement GetColumnXElementList() {
            string strCustomizeCol = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='WithEffective' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='2' Binding='OldPriceList' ColumnName='Old Price List' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='NewPriceList' ColumnName='New PriceList' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='UnitRateModifier' ColumnName='Unit Rate Modifier' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='UnitRateValue' ColumnName='Unit Rate Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='MRPModifier' ColumnName='MRP Modifier' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='MRPValue' ColumnName='MRP Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='DiscRateModifier' ColumnName='DiscRateModifier' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='DiscRateValue' ColumnName='Disc Rate Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/><Column RNo='11' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='12' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='Unitstr' ColumnName='Unit' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='CurrentUnitRate' ColumnName='Current Unit Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3'/><Column RNo='15' Binding='CurrentDiscRate' ColumnName='Current Disc Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3'/><Column RNo='16' Binding='CurrentMRP' ColumnName='Current MRP' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3'/><Column RNo='17' Binding='NewUnitRate' ColumnName='New Unit Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3'/><Column RNo='18' Binding='NewDiscRate' ColumnName='New Disc Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3'/><Column RNo='19' Binding='NewMRP' ColumnName='New MRP' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='3'/> </StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(strCustomizeCol);
        }
        public int ReportID { get; set; }
        public int ReportOptions() {
            return 1;
        }
        public bool ViewReport() {
            return true;
        }
        public void PrintDesign() {
            // The print designer gets three empty row objects rather than report data.
            NewPrintDesignHelper npds = new NewPrintDesignHelper(this._menuItemId, PrintMode.Normal.ToString());
            npds.PrintDesignProcess(new DynamicListingReportData(), new DynamicListingReportData(), new DynamicListingReportData(), PrintMode.Normal.ToString());
        }
        public bool PrintReport() {
            // Hands both the built-in columns and the stored configuration columns to the helper,
            // together with the formula, summary data and options panel.
            return ch.PrintMechanismForDevExpressReports(this._fmData.MenuItemId, this, this.dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport() {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele) {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_fmData.MenuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings() {
            // Returns true whatever the helper does, so callers cannot learn from this method
            // whether saving worked.
            ConfigHelperForTrans sch = new ConfigHelperForTrans();
            sch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport() { }
        public void ClearReport() {
            // Resets both pickers to the current date and time, then clears the grid.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData() {
            // Rebinds the options panel to the same summary data object and removes the grid's
            // rows.
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion
        public bool AdvPrintReport() {
            return ch.AdvancedPrintMechanismForDevExpressReports(_fmData.MenuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e) {
            // Builds the pivot from the built-in column list merged with the user's required
            // columns, not from the stored StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e) {
            // Same column source as the pivot, plus an empty row object for the chart helper.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicListingReportData());
        }
    }
}
