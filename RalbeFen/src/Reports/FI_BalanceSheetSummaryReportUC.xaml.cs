/*
 * Builds a two-sided balance sheet for an as-at date and a set of chosen branches. The Detailed
 * and Summary buttons call DataGridValuesGettingProcess, which fetches ledger balances, sets
 * stkValue from a FIFO stock valuation when the company uses that method, and hands the XML to
 * ListLoadingProcess. That method fills liabilitiesList and assetsList and adds opening-balance
 * and control-account rows. ListAssignToDataGridProcess then rolls balances up, orders each side
 * as a tree and pairs the two sides row by row in _viewModel._reportDataSource. Footer totals pass
 * from _viewModel._summaryData through dicList and dicListInCC to dgReport_CustomSummary. Only the
 * constructor that takes fmData sets up columns, branches and handlers.
 */
namespace RalbeFen.Reports
{
    using DevExpress.Xpf.Grid;
    using PrivoLia;
    using PrivoLia.ReportsModel;
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using TalleTor.Rules;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Xml.Linq;
    using System.Windows.Data;
    using DevExpress.Xpf.Editors.Settings;
    using DevExpress.Xpf.Editors;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

    public partial class FI_BalanceSheetSummaryReportUC : UserControl, IReport
    {
        #region Global Declarations

        /// <summary>
        /// Menu item this report was opened for. Its MenuItemId keys the saved column configuration
        /// and the print helper, its MenuItemName is passed to export and e-mail, and the whole
        /// object is stored as dynamicReport.Tag.
        /// </summary>
        private LandevelMenuItemData _fmData = new LandevelMenuItemData();
        private int _menuItemId = 0;
        /// <summary>
        /// Shared state for the screen. BranchList and ComboCheckBoxBranchList back the branch
        /// picker, and _reportDataSource is the row list bound to the grid after a load.
        /// _summaryData is both the options panel's DataContext and the source of the footer
        /// totals.
        /// </summary>
        private BalanceSheetReportViewModel _viewModel = new BalanceSheetReportViewModel();
        private Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// Working rows for each side of the sheet. ListLoadingProcess replaces both with new lists
        /// at the start of a run, and PrepareLiablitiesList and PrepareAssetsList append to these
        /// fields directly. The filtering methods later swap in reordered lists, so code that holds
        /// a reference to an earlier list object will not see the final order.
        /// </summary>
        private List<BalanceSheetReportData> liabilitiesList = new List<BalanceSheetReportData>();
        private List<BalanceSheetReportData> assetsList = new List<BalanceSheetReportData>();
        private ConfigurationHelper ch = new ConfigurationHelper();
        private MSGHelper msh;
        /// <summary>
        /// Holds the FormulaColumn element from the saved configuration and is set only when that
        /// element has children. Otherwise it stays null, and null is what ExportReport and
        /// EmailReport pass on.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys, group-by values and the condition list are read through gbh from the
        /// GroupByData and Conditions sections by ApplyingConfiguration. A configuration without
        /// those sections leaves them as empty lists.
        /// </summary>
        private List<string> keysList = new List<string>();
        private List<string> valuesList = new List<string>();
        private List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// StandardColumns element of the saved configuration, or null when none was loaded.
        /// PrintMechanism combines it with the built-in list from GetColumnXElementList to choose
        /// the columns it passes to the print helper.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        private TrailVersionHelper tvh = new TrailVersionHelper();
        /// <summary>
        /// Columns the current user must see, fetched in the constructor before
        /// ApplyingConfiguration. That method merges them into whichever column list it adds to the
        /// grid.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        private DataConnHelper dch = new DataConnHelper();
        /// <summary>
        /// Chooses the fill method used by ListAssignToDataGridProcess: true builds the summary
        /// view, false the detailed view. Each button sets it just before loading, and a scroll
        /// change resets it to false.
        /// </summary>
        private bool isSummary = false;
        private ListHelper lh = new ListHelper();
        /// <summary>
        /// FIFO stock value for the current run. DataGridValuesGettingProcess resets it to zero,
        /// GetStkValue may overwrite it, and the asset-row builders read it for inventory-group
        /// accounts. It stays zero when the valuation method is not FIFO or when no stock input
        /// rows come back.
        /// </summary>
        private decimal stkValue = 0M;

        /// <summary>
        /// Cell styles loaded from the application's DevExpDataGridCellStyle.xaml resource.
        /// SetColorProcess applies its DevExpressDataGridCellStyle entry to highlighted cells.
        /// </summary>
        ResourceDictionary MyStyle;

        #endregion

        #region Constructors

        public FI_BalanceSheetSummaryReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;
            // Must be loaded before ApplyingConfiguration, which merges it with the default
            // columns. InitializeComponent must also have run first, because the configuration
            // step adds columns to dynamicReport.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(this._fmData);
            ApplyingConfiguration();
            // The chart of accounts is loaded once per screen instance through AccountstreeList;
            // later runs do not reload it.
            this._viewModel.AccountsTreeList = AccountstreeList();
            // The options panel uses the same _summaryData object that UpdateSummaryData writes,
            // so panel bindings and footer totals share one source.
            spOptions.DataContext = _viewModel._summaryData;
            this._viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            // Built after BranchList is set, because GetComboCheckBoxBranchList copies from it.
            // The resulting list puts the All entry at index 0, and later code tests that entry to
            // mean every branch.
            this._viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = this._viewModel.ComboCheckBoxBranchList;

            // Initial binding to _summaryDataSource. The first load rebinds the grid to
            // _reportDataSource.
            dynamicReport.dgReport.ItemsSource = this._viewModel._summaryDataSource;

            // The configuration is read a second time here to get columnList, the summary field
            // names that ListAssignToDataGridProcess later matches against row properties. Without
            // a saved configuration the built-in column list is used instead.
            XElement xeleConfigCols = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);

