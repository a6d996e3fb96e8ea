/*
 * Shows pending production orders for a date range as a configurable grid report. The constructor
 * reads the saved layout into fields: columns, an optional formula column, grouping keys and
 * values, and conditions. The view action fetches rows from a stored procedure, applies the
 * formula, conditions and grouping in that order, and keeps the result in the view model.
 * Per-column text filters typed into the grid are kept in a dictionary and reapplied over that
 * kept list to build classList. The grid, summary, row count, printing, export and email all read
 * classList. Clearing swaps in a fresh view model and rebinds the grid and footer to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor.Constants;
using PrivoLia.ProductionModels;
using GarlaRex.Helpers;
using TalleTor.Rules;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Data;
using TalleTor.DataModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using ValdaVio;
using DevExpress.Xpf.Grid;
using RalbeFen.Helpers;

namespace RalbeFen.LandevelDynamicReports.Production
{
    /// <summary>
    /// Interaction logic for PendingProductionProductionOrderReportUC.xaml
    /// </summary>
    public partial class PendingProductionProductionOrderReportUC : UserControl, IReport
    {
        #region Fields

        LandevelMenuItemData _fmData;
        int _menuItemId;
        ProductionProductionReportViewModel _viewModel;

        /// <summary>
        /// Maps a column's DesignName to its lower-cased filter text; the key is an empty string
        /// when the search text box carries no column in its Tag.
        /// </summary>
        Dictionary<string, string> filterDict;

        /// <summary>
        /// Rows currently shown after the column filters; printing, export and email read this
        /// list, so it is reassigned after every view and every filter change.
        /// </summary>
        List<ProductionProductionReportData> classList;

        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the saved configuration has a non-empty FormulaColumn element; while it is
        /// null the formula step is skipped on view.
        /// </summary>
        XElement FormulaEle;
        MSGHelper msh;
        /// <summary>
        /// Grouping runs on view only when valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Empty means the condition step is skipped on view.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, or null when the configuration has none; printing
        /// combines it with the built-in column list.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;

        #endregion

        #region Constructor

        public PendingProductionProductionOrderReportUC(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionProductionReportViewModel();
            classList = new List<ProductionProductionReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Must be read before ApplyingConfiguration, which merges these required columns into
            // every column list it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Fills the formula, condition and grouping fields that every later view reads, and
            // adds the grid columns.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.PendingProductionProductionOrder;
            // The grid and footer both start on the summary source; a view later points the grid
            // at classList while the footer keeps the summary source.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgReport.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReport_LoadingRow);
            dynamicReport.dgReport.PreviewKeyUp += new KeyEventHandler(dgReport_PreviewKeyUp);
            this.Loaded += PendingProductionProductionOrderReportUC_Loaded;
            dynamicReport.Tag = _fmData;
        }

        void PendingProductionProductionOrderReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region Show Code
        public PendingProductionProductionOrderReportUC()
        {
        }

        #endregion

        #region Events

        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, e.g. the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew column = null;
            // Searching happens only on Return and only when the grid has set enterKeyChecked; the
            // flag is reset afterwards so the next Return does not search again until the grid
            // sets it.
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        // The filter text box's Tag holds the column being filtered; without it
                        // the search is stored under an empty key.
                        column = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DoSearch(column);
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }

        private void ApplyingConfiguration()
        {
            // When nothing is saved, or the saved element has no children, the built-in default
            // columns are used.
            XElement configurationXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configurationXEle != null && configurationXEle.HasElements)
            {
                foreach (var element in configurationXEle.Elements())
                {
                    // Top-level children are matched by name; any other element name is ignored.
                    if (element.Name.ToString().Equals("StandardColumns"))
                    {
                        var configColumnsListXEle = configurationXEle.Element("StandardColumns");
                        this.configColumnsListXEle = configColumnsListXEle;
                        if (configColumnsListXEle != null && configColumnsListXEle.HasElements)
                        {
                            // Saved columns are merged with the user's required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsListXEle.Elements().ToList()));
                        }
                        else
                        {
                            // StandardColumns exists but is empty, so the built-in list is used;
                            // Elements().Elements() steps from ReportConfigurationData through
                            // StandardColumns to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (element.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEle = configurationXEle.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            FormulaEle = formulaXEle;
                        }
                    }
                    else if (element.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var childelement in element.Elements())
                        {
                            if (childelement.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(childelement);
                            }
                            else if (childelement.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(childelement);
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
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both date strings in the summary data must be non-empty; otherwise a warning names
            // the missing date or dates.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML uses the picker dates, the ProductionByDate pending type and the
                // ProductionOrder menu id.
                XElement contextXml = _viewModel.GetPendingReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr, Convert.ToInt32(PendingType.ProductionByDate), Convert.ToInt32(MenuItemId.ProductionOrder));
                List<ProductionProductionReportData> lst = dch.GetReportDataList(SPName.RPT_PENDING_PRODUCTION_ADV.ToString(),
                    contextXml, TransType.Report.ToString(), new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();

                if (lst != null && lst.Count > 0)
                {
                    // GetFormulaXeleData is applied to each row and the same row object is
                    // returned, so the formula values are set on the fetched rows themselves.
                    if (FormulaEle != null)
                    {
                        lst = lst.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    // Conditions run after the formula step, and grouping runs last, so grouping
                    // sees only the rows that passed the conditions.
                    if (conditionsList.Count > 0)
                    {
                        lst = gbh.GetConditionsDataList(lst, conditionsList).Cast<ProductionProductionReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        lst = gbh.GroupingTheGivenListByUsingKeysAndValues(lst, keysList, valuesList, new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                    }

                    // The processed list is kept unfiltered so that later filter changes can be
                    // reapplied to it without a new query; any filters already in filterDict are
                    // applied straight away.
                    _viewModel._reportDataSource = lst;
                    classList = GetFilterList();
                    // Clearing ItemsSource first makes the grid drop its current items before
                    // binding the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                    // When the filters leave no rows, one blank row is shown, while classList
                    // stays empty so the row count reads zero.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows came back, so the report is reset to an empty view model.
                    ClearReportData();
                }
                // Runs after both branches; after ClearReportData, classList is empty and the
                // count becomes 0.
                ch.TotalRowCountUpdation(dynamicReport, classList.Count);
            }
            else
            {
                // Example: From Date set and To Date empty gives "Please Select To Date."; neither
                // set gives the combined message.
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

        #endregion

        #region IReport Members

        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Only the plain report option is offered for this screen.
        /// </summary>
        public int ReportOptions()
        {
            return (int)ReportOption.OnlyReport;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper np = new NewPrintDesignHelper(_menuItemId, PrintMode.ListingPrint.ToString());
            np.PrintDesignProcess(new ProductionProductionReportData(), new ProductionProductionReportData(), new ProductionProductionReportData(), PrintMode.ListingPrint.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }


        public bool AdvPrintReport()
        {
            return true;
        }

        /// <summary>
        /// Returns false with a warning when no rows are shown; otherwise prints classList using
        /// the visible columns resolved from the saved element and the default list.
        /// </summary>
        private bool PrintMechanism()
        {
            bool isPrintSucceed = false;
            NewPrintHelper logicalPrint = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                List<ReportColumnsData> columns = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());

                isPrintSucceed = logicalPrint.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, columns,spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Select Body.");
            }
            return isPrintSucceed;
        }

        public string ExportReport()
        {
            // Exports the shown rows together with the summary values and the options panel, named
            // after the menu item.
            return ch.ExportReportWithHeaderandSummaryForListingReport(dynamicReport.dgReport, classList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReports(_menuItemId,dynamicReport.dgReport, classList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the current grid layout, with the built-in column list passed alongside it.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are reset to today's date before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model discards the stored rows and the summary, so the options panel and
            // both grids are rebound to its objects.
            _viewModel = new ProductionProductionReportViewModel();

            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
            // classList is cleared in place, so printing or export afterwards sees no rows.
            classList.Clear();
            ch.TotalRowCountUpdation(dynamicReport, classList.Count);
        }

        /// <summary>
        /// Stores, replaces or removes the filter for one column, then rebuilds classList from the
        /// unfiltered rows. Example: typing "ABC" in a column stores "abc" under that column's
        /// DesignName, and empty text removes that column's entry.
        /// </summary>
        private void DoSearch(ReportDataGridTextColumnNew col)
        {
            var lcaption = string.Empty;
            if (col != null)
            {
                lcaption = col.DesignName;
            }
            string Filter = DynamicReportDataGrid.textBoxtest.ToLower();
            if (!string.IsNullOrEmpty(Filter))
            {
                if (filterDict.ContainsKey(lcaption))
                {
                    filterDict[lcaption] = Filter;
                }
                else
                {
                    filterDict.Add(lcaption, Filter);
                }
            }
            else
            {
                filterDict.Remove(lcaption);
            }
            if (_viewModel != null)
            {
                classList = GetFilterList();
                dynamicReport.dgReport.ItemsSource = classList;
                // The summary is recomputed over the filtered rows, so the totals follow the
                // active filters.
                _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                ch.TotalRowCountUpdation(dynamicReport, classList.Count);

                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }
            }
        }

        /// <summary>
        /// Built-in default layout in RNo order. Qty and PendingQty carry Total='1', and three
        /// columns start hidden. The string is parsed anew on each call, so every caller gets its
        /// own element.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = "<ReportConfigurationData> <StandardColumns>"
                            + "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' />"
                            + "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' />"
                            + "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' />"
                            + "<Column RNo='3' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  />"
                            + "<Column RNo='4' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />"
                            + "<Column RNo='5' Binding='Qty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' />"
                            + "<Column RNo='6' Binding='PendingQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' />"
                            + "<Column RNo='7' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Unit) + "' />"
                            + "<Column RNo='8' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.PriceListNew) + "' />"
                            + "<Column RNo='9' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "' />"
                            + "<Column RNo='10' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' />"
                            + "<Column RNo='11' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' />"
                            + "<Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' />"
                            + "</StandardColumns>"
                            + "</ReportConfigurationData>  ";
            return XElement.Parse(str);
        }

        /// <summary>
        /// Filters are applied one key at a time, each call narrowing the previous result; with no
        /// filters, the unfiltered list instance itself is returned.
        /// </summary>
        private List<ProductionProductionReportData> GetFilterList()
        {
            List<ProductionProductionReportData> reportFilteredList = _viewModel._reportDataSource;
            ReportFilterHelper flh = new ReportFilterHelper();
            if (filterDict.Keys.Count > 0)
            {
                foreach (var key in filterDict.Keys)
                {
                    string strKey = key.ToString();
                    reportFilteredList =
                        flh.GetAdvancedReportFilterList(dynamicReport.dgReport, reportFilteredList, strKey, filterDict)
                            .Cast<ProductionProductionReportData>()
                            .ToList();
                }
            }

            return reportFilteredList;
        }

        #endregion

        /// <summary>
        /// Clears every filter text box and all stored filters, restoring the full unfiltered list,
        /// or clearing the whole report when that list is empty.
        /// </summary>
        private void btnFilterClear_Click(object sender, RoutedEventArgs e)
        {
            DynamicReportDataGrid.FilterTextBoxClear();
            filterDict = new Dictionary<string, string>();
            classList = GetFilterList();
            if (classList.Count > 0)
            {
                dynamicReport.dgReport.ItemsSource = classList;
                _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                // The footer is rebound because SummaryData has just recomputed the summary for
                // the restored rows.
                dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
                ch.TotalRowCountUpdation(dynamicReport, classList.Count);
            }
            else
            {
                ClearReportData();
            }
        }

        /// <summary>
        /// Shows a single blank row in place of an empty grid; classList and the row count are left
        /// unchanged.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionProductionReportData> lst = new List<ProductionProductionReportData>();
            lst.Add(new ProductionProductionReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = lst;
        }
    }
}
