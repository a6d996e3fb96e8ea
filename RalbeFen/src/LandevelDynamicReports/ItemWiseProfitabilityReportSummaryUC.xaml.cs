/*
 * Shows an item-wise profitability report in a WPF user control. The user picks a date range and a
 * branch, the View button runs a stored procedure, and its XML result becomes rows in a DevExpress
 * grid. At construction the control reads the saved report configuration, or an 18-column default
 * layout, to set grid columns, cell colours, formula columns, group-by keys and values, and row
 * conditions. A fetch then applies these in order: conditions, then grouping, then formulas. After
 * each load, GetFilterList copies chosen column values from the last visible data row into
 * dicList, and the grid's CustomSummary handler shows those rounded values as totals. The IReport
 * members hand printing, exporting, emailing, pivot and chart work to ConfigurationHelper,
 * together with the default column list.
 */
using CommonLib;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using System.Xml.Linq;
using DevExpress.XtraPrinting;
using System.Windows.Input;
using TalleTor.Helpers;
using TalleTor;
using System.Reflection;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for ItemWiseProfitabilityReportSummaryUC.xaml
    /// </summary>
    public partial class ItemWiseProfitabilityReportSummaryUC : UserControl, IReport
    {
        #region Start Declarations
        /// <summary>
        /// Copied from _fmData at construction and used as the menu key for print design, printing
        /// and emailing.
        /// </summary>
        int _menuItemId;
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Holds the filter panel's bound summary data and the branch list; ClearingReportValues
        /// replaces it with a fresh instance and rebinds spOptions to it.
        /// </summary>
        ItemWiseProfitabilityViewModel _viewModel;
        /// <summary>
        /// Rows bound to the grid; reassigned on every successful fetch and emptied by
        /// ClearingReportValues.
        /// </summary>
        List<DynamicItemWiseProfitabilityReportData> classList;
        Dictionary<string, string> filterDict;
        List<TextBox> textBoxesList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Set only when the saved configuration has a non-empty FormulaColumn element; while null,
        /// the fetch skips formula evaluation.
        /// </summary>
        XElement FormulaEle;
        ReportConfigGroupByHelper gbh;
        List<string> groupbyList;
        /// <summary>
        /// The saved StandardColumns element, handed to the print helpers; it stays null when there
        /// is no saved configuration.
        /// </summary>
        XElement configColumnsListXEle = null;
        /// <summary>
        /// Group-by keys and values from the saved configuration; grouping runs only when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// When true, the Loaded handler runs one fetch and then clears the flag.
        /// </summary>
        bool editTransactionCheking = false;
        /// <summary>
        /// Row conditions from the saved configuration; starts as an empty list, so the fetch's
        /// Count check is safe without a Conditions element.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Last parsed stored-procedure result, kept alongside the copy put into
        /// LoginUserSession.reportXElement.
        /// </summary>
        XElement editTransactionXElement;
        /// <summary>
        /// User-required columns for this menu item, merged with the default columns for pivot and
        /// chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Names of columns whose grid totals are replaced by values from dicList; filled in the
        /// constructor by UpdatingSummaryFields.
        /// </summary>
        List<string> columnList;
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration, which collects configured
        /// columns that carry a ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        MSGHelper msh;
        /// <summary>
        /// Maps a column name to the decimal value taken from the last visible data row;
        /// CustomSummary reads it.
        /// </summary>
        Dictionary<string, decimal> dicList;
        #endregion End Declarations

        #region ItemWiseProfitabilityReportSummaryUC Constructor
        /// <summary>
        /// Constructor of ItemWiseProfitabilityReportSummaryUC
        /// </summary>
        /// <param name="fmData"></param>
        public ItemWiseProfitabilityReportSummaryUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new ItemWiseProfitabilityViewModel();
            classList = new List<DynamicItemWiseProfitabilityReportData>();
            filterDict = new Dictionary<string, string>();
            textBoxesList = new List<TextBox>();
            groupbyList = new List<string>();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            gbh = new ReportConfigGroupByHelper();
            editTransactionXElement = null;
            // The filter panel is bound to the initial summary data before any configuration is
            // applied.
            spOptions.DataContext = _viewModel._summaryData;
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            comboBranch.ItemsSource = _viewModel.BranchList;
            keysList = new List<string>();
            valuesList = new List<string>();
            dicList = new Dictionary<string, decimal>();
            conditionsList = new List<ReportConfigConditionsData>();
            // Read once here; the pivot and chart buttons reuse it.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Must run after ch, gbh and the key, value and condition lists exist, because it uses
            // the helpers and overwrites those lists from the saved configuration.
            ApplyingConfiguration();

            Loaded += ItemWiseProfitabilityReportSummaryUC_Loaded;
            // Assigned after ApplyingConfiguration because that method replaces colorsColumnXEle;
            // set any earlier, Tag would hold the empty initial "ColumnsData" element instead.
            Tag = colorsColumnXEle;

            // Same configuration lookup that ApplyingConfiguration made; a missing or childless
            // result falls back to the default layout.
            XElement XEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (XEle != null && XEle.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(XEle, dynamicReport.dgReport);
            }
            else
            {
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }
            // Hooked last, so totals are only customised once the columns and columnList are in
            // place.
            dynamicReport.dgReport.CustomSummary += new DevExpress.Data.CustomSummaryEventHandler(dgReport_CustomSummary);
        }
        #endregion ItemWiseProfitabilityReportSummaryUC Constructor

        #region ItemWiseProfitabilityReportSummaryUC Default Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ItemWiseProfitabilityReportSummaryUC()
        {
        }
        #endregion ItemWiseProfitabilityReportSummaryUC Default Constructor

        #region dgReport_CustomSummary
        /// <summary>
        /// Event to Customize Summary Values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            // Only grid summary items are handled; other summary items keep whatever value they
            // already have.
            GridSummaryItem gpvsItem = e.Item as GridSummaryItem;
            if (gpvsItem != null)
            {
                if (dicList != null)
                {
                    // Dictionary keys are unique, so at most one entry matches a field, and fields
                    // with no entry get no value from this handler. Example: a column mapped to
                    // 40.456 shows a total of 40.46.
                    foreach (KeyValuePair<string, decimal> item in dicList)
                    {
                        if (gpvsItem.FieldName.Equals(item.Key))
                        {
                            // Math.Round on a decimal rounds halves to even, so 2.345 becomes 2.34
                            // and 2.355 becomes 2.36.
                            e.TotalValue = Math.Round(item.Value, 2);
                        }
                    }
                }
            }
        }
        #endregion dgReport_CustomSummary

        #region dgReport_FilterChanged
        /// <summary>
        /// Event to Customize Summary Values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            // dicList is rebuilt from the rows the new filter leaves visible before the grid
            // recalculates; calling UpdateTotalSummary first would show values from the previous
            // filter.
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }
        #endregion dgReport_FilterChanged

        #region GetFilterList
        /// <summary>
        /// Method to Get the filtered data to do SummaryValues Customization
        /// </summary>
        /// <param name="dgReport"></param>
        /// <param name="list"></param>
        /// <param name="updatingColumnList"></param>
        public void GetFilterList(DevExpGridControl dgReport, List<DynamicItemWiseProfitabilityReportData> list, List<string> updatingColumnList)
        {
            // The list argument is replaced here, so the caller's list is neither read nor
            // changed; the rows come only from the grid.
            list = new List<DynamicItemWiseProfitabilityReportData>();
            // Walks rows in visible order, which follows the grid's current filter and sort; group
            // rows are skipped so only data objects are collected.
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as DynamicItemWiseProfitabilityReportData);
                // Called on every pass with the growing list, so the last call sees every visible
                // data row.
                _viewModel.SummaryData(list);
            }
            // Cleared before rebuilding; with no visible data rows it stays empty, and
            // CustomSummary then sets no value for any column.
            dicList.Clear();
            foreach (string col in updatingColumnList)
            {
                if (list.Count > 0)
                {
                    // Uses the last visible data row, so each listed column's total is that row's
                    // value rather than a sum. Example: visible values 10, 25 and 40, in that
                    // order, give a total of 40.
                    object o = list[list.Count - 1];
                    PropertyInfo[] propertyInfos = o.GetType().GetProperties();
                    foreach (PropertyInfo info in propertyInfos)
                    {
                        if (info.Name.ToString() == col)
                        {
                            // Unboxing to decimal requires the property to hold a decimal; a
                            // property of any other type, or a null value, throws.
                            decimal value = (decimal)info.GetValue(o, null);
                            // Keeps the first value if updatingColumnList names a column twice.
                            if (!dicList.ContainsKey(col))
                                dicList.Add(col, value);
                        }
                    }
                }
            }
        }
        #endregion GetFilterList

        #region ItemWiseProfitabilityReportSummaryUC ForConfiguration Constructor
        /// <summary>
        /// ForConfiguration Constructor
        /// </summary>
        /// <param name="forConfiguration"></param>
        public ItemWiseProfitabilityReportSummaryUC(bool forConfiguration)
        {
            // Builds only the XAML controls; helpers, view model and lists stay null and no
            // summary handler is attached.
            InitializeComponent();
        }
        #endregion ItemWiseProfitabilityReportSummaryUC ForConfiguration Constructor

        #region ItemWiseProfitabilityReportSummaryUC_Loaded
        /// <summary>
        /// ItemWiseProfitabilityReportSummaryUC EventHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemWiseProfitabilityReportSummaryUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once in WPF, so the flag is cleared after the fetch to
            // stop later Loaded events from fetching again.
            if (editTransactionCheking)//For Edit Functionality
            {
                GetReportValuesWhenViewClick();
                editTransactionCheking = false;
            }
        }
        #endregion ItemWiseProfitabilityReportSummaryUC_Loaded

        #region ApplyingConfiguration
        /// <summary>
        /// Method to Apply configuration data
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Same saved-configuration lookup that the constructor repeats afterwards for the
            // summary fields.
            XElement XEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Started fresh, so only colour columns from this pass are collected.
            colorsColumnXEle = new XElement("Columns");
            if (XEle != null && XEle.HasElements)
            {
                // Each top-level child is matched by name and unknown names are ignored; grid
                // columns are added only in the StandardColumns branch or when there is no saved
                // configuration.
                foreach (var item in XEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is this item
                        // unless the configuration repeats the name.
                        XElement standardColumnsXEle = XEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXEle;
                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            // The whole configuration element is passed, not only its
                            // StandardColumns child.
                            dynamicReport.AddDataGridColumns(XEle);

                            foreach (var standardcolumn in standardColumnsXEle.Elements())
                            {
                                // Only columns with a ColumnColor child are kept; btnView_Click
                                // later uses them to style grid cells.
                                if (standardcolumn.Element("ColumnColor") != null && standardcolumn.HasElements)
                                {
                                    colorsColumnXEle.Add(standardcolumn);
                                }
                            }
                        }
                        else
                        {
                            // A childless StandardColumns element falls back to the default
                            // layout.
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulacolumnsXEle = XEle.Element("FormulaColumn");
                        if (formulacolumnsXEle != null && formulacolumnsXEle.HasElements)
                        {
                            // A FormulaColumn element without children leaves FormulaEle
                            // unchanged.
                            FormulaEle = formulacolumnsXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; a missing one
                        // leaves its list as it was created in the constructor.
                        foreach (var groupby in item.Elements())
                        {
                            if (groupby.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupby);
                            }
                            else if (groupby.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupby);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list created in the constructor.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
            // Runs after the columns exist and always receives the default layout, even when a
            // saved configuration was applied.
            gbh.FilterationProcess(dynamicReport, GetColumnXElementList());
        }
        #endregion ApplyingConfiguration

        #region GetColumnXElementList
        /// <summary>
        /// Method to Get ColumnsList
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // Default layout of 18 columns. Only HSN is hidden, and Total, GroupSum and TotalSum
            // are 1 only for the opening, purchase and sales quantity and value columns. The
            // product column's TypeId is the integer value of the Product master type enum.
            string reportDesignXml = @" <ReportConfigurationData>" +
                @" <StandardColumns>" +
                  @"<Column RNo='1' Binding='BProduct' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId =" + "'" + Convert.ToInt32(LandevelEnums.MstTypeId.Product).ToString() + "'/>" +
                  @"<Column RNo='2' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                  @"<Column RNo='3' Binding='OpeningQty' ColumnName='Opening Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
                  @"<Column RNo='4' Binding='OpeningUnitCost' ColumnName='Opening Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                  @"<Column RNo='5' Binding='OpeningValue' ColumnName='Opening Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
                  @"<Column RNo='6' Binding='PurchaseQty' ColumnName='Purchase Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
                  @"<Column RNo='7' Binding='PurchaseUnitCost' ColumnName='Purchase Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                  @"<Column RNo='8' Binding='PurchaseValue' ColumnName='Purchase Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
                  @"<Column RNo='9' Binding='SalesQty' ColumnName='Sales Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
                  @"<Column RNo='10' Binding='SalesRate' ColumnName='Sales Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                  @"<Column RNo='11' Binding='SalesValue' ColumnName='Sales Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
                  @"<Column RNo='12' Binding='CostOfGoodsSoldUnitCost' ColumnName='Cost Of Goods Sold Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                  @"<Column RNo='13' Binding='CostOfGoodsSoldValue' ColumnName='Cost Of Goods Sold Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                  @"<Column RNo='14' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' IsFiltered='0'/>" +
                  @"<Column RNo='15' Binding='BalanceUnitCost' ColumnName='Balance Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                  @"<Column RNo='16' Binding='BalanceValue' ColumnName='Balance Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' IsFiltered='0'/>" +
                  @"<Column RNo='17' Binding='ProfitabilityUnitCost' ColumnName='Profitability Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                  @"<Column RNo='18' Binding='ProfitabilityTotalValue' ColumnName='Profitability Total Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' IsFiltered='0'/>" +
                  @"</StandardColumns> " +
                @" </ReportConfigurationData> ";
            // Parsed on every call, so each caller gets its own tree and can change it without
            // affecting other callers.
            return XElement.Parse(reportDesignXml);
        }
        #endregion GetColumnXElementList

        #region btnView_Click
        /// <summary>
        /// View button in Report Click EventHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours come from the columns collected in ApplyingConfiguration.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            // Must come before GetFilterList, which reads the rows now bound to the grid.
            GetReportValuesWhenViewClick();
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            // Triggers CustomSummary, which applies the dicList values just rebuilt.
            dynamicReport.dgReport.UpdateTotalSummary();
        }
        #endregion btnView_Click

        #region GetReportValuesWhenViewClick
        /// <summary>
        /// method to get the report values
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // A fetch happens only when both dates are present in yyyyMMdd form and the branch has
            // a positive Id; otherwise the else branch shows a warning for the first missing
            // value.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) && _viewModel._summaryData.Branch != null && _viewModel._summaryData.Branch.Id > 0)
            {
                // The filter XML carries product Id, branch Id and both date strings from the
                // summary data.
                XElement param_xml = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Product.Id, _viewModel._summaryData.Branch.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string res = dch.GetResultFromDataBase(LandevelEnums.SPName.RET_ItemWiseProfitabilityReportExcelSP.ToString(), param_xml, LandevelEnums.TransType.ItemWiseProfitabilityReportSP.ToString());
                // A null or empty result is treated as no data and resets the whole form through
                // ClearReport.
                if (!string.IsNullOrEmpty(res))
                {
                    XElement XEleUserFormat = XElement.Parse(res);
                    editTransactionXElement = XEleUserFormat;
                    // Also published to LoginUserSession.reportXElement for code outside this
                    // control.
                    LoginUserSession.reportXElement = XEleUserFormat;
                    List<DynamicItemWiseProfitabilityReportData> _tlist = _viewModel.GetReportDataList(XEleUserFormat);

                    // Conditions filter rows before grouping, so grouped rows only cover rows that
                    // pass the conditions.
                    if (conditionsList.Count > 0)
                    {
                        _tlist = gbh.GetConditionsDataList(_tlist, conditionsList).Cast<DynamicItemWiseProfitabilityReportData>().ToList();
                    }
                    // valuesList must be non-empty, but keysList only needs to be non-null, so
                    // grouping still runs with an empty key list.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        var XEle = gbh.GetSummaryDataList(_tlist, keysList, valuesList);
                        var list = new List<XElement>();
                        list = XEle.Elements("Data").ToList();
                        // If grouping yields no Data elements, the ungrouped rows are kept.
                        if (list != null && list.Count > 0)
                        {
                            _tlist = new List<DynamicItemWiseProfitabilityReportData>();
                            foreach (var data in list)
                            {
                                // GetReportData receives each Data element together with the list
                                // built so far.
                                DynamicItemWiseProfitabilityReportData ssssssdata = _viewModel.GetReportData(data, _tlist);
                                _tlist.Add(ssssssdata);
                            }
                        }
                    }
                    if (FormulaEle != null)
                    {
                        // The lambda returns each row object itself, so the helper's return value
                        // is ignored and only changes it makes to the row carry through.
                        _tlist = _tlist.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = _tlist;
                    // ItemsSource is cleared before the new list is assigned, so the grid drops
                    // its old rows first.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // An empty result gets one default-constructed row, appended to the same list
                    // instance the grid is bound to.
                    if (classList.Count == 0)
                    {
                        classList.Add(new DynamicItemWiseProfitabilityReportData());
                    }
                }
                else
                {
                    // Resets both dates to today and replaces the view model, clearing the branch
                    // and product choices.
                    ClearReport();
                }
            }
            else
            {
                // Dates are judged here by the pickers' SelectedDate, not by the view model
                // strings; the checks run in this order and only the first match shows a warning.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (!dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date.");
                }
                else if (!dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else if (_viewModel._summaryData.Branch == null || _viewModel._summaryData.Branch.Id == 0)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select Branch.");
                }
                else if (_viewModel._summaryData.Product == null || _viewModel._summaryData.Product.Id == 0)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select Product.");
                }
            }
        }
        #endregion GetReportValuesWhenViewClick

        #region IReport
        /// <summary>
        /// Property and methods of IReport Interface
        /// </summary>    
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
            NewPrintDesignHelper modifyDesign = new NewPrintDesignHelper(_menuItemId, PrintMode.Designing.ToString());
            // Design mode receives three blank data objects.
            modifyDesign.PrintDesignProcess(new DynamicItemWiseProfitabilityReportData(), new DynamicItemWiseProfitabilityReportData(), new DynamicItemWiseProfitabilityReportData(), PrintMode.Designing.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives the default layout as well as the saved StandardColumns (null
            // without a saved configuration) and the formula element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export reads _summaryDataSource from the view model together with the grid, the
            // default layout and the formula element.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Same inputs as ExportReport, plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Method to SaveConfigSettings
        /// </summary>
        /// <returns></returns>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cch = new ConfigHelperForTrans();
            cch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            // Reports success whatever the helper did.
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both dates are reset to the current date and time.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearingReportValues();
        }

        private void ClearingReportValues()
        {            
            // A fresh view model discards the previous filters and summary values.
            _viewModel = new ItemWiseProfitabilityViewModel();
            // DataContext is cleared before the new summary object is assigned, so the panel's
            // bindings detach from the old object first.
            spOptions.DataContext = null;
            spOptions.DataContext = _viewModel._summaryData;

            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound before classList is emptied.
            classList.Clear();
        }
        #endregion IReport

        #region Comobox PreviewTextInput
        /// <summary>
        /// Comobox PreviewTextInput EventHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text in the branch box is handled by the shared master-combo helper, which
            // searches the current view model's branch list.
            ch.comboCommonMstPreviewTextInput(LandevelEnums.MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, LandevelEnums.MasterType.Branch);
        }
        #endregion Comobox PreviewTextInput

        #region Comobox PreviewKeyDown
        /// <summary>
        /// Comobox PreviewKeyDown EventHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key presses in the branch box go to the same helper family and use the same branch
            // list.
            ch.ComboMastersPreviewKeyDown(LandevelEnums.MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, LandevelEnums.MasterType.Branch);
        }
        #endregion Comobox PreviewKeyDown

        #region btnPivot_Click
        /// <summary>
        /// btnPivot Click EventHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Elements().Elements() reaches the Column nodes under StandardColumns, which are
            // merged with the user-required columns before the pivot is built from the grid and
            // summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        #endregion btnPivot_Click

        #region btnChart_Click
        /// <summary>
        /// btnChart Click EventHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {

            // Chart building uses the same merged column list as the pivot, plus a blank data
            // object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicItemWiseProfitabilityReportData());
        }
        #endregion btnChart_Click
    }
}
