/*
 * Shows a date-bounded sales listing in a DevExpress grid hosted by dynamicReport. The main
 * constructor reads the saved configuration for the menu item and turns it into grid columns,
 * colour rules, a formula element, group-by keys and values, and filter conditions. When there is
 * no configuration, it falls back to the fixed column layout from GetColumnXElementList. Clicking
 * View builds a filter XElement, fetches rows through a stored procedure, then filters, groups and
 * applies formulas in that order before binding. The IReport members and the pivot and chart
 * buttons hand the grid, summary data and column layouts to helper classes.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using FensaLia;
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
using System.Xml;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for GroupSalesReportUC.xaml
    /// </summary>
    public partial class GroupSalesReportUC : UserControl, IReport
    {
        #region Variable Declarations
        /// <summary>
        /// Menu entry this report was opened from; it supplies the menu id and name and is also
        /// stored in dynamicReport.Tag.
        /// </summary>
        FusilMenuItemData _fmData = null;
        int _menuItemId = 0;
        SalesListingReportViewModel _viewModel = null;
        /// <summary>
        /// Rows last bound to the grid; each successful view replaces it and ClearReportData
        /// empties it.
        /// </summary>
        List<SalesListingReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// FormulaColumn element from the saved configuration; it stays null when that section is
        /// absent or empty, so the formula step is skipped.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Group-by key and value lists; grouping runs only when valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row filter conditions from the configuration, applied only when the list is non-empty.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// ApplyingConfiguration replaces this with a new "Columns" element that collects the
        /// configured columns carrying colour settings.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// StandardColumns element from the saved configuration, or null when the configuration has
        /// none; it is handed to the print helpers alongside the fixed layout.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh = null;
        MSGHelper msh;
        /// <summary>
        /// Columns the helper returns for this menu entry; they are merged into every column list
        /// built for the grid, the pivot and the chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        #endregion
        #region Constructors and Loaded Event
        /// <summary>
        /// Helpers and lists are created before ApplyingConfiguration, because that method reads
        /// userRequiredColumnsList, gbh and dynamicReport and overwrites the lists only for
        /// sections present in the configuration.
        /// </summary>
        public GroupSalesReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new SalesListingReportViewModel();
            classList = new List<SalesListingReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Resets the shared session report element before this report configures itself.
            LoginUserSession.reportXElement = null;
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += GroupSalesReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Runs after ApplyingConfiguration, so Tag holds the colour element that method
            // created rather than the one from the field initializer.
            this.Tag = colorsColumnXEle;
        }
        private void GroupSalesReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Applies focus handling to the option panel once the control has loaded.
            ch.ControlFocusApplying(spOptions);
        }
        #endregion

        /// <summary>
        /// Creates only the configuration helper; the grid columns, view model and lists stay
        /// unset, so viewing needs the other constructor.
        /// </summary>
        public GroupSalesReportUC()
        {
            ch = new ConfigurationHelper();
        }
        /// <summary>
        /// Walks each top-level child of the saved configuration by name: StandardColumns adds grid
        /// columns and gathers coloured columns, FormulaColumn sets FormulaEle, GroupByData fills
        /// the key and value lists, and Conditions fills conditionsList; other names are ignored. A
        /// null or childless configuration uses the fixed layout instead, while one with children
        /// but no StandardColumns adds no columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement reportConfigEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // A fresh element is created on each call, so colour rules from an earlier
            // configuration do not carry over.
            colorsColumnXEle = new System.Xml.Linq.XElement("Columns");
            if (reportConfigEle != null && reportConfigEle.HasElements)
            {
                foreach (XElement ele in reportConfigEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement stdColumnsXEle = reportConfigEle.Element("StandardColumns");
                        configColumnsListXEle = stdColumnsXEle;
                        if (stdColumnsXEle != null && stdColumnsXEle.HasElements)
                        {
                            // Grid columns are the configured Column elements, merged by the
                            // helper with the user-required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColumnsXEle.Elements().ToList()));
                            foreach (XElement colorColumnXEle in stdColumnsXEle.Elements())
                            {
                                // A column is kept for styling only when it has a ColumnColor or
                                // RowColor child; for example, if one of three configured columns
                                // has a ColumnColor child, colorsColumnXEle gets exactly one
                                // entry.
                                if ((colorColumnXEle.Element("ColumnColor") != null || colorColumnXEle.Element("RowColor") != null) && colorColumnXEle.HasElements)
                                {
                                    colorsColumnXEle.Add(colorColumnXEle);
                                }


                            }



                        }
                        else
                        {
                            // An empty StandardColumns falls back to the fixed layout; the two
                            // Elements() steps go from ReportConfigurationData through
                            // StandardColumns to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement forumaColumnXEle = reportConfigEle.Element("FormulaColumn");
                        if (forumaColumnXEle != null && forumaColumnXEle.HasElements)
                        {
                            FormulaEle = forumaColumnXEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByEle in ele.Elements())
                        {
                            // Only GroupByKeys and GroupByValues children are read; either list
                            // keeps its earlier value when its child is missing.
                            if (groupByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByEle);
                            }
                            else if (groupByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByEle);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                // With no configuration, or one without children, the fixed layout supplies the
                // columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a fixed layout on every call, so each caller gets its own tree: a
        /// ReportConfigurationData root whose StandardColumns child holds sixteen Column elements,
        /// RNo 1 to 16, each with binding, caption, width, visibility and total flags. Only Product
        /// and Unit get a TypeId attribute, filled from the enum values when the string is built.
        /// Qty, Gross and Net have Total, GroupSum and TotalSum set to 1, while Rate and the text
        /// columns have them at 0.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string cXEle = "<ReportConfigurationData> <StandardColumns> <Column RNo='1' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='2' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products).ToString() + "'/><Column RNo='3' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='4' Binding='ProductDescription' ColumnName='Product Desc' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='5' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Unit).ToString() + "'/><Column RNo='7' Binding='CF' ColumnName='CF' Caption='' DataType='Qty'  Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='9' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='10' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='12' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='VAT' ColumnName='SGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='15' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='Net' ColumnName='Net' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>";
            return XElement.Parse(cXEle);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are assigned from the colour columns before the data is fetched
            // and bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClickForDevExpress();
        }

        #region Report XElement Generation
        /// <summary>
        /// Builds a ReportData element with the yyyyMMdd from and to dates and the logged-in user
        /// id, plus two Options children, one per menu item id, for the stored procedure.
        /// </summary>
        public XElement GetReportFilterXElement()
        {
            XElement eleList = new XElement("ReportData", new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("UserId", LoginUserSession._userId));
            eleList.Add(new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductWiseNetSales))));
            eleList.Add(new XElement("Options", new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductWiseNetSalesPivot))));
            return eleList;
        }
        #endregion
        /// <summary>
        /// Runs only when both summary dates are non-empty strings; otherwise it reports which date
        /// picker is empty. Fetched rows pass through the condition filter, then grouping, then the
        /// formula step, and the result replaces classList as the grid source. An empty fetch
        /// resets the view model and grid through ClearReportData.
        /// </summary>
        private void GetReportValuesWhenViewClickForDevExpress()
        {

            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Clears the grid before fetching so an earlier result is not left showing.
                dynamicReport.dgReport.ItemsSource = null;
                XElement eleList = GetReportFilterXElement();
                var returnList = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.SP_SEL_SalesListingReport.ToString(), eleList, TalleTor.LandevelEnums.TransType.ProductWiseNetSales.ToString(), new SalesListingReportData()).Cast<SalesListingReportData>().ToList();
                if (returnList != null && returnList.Count() > 0)
                {
                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping, so grouped totals are built only from
                        // rows that pass them.
                        returnList = gbh.GetConditionsDataList(returnList, conditionsList).Cast<SalesListingReportData>().ToList();
                    }
                    // Grouping needs a non-null keys list and at least one value column; an empty
                    // keys list still reaches the helper.
                    if (keysList != null && valuesList != null && valuesList.Count() > 0)
                    {
                        returnList = gbh.GroupingTheGivenListByUsingKeysAndValues(returnList, keysList, valuesList, new SalesListingReportData()).Cast<SalesListingReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so the formula helper is called
                        // once per row; the grid is then bound to returnList.
                        var tempList = returnList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = returnList;
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Filtering or grouping can leave no rows, in which case the grid source is
                    // cleared.
                    if (classList.Count() == 0)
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
                // Checks the date pickers rather than the summary strings: with the from date
                // picked and the to date empty, the message asks only for the to date; with
                // neither picked, it asks for both.
                if (!(dpFromDate.SelectedDate.HasValue) && !(dpToDate.SelectedDate.HasValue))
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select From Date.");
                }

            }

        }

        #region IReport

        public int ReportID { get; set; }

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
            // Opens the print designer in landscape mode, passing three blank
            // SalesListingReportData instances.
            NewPrintDesignHelper helper = new NewPrintDesignHelper(this._menuItemId, ValdaVio.PrintMode.LandScape.ToString());
            helper.PrintDesignProcess(new SalesListingReportData(), new SalesListingReportData(), new SalesListingReportData(), ValdaVio.PrintMode.LandScape.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the fixed layout and the configured StandardColumns, which is null when
            // the configuration has none.
            var printResult = ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
            return printResult;
        }

        public bool AdvPrintReport()
        {
            var printResult = ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
            return printResult;
        }

        public string ExportReport()
        {
            // Returns the path produced by the export helper for the grid, headed with the menu
            // name and summary data.
            var returnFilePath = ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            return returnFilePath;
        }

        public bool EmailReport(XElement xele)
        {
            // Hands the grid, summary values and column layouts to the helper's export-and-email
            // step and returns its result.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid layout against the fixed column list, then returns true whatever the
            // helper does.
            ConfigHelperForTrans helper = new ConfigHelperForTrans();
            helper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model is created and rebound to the option panel, so the panel shows
            // fresh summary values.
            _viewModel = new SalesListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            // The grid source is detached before classList is cleared, so the grid never shows the
            // emptied list.
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid source; classList keeps its rows.
            dynamicReport.dgReport.ItemsSource = null;
        }


        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot columns come from the fixed layout merged with the user-required columns, not
            // from the saved configuration.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart uses the same merged fixed column list as the pivot, plus a blank data
            // instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesListingReportData());
        }
    }
}
