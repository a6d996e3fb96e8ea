/*
 * Shows a daily stock account report in a DevExpress grid for one product group and a date range.
 * The constructor applies the saved report configuration, or the built-in column list when none is
 * saved, and binds the options panel and grid to the view model. On View, two stored-procedure
 * calls return the stock trail and the opening balance. The view model filters those rows, sorts
 * them by time and runs balances through them, then formulas, conditions and grouping are applied
 * before the rows are bound. The last row's OpenQty and CloseQty are kept in shared fields that
 * the custom summary handler puts into the footer; a filter change updates them and a product
 * change clears them. Print, export, email, pivot and chart work is handed to the configuration
 * helper with the same column definitions.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DevExpress.Data;

namespace RalbeFen.LandevelDynamicReports.Production
{
    public partial class RG1DailyStockAccountReportUC : UserControl, IReport
    {
        #region Global Variables
        /// <summary>
        /// Menu item data: supplies the menu id, the report name and the key for config lookups.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId = 0;
        ProductionProductionTaxReportsViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid and used for printing and export; replaced on View,
        /// emptied on product change or clear.
        /// </summary>
        List<ProductionStockReportsData> classList = new List<ProductionStockReportsData>();
        ConfigurationHelper ch;
        /// <summary>
        /// Formula column config; stays null unless the saved config has a FormulaColumn element
        /// with children, and while null the formula step is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values and the filter conditions, parsed from the saved config;
        /// grouping only runs when valuesList is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element of the saved config, or null when none was found; passed to
        /// print helpers next to the built-in list.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        MSGHelper msh;
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        /// <summary>
        /// Last row's OpenQty and CloseQty after View; the footer falls back to these when the
        /// filtered values are zero.
        /// </summary>
        decimal openBalance = 0;
        decimal closeBalance = 0;

        /// <summary>
        /// Last visible row's OpenQty and CloseQty after a filter change; these win in the footer
        /// whenever they are non-zero.
        /// </summary>
        decimal openTotalsum = 0;
        decimal closeTotalsum = 0;
        /// <summary>
        /// Field names returned when the custom summary items are registered; only OpenQty and
        /// CloseQty entries are read from it.
        /// </summary>
        List<string> columns;
        #endregion

        #region Constructor
        /// <summary>
        /// Order matters: ch and userRequiredColumnsList must exist before ApplyingConfiguration
        /// merges them, and grid columns are added before the summary items that refer to them.
        /// </summary>
        public RG1DailyStockAccountReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionProductionTaxReportsViewModel();
            classList = new List<ProductionStockReportsData>();
            filterDict = new Dictionary<string, string>();

            keysList = new List<string>(); valuesList = new List<string>(); conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);

            // Columns the user must always see; merged into every column list built below.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            this.ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            comboProductGroup.ItemsSource = _viewModel.ProductGroupsList;

            dynamicReport.dgReport.TransactionId = MenuItemId.RG1DailyStockAccountReport;
            // Until View is clicked, the grid is bound to the view model's summary source rather
            // than to classList.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;

            columns = new List<string>();
            // Same config lookup as ApplyingConfiguration; when nothing is saved, the summary
            // items come from the built-in column XML instead.
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (xele != null && xele.HasElements)
            {
                columns = ch.AddingCustomSummaryList(xele, dynamicReport.dgReport);
            }
            else
            {
                columns = ch.AddingCustomSummaryList(GetColumnXElementList(), dynamicReport.dgReport);
            }

            // Any change of product group wipes the shown rows and the footer balances.
            comboProductGroup.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(comboProduct_SelectionChanged);
            dynamicReport.Tag = _fmData;

            // Replaces the computed footer totals for the opening and closing quantity columns.
            dynamicReport.dgReport.CustomSummary += new DevExpress.Data.CustomSummaryEventHandler(dgReport_CustomSummary);
        }

        /// <summary>
        /// Only OpenQty and CloseQty are overridden; other fields keep the grid's own summary.
        /// Example: after View the last row has OpenQty 120, so openBalance is 120; a filter leaves
        /// a last visible row with OpenQty 80, so openTotalsum is 80 and the footer shows 80. A
        /// filtered value of exactly 0 is treated as unset and shows openBalance instead.
        /// </summary>
        void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            if (e.Item != null)
            {
                SummaryItemBase sItem = e.Item as SummaryItemBase;
                if (sItem != null)
                {
                    if (sItem.FieldName == "OpenQty")
                    {
                        if (openTotalsum == 0)
                            e.TotalValue = openBalance;
                        else
                            e.TotalValue = openTotalsum;
                    }
                    else if (sItem.FieldName == "CloseQty")
                    {
                        if (closeTotalsum == 0)
                            e.TotalValue = closeBalance;
                        else
                            e.TotalValue = closeTotalsum;
                    }
                }
            }
        }

        void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new empty list is handed to the view model, so the summary panel is recomputed
            // from no rows.
            classList = new List<ProductionStockReportsData>();
            _viewModel.UpdateSummaryDataForRG1DailyStockAccountReport(classList, FormulaEle);
            _viewModel._summaryData.Date = string.Empty;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // All four balance fields are zeroed before the footer refresh, so the handler writes
            // 0 rather than stale balances.
            this.openTotalsum = 0;
            this.closeTotalsum = 0;
            this.openBalance = 0;
            this.closeBalance = 0;
            dynamicReport.dgReport.UpdateTotalSummary();
        }
        void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            // The unfiltered balances are zeroed first, so a filtered last-row value of 0 now
            // shows 0 in the footer rather than the old balance.
            this.openBalance = 0;
            this.closeBalance = 0;            
            // Sets openTotalsum and closeTotalsum from the visible rows; classList itself is not
            // changed, because the method replaces its list argument locally.
            this.GetFilterList(dynamicReport.dgReport, classList, columns);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Creates no helpers, view model or UI; only the other constructor prepares the control
        /// for use.
        /// </summary>
        public RG1DailyStockAccountReportUC()
        {
        }
        #endregion

        #region Grid Events
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region Methods
        #region ApplyingConfiguration
        /// <summary>
        /// Walks the children of the saved config and picks a branch by element name.
        /// StandardColumns adds grid columns, FormulaColumn sets FormulaEle, GroupByData fills the
        /// keys and values, and Conditions fills the condition list. When the config exists but has
        /// no StandardColumns element, no columns are added here. With no config at all, the
        /// built-in columns are used.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (xele != null && xele.HasElements)
            {
                foreach (var element in xele.Elements())
                {
                    if (element.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement _configColumnsListXEle = xele.Element("StandardColumns");
                        configColumnsListXEle = _configColumnsListXEle;

                        if (_configColumnsListXEle != null && _configColumnsListXEle.HasElements)
                        {
                            // The saved column list is merged with the user-required columns
                            // before the grid columns are created.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, _configColumnsListXEle.Elements().ToList()));
                        }
                        else
                        {
                            // Elements().Elements() steps from the root to StandardColumns and
                            // then to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (element.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement _formulaEle = xele.Element("FormulaColumn");
                        if (_formulaEle != null && _formulaEle.HasElements)
                        {
                            FormulaEle = _formulaEle;
                        }
                    }
                    else if (element.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var item in element.Elements())
                        {
                            if (item.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item);
                            }
                            else if (item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item);
                            }
                        }
                    }
                    else if (element.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(element);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

            // Runs after every branch above has added columns, so it can find the column to hide.
            foreach (var column in dynamicReport.dgReport.Columns)
            {
                if (column.FieldName == "Rno")
                    column.Visible = false;
            }

        }
        #endregion ApplyingConfiguration

        #region btnView_Click
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }
        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be set in the view model; otherwise the else branch reports which
            // date is missing.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // In month-and-year mode the view model recomputes the date range first, so the
                // filter XML built below uses the adjusted dates.
                if (_viewModel._summaryData.MonthAndYear)
                    _viewModel.GetFromDateAndToDateForRGBooks();
                // A product group with Id greater than 0 is required; an unselected or blank group
                // only produces a message.
                if (_viewModel._summaryData.ProductsGroup != null && _viewModel._summaryData.ProductsGroup.Id > 0)
                {
                    XElement xele = _viewModel.GetReportFilterXElementForStockReports(_viewModel._summaryData.ProductsGroup.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                    string stockTrail = string.Empty;
                    List<ProductionStockReportsData> list = new List<ProductionStockReportsData>();

                    // Both calls share the same filter XML: one returns the stock trail text, the
                    // other returns the opening balance as a string.
                    stockTrail = dch.GetResultFromDataBase(SPName.rptPmtPmtStockTrail.ToString(), xele, TransType.PMTRG1StockTrans.ToString());

                    string openingBalanceDTStr = dch.GetResultFromDataBase(SPName.rptPmtPmtTaxReports.ToString(), xele, TransType.PMTRG1DailyStockAccReport.ToString());

                    if (!string.IsNullOrEmpty(stockTrail))
                    {
                        // Three view-model filter passes, each re-sorted by DateTime; the later
                        // passes take the previous result together with the raw trail text.
                        list = _viewModel.GetFilterList(stockTrail).OrderBy(x => x.DateTime).ToList();
                        list = _viewModel.GetFilterList(list, stockTrail).OrderBy(x => x.DateTime).ToList();
                        list = _viewModel.GetFinalFilterList(list, stockTrail).OrderBy(x => x.DateTime).ToList();

                        int openingBalance = 0;

                        // An empty result leaves the balance at 0; text that is not a whole number
                        // makes Convert.ToInt32 throw FormatException.
                        if (!string.IsNullOrEmpty(openingBalanceDTStr)) openingBalance = Convert.ToInt32(openingBalanceDTStr);

                        // Running balances start from the opening balance fetched above.
                        list = _viewModel.UpdateBalances(list, openingBalance);

                    }

                    // An empty trail leaves the list empty, which leads to ClearReport: the dates
                    // reset to today and the data is cleared.
                    if (list != null && list.Count > 0)
                    {
                        if (FormulaEle != null)
                        {
                            // Select is used only for its side effect: each row is updated in
                            // place with the formula values, ToList forces the evaluation, and the
                            // result is discarded.
                            list.Select(x =>
                                {
                                    ch.GetFormulaXeleData(x, FormulaEle);
                                    return x;
                                }).ToList();
                        }

                        if (conditionsList.Count > 0)
                        {
                            // Keeps only the rows that meet the configured conditions, then casts
                            // them back to the row type.
                            list = gbh.GetConditionsDataList(list, conditionsList).Cast<ProductionStockReportsData>().ToList();
                        }

                        // Grouping needs keys and at least one value column; the helper returns a
                        // new list of grouped rows.
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new ProductionStockReportsData()).Cast<ProductionStockReportsData>().ToList();
                        }

                        _viewModel._reportDataSource = list;

                        classList = list;
                        // The old binding is cleared before the new rows are attached.
                        this.dynamicReport.dgReport.ItemsSource = null;
                        this.dynamicReport.dgReport.ItemsSource = classList;

                        int rowCount = classList.Count;

                        // Reads the last row's display text. With 3 rows, index 2 is read. The
                        // text has to parse as a decimal in the current culture, or
                        // Convert.ToDecimal throws.
                        if (columns != null && columns.Count > 0 && rowCount > 0)
                        {
                            foreach (string column in columns)
                            {
                                if (column == "OpenQty")
                                    openBalance = Convert.ToDecimal(dynamicReport.dgReport.GetCellDisplayTextByListIndex(rowCount - 1, column));
                                else if (column == "CloseQty")
                                    closeBalance = Convert.ToDecimal(dynamicReport.dgReport.GetCellDisplayTextByListIndex(rowCount - 1, column));
                            }
                        }
                        else
                        {
                            // With no summary columns registered, the fallback balances are
                            // zeroed.
                            openBalance = 0;
                            closeBalance = 0;
                        }

                        // The summary panel is updated from the final rows before the footer is
                        // refreshed, so the handler reads the new balances.
                        _viewModel.UpdateSummaryDataForRG1DailyStockAccountReport(classList, FormulaEle);
                        this.dynamicReport.dgReport.UpdateTotalSummary();
                    }
                    else
                    {
                        ClearReport();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Product Group.");
                }
            }
            else
            {
                // This branch checks the date pickers, not the view model strings. Neither date
                // set gives one message; if only From is set, To is reported; otherwise From is
                // reported.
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

        #endregion btnView_Click
        #endregion Methods

        #region Interface Methods

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            return 1;
        }
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer for this menu item in normal mode, passing three new empty row
        /// objects.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Normal.ToString());
            pdh.PrintDesignProcess(new ProductionStockReportsData(), new ProductionStockReportsData(), new ProductionStockReportsData(), PrintMode.Normal.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }
        /// <summary>
        /// Prints only when rows are loaded, using the visible columns taken from the saved config
        /// and the built-in list. Returns the helper's result, or false after showing a message
        /// when there are no rows.
        /// </summary>
        private bool PrintMechanism()
        {
            bool isPrinted = false;

            NewPrintHelper ph = new NewPrintHelper(_menuItemId);

            if (classList != null && classList.Count > 0)
            {
                List<ReportColumnsData> visibleColumnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                isPrinted = ph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, visibleColumnsList, spOptions);
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Please Select Body.");
            }

            return isPrinted;
        }

        /// <summary>
        /// Header entries are "cell,value" strings: the starting row is 8, and Q5, S5 and T5 get
        /// the group name, month and year of FromDate, added only when a group is set.
        /// </summary>
        public string ExportReport()
        {
            string month = _viewModel.GetMonth();
            List<string> headerValues = new List<string>();

            headerValues.Add("Starting RowNo,8");
            if (_viewModel._summaryData.ProductsGroup != null && _viewModel._summaryData.FromDate != null)
            {
                headerValues.Add("Q5," + _viewModel._summaryData.ProductsGroup.Name + "");
                headerValues.Add("S5," + month + "");
                headerValues.Add("T5," + _viewModel._summaryData.FromDate.Year.ToString() + "");
            }
            return ch.ExportReportWithHeaderandSummaryForListingReportPredefinedExport(dynamicReport.dgReport, classList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions, headerValues);
        }

        public bool EmailReport(XElement xele)
        {
            // Exports the grid with the built-in column list and the formula config, and sends the
            // file through the helper.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            // This local ch is a ConfigHelperForTrans and hides the field of the same name. It
            // saves the current grid layout, and the method always returns true.
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            ch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
            // Not Implemented for this Report
        }

        /// <summary>
        /// Both date pickers go back to today before the data is cleared.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // A fresh view model drops the summary values; the options panel is rebound to it, and
            // the product group combo is given a blank item.
            _viewModel = new ProductionProductionTaxReportsViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            comboProductGroup.SelectedItem = new CommonMstData();
            comboProductGroup.Text = string.Empty;
            dynamicReport.dgReport.ItemsSource = null;
            _viewModel._summaryData.Date = string.Empty;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // Cleared in place, so any other reference to this list also sees it empty.
            classList.Clear();
        }
        #endregion Interface Methods

        #region DataMethods

        /// <summary>
        /// Builds the built-in column definitions: a ReportConfigurationData root holding
        /// StandardColumns with 20 Column elements, RNo 0 to 19. OpenQty and CloseQty set Total but
        /// not GroupSum or TotalSum, unlike the other quantity and amount columns. The XML is
        /// parsed again on each call, so every caller gets its own tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string ReportString = "<ReportConfigurationData> " +
                                    "<StandardColumns>" +
                                    "<Column RNo='0' Binding='RNo' ColumnName='RNo' Caption='' DataType='Int' Width='50' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +

                                    "<Column RNo='1' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +

                                    "<Column RNo='2' Binding='OpenQty' ColumnName='Open Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='9'/>" +

                                    "<Column RNo='3' Binding='MFGQty' ColumnName='Mfg Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +

                                    "<Column RNo='4' Binding='TotalQty' ColumnName='Total Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +

                                    "<Column RNo='5' Binding='HCQty' ColumnName='Home Con Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='6' Binding='HCValue' ColumnName='Home Con Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +

                                    "<Column RNo='7' Binding='EUCQty' ColumnName='EUC Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='8' Binding='EUCValue' ColumnName='EUC Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +

                                    "<Column RNo='9' Binding='EUBQty' ColumnName='EUB Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='10' Binding='EUBValue' ColumnName='EUB Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +

                                    "<Column RNo='11' Binding='OFQty' ColumnName='OF Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='12' Binding='OFValue' ColumnName='OF Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +

                                    "<Column RNo='13' Binding='BED' ColumnName='Excise Duty' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='14' Binding='EdCess' ColumnName='Ed Cess' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='15' Binding='SHEdCess' ColumnName='SH Ed Cess' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='16' Binding='Others' ColumnName='Others' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='17' Binding='TotalDuty' ColumnName='Total Duty' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2'/>" +

                                    "<Column RNo='18' Binding='CloseQty' ColumnName='Close Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='9'/>" +

                                    "<Column RNo='19' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +

                                    "</StandardColumns>" +
                                    "</ReportConfigurationData>  ";

            return XElement.Parse(ReportString);
        }
        #endregion DataMethods

        #region ComboProduct
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing in the product group combo searches only the group master type, against the
            // current view model's group list.
            List<int> mastertypes = new List<int>();
            mastertypes.Add(Convert.ToInt32(MstTypeId.Group));
            ch.comboCommonMstPreviewTextInput(mastertypes, sender as ComboBox, e, _viewModel.ProductGroupsList, MasterType.PMTProductGroup);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<int> mastertypes = new List<int>();
            mastertypes.Add(Convert.ToInt32(MstTypeId.Group));

            // Key handling for the same combo, with the same master type and list.
            ch.ComboMastersPreviewKeyDown(mastertypes, sender as ComboBox, e, _viewModel.ProductGroupsList, MasterType.PMTProductGroup, 0);
        }
        #endregion

        #region btnPivot
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot is built from the built-in columns merged with the user-required ones, not
            // from the saved config's column list.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        #endregion

        #region btnChart
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart uses the same column list as the pivot, plus an empty row object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionStockReportsData());
        }
        #endregion

        /// <summary>
        /// Runs only when summary columns exist. It collects every visible row, then reads the
        /// display text at rowCount − 1: with 5 visible rows, index 4 supplies openTotalsum and
        /// closeTotalsum. When no rows are visible, both are zeroed.
        /// </summary>
        public void GetFilterList(GarlaRex.ControlFactory.DevExpGridControl dgReport, List<ProductionStockReportsData> list, List<string> columns)
        {
            if (columns != null && columns.Count > 0)
            {
                list = new List<ProductionStockReportsData>();
                for (int r = 0; r < dgReport.VisibleRowCount; r++)
                {
                    list.Add(dgReport.GetRow(r) as ProductionStockReportsData);
                }
                int rowCount = list.Count;
                if (rowCount > 0)
                {
                    foreach (string column in columns)
                    {
                        if (column == "OpenQty") this.openTotalsum = Convert.ToDecimal(dgReport.GetCellDisplayText(rowCount - 1, column));
                        if (column == "CloseQty") this.closeTotalsum = Convert.ToDecimal(dgReport.GetCellDisplayText(rowCount - 1, column));
                    }
                }
                else
                {
                    this.openTotalsum = 0;
                    this.closeTotalsum = 0;
                }
            }
        }
        #region AdvancedPrint
        public bool AdvPrintReport()
        {
            // Advanced print gets both the built-in column XML and the saved StandardColumns
            // element, along with the summary data and options panel.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, this.spOptions);
        }
        #endregion AdvancedPrint
    }
}
