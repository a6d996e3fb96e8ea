/*
 * Builds a customer sales-versus-balances report as a WPF user control. At construction it reads
 * the saved report configuration for the menu item. From that it sets up the grid columns, colour
 * rules, formula columns, filter conditions and group-by settings, falling back to a built-in
 * column layout when none is saved. On View it sends the chosen date range as XML to a stored
 * procedure and runs the rows through formulas, then conditions, then grouping. The result is
 * bound to the grid. The IReport members hand the grid, the column layout and the summary options
 * to ConfigurationHelper for pivot, chart, print, export and email.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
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
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TalleTor.LandevelEnums;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for CustomerSalesVsBalancesReportUC.xaml
    /// </summary>
    public partial class CustomerSalesVsBalancesReportUC : UserControl, IReport
    {
        LandevelMenuItemData _fmData;
        public int ReportID { get; set; }

        int _menuItemId;
        private CustomerGroupWiseSalesAgeingReportViewModel _viewModel;

        /// <summary>
        /// Created empty here and cleared with the rest of the data, but no shown code adds to it
        /// or reads it.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Holds the rows currently bound to the grid after the last successful View.
        /// </summary>
        List<CustomerGroupWiseSalesAgeingReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the saved configuration has a non-empty FormulaColumn element; a null
        /// value skips formula evaluation on View.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Together with valuesList, drives grouping on View; grouping runs only when valuesList
        /// has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filled from the Conditions element of the saved configuration; while it is empty, View
        /// applies no filtering.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Set to the StandardColumns element from the saved configuration, or left null when there
        /// is none; print and advanced print receive it alongside the default layout.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        GarlaRex.MSGHelper msh;
        /// <summary>
        /// Replaced with a new "Columns" element inside ApplyingConfiguration, so this initial
        /// value never reaches Tag or the row styling.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        public CustomerSalesVsBalancesReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new TalleTor.Helpers.DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new CustomerGroupWiseSalesAgeingReportViewModel();
            classList = new List<CustomerGroupWiseSalesAgeingReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(GarlaRex.MSGHelper);
            // Must run before ApplyingConfiguration, which merges these user-required columns into
            // every column list it gives the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;

            Loaded += CustomerSalesVsBalancesReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Runs after ApplyingConfiguration, so Tag holds the colour-rule element that method
            // just filled, not the field's initial value.
            Tag = colorsColumnXEle;
        }

        public CustomerSalesVsBalancesReportUC()
        { }
        private void CustomerSalesVsBalancesReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Applies focus handling to the options panel only after the control is loaded into
            // the visual tree.
            ch.ControlFocusApplying(spOptions);
        }

        #region [-------Configuration Process------]
        /// <summary>
        /// Reads the saved configuration once and routes each top-level child by name:
        /// StandardColumns, FormulaColumn, GroupByData or Conditions. Children with any other name
        /// are ignored. If the configuration is null or has no children, the grid gets the built-in
        /// layout instead.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            colorsColumnXEle = new XElement("Columns");

            if (configEle != null && configEle.HasElements)
            {
                foreach (XElement xe in configEle.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so if the configuration
                        // holds duplicates, each pass works on that same first element.
                        XElement defaultColumnsListXEle = configEle.Element("StandardColumns");
                        configColumnsListXEle = defaultColumnsListXEle;
                        if (defaultColumnsListXEle != null && defaultColumnsListXEle.HasElements)
                        {
                            // Adds the configured columns to the grid, merged with the
                            // user-required columns; the StandardColumns element itself is kept in
                            // configColumnsListXEle.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, defaultColumnsListXEle.Elements().ToList()));

                            foreach (XElement xle in defaultColumnsListXEle.Elements())
                            {
                                // Keeps only columns that carry a ColumnColor or RowColor child.
                                // btnView_Click later applies these as row and cell styles.
                                if ((xle.Element("ColumnColor") != null || xle.Element("RowColor") != null) && xle.HasElements)
                                {
                                    colorsColumnXEle.Add(xle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in layout:
                            // root, then StandardColumns, then its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnXEle = configEle.Element("FormulaColumn");

                        if (formulaColumnXEle != null && formulaColumnXEle.HasElements)
                        {
                            {
                                FormulaEle = formulaColumnXEle;
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; if one of them is
                        // missing, its list keeps its previous value, which is empty at
                        // construction.
                        foreach (XElement groupByDataXEle in xe.Elements())
                        {
                            if (groupByDataXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByDataXEle);
                            }
                            else if (groupByDataXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByDataXEle);
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xe);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Returns the built-in layout of eleven columns (RNo 0 to 10). Date, Gross and Disc are
        /// hidden by default, and the Customer column carries the SalesMan type id. A new element
        /// is parsed on every call, so callers never share or modify one instance.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string XEle = $"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='1' Binding='Party' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='{Convert.ToInt32(MstTypeId.SalesMan).ToString()}' /><Column RNo='2' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='3' Binding='Rate' ColumnName='Rate' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='OpeningBalance' ColumnName='Opening Balance' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='TotalAmount' ColumnName='TotalAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='Payment' ColumnName='Payment' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='Balance' ColumnName='Balance' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(XEle);
        }


        #endregion [-------Configuration Process------]

        #region [-------Common Click Events------]
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are assigned before the data is loaded so that the new rows pick up the
            // colour rules gathered during configuration.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot always works from the built-in layout merged with the user-required columns,
            // whatever StandardColumns the saved configuration holds; chart does the same below.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new CustomerGroupWiseSalesAgeingReportData());
        }

        #endregion [-------Common Click Events------]

        #region [-------Get the Values for Data Grid with Modal values as an Xele which  we are  passing to SP------]
        /// <summary>
        /// Validates the dates, builds the request XML and calls the stored procedure for the
        /// SlsLst transaction type. It then post-processes the rows and binds them, or clears the
        /// report when nothing comes back.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Proceeds only when both the from date and the to-date string from the summary data
            // are non-empty; otherwise it falls through to the date warnings.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDate.ToString()) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {

                XElement ReportDataEle = new XElement("ReportData");

                // Dates are sent as yyyyMMdd strings together with the SalesMan type id and the
                // logged-in user's id.
                XElement optionsEle = new XElement("Options",
                        new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                        new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                        new XAttribute("TypeId", Convert.ToInt32(MstTypeId.SalesMan)),
                        new XAttribute("UserId", LoginUserSession._userId));


                // The request carries one OptionsData entry and three OptionsPartyData entries,
                // each naming a menu item id, ahead of the Options element.
                ReportDataEle.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LandevelAccounts_Reports_Sales_SdLedger))));
                ReportDataEle.Add(new XElement("OptionsPartyData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LandevelAccounts_Masters_Stock_Brand))));
                ReportDataEle.Add(new XElement("OptionsPartyData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LandevelAccounts_Masters_Stock_Category))));
                ReportDataEle.Add(new XElement("OptionsPartyData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.LandevelAccounts_Masters_Stock_Counter))));
                ReportDataEle.Add(optionsEle);

                var returnObject = dch.GetReportDataList(SPName.USPLandevelReportsSales_Get.ToString(), ReportDataEle, TransType.SlsLst.ToString(), new CustomerGroupWiseSalesAgeingReportData());
                var returnObjectCast = ((returnObject as List<object>).Cast<CustomerGroupWiseSalesAgeingReportData>());
                var returnObjectValues = returnObjectCast != null ? returnObjectCast : null;
                List<CustomerGroupWiseSalesAgeingReportData> serviceDataList = returnObjectValues != null ? returnObjectValues.ToList() : null;

                // A null or empty result clears the grid and resets the options through
                // ClearReportData instead of showing an empty list.
                if (serviceDataList != null && serviceDataList.Count > 0)
                {
                    // Formula values are set on each row first, so the condition filter and the
                    // grouping below both see the computed values.
                    if (FormulaEle != null)
                    {
                        serviceDataList = serviceDataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        serviceDataList = (gbh.GetConditionsDataList(serviceDataList, conditionsList) as List<object>).Cast<CustomerGroupWiseSalesAgeingReportData>().ToList();
                    }

                    // Grouping needs a non-null keys list and at least one value; for example,
                    // keys with no values leaves the rows ungrouped.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        serviceDataList = (gbh.GroupingTheGivenListByUsingKeysAndValues(serviceDataList, keysList, valuesList, new CustomerGroupWiseSalesAgeingReportData()) as List<object>).Cast<CustomerGroupWiseSalesAgeingReportData>().ToList();
                    }

                    classList = serviceDataList;
                    // The old binding is cleared before the new list is assigned, so the grid
                    // reloads from classList.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The list can become empty here only when conditions or grouping removed
                    // every returned row; the grid is then left with no source.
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
                // Picks the message from the date pickers: both empty asks for both dates, a set
                // from date means the to date is missing, and otherwise the from date is missing.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                else if (dpFromDate.SelectedDate != null)
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                else
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
            }
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion [-------Get the Values for Data Grid with Modal values as an Xele which  we are  passing to SP------]

        #region [-----Interface Methods----]
        /// <summary>
        /// Fixed answers to the IReport contract; nothing in this control changes them.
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
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.ListingReport.ToString());
            pdh.PrintDesignProcess(new CustomerGroupWiseSalesAgeingReportData(), new CustomerGroupWiseSalesAgeingReportData(), new CustomerGroupWiseSalesAgeingReportData(), PrintMode.ListingReport.ToString());
        }

        public bool PrintReport()
        {
            // Print gets both the built-in layout and the saved StandardColumns element (null when
            // none was configured), plus the summary options and the options panel for the header.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export uses the view model's summary data source together with the grid, the
            // built-in layout and the formulas to write a file with header and summary values.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Email builds the same export as ExportReport and sends it; the xele argument is not
            // used by this method.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout against the built-in column list; the method reports
            // success whenever the call returns without throwing.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        { }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// A fresh view model replaces the summary data, and spOptions is rebound to it so the
        /// options panel shows the reset values. The grid source and the cached rows are cleared
        /// too.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new CustomerGroupWiseSalesAgeingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }


        #endregion
    }
}
