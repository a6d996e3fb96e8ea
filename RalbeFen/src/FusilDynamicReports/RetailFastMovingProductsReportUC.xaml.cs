/*
 * Drives a WPF report screen that lists fast-moving retail products for a date range, with or
 * without stock, in a dynamic grid. At construction it reads the saved configuration for the menu
 * item: grid columns (falling back to a built-in 15-column layout), colored columns, a formula
 * column, group-by keys and values, and row conditions. The View button checks both dates and
 * queries the report stored procedure with a ReportData filter element. It then filters the rows
 * by the conditions, groups them, applies the formula and binds the result. Print, export, email,
 * pivot and chart requests go to ConfigurationHelper with the same column layout and formula
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using TalleTor.Constants;
using PrivoLia.ReportsModel;
using TalleTor.Helpers;
using System.Xml.Linq;
using GarlaRex.Helpers;
using TalleTor.FusilEnums;
using GarlaRex;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    /// Interaction logic for RetailFastMovingProductsReportUC.xaml
    /// </summary>
    public partial class RetailFastMovingProductsReportUC : UserControl, TalleTor.Rules.IReport
    {
        /// <summary>
        /// Copy of the menu item id taken from the FusilMenuItemData at construction; the print,
        /// email and print-design paths use it.
        /// </summary>
        int _menuItemId = 0;
        FusilMenuItemData _fmData;
        ItemWiseExecutiveWiseSalesReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<ItemWiseExecutiveWiseSalesReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        XElement FormulaEle;
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration, so the initial
        /// "ColumnsData" element is never the one handed to the grid or the Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Group-by keys and values from the GroupByData configuration; grouping runs on View only
        /// when valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row conditions from the Conditions configuration; on View they are applied before
        /// grouping, so they see ungrouped rows.
        /// </summary>
        List<PrivoLia.ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Set to the configured StandardColumns element and stays null when the configuration has
        /// none; passed to the print paths.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        GarlaRex.MSGHelper msh;
        List<XElement> userRequiredColumnsList;
        public RetailFastMovingProductsReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new ItemWiseExecutiveWiseSalesReportViewModel();
            classList = new List<ItemWiseExecutiveWiseSalesReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<PrivoLia.ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new GarlaRex.MSGHelper();
            //Getting user Required Columns
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Runs before the Tag assignment below because it replaces colorsColumnXEle, so the
            // Tag receives the filled element.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += FastMovingProductsReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Leaves the component tree and every helper field unset, so members that touch the grid
        /// or helpers cannot be used on an instance built this way.
        /// </summary>
        public RetailFastMovingProductsReportUC()
        {
        }

        void FastMovingProductsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Deferred to Loaded so focus is applied once the options panel is part of the visual
            // tree.
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Applying Configuration Logic for Dynamic Data Grid
        /// </summary>
        private void ApplyingConfiguration()
        {
            // A null or childless result falls through to the else branch, which shows the
            // built-in default columns.
            XElement con = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (con != null && con.HasElements)
            {
                // Children are matched by name, so their order in the configuration does not
                // matter. If there are children but no StandardColumns element, no grid columns
                // are added here.
                foreach (var col in con.Elements())
                {
                    if (col.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement stanColumns = con.Element("StandardColumns");
                        configColumnsListXEle = stanColumns;
                        // An empty StandardColumns element is treated like a missing configuration
                        // and the built-in default columns are used.
                        if (stanColumns != null && stanColumns.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stanColumns.Elements().ToList()));
                            foreach (var scol in stanColumns.Elements())
                            {
                                // Collects every configured column with a ColumnColor child;
                                // btnView_Click later styles grid cells from this set. A column
                                // that already has a parent is cloned by LINQ to XML when it is
                                // added, so the configuration tree is left unchanged.
                                if (scol.Element("ColumnColor") != null && scol.HasElements)
                                {
                                    colorsColumnXEle.Add(scol);
                                }
                            }
                        }
                        else
                        {
                            // Elements().Elements() walks ReportConfigurationData to
                            // StandardColumns to each Column, giving the flat list of 15 default
                            // Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (col.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement forEle = con.Element("FormulaColumn");
                        if (forEle != null && forEle.HasElements)
                        {
                            // Stays null when no formula is configured; View and the print and
                            // export paths check or pass this value.
                            FormulaEle = forEle;
                        }
                    }
                    else if (col.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var group in col.Elements())
                        {
                            if (group.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(group);
                            }
                            else if (group.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(group);
                            }
                        }
                    }
                    else if (col.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(col);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #region IReport implementation
        /// <summary>
        /// Builds the default layout of 15 columns. Product (RNo 1), Qty (14) and Gross (15) are
        /// visible, Qty and Gross have totals and group sums, and RNo 2 to 13 are hidden. TypeId
        /// values come from the MstTypeId enum as integers.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string colXml = @" <ReportConfigurationData>
 <StandardColumns><Column RNo='1' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/><Column RNo='2' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='ProductBrand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Brand) + "'/> " +
            "<Column RNo='7' Binding='ProductCategory' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Category) + "'/> " +
            "<Column RNo='8' Binding='ProductSubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.SubCategory) + "'/> " +
            "<Column RNo='9' Binding='ProductType' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Type) + "'/> " +
            "<Column RNo='10' Binding='ProductSubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.SubType) + "'/> " +
            "<Column RNo='11' Binding='ProductStyle' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Style) + "'/> " +
            "<Column RNo='12' Binding='ProductVariant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Variant) + "'/> " +
            "<Column RNo='13' Binding='StyleNo' ColumnName='Style No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='15' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/></StandardColumns>" +
            "</ReportConfigurationData>";
            // The string is parsed on every call, so each caller gets a separate tree; the pivot
            // and chart handlers parse it twice per click.
            return XElement.Parse(colXml);
        }
        #endregion

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colors are applied before the data is loaded, using the colored columns
            // gathered at construction.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// use Button Click
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both formatted date strings must be non-empty; otherwise the else branch reports
            // which date picker is still empty.
            if (string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) == false && string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) == false)
            {

                // The filter element sent to the stored procedure carries the two dates, the Top
                // count from the options panel and the PartyType type id.
                XElement filters = new XElement("ReportData",
                                        new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                                        new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                                        new XAttribute("Top", _viewModel._summaryData.Top),
                                        new XAttribute("TypeId", Convert.ToInt32(MstTypeId.PartyType))
                                        );
                //For Runtime Options (Stock & Without Stock) 
                if (_fmData.MenuItemId == Convert.ToInt32(MenuItemId.RetailFastMovingProductsWithStockReport) || _fmData.MenuItemId == Convert.ToInt32(MenuItemId.RetailFastMovingProductsWithoutStockReport))
                {
                    // For either fast-moving menu item, the Options element carries the
                    // RetailFrequentlySoldProductsWithStockReport menu item id.
                    XElement options = new XElement("Options",
                        new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RetailFrequentlySoldProductsWithStockReport))));
                    filters.Add(options);
                }

                //Get List From DB
                List<ItemWiseExecutiveWiseSalesReportData> tranList = new List<ItemWiseExecutiveWiseSalesReportData>();
                // The transaction type sent with spReports selects the with-stock or without-stock
                // query. For any other menu item tranList stays empty and the report is cleared.
                if (_fmData.MenuItemId == Convert.ToInt32(MenuItemId.RetailFastMovingProductsWithStockReport))
                    tranList = (dch.GetReportDataList(SPName.spReports.ToString(), filters, TransType.RetailFastMovingProductWithStockReport.ToString(), new ItemWiseExecutiveWiseSalesReportData()).Cast<ItemWiseExecutiveWiseSalesReportData>()).ToList();
                else if (_fmData.MenuItemId == Convert.ToInt32(MenuItemId.RetailFastMovingProductsWithoutStockReport))
                    tranList = (dch.GetReportDataList(SPName.spReports.ToString(), filters, TransType.RetailFastMovingProductWithoutStockReport.ToString(), new ItemWiseExecutiveWiseSalesReportData()).Cast<ItemWiseExecutiveWiseSalesReportData>()).ToList();

                if (tranList != null && tranList.Count > 0)
                {
                    //Getting list With Conditions
                    if (conditionsList.Count > 0)
                    {
                        // Conditions are applied before grouping, so rows are filtered at detail
                        // level before they are aggregated.
                        tranList = (gbh.GetConditionsDataList(tranList, conditionsList).Cast<ItemWiseExecutiveWiseSalesReportData>()).ToList();
                    }

                    //Getting Grouping List
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping runs only when values are configured; keysList must also be
                        // non-null.
                        tranList = (gbh.GroupingTheGivenListByUsingKeysAndValues(tranList, keysList, valuesList, new ItemWiseExecutiveWiseSalesReportData()).Cast<ItemWiseExecutiveWiseSalesReportData>()).ToList();
                    }

                    //Add Formula Column
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so GetFormulaXeleData is called
                        // once per row. The returned list is discarded, so any formula result has
                        // to land on the row objects themselves.
                        tranList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();    
                    }

                    classList = tranList;
                    // Clearing ItemsSource first makes the grid rebind even when the same list
                    // instance is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The list can become empty after conditions or grouping, even though the
                    // query returned rows.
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
                // Reached when a formatted date is empty. With neither picker set both dates are
                // requested; with only the from date set the to date is requested, otherwise the
                // from date.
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
        #region "Pivot Process"
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the user columns merged with the built-in default layout, not the
            // configured StandardColumns, plus the current grid and summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        #endregion

        #region "Chart Process"
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesPartyWiseReportsData());
        }
        #endregion


        #region "IReport Implementation"
        public int ReportID { get; set; }
        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Print design works on the menu item id and is given three fresh, empty report data
            // instances.
            NewPrintDesignHelper pph = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.FusilPrintMode.ToString());
            pph.PrintDesignProcess(new ItemWiseExecutiveWiseSalesReportData(), new ItemWiseExecutiveWiseSalesReportData(), new ItemWiseExecutiveWiseSalesReportData(), ValdaVio.PrintMode.FusilPrintMode.ToString());
        }

        public bool PrintReport()
        {
            // Printing gets both the default layout and the configured column element (null when
            // none is configured), along with the options panel for header values.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and email take both the summary data source and the summary data of the
            // current view model, which ClearReportData replaces.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            RalbeFen.Helpers.ConfigHelperForTrans ph = new RalbeFen.Helpers.ConfigHelperForTrans();
            // Saves the current grid layout against the default column definition; the method
            // returns true whatever the helper does.
            ph.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to today's date before the data and view model are cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Reset All Report Data 
        /// </summary>
        private void ClearReportData()
        {
            // A fresh view model resets the summary values, so the options panel must be rebound
            // to its new _summaryData.
            _viewModel = new ItemWiseExecutiveWiseSalesReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            // ItemsSource is cleared before classList is emptied, because the grid may still be
            // bound to that same list.
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        /// <summary>
        /// Only unbinds the grid, leaving an empty report when conditions or grouping removed every
        /// row.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        public bool AdvPrintReport()
        {
            // Advanced printing gets the configured column element but no formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
