/*
 * Builds a WPF report of barcoded product sales over a date range, with columns taken from a saved
 * configuration or from a built-in default column XML. The constructor reads the configuration
 * once and keeps the formula element, the group-by keys and values, the filter conditions and the
 * colour-styled columns in fields. The View button later reads those fields: it queries the report
 * stored procedure, filters, groups and applies formulas to the rows, then binds them to the grid.
 * The print, export, email, pivot, chart and layout-save members hand the grid, the summary data
 * and the default column XML to helper classes.
 */
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.Helpers;
using RalbeFen.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor.FusilEnums;
using ValdaVio;
using TalleTor.DataModel;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for FastMovingBarcodeProductsUC.xaml
    /// </summary>
    public partial class FastMovingBarcodeProductsUC : UserControl, IReport
    {
        private FusilMenuItemData _fmData;
        private ItemWiseExecutiveWiseSalesReportViewModel _viewModel;
        private int _menuItemId = 0;

        Dictionary<string, string> filterDict;

        List<ItemWiseExecutiveWiseSalesReportData> classList;

        private ConfigurationHelper ch;
        DataConnHelper dch;
        private XElement FormulaEle;
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        private XElement configColumnsListXEle;
        /// <summary>
        /// This initial element is replaced with an empty "Columns" element as soon as
        /// ApplyingConfiguration runs, so it is never the value that reaches Tag or the style call.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        private ReportConfigGroupByHelper gbh;
        private MSGHelper msh;
        private List<XElement> userRequiredColumnsList;

        /// <summary>
        /// The order of setup matters: the helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration, which uses them to add grid columns and to fill the configuration
        /// fields.
        /// </summary>
        public FastMovingBarcodeProductsUC(FusilMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = Convert.ToInt32(_fmData.MenuItemId);

            dch = new DataConnHelper();
            _viewModel = new ItemWiseExecutiveWiseSalesReportViewModel();
            classList = new List<ItemWiseExecutiveWiseSalesReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // ApplyingConfiguration merges this list with either the configured or the default
            // columns, so it has to be loaded before that call.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Runs before Tag is set, so Tag receives the colour-column element that this call
            // rebuilds and fills.
            ApplyingConfiguration();

            // GetReportValuesWhenViewClick reads the dates and Top from this summary object, and
            // ClearReportData rebinds the panel whenever it replaces the view model.
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += FastMovingBarcodeProductsUC_Loaded;
            dynamicReport.Tag = _fmData;
            Tag = colorsColumnXEle; // Row and Cell Style Logic 
        }

        /// <summary>
        /// Does not call InitializeComponent or create any helpers or lists; all setup happens in
        /// the constructor that takes the menu item data.
        /// </summary>
        public FastMovingBarcodeProductsUC()
        {
        }

        private void FastMovingBarcodeProductsUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        private void ApplyingConfiguration()
        {
            // A null or childless result falls through to the else branch, which shows the default
            // columns from GetColumnXElementList.
            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            colorsColumnXEle = new XElement("Columns"); // Row and Cell Style Logic 

            if (configXEle != null && configXEle.HasElements)
            {
                // Each recognised child element sets its own field, and children with other names
                // are ignored. A later child with the same name overwrites the value set by an
                // earlier one.
                foreach (XElement ele in configXEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is kept so print
                        // and advanced print get the configured layout. The field stays null when
                        // the configuration has no such child.
                        XElement columnXEle = configXEle.Element("StandardColumns");

                        configColumnsListXEle = columnXEle;

                        if (columnXEle != null && columnXEle.HasElements)
                        {
                            // Grid columns come from merging the user-required columns with the
                            // configured column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnXEle.Elements().ToList()));

                            // Row and Cell Style Logic 
                            foreach (XElement xele in columnXEle.Elements())
                            {
                                // Only columns that carry a ColumnColor or RowColor child are
                                // copied, giving btnView_Click the list it passes to
                                // AssignRowAndCellStyle.
                                if ((xele.Element("ColumnColor") != null || xele.Element("RowColor") != null) && xele.HasElements)
                                {
                                    colorsColumnXEle.Add(xele);

                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element is handled the same way as having
                            // no configuration: the default column definitions are used.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaColumnXEle = configXEle.Element("FormulaColumn");
                        if (formulaColumnXEle != null && formulaColumnXEle.HasElements)
                        {
                            FormulaEle = formulaColumnXEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement xele in ele.Elements())
                        {
                            if (xele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // The keys list can end up empty; grouping in
                                // GetReportValuesWhenViewClick only checks that it is not null,
                                // and requires a non-empty values list.
                                keysList = gbh.GetKeysList(xele);
                            }
                            else if (xele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xele);
                            }
                        }

                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        // Each entry later filters the fetched rows before any grouping is done.
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }

            }
            else
            {
                // Elements().Elements() goes from the ReportConfigurationData root through
                // StandardColumns down to its Column elements, the 15 defaults numbered RNo 0 to
                // 14.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returns a new parsed tree on each call, so callers can change the result without
        /// affecting one another. Columns 2 to 12 are hidden by default. Only Qty and Gross have
        /// their totals and group sums switched on.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // The TypeId values of the product attribute columns are taken from the MstTypeId enum
            // at run time, not written into the literal.
            string str = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Barcode' ColumnName='Barcode' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/><Column RNo='1' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/><Column RNo='2' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='ProductBrand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (Convert.ToInt32(MstTypeId.Brand)).ToString() + @"'/> <Column RNo='7' Binding='ProductCategory' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (Convert.ToInt32(MstTypeId.Category)).ToString() + @"'/> <Column RNo='8' Binding='ProductSubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (Convert.ToInt32(MstTypeId.SubCategory)).ToString() + @"'/> <Column RNo='9' Binding='ProductType' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (Convert.ToInt32(MstTypeId.Type)).ToString() + @"'/> <Column RNo='10' Binding='ProductSubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (Convert.ToInt32(MstTypeId.SubType)).ToString() + @"'/> <Column RNo='11' Binding='ProductStyle' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (Convert.ToInt32(MstTypeId.Style)).ToString() + @"'/> <Column RNo='12' Binding='ProductVariant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (Convert.ToInt32(MstTypeId.Variant)).ToString() + @"'/> <Column RNo='13' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='14' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/></StandardColumns></ReportConfigurationData>";
            return XElement.Parse(str);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are attached to the grid before the data is loaded and bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle); // Row and Cell Style Logic 
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both date strings must be set; otherwise the user is told which date is missing and
            // no query runs.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The request element sends the date range, the Top value from the summary data
                // and the Products type id to the stored procedure.
                XElement dateXEle = new XElement("ReportData",
                                    new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                                    new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                                    new XAttribute("Top", _viewModel._summaryData.Top),
                                    new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Products))
                                    );

                // The Options element, which lists two menu item ids, is added only for the two
                // fast-moving barcode menu items; any other menu id sends the dates alone.
                if (_fmData.MenuItemId == Convert.ToInt32(MenuItemId.FastMovingBarcodeProducts) || _fmData.MenuItemId == Convert.ToInt32(MenuItemId.FastMovingBarcodeProductsForTally))
                {
                    XElement xele = new XElement("Options",
                                        new XElement("MenuItemData", 
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.FastMovingBarcodeProductsUnderType))),
                                        new XElement("MenuItemData", 
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.FastMovingBarcodeProductsUnderCategory)))
                                   );

                    dateXEle.Add(xele);
                }

                List<ItemWiseExecutiveWiseSalesReportData> lst = new List<ItemWiseExecutiveWiseSalesReportData>();

                // Only the FastMovingBarcodeProducts menu item queries PosSales rows. Every other
                // menu item id, including the Tally variant, queries PosSalesForTally.
                if (_fmData.MenuItemId == Convert.ToInt32(MenuItemId.FastMovingBarcodeProducts))
                    lst = dch.GetReportDataList(SPName.GetItemWiseExecutiveWiseSalesReports.ToString(), dateXEle, TransType.PosSales.ToString(), new ItemWiseExecutiveWiseSalesReportData()).Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();
                else
                    lst = dch.GetReportDataList(SPName.GetItemWiseExecutiveWiseSalesReports.ToString(), dateXEle, TransType.PosSalesForTally.ToString(), new ItemWiseExecutiveWiseSalesReportData()).Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();

                // A null or empty result resets the summary data and empties the grid through
                // ClearReportData.
                if (lst != null && lst.Count > 0)
                {
                    // The steps run in a fixed order: conditions filter the raw rows, grouping
                    // then combines what remains, and formulas run last on the grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        lst = gbh.GetConditionsDataList(lst, conditionsList).Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        lst = gbh.GroupingTheGivenListByUsingKeysAndValues(lst, keysList, valuesList, new ItemWiseExecutiveWiseSalesReportData()).Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList is there only to force GetFormulaXeleData to run for each row;
                        // the list it returns is discarded, so any effect comes from that call
                        // changing the row objects.
                        lst.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = lst;
                    // Setting ItemsSource to null first makes the grid drop its previous binding
                    // before the new list is assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                   
                    // Filtering by conditions or grouping can leave zero rows even when the query
                    // returned some; in that case the grid's source is cleared.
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
                // This check reads the date pickers, not the summary strings tested earlier. For
                // example, with only the From date picked, the second branch asks for the To date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");

                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");

                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");

                }
            }
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart always build their column list from the default definitions, not
            // from configColumnsListXEle.
            XElement configColumnList = ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList());

            ch.PivotProcess(_fmData, configColumnList, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            XElement configColumnList = ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList());

            ch.ChartProcess(_fmData, configColumnList, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesPartyWiseReportsData());
        }

        #region Commands
        #region Interface Implementation

        public int ReportID { get; set; }

        /// <summary>
        /// A fixed option value handed to callers of IReport.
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

            // _menuItemId is assigned from _fmData.MenuItemId in the constructor, so print,
            // export and email calls pass this report's menu item ID.
            NewPrintDesignHelper desh = new NewPrintDesignHelper(_menuItemId, PrintMode.Adv.ToString());
            desh.PrintDesignProcess(new ItemWiseExecutiveWiseSalesReportData(), new ItemWiseExecutiveWiseSalesReportData(), new ItemWiseExecutiveWiseSalesReportData(), PrintMode.Adv.ToString());
        }

        public bool PrintReport()
        {
            // configColumnsListXEle is passed as it is, so it is null when the saved configuration
            // has no StandardColumns element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans csh = new ConfigHelperForTrans();
            // Saves the current grid layout against the default column definitions; the method
            // returns true whatever this call does.
            csh.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
            
        }
        public void ClearReport()
        {
            // Both dates are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model resets the summary values, so the options panel must be rebound to
            // the new summary object or it would keep showing the old one.
            _viewModel = new ItemWiseExecutiveWiseSalesReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid source is detached first, so clearing the list that was bound does not act
            // on a grid still showing it.
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only the grid's source is cleared; classList and the summary data keep their values.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion
        #endregion Commands
    }
}
