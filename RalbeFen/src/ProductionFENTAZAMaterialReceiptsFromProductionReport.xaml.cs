/*
 * Builds a report of material receipts from production that covers a chosen date range, and
 * supplies the print, export, email, pivot and chart actions the hosting screen calls through
 * IReport. At construction it reads the stored report configuration to set up grid columns,
 * formula columns, group-by keys and values, and filter conditions. When no configuration is
 * stored, it uses a built-in default column layout. On View it builds an options element from the
 * dates and fetches rows through the stored-procedure helper. It then computes balance quantities,
 * applies formulas, filters, groups, and binds the result to the grid. The other report actions
 * hand the grid and the summary data to ConfigurationHelper methods.
 */
using PrivoLia.ProductionModels;
using GarlaRex;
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
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ProductionFENTAZAMaterialReceiptsFromProductionReport.xaml
    /// </summary>
    public partial class ProductionFENTAZAMaterialReceiptsFromProductionReport : UserControl, IReport
    {
        #region ==================================== Variables ===========================================
        /// <summary>
        /// Menu item this control was created for; its data drives configuration lookup, column
        /// selection and export titles, and it is also stored in the report control's Tag.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// classList holds the rows currently bound to the grid; it is replaced on each successful
        /// View and emptied by ClearReportData.
        /// </summary>
        ProductionProductionReportViewModel _viewModel; Dictionary<string, string> filterDict; List<ProductionProductionReportData> classList;
        ConfigurationHelper ch; DataConnHelper dch;
        /// <summary>
        /// Stays null unless the stored configuration has a non-empty FormulaColumn element; the
        /// View, print, export, pivot and chart paths all pass it along as is.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Start empty and are replaced by the GroupByData and Conditions sections of the
        /// configuration; grouping runs only when valuesList has items, and filtering only when
        /// conditionsList has items.
        /// </summary>
        List<string> keysList; List<string> valuesList; List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Holds the configured StandardColumns element even when it is empty; stays null when the
        /// configuration has none, and is then passed as null to print.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Fetched once at construction and merged with whichever column list is used, so later
        /// changes to the user's columns are not picked up until the control is rebuilt.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        MSGHelper msh;
        #endregion

        #region ==================================== Constructor ===========================================
        public ProductionFENTAZAMaterialReceiptsFromProductionReport(FusilMenuItemData fmData)
        {
            // The helpers and lists must exist before ApplyingConfiguration runs, because it reads
            // userRequiredColumnsList and replaces keysList, valuesList and conditionsList.
            InitializeComponent(); _fmData = fmData; _menuItemId = _fmData.MenuItemId; tvh = new TrailVersionHelper();
            _viewModel = new ProductionProductionReportViewModel(); classList = new List<ProductionProductionReportData>(); filterDict = new Dictionary<string, string>();
            keysList = new List<string>(); valuesList = new List<string>(); conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper(); dch = new DataConnHelper(); gbh = new ReportConfigGroupByHelper(); msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // The options panel is bound to the summary data, so the date pickers and any summary
            // values feed _viewModel._summaryData, which View and the print and export calls read.
            ApplyingConfiguration(); spOptions.DataContext = _viewModel._summaryData; Loaded += ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded;
            dynamicReport.Tag = _fmData;
        }

        #endregion

        #region ==================================== Events ===========================================
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from one: the row at index 0 shows "1" in its header.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion
        #region ==================================== Methods ===========================================
        /// <summary>
        /// Leaves every field at its default and does not call InitializeComponent; only the
        /// constructor that takes the menu item data builds the control and its helpers.
        /// </summary>
        public ProductionFENTAZAMaterialReceiptsFromProductionReport()
        {
        }

        /// <summary>
        /// Reads each top-level configuration element in turn. Grid columns are added only in the
        /// StandardColumns branch or in the no-configuration branch. A configuration whose children
        /// do not include StandardColumns therefore adds no columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configElementsXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configElementsXEle != null && configElementsXEle.HasElements)
            {
                foreach (var item in configElementsXEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // When StandardColumns exists but has no Column children, the built-in
                        // default layout is used in its place.
                        XElement stdColumnsEle = configElementsXEle.Element("StandardColumns"); configColumnsListXEle = stdColumnsEle;
                        if (stdColumnsEle != null && stdColumnsEle.HasElements) { dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColumnsEle.Elements().ToList())); }
                        else { dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList())); }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaEle = configElementsXEle.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements) { FormulaEle = formulaEle; }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child is
                        // ignored.
                        foreach (var groupByDataItem in item.Elements())
                        {
                            if (groupByDataItem.Name.ToString().Equals("GroupByKeys")) { keysList = gbh.GetKeysList(groupByDataItem); }
                            else if (groupByDataItem.Name.ToString().Equals("GroupByValues")) { valuesList = gbh.GetValuesList(groupByDataItem); }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions")) { conditionsList = gbh.GetConditionsDataList(item); }
                }
            }
            else
            {
                // No configuration, or one with no children, gives the default columns merged with
                // the user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a fresh tree on every call, so callers may change the result without affecting
        /// later calls. Reading Elements().Elements() on the result goes from the root through
        /// StandardColumns to the Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // The TypeId attributes of the Branch, Location, StorageBin and Unit columns take
            // their values from the enum at run time. The four quantity columns share the same RNo
            // and are the only ones set to total and group-sum. RefBillNo and RefBillDate start
            // hidden.
            string Xml = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "' /><Column RNo='6' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Location) + "' /><Column RNo='7' Binding='StorageBin' ColumnName='From Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='"+Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.StorageBin)+"'/><Column RNo='10' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='16' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Unit) + "' /><Column RNo='17' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='SizeSet' ColumnName='Size Set' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='20' Binding='WOQty' ColumnName='WO Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='20' Binding='RejectedQty' ColumnName='Rejected Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='20' Binding='ReceivedQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='20' Binding='BalQty' ColumnName='Bal Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(Xml);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both date strings on the view model must be non-empty before any data is fetched;
            // otherwise the user is shown which date is missing.
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The stored procedure receives <ReportData><Options MenuItemId FromDate
                // ToDate/></ReportData>, with the dates taken from the view model's string
                // properties.
                XElement optionsEle = new XElement("ReportData", new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionMaterialReceiptsFromProductionReport))
                    , new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd), new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd)));
                // Every returned item must be a ProductionProductionReportData, because Cast
                // throws on any other type.
                var list = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.USP_ProductionManagement.ToString(), optionsEle, TalleTor.LandevelEnums.TransType.ProductionMaterialReceiptsFromProductionOrderReport.ToString(), new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                if (list != null && list.Count > 0)
                {
                    // ToList forces the deferred Select to run, so each row is updated in place;
                    // without it the lambda would never execute. Example: Qty 100, RejectedQty 5,
                    // ReceivedQty 60 gives BalQty 35.
                    list.Select(x => { x.BalQty = x.Qty - x.RejectedQty - x.ReceivedQty; return x; }).ToList();
                    // Formulas run after BalQty is set, so a formula that reads BalQty sees the
                    // computed value.
                    if (FormulaEle != null) { list.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList(); }
                    // Filtering runs before grouping, so groups are built only from rows that pass
                    // the conditions.
                    if (conditionsList.Count > 0) { list = gbh.GetConditionsDataList(list, conditionsList).Cast<ProductionProductionReportData>().ToList(); }
                    if (keysList != null && valuesList != null && valuesList.Count > 0) { list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList(); }
                    classList = list;
                    // Nulling ItemsSource first detaches the previous list before the new one is
                    // bound.
                    dynamicReport.dgReport.ItemsSource = null; dynamicReport.dgReport.ItemsSource = classList;
                    // Filtering can remove every row, leaving an empty grid even though the fetch
                    // returned data.
                    if (classList.Count == 0) { ClearandAddNewRowForReportDataGrid(); }
                }
                else { ClearReportData(); }
            }
            else
            {
                // When one picker still has a value, the message names the other one. The check
                // above reads the view model strings, while these branches read the pickers.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null) { msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select From Date and To Date."); }
                else if (dpFromDate.SelectedDate != null) { msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select To Date."); }
                else { msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select From Date."); }
            }
        }

        public int ReportID { get; set; }
        public int ReportOptions()
        {
            // Reports this control's option type to the host.
            return (int)FusilEnums.ReportOptionsType.ReportOptions;
        }

        public bool ViewReport()
        {
            // Returns true without doing anything; data is loaded only through the View button.
            return true;
        }
        public void PrintDesign()
        {
            NewPrintDesignHelper printDesignHelperObj = new NewPrintDesignHelper(_menuItemId, PrintMode.PrintDesign.ToString());
            // Passes three new, empty data objects, so the print designer works from the row type
            // and not from the grid's rows.
            printDesignHelperObj.PrintDesignProcess(new ProductionProductionReportData(), new ProductionProductionReportData(), new ProductionProductionReportData(), PrintMode.PrintDesign.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default column layout and the configured columns element, which is
            // null when the configuration had no StandardColumns.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this,dynamicReport, GetColumnXElementList(), FormulaEle,configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid as bound together with the summary data source and values; the
            // exported file name or title comes from the menu item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not passed on; the email helper receives the same inputs as the
            // export.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans obj = new ConfigHelperForTrans();
            // Saves the grid's current layout against the default column list; this method returns
            // true whatever the helper does.
            obj.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }
        public void ClearReport()
        {
            // Both pickers are reset to the current date and time, and the data and summary are
            // then cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // Replacing the view model discards the old summary values, and the panel must be
            // rebound to the new summary object so that the pickers and print and export read it.
            _viewModel = new ProductionProductionReportViewModel(); spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // classList is emptied in place after the grid has been detached from it.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid; classList keeps the empty list just bound.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the default column layout merged with the user's required columns, not
            // the configured StandardColumns, and pivots the rows now bound to the grid.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart takes the same column list as the pivot, plus a blank row object that gives it
            // the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionProductionReportData());
        }
        public bool AdvPrintReport()
        {
            // Advanced print gets the configured columns element next to the default layout, but
            // no formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
