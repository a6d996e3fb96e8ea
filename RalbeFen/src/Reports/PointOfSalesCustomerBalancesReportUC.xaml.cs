/*
 * Runs a customer balances report as at a chosen date and shows it in the DevExpress grid inside
 * dynamicReport. The constructor reads the saved report configuration once. ApplyingConfiguration
 * builds the grid columns, the colour columns, the formula, the group-by lists and the conditions,
 * and falls back to the built-in column XML when there is no configuration. A View click fetches
 * rows from a stored procedure, then applies conditions, grouping and formulas before binding the
 * rows. After a View click or a filter change, GetFilterList rebuilds the footer from the visible
 * rows and fills dicList, which the CustomSummary handler uses to replace the Balance totals. The
 * remaining public members implement IReportWithSMS by handing the grid, the summary data and the
 * built-in columns to helper classes.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for PointOfSalesCustomerBalancesReportUC.xaml
    /// </summary>
    public partial class PointOfSalesCustomerBalancesReportUC : UserControl, IReportWithSMS
    {
        FusilMenuItemData _fmData;
        int _menuItemId;
        BalancesAllReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<BalancesAllReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// FormulaColumn element from the saved configuration, or null when there is none; each
        /// fetched row is run through it, and it is passed on to the print, export, pivot, chart
        /// and SMS helpers.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by key and value lists parsed from GroupByData; grouping runs only when the value
        /// list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions parsed from the Conditions element; the list stays empty when the
        /// configuration has none, and then no condition filtering happens.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element of the saved configuration, or null when there is none; the
        /// print helpers receive it alongside the built-in columns.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        /// <summary>
        /// ApplyingConfiguration replaces this with a "Columns" element before Tag is set; it
        /// collects configured columns that have a ColumnColor or RowColor child, which
        /// btnView_Click uses for row and cell styles.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ListHelper lh;

        MSGHelper msh;

        /// <summary>
        /// Columns the user marked as required; the pivot and chart helpers merge them with the
        /// built-in columns.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        public PointOfSalesCustomerBalancesReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new BalancesAllReportViewModel();
            classList = new List<BalancesAllReportData>();
            lh = new ListHelper();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            dicList = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // ApplyingConfiguration adds the grid columns and fills the configuration fields; it
            // must run after ch and gbh are created, because it calls both.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            dynamicReport.dgReport.FilterChanged += dgReport_FilterChanged;
            // columnList receives the summary field names computed for the grid, taken from the
            // saved configuration or, when that is missing or empty, from the built-in column XML.
            var ConfigData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (ConfigData != null && ConfigData.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(ConfigData, dynamicReport.dgReport);
            }
            else
            {
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
            Loaded += PointOfSalesCustomerBalancesReportUC_Loaded;
            // Tag exposes the colour column element built by ApplyingConfiguration.
            Tag = colorsColumnXEle;
        }

        public PointOfSalesCustomerBalancesReportUC()
        {

        }

        private void PointOfSalesCustomerBalancesReportUC_Loaded(object sender, RoutedEventArgs e)
        {
           
        }
        /// <summary>
        /// Maps a summary field name to the text shown as its grid total; GetFilterList fills it
        /// and dgReport_CustomSummary reads it.
        /// </summary>
        Dictionary<string, string> dicList;
        List<string> columnList;
        /// <summary>
        /// Sets the grid total of a summary item to the dicList text stored for its FieldName.
        /// Empty texts are skipped, so the grid keeps its own value. For example, the key "Balance"
        /// holding the view model's balance text makes the Balance footer show that text, while the
        /// key "Debit" with an empty string leaves the Debit total unchanged.
        /// </summary>
        private void dgReport_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            GridSummaryItem item;
            item = e.Item as GridSummaryItem;

            if (item != null)
            {
                if (dicList != null)
                {
                    foreach (var pair in dicList)
                    {
                        if (item.FieldName.Equals(pair.Key))
                        {
                            if (!string.IsNullOrEmpty(pair.Value))
                            {
                                e.TotalValue = pair.Value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds dicList from the rows that remain visible before asking the grid to recompute,
        /// so the CustomSummary handler reads totals that match the new filter.
        /// </summary>
        private void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Walks the top-level children of the saved configuration and handles StandardColumns,
        /// FormulaColumn, GroupByData and Conditions by name. Unknown children are ignored. If the
        /// configuration has children but none named StandardColumns, this method adds no grid
        /// columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var ConfigData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (ConfigData != null && ConfigData.HasElements)
            {
                foreach (var item in ConfigData.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        var Configuration = ConfigData.Element("StandardColumns");
                        configColumnsListXEle = Configuration;
                        if (Configuration != null && Configuration.HasElements)
                        {
                            // The whole configuration element is passed, not just StandardColumns;
                            // an empty StandardColumns falls back to the built-in columns below.
                            dynamicReport.AddDataGridColumns(ConfigData);
                            foreach (var col in Configuration.Elements())
                            {
                                // Only columns that carry a colour setting are copied into
                                // colorsColumnXEle.
                                if ((col.Element("ColumnColor") != null || col.Element("RowColor") != null) && col.HasElements)
                                {
                                    colorsColumnXEle.Add(col);
                                }
                            }
                        }
                        else
                        {
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var Formula = ConfigData.Element("FormulaColumn");
                        if (Formula != null && Formula.HasElements)
                        {
                            FormulaEle = Formula;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {

                        // Reads GroupByKeys and GroupByValues; if a name appears more than once,
                        // the last one read wins.
                        foreach (var nest in item.Elements())
                        {
                            if (nest.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(nest);
                            }
                            else if (nest.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(nest);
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
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
        }
        /// <summary>
        /// Returns the built-in column layout, parsed fresh on each call, so every caller gets its
        /// own element tree. Debit, Credit and their CC variants are Amount columns with totals.
        /// Balance and BalanceInCC are Text columns without totals, and GetFilterList supplies
        /// their footers instead.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string Xml = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Party' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='1' Binding='MstGroup' ColumnName='Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='CardNo' ColumnName='LCard No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='5' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='6' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='7' Binding='Email' ColumnName='Email' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='8' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='9' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='Address3' ColumnName='Address3' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='14' Binding='PreExecutive' ColumnName='PreExecutive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='15' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='Balance' ColumnName='Balance' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='20' Binding='BalanceInCC' ColumnName='Balance In CC' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /></StandardColumns> </ReportConfigurationData> ";
        return XElement.Parse(Xml);

        }

        /// <summary>
        /// Styles are assigned before the data is loaded. The footer and dicList are then rebuilt
        /// from the newly bound rows before UpdateTotalSummary triggers CustomSummary.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {  
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Needs an AsAt date, otherwise it only shows a warning. The date is sent as yyyy-MM-dd
        /// together with the logged-in user id inside ReportData/Options.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (dpAsAt.SelectedDate.HasValue)
            {
                var _options = new XElement("ReportData", new XElement("Options", new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")), new XAttribute("UserId", LoginUserSession._userId)));

                var list = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.uspFilCustomerBalancesReport.ToString(), _options, TalleTor.LandevelEnums.TransType.CB.ToString(), new BalancesAllReportData()).Cast<BalancesAllReportData>().ToList();
                if (list != null && list.Count > 0)
                {
                    // Conditions filter the raw rows first, so grouping only aggregates rows that
                    // passed them.
                    if (conditionsList.Count > 0)
                    {
                        list = new ReportConfigGroupByHelper().GetConditionsDataList(list, conditionsList).Cast<BalancesAllReportData>().ToList();
                    }
                    // Grouping needs both lists to be non-null and at least one value; the key
                    // list may be empty.
                    if (keysList != null && valuesList != null)
                    {
                        if (valuesList.Count > 0)
                        {
                            list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new BalancesAllReportData()).Cast<BalancesAllReportData>().ToList();
                        }
                    }
                    if (FormulaEle != null)
                    {
                        // The Select is only run for its side effect: GetFormulaXeleData is
                        // applied to each row object in place, and the projected list is
                        // discarded.
                        list.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = list;
                    _viewModel.UpdateBalances(classList);
                    // ItemsSource is set to null before the new list is assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can leave no rows, and then the grid is left unbound.
                    if (classList.Count == 0)
                    {
                        dynamicReport.dgReport.ItemsSource = null;
                    }
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select AsAt Date.");
            }
        }

        /// <summary>
        /// The list argument is replaced at once, so the caller's list is neither read nor changed.
        /// The method walks the visible rows in display order, skips group rows, and collects the
        /// data rows that pass the current filter into a new list. It updates the footer from them
        /// and refills dicList for each summary field that is also a property of the row type.
        /// Balance and BalanceInCC get the view model's summary texts; other fields get empty
        /// strings. For example, fields ["Debit","Balance"] with three visible rows give {"Debit":
        /// "", "Balance": _summaryData.Balance}. When no rows are visible, dicList stays empty.
        /// </summary>
        public void GetFilterList(DevExpGridControl dgReport, List<BalancesAllReportData> list, List<string> updatingColumnList)
        {
            list = new List<BalancesAllReportData>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as BalancesAllReportData);
            }
            _viewModel.UpdateFooterData(list);

            dicList.Clear();
            foreach (string item in updatingColumnList)
            {
                if (list.Count > 0)
                {
                    // The last row is used only to look up the row type's properties.
                    object u = list[list.Count - 1];
                    PropertyInfo[] p = u.GetType().GetProperties();
                    foreach (PropertyInfo info in p)
                    {
                        if (info.Name.ToString() == item)
                        {
                            string val = string.Empty;

                            if (item == "Balance") val = _viewModel._summaryData.Balance;
                            if (item == "BalanceInCC") val = _viewModel._summaryData.BalanceInCC; 

                            // The ContainsKey check keeps a field listed twice in
                            // updatingColumnList from throwing on a duplicate key.
                            if (!dicList.ContainsKey(item)) dicList.Add(item, val);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A fresh view model is rebound to spOptions so the options and summary panel show empty
        /// values; classList is cleared in place.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new BalancesAllReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }



        public int ReportID
        {
            get; set;
        }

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

            // Opens the print designer with empty BalancesAllReportData instances as sample data.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            pdh.PrintDesignProcess(new BalancesAllReportData(), new BalancesAllReportData(), new BalancesAllReportData {  }, PrintMode.Print.ToString());
        }


        public bool PrintReport()
        {
           // Passes both the built-in columns and the saved StandardColumns element, which is null
           // when no configuration was saved.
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
            // Saves the grid's current layout as this menu item's report configuration, using the
            // built-in columns as the base, and returns true without checking the outcome.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }
        /// <summary>
        /// Resets the date to now and empties dicList, so the grid no longer shows the replaced
        /// Balance totals.
        /// </summary>
        public void ClearReport()
        {
            dpAsAt.SelectedDate = DateTime.Now;
            ClearReportData();
            dicList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Elements().Elements() reaches the Column elements under StandardColumns; these are
            // merged with the user-required columns to build the pivot field list.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Builds the same merged column list as the pivot and passes an empty
            // BalancesAllReportData, which gives the chart helper the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new BalancesAllReportData());
        }

        public void SMSReport()
        {
            // Hands the grid, the summary data, the built-in columns and the formula to the SMS
            // helper.
            ch.SendSMSForReports(_fmData, dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        public void BulkEmailReport()
        {
            // Sends classList, the last fetched rows, rather than only the rows visible after
            // filtering.
            new BulkEmailHelper().SendBulkEmailsForReports(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, classList, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
    }
}
