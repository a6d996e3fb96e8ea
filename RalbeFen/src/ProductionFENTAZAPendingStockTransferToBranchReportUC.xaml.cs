/*
 * Builds a report control that lists pending stock transfers to branches. On construction it reads
 * the stored layout for its menu item, or falls back to a built-in column list, and adds those
 * columns to the report grid. Setup also keeps the formula element, conditions, group-by keys and
 * values, and the configured column element in fields, so it must run before any report action.
 * When View is clicked it fetches rows for the chosen date range, applies formulas, condition
 * filtering and grouping in that order, and binds the result to the grid. Print, export, email,
 * pivot and chart then read that grid and the shared fields.
 */
namespace RalbeFen
{
    using PrivoLia.ReportsModel;
    using GarlaRex;
    using GarlaRex.Helpers;
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using TalleTor.Rules;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;
    using GarlaRex.ControlFactory;
    using RalbeFen.Helpers;
    /// <summary>
    /// Interaction logic for ProductionFENTAZAPendingStockTransferToBranchReportUC.xaml
    /// </summary>
    public partial class ProductionFENTAZAPendingStockTransferToBranchReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu data passed in: the source of the menu id and name used by every helper call, and
        /// stored as the grid's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Its _summaryData is bound to spOptions and supplies the date strings checked before
        /// fetching; ClearReportData replaces the whole object.
        /// </summary>
        private InventoryListingReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid. Each successful View replaces the list and
        /// ClearReportData empties it.
        /// </summary>
        List<InventoryListingReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// FormulaColumn element from the stored configuration. It stays null when the
        /// configuration has none or the element is empty; null skips the formula step and is
        /// passed on as is to print and export.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys, filled from GroupByKeys. Grouping runs only when valuesList is non-empty,
        /// so these start empty and grouping is skipped without configuration.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Starts empty, so condition filtering is skipped unless the configuration has a
        /// Conditions node.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the stored configuration. It is kept even when empty and
        /// stays null when no such node exists.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;

        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user chose, loaded once and merged with a default column list wherever grid
        /// columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;

        public ProductionFENTAZAPendingStockTransferToBranchReportUC(LandevelMenuItemData fmData)
        {
            // InitializeComponent must come first, because dynamicReport, spOptions and the date
            // pickers it creates are used below.
            InitializeComponent();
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
            // Loaded before ApplyingConfiguration, because each column merge in that method reads
            // this list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();

            // Binding the summary data lets the date fields and options panel write into the view
            // model that View later checks.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// Creates the control without calling InitializeComponent and without setting any helper,
        /// list or view model field.
        /// </summary>
        public ProductionFENTAZAPendingStockTransferToBranchReportUC()
        {
        }
       
        private void ApplyingConfiguration()
        {
            // Reads the saved report configuration for this menu item. A null or childless result
            // falls to the built-in columns in the else branch.
            XElement configurationData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configurationData != null && configurationData.HasElements)
            {
                // Each child is handled by its name and unknown names are ignored, so the order of
                // nodes in the configuration does not matter.
                foreach (var node in configurationData.Elements())
                {
                    if (node.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the node being
                        // visited when the configuration holds just one.
                        XElement standradColumns = configurationData.Element("StandardColumns");
                        // Kept before the emptiness check, so print paths receive the element even
                        // when it has no columns.
                        configColumnsListXEle = standradColumns;
                        if (standradColumns != null && standradColumns.HasElements)
                        {

                            // Stored columns merged with the user's required columns form the grid
                            // layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standradColumns.Elements().ToList()));
                        }
                        else
                        {
                            // An empty StandardColumns node falls back to the built-in list. The
                            // first Elements() yields the StandardColumns node and the second
                            // yields its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList()));
                        }
                    }
                    else if (node.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumns = configurationData.Element("FormulaColumn");
                        if (formulaColumns != null && formulaColumns.HasElements)
                        {
                            // Kept only when it has children, so an empty FormulaColumn node
                            // leaves FormulaEle null.
                            FormulaEle = formulaColumns;
                        }
                    }
                    else if (node.Name.ToString().Equals("GroupByData"))
                    {
                        // A missing GroupByKeys or GroupByValues child leaves the matching list as
                        // it was, which is empty after construction.
                        foreach (var innerNode in node.Elements())
                        {
                            if (innerNode.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(innerNode);
                            }
                            else if (innerNode.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(innerNode);
                            }
                        }
                    }
                    else if (node.Name.ToString().Equals("Conditions"))
                    {
                        // The parsed conditions are later used to filter fetched rows before
                        // grouping.
                        conditionsList = gbh.GetConditionsDataList(node);
                    }
                }
            }
            else
            {
                // No configuration, or a root with no children, builds the grid from the built-in
                // columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList()));
            }
        }


        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();

        }

        private void GetReportValuesWhenViewClick()
        {

            // Fetching needs both date strings from the bound summary data; otherwise a warning is
            // chosen in the else branch.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is built from the pickers' date strings and the integer value of the
                // StockTransferToBranch pending type.
                XElement xele = _viewModel.GetPendingReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr, Convert.ToInt32(PendingType.StockTransferToBranch));
                // The helper returns general objects. Cast throws InvalidCastException if any item
                // is not InventoryListingReportData, and ToList makes a list the later steps can
                // reassign.
                List<InventoryListingReportData> reportsList = dch.GetReportDataList(SPName.PendingReportData.ToString(), xele, TransType.StockTransfer.ToString(), new InventoryListingReportData()).Cast<InventoryListingReportData>().ToList();
                // A null or empty fetch resets the summary and clears the grid instead of binding.
                if (reportsList != null && reportsList.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // ToList forces the formula call on every row. The same row objects are
                        // returned, so any values the call sets on a row are seen through
                        // reportsList.
                        List<InventoryListingReportData> formulaList = reportsList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    // Filtering runs before grouping, so grouped totals cover only rows that pass
                    // the conditions.
                    if (conditionsList.Count > 0)
                    {
                        reportsList = gbh.GetConditionsDataList(reportsList, conditionsList).Cast<InventoryListingReportData>().ToList();
                    }
                    // Grouping needs a non-empty values list; an empty keys list still groups when
                    // values exist.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        reportsList = gbh.GroupingTheGivenListByUsingKeysAndValues(reportsList, keysList, valuesList, new InventoryListingReportData()).Cast<InventoryListingReportData>().ToList();
                    }
                    classList = reportsList;
                    // Setting the source to null first makes the grid drop the previous list
                    // before the new one is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can remove every fetched row. The grid is then
                    // unbound, but the summary data is kept, unlike in ClearReportData.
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

                // The message depends on the pickers: neither set asks for both, From set asks for
                // To, and otherwise asks for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Built-in column layout used as a fallback and as the reference list for print, export,
        /// pivot, chart and layout saving. Each Column maps a data property (Binding) to a heading,
        /// type, width, hidden flag, total flags and PivotType. Only RaisedQty and PendingQty set
        /// Total, GroupSum and TotalSum to 1. TypeId is the integer value of a MstTypeId member for
        /// the branch, zone, executive and unit columns. The string is parsed again on every call,
        /// so each caller gets a new tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string strXele = "<ReportConfigurationData> " +
                                          "<StandardColumns>" +
