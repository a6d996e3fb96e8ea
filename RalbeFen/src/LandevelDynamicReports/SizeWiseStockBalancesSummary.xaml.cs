/*
 * Builds a size-wise stock balance report screen that fetches rows from a stored procedure,
 * computes balances and shows them in a dynamic grid. At construction, the saved menu
 * configuration decides the grid columns, the colour columns, the formula columns, the group-by
 * keys and values and the filter conditions. When no configuration exists, the built-in column
 * layout is used instead. Clicking View sends an as-at date to the procedure and sets each row's
 * balance. It then applies formulas, conditions and grouping in that order and binds the result.
 * The IReport members hand the grid, that same column set and the summary data to shared helpers
 * for printing, export, email, pivot and chart.
 */
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using TalleTor.Constants;
using GarlaRex.ControlFactory;
using System.Data;
using ValdaVio;
using ZendaVan;
using FensaLia;
using Microsoft.Win32;
using System.Xml.Linq;
using System.ComponentModel;
using DevExpress.Xpf.Grid;
using GarlaRex;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class SizeWiseStockBalancesSummary : UserControl, IReport
    {
        #region Common
        #region Initialization
        LandevelMenuItemData _fmData;
        int _menuItemId;
        SizeWiseStockBalancesViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid; replaced on each successful view and emptied by
        /// ClearReportData.
        /// </summary>
        List<SizeWiseStockBalancesData> classList;
        Dictionary<string, string> filterDict;
        int currentDisplayIndex;
        /// <summary>
        /// Works with currentDisplayIndex, which the reordering handler sets and the display-index
        /// handler resets to -1.
        /// </summary>
        bool StopDisplayIndexChanging = false;
        List<TextBox> textBoxesList;
        ConfigurationHelper ch;
        TrailVersionHelper tvh;
        /// <summary>
        /// Replaced in ApplyingConfiguration by a "Columns" element holding only configured columns
        /// that carry a ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        XElement FormulaEle;//For Formula Column List
        List<string> groupbyList;
        /// <summary>
        /// Group-by keys and values read from GroupByData; grouping in btnView_Click runs only when
        /// valuesList has entries.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// The whole saved configuration, or null when none exists; it is passed to the print
        /// helpers as is.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Filter conditions from the Conditions element, applied to fetched rows before grouping.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        DataConnHelper dch;
        MSGHelper msh;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Computed once from the menu data and merged with every column list this screen builds.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Every helper and list is created before ApplyingConfiguration runs, because that method
        /// reads ch and userRequiredColumnsList and may overwrite keysList, valuesList and
        /// conditionsList.
        /// </summary>
        public SizeWiseStockBalancesSummary(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new SizeWiseStockBalancesViewModel();
            classList = new List<SizeWiseStockBalancesData>();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            filterDict = new Dictionary<string, string>();
            textBoxesList = new List<TextBox>();
            groupbyList = new List<string>();
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ApplyingConfiguration();
            // Assigned after ApplyingConfiguration so the Tag holds the colour columns it built,
            // not the initial "ColumnsData" element.
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// To Avoid the Designer Loading Problems
        /// </summary>
        public SizeWiseStockBalancesSummary(bool forConfiguration)
        {
            // Only InitializeComponent runs here; none of the helper fields or configuration are
            // set up.
            this.InitializeComponent();
        }

        #endregion
        #region ApplyingConfigurationAtFormLoad
        /// <summary>
        /// Walks the top-level configuration elements by name, so their order in the XML does not
        /// matter, and unknown names are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xeleConfiguration = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Reset here, so colour columns come only from StandardColumns in the current
            // configuration.
            colorsColumnXEle = new XElement("Columns");
            if (xeleConfiguration != null && xeleConfiguration.HasElements)
            {
                configColumnsListXEle = xeleConfiguration;
                foreach (XElement xele in xeleConfiguration.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement xeleConfigColumns = xeleConfiguration.Element("StandardColumns");
                        if (xeleConfigColumns != null && xeleConfigColumns.HasElements)
                        {
                            // Grid columns come from the saved StandardColumns merged with the
                            // user-required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, xeleConfigColumns.Elements().ToList()));
                            foreach (XElement xElement in xeleConfigColumns.Elements())
                            {
                                // Only columns with a ColumnColor child are collected;
                                // AssignCellStyle later styles cells from this set.
                                if (xElement.Element("ColumnColor") != null && xElement.HasElements)
                                {
                                    colorsColumnXEle.Add(xElement);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement xeleFormulaColumns = xeleConfiguration.Element("FormulaColumn");
                        if (xeleFormulaColumns != null && xeleFormulaColumns.HasElements)
                        {
                            // FormulaEle stays null unless FormulaColumn has children; callers
                            // check for null before evaluating formulas.
                            FormulaEle = xeleFormulaColumns;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement eThree in xele.Elements())
                        {
                            if (eThree.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Each GroupByKeys or GroupByValues child replaces the previous
                                // list, so a later duplicate element wins.
                                keysList = new ReportConfigGroupByHelper().GetKeysList(eThree);
                            }
                            else if (eThree.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = new ReportConfigGroupByHelper().GetValuesList(eThree);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsDataList(xele);
                    }

                }
            }
            else
            {
                // Missing or empty configuration also falls back to the built-in layout, but
                // leaves formulas, grouping and conditions at their empty defaults.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #endregion  
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row numbers shown in the header are one-based; the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();//For Including Row Header
        }
        private void headerReport_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            // After a reorder records index 3, this call sets the flag and resets the index to -1,
            // and the check below then clears the flag within the same call. Because the index
            // starts at 0, a change with no reorder before it also takes this branch.
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            if (currentDisplayIndex == -1) StopDisplayIndexChanging = false;
        }
        private void headerReport_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Records the column's position before the move, for the display-index handler.
            currentDisplayIndex = e.Column.DisplayIndex;
        }
        #endregion
        #region ColumnListFromSP
        public XElement GetColumnXElementList()
        {
            // Built-in column layout. Only the three quantity columns set Total and TotalSum to 1,
            // and HSN is the one column hidden by default. TypeId values are the integer forms of
            // MstTypeId members joined into the text.
            string stdColumns =
            " <ReportConfigurationData>" +
            " <StandardColumns>" +
            " <Column RNo='1' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Product).ToString() + "'/>" +
            " <Column RNo='2' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            " <Column RNo='3' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Brand).ToString() + "'/>" +
            " <Column RNo='4' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Category).ToString() + "'/>" +
            " <Column RNo='5' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.SubCategory).ToString() + "'/>" +
            " <Column RNo='6' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Type).ToString() + "'/>" +
            " <Column RNo='7' Binding='SubType' ColumnName='SubType' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.SubType).ToString() + "'/>" +
            " <Column RNo='8' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Style).ToString() + "'/>" +
            " <Column RNo='9' Binding='StyleNo' ColumnName='StyleNo' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            " <Column RNo='10' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Variant).ToString() + "'/>" +
            " <Column RNo='11' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Color).ToString() + "'/>" +
            " <Column RNo='12' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Size).ToString() + "'/>" +
            " <Column RNo='13' Binding='Barcode' ColumnName='Barcode' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
            " <Column RNo='14' Binding='ReceivedQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
            " <Column RNo='15' Binding='IssuedQty' ColumnName='Issued Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
            " <Column RNo='16' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
            " </StandardColumns>" +
            " </ReportConfigurationData> ";

            // The root is ReportConfigurationData, containing StandardColumns, containing Column,
            // which is why callers take Elements().Elements() to reach the columns.
            return XElement.Parse(stdColumns);
        }
        #endregion

        #region Methods FROM IReports
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styling is applied before the date check, so it runs even when no data is
            // loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            if (dpAsAt.SelectedDate.HasValue)
            {
                _viewModel.BranchList = new ConfigurationHelper().GetBranchesListBranchWise();
                // Sends the procedure a ReportData/Options element whose AsAt attribute is the
                // picked date in year-month-day form with hyphens.
                XElement xeleRptData = new XElement("ReportData",
                                        new XElement("Options",
                                            new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd"))));
                // The empty SizeWiseStockBalancesData instance tells the helper which type to
                // build per row; the results are cast back to that type.
                List<SizeWiseStockBalancesData> SizeWiseStockBalancesList = dch.GetReportDataList(SPName.USP_GetStockBalanceSizeWiseList.ToString(), xeleRptData, TransType.Select.ToString(), new SizeWiseStockBalancesData()).Cast<SizeWiseStockBalancesData>().ToList();
                if (SizeWiseStockBalancesList != null && SizeWiseStockBalancesList.Count > 0)
                {
                    // Balance is set on each row in place, for example 50 received and 20 issued
                    // give 30; ToList forces the lambda to run over every row.
                    var Cacl = SizeWiseStockBalancesList.Select(x => { x.BalanceQty = x.ReceivedQty - x.IssuedQty; return x; }).ToList();

                    if (FormulaEle != null)
                    {
                        // Formula columns are evaluated per row after the balance is set, so
                        // formulas can use BalanceQty; ToList again forces each call.
                        var sales = SizeWiseStockBalancesList.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    if (conditionsList.Count > 0)
                    {
                        // Conditions filter the rows before grouping, so grouped totals cover only
                        // rows that pass.
                        SizeWiseStockBalancesList = gbh.GetConditionsDataList(SizeWiseStockBalancesList, conditionsList).Cast<SizeWiseStockBalancesData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping can collapse many rows into one per key combination, with
                        // values aggregated as the helper defines.
                        SizeWiseStockBalancesList = gbh.GroupingTheGivenListByUsingKeysAndValues(SizeWiseStockBalancesList, keysList, valuesList, new SizeWiseStockBalancesData()).Cast<SizeWiseStockBalancesData>().ToList();
                    }
                    classList = SizeWiseStockBalancesList;
                    // The old binding is cleared before the new list is bound.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = classList;
                    // When conditions remove every row, the grid is unbound here, but the view
                    // model and classList are kept, unlike the no-data branch below.
                    if (classList.Count == 0)
                    {
                        this.dynamicReport.dgReport.ItemsSource = null;
                    }
                }
                else
                {
                    // No rows from the procedure resets the view model, the summary panel and the
                    // grid.
                    ClearReportData();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select AsAt Date.");
            }
        }

        public int ReportID { get; set; }
        public int ReportOptions()
        {
            return 1;
        }
        public Boolean ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // Opens print design in DiaryPrint mode, with blank data instances as the row types.
            NewPrintDesignHelper npd = new NewPrintDesignHelper(_menuItemId, PrintMode.DiaryPrint.ToString());
            npd.PrintDesignProcess(new SizeWiseStockBalancesData(), new SizeWiseStockBalancesData(), new SizeWiseStockBalancesData(), PrintMode.DiaryPrint.ToString());
        }
        public bool PrintReport()
        {
            // Printing uses the built-in column list plus formulas, the saved configuration, the
            // summary data and the spOptions panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, this.dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

        }
        public string ExportReport()
        {
            // Exports the grid with the summary data source and header, named after the menu item,
            // and returns what the helper returns.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            // Same inputs as export, plus the menu item id, for sending the exported file by
            // email.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public Boolean SaveConfigSettings()
        {
            ConfigHelperForTrans confightr = new ConfigHelperForTrans();
            // Saves the current grid layout against the built-in column list; the method returns
            // true whatever the helper does.
            confightr.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }
        public void ClearReport()
        {
            // The as-at date is reset to now before the data is cleared.
            this.dpAsAt.SelectedDate = DateTime.Now;
            ClearReportData();

        }
        private void ClearReportData()
        {
            // A fresh view model drops the previous summary values, so spOptions must be rebound
            // to its summary data.
            _viewModel = new SizeWiseStockBalancesViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound first, so clearing the list does not alter displayed rows.
            classList.Clear();

        }
        #endregion
        private void btnheaderBranch_Click(object sender, RoutedEventArgs e)
        {

        }
        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the same merged column set as the default grid layout, plus the current
            // grid, summary and formulas.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart takes the same inputs as pivot, plus a blank row instance that gives the
            // helper the data type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SizeWiseStockBalancesData());
        }

        #region Additional Printing for Reports        
        public Boolean AdvPrintReport()
        {
            // Advanced print passes the saved configuration with the built-in columns, but no
            // formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion
    }
}