            if (xeleConfigCols != null && xeleConfigCols.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(xeleConfigCols, dynamicReport.dgReport);
            }
            else
            {
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }
            // Hooked so that grid footer items take the precomputed strings in dicList and
            // dicListInCC.
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
            dynamicReport.tableView1.ShowAutoFilterRow = false;
            dynamicReport.Tag = this._fmData;
            // Focus setup waits for Loaded, when spOptions is part of a displayed window, instead
            // of running in the constructor.
            this.Loaded += BalanceSheetSummaryReportNewUC_Loaded;
        }

        /// <summary>
        /// Creates an instance with no components, configuration or handlers. InitializeComponent
        /// is not called, so dynamicReport, the combo and the branch lists stay unset for any later
        /// call.
        /// </summary>
        public FI_BalanceSheetSummaryReportUC()
        {
        }

        void BalanceSheetSummaryReportNewUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }
        #endregion
        /// <summary>
        /// Clears the summary flag on any scroll. Both load buttons set the flag again before
        /// loading, so a button press still decides which view is built.
        /// </summary>
        private void svDataGrid_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            isSummary = false;
        }

        #region DataGrid Custom Summary Process
        /// <summary>
        /// Footer values keyed by grid field name. ListAssignToDataGridProcess fills dicList with
        /// the Balance and BalanceInCC fields and dicListInCC with the Total and TotalInCC fields.
        /// Both dictionaries are cleared before each refill and by ClearingReportValues.
        /// </summary>
        Dictionary<string, string> dicList = new Dictionary<string, string>();
        Dictionary<string, string> dicListInCC = new Dictionary<string, string>();
        /// <summary>
        /// Names of the summary fields returned by UpdatingSummaryFields in the constructor. Only
        /// these fields get footer entries in ListAssignToDataGridProcess.
        /// </summary>
        List<string> columnList = new List<string>();

        /// <summary>
        /// Supplies footer totals. For the summary item's FieldName it looks in both dictionaries
        /// and, when a non-empty string is stored, sets TotalValue to that string. dicListInCC is
        /// read second, so a key present in both would take its value, although the fill code never
        /// puts one key in both. The values come from decimal.ToString, so the footer shows the
        /// numbers already rounded by UpdateSummaryData.
        /// </summary>
        void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            GridSummaryItem SummaryItem = e.Item as GridSummaryItem;
            if (SummaryItem != null)
            {
                #region Unit Type Wise Summary Calculation

                if (dicList != null)
                {
                    foreach (var item in dicList)
                    {
                        if (SummaryItem.FieldName.Equals(item.Key))
                        {
                            if (!string.IsNullOrEmpty(item.Value))
                            {
                                e.TotalValue = item.Value;
                            }
                        }
                    }
                }

                #endregion

                #region Report Calc Type Wise Calculation

                if (dicListInCC != null)
                {
                    foreach (var item in dicListInCC)
                    {
                        if (SummaryItem.FieldName.Equals(item.Key))
                        {
                            if (!string.IsNullOrEmpty(item.Value))
                            {
                                e.TotalValue = item.Value;
                            }
                        }
                    }
                }

                #endregion
            }
        }

        #endregion

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers row headers from one: the row at index 0 shows 1 and the row at index 4
            // shows 5.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Builds the branch picker's items: an All entry with Id 0 first, then one entry per
        /// branch in BranchList, in the same order. DataGridValuesGettingProcess, GetStockValuation
        /// and GetOpeningControlAccountBalance treat a ticked entry at index 0 as all branches, so
        /// All has to stay first. An empty BranchList gives a list holding only All.
        /// </summary>
        private List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> list = new List<ReportSelectionCommonMstData>();
            list.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (var item in _viewModel.BranchList)
            {
                ReportSelectionCommonMstData list1 = new ReportSelectionCommonMstData(item.Id, item.Name);
                list.Add(list1);
            }

            return list;
        }

        /// <summary>
        /// Loads the chart of accounts by sending an empty Mst/MstData request with the
        /// COA_ALL_RECORDS transaction type. Each child of the returned root becomes a
        /// CommonMstData built from MstId, Name, ParentId and TypeId. An empty or null result gives
        /// an empty list. An element missing any of those four attributes throws, because .Value is
        /// read from a null attribute.
        /// </summary>
        public List<CommonMstData> AccountstreeList()
        {
            List<CommonMstData> list = new List<CommonMstData>();
            XElement xele = new XElement("Mst", new XElement("MstData"));
            string strResult = dch.GetResultFromDataBase(SPName.USP_ChartOfAccounts_Retrieval.ToString(), xele, TransType.COA_ALL_RECORDS.ToString());
            if (!string.IsNullOrEmpty(strResult))
            {
                XElement xele1 = XElement.Parse(strResult);
                foreach (XElement xe in xele1.Elements())
                {
                    CommonMstData cm = new CommonMstData();
                    cm.Id = Convert.ToInt32((xe.Attribute("MstId").Value));
                    cm.Name = xe.Attribute("Name").Value;
                    cm.ParentId = Convert.ToInt32((xe.Attribute("ParentId").Value));
                    cm.TypeId = Convert.ToInt32((xe.Attribute("TypeId").Value));
                    list.Add(cm);
                }
            }

            return list;
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing in the branch combo is handed to the configuration helper with
            // GEN_BRANCH_GROUP as the only master type id, and the search runs over
            // _viewModel.BranchList.
            List<Int32> list = new List<Int32>();
            list.Add(Convert.ToInt32(MstTypeId.GEN_BRANCH_GROUP));
            ch.comboCommonMstPreviewTextInput(list, sender as ComboBox, e, this._viewModel.BranchList, MasterType.GENERAL);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key presses in the branch combo go to the same helper search, restricted to
            // GEN_BRANCH_GROUP and the user's BranchList, with 0 as the final argument.
            List<Int32> list = new List<Int32>();
            list.Add(Convert.ToInt32(MstTypeId.GEN_BRANCH_GROUP));
            ch.ComboMastersPreviewKeyDown(list, sender as ComboBox, e, this._viewModel.BranchList, MasterType.GENERAL, 0);
        }

        #region configuration file to apply Reports Columns Setup
        /// <summary>
        /// Applies the saved report configuration for this menu item, handling each child of the
        /// saved root by name. StandardColumns adds grid columns, FormulaColumn keeps the formula
        /// element, GroupByData fills the key and value lists, Conditions fills conditionsList, and
        /// any other name is ignored. With no saved configuration, or one without children, the
        /// built-in columns are added instead. A saved configuration without a StandardColumns
        /// child adds no columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xeleConfigCols = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);

            if (xeleConfigCols != null && xeleConfigCols.HasElements)
            {
                foreach (var element in xeleConfigCols.Elements())
                {
                    if (element.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element("StandardColumns") returns the first child with that name, so
                        // when several exist each pass works on the first one.
                        XElement xele = xeleConfigCols.Element("StandardColumns");
                        configColumnsListXEle = xele;
                        if (xele != null && xele.HasElements)
                        {
                            // Saved columns are merged with the user's required columns before
                            // being added.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, xele.Elements().ToList()));
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in
                            // definition. The double Elements() call steps from
                            // ReportConfigurationData through StandardColumns down to the ten
                            // Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (element.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaEle = xeleConfigCols.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (element.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read. A second element
                        // with either name replaces the list built from the first.
                        foreach (XElement ele in element.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                                keysList = gbh.GetKeysList(ele);
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                                valuesList = gbh.GetValuesList(ele);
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
                #region Old Configuration
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                #endregion
            }
        }

        #endregion

        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// Return the Reports Options
        /// </summary>
        /// <returns>Report Options value</returns>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Returns true without loading anything. Data is loaded only through the Detailed and
        /// Summary buttons.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
        }

        public bool PrintReport()
        {
            // Delegates to PrintMechanism, so the result is false when there are no rows or when
            // the print helper returns false.
            return PrintMechanism();
        }

        public bool AdvPrintReport()
        {
            return true;
        }

        /// <summary>
        /// Prints only when the last load produced rows. The column list comes from the saved
        /// StandardColumns element combined with the built-in list. _viewModel._reportDataSource,
        /// the same list bound to the grid, is passed together with _summaryData. Without rows it
        /// shows an error and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool status = false;
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
            if (_viewModel._reportDataSource != null && _viewModel._reportDataSource.Count > 0)
            {
                List<ReportColumnsData> columnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                status = ph.PrintProcessForReports(_viewModel._summaryData, _viewModel._reportDataSource, _viewModel._summaryData, true, columnsList);
            }
            else
            {
                msh.MessageBox(MessageType.ERROR, "Please Select Body.");
            }
            return status;
        }

        /// <summary>
        /// Exports through the configuration helper with the grid, _summaryDataSource, the built-in
        /// column list, the formula element, the menu name, the summary object and the options
        /// panel. The helper's string result is returned unchanged.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        #endregion

        #region Email Process
        public bool EmailReport(XElement xele)
        {
            // Passes the same helper arguments as ExportReport plus the menu id, and returns the
            // helper's result.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        #endregion

        public bool SaveConfigSettings()
        {
            // This local ch is a ConfigHelperForTrans that hides the ConfigurationHelper field
            // inside this method. It receives the menu data, this control, the grid and the
            // built-in column list. The method returns true whatever the helper did.
            RalbeFen.Helpers.ConfigHelperForTrans ch = new RalbeFen.Helpers.ConfigHelperForTrans();
            ch.DynamicConfigurationInReportsLayOut(this._fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        #region Defining Columns

        /// <summary>
        /// Returns the built-in column definition: five liability columns, then five asset columns,
        /// each bound by Binding to a BalanceSheetReportData property. The four InCC columns start
        /// hidden, and the two account-name columns are Text while the rest are Amount. The string
        /// is parsed on every call, so each caller gets its own tree and can change it without
        /// affecting others.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string strData = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='LiabilitiesAccountName' ColumnName='Liabilities Account' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='LiabilitiesBalance' ColumnName='Liabilities Balance' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='2' Binding='LiabilitiesBalanceInCC' ColumnName='Liabilities Balance InCC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='3' Binding='LiabilitiesTotal' ColumnName='Liabilities Total' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='4' Binding='LiabilitiesTotalInCC' ColumnName='Liabilities Total InCC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='5' Binding='AssetsAccountName' ColumnName='Assets Account' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='6' Binding='AssetsBalance' ColumnName='Assets Balance' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='7' Binding='AssetsBalanceInCC' ColumnName='Assets Balance InCC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='8' Binding='AssetsTotal' ColumnName='Assets Total' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /><Column RNo='9' Binding='AssetsTotalInCC' ColumnName='Assets Total InCC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8' /></StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(strData);
        }
        #endregion

        private void btnDetailedView_Click(object sender, RoutedEventArgs e)
        {
            // Loads the detailed view, in which every row of each side's ordered tree is shown.
            isSummary = false;
            DataGridValuesGettingProcess();
        }

        private void btnSummaryView_Click(object sender, RoutedEventArgs e)
        {
            // Loads the summary view, which DataSourceFillingProcessForSummaryViewNew reduces to
            // selected levels of each side's tree.
            isSummary = true;
            DataGridValuesGettingProcess();
        }

        #region Main
        /// <summary>
        /// Validates the inputs, builds one request and queries the balance procedure twice.
        /// Without a date or a ticked branch it shows an error and loads nothing. The request holds
        /// the as-at date, seventeen InputMenuData menu ids and, unless All is ticked, one MstData
        /// element per selected branch. All uses the BRANCHWISE transaction types, and a selection
        /// uses the plain ones. The stock value is computed next, and then both responses go to
        /// ListLoadingProcess.
        /// </summary>
        public void DataGridValuesGettingProcess()
        {
            try
            {
                if (dpAsAt.SelectedDate.HasValue)
                {
                    // Reset before each run, so a value from an earlier date or branch set cannot
                    // carry over when no FIFO valuation takes place.
                    stkValue = 0M;
                    string strResult = string.Empty, strData = string.Empty;
                    // The ticked entries may include All at index 0 alongside individual branches.
                    List<ReportSelectionCommonMstData> selBranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
                    if (selBranchList != null && selBranchList.Count > 0)
                    {
                        XElement singleXele = new XElement("ReportData");
                        // The date is sent under the attribute name AsAt in yyyy-MM-dd form.
                        XElement xeleOptions = new XElement("Options", new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
                        singleXele.Add(xeleOptions);

                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.GEN_CASH_MONEY_RECEIPT_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.GEN_CASH_PAYMENT_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.GEN_INVENTORY_RECEIPT_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.GEN_INVENTORY_ISSUE_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.CM_CUSTOMER_INVOICE_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.CM_CUSTOMER_RECEIPT_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.GT_INTERNAL_INVOICE_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.GT_INTERNAL_PAYMENT_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.GT_INTERNAL_RECEIPT_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.TR_KIT_PRODUCTION_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.TR_KIT_ASSEMBLING_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.BH_INVENTORY_INVOICE_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.BH_INVENTORY_RECEIPT_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.TR_TRANSPORT_INVOICE_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.TR_TRANSPORT_RECEIPT_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.IH_INTERNAL_INVOICE_ENTRY))));
                        xeleOptions.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.IH_INTERNAL_PAYMENT_ENTRY))));

                        // A ticked All overrides any individual ticks: no branch ids are sent and
                        // the BRANCHWISE transaction types are used.
                        if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                        {
                            strResult = dch.GetResultFromDataBase(SPName.USP_GetLedgerAccountWiseClosinBalance.ToString(), singleXele, TransType.BS_LIABILITIES_LEDGER_BALANCE_LIST_BRANCHWISE.ToString());
                            strData = dch.GetResultFromDataBase(SPName.USP_GetLedgerAccountWiseClosinBalance.ToString(), singleXele, TransType.BS_ASSETS_LEDGER_BALANCE_LIST_BRANCHWISE.ToString());
                        }
                        else
                        {
                            foreach (ReportSelectionCommonMstData item in selBranchList)
                            {
                                // Branch elements follow the InputMenuData elements inside the
                                // same Options element.
                                XElement branchXele = new XElement("MstData", new XAttribute("BranchId", item.Id));
                                xeleOptions.Add(branchXele);
                            }
                            // ListLoadingProcess reads the first response for its Liabilities and
                            // Assets sections. It reads the second response, fetched with the
                            // assets transaction type, only as the list of control accounts.
                            strResult = dch.GetResultFromDataBase(SPName.USP_GetLedgerAccountWiseClosinBalance.ToString(), singleXele, TransType.BS_LIABILITIES_LEDGER_BALANCE_LIST.ToString());
                            strData = dch.GetResultFromDataBase(SPName.USP_GetLedgerAccountWiseClosinBalance.ToString(), singleXele, TransType.BS_ASSETS_LEDGER_BALANCE_LIST.ToString());
                        }

                        // Runs before ListLoadingProcess because the asset-row builders read
                        // stkValue for inventory-group accounts.
                        GetStkValue(selBranchList);


                        ListLoadingProcess(strResult, strData);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.ERROR, "Please Select Branch.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.ERROR, "Please Select AsAt Date.");
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Finds the stock valuation method in the company settings. The first child element that
        /// carries a StkValuation attribute decides, and later ones are ignored. Only the FIFO
        /// method triggers a valuation: company-wide when EnableCompanyWiseStockValuation is on,
        /// branch-wise otherwise. Any other method, or no such attribute, leaves stkValue at the
        /// zero set by the caller.
        /// </summary>
        public void GetStkValue(List<ReportSelectionCommonMstData> selBranchList)
        {
            Int32 stkValuation = 0;
            XElement xele = GetCompanyInfoDataXEle();
            List<string> xmlStrList = new List<string>();
            foreach (XElement xe in xele.Elements())
            {
                if (xe.Attribute("StkValuation") != null)
                {
                    stkValuation = Convert.ToInt32(xe.Attribute("StkValuation").Value);
                    break;
                }
            }

            if (stkValuation == (Int32)StockValMethdType.COM_STOCK_VALUATION_METHD_FIFO)
            {
                if (LoginUserOptions.EnableCompanyWiseStockValuation)
                    GetStockValuationCompanyWise();
                else
                    GetStockValuation(selBranchList);
            }
        }

        /// <summary>
        /// Values stock by branch. The request carries the as-at date, the helper's input menu
        /// entries and one OptionsData BranchId per branch. When All is ticked that means every
        /// branch in BranchList, otherwise each selected branch. The procedure is called once for
        /// input rows and once for output rows, the helper reduces input lots by outputs, and
        /// stkValue becomes the sum of remaining quantity times price.
        /// </summary>
        private void GetStockValuation(List<ReportSelectionCommonMstData> selBranchList)
        {
            XElement singleXele = new XElement("ReportData");

            // This request uses the attribute name AsAtDate, whereas the balance requests use
            // AsAt.
            XElement xeleOptions = new XElement("Options", new XAttribute("AsAtDate", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
            new StockValuationFIFOHelper().InputMenuXELementPreparation(xeleOptions);

            if (_viewModel.ComboCheckBoxBranchList[0].Selected)
            {
                foreach (CommonMstData com in _viewModel.BranchList)
                {
                    Int64 branchId = com.Id;
                    XElement branchXele = new XElement("OptionsData", new XAttribute("BranchId", branchId));
                    xeleOptions.Add(branchXele);
                }

                singleXele.Add(xeleOptions);
            }
            else
            {
                foreach (ReportSelectionCommonMstData com in selBranchList)
                {
                    Int64 branchId = com.Id;
                    XElement branchXele = new XElement("OptionsData", new XAttribute("BranchId", branchId));
                    xeleOptions.Add(branchXele);
                }

                singleXele.Add(xeleOptions);
            }

            // Both modes share the same request element; only the transaction type differs.
            List<StockValuationReportData> inputFilterList = dch.GetReportDataList(SPName.USP_GetStockValuation.ToString(), singleXele, TransType.FIF_STOCK_VALUATION_INPUT_MODE.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
            List<StockValuationReportData> outputFilterList = dch.GetReportDataList(SPName.USP_GetStockValuation.ToString(), singleXele, TransType.FIF_STOCK_VALUATION_OUTPUT_MODE.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();


            List<StockValuationReportData> data = new List<StockValuationReportData>();
            // With no input rows the method returns without touching stkValue, leaving the
            // caller's zero. A null output list leaves data empty, which also keeps stkValue at
            // zero.
            if (inputFilterList != null && inputFilterList.Count > 0)
            {
                if (outputFilterList != null)
                {
                    data = new StockValuationFIFOHelper().GetFinalListDataByBalance(inputFilterList, outputFilterList);
                }
                if (data != null && data.Count > 0)
                {
                    // The Select lambda sets Value on each row as a side effect, ToList forces it
                    // to run, and the resulting list is discarded. For example, remaining rows of
                    // 10 at 5 and 4 at 6 get Values 50 and 24, so stkValue becomes 74.
                    data.Select(x => { x.Value = x.InputQty * x.Price; return x; }).ToList();
                    stkValue = data.Sum(x => x.Value);
                }
            }
        }

        /// <summary>
        /// Company-wide variant. The request has no branch elements, a different stored procedure
        /// is called, and the helper uses its company-wise matching method. The rest mirrors
        /// GetStockValuation.
        /// </summary>
        private void GetStockValuationCompanyWise()//To Get Stock Value based on Company Closing Locations
        {
            XElement singleXele = new XElement("ReportData");

            XElement xeleOptions = new XElement("Options", new XAttribute("AsAtDate", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
            new StockValuationFIFOHelper().InputMenuXELementPreparation(xeleOptions);
            singleXele.Add(xeleOptions);

            List<StockValuationReportData> inputFilterList = dch.GetReportDataList(SPName.USP_GetStockValuationCompanyWise.ToString(), singleXele, TransType.FIF_STOCK_VALUATION_INPUT_MODE.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
            List<StockValuationReportData> outputFilterList = dch.GetReportDataList(SPName.USP_GetStockValuationCompanyWise.ToString(), singleXele, TransType.FIF_STOCK_VALUATION_OUTPUT_MODE.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();


            List<StockValuationReportData> data = new List<StockValuationReportData>();
            if (inputFilterList != null && inputFilterList.Count > 0)
            {
                if (outputFilterList != null)
                {
                    data = new StockValuationFIFOHelper().GetCompanyWiseFinalListDataByBalance(inputFilterList, outputFilterList);
                }
                if (data != null && data.Count > 0)
                {
                    data.Select(x => { x.Value = x.InputQty * x.Price; return x; }).ToList();
                    stkValue = data.Sum(x => x.Value);
                }
            }
        }

        /// <summary>
        /// Matches stock outputs against input lots per product and storage bin, and returns the
        /// lots still on hand. Products come from both lists, but bins only from the input list.
        /// For each pair, the first matching output row's Qty is consumed from the input lots in
        /// list order, so the input rows must arrive in the order they should be consumed. When the
        /// output list is empty and the input list is not, the input list itself is returned.
        /// </summary>
        public List<StockValuationReportData> GetFinalListData(List<StockValuationReportData> inputFilterList, List<StockValuationReportData> outputFilterList)
        {
            List<StockValuationReportData> data = new List<StockValuationReportData>();

            List<string> storageList1 = inputFilterList.Select(x => x.StorageBin).Distinct().ToList();
            List<string> prod1 = inputFilterList.Select(x => x.Product).Distinct().ToList();
            List<string> prod2 = outputFilterList.Select(x => x.Product).Distinct().ToList();
            prod1.AddRange(prod2);
            List<string> indatalist = prod1.Distinct().ToList();

            foreach (string indata in indatalist) //Product List
            {
                if (outputFilterList.Count > 0)
                {
                    foreach (string bin in storageList1) //Bin Location
                    {
                        List<StockValuationReportData> list1 = inputFilterList.Where(x => x.Product.Equals(indata) && x.StorageBin.Equals(bin)).ToList();
                        if (list1 != null && list1.Count > 0)
                        {
                            List<StockValuationReportData> list2 = outputFilterList.Where(x => x.Product.Equals(indata) && x.StorageBin.Equals(bin)).ToList();
                            if (list2 != null && list2.Count > 0)
                            {
                                // Only the first output row for the product and bin is used; its
                                // Qty is the quantity to consume.
                                decimal value = list2[0].Qty;
                                decimal outputtempqty = value;
                                // Walks the lots. A lot smaller than the remaining output is used
                                // up and the rest carries on. A larger lot is cut down and its
                                // InputQty set to what is left, and an equal lot is used up
                                // exactly. Example with lots 10 and 5 against output 12: the first
                                // lot is used up leaving 2, the second drops to 3, and only the
                                // second survives, with InputQty 3.
                                foreach (var item in list1) //inputList
                                {
                                    if (outputtempqty > item.InputQty)
                                    {
                                        item.ReducedQty = item.InputQty;
                                        item.InputBalQty = 0;
                                        item.OutputBalQty = outputtempqty - item.InputQty;
                                        outputtempqty = item.OutputBalQty;
                                    }
                                    else if (outputtempqty < item.InputQty)
                                    {
                                        item.ReducedQty = outputtempqty;
                                        item.InputBalQty = item.InputQty - outputtempqty;
                                        item.OutputBalQty = 0;
                                        item.InputQty = item.InputBalQty;
                                        outputtempqty = item.OutputBalQty;
                                    }
                                    else if (outputtempqty == item.InputQty)
                                    {
                                        item.ReducedQty = item.InputQty;
                                        item.InputBalQty = 0;
                                        item.OutputBalQty = 0;
                                        outputtempqty = item.OutputBalQty;
                                    }
                                }

                                List<StockValuationReportData> NonZeroList = new List<StockValuationReportData>();
                                NonZeroList = list1.Where(x => x.InputBalQty != 0).ToList();
                                // If every lot is used up but output quantity remains, the
                                // shortfall becomes negative stock. All lots get InputBalQty and
                                // InputQty equal to minus the remainder, and only the first is
                                // returned. A lot of 4 against an output of 6 gives one row with
                                // InputQty -2.
                                if (NonZeroList.Count == 0)
                                {
                                    if (outputtempqty != 0)
                                    {
                                        list1.Select(x => { x.InputBalQty = -(outputtempqty); return x; }).ToList();
                                        list1.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                        data.Add(list1[0]);
                                    }
                                }
                                else
                                {
                                    data.AddRange(NonZeroList);
                                }
                            }
                            else
                            {
                                data.AddRange(list1);
                            }
                        }
                        // Outputs with no input lot for the product in this bin become one
                        // negative row, taken from the first output with InputQty set to minus its
                        // Qty; a Qty of 3 gives -3.
                        if (list1.Count == 0)
                        {
                            List<StockValuationReportData> list3 = outputFilterList.Where(x => x.Product.Equals(indata) && x.StorageBin.Equals(bin)).ToList();
                            if (list3 != null && list3.Count > 0)
                            {
                                list3.Select(x => { x.InputBalQty = -x.Qty; return x; }).ToList();
                                list3.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                data.Add(list3[0]);
                            }
                        }
                    }
                }
                else
                {
                    // With no output rows at all the input list is returned unchanged, so the loop
                    // stops at the first product.
                    data = inputFilterList;
                    break;
                }
            }
            return data;
        }

        /// <summary>
        /// Same consumption rules as GetFinalListData, but grouped by product alone without storage
        /// bins. All lots of a product are therefore consumed by the first output row for that
        /// product.
        /// </summary>
        public List<StockValuationReportData> GetFinalListDataComapnyWiseStockValuation(List<StockValuationReportData> inputFilterList, List<StockValuationReportData> outputFilterList)
        {
            List<StockValuationReportData> data = new List<StockValuationReportData>();


            List<string> prod1 = inputFilterList.Select(x => x.Product).Distinct().ToList();
            List<string> prod2 = outputFilterList.Select(x => x.Product).Distinct().ToList();
            prod1.AddRange(prod2);
            List<string> indatalist = prod1.Distinct().ToList();

            foreach (string indata in indatalist) //Product List
            {
                if (outputFilterList.Count > 0)
                {
                    List<StockValuationReportData> list1 = inputFilterList.Where(x => x.Product.Equals(indata)).ToList();
                    if (list1 != null && list1.Count > 0)
                    {
                        List<StockValuationReportData> list2 = outputFilterList.Where(x => x.Product.Equals(indata)).ToList();
                        if (list2 != null && list2.Count > 0)
                        {
                            decimal value = list2[0].Qty;
                            decimal outputtempqty = value;
                            foreach (var item in list1) //inputList
                            {
                                if (outputtempqty > item.InputQty)
                                {
                                    item.ReducedQty = item.InputQty;
                                    item.InputBalQty = 0;
                                    item.OutputBalQty = outputtempqty - item.InputQty;
                                    outputtempqty = item.OutputBalQty;
                                }
                                else if (outputtempqty < item.InputQty)
                                {
                                    item.ReducedQty = outputtempqty;
                                    item.InputBalQty = item.InputQty - outputtempqty;
                                    item.OutputBalQty = 0;
                                    item.InputQty = item.InputBalQty;
                                    outputtempqty = item.OutputBalQty;
                                }
                                else if (outputtempqty == item.InputQty)
                                {
                                    item.ReducedQty = item.InputQty;
                                    item.InputBalQty = 0;
                                    item.OutputBalQty = 0;
                                    outputtempqty = item.OutputBalQty;
                                }
                            }

                            List<StockValuationReportData> NonZeroList = new List<StockValuationReportData>();
                            NonZeroList = list1.Where(x => x.InputBalQty != 0).ToList();
                            if (NonZeroList.Count == 0)
                            {
                                if (outputtempqty != 0)
                                {
                                    list1.Select(x => { x.InputBalQty = -(outputtempqty); return x; }).ToList();
                                    list1.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                                    data.Add(list1[0]);
                                }
                            }
                            else
                            {
                                data.AddRange(NonZeroList);
                            }
                        }
                        else
                        {
                            data.AddRange(list1);
                        }
                    }
                    if (list1.Count == 0)
                    {
                        List<StockValuationReportData> list3 = outputFilterList.Where(x => x.Product.Equals(indata)).ToList();
                        if (list3 != null && list3.Count > 0)
                        {
                            list3.Select(x => { x.InputBalQty = -x.Qty; return x; }).ToList();
                            list3.Select(x => { x.InputQty = x.InputBalQty; return x; }).ToList();
                            data.Add(list3[0]);
                        }
                    }
                }
                else
                {
                    data = inputFilterList;
                    break;
                }
            }
            return data;
        }

        #region new xele preparation
        /// <summary>
        /// Fetches company settings with the location-wise transaction type. An empty result
        /// returns the empty CompanyInfo request element itself, which has no children, so
        /// GetStkValue finds no valuation method.
        /// </summary>
        private XElement GetCompanyInfoDataXEle()
        {
            XElement xele = new XElement("CompanyInfo");

            string result = dch.GetResultFromDataBase(SPName.USP_GetCompanyDetails.ToString(), xele, TransType.COMPANY_SETTINGS_LOCATIONWISE.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                return XElement.Parse(result);
            }
            else
                return xele;
        }
        #endregion
        #endregion

        /// <summary>
        /// Turns the two responses into the working lists and shows them. The grid is unbound and
        /// every list reset first, so an empty or failed run does not leave earlier rows bound.
        /// Both responses must be non-empty. Otherwise, or when processing yields no rows,
        /// ClearingReportValues resets the branch picker and date as well as the grid. Exceptions
        /// are shown as a message.
        /// </summary>
        public void ListLoadingProcess(string result, string strResult)
        {
            try
            {
                dynamicReport.dgReport.ItemsSource = null;

                _viewModel._reportDataSource = new List<BalanceSheetReportData>();
                liabilitiesList = new List<BalanceSheetReportData>();
                assetsList = new List<BalanceSheetReportData>();
                if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(strResult))
                {
                    XElement dataXEle = XElement.Parse(result);
                    List<XElement> elementsList = dataXEle.Elements().ToList();
                    if (dataXEle.HasElements)
                    {
                        // With negative balances shown, each section is read as it stands into its
                        // own side, so a negative balance stays there as a negative figure.
                        // Otherwise each account is routed by the sign of its balance and shows as
                        // a positive amount on the side it lands on, apart from inventory groups.
                        if (LoginUserOptions.ShowNegativeBalancesInBS)
                        {
                            foreach (XElement xele in dataXEle.Elements())
                            {
                                if (xele.Name == "Liabilities")
                                {
                                    liabilitiesList = GetReportDataList(xele);
                                }
                                else if (xele.Name == "Assets")
                                {
                                    assetsList = GetAssetsReportDataList(xele);
                                }
                            }
                        }
                        else
                        {
                            // One parent list per side is shared across both XML sections, because
                            // rows from either section can land on either side.
                            List<CommonMstData> newLiabilityParentsList = new List<CommonMstData>();
                            List<CommonMstData> newAssetsParentsList = new List<CommonMstData>();
                            foreach (XElement xele in dataXEle.Elements())
                            {
                                if (xele.Name == "Liabilities")
                                {
                                    GetLiabilitiesAndAssetsDataList(xele, true, newLiabilityParentsList, newAssetsParentsList);
                                }
                                else if (xele.Name == "Assets")
                                {
                                    GetLiabilitiesAndAssetsDataList(xele, false, newLiabilityParentsList, newAssetsParentsList);
                                }
                            }
                        }
                        #region opening Control Account Balance Calculation
                        decimal blnceInCC = 0;
                        // The opening control balance is placed by sign. A positive amount becomes
                        // an asset row, a negative one a liability row holding the absolute value,
                        // and zero adds nothing; -250 becomes a liability row with Balance and
                        // Total 250. The row has Id -99 and GroupId 1, and GroupId 1 keeps it
                        // inside the rows the parent calculation methods work on.
                        decimal liabObStkAmt = GetOpeningControlAccountBalance(out blnceInCC);
                        if (liabObStkAmt > 0)
                        {
                            BalanceSheetReportData list = new BalanceSheetReportData();

                            list.AssetsAccountName = "  Opening Balances Control Account";
                            list.AssetsAccount.GroupId = 1;
                            list.AssetsAccount.Id = -99;
                            list.AssetsAccount.ParentId = Convert.ToInt32(MstTypeId.LEDGER_ASSET_TYPE);
                            list.AssetsBalance = liabObStkAmt;
                            list.AssetsTotal = liabObStkAmt;
                            list.AssetsBalanceInCC = blnceInCC;
                            list.AssetsTotalInCC = blnceInCC;

                            assetsList.Add(list);
                        }
                        else if (liabObStkAmt < 0)
                        {
                            BalanceSheetReportData list = new BalanceSheetReportData();

                            list.LiabilitiesAccountName = "  Opening Balances Control Account";
                            list.LiabilitiesAccount.GroupId = 1;
                            list.LiabilitiesAccount.Id = -99;
                            list.LiabilitiesAccount.ParentId = Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE);
                            list.LiabilitiesBalance = Math.Abs(liabObStkAmt);
                            list.LiabilitiesTotal = Math.Abs(liabObStkAmt);
                            list.LiabilitiesBalanceInCC = Math.Abs(blnceInCC);
                            list.LiabilitiesTotalInCC = Math.Abs(blnceInCC);

                            liabilitiesList.Add(list);
                        }
                        #endregion

                        #region control Accounts List
                        decimal balanceInCC = 0;
                        // The control balance is total asset balance minus total liability balance
                        // over every row now in the lists, including parent rows and the opening
                        // row just added. Assets of 1000 against liabilities of 700 give 300.
                        decimal controlListBalance = GetControlAccountListBalance(assetsList, liabilitiesList, out balanceInCC);
                        XElement ControlAccountsXele = XElement.Parse(strResult);

                        // Every control-account row receives this same balance, so the second
                        // response supplies only which accounts appear, not their amounts.
                        List<BalanceSheetReportData> controlAccontList = GetReportDataListForControlAccounts(ControlAccountsXele, controlListBalance, balanceInCC);
                        if (controlAccontList != null && controlAccontList.Count > 0)
                        {
                            // An empty opening row is added only when none exists yet and the
                            // control list holds the -9 placeholder. That placeholder has ParentId
                            // -99, so this row gives it a parent in the tree.
                            if (liabilitiesList != null && (controlListBalance != 0 || balanceInCC != 0))
                            {
                                if (liabilitiesList.Where(x => x.LiabilitiesAccount.Id.Equals(-99)).Count() == 0 && controlAccontList.Where(x => x.LiabilitiesAccount.Id.Equals(-9)).Count() > 0)//in case if, stock value is negative and having stock lines, then we need to add stock value as control list display.
                                {
                                    BalanceSheetReportData list = new BalanceSheetReportData();

                                    list.LiabilitiesAccountName = "  Opening Balances Control Account";
                                    list.LiabilitiesAccount.GroupId = 1;
                                    list.LiabilitiesAccount.Id = -99;
                                    list.LiabilitiesAccount.ParentId = Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE);

                                    liabilitiesList.Add(list);
                                }
                            }

                            // Control rows go first, followed by the earlier liability rows whose
                            // trimmed names are not already present. Trimming matters because
                            // names carry indentation: "  Cash" and "Cash" count as the same, and
                            // only the control row is kept.
                            List<BalanceSheetReportData> actualLiabilitiesList = liabilitiesList;
                            liabilitiesList = new List<BalanceSheetReportData>();
                            liabilitiesList.AddRange(controlAccontList);

                            #region Adding Parent Items
                            foreach (var item in actualLiabilitiesList)
                            {
                                List<BalanceSheetReportData> list1 = liabilitiesList.Where(x => x.LiabilitiesAccountName.Trim().Equals(item.LiabilitiesAccountName.Trim())).ToList();
                                if (list1 != null && list1.Count > 0)
                                {
                                }
                                else
                                {
                                    liabilitiesList.Add(item);
                                }
                            }
                            #endregion
                        }
                        #endregion
                        // Rolls up, orders and binds the rows; _viewModel._reportDataSource is
                        // filled inside this call.
                        ListAssignToDataGridProcess();
                    }
                    // A run whose lists end up empty clears the screen.
                    if (_viewModel._reportDataSource.Count == 0)
                    {
                        ClearingReportValues();
                    }
                }
                else
                {
                    ClearingReportValues();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.EXCEPTION, ex.Message);
            }
        }

        #region List Values

        /// <summary>
        /// Builds liability-side rows for control accounts. It reads the grandchildren of the
        /// response root, each with an AccountId, and looks each account up by id. Every row gets
        /// the same balance pair and is kept only when one of the two is non-zero. The view model's
        /// parent rows come first, indented, followed by the row itself.
        /// </summary>
        public List<BalanceSheetReportData> GetReportDataListForControlAccounts(XElement dataXEle, decimal controlBalance, decimal controlBalanceInCC)
        {
            List<BalanceSheetReportData> list = new List<BalanceSheetReportData>();
            List<CommonMstData> newParentsList = new List<CommonMstData>();
            foreach (XElement xele in dataXEle.Elements().Elements())
            {
                BalanceSheetReportData itemData = new BalanceSheetReportData();

                itemData.LiabilitiesAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
                itemData.LiabilitiesAccountName = itemData.LiabilitiesAccount.Name;

                #region maintaned an empty account
                // An account id that resolves to an empty master (Id 0) becomes a placeholder
                // named " Control Account" with Id -9 and ParentId -99. That puts it under the -99
                // opening row that ListLoadingProcess adds.
                if (itemData.LiabilitiesAccount.Id == 0)
                {
                    itemData.LiabilitiesAccount.ParentId = -99;
                    itemData.LiabilitiesAccount.Id = -9;
                    itemData.LiabilitiesAccountName = " Control Account";
                }
                #endregion

                if (xele.Attribute("TypeId") != null)
                    itemData.TypeId = Convert.ToInt32(xele.Attribute("TypeId").Value);

                itemData.LiabilitiesBalance = controlBalance;
                itemData.LiabilitiesBalanceInCC = controlBalanceInCC;

                if (itemData.LiabilitiesBalance != 0 || itemData.LiabilitiesBalanceInCC != 0)
                {
                    List<BalanceSheetReportData> dataList = _viewModel.GetLiabilitiesParentData(itemData, newParentsList);
                    foreach (BalanceSheetReportData item in dataList)
                    {
                        if (item.LiabilitiesAccount.ParentId == 0)
                        {
                            item.LiabilitiesAccount.ParentId = item.LiabilitiesAccount.TypeId;
                        }
                        string emptySpaces = _viewModel.ApplyEmptySpaces(item.LiabilitiesAccount, string.Empty);//to apply space between sub items
                        item.LiabilitiesAccountName = emptySpaces + item.LiabilitiesAccountName;

                        list.Add(item);
                    }
                    string empSpaces = _viewModel.ApplyEmptySpaces(itemData.LiabilitiesAccount, string.Empty);//to apply space between sub items
                    itemData.LiabilitiesAccountName = empSpaces + itemData.LiabilitiesAccountName;

                    list.Add(itemData);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns assets minus liabilities for the Balance fields, and through the out parameter
        /// the same difference for the InCC fields. Assets of 500 and liabilities of 800 return
        /// -300; empty lists return 0.
        /// </summary>
        private decimal GetControlAccountListBalance(List<BalanceSheetReportData> assetsList, List<BalanceSheetReportData> liabilitiesList, out decimal controlBlnceInCC)
        {
            decimal controlListBalance = 0;

            controlBlnceInCC = 0;

            decimal assetsBal = 0;
            decimal liabilityBal = 0;
            decimal assetsBalanceInCC = 0;
            decimal liabilityBalInCC = 0;


            assetsBal = assetsList.Sum(x => x.AssetsBalance);
            liabilityBal = liabilitiesList.Sum(x => x.LiabilitiesBalance);
            controlListBalance = assetsBal - liabilityBal;

            assetsBalanceInCC = assetsList.Sum(x => x.AssetsBalanceInCC);
            liabilityBalInCC = liabilitiesList.Sum(x => x.LiabilitiesBalanceInCC);

            controlBlnceInCC = assetsBalanceInCC - liabilityBalInCC;
            return controlListBalance;
        }

        /// <summary>
        /// Reads one section of the balance response into liability-side rows, keeping each
        /// account's sign. The Debit attribute is stored as LiabilitiesCredit and Credit as
        /// LiabilitiesDebit, so Balance is the XML credit minus the XML debit: Debit 100 and Credit
        /// 400 give 300. A row is kept when either balance is non-zero or its type is
        /// OPENING_BALANCE_CONTROL. The Debit and Credit attributes are read without null checks,
        /// so a row without them throws.
        /// </summary>
        public List<BalanceSheetReportData> GetReportDataList(XElement dataXEle)
        {
            List<BalanceSheetReportData> list = new List<BalanceSheetReportData>();
            List<CommonMstData> newParentsList = new List<CommonMstData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                BalanceSheetReportData itemData = new BalanceSheetReportData();

                itemData.LiabilitiesAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
                itemData.LiabilitiesAccountName = itemData.LiabilitiesAccount.Name;

                if (xele.Attribute("TypeId") != null)
                    itemData.TypeId = Convert.ToInt32(xele.Attribute("TypeId").Value);

                if (xele.Attribute("ExchangeRate") != null)
                {
                    itemData.LiabilitiesCredit = Convert.ToDecimal(xele.Attribute("Debit").Value);
                    itemData.LiabilitiesDebit = Convert.ToDecimal(xele.Attribute("Credit").Value);
                    if (xele.Attribute("DebitInCC") != null)
                        itemData.LiabilitiesCreditInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
                    if (xele.Attribute("CreditInCC") != null)
                        itemData.LiabilitiesDebitInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);
                }
                else
                {
                    itemData.LiabilitiesCredit = Convert.ToDecimal(xele.Attribute("Debit").Value);
                    itemData.LiabilitiesDebit = Convert.ToDecimal(xele.Attribute("Credit").Value);
                    if (xele.Attribute("DebitInCC") != null)
                        itemData.LiabilitiesCreditInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
                    if (xele.Attribute("CreditInCC") != null)
                        itemData.LiabilitiesDebitInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);
                }

                itemData.LiabilitiesBalance = itemData.LiabilitiesDebit - itemData.LiabilitiesCredit;
                itemData.LiabilitiesBalanceInCC = itemData.LiabilitiesDebitInCC - itemData.LiabilitiesCreditInCC;

                if ((itemData.LiabilitiesBalance != 0 || itemData.LiabilitiesBalanceInCC != 0) || (itemData.TypeId.Equals(Convert.ToInt32(MstTypeId.OPENING_BALANCE_CONTROL))))
                {
                    // The view model returns the parent rows this account needs. A parent with
                    // ParentId 0 is attached to its type by copying TypeId into ParentId. Each row
                    // is prefixed with the spaces ApplyEmptySpaces returns and added ahead of the
                    // account.
                    List<BalanceSheetReportData> dataList = _viewModel.GetLiabilitiesParentData(itemData, newParentsList);
                    foreach (BalanceSheetReportData item in dataList)
                    {
                        if (item.LiabilitiesAccount.ParentId == 0)
                        {
                            item.LiabilitiesAccount.ParentId = item.LiabilitiesAccount.TypeId;
                        }
                        string emptySpaces = _viewModel.ApplyEmptySpaces(item.LiabilitiesAccount, string.Empty);//to apply space between sub items
                        item.LiabilitiesAccountName = emptySpaces + item.LiabilitiesAccountName;

                        list.Add(item);
                    }
                    string empSpaces = _viewModel.ApplyEmptySpaces(itemData.LiabilitiesAccount, string.Empty);//to apply space between sub items
                    itemData.LiabilitiesAccountName = empSpaces + itemData.LiabilitiesAccountName;
                    if (itemData.LiabilitiesAccount.ParentId == 0)
                    {
                        itemData.LiabilitiesAccount.ParentId = itemData.LiabilitiesAccount.TypeId;
                    }
                    list.Add(itemData);
                }
            }

            return list;
        }

        /// <summary>
        /// Routes each account in one section to a side by the sign of its natural balance: credit
        /// minus debit for liabilities, debit minus credit for assets. Zero or positive stays on
        /// its own side. Negative liabilities move to assets, and negative assets move to
        /// liabilities unless their type is INVENTORY_GROUP. Missing Debit or Credit counts as 0.
        /// An asset with debit 100 and credit 300 has -200 and becomes a liability row with balance
        /// 200.
        /// </summary>
        private void GetLiabilitiesAndAssetsDataList(XElement dataXEle, bool isLiability, List<CommonMstData> newLiabilityParentsList, List<CommonMstData> newAssetsParentsList)
        {
            foreach (XElement xele in dataXEle.Elements())
            {
                decimal debit = 0;
                decimal credit = 0;
                decimal balance = 0;

                Int32 typeId = 0;
                if (xele.Attribute("TypeId") != null)
                {
                    typeId = Convert.ToInt32(xele.Attribute("TypeId").Value);
                }

                if (xele.Attribute("Debit") != null)
                    debit = Convert.ToDecimal(xele.Attribute("Debit").Value);
                if (xele.Attribute("Credit") != null)
                    credit = Convert.ToDecimal(xele.Attribute("Credit").Value);

                if (isLiability)
                    balance = credit - debit;
                else
                    balance = debit - credit;

                if (balance >= 0)
                {
                    if (isLiability)
                        PrepareLiablitiesList(xele, debit, credit, newLiabilityParentsList);
                    else
                        PrepareAssetsList(xele, debit, credit, newAssetsParentsList);
                }
                else
                {
                    // Inventory groups stay on the asset side even when their balance is negative.
                    if (isLiability || typeId == Convert.ToInt32(MstTypeId.INVENTORY_GROUP))
                        PrepareAssetsList(xele, debit, credit, newAssetsParentsList);
                    else
                        PrepareLiablitiesList(xele, debit, credit, newLiabilityParentsList);
                }
            }
        }
       
        /// <summary>
        /// Adds one account and its parent rows to liabilitiesList. Callers pass the XML debit in
        /// the credit position and the XML credit in the debit position, so Balance equals credit
        /// minus debit. A liability with debit 100 and credit 400 gives 300; an asset routed here
        /// with debit 100 and credit 300 gives 200. Rows with both balances zero are dropped unless
        /// their type is OPENING_BALANCE_CONTROL.
        /// </summary>
        private void PrepareLiablitiesList(XElement xele, decimal credit, decimal debit, List<CommonMstData> newLiabilityParentsList)
        {
            BalanceSheetReportData itemData = new BalanceSheetReportData();

            itemData.LiabilitiesAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
            itemData.LiabilitiesAccountName = itemData.LiabilitiesAccount.Name;

            if (xele.Attribute("TypeId") != null)
                itemData.TypeId = Convert.ToInt32(xele.Attribute("TypeId").Value);

            itemData.LiabilitiesCredit = credit;
            itemData.LiabilitiesDebit = debit;
            if (xele.Attribute("DebitInCC") != null)
                itemData.LiabilitiesCreditInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
            if (xele.Attribute("CreditInCC") != null)
                itemData.LiabilitiesDebitInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);

            itemData.LiabilitiesBalance = itemData.LiabilitiesDebit - itemData.LiabilitiesCredit;
            itemData.LiabilitiesBalanceInCC = itemData.LiabilitiesDebitInCC - itemData.LiabilitiesCreditInCC;

            if (itemData.LiabilitiesBalance != 0 || itemData.LiabilitiesBalanceInCC != 0 || itemData.TypeId.Equals(Convert.ToInt32(MstTypeId.OPENING_BALANCE_CONTROL)))
            {
                List<BalanceSheetReportData> dataList = _viewModel.GetLiabilitiesParentData(itemData, newLiabilityParentsList);
                foreach (BalanceSheetReportData item in dataList)
                {
                    if (item.LiabilitiesAccount.ParentId == 0)
                    {
                        item.LiabilitiesAccount.ParentId = item.LiabilitiesAccount.TypeId;
                    }
                    string emptySpaces = _viewModel.ApplyEmptySpaces(item.LiabilitiesAccount, string.Empty);//to apply space between sub items
                    item.LiabilitiesAccountName = emptySpaces + item.LiabilitiesAccountName;

                    liabilitiesList.Add(item);
                }
                string empSpaces = _viewModel.ApplyEmptySpaces(itemData.LiabilitiesAccount, string.Empty);//to apply space between sub items
                itemData.LiabilitiesAccountName = empSpaces + itemData.LiabilitiesAccountName;
                if (itemData.LiabilitiesAccount.ParentId == 0)
                {
                    itemData.LiabilitiesAccount.ParentId = itemData.LiabilitiesAccount.TypeId;
                }

                liabilitiesList.Add(itemData);
            }
        }

        /// <summary>
        /// Adds one account and its parent rows to assetsList. As on the liability side, the
        /// arguments arrive swapped, so AssetsCredit holds the XML debit and Balance is debit minus
        /// credit: debit 500 and credit 200 give 300. A liability routed here with debit 500 and
        /// credit 200 also shows 300. Rows with both balances zero are dropped.
        /// </summary>
        private void PrepareAssetsList(XElement xele, decimal credit, decimal debit, List<CommonMstData> newAssetsParentsList)
        {
            BalanceSheetReportData itemData = new BalanceSheetReportData();

            itemData.AssetsAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
            itemData.AssetsAccountName = itemData.AssetsAccount.Name;

            itemData.AssetsCredit = credit;
            itemData.AssetsDebit = debit;
            if (xele.Attribute("DebitInCC") != null)
                itemData.AssetsCreditInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
            if (xele.Attribute("CreditInCC") != null)
                itemData.AssetsDebitInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);

            if (xele.Attribute("TypeId") != null && Convert.ToInt32(xele.Attribute("TypeId").Value) == Convert.ToInt32(MstTypeId.INVENTORY_GROUP))
            {
                if(itemData.AssetsCredit!=0 && stkValue>0)
                {
                    itemData.AssetsDebit = stkValue/ itemData.AssetsCredit;
                    itemData.AssetsDebitInCC = itemData.AssetsDebit;
                    itemData.AssetsCredit = 0;
                }
            }
            itemData.AssetsBalance = itemData.AssetsCredit - itemData.AssetsDebit;
            itemData.AssetsBalanceInCC = itemData.AssetsCreditInCC - itemData.AssetsDebitInCC;

            if (itemData.AssetsBalance != 0 || itemData.AssetsBalanceInCC != 0)
            {
                // For inventory-group rows the Balance is recomputed as AssetsDebit minus
                // AssetsCredit, the reverse of the general formula used for the keep-or-drop test
                // above.
                if (xele.Attribute("TypeId") != null && Convert.ToInt32(xele.Attribute("TypeId").Value) == Convert.ToInt32(MstTypeId.INVENTORY_GROUP))
                {
                    itemData.AssetsBalance = itemData.AssetsDebit - itemData.AssetsCredit;
                    itemData.AssetsBalanceInCC = itemData.AssetsDebitInCC - itemData.AssetsCreditInCC;
                }
                List<BalanceSheetReportData> dataList = _viewModel.GetAssetsParentData(itemData, newAssetsParentsList);
                foreach (BalanceSheetReportData item in dataList)
                {
                    if (item.AssetsAccount.ParentId == 0)
                    {
                        item.AssetsAccount.ParentId = item.AssetsAccount.TypeId;
                    }
                    string emptySpaces = _viewModel.ApplyEmptySpaces(item.AssetsAccount, string.Empty);//to apply space between sub items
                    item.AssetsAccountName = emptySpaces + item.AssetsAccountName;

                    assetsList.Add(item);
                }
                string empSpaces = _viewModel.ApplyEmptySpaces(itemData.AssetsAccount, string.Empty);//to apply space between sub items
                itemData.AssetsAccountName = empSpaces + itemData.AssetsAccountName;
                if (itemData.AssetsAccount.ParentId == 0)
                {
                    itemData.AssetsAccount.ParentId = itemData.AssetsAccount.TypeId;
                }

                assetsList.Add(itemData);
            }
        }

        /// <summary>
        /// Reads the Assets section in negative-balance mode, keeping every account on the asset
        /// side with its sign. The field mapping and keep test match PrepareAssetsList. Missing
        /// Debit or Credit attributes leave those fields unset, and rows go into a local list that
        /// the caller assigns to assetsList.
        /// </summary>
        public List<BalanceSheetReportData> GetAssetsReportDataList(XElement dataXEle)
        {
            List<BalanceSheetReportData> list = new List<BalanceSheetReportData>();
            List<CommonMstData> newParentsList = new List<CommonMstData>();
            foreach (XElement xele in dataXEle.Elements())
            {
                BalanceSheetReportData itemData = new BalanceSheetReportData();

                itemData.AssetsAccount = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("AccountId").Value);
                itemData.AssetsAccountName = itemData.AssetsAccount.Name;

                if (xele.Attribute("Debit") != null)
                    itemData.AssetsCredit = Convert.ToDecimal(xele.Attribute("Debit").Value);
                if (xele.Attribute("Credit") != null)
                    itemData.AssetsDebit = Convert.ToDecimal(xele.Attribute("Credit").Value);
                if (xele.Attribute("DebitInCC") != null)
                    itemData.AssetsCreditInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
                if (xele.Attribute("CreditInCC") != null)
                    itemData.AssetsDebitInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);
                if (xele.Attribute("TypeId") != null && Convert.ToInt32(xele.Attribute("TypeId").Value) == Convert.ToInt32(MstTypeId.INVENTORY_GROUP))
                {
                    if (itemData.AssetsCredit != 0)
                    {
                        itemData.AssetsDebit = stkValue / itemData.AssetsCredit;
                        itemData.AssetsDebitInCC = itemData.AssetsDebit;
                        itemData.AssetsCredit = 0;
                    }
                    
                }
                itemData.AssetsBalance = itemData.AssetsCredit - itemData.AssetsDebit;
                itemData.AssetsBalanceInCC = itemData.AssetsCreditInCC - itemData.AssetsDebitInCC;

                if (itemData.AssetsBalance != 0 || itemData.AssetsBalanceInCC != 0)
                {
                    if (xele.Attribute("TypeId") != null && Convert.ToInt32(xele.Attribute("TypeId").Value) == Convert.ToInt32(MstTypeId.INVENTORY_GROUP))
                    {
                        itemData.AssetsBalance = itemData.AssetsDebit - itemData.AssetsCredit;
                        itemData.AssetsBalanceInCC = itemData.AssetsDebitInCC - itemData.AssetsCreditInCC;
                    }
                    List<BalanceSheetReportData> dataList = _viewModel.GetAssetsParentData(itemData, newParentsList);
                    foreach (BalanceSheetReportData item in dataList)
                    {
                        if (item.AssetsAccount.ParentId == 0)
                        {
                            item.AssetsAccount.ParentId = item.AssetsAccount.TypeId;
                        }
                        string emptySpaces = _viewModel.ApplyEmptySpaces(item.AssetsAccount, string.Empty);//to apply space between sub items
                        item.AssetsAccountName = emptySpaces + item.AssetsAccountName;

                        list.Add(item);
                    }
                    string empSpaces = _viewModel.ApplyEmptySpaces(itemData.AssetsAccount, string.Empty);//to apply space between sub items
                    itemData.AssetsAccountName = empSpaces + itemData.AssetsAccountName;
                    if (itemData.AssetsAccount.ParentId == 0)
                    {
                        itemData.AssetsAccount.ParentId = itemData.AssetsAccount.TypeId;
                    }

                    list.Add(itemData);
                }
            }

            return list;
        }
        #endregion

        /// <summary>
        /// Turns the working lists into the grid. Totals are rolled up before the lists are
        /// reordered, so the filtering methods see finished figures. The chosen view fills
        /// _reportDataSource and the summary totals are taken. Only then is the top liability-type
        /// row removed, because UpdateSummaryData finds the liability total by that row's Id.
        /// Finally the grid is rebound, the footer dictionaries are rebuilt and the footer is
        /// refreshed.
        /// </summary>
        public void ListAssignToDataGridProcess()
        {
            LiabilityParentDataCalculationProcess();
            AssetsParentDataCalculationProcess();
            LiabilityListFiltering();
            AssetsListFiltering();
            if (isSummary)
            {
                DataSourceFillingProcessForSummaryViewNew();
            }
            else
            {
                DataSourceFillingProcessForDetailedView();
            }
            UpdateSummaryData(_viewModel._reportDataSource);
            dynamicReport.dgReport.ItemsSource = null;

            #region Remove Blank Header
            if (_viewModel._reportDataSource.Count > 0)
            {
                // Only the first row whose liability Id equals LEDGER_LIABILITY_TYPE is removed.
                List<BalanceSheetReportData> liablitiyzeroDatasource = _viewModel._reportDataSource.Where(x => x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE))).ToList();
                if (liablitiyzeroDatasource != null && liablitiyzeroDatasource.Count > 0)
                {
                    _viewModel._reportDataSource.Remove(liablitiyzeroDatasource[0]);
                }
            }
            #endregion

            dynamicReport.dgReport.ItemsSource = _viewModel._reportDataSource;

            // Reads rows back from the grid after rebinding. The list is only used to check that
            // at least one row is visible and to take property names from the last row's type.
            List<BalanceSheetReportData> data1 = new List<BalanceSheetReportData>();
            for (int i = 0; i < dynamicReport.dgReport.VisibleRowCount; i++)
            {
                data1.Add(dynamicReport.dgReport.GetRow(i) as BalanceSheetReportData);
            }

            dicList.Clear();
            dicListInCC.Clear();

            // For each summary field that is also a BalanceSheetReportData property, Balance
            // fields go into dicList and Total fields into dicListInCC, each as the summary
            // value's string. UpdateSummaryData sets the summary Balance values from the sum of
            // Totals, so a liability Total of 900 shows 900 in both the Liabilities Balance and
            // Liabilities Total footers. Fields not named here get no entry.
            foreach (string column in columnList)
            {
                #region Adding Summary Columns

                if (data1.Count > 0)
                {
                    object obj = data1[data1.Count - 1];
                    PropertyInfo[] properties = obj.GetType().GetProperties();
                    foreach (var prop in properties)
                    {
                        if (prop.Name.ToString() == column)
                        {
                            if (column == "LiabilitiesBalance")
                            {
                                if (!dicList.ContainsKey(column))
                                    dicList.Add(column, _viewModel._summaryData.LiabilitiesBalance.ToString());
                            }
                            else if (column == "LiabilitiesBalanceInCC")
                            {
                                if (!dicList.ContainsKey(column))
                                    dicList.Add(column, _viewModel._summaryData.LiabilitiesBalanceInCC.ToString());
                            }
                            else if (column == "LiabilitiesTotal")
                            {
                                if (!dicListInCC.ContainsKey(column))
                                    dicListInCC.Add(column, _viewModel._summaryData.LiabilitiesTotal.ToString());
                            }
                            else if (column == "LiabilitiesTotalInCC")
                            {
                                if (!dicListInCC.ContainsKey(column))
                                    dicListInCC.Add(column, _viewModel._summaryData.LiabilitiesTotalInCC.ToString());
                            }
                            else if (column == "AssetsBalance")
                            {
                                if (!dicList.ContainsKey(column))
                                    dicList.Add(column, _viewModel._summaryData.AssetsBalance.ToString());
                            }
                            else if (column == "AssetsBalanceInCC")
                            {
                                if (!dicList.ContainsKey(column))
                                    dicList.Add(column, _viewModel._summaryData.AssetsBalanceInCC.ToString());
                            }
                            else if (column == "AssetsTotal")
                            {
                                if (!dicListInCC.ContainsKey(column))
                                    dicListInCC.Add(column, _viewModel._summaryData.AssetsTotal.ToString());
                            }
                            else if (column == "AssetsTotalInCC")
                            {
                                if (!dicListInCC.ContainsKey(column))
                                    dicListInCC.Add(column, _viewModel._summaryData.AssetsTotalInCC.ToString());
                            }
                        }
                    }
                }

                #endregion
            }

            // Makes the grid recompute its footer, which calls dgReport_CustomSummary with the
            // dictionaries just filled.
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Styles cells row by row. Where a side's Total is non-zero, its account-name, Total and
        /// TotalInCC cells get the highlight style. Where a Total or TotalInCC value is zero, that
        /// cell's content is cleared. The row index counts through _reportDataSource and is passed
        /// to the grid as a row handle.
        /// </summary>
        public void SetColors()
        {
            if (dynamicReport.dgReport.ItemsSource != null)
            {
                int i = 0;
                foreach (BalanceSheetReportData data in _viewModel._reportDataSource)
                {
                    if (i < _viewModel._reportDataSource.Count())
                    {
                        if (data.LiabilitiesTotal != 0)
                        {
                            foreach (DevExpGridTextColumn dgc in dynamicReport.dgReport.Columns)
                            {
                                if (dgc.FieldName.Equals("LiabilitiesAccountName"))
                                {
                                    SetColorProcess(i, dgc, true);
                                }
                                else if (dgc.FieldName.Equals("LiabilitiesTotal"))
                                {
                                    SetColorProcess(i, dgc, true);
                                }
                                else if (dgc.FieldName.Equals("LiabilitiesTotalInCC"))
                                {
                                    SetColorProcess(i, dgc, true);
                                }
                            }
                        }

                        if (data.AssetsTotal != 0)
                        {
                            foreach (DevExpGridTextColumn dgc in dynamicReport.dgReport.Columns)
                            {
                                if (dgc.FieldName.Equals("AssetsAccountName"))
                                {
                                    SetColorProcess(i, dgc, true);
                                }
                                else if (dgc.FieldName.Equals("AssetsTotal"))
                                {
                                    SetColorProcess(i, dgc, true);
                                }
                                else if (dgc.FieldName.Equals("AssetsTotalInCC"))
                                {
                                    SetColorProcess(i, dgc, true);
                                }
                            }
                        }

                        if (data.LiabilitiesTotal == 0)
                        {
                            foreach (DevExpGridTextColumn dgc in dynamicReport.dgReport.Columns)
                            {
                                if (dgc.FieldName.Equals("LiabilitiesTotal"))
                                {
                                    SetColorProcess(i, dgc, false);
                                    break;
                                }
                            }
                        }

                        if (data.LiabilitiesTotalInCC == 0)
                        {
                            foreach (DevExpGridTextColumn dgc in dynamicReport.dgReport.Columns)
                            {
                                if (dgc.FieldName.Equals("LiabilitiesTotalInCC"))
                                {
                                    SetColorProcess(i, dgc, false);
                                    break;
                                }
                            }
                        }

                        if (data.AssetsTotal == 0)
                        {
                            foreach (DevExpGridTextColumn dgc in dynamicReport.dgReport.Columns)
                            {
                                if (dgc.FieldName.Equals("AssetsTotal"))
                                {
                                    SetColorProcess(i, dgc, false);
                                    break;
                                }
                            }
                        }

                        if (data.AssetsTotalInCC == 0)
                        {
                            foreach (DevExpGridTextColumn dgc in dynamicReport.dgReport.Columns)
                            {
                                if (dgc.FieldName.Equals("AssetsTotalInCC"))
                                {
                                    SetColorProcess(i, dgc, false);
                                    break;
                                }
                            }
                        }
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Forces a layout pass first so the cell element for the row and column exists. With
        /// cellContent true, a cell holding an InplaceBaseEdit gets the DevExpressDataGridCellStyle
        /// from MyStyle. With false, the cell's content is set to an empty string. Missing cells
        /// are skipped and any exception is ignored.
        /// </summary>
        private void SetColorProcess(int index, DevExpGridTextColumn dgc, bool cellContent)
        {
            try
            {
                dynamicReport.dgReport.UpdateLayout();
                LightweightCellEditor lightweightCell = (LightweightCellEditor)dynamicReport.dgReport.View.GetCellElementByRowHandleAndColumn(index, dgc);
                if (cellContent && lightweightCell != null)
                {
                    string cellValue = string.Empty;
                    string columnName = lightweightCell.Column.FieldName;
                    if (lightweightCell.Content is InplaceBaseEdit)
                    {
                        cellValue = ((InplaceBaseEdit)lightweightCell.Content).DisplayText;
                        lightweightCell.Style = (Style)MyStyle["DevExpressDataGridCellStyle"];
                    }
                }
                else if (!cellContent && lightweightCell != null)
                {
                    lightweightCell.Content = string.Empty;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree. Each child is tested, and if it is not a T its
        /// own subtree is searched before the next sibling. Returns the first match, or null when
        /// none exists.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        #region AccountTypes Filtering

        /// <summary>
        /// Reorders liabilitiesList for display. Each row whose Id is LEDGER_LIABILITY_TYPE or
        /// LEDGER_ASSET_TYPE, in current order, is followed by its descendants depth-first, and
        /// rows not reachable from such a row are dropped. When the opening control balance is
        /// negative, one more row with Id -999 and the absolute balance is appended after the tree.
        /// The opening balance is queried again here.
        /// </summary>
        public void LiabilityListFiltering()
        {
            List<BalanceSheetReportData> filteredList = new List<BalanceSheetReportData>();
            List<BalanceSheetReportData> masterParents = liabilitiesList.Where(x => x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE)) || x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.LEDGER_ASSET_TYPE))).ToList();
            foreach (BalanceSheetReportData parentItem in masterParents)
            {
                filteredList.Add(parentItem);
                List<BalanceSheetReportData> childList = liabilitiesList.Where(childx => childx.LiabilitiesAccount.ParentId.Equals(parentItem.LiabilitiesAccount.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    AddingLiabilityChildItemsToParentItem(parentItem, childList, filteredList);
                }
            }
            // The tree walk reads liabilitiesList while it builds, so the field is replaced only
            // after the loop ends.
            liabilitiesList.Clear();
            liabilitiesList = filteredList;

            #region control accounts summation 
            decimal blnceInCC = 0;
            decimal liabObStkAmt = GetOpeningControlAccountBalance(out blnceInCC);
            if (liabObStkAmt < 0)
            {
                BalanceSheetReportData list = new BalanceSheetReportData();

                list.LiabilitiesAccountName = "    Opening Balances Control Account";
                list.LiabilitiesAccount.Id = -999;
                list.LiabilitiesAccount.ParentId = -99;
                list.LiabilitiesBalance = Math.Abs(liabObStkAmt);
                list.LiabilitiesBalanceInCC = Math.Abs(blnceInCC);

                liabilitiesList.Add(list);
            }
            #endregion
        }

        /// <summary>
        /// Adds each child, then that child's own children. Children are rows whose ParentId is the
        /// item's Id. When there are none, rows with ParentId 0 and TypeId equal to the item's Id
        /// are used instead.
        /// </summary>
        private void AddingLiabilityChildItemsToParentItem(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> dummyList)
        {
            foreach (BalanceSheetReportData item in childList)
            {
                dummyList.Add(item);
                List<BalanceSheetReportData> subList = liabilitiesList.Where(childx => childx.LiabilitiesAccount.ParentId.Equals(item.LiabilitiesAccount.Id)).ToList();
                if (subList != null && subList.Count == 0)
                {
                    subList = liabilitiesList.Where(childx => childx.LiabilitiesAccount.ParentId == 0 && childx.LiabilitiesAccount.TypeId.Equals(item.LiabilitiesAccount.Id)).ToList();
                }
                if (subList != null && subList.Count > 0)
                {
                    AddingLiabilityChildItemsToParentItem(item, subList, dummyList);
                }
            }
        }

        /// <summary>
        /// Asset counterpart of LiabilityListFiltering. Here the top-level rows are ordered by Id
        /// descending, and the extra -999 opening row is appended when the opening balance is
        /// positive.
        /// </summary>
        public void AssetsListFiltering()
        {
            List<BalanceSheetReportData> filteredList = new List<BalanceSheetReportData>();
            List<BalanceSheetReportData> masterParents = assetsList.Where(x => x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.LEDGER_ASSET_TYPE)) || x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE))).OrderByDescending(x => x.AssetsAccount.Id).ToList();
            foreach (BalanceSheetReportData parentItem in masterParents)
            {
                filteredList.Add(parentItem);
                List<BalanceSheetReportData> childList = assetsList.Where(childx => childx.AssetsAccount.ParentId.Equals(parentItem.AssetsAccount.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    AddingAssetsChildItemsToParentItem(parentItem, childList, filteredList);
                }
            }
            assetsList.Clear();
            assetsList = filteredList;

            #region control accounts summation 
            decimal blnceInCC = 0;
            decimal assObStkAmt = GetOpeningControlAccountBalance(out blnceInCC);
            if (assObStkAmt > 0)
            {
                BalanceSheetReportData list = new BalanceSheetReportData();

                list.AssetsAccountName = "    Opening Balances Control Account";
                list.AssetsAccount.Id = -999;
                list.AssetsAccount.ParentId = -99;
                list.AssetsBalance = assObStkAmt;
                list.AssetsBalanceInCC = blnceInCC;

                assetsList.Add(list);
            }
            #endregion
        }

        /// <summary>
        /// Same depth-first walk as the liability version, over assetsList.
        /// </summary>
        private void AddingAssetsChildItemsToParentItem(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> dummyList)
        {
            foreach (BalanceSheetReportData item in childList)
            {
                dummyList.Add(item);
                List<BalanceSheetReportData> subList = assetsList.Where(childx => childx.AssetsAccount.ParentId.Equals(item.AssetsAccount.Id)).ToList();
                if (subList != null && subList.Count == 0)
                {
                    subList = assetsList.Where(childx => childx.AssetsAccount.ParentId == 0 && childx.AssetsAccount.TypeId.Equals(item.AssetsAccount.Id)).ToList();
                }
                if (subList != null && subList.Count > 0)
                {
                    AddingAssetsChildItemsToParentItem(item, subList, dummyList);
                }
            }
        }

        #endregion

        #region For Parent Items
        /// <summary>
        /// Rolls child figures up into parent rows on the liability side. The working set keeps
        /// rows with GroupId 1, Ids from 4 to 9999, and GroupId 0 rows directly under a top-level
        /// type, and each top-level row's subtree is computed bottom-up. In negative-balance mode
        /// the top-level row then takes the sums of its direct children from the full list;
        /// otherwise its own figures stay as they were.
        /// </summary>
        public void LiabilityParentDataCalculationProcess()
        {
            List<BalanceSheetReportData> filteredList = liabilitiesList.Where(x => x.LiabilitiesAccount.GroupId == 1 || (x.LiabilitiesAccount.Id > 3 && x.LiabilitiesAccount.Id < 10000) || (x.LiabilitiesAccount.GroupId == 0 && (x.LiabilitiesAccount.ParentId.Equals(Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE)) || x.LiabilitiesAccount.ParentId.Equals(Convert.ToInt32(MstTypeId.LEDGER_ASSET_TYPE))))).ToList();
            List<BalanceSheetReportData> masterParents = filteredList.Where(x => x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE)) || x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.LEDGER_ASSET_TYPE))).ToList();
            foreach (BalanceSheetReportData parentItem in masterParents)
            {
                List<BalanceSheetReportData> childList = filteredList.Where(childx => childx.LiabilitiesAccount.ParentId.Equals(parentItem.LiabilitiesAccount.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    LiabilitiesChildItemsCalculationProcess(parentItem, childList, filteredList);
                }
                if (LoginUserOptions.ShowNegativeBalancesInBS)
                {
                    List<BalanceSheetReportData> liabilitiesFilterList = liabilitiesList.Where(childx => childx.LiabilitiesAccount.ParentId.Equals(parentItem.LiabilitiesAccount.Id)).ToList();
                    parentItem.LiabilitiesBalance = liabilitiesFilterList.Sum(x => x.LiabilitiesBalance);
                    parentItem.LiabilitiesTotal = liabilitiesFilterList.Sum(x => x.LiabilitiesTotal);
                    parentItem.LiabilitiesTotalInCC = liabilitiesFilterList.Sum(x => x.LiabilitiesTotalInCC);
                    parentItem.LiabilitiesDebit = liabilitiesFilterList.Sum(x => x.LiabilitiesDebit);
                    parentItem.LiabilitiesCredit = liabilitiesFilterList.Sum(x => x.LiabilitiesCredit);
                    parentItem.LiabilitiesDebitInCC = liabilitiesFilterList.Sum(x => x.LiabilitiesDebitInCC);
                    parentItem.LiabilitiesCreditInCC = liabilitiesFilterList.Sum(x => x.LiabilitiesCreditInCC);
                    parentItem.LiabilitiesBalanceInCC = liabilitiesFilterList.Sum(x => x.LiabilitiesBalanceInCC);
                }
            }
        }

        /// <summary>
        /// Recurses into each child before summing it, so a parent always adds finished child
        /// figures. Children for the recursion come from the working set, but the sums use the full
        /// liabilitiesList. A row directly under a top-level type gets Total as the sum of its
        /// children's balances; a childless one there moves its Balance into Total and zeroes
        /// Balance. Deeper rows with children take their children's sum as Balance. Debit and
        /// credit fields always become child sums, so childless rows end at zero.
        /// </summary>
        private void LiabilitiesChildItemsCalculationProcess(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> list)
        {
            foreach (BalanceSheetReportData item in childList)
            {
                List<BalanceSheetReportData> subList = list.Where(childx => childx.LiabilitiesAccount.ParentId.Equals(item.LiabilitiesAccount.Id)).ToList();
                if (subList != null && subList.Count > 0)
                {
                    LiabilitiesChildItemsCalculationProcess(item, subList, list);
                }
                else
                {
                    subList = list.Where(childx => childx.LiabilitiesAccount.ParentId == 0 && childx.LiabilitiesAccount.TypeId.Equals(item.LiabilitiesAccount.Id)).ToList();
                    if (subList != null && subList.Count > 0)
                    {
                        LiabilitiesChildItemsCalculationProcess(item, subList, list);
                    }
                }

                List<BalanceSheetReportData> filterList = liabilitiesList.Where(childx => childx.LiabilitiesAccount.ParentId.Equals(item.LiabilitiesAccount.Id)).ToList();
                if (filterList != null && filterList.Count == 0)
                {
                    filterList = liabilitiesList.Where(childx => childx.LiabilitiesAccount.ParentId == 0 && childx.LiabilitiesAccount.TypeId.Equals(item.LiabilitiesAccount.Id)).ToList();
                }
                if (item.LiabilitiesAccount.ParentId == Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE) || item.LiabilitiesAccount.ParentId == Convert.ToInt32(MstTypeId.LEDGER_ASSET_TYPE))
                {

                    // A group under the liability type with children of 100 and 50 gets Total 150
                    // and keeps its own Balance.
                    if (filterList != null && filterList.Count > 0 && item.LiabilitiesAccount.Id != -99)
                    {
                        item.LiabilitiesTotal = filterList.Sum(x => x.LiabilitiesBalance);
                        item.LiabilitiesTotalInCC = filterList.Sum(x => x.LiabilitiesBalanceInCC);
                    }
                    else if (filterList != null && filterList.Count > 0 && item.LiabilitiesAccount.Id == -99)
                    {
                        item.LiabilitiesTotal = filterList.Sum(x => x.LiabilitiesBalance);
                        item.LiabilitiesTotalInCC = filterList.Sum(x => x.LiabilitiesBalanceInCC);

                        item.LiabilitiesTotal = item.LiabilitiesBalance + item.LiabilitiesTotal;
                        item.LiabilitiesBalance = 0;
                        item.LiabilitiesTotalInCC = item.LiabilitiesBalanceInCC + item.LiabilitiesTotalInCC;
                        item.LiabilitiesBalanceInCC = 0;
                    }
                    else
                    {
                        item.LiabilitiesTotal = item.LiabilitiesBalance;
                        item.LiabilitiesBalance = 0;
                        item.LiabilitiesTotalInCC = item.LiabilitiesBalanceInCC;
                        item.LiabilitiesBalanceInCC = 0;
                    }
                }
                else
                {
                    if (filterList != null && filterList.Count() > 0)
                    {
                        item.LiabilitiesBalance = filterList.Sum(x => x.LiabilitiesBalance);
                        item.LiabilitiesBalanceInCC = filterList.Sum(x => x.LiabilitiesBalanceInCC);
                    }
                }
                item.LiabilitiesDebit = filterList.Sum(x => x.LiabilitiesDebit);
                item.LiabilitiesCredit = filterList.Sum(x => x.LiabilitiesCredit);
                item.LiabilitiesDebitInCC = filterList.Sum(x => x.LiabilitiesDebitInCC);
                item.LiabilitiesCreditInCC = filterList.Sum(x => x.LiabilitiesCreditInCC);
            }
        }

        /// <summary>
        /// Asset counterpart of LiabilityParentDataCalculationProcess, with the same working-set
        /// filter and the same negative-balance handling.
        /// </summary>
        public void AssetsParentDataCalculationProcess()
        {
            List<BalanceSheetReportData> filteredList = assetsList.Where(x => x.AssetsAccount.GroupId == 1 || (x.AssetsAccount.Id > 3 && x.AssetsAccount.Id < 10000) || (x.AssetsAccount.GroupId == 0 && (x.AssetsAccount.ParentId.Equals(Convert.ToInt32(MstTypeId.LEDGER_ASSET_TYPE)) || x.AssetsAccount.ParentId.Equals(Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE))))).ToList();
            List<BalanceSheetReportData> masterParents = filteredList.Where(x => x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.LEDGER_ASSET_TYPE)) || x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE))).ToList();
            foreach (BalanceSheetReportData parentItem in masterParents)
            {
                List<BalanceSheetReportData> childList = filteredList.Where(childx => childx.AssetsAccount.ParentId.Equals(parentItem.AssetsAccount.Id)).ToList();
                if (childList != null && childList.Count > 0)
                {
                    AssetsChildItemsCalculationProcess(parentItem, childList, filteredList);
                }
                if (LoginUserOptions.ShowNegativeBalancesInBS)
                {
                    List<BalanceSheetReportData> assetsFilterList = assetsList.Where(childx => childx.AssetsAccount.ParentId.Equals(parentItem.AssetsAccount.Id)).ToList();
                    parentItem.AssetsBalance = assetsFilterList.Sum(x => x.AssetsBalance);
                    parentItem.AssetsTotal = assetsFilterList.Sum(x => x.AssetsTotal);
                    parentItem.AssetsTotalInCC = assetsFilterList.Sum(x => x.AssetsTotalInCC);
                    parentItem.AssetsDebit = assetsFilterList.Sum(x => x.AssetsDebit);
                    parentItem.AssetsDebitInCC = assetsFilterList.Sum(x => x.AssetsDebitInCC);
                    parentItem.AssetsCredit = assetsFilterList.Sum(x => x.AssetsCredit);
                    parentItem.AssetsCreditInCC = assetsFilterList.Sum(x => x.AssetsCreditInCC);
                    parentItem.AssetsBalanceInCC = assetsFilterList.Sum(x => x.AssetsBalanceInCC);
                }
            }
        }

        /// <summary>
        /// Same bottom-up rules as the liability version, except there is no separate case for the
        /// -99 row. Any row under a top-level type that has children takes its Total from their
        /// balances.
        /// </summary>
        private void AssetsChildItemsCalculationProcess(BalanceSheetReportData parentItem, List<BalanceSheetReportData> childList, List<BalanceSheetReportData> list)
        {
            foreach (BalanceSheetReportData item in childList)
            {
                List<BalanceSheetReportData> subList = list.Where(childx => childx.AssetsAccount.ParentId.Equals(item.AssetsAccount.Id)).ToList();
                if (subList != null && subList.Count > 0)
                {
                    AssetsChildItemsCalculationProcess(item, subList, list);
                }
                else
                {
                    subList = list.Where(childx => childx.AssetsAccount.ParentId == 0 && childx.AssetsAccount.TypeId.Equals(item.AssetsAccount.Id)).ToList();
                    if (subList != null && subList.Count > 0)
                    {
                        AssetsChildItemsCalculationProcess(item, subList, list);
                    }
                }

                List<BalanceSheetReportData> filterList = assetsList.Where(childx => childx.AssetsAccount.ParentId.Equals(item.AssetsAccount.Id)).ToList();
                if (filterList != null && filterList.Count == 0)
                {
                    filterList = assetsList.Where(childx => childx.AssetsAccount.ParentId == 0 && childx.AssetsAccount.TypeId.Equals(item.AssetsAccount.Id)).ToList();
                }
                if (item.AssetsAccount.ParentId == Convert.ToInt32(MstTypeId.LEDGER_ASSET_TYPE) || item.AssetsAccount.ParentId == Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE))
                {
                    if (filterList != null && filterList.Count > 0)
                    {
                        item.AssetsTotal = filterList.Sum(x => x.AssetsBalance);
                        item.AssetsTotalInCC = filterList.Sum(x => x.AssetsBalanceInCC);
                    }
                    else
                    {
                        item.AssetsTotal = item.AssetsBalance;
                        item.AssetsBalance = 0;
                        item.AssetsTotalInCC = item.AssetsBalanceInCC;
                        item.AssetsBalanceInCC = 0;
                    }
                }
                else
                {
                    // As on the liabilities side, deeper rows take their Balance as the sum of
                    // their children's balances. Leaves keep their own balance.
                    if (filterList != null && filterList.Count() > 0)
                    {
                        item.AssetsBalance = filterList.Sum(x => x.AssetsBalance);
                        item.AssetsBalanceInCC = filterList.Sum(x => x.AssetsBalanceInCC);
                    }
                }

                item.AssetsDebit = filterList.Sum(x => x.AssetsDebit);
                item.AssetsDebitInCC = filterList.Sum(x => x.AssetsDebitInCC);
                item.AssetsCredit = filterList.Sum(x => x.AssetsCredit);
                item.AssetsCreditInCC = filterList.Sum(x => x.AssetsCreditInCC);
            }
        }

        #endregion

        /// <summary>
        /// Queries the opening control balance for the same date and branches as the main request,
        /// using BRANCHWISE when All is ticked. When several elements carry a Balance, the last one
        /// wins. With no branch ticked or an empty response, both results are 0. The date must be
        /// set before this is called. A run that reaches the grid calls it four times: in
        /// ListLoadingProcess, in both filtering methods and in the fill method.
        /// </summary>
        private decimal GetOpeningControlAccountBalance(out decimal blnceInCC)
        {
            decimal total = 0;
            blnceInCC = 0;
            XElement dataXEle = new XElement("ReportData");

            string strResult = string.Empty;
            List<ReportSelectionCommonMstData> selBranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
            if (selBranchList != null && selBranchList.Count > 0)
            {
                XElement xele1 = new XElement("ReportData");
                XElement xeleOptions = new XElement("Options", new XAttribute("AsAt", dpAsAt.SelectedDate.Value.ToString("yyyy-MM-dd")));
                xele1.Add(xeleOptions);

                if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                {
                    strResult = dch.GetResultFromDataBase(SPName.USP_GetLedgerAccountWiseClosinBalance.ToString(), xele1, TransType.BS_CONTROL_ACCOUNTS_BALANCE_LIST_BRANCHWISE.ToString());
                }
                else
                {
                    foreach (ReportSelectionCommonMstData item in selBranchList)
                    {
                        XElement branchXele = new XElement("MstData", new XAttribute("BranchId", item.Id));
                        xeleOptions.Add(branchXele);
                    }
                    strResult = dch.GetResultFromDataBase(SPName.USP_GetLedgerAccountWiseClosinBalance.ToString(), xele1, TransType.BS_CONTROL_ACCOUNTS_BALANCE_LIST.ToString());
                }
                #region Opening Data
                if (!string.IsNullOrEmpty(strResult))
                {
                    XElement dataXEle1 = XElement.Parse(strResult);
                    foreach (XElement xele in dataXEle1.Elements())
                    {
                        if (xele.Attribute("Balance") != null)
                            total = Convert.ToDecimal(xele.Attribute("Balance").Value);
                        if (xele.Attribute("BalanceInCC") != null)
                            blnceInCC = Convert.ToDecimal(xele.Attribute("BalanceInCC").Value);
                    }
                }
                #endregion
            }
            return total;
        }

        #region Assigning Lists to DataGrid

        /// <summary>
        /// Pairs the two sides row by row. The longer list's row objects are added to
        /// _reportDataSource as they are, and the shorter list's fields are copied onto them by
        /// index; on a tie the liabilities form the base. With 5 liability rows and 3 asset rows,
        /// rows 0 to 2 show both sides and rows 3 and 4 show only liabilities. Because the base
        /// rows are the list objects themselves, the copied fields change those objects too.
        /// </summary>
        public void DataSourceFillingProcessForDetailedView()
        {
            try
            {
                #region opening liab/assets
                decimal blnceInCC = 0;
                decimal obStkAmt = GetOpeningControlAccountBalance(out blnceInCC);
                #endregion

                if (liabilitiesList.Count >= assetsList.Count)
                {
                    foreach (var liItem in liabilitiesList)
                    {
                        _viewModel._reportDataSource.Add(liItem);
                    }
                    int i = 0;
                    foreach (var assItem in assetsList)
                    {
                        _viewModel._reportDataSource[i].AssetsAccount = (assItem as BalanceSheetReportData).AssetsAccount;
                        _viewModel._reportDataSource[i].AssetsAccountName = (assItem as BalanceSheetReportData).AssetsAccountName;
                        _viewModel._reportDataSource[i].AssetsCredit = (assItem as BalanceSheetReportData).AssetsCredit;
                        _viewModel._reportDataSource[i].AssetsCreditInCC = (assItem as BalanceSheetReportData).AssetsCreditInCC;
                        _viewModel._reportDataSource[i].AssetsDebit = (assItem as BalanceSheetReportData).AssetsDebit;
                        _viewModel._reportDataSource[i].AssetsDebitInCC = (assItem as BalanceSheetReportData).AssetsDebitInCC;
                        _viewModel._reportDataSource[i].AssetsBalance = (assItem as BalanceSheetReportData).AssetsBalance;
                        _viewModel._reportDataSource[i].AssetsBalanceInCC = (assItem as BalanceSheetReportData).AssetsBalanceInCC;
                        _viewModel._reportDataSource[i].AssetsTotal = (assItem as BalanceSheetReportData).AssetsTotal;
                        _viewModel._reportDataSource[i].AssetsTotalInCC = (assItem as BalanceSheetReportData).AssetsTotalInCC;
                        i++;
                    }
                }
                else
                {
                    foreach (var assItem in assetsList)
                    {
                        _viewModel._reportDataSource.Add(assItem);
                    }
                    int i = 0;
                    foreach (var liItem in liabilitiesList)
                    {
                        _viewModel._reportDataSource[i].LiabilitiesAccount = (liItem as BalanceSheetReportData).LiabilitiesAccount;
                        _viewModel._reportDataSource[i].LiabilitiesAccountName = (liItem as BalanceSheetReportData).LiabilitiesAccountName;
                        _viewModel._reportDataSource[i].LiabilitiesCredit = (liItem as BalanceSheetReportData).LiabilitiesCredit;
                        _viewModel._reportDataSource[i].LiabilitiesCreditInCC = (liItem as BalanceSheetReportData).LiabilitiesCreditInCC;
                        _viewModel._reportDataSource[i].LiabilitiesDebit = (liItem as BalanceSheetReportData).LiabilitiesDebit;
                        _viewModel._reportDataSource[i].LiabilitiesDebitInCC = (liItem as BalanceSheetReportData).LiabilitiesDebitInCC;
                        _viewModel._reportDataSource[i].LiabilitiesBalance = (liItem as BalanceSheetReportData).LiabilitiesBalance;
                        _viewModel._reportDataSource[i].LiabilitiesBalanceInCC = (liItem as BalanceSheetReportData).LiabilitiesBalanceInCC;
                        _viewModel._reportDataSource[i].LiabilitiesTotal = (liItem as BalanceSheetReportData).LiabilitiesTotal;
                        _viewModel._reportDataSource[i].LiabilitiesTotalInCC = (liItem as BalanceSheetReportData).LiabilitiesTotalInCC;
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.EXCEPTION, ex.Message);
            }
        }

        /// <summary>
        /// Builds the summary view from the ordered lists and pairs it like the detailed view. On
        /// the liability side, rows with Id 0 or 4 to 9999 are kept. Other rows with ParentId below
        /// 22, except those with ParentId -99, are kept with their direct children below 22. Rows
        /// under LEDGER_LIABILITY_TYPE are kept with all their direct children.
        /// </summary>
        public void DataSourceFillingProcessForSummaryViewNew()
        {
            try
            {
                #region opening liab/assets
                decimal blnceInCC = 0;
                decimal obStkAmt = GetOpeningControlAccountBalance(out blnceInCC);
                #endregion
                List<BalanceSheetReportData> liabilityFinalList = new List<BalanceSheetReportData>();
                List<BalanceSheetReportData> assetsFinalList = new List<BalanceSheetReportData>();
                foreach (var data in liabilitiesList)
                {
                    if (data.LiabilitiesAccount.Id == 0
                        || (data.LiabilitiesAccount.Id > 3 && data.LiabilitiesAccount.Id < 10000))
                    {
                        liabilityFinalList.Add(data);
                    }
                    else if (data.LiabilitiesAccount.ParentId < 22)
                    {
                        if (data.LiabilitiesAccount.ParentId != -99)
                        {
                            liabilityFinalList.Add(data);
                            List<BalanceSheetReportData> subList = liabilitiesList.Where(childx => childx.LiabilitiesAccount.ParentId.Equals(data.LiabilitiesAccount.Id)).ToList();
                            if (subList != null && subList.Count() > 0)
                            {
                                foreach (var list in subList)
                                {
                                    if (list.LiabilitiesAccount.ParentId < 22)
                                        liabilityFinalList.Add(list);
                                }
                            }
                        }
                    }
                    else if (data.LiabilitiesAccount.ParentId == Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE))
                    {
                        liabilityFinalList.Add(data);
                        List<BalanceSheetReportData> subList = liabilitiesList.Where(childx => childx.LiabilitiesAccount.ParentId.Equals(data.LiabilitiesAccount.Id)).ToList();
                        if (subList != null && subList.Count() > 0)
                        {
                            foreach (var list in subList)
                            {
                                liabilityFinalList.Add(list);
                            }
                        }
                    }
                }
                // On the asset side, rows pass on the same Id tests or on ParentId below 999, and
                // inventory-group rows are left out. Other rows under LEDGER_ASSET_TYPE are kept
                // with their direct children. Adding stops once two rows named as opening control
                // accounts are present.
                foreach (var data in assetsList)
                {
                    if ((data.AssetsAccount.Id == 0 || (data.AssetsAccount.Id > 3 && data.AssetsAccount.Id < 10000)) || (data.AssetsAccount.ParentId < 999))
                    {
                        if (data.AssetsAccount.Id != Convert.ToInt32(MstTypeId.INVENTORY_GROUP))
                        {
                            if (assetsFinalList.Where(x => x.AssetsAccountName.Contains("Opening Balances Control Account")).Count() <= 1)
                                assetsFinalList.Add(data);
                        }
                    }
                    else if (data.AssetsAccount.ParentId == Convert.ToInt32(MstTypeId.LEDGER_ASSET_TYPE))
                    {
                        if (data.AssetsAccount.ParentId != -99)
                        {
                            assetsFinalList.Add(data);
                            List<BalanceSheetReportData> subList = assetsList.Where(childx => childx.AssetsAccount.ParentId.Equals(data.AssetsAccount.Id)).ToList();
                            if (subList != null && subList.Count() > 0)
                            {
                                foreach (var list in subList)
                                {
                                    if (assetsFinalList.Where(x => x.AssetsAccountName.Contains("Opening Balances Control Account")).Count() <= 1)
                                        assetsFinalList.Add(list);
                                }
                            }
                        }
                    }
                }
                // Pairing as in the detailed view: the longer final list supplies the row objects,
                // and the other list is copied onto them by index.
                if (liabilityFinalList.Count >= assetsFinalList.Count)
                {
                    foreach (var liItem in liabilityFinalList)
                    {
                        _viewModel._reportDataSource.Add(liItem);
                    }
                    int i = 0;
                    foreach (var assItem in assetsFinalList)
                    {
                        _viewModel._reportDataSource[i].AssetsAccount = (assItem as BalanceSheetReportData).AssetsAccount;
                        _viewModel._reportDataSource[i].AssetsAccountName = (assItem as BalanceSheetReportData).AssetsAccountName;
                        _viewModel._reportDataSource[i].AssetsBalance = (assItem as BalanceSheetReportData).AssetsBalance;
                        _viewModel._reportDataSource[i].AssetsTotal = (assItem as BalanceSheetReportData).AssetsTotal;
                        _viewModel._reportDataSource[i].AssetsTotalInCC = (assItem as BalanceSheetReportData).AssetsTotalInCC;
                        _viewModel._reportDataSource[i].AssetsBalanceInCC = (assItem as BalanceSheetReportData).AssetsBalanceInCC;
                        _viewModel._reportDataSource[i].AssetsCredit = (assItem as BalanceSheetReportData).AssetsCredit;
                        _viewModel._reportDataSource[i].AssetsCreditInCC = (assItem as BalanceSheetReportData).AssetsCreditInCC;
                        _viewModel._reportDataSource[i].AssetsDebit = (assItem as BalanceSheetReportData).AssetsDebit;
                        _viewModel._reportDataSource[i].AssetsDebitInCC = (assItem as BalanceSheetReportData).AssetsDebitInCC;
                        i++;
                    }
                }
                else
                {
                    foreach (var assItem in assetsFinalList)
                    {
                        _viewModel._reportDataSource.Add(assItem);
                    }
                    int i = 0;
                    foreach (var liItem in liabilityFinalList)
                    {
                        _viewModel._reportDataSource[i].LiabilitiesAccount = (liItem as BalanceSheetReportData).LiabilitiesAccount;
                        _viewModel._reportDataSource[i].LiabilitiesAccountName = (liItem as BalanceSheetReportData).LiabilitiesAccountName;
                        _viewModel._reportDataSource[i].LiabilitiesTotal = (liItem as BalanceSheetReportData).LiabilitiesTotal;
                        _viewModel._reportDataSource[i].LiabilitiesTotalInCC = (liItem as BalanceSheetReportData).LiabilitiesTotalInCC;
                        _viewModel._reportDataSource[i].LiabilitiesBalance = (liItem as BalanceSheetReportData).LiabilitiesBalance;
                        _viewModel._reportDataSource[i].LiabilitiesBalanceInCC = (liItem as BalanceSheetReportData).LiabilitiesBalanceInCC;
                        _viewModel._reportDataSource[i].LiabilitiesCredit = (liItem as BalanceSheetReportData).LiabilitiesCredit;
                        _viewModel._reportDataSource[i].LiabilitiesCreditInCC = (liItem as BalanceSheetReportData).LiabilitiesCreditInCC;
                        _viewModel._reportDataSource[i].LiabilitiesDebit = (liItem as BalanceSheetReportData).LiabilitiesDebit;
                        _viewModel._reportDataSource[i].LiabilitiesDebitInCC = (liItem as BalanceSheetReportData).LiabilitiesDebitInCC;
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.EXCEPTION, ex.Message);
            }
        }

        /// <summary>
        /// Resets the whole screen. It reloads the branches, which clears every tick, sets the date
        /// to now, unbinds the grid and empties the working lists. It then zeroes the summary by
        /// summing an empty list, clears both footer dictionaries and refreshes the footer.
        /// ListLoadingProcess also calls it when a run finds nothing, so the user's selections are
        /// reset in that case too.
        /// </summary>
        private void ClearingReportValues()
        {
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = this._viewModel.ComboCheckBoxBranchList;
            comboBranch.Text = string.Empty;
            dpAsAt.SelectedDate = DateTime.Now;
            dynamicReport.dgReport.ItemsSource = null;
            _viewModel._reportDataSource = new List<BalanceSheetReportData>();
            liabilitiesList = new List<BalanceSheetReportData>();
            assetsList = new List<BalanceSheetReportData>();
            UpdateSummaryData(_viewModel._reportDataSource);
            dicList.Clear();
            dicListInCC.Clear();
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        public void ClearReport()
        {
            ClearingReportValues();
            dpAsAt.SelectedDate = DateTime.Now;
        }

        #region Summary Related

        /// <summary>
        /// Computes the footer totals. Liability totals sum the rows whose liability Id is
        /// LEDGER_LIABILITY_TYPE or whose name equals "Opening Balances Control Account"; asset
        /// totals do the same with LEDGER_ASSET_TYPE. The Balance and Total summary fields both
        /// take the sum of the rows' Totals, so they match. Every value is rounded to the user's
        /// amount decimal places, and an empty list gives zeros.
        /// </summary>
        public void UpdateSummaryData(List<BalanceSheetReportData> list)
        {
            List<BalanceSheetReportData> liabilityList = list.Where(x => x.LiabilitiesAccount.Id.Equals(Convert.ToInt32(MstTypeId.LEDGER_LIABILITY_TYPE)) || x.LiabilitiesAccountName.Equals("Opening Balances Control Account")).ToList();
            int decimalPlaces = LoginUserSession._amountDecimalPlaces;

            _viewModel._summaryData.LiabilitiesDebit = ApplyDecimalPlaces(liabilityList.Sum(x => x.LiabilitiesDebit), decimalPlaces);
            _viewModel._summaryData.LiabilitiesCredit = ApplyDecimalPlaces(liabilityList.Sum(x => x.LiabilitiesCredit), decimalPlaces);
            _viewModel._summaryData.LiabilitiesDebitInCC = ApplyDecimalPlaces(liabilityList.Sum(x => x.LiabilitiesDebitInCC), decimalPlaces);
            _viewModel._summaryData.LiabilitiesCreditInCC = ApplyDecimalPlaces(liabilityList.Sum(x => x.LiabilitiesCreditInCC), decimalPlaces);
            _viewModel._summaryData.LiabilitiesBalance = ApplyDecimalPlaces(liabilityList.Sum(x => x.LiabilitiesTotal), decimalPlaces);
            _viewModel._summaryData.LiabilitiesBalanceInCC = ApplyDecimalPlaces(liabilityList.Sum(x => x.LiabilitiesTotalInCC), decimalPlaces);
            _viewModel._summaryData.LiabilitiesTotal = ApplyDecimalPlaces(liabilityList.Sum(x => x.LiabilitiesTotal), decimalPlaces);
            _viewModel._summaryData.LiabilitiesTotalInCC = ApplyDecimalPlaces(liabilityList.Sum(x => x.LiabilitiesTotalInCC), decimalPlaces);

            // This local list hides the assetsList field within the method.
            List<BalanceSheetReportData> assetsList = list.Where(x => x.AssetsAccount.Id.Equals(Convert.ToInt32(MstTypeId.LEDGER_ASSET_TYPE)) || x.AssetsAccountName.Equals("Opening Balances Control Account")).ToList();

            _viewModel._summaryData.AssetsDebit = ApplyDecimalPlaces(assetsList.Sum(x => x.AssetsDebit), decimalPlaces);
            _viewModel._summaryData.AssetsCredit = ApplyDecimalPlaces(assetsList.Sum(x => x.AssetsCredit), decimalPlaces);
            _viewModel._summaryData.AssetsDebitInCC = ApplyDecimalPlaces(assetsList.Sum(x => x.AssetsDebitInCC), decimalPlaces);
            _viewModel._summaryData.AssetsCreditInCC = ApplyDecimalPlaces(assetsList.Sum(x => x.AssetsCreditInCC), decimalPlaces);
            _viewModel._summaryData.AssetsBalance = ApplyDecimalPlaces(assetsList.Sum(x => x.AssetsTotal), decimalPlaces);
            _viewModel._summaryData.AssetsBalanceInCC = ApplyDecimalPlaces(assetsList.Sum(x => x.AssetsTotalInCC), decimalPlaces);
            _viewModel._summaryData.AssetsTotal = ApplyDecimalPlaces(assetsList.Sum(x => x.AssetsTotal), decimalPlaces);
            _viewModel._summaryData.AssetsTotalInCC = ApplyDecimalPlaces(assetsList.Sum(x => x.AssetsTotalInCC), decimalPlaces);
        }
        #endregion

        /// <summary>
        /// Math.Round on a decimal rounds halves to the even digit: 0.125 at two places gives 0.12
        /// and 0.135 gives 0.14. A decimalPlaces value outside 0 to 28 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private decimal ApplyDecimalPlaces(decimal value, int decimalPlaces)
        {
            return Math.Round(value, decimalPlaces);
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
        }

        #endregion
    }
}
