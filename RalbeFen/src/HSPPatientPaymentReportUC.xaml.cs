/*
 * Shows a date-filtered listing of patient receipts in a configurable grid, and routes print,
 * export, email, pivot, chart and layout-save requests to shared helpers. The constructor reads
 * the stored report configuration once. That configuration sets the grid columns, the coloured
 * columns, the formula element, the group-by keys and values, and the conditions; when it is
 * missing or has no children, the built-in default column layout is used. On View, rows are
 * fetched from a stored procedure for the selected dates, filtered by conditions, optionally
 * summarized by group-by, run through formulas and bound to the grid. The view model's summary
 * data is the options panel's DataContext and the source of the date filter, so it must be rebound
 * whenever the view model is replaced.
 */
using DevExpress.Xpf.Printing;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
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
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen {
	/// <summary>
	/// Interaction logic for HSPPatientPaymentReportUC.xaml
	/// </summary>
	public partial class HSPPatientPaymentReportUC : UserControl, IReport  {
        public int ReportID { get; set; }
        TalleTor.Constants.LandevelMenuItemData _fmData = null;
        int _menuItemId = 0;
        PrivoLia.HSPPatientReceiptsReportViewModel _viewModel = null;
        List<HSPPatientReceiptsReportData> classList = null;
        /// <summary>
        /// Starts as an empty "ColumnsData" element but is replaced with a "Columns" element by
        /// ApplyingConfiguration. After that it holds the configured columns that carry a
        /// ColumnColor child, and it feeds both cell styling and this control's Tag.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        ConfigurationHelper ch = null;
        /// <summary>
        /// The FormulaColumn element from the configuration when it has children, otherwise null;
        /// while null, the formula step after loading rows is skipped.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Group-by keys and values from the configuration. Both start empty, and summarizing
        /// happens only when valuesList has at least one entry.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        /// <summary>
        /// Conditions from the configuration; while this list is empty, the filter step on View is
        /// skipped.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// The StandardColumns element exactly as found in the configuration, or null when there is
        /// none; the print paths receive it alongside the default layout.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = null;
        /// <summary>
        /// Columns the user requires for this menu item; they are merged with the configured or
        /// default columns before being added to the grid.
        /// </summary>
        List<XElement> userRequiredColumnsList = null;
        DataConnHelper dch;
        MSGHelper msh;
        public HSPPatientPaymentReportUC(TalleTor.Constants.LandevelMenuItemData fmData) {
			InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new PrivoLia.HSPPatientReceiptsReportViewModel();
            classList = new List<PrivoLia.HSPPatientReceiptsReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Must be loaded before ApplyingConfiguration, which merges this list into every
            // column list it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration because that method swaps colorsColumnXEle for
            // a new element; assigning it earlier would tag the discarded one.
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Leaves every field at its initializer value and does not call InitializeComponent.
        /// </summary>
        public HSPPatientPaymentReportUC() {
        }
        /// <summary>
        /// Walks the top-level children of the stored configuration and dispatches on each name.
        /// StandardColumns sets the grid columns and collects coloured columns, FormulaColumn sets
        /// FormulaEle, GroupByData fills the key and value lists, and Conditions fills
        /// conditionsList; other names are ignored. A null or childless configuration falls back to
        /// the default layout from GetColumnXElementList.
        /// </summary>
        private void ApplyingConfiguration() {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xele != null) {
                if (xele.HasElements) {
                    foreach (var ele in xele.Elements()) {
                        if (ele.Name.ToString().Equals("StandardColumns")) {
                            XElement colsXEle = xele.Element("StandardColumns");
                            configColumnsListXEle = colsXEle;
                            if (colsXEle != null && colsXEle.HasElements) {
                                // The configured columns are merged with the user-required columns
                                // and added to the grid in one call.
                                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (from x in colsXEle.Elements() select x).ToList<XElement>()));
                                foreach (var col in colsXEle.Elements()) {
                                    // Only columns that carry a ColumnColor child are kept for
                                    // cell styling. In LINQ to XML, adding an element that already
                                    // has a parent adds a copy, so the configuration tree stays
                                    // intact.
                                    if (col.Element("ColumnColor") != null && col.HasElements) {
                                        colorsColumnXEle.Add(col);
                                    }
                                }
                            }
                            else {
                                // A StandardColumns element with no columns falls back to the
                                // default layout. The chained Elements() calls step from the root,
                                // through StandardColumns, down to the Column elements.
                                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (from x in GetColumnXElementList().Elements().Elements() select x).ToList<XElement>()));
                            }
                        }
                        else if (ele.Name.ToString().Equals("FormulaColumn")) {
                            XElement colsXEle = xele.Element("FormulaColumn");
                            if (colsXEle != null) {
                                if (colsXEle.HasElements) {
                                    FormulaEle = colsXEle;
                                }
                            }
                        }
                        else if (ele.Name.ToString().Equals("GroupByData")) {
                            // Only GroupByKeys and GroupByValues children are read here; if either
                            // one is absent, its list keeps its previous value.
                            foreach (var e in ele.Elements()) {
                                if (e.Name.ToString().Equals("GroupByKeys")) {
                                    keysList = gbh.GetKeysList(e);
                                }
                                else if (e.Name.ToString().Equals("GroupByValues")) {
                                    valuesList = gbh.GetValuesList(e);
                                }
                            }
                        }
                        else if (ele.Name.ToString().Equals("Conditions")) {
                            conditionsList = gbh.GetConditionsDataList(ele);
                        }
                    }
                }
                else {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (from x in GetColumnXElementList().Elements().Elements() select x).ToList<XElement>()));
                }
            }
            else {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (from x in GetColumnXElementList().Elements().Elements() select x).ToList<XElement>()));
            }
        }
        /// <summary>
        /// Returns the built-in default layout: a ReportConfigurationData root holding one
        /// StandardColumns element with 16 Column elements, RNo 0 to 15. Amount is the only column
        /// with Total, GroupSum and TotalSum set to 1, and VS, VN, UserName and Time are hidden.
        /// The string is parsed on every call, so each caller gets its own tree and changes to one
        /// tree do not affect another.
        /// </summary>
        public XElement GetColumnXElementList() {
            string str = " <ReportConfigurationData> " +
                                            "<StandardColumns>" +
                                            "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +
                                            "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                            "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                            "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                            "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                            "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                            "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                            "<Column RNo='7' Binding='Name' ColumnName='Name' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                            "<Column RNo='8' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                            "<Column RNo='9' Binding='RegId' ColumnName='RegId' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                            "<Column RNo='10' Binding='PatientAccount' ColumnName='Patient Account' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                            "<Column RNo='11' Binding='RefBillNo' ColumnName='Ref BillNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                            "<Column RNo='12' Binding='RefBillDate' ColumnName='Ref BillDate' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                            "<Column RNo='13' Binding='SalesAccount' ColumnName='Sales Account' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                            "<Column RNo='14' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='150' IsHidden='0'   Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
                                            "<Column RNo='15' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                            "</StandardColumns>" +
                                            " </ReportConfigurationData> ";
            return XElement.Parse(str);
        }
        #region cmd events
        private void btnView_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Cell styles are assigned from the coloured columns before the rows are loaded and
            // bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Runs the View pipeline: fetch, filter by conditions, optional group-by summary,
        /// formulas, then bind. It proceeds only when both date strings on the summary data are
        /// non-empty; otherwise it chooses a prompt based on the date pickers.
        /// </summary>
        private void GetReportValuesWhenViewClick() {
            if(!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd)) {
                    // The filter XML carries the menu item id and both dates in yyyyMMdd form.
                    XElement xEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.HSPPatientInvoiceReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                    string result = dch.GetResultFromDataBase(SPName.USP_S_HSPPatientReceipts.ToString(), xEle, TransType.Select.ToString());
                    // An empty result from the stored procedure clears the whole report, including
                    // the view model, not just the grid.
                    if(!string.IsNullOrEmpty(result)) {
                        XElement xele = XElement.Parse(result);
                        List<HSPPatientReceiptsReportData> list = _viewModel.GetReportDataList(xele, FormulaEle);
                        // Conditions are applied to the raw rows before grouping, so the summary
                        // only covers rows that pass them.
                        if (conditionsList.Count > 0) {
                            list = gbh.GetConditionsDataList(list,conditionsList).Cast<HSPPatientReceiptsReportData>().ToList();
                        }

                        if (keysList != null && valuesList != null) {
                            // Grouping runs only when value columns are configured. The summary
                            // comes back as XML, and each of its Data elements becomes one new
                            // row; if there are no Data elements, the filtered, ungrouped list is
                            // kept.
                            if (valuesList.Count > 0) {
                                xele = gbh.GetSummaryDataList(list, keysList, valuesList);
                                List<XElement> eleList = xele.Elements("Data").ToList();
                                if (eleList != null) {
                                    if (eleList.Count > 0) {
                                        list = new List<HSPPatientReceiptsReportData>();
                                        foreach (XElement ele in eleList) {
                                            HSPPatientReceiptsReportData data = _viewModel.GetReportData(ele);
                                            list.Add(data);
                                        }
                                    }
                                }
                            }
                        }
                        // Summary rows are new objects built from XML, so formulas are applied
                        // again here. ToList forces the lazy Select to run; without it,
                        // GetFormulaXeleData would never be called.
                        if (FormulaEle != null) {
                            list.Select(x => {
                                ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }
                        classList = list;
                        // Setting ItemsSource to null first makes the grid rebind even when the
                        // same list instance is assigned again.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                        // When the result list is empty, the grid is left with no source at all
                        // rather than an empty one.
                        if(classList.Count == 0) {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else {
                        ClearReportData();
                    }
            }
            else {
                // For example, with only From Date picked the user is asked for To Date, and with
                // only To Date picked the user is asked for From Date.
                if(!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue) {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if(dpFromDate.SelectedDate.HasValue) {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
            }
        }
        /// <summary>
        /// Only detaches the grid's source; classList and the view model are left unchanged.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid() {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion
        private void btnPivot_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Pivot always works from the default layout merged with the user-required columns,
            // not from the configured StandardColumns. It also receives the grid, the summary data
            // and the formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (from x in GetColumnXElementList().Elements().Elements() select x).ToList<XElement>()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(),FormulaEle);
        }
        private void btnChart_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Takes the same inputs as the pivot, plus an empty HSPPatientReceiptsReportData
            // instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (from x in GetColumnXElementList().Elements().Elements() select x).ToList<XElement>()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new HSPPatientReceiptsReportData());
        }
        #region default methods
        /// <summary>
        /// Fixed values reported to the host through IReport.
        /// </summary>
        public int ReportOptions() {
            return 1;
        }
        public bool ViewReport() {
            return true;
        }
        public void PrintDesign() {
            // The print designer is opened in portrait mode with three blank data instances.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Portrait.ToString());
            pdh.PrintDesignProcess(new PrivoLia.HSPPatientReceiptsReportData(), new PrivoLia.HSPPatientReceiptsReportData(), new PrivoLia.HSPPatientReceiptsReportData(), PrintMode.Portrait.ToString());
        }
        public bool PrintReport() {
            // Print, advanced print, export and email each hand the report or grid, the default
            // layout and the options panel to ConfigurationHelper and return its result.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport() {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport() {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele) {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Hands the current grid layout and the default columns to ConfigHelperForTrans, and
        /// returns true once that call completes.
        /// </summary>
        public bool SaveConfigSettings() {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport() {
        }
        public void ClearReport() {
            // Both pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Replaces the view model, so its summary data starts fresh. spOptions must be rebound to
        /// the new summary data; otherwise the panel would keep editing the discarded one while
        /// GetReportValuesWhenViewClick reads the dates from the new one.
        /// </summary>
        private void ClearReportData() {
            _viewModel = new PrivoLia.HSPPatientReceiptsReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        #endregion
    }
}
