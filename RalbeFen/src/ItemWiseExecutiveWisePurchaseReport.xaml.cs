/*
 * Loads purchase rows per item and executive for a chosen date range, reshapes them according to a
 * saved report configuration, and shows them in a report data grid. The constructor reads the
 * configuration once through ApplyingConfiguration, which sets the grid columns, collects
 * colour-rule columns and stores the formula, group-by and condition settings in fields. Clicking
 * View fetches rows through a stored procedure using the view model's filter, then applies
 * currency conversion, conditions, grouping and formulas in that order before binding. Pivot,
 * chart, print, export and email pass the grid and the built-in column layout from
 * GetColumnXElementList to ConfigurationHelper. ClearReport resets the dates and replaces the view
 * model.
 */
#region Namespaces

using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

#endregion

namespace RalbeFen
{
    public partial class ItemWiseExecutiveWisePurchaseReport : UserControl, IReport
    {
        #region Global Declaration

        /// <summary>
        /// Menu item data from the caller; its MenuItemId keys the configuration lookup and print
        /// design, and the object is also stored as the report control's Tag.
        /// </summary>
        private readonly LandevelMenuItemData _fmData;
        readonly int _menuItemId;
        /// <summary>
        /// Not readonly because ClearReportData swaps in a new instance, after which spOptions must
        /// be rebound to the new summary data.
        /// </summary>
        private ItemWiseExecutiveWiseSalesReportViewModel _viewModel;
        private readonly Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; reassigned on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        List<ItemWiseExecutiveWiseSalesReportData> classList;

        ConfigurationHelper ch;
        DataConnHelper dch;

        /// <summary>
        /// Set only when the configuration has a FormulaColumn element with children; while null
        /// the formula step on View is skipped.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values read from GroupByData; grouping on View runs only when the
        /// values list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Starts empty, so the condition step on View is skipped unless the configuration has a
        /// Conditions element.
        /// </summary>
        List<PrivoLia.ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; passed to
        /// the print routines alongside the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;
        MSGHelper msh;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Columns the user chose, merged with column definitions each time columns are given to
        /// the grid, pivot or chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Apply Conditional Colors For Column in XML Element
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");

        #endregion

