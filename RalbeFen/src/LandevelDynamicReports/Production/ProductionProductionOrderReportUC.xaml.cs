/*
 * Runs a production order report screen: it lays out grid columns from saved configuration or a
 * built-in default, then fetches rows for a date range when View is clicked. Fetched rows pass
 * through currency conversion, formula columns, conditions and grouping before being stored in the
 * view model as the unfiltered source. Per-column text filters typed into the grid narrow that
 * source into classList, which is what the grid, summary, row count, print, export and email all
 * use. The view model, classList and filterDict are shared state that every display path rebinds
 * after changing.
 */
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.LandevelDynamicReports.Production
{
    /// <summary>
    /// Interaction logic for ProductionProductionOrderReportUC.xaml
    /// </summary>
    public partial class ProductionProductionOrderReportUC : UserControl,IReport
    {
        #region Variables

        /// <summary>
        /// Menu item this report was opened from; the constructor reads its id and it is passed to
        /// the configuration and export helpers.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;

        ProductionProductionReportViewModel _viewModel;
        DataConnHelper dch;
        TrailVersionHelper tvh;
        /// <summary>
        /// Column text filters keyed by the filtered column's DesignName, with lower-cased search
        /// text as the value; GetFilterList applies every entry.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently shown after text filters; print, export, email and the row count all read
        /// this list rather than the unfiltered source.
        /// </summary>
        List<ProductionProductionReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Formula column definitions from saved configuration; null when none are configured,
        /// which skips formula evaluation.
        /// </summary>
        XElement FormulaEle = null;
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// Saved StandardColumns element, kept so printing can merge saved visibility with the
        /// default layout; null when no saved configuration has it.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh;
        List<XElement> userRequiredColumnsList;
        MSGHelper msh;
        #endregion
        #region Constructors
        /// <summary>
        /// The order here matters: the user's required columns must be loaded before
        /// ApplyingConfiguration builds the grid columns from them. The grids and options panel are
        /// then bound to the view model's empty summary so the screen shows a blank report before
        /// any View click.
        /// </summary>
        public ProductionProductionOrderReportUC(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionProductionReportViewModel();
            classList = new List<ProductionProductionReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string> ();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.EnquiryForProductionProductionOrderReport;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            this.dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
            this.dynamicReport.dgReport.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgReport_LoadingRow);
            this.dynamicReport.dgReport.PreviewKeyUp += new System.Windows.Input.KeyEventHandler(dgReport_PreviewKeyUp);
            this.Loaded += ProductionProductionOrderReportUC_Loaded;

            dynamicReport.Tag = _fmData;
            
        }
        /// <summary>
        /// Leaves every field unset and skips InitializeComponent, so none of the report methods
        /// can run on an instance built this way.
        /// </summary>
        public ProductionProductionOrderReportUC()
        {
        }
        #endregion
        #region Events
        private void ProductionProductionOrderReportUC_Loaded(object sender, RoutedEventArgs e)
        {
           
        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets header "1", the tenth "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// A search runs only when Return is released and the shared grid flag shows Enter was
        /// handled in a filter box; the flag is reset afterwards so the next key-up does not search
        /// again.
        /// </summary>
        private void dgReport_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ReportDataGridTextColumnNew col = null;
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        // The focused filter box carries its column in Tag; when it has none, col
                        // stays null and DoSearch uses an empty column name.
                        col = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DoSearch(col);
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }
        /// <summary>
        /// Reads the saved configuration for this menu item and dispatches on each child element's
        /// name: column design, formula columns, group-by keys and values, and conditions. With no
        /// saved data at all, the default layout from GetColumnXElementList is used, merged with
        /// the user's required columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configData != null && configData.HasElements)
            {
                foreach (var cfgValues in configData.Elements())
                {
                    if (cfgValues.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement colDsgn = configData.Element("StandardColumns");
                        configColumnsListXEle = colDsgn;
                        if (colDsgn != null && colDsgn.HasElements)
                        {
                            // Saved column design exists, so its Column elements are merged with
                            // the user's required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, colDsgn.Elements().ToList()));
                        }
                        else
                        {
                            // StandardColumns is present but empty: the first Elements() yields
                            // the default StandardColumns element and the second its Column
                            // children.
                            var defaultColumns = GetColumnXElementList().Elements();
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, defaultColumns.Elements().ToList()));
                        }
                    }
                    else if (cfgValues.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnsDsgn = configData.Element("FormulaColumn");
                        if (formulaColumnsDsgn != null && formulaColumnsDsgn.HasElements)
                        {
                            FormulaEle = formulaColumnsDsgn;
                        }
                    }
                    else if (cfgValues.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var gpValues in cfgValues.Elements())
                        {
                            if (gpValues.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Group-by keys and values are read separately; grouping later
                                // runs only when the values list is non-empty.
                                keysList = gbh.GetKeysList(gpValues);
                            }
                            else if (gpValues.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gpValues);
                            }
                        }
                    }
                    else if (cfgValues.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(cfgValues);
                    }
                }
            }
            else
            {
                var defaultColumns = GetColumnXElementList().Elements();
              
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, defaultColumns.Elements().ToList()));
            }
        }
        #endregion
        #region View,Print And Others
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }
        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be present as yyyyMMdd strings in the bound summary data; otherwise
            // the else branch reports which date is missing.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement reportfilter = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.EnquiryForProductionProductionOrderReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string spName = string.Empty;

                // The stored procedure returns a general list; the prototype instance tells the
                // helper what row type to build, and Cast turns the result back into typed rows.
                List<ProductionProductionReportData> list = dch.GetReportDataList(SPName.GetReportListProdProdnOrder.ToString(), reportfilter, TransType.ProductionProductionOrderReport.ToString(), new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();

                if (list != null && list.Count > 0)
                {
                    // ToList forces the lazy Select to run; the projection itself is discarded, so
                    // the only effect is the assignment made on each row. Example: Gross 500 with
                    // ExchangeRate 2.5 gives GrossInCC 1250.
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        list.Select(x =>
                        {
                            x.GrossInCC = x.Gross * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Same forced Select: the helper is called once per row with the formula
                        // definitions, and the projected list is thrown away.
                        list.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    // Conditions and grouping run after currency and formula values are filled in,
                    // so they work on those computed fields.
                    if (conditionsList.Count > 0)
                    {
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<ProductionProductionReportData>().ToList();
                    }
                    // Grouping needs a non-empty values list; the keys list only has to be
                    // non-null, so it may be empty.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new ProductionProductionReportData()).Cast<ProductionProductionReportData>().ToList();
                    }
                    // The processed list becomes the unfiltered source; any text filters still in
                    // filterDict are reapplied to it right away.
                    _viewModel._reportDataSource = list;
                    classList = GetFilterList();
                    // Setting null first makes the grid drop its old binding, so the new list is
                    // attached even when the reference did not change.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                    // Filters left no rows, so the grid shows one blank placeholder row instead of
                    // nothing.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    ClearReportData();
                }
                // Runs after both branches so the row count always matches classList;
                // ClearReportData has already set it to zero on the empty branch.
                ch.TotalRowCountUpdation(dynamicReport, classList.Count);
            }
            else
            {
                // These checks look at the date pickers, not the strings tested above: both empty
                // asks for both, From set means To is missing, otherwise From is missing.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.EXCEPTION, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.EXCEPTION, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.EXCEPTION, "Please Select From Date.");
                }
            }

        }
        public int ReportID
        {
            get;
            set;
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
            // Opens the print designer in design mode; the new empty rows act only as type samples
            // for header, body and footer fields.
            NewPrintDesignHelper _ph = new NewPrintDesignHelper(_menuItemId, PrintMode.DESIGN.ToString());
            _ph.PrintDesignProcess(new ProductionProductionReportData(), new ProductionProductionReportData(), new ProductionProductionReportData(), PrintMode.DESIGN.ToString());
        }
        public bool PrintReport()
        {
            return PrintMechanism();
        }
        /// <summary>
        /// Prints only when filtered rows exist, using columns built from the saved design merged
        /// with the default layout; with no rows a message is shown and false is returned.
        /// </summary>
        private bool PrintMechanism()
        {
            bool result = false;
            NewPrintHelper _ph = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                 List<ReportColumnsData> cList= ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                 result = _ph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, cList,spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.EXCEPTION, "Please Select Body.");
            }
            return result;
        }
        public string ExportReport()
        {
            // Exports the grid with the filtered rows plus the summary rows and options panel,
            // titled with the menu item's name.
            return ch.ExportReportWithHeaderandSummaryForListingReport(dynamicReport.dgReport, classList, _viewModel._summaryDataSource,_fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Same content as ExportReport, but the exported file is sent by email for this menu
            // item; the passed element is not read here.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReports(_menuItemId, dynamicReport.dgReport, classList, _viewModel._summaryDataSource, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the current grid layout against the default column list so differences from it
            // can be stored; the return is true whatever the helper does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }
        public void ClearReport()
        {
            // Resets both date pickers to the current date before clearing the data.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// A fresh view model discards the fetched source and summary; the panel and both grids
        /// must be rebound to it, since they still point at the old instance.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProductionProductionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
            // Clearing classList in place also empties the old source when no filters were
            // applied, since GetFilterList then returns that same list.
            classList.Clear();
            ch.TotalRowCountUpdation(dynamicReport, classList.Count);
        }
        #endregion
        #region Data Methods
        /// <summary>
        /// Adds, replaces or removes the filter for one column, then rebuilds classList from the
        /// full source so earlier filters on other columns still apply.
        /// </summary>
        private void DoSearch(ReportDataGridTextColumnNew col)
        {
            string FilterColumn = string.Empty;
            if (col != null)
            {
                FilterColumn = col.DesignName;
            }
            // Search text is lower-cased before storing; an empty box removes that column's
            // filter.
            string textBoxValue = DynamicReportDataGrid.textBoxtest.ToLower();
            if (!string.IsNullOrEmpty(textBoxValue))
            {
                if (filterDict.ContainsKey(FilterColumn))
                {
                    filterDict[FilterColumn] = textBoxValue;
                }
                else
                {
                    filterDict.Add(FilterColumn, textBoxValue);
                }
            }
            else
            {
                filterDict.Remove(FilterColumn);
            }
            if (_viewModel != null)
            {
                // Filtering starts again from the unfiltered source each time, not from the
                // previously shown rows.
                classList = GetFilterList();

                dynamicReport.dgReport.ItemsSource = classList;
                _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                ch.TotalRowCountUpdation(dynamicReport, classList.Count);
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }
            }

        }
        /// <summary>
        /// Builds the default layout of 23 columns, RNo 0 to 22, by splicing MstTypeId values into
        /// the XML as TypeId attributes for master-linked columns. Seven columns start hidden, and
        /// four (LRNo, Qty, Gross, GrossInCC) have Total set. A new element is parsed on every
        /// call, so callers may change the result without touching later calls.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string cnfgColumnsData = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' /><Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' /><Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Currency) + "' /><Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.ExchangeRateType) + "' /><Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='120' IsHidden='1' Total='0' /><Column RNo='6' Binding='Plant' ColumnName='Plant' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Plant) + "' /><Column RNo='7' Binding='FinishedProduct' ColumnName='Finished Product' Caption='' DataType='Text' Width='120' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.GoodsGroupPurch) + "' /><Column RNo='8' Binding='LRNo' ColumnName='Finished Product Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' /><Column RNo='9' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + "' /><Column RNo='10' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "' /><Column RNo='11' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Executive) + "' /><Column RNo='12' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' /><Column RNo='13' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' /><Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' /><Column RNo='15' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  /><Column RNo='16' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='17' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' TypeId ='" + Convert.ToInt32(MstTypeId.Unit) + "' /><Column RNo='18' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' /><Column RNo='19' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' /><Column RNo='20' Binding='Gross' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' /><Column RNo='21' Binding='GrossInCC' ColumnName='Amount In CC' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' /><Column RNo='22' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(cnfgColumnsData);
        }
        /// <summary>
        /// With no filters this returns the source list itself, not a copy. Otherwise the helper is
        /// called once per filter key, each pass starting from the previous pass's result; for
        /// example, filters on Branch and Plant run Branch first, then Plant on what remains.
        /// </summary>
        private List<ProductionProductionReportData> GetFilterList()
        {
            List<ProductionProductionReportData> finalList = _viewModel._reportDataSource;
            ReportFilterHelper rfh = new ReportFilterHelper();

            string BindingPath = string.Empty;
            if (filterDict.Keys.Count > 0)
            {
                foreach (var key in filterDict.Keys)
                {
                    BindingPath = key.ToString();
                    finalList = rfh.GetAdvancedReportFilterList(dynamicReport.dgReport, finalList, BindingPath, filterDict).Cast<ProductionProductionReportData>().ToList();
                }
            }
            return finalList;
        }
        /// <summary>
        /// Dropping every filter makes GetFilterList return the full source; if that is empty too,
        /// the whole report is cleared instead.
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
                dynamicReport.dgFooter.ItemsSource = _viewModel._summaryDataSource;
                ch.TotalRowCountUpdation(dynamicReport, classList.Count);
            }
            else
            {
                ClearReportData();
            }
        }
        /// <summary>
        /// Binds a one-item list holding a new empty row, so the grid shows one blank line rather
        /// than no rows.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionProductionReportData> lData = new List<ProductionProductionReportData>();
            lData.Add(new ProductionProductionReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = lData;
        }
        #endregion

        /// <summary>
        /// Always returns true without printing anything.
        /// </summary>
        public bool AdvPrintReport()
        {
            return true;
        }
    }
}
