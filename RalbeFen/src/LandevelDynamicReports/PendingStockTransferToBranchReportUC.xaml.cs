/*
 * Shows pending inter-branch stock transfers as at a chosen date in a configurable DevExpress
 * grid. The constructor reads the saved report configuration and builds the grid columns, color
 * rules, formula columns, group-by keys and values, and conditions from it, falling back to the
 * built-in column layout. Clicking View fetches rows from a stored procedure. It then applies
 * formulas, filters by conditions, groups, and binds the result to the grid. Print, export, email,
 * pivot and chart hand that shared state, the summary data bound to spOptions and the built-in
 * layout to ConfigurationHelper.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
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
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports {
    public partial class PendingStockTransferToBranchReportUC : UserControl, IReport {
        #region Initialization
        /// <summary>
        /// Menu item data given to the constructor; it supplies MenuItemId and MenuItemName and is
        /// stored as the report grid's Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;

        int _menuItemId;

        /// <summary>
        /// Its _summaryData is the DataContext of spOptions and feeds print and export;
        /// ClearReportData replaces the whole view model, so spOptions must be rebound each time.
        /// </summary>
        InventoryListingReportViewModel _viewModel;
        Dictionary<string, string> filterDict;


        /// <summary>
        /// The list last bound to the grid; ClearReportData empties it.
        /// </summary>
        List<InventoryListingReportData> classList;

        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the configuration has a non-empty FormulaColumn section; while it stays
        /// null the View path skips the formula step.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values and filter conditions from the GroupByData and Conditions
        /// sections. They start as empty lists, so a configuration without these sections skips
        /// grouping and filtering instead of failing on null.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// Replaced with a "Columns" element inside ApplyingConfiguration before the constructor
        /// stores it in Tag, so Tag holds the replacement, not this initial element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        /// <summary>
        /// The StandardColumns element of the saved configuration, or null when there is none;
        /// print passes it alongside the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;

        TrailVersionHelper tvh;

        /// <summary>
        /// Columns the user must always see; merged with either the configured or the built-in
        /// columns wherever a column list is built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        MSGHelper msh;
        #endregion

        /// <summary>
        /// Runs the stored procedure that returns the report rows.
        /// </summary>
        DataConnHelper dch;

        /// <summary>
        /// Order matters: userRequiredColumnsList must be loaded before ApplyingConfiguration
        /// merges it into the columns, and spOptions can only be bound after _viewModel exists.
        /// </summary>
        public PendingStockTransferToBranchReportUC(LandevelMenuItemData fmData) {
            this.InitializeComponent();

            _fmData = fmData;

            _menuItemId = _fmData.MenuItemId;

            dch = new DataConnHelper();

            tvh = new TrailVersionHelper();

            _viewModel = new InventoryListingReportViewModel();
            classList = new List<InventoryListingReportData>();
            filterDict = new Dictionary<string, string>();

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();

            msh = new MSGHelper();

            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;

            dynamicReport.Tag = _fmData;

            this.Loaded += PendingStockTransferToBranchReportUC_Loaded;

            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Runs once the control is loaded into the visual tree, so focus can be applied to the
        /// option controls.
        /// </summary>
        private void PendingStockTransferToBranchReportUC_Loaded(object sender, RoutedEventArgs e) {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Calls neither InitializeComponent nor any helper constructor, so every field keeps its
        /// default value.
        /// </summary>
        public PendingStockTransferToBranchReportUC() {
        }

        #region Initial Loading

        public int ReportID {
            get;
            set;
        }

        #region Configuration

        /// <summary>
        /// Walks each child of the configuration root and picks a handler by element name.
        /// StandardColumns adds grid columns and collects color rules. FormulaColumn sets
        /// FormulaEle. GroupByData fills the key and value lists. Conditions fills conditionsList.
        /// Grid columns are added only in the StandardColumns branch or when the configuration is
        /// null or empty. A configuration holding other sections but no StandardColumns adds none.
        /// </summary>
        private void ApplyingConfiguration() {
            XElement configColumnsXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Started afresh so that only columns carrying color settings from this configuration
            // are kept.
            colorsColumnXEle = new XElement("Columns");

            if (configColumnsXEle != null && configColumnsXEle.HasElements) {
                foreach (XElement cxele in configColumnsXEle.Elements()) {
                    if (cxele.Name.ToString().Equals("StandardColumns")) {
                        XElement innercxele = configColumnsXEle.Element("StandardColumns");
                        // Stored even when it has no children; the print methods receive it as it
                        // is.
                        configColumnsListXEle = innercxele;

                        if (innercxele != null && innercxele.HasElements) {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, innercxele.Elements().ToList()));

                            foreach (XElement xele in innercxele.Elements()) {
                                // A column joins the color list only when it has a ColumnColor or
                                // RowColor child element.
                                if ((xele.Element("ColumnColor") != null || xele.Element("RowColor") != null) && xele.HasElements) {
                                    colorsColumnXEle.Add(xele);
                                }
                            }
                        }
                        else {
                            // An empty StandardColumns section falls back to the built-in layout.
                            // The double Elements() steps from the root, through StandardColumns,
                            // down to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    if (cxele.Name.ToString().Equals("FormulaColumn")) {
                        XElement innercxele = configColumnsXEle.Element("FormulaColumn");

                        if (innercxele != null && innercxele.HasElements) {
                            FormulaEle = innercxele;
                        }
                    }
                    // If GroupByKeys or GroupByValues appears more than once, the last occurrence
                    // wins, because each one replaces the list.
                    if (cxele.Name.ToString().Equals("GroupByData")) {
                        foreach (XElement innercxele in cxele.Elements()) {
                            if (innercxele.Name.ToString().Equals("GroupByKeys")) {
                                keysList = gbh.GetKeysList(innercxele);
                            }
                            else if (innercxele.Name.ToString().Equals("GroupByValues")) {
                                valuesList = gbh.GetValuesList(innercxele);
                            }
                        }

                    }
                    if (cxele.Name.ToString().Equals("Conditions")) {
                        conditionsList = gbh.GetConditionsDataList(cxele);
                    }
                }
            }
            else {
                // No saved configuration or an empty one: the grid is built from the built-in
                // layout merged with the user-required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion

        #endregion


        #region View

        /// <summary>
        /// Row and cell styles from the color rules are assigned before the data is fetched and
        /// bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e) {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);

            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Returns true without loading anything; data is fetched only through the View button.
        /// </summary>
        public bool ViewReport() {
            return true;
        }


        /// <summary>
        /// Needs the as-at date in the summary data. Rows are fetched, filled with formula values,
        /// filtered by conditions and then grouped, in that order, so grouping sees only rows that
        /// passed the conditions. The result replaces the grid's items.
        /// </summary>
        private void GetReportValuesWhenViewClick() {

            if (!string.IsNullOrEmpty(_viewModel._summaryData.AsAtDateAsyyyyMMdd)) {

                // The filter carries the picker's date string and the InterBranch pending type as
                // its integer value.
                XElement xele = _viewModel.GetPendingReportFilterXElement(dpAsAtDate.SeleDateAsStr, Convert.ToInt32(PendingType.InterBranch));

                // The procedure name and the Stock transaction type are passed as their enum
                // names, and each returned object is cast to InventoryListingReportData.
                List<InventoryListingReportData> resultList = dch.GetReportDataList(SPName.spGetPendingReportDataSet.ToString(), xele, TransType.Stock.ToString(), new InventoryListingReportData()).Cast<InventoryListingReportData>().ToList();

                if (resultList != null && resultList.Count > 0) {
                    if (FormulaEle != null) {
                        // ToList forces the lazy Select to run. The projected list is discarded,
                        // and GetFormulaXeleData fills formula values into each row in place.
                        resultList.Select(x => {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    if (conditionsList.Count > 0) {
                        resultList = gbh.GetConditionsDataList(resultList, conditionsList).Cast<InventoryListingReportData>().ToList();
                    }

                    // Grouping runs only when at least one value column is configured; keysList
                    // may still be empty.
                    if (keysList != null && valuesList != null && valuesList.Count > 0) {
                        resultList = gbh.GroupingTheGivenListByUsingKeysAndValues(resultList, keysList, valuesList, new InventoryListingReportData()).Cast<InventoryListingReportData>().ToList();
                    }

                    classList = resultList;
                    // Clearing ItemsSource first makes the grid rebind even when the same list
                    // object is assigned again.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions or grouping can remove every row. In that case the grid is
                    // cleared, but classList keeps the empty list.
                    if (classList.Count == 0) {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else {
                    // When the procedure returns no rows, the summary values and the grid are
                    // reset as well.
                    ClearReportData();
                }
            }
            else {
                // The stop message appears only when the picker has no date. If the picker has a
                // date but the summary string is empty, the click does nothing.
                if (!dpAsAtDate.SelectedDate.HasValue) {
                    msh.MessageBox(MessageType.Stop, "Please Select As At Date.");
                }
            }
        }

        #endregion


        #region Configurable Columns

        /// <summary>
        /// Builds the built-in column layout, parsing a new element on every call, so each caller
        /// gets its own copy. The TypeId attributes are filled from MstTypeId enum values as
        /// integers. Only RaisedQty and PendingQty have Total, GroupSum and TotalSum set to 1.
        /// </summary>
        public XElement GetColumnXElementList() {
            string colsXml = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' /><Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone) + "' /><Column RNo='8' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchLocation) + "' /><Column RNo='9' Binding='ToBranch' ColumnName='To Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' /><Column RNo='10' Binding='ToBranchZone' ColumnName='To Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone) + "' /><Column RNo='11' Binding='ToLocation' ColumnName='To Location' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchLocation) + "' /><Column RNo='12' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Employees) + "' /><Column RNo='13' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/><Column RNo='15' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='17' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='18' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='19' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='20' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='21' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='22' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='23' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='24' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='25' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='26' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.UOM) + "' /><Column RNo='27' Binding='RaisedQty' ColumnName='Transfer Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='28' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='29' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='30' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(colsXml);
        }


        #endregion


        #region Print

        public void PrintDesign() {
            // A print design helper for this menu item in normal print mode, given three blank
            // data instances.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Normal.ToString());
            pdh.PrintDesignProcess(new InventoryListingReportData(), new InventoryListingReportData(), new InventoryListingReportData(), PrintMode.Normal.ToString());
        }

        public bool PrintReport() {
            // Print gets both the built-in layout and the saved StandardColumns element, together
            // with the formulas, summary data and option panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport() {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #endregion


        #region Export

        public string ExportReport() {
            // Export uses the grid's current rows plus the summary data source and option panel
            // for the header and summary, titled with the menu item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele) {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        #endregion


        public bool SaveConfigSettings() {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();

            // Saves the grid's current layout against the menu item, using the built-in layout as
            // the column reference; the method reports true regardless of the outcome.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        public void RefreshReport() {
        }

        public void ClearReport() {
            // The date is reset to the current time before the data is cleared, so the option
            // panel shows today.
            dpAsAtDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }


        private void ClearReportData() {
            // A fresh view model resets every summary value. spOptions is rebound because it still
            // points at the old summary object.
            _viewModel = new InventoryListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            this.dynamicReport.dgReport.ItemsSource = null;
            this.classList.Clear();
        }

        public int ReportOptions() {
            return 1;
        }

        private void ClearandAddNewRowForReportDataGrid() {
            // Only clears the grid's items; classList and the summary data are left as they are.
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e) {
            // Pivot always starts from the built-in layout merged with the user-required columns,
            // not from the saved configuration.
            XElement colList = ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList());
            ch.PivotProcess(_fmData, colList, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e) {
            // Chart builds the same column list as pivot and also passes a blank data instance.
            XElement colList = ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList());

            ch.ChartProcess(_fmData, colList, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new InventoryListingReportData());
        }
    }
}