        #region Constructor
        public ItemWiseExecutiveWisePurchaseReport(LandevelMenuItemData fmData)
        {
            // InitializeComponent must run first so named controls such as comboExecutive,
            // spOptions and dynamicReport exist before they are used below.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            dch = new DataConnHelper();
            _viewModel = new ItemWiseExecutiveWiseSalesReportViewModel();
            classList = new List<ItemWiseExecutiveWiseSalesReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            msh = new MSGHelper();
            conditionsList = new List<PrivoLia.ReportConfigConditionsData>();

            comboExecutive.ItemsSource = _viewModel.ExecutiveList;

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            // Must be filled before ApplyingConfiguration, which merges it with the configured or
            // default columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Replaces colorsColumnXEle with a new Columns element, so the assignment to Tag below
            // refers to the filled container rather than the one created at field initialisation.
            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += ItemWiseExecutiveWisePurchaseReport_Loaded;
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Does not call InitializeComponent or create any helpers, so controls and fields stay
        /// unset with this constructor.
        /// </summary>
        public ItemWiseExecutiveWisePurchaseReport()
        {
        }

        #endregion

        #region Loaded Event

        private void ItemWiseExecutiveWisePurchaseReport_Loaded(object sender, RoutedEventArgs e)
        {
            // Run on Loaded so focus handling sees the options panel once it is part of the visual
            // tree.
            ch.ControlFocusApplying(spOptions);
        }

        #endregion

        #region Configuration Settings

        /// <summary>
        /// Example: with a StandardColumns element holding three columns, one of which has a
        /// RowColor child, the grid gets the three merged with user columns and that one column is
        /// kept for colouring. With no configuration, or one without children, the built-in layout
        /// is used; with children but no StandardColumns, no columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement XApp = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // A fresh container so only colour-rule columns from this configuration are collected.
            colorsColumnXEle = new XElement("Columns");
            if (XApp != null && XApp.HasElements)
            {
                foreach (var data in XApp.Elements())
                {
                    if (data.Name.ToString().Equals("StandardColumns"))
                    {
                        var standardCoreEle = XApp.Element("StandardColumns");
                        configColumnsListXEle = standardCoreEle;

                        if (standardCoreEle != null && standardCoreEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardCoreEle.Elements().ToList()));

                            foreach (var confData in standardCoreEle.Elements())
                            {
                                //Add Conditional Color Columns Only To List XML
                                if ((confData.Element("ColumnColor") != null || confData.Element("RowColor") != null) && confData.HasElements)
                                {
                                    // Since confData already belongs to the configuration tree,
                                    // LINQ to XML adds a copy, leaving the source tree unchanged.
                                    colorsColumnXEle.Add(confData);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns falls back to the built-in layout; the
                            // first Elements() yields StandardColumns and the second its Column
                            // elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }

                    else if (data.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formXEle = XApp.Element("FormulaColumn");

                        if (formXEle != null && formXEle.HasElements)
                        {
                            FormulaEle = formXEle;
                        }
                    }
                    else if (data.Name.ToString().Equals("GroupByData"))
                    {
                        // If either child appears more than once, the later one overwrites the
                        // earlier list.
                        foreach (var grdata in data.Elements())
                        {
                            if (grdata.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(grdata);
                            }
                            else if (grdata.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(grdata);
                            }
                        }
                    }
                    else if (data.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(data);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the built-in layout of 24 columns, RNo 0 to 23, as a new element on every call.
        /// Branch, BranchZone, ProductBrand and ProductCategory carry a TypeId taken from the enum;
        /// columns with IsHidden='1' start hidden; the amount and quantity columns have their total
        /// and group-sum flags set to 1. The In CC columns hold the values computed on View when
        /// currency calculations are on.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            var xReportConf = " <ReportConfigurationData> " +
                            "<StandardColumns>" +
                              "<Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "' />" +
                               "<Column RNo='1' Binding='BranchZone' ColumnName='BranchZone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchZone) + "' />" +
                              "<Column RNo='2' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                              "<Column RNo='3' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                              "<Column RNo='4' Binding='ProductType' ColumnName='Product Type' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                              "<Column RNo='5' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                              "<Column RNo='6' Binding='ProductBrand' ColumnName='Product Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProductBrand) + "' />" +
                              "<Column RNo='7' Binding='ProductCategory' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ProductCategory) + "' />" +
                              "<Column RNo='8' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                              "<Column RNo='9' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                              "<Column RNo='10' Binding='MRPAmt' ColumnName='MRP Amt' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                              "<Column RNo='11' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                              "<Column RNo='12' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                              "<Column RNo='13' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                              "<Column RNo='14' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                              "<Column RNo='15' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                              "<Column RNo='16' Binding='VAT' ColumnName='SGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                              "<Column RNo='17' Binding='VATInCC' ColumnName='SGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                              "<Column RNo='18' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                              "<Column RNo='19' Binding='STInCC' ColumnName='CGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                              "<Column RNo='20' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                              "<Column RNo='21' Binding='CSTInCC' ColumnName='IGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                              "<Column RNo='22' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                              "<Column RNo='23' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1'  GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                            "</StandardColumns> " +
                          "</ReportConfigurationData> ";

            return XElement.Parse(xReportConf);
        }

        #endregion

        #region View Button Click

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles from the colour-rule columns are assigned before the data is
            // loaded and bound.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        #region Get Report Values On Click of View Button

        private void GetReportValuesWhenViewClick()
        {
            // Both view-model date strings must be non-empty; otherwise the branches below decide
            // which warning to show from the date pickers.
            if (!(string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)) && !(string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd)))
            {
                XElement xReport = _viewModel.GetReportFilterXElementForPurchaseExecutive();

                // Runs the item-wise executive-wise purchase procedure with the filter element and
                // the Purchases transaction type; the empty row instance tells the helper which
                // row type to build, and the result is cast to that type.
                var firstFilterList = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.ITEMWISEEXECUTIVEWISEPURCHASEREPORT.ToString(), xReport, TalleTor.LandevelEnums.TransType.Purchases.ToString(), new ItemWiseExecutiveWiseSalesReportData()).Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();

                if (firstFilterList != null && firstFilterList.Count > 0)
                {
                    //Amounts Calculations in Cost Center Currency
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Select is used for its side effect; ToList forces the lambda to run on
                        // every row. Example: Gross 100 and ExchangeRate 2 give GrossInCC 200, and
                        // the other In CC fields follow the same way.
                        firstFilterList.Select(x =>
                        {
                            x.GrossInCC = x.Gross * x.ExchangeRate;
                            x.VATInCC = x.VAT * x.ExchangeRate;
                            x.STInCC = x.ST * x.ExchangeRate;
                            x.CSTInCC = x.CST * x.ExchangeRate;
                            x.DiscInCC = x.Disc * x.ExchangeRate;
                            x.NetInCC = x.Net * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }

                    #region Condition

                    //For Applying Condition
                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping so that only rows that pass them are
                        // grouped.
                        firstFilterList = gbh.GetConditionsDataList(firstFilterList, conditionsList).Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();
                    }

                    #endregion

                    #region GroupBy Data

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping runs after the conditions and before formulas, so the formulas
                        // below apply to the grouped rows.
                        firstFilterList = gbh.GroupingTheGivenListByUsingKeysAndValues(firstFilterList, keysList, valuesList, new ItemWiseExecutiveWiseSalesReportData()).Cast<ItemWiseExecutiveWiseSalesReportData>().ToList();
                    }

                    #endregion

                    #region Formula Column

                    if (FormulaEle != null)
                    {
                        // Each row is evaluated against the formula definition; ToList again
                        // forces the lambda to run.
                        firstFilterList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    #endregion

                    classList = firstFilterList;
                    // Setting the source to null first makes the grid drop its previous rows
                    // before binding the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Can happen when the conditions or grouping leave no rows even though the
                    // procedure returned some.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows from the procedure: the grid is cleared, and a new view model is
                    // created and bound to spOptions.
                    ClearReportData();
                }
            }
            else if ((!(dpFromDate.SelectedDate.HasValue)) && (!(dpToDate.SelectedDate.HasValue)))
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
            }
            else if (dpFromDate.SelectedDate.HasValue)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select To Date.");
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select From Date.");
            }
        }

