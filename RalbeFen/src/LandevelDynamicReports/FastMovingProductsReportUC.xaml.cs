/*
 * Provides a WPF report control that loads a product sales report for a date range and a Top
 * count, then shows it in a dynamic grid. The constructor reads the saved configuration for the
 * menu item, which fills the grid columns, the colour rules, the formula element, the group-by
 * keys and values and the filter conditions. Clicking View fetches rows through a stored-procedure
 * helper and filters, groups and applies formulas to them, in that order, using that
 * configuration. The IReport members hand the same grid, summary data and column XML to shared
 * helpers for printing, export, email and layout saving.
 */
using PrivoLia.ReportsModel;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using GarlaRex;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for FastMovingProductsReportUC.xaml
    /// </summary>
    public partial class FastMovingProductsReportUC : UserControl, IReport
    {
        #region Variables
        /// <summary>
        /// Menu item this report was opened from. Its MenuItemId picks the configuration, the
        /// Options block and the transaction type sent with each query.
        /// </summary>
        LandevelMenuItemData _fmData;
        ItemWiseExecutiveWiseSalesReportViewModel _viewModel;

        Dictionary<string, string> filterDict;

        List<ItemWiseExecutiveWiseSalesReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;

        /// <summary>
        /// Formula configuration; it stays null unless the saved configuration has a non-empty
        /// FormulaColumn element.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values. Grouping only runs when valuesList is non-null and non-empty.
        /// </summary>
        List<string> keysList, valuesList;

        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element. It stays null when the configuration has none and is
        /// passed as-is to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;
        MSGHelper msh;

        int _menuItemId = 0;

        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Holds column elements that carry colour rules. ApplyingConfiguration replaces this
        /// initial element with a new "Columns" element before any reader sees it.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        #endregion 

        public FastMovingProductsReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new ItemWiseExecutiveWiseSalesReportViewModel();
            classList = new List<ItemWiseExecutiveWiseSalesReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            // The user-required column list must exist before ApplyingConfiguration, because every
            // column-building branch there merges it with the default or configured columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the option panel to the summary object whose FromDateAsyyyyMMdd,
            // ToDateAsyyyyMMdd and Top values the View handler reads.
            this.spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += FastMovingProductsReportUC_Loaded;
            this.dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration, so Tag refers to the rebuilt colour element
            // and not to the field's initial one.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Does not call InitializeComponent or create the helpers, so an instance built this way
        /// has null collections, helpers and XAML elements.
        /// </summary>
        public FastMovingProductsReportUC()
        {
        }

        private void FastMovingProductsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded, once spOptions is part of the loaded control.
            ch.ControlFocusApplying(spOptions);
        }

        #region Methods
        private void ApplyingConfiguration()
        {

            // With no configuration, or an empty one, the else branch builds the grid from the
            // default columns in GetColumnXElementList.
            var configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {

                // Each top-level child is handled by name; children with other names are ignored.
                // The grid columns are added only when a StandardColumns element is present.
                foreach (var item in configXEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        var xele = configXEle.Element("StandardColumns");
                        configColumnsListXEle = xele;
                        if (xele != null && xele.HasElements)
                        {
                            // Configured columns are merged with the user-required columns before
                            // the grid builds them.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, xele.Elements().ToList()));

                            foreach (var colorParts in xele.Elements())
                            {
                                // Only columns with a ColumnColor or RowColor child are kept. They
                                // are later handed to AssignRowAndCellStyle on each View click.
                                if ((colorParts.Element("ColumnColor") != null || colorParts.Element("RowColor") != null)
                                    && colorParts.HasElements)
                                {
                                    colorsColumnXEle.Add(colorParts);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns exists but is empty, so the grid falls back to the
                            // default column set.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var xele = configXEle.Element("FormulaColumn");
                        if (xele != null && xele.HasElements)
                        {
                            FormulaEle = xele;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are read separately, so a GroupByData element with only
                        // one of them leaves the other list as it was before.
                        foreach (XElement groupbyXE in item.Elements())
                        {
                            if (groupbyXE.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupbyXE);
                            }
                            else if (groupbyXE.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupbyXE);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a new tree on each call from a fixed layout of ten Column elements under
        /// ReportConfigurationData/StandardColumns. That is why callers use Elements().Elements()
        /// to reach the columns. Only Qty and Gross have Total, GroupSum and TotalSum set to 1. The
        /// Brand, Category and Sub Category columns get a TypeId taken from the MstTypeId enum.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlData = " <ReportConfigurationData>" +
                " <StandardColumns>" +
                "<Column RNo='1' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                "<Column RNo='2' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='3' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='4' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='5' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='6' Binding='ProductBrand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Product_Brand).ToString() + "'/>" +
                " <Column RNo='7' Binding='ProductCategory' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Product_Category).ToString() + "'/>" +
                " <Column RNo='8' Binding='ProductSubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Product_Sub_Category).ToString() + "'/>" +
                " <Column RNo='9' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                "<Column RNo='10' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                "</StandardColumns>" +
                "</ReportConfigurationData>";
            var xe = XElement.Parse(xmlData);
            return xe;
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are applied before the data is loaded, so the colour rules are
            // in place when the grid receives its new items.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // The query runs only when both formatted dates are present. Otherwise the else branch
            // shows a warning based on the date pickers.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)
                && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Request element for the stored procedure, carrying the date range, Top count and
                // a From_Menu_Item TypeId.
                XElement _xeleReportData = new XElement("ReportData",
                    new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd), new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("Top", _viewModel._summaryData.Top), new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.From_Menu_Item)));

                // The DayWise menu items add an Options block listing the Item Wise and Item
                // Category Wise menu ids. The ExecutiveWise items list only the ExecutiveWise
                // sales menu id, and any other menu item adds no Options.
                if (_fmData.MenuItemId == Convert.ToInt32(MenuItemId.DayWise_ItemWise_Sales_Report)
                    || _fmData.MenuItemId == Convert.ToInt32(MenuItemId.DayWise_Item_Wise_Sales_Report_With_Sales_Tax))
                {
                    XElement _xele = new XElement("Options",
                        new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Item_Wise_Sales_Report))),
                        new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Item_Category_Wise_Sales_Report))));
                    _xeleReportData.Add(_xele);
                }
                else if (_fmData.MenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.ExecutiveWise_ItemWise_Sales_Report)
                    || _fmData.MenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.Executive_ItemWise_Sales_Report_With_Sales_Tax))
                {
                    XElement _xele = new XElement("Options",
                       new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.ExecutiveWise_Sales_Report))));
                    _xeleReportData.Add(_xele);
                }

                var data = new List<ItemWiseExecutiveWiseSalesReportData>();
                // Only the two plain DayWise and ExecutiveWise item-wise menus use the plain
                // transaction type; every other menu item uses the With_Sales_Tax one. For
                // example, DayWise_Item_Wise_Sales_Report_With_Sales_Tax sends two MenuItemData
                // entries and the sales-tax transaction type.
                if (_fmData.MenuItemId == Convert.ToInt32(MenuItemId.DayWise_ItemWise_Sales_Report)
                    || _fmData.MenuItemId == Convert.ToInt32(LandevelEnums.MenuItemId.ExecutiveWise_ItemWise_Sales_Report))
                    data = ((List<object>)dch.GetReportDataList(LandevelEnums.SPName.GetAllReports.ToString(), _xeleReportData, LandevelEnums.TransType.ExecutiveWiseItemWiseSalesReport.ToString(), new ItemWiseExecutiveWiseSalesReportData()))
                            .Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();
                else
                    data = ((List<object>)dch.GetReportDataList(LandevelEnums.SPName.GetAllReports.ToString(), _xeleReportData, LandevelEnums.TransType.ExecutiveWiseItemWiseSalesReport_With_Sales_Tax.ToString(), new ItemWiseExecutiveWiseSalesReportData()))
                            .Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();

                if (data != null && data.Count > 0)
                {
                    // Conditions filter the rows before grouping, so grouping sees only rows that
                    // passed the conditions.
                    if (conditionsList.Count > 0)
                    {
                        data = ((List<object>)gbh.GetConditionsDataList(data, conditionsList))
                                .Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        data = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(data, keysList, valuesList, new ItemWiseExecutiveWiseSalesReportData()))
                                .Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run. Without it the lambda would never
                        // execute and no formula values would be set. The result is discarded
                        // because each row is updated in place.
                        data.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = data;
                    // Clearing ItemsSource first makes the grid rebind even when the same list
                    // instance is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions or grouping can reduce a non-empty result to zero rows. That case
                    // takes this branch rather than ClearReportData, so the summary view model is
                    // kept.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // With no rows returned, the grid, the list and the summary view model are all
                    // reset.
                    ClearReportData();
                }
            }
            else
            {
                // Checks the picker values rather than the summary strings. With neither date
                // picked it asks for both. With only From set it asks for To, and in every other
                // case it asks for From.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                else if (dpFromDate.SelectedDate.HasValue)
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select To Date.");
                else
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date.");
            }
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart work from the default columns merged with the user-required ones,
            // not from the saved StandardColumns. GetColumnXElementList is parsed twice here,
            // giving two separate trees.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                    dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                   dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesPartyWiseReportsData());
        }

        #endregion

        #region Interface Implementation

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Tells the report host to use the New print mode; PrintDesign uses the same mode.
            return (int)PrintMode.New;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper nPDh = new NewPrintDesignHelper(_menuItemId, PrintMode.New.ToString());
            // Empty data instances are passed for all three data arguments, so the designer works
            // from the data type and not from loaded rows.
            nPDh.PrintDesignProcess(new ItemWiseExecutiveWiseSalesReportData(), new ItemWiseExecutiveWiseSalesReportData(), new ItemWiseExecutiveWiseSalesReportData(), PrintMode.New.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default column tree and the saved StandardColumns element, which is
            // null when none was configured.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(),
                FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(),
                configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(),
                FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not used; the email helper gets the same grid, summary and
            // column data as ExportReport.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(),
                FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            RalbeFen.Helpers.ConfigHelperForTrans cht = new RalbeFen.Helpers.ConfigHelperForTrans();
            // Layout saving runs through ConfigHelperForTrans with the default column tree. The
            // method reports success whatever the helper does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to today, then the results and the summary are cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model gives fresh summary values. The panel is rebound to it because the
            // old DataContext still points to the previous summary object.
            _viewModel = new ItemWiseExecutiveWiseSalesReportViewModel();
            this.spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Runs after the grid is detached, so the grid never shows the emptied list.
            classList.Clear();
        }

        #endregion

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Unlike ClearReportData, this leaves classList and the summary view model unchanged.
            dynamicReport.dgReport.ItemsSource = null;
        }
    }
}