"<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
"<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='4' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='5' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' />" +
"<Column RNo='6' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone).ToString() + "' />" +
"<Column RNo='7' Binding='ToBranch' ColumnName='To Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' />" +
"<Column RNo='8' Binding='ToBranchZone' ColumnName='To Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone).ToString() + "' />" +
"<Column RNo='9' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "' />" +
"<Column RNo='10' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='11' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
"<Column RNo='12' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='13' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='14' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='15' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='16' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='17' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='18' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='19' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='20' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='21' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='22' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Unit).ToString() + "' />" +
"<Column RNo='23' Binding='RaisedQty' ColumnName='Transfer Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
"<Column RNo='24' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
"<Column RNo='25' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='26' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +


                                          "</StandardColumns>" +
                                         
                                          "</ReportConfigurationData>  ";
            // XElement.Parse throws XmlException if the markup is malformed; the whitespace after
            // the root element is allowed.
            return XElement.Parse(strXele);
        }
        public int ReportID { get; set; }
        /// <summary>
        /// IReport member that returns the fixed value 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }
        /// <summary>
        /// IReport member that returns true without doing any work; rows are loaded only from the
        /// View button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // Passes three new, empty data objects rather than loaded rows, so print design does
            // not depend on a report having been viewed.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Report.ToString());
            pdh.PrintDesignProcess(new InventoryListingReportData(), new InventoryListingReportData(), new InventoryListingReportData(), ValdaVio.PrintMode.Report.ToString());
        }
        public bool PrintReport()
        {
            // Passes both the built-in column list and the configured columns element; the latter
            // is null when the configuration had no StandardColumns node.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // The export reads the grid as it is currently bound, so it reflects the last View or
            // clear.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            // The xele argument is not passed on; the helper receives the menu id, grid, summary
            // data and column definitions.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cfh = new ConfigHelperForTrans();
            // Saves the layout from the grid's current state against the built-in column list and
            // returns true whatever the helper does.
            cfh.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }


        /// <summary>
        /// Resets both pickers to today and then clears the loaded rows and summary.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model resets the summary values. spOptions must be rebound, or it would
            // keep editing the old object that View no longer reads.
            _viewModel = new InventoryListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            // The grid is unbound before classList is cleared, so clearing the list does not
            // change rows still on screen.
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only the grid's source is dropped; classList and the summary data are left as they
            // are.
            dynamicReport.dgReport.ItemsSource = null;
        }


        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot columns come from the built-in list merged with the user's columns, not from
            // the stored layout, and use the grid's current rows.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same merged built-in columns as pivot, plus an empty data object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().ToList().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle,new InventoryListingReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print takes the configured columns element, which may be null, alongside
            // the built-in list, but no formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