        #endregion

        #endregion

        #region Pivot

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot receives the built-in layout merged with the user's columns rather than the
            // saved StandardColumns, plus the formula definition and current summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        #endregion

        #region Chart

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as the pivot, with an empty SalesPartyWiseReportsData instance as the
            // last argument.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesPartyWiseReportsData());
        }

        #endregion

        #region IReport Interface Implementations

        /// <summary>
        /// Report ID
        /// </summary>
        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Constant value returned to the report host; ViewReport below likewise always returns
            // true.
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// For Print Design
        /// </summary>
        public void PrintDesign()
        {
            // Print design is opened with empty row instances, so it works on the row type rather
            // than any loaded data.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.PrintDesign.ToString());
            pdh.PrintDesignProcess(new ItemWiseExecutiveWiseSalesReportData(), new ItemWiseExecutiveWiseSalesReportData(),
                                   new ItemWiseExecutiveWiseSalesReportData(), ValdaVio.PrintMode.PrintDesign.ToString());
        }

        public bool PrintReport()
        {
            // Printing gets both the built-in layout and the saved StandardColumns, which is null
            // when the configuration has none.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export uses the grid's current rows together with the summary data and options panel
            // for the header and summary section.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Returns true whenever the layout call returns; the result of the save is not checked
            // here.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are set to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();

        }

        private void ClearReportData()
        {
            // A new view model drops the previous filter and summary values, so spOptions must be
            // rebound to the new summary data.
            _viewModel = new ItemWiseExecutiveWiseSalesReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Cleared after the grid's source is set to null, so the grid no longer holds the list
            // being emptied.
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only the grid's source is cleared; classList keeps its (empty) list.
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion
    }
}
