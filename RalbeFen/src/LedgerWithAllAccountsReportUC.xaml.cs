/*
 * Builds a ledger report screen. It loads ledger rows for the chosen branches and for either one
 * account group or a set of accounts, then shows them in a DevExpress grid whose columns, colours,
 * grouping, conditions and formulas come from saved report configuration, or from the built-in
 * column XML when none is saved. The constructor applies that configuration and fills the branch,
 * account and group pickers. It also wires the grid's filter-changed and custom-summary events. On
 * View, ReportValidation gates GetDataFromDataBase, and the returned XML is parsed, reshaped step
 * by step and bound to the grid. Summary totals are not computed from the rows: GetFilterList
 * copies same-named string properties of the view model's summary data into dicList, and
 * dgReport_CustomSummary shows them.
 */
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.ReportsModel;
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
using System.Net.Mime;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class LedgerWithAllAccountsReportUC : UserControl,IReport
    {
        /// <summary>
        /// Menu item passed to the constructor. It keys the configuration lookups, is stored in
        /// dynamicReport.Tag, supplies MenuItemName for export and e-mail, and has its Tag cleared
        /// when validation finds no branch selected.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Loaded from the pack URI in the constructor; only its DataGridRowBoldStyle entry is
        /// read, as the grid's row style.
        /// </summary>
        System.Windows.ResourceDictionary MyStyle;
        /// <summary>
        /// Replaced by a new instance in ClearReportData. Every handler therefore reads it afresh,
        /// and spOptions.DataContext has to be rebound each time it is replaced.
        /// </summary>
        private DayBookReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid after the View pipeline; ClearReportData empties it.
        /// </summary>
        private List<DayBookReportData> classList;
        private ConfigurationHelper ch;
        private MSGHelper msh;
        /// <summary>
        /// FormulaColumn element from saved configuration, kept only when it has children. While it
        /// is null, the formula step of GetReportValuesWhenViewClick is skipped and null is passed
        /// to the print, export and pivot calls.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the GroupByData section. Grouping runs only when both are
        /// non-null and valuesList has at least one entry.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Conditions from the Conditions section. The condition step runs only when this list is
        /// non-empty.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element of the saved configuration. It stays null when no configuration
        /// exists and is handed to the print methods.
        /// </summary>
        private XElement configColumnsListXEle;
        /// <summary>
        /// Replaced by a "Columns" element in ApplyingConfiguration, which the constructor calls
        /// before storing this field in Tag, so Tag receives the "Columns" element and not this
        /// initial one.
        /// </summary>
        private XElement colorsColumnXEle=new XElement("ColumnsData");
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Must be loaded before ApplyingConfiguration, which merges it with the configured or
        /// built-in columns.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        private ListHelper lh;
        /// <summary>
        /// Field names returned by ch.UpdatingSummaryFields. GetFilterList looks each one up as a
        /// property name on the summary data.
        /// </summary>
        List<string> columnList = null;
        /// <summary>
        /// Maps a grid field name to the total text shown for it. GetFilterList refills it, and
        /// dgReport_CustomSummary reads it.
        /// </summary>
        Dictionary<string, string> dicList = null;

        public LedgerWithAllAccountsReportUC(LandevelMenuItemData fmData)
        {
            // Must run first, because every following line touches controls declared in XAML.
            InitializeComponent();
            MyStyle = new System.Windows.ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            (dynamicReport.dgReport.View as DevExpTableView).RowStyle = (Style)MyStyle["DataGridRowBoldStyle"];
            lh = new ListHelper();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            msh = new MSGHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new DayBookReportViewModel();
            classList = new List<DayBookReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            dicList = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            // Loaded ahead of ApplyingConfiguration, which uses it when adding grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Adds the grid columns, so it has to come before the summary-field setup below that
            // reads dynamicReport.dgReport.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += LedgerWithAllAccountsReportUC_Loaded;
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            // GetComboCheckBoxBranchList reads _viewModel.BranchList, so the previous line must
            // run first.
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            comboAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;
            _viewModel.AccountGroupsList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.LedgerMst);
            comboGroup.ItemsSource = _viewModel.AccountGroupsList;
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
            // Starts in group mode. ReportValidation checks IsGroup == 1, and GetDataFromDataBase
            // checks IsGroup > 0.
            _viewModel._summaryData.IsGroup = 1;
            dynamicReport.dgReport.FilterChanged += dgReport_FilterChanged;
            // Configuration is fetched again here to choose the source of summary fields: the
            // saved configuration when it has elements, else the whole built-in document from
            // GetColumnXElementList.
            XElement configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configXele != null && configXele.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(configXele, dynamicReport.dgReport);
            }
            else
            {
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }
            // Subscribed last, after columnList exists, since the summary values it serves depend
            // on that list through GetFilterList.
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
        }

        /// <summary>
        /// Projects each branch into a selection item carrying the same Id and Name, keeping the
        /// order. An empty BranchList gives an empty list.
        /// </summary>
        private List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList() {
            List<ReportSelectionCommonMstData> BranchList = new List<ReportSelectionCommonMstData>();
            foreach(CommonMstData fm in _viewModel.BranchList)
            {
                ReportSelectionCommonMstData sm = new ReportSelectionCommonMstData(fm.Id, fm.Name);
                BranchList.Add(sm);
            }
            return BranchList;
        }

        /// <summary>
        /// Supplies summary text from dicList. Items that are not GridSummaryItem are ignored. For
        /// a matching FieldName with a non-empty value, TotalValue is replaced by that string;
        /// otherwise TotalValue is left untouched. Example: dicList {"Debits":"500"} makes the
        /// Debits total read "500".
        /// </summary>
        private void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            GridSummaryItem item = e.Item as GridSummaryItem;
            if (item != null)
            {
                if (dicList != null)
                {
                    foreach (KeyValuePair<string, string> pair in dicList)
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
        /// Refills dicList before UpdateTotalSummary, so the custom-summary pass that follows reads
        /// values gathered for the new filter.
        /// </summary>
        private void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// The list argument is replaced by a new local list of visible rows, so the caller's list
        /// is not changed. Only its count is used: with zero visible rows, dicList ends empty and
        /// every custom total falls back to the grid's own value.
        /// </summary>
        public void GetFilterList(DevExpGridControl dgReport, List<DayBookReportData> list, List<string> updatingColumnList)
        {
            list = new List<DayBookReportData>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                list.Add(dgReport.GetRow(i) as DayBookReportData);
            }
            // Cleared on every call, so entries from an earlier run never survive. A column found
            // in updatingColumnList but not on the summary data gets no entry.
            dicList.Clear();
            foreach (string data in updatingColumnList)
            {
                if (list.Count > 0)
                {
                    // Values come only from _summaryData and not from the visible rows, so the
                    // totals do not change with the filter beyond becoming empty or non-empty.
                    object valObj = _viewModel._summaryData;
                    System.Reflection.PropertyInfo[] propInfo = valObj.GetType().GetProperties();
                    foreach(PropertyInfo sPRop in propInfo)
                    {
                        if (sPRop.Name.ToString() == data)
                        {
                            // The cast needs a string property; a null value is stored as null and
                            // later skipped by dgReport_CustomSummary. ContainsKey keeps the first
                            // value when the column list repeats a name.
                            string val = (string)sPRop.GetValue(valObj, null);
                            if (!dicList.ContainsKey(data))
                                dicList.Add(data, val);
                        }
                    }
                }
            }
        }

        private void LedgerWithAllAccountsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Does not call InitializeComponent and leaves every helper field null, so only members
        /// that touch neither controls nor helpers work on an instance built this way.
        /// </summary>
        public LedgerWithAllAccountsReportUC()
        {

        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from 1: the row at index 0 gets the header "1", and index 9 gets "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks the top-level children of the saved configuration by name. Columns are added only
        /// when a StandardColumns child exists, or when the configuration is null or empty. A
        /// configuration holding only, say, GroupByData adds no columns at all.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Reset on every call so colours from an earlier configuration do not carry over.
            colorsColumnXEle = new XElement("Columns");
            if (configXele != null && configXele.HasElements)
            {
                foreach (XElement itemElement in configXele.Elements())
                {
                    if (itemElement.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, so a second child
                        // with that name would reprocess the first one.
                        XElement standardColumnsEle = configXele.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsEle;
                        if (standardColumnsEle != null && standardColumnsEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsEle.Elements().ToList()));
                            foreach (XElement columnEle in standardColumnsEle.Elements())
                            {
                                // Columns having a ColumnColor or RowColor child are collected for
                                // ch.AssignCellStyle in btnView_Click. Because each one already
                                // has a parent, Add stores a copy, and the saved configuration is
                                // not changed.
                                if ((columnEle.Element("ColumnColor") != null || columnEle.Element("RowColor") != null) && columnEle.HasElements)
                                {
                                    colorsColumnXEle.Add(columnEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns falls back to the built-in list. Its two
                            // Elements() steps go from the root through StandardColumns to the 31
                            // Column elements, RNo 0 to 30.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (itemElement.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaElement = configXele.Element("FormulaColumn");
                        if (formulaElement != null && formulaElement.HasElements)
                        {
                            FormulaEle = formulaElement;
                        }
                    }
                    else if (itemElement.Name.ToString().Equals("GroupByData"))
                    {
                        // Later GroupByKeys or GroupByValues children overwrite earlier ones.
                        foreach (XElement groupxElement in itemElement.Elements())
                        {
                            if (groupxElement.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupxElement);
                            }
                            else if (groupxElement.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupxElement);
                            }
                        }
                    }
                    else if (itemElement.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(itemElement);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
            // Runs after the columns have been added, since it walks
            // dynamicReport.dgReport.Columns.
            SetHorizontalAlignment();
        }

        /// <summary>
        /// Right-aligns and wraps every column whose field name starts with Debit, Credit or
        /// Balance. In the built-in list this matches six fields: Debits, DebitsInCC, Credits,
        /// CreditsInCC, Balance and BalanceInCC.
        /// </summary>
        private void SetHorizontalAlignment()
        {
            // One TextEditSettings instance is shared by all matched columns, so the alignment set
            // through any of them applies to all of them.
            TextEditSettings test1 = new TextEditSettings();
            test1.TextWrapping = TextWrapping.Wrap;
            foreach (GridColumn column in dynamicReport.dgReport.Columns)
            {
                if (column.FieldName.StartsWith("Debit") || column.FieldName.StartsWith("Credit") || column.FieldName.StartsWith("Balance"))
                {
                    column.EditSettings = test1;
                    column.EditSettings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Right;
                }
            }
        }

        /// <summary>
        /// Parses a new tree on every call. Each caller therefore gets its own copy, and changes
        /// made by one caller do not leak into another.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Only the TypeId attributes vary: each is an MstTypeId member converted to its
            // integer text. Debits, DebitsInCC, Credits and CreditsInCC are the only columns with
            // Total, GroupSum and TotalSum set to 1.
            string columnStrEleList =
                #region Ledger Report XElement Data
" <ReportConfigurationData>" +
" <StandardColumns>" +
 "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='0' />" +
"<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +
"<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +
"<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='180' IsHidden='0' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +
 "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1'" +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'" +
 " PivotType='2'/>" +
 "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1'" +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'" +
 " PivotType='2'/>" +
 "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='0' TypeId ='"+Convert.ToInt32(MstTypeId.Branch).ToString()+"' />" +
"<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' TypeId ='"+Convert.ToInt32(MstTypeId.BranchZone).ToString()+"' />" +
"<Column RNo='8' Binding='ContraAccount' ColumnName='Contra A/C' Caption='' DataType='Text' Width='150' IsHidden='0' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='1' TypeId ='"+Convert.ToInt32(MstTypeId.LedgerMst).ToString()+"' />" +
"<Column RNo='9' Binding='Debits' ColumnName='Debit' Caption='' DataType='Text' Width='150' IsHidden='0'" +
 " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'" +
 " PivotType='3' />" +
"<Column RNo='10' Binding='DebitsInCC' ColumnName='Debit In CC' Caption='' DataType='Text' Width='150' IsHidden='1'" +
 " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'" +
 " PivotType='2' />" +
"<Column RNo='11' Binding='Credits' ColumnName='Credit' Caption='' DataType='Text' Width='150' IsHidden='0'" +
 " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'" +
 " PivotType='3' />" +
"<Column RNo='12' Binding='CreditsInCC' ColumnName='Credit In CC' Caption='' DataType='Text' Width='150' IsHidden='1'" +
 " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'" +
 " PivotType='2' />" +
"<Column RNo='13' Binding='Balance' ColumnName='Balance' Caption='' DataType='Text' Width='150' IsHidden='0' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +
"<Column RNo='14' Binding='BalanceInCC' ColumnName='Balance In CC' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +
"<Column RNo='15' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' TypeId ='"+Convert.ToInt32(MstTypeId.Location).ToString()+"'/>" +
 "<Column RNo='16' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' TypeId ='"+Convert.ToInt32(MstTypeId.StorageBin).ToString()+"'/>" +
"<Column RNo='17' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' TypeId ='"+Convert.ToInt32(MstTypeId.TaxClassMst).ToString()+"'/>" +
"<Column RNo='18' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' TypeId ='"+Convert.ToInt32(MstTypeId.PriceList).ToString()+"'/>" +
"<Column RNo='19' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' TypeId ='"+Convert.ToInt32(MstTypeId.VoucherType).ToString()+"'/>" +
"<Column RNo='20' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' TypeId ='"+Convert.ToInt32(MstTypeId.Agent).ToString()+"'/>" +
"<Column RNo='21' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' TypeId ='"+Convert.ToInt32(MstTypeId.Transporter).ToString()+"'/>" +
"<Column RNo='22' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' TypeId ='"+Convert.ToInt32(MstTypeId.Executive).ToString()+"'/>" +
"<Column RNo='23' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' " +
 " Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +
"<Column RNo='24' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +
"<Column RNo='25' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +
"<Column RNo='26' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +
"<Column RNo='27' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +
"<Column RNo='28' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +
"<Column RNo='29' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +
"<Column RNo='30' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='1' " +
 " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
 " PivotType='2' />" +"</StandardColumns>" +
" </ReportConfigurationData> ";
                #endregion

            // The text is otherwise fixed, so the parse depends only on the TypeId values
            // formatting as integers.
            return XElement.Parse(columnStrEleList);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles go first, then the data load. GetReportValuesWhenViewClick already
            // refreshes summaries before dicList is refilled, so the final UpdateTotalSummary is
            // what shows the new totals.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Returns true only when both dates are set, 1 to 10 branches are selected, and either
        /// group mode has a group with Id above 0 or account mode has at least one account
        /// selected. With 12 branches it shows the "greater than Ten" message. When neither IsGroup
        /// nor IsAccount is 1, it returns false without a message.
        /// </summary>
        private bool ReportValidation()
        {
            bool valid = false;
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                List<ReportSelectionCommonMstData> selectedBranches = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
                if (selectedBranches != null && selectedBranches.Count > 0)
                {
                    // Eleven or more selected branches are rejected.
                    if (selectedBranches.Count() <= 10)
                    {
                        if (_viewModel._summaryData.IsGroup == 1)
                        {
                            if (_viewModel._summaryData.HGroup != null && _viewModel._summaryData.HGroup.Id > 0)
                            {
                                valid = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Exclamation, "Please Select Group.");
                                valid = false;
                            }
                        }
                        else if (_viewModel._summaryData.IsAccount == 1)
                        {
                            if (_viewModel.ComboCheckBoxAccountList.Where(x => x.Selected == true).ToList().Count > 0)
                            {
                                valid = true;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Exclamation, "Please Select Account.");
                                valid = false;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Exclamation, "Selected Branches should not be greater than Ten.");
                        valid = false;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Exclamation, "Please Select Branch.");
                    // Clears the menu item's Tag only on this path.
                    _fmData.Tag = null;
                    valid = false;
                }
            }
            else
            {
                // Reached when a date string is empty. If both pickers still hold dates, none of
                // these branches matches and the method returns false silently.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Exclamation, "Please Select From Date and To Date.");
                    valid = false;
                }
                else if (dpFromDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Exclamation, "Please Select From Date.");
                    valid = false;
                }
                else if (dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Exclamation, "Please Select To Date.");
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// Builds ReportData &gt; Options(FromDate, ToDate, UserId) with MstData children and picks
        /// the TransType from the mode. Example: branches 3 and 7 in group mode with group 15 add
        /// BranchId 3, BranchId 7 and GroupId 15, then call LedgerwithAllAccounts. It returns an
        /// empty string when no branch is selected, or in account mode with no account selected.
        /// </summary>
        private string GetDataFromDataBase()
        {
            string retVal = string.Empty;
            XElement xEle = new XElement("ReportData");
            XElement branchEle = new XElement("Options",
                new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                new XAttribute("UserId", LoginUserSession._userId));
            xEle.Add(branchEle);
            List<ReportSelectionCommonMstData> selectedBranches = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
            if (selectedBranches != null && selectedBranches.Count > 0)
            {
                foreach (ReportSelectionCommonMstData sItem in selectedBranches)
                {
                    XElement branchsEle = new XElement("MstData",
                        new XAttribute("BranchId", sItem.Id));
                    branchEle.Add(branchsEle);
                }
                // Group mode relies on ReportValidation having checked HGroup; without that check,
                // HGroup.Id would throw on a null group.
                if (_viewModel._summaryData.IsGroup > 0)
                {
                        XElement groupEle = new XElement("MstData",
                            new XAttribute("GroupId", _viewModel._summaryData.HGroup.Id));
                        branchEle.Add(groupEle);
                        retVal = dch.GetResultFromDataBase(SPName.usp_rep_Reports.ToString(), xEle, TransType.LedgerwithAllAccounts.ToString());
                    }
                else
                {
                    List<ReportSelectionCommonMstData> selectedAccounts = _viewModel.ComboCheckBoxAccountList.Where(x => x.Selected == true).ToList();
                    if (selectedAccounts != null && selectedAccounts.Count > 0)
                    {
                        // When the first entry of the account list is selected, no AccountId
                        // elements are sent and the LedgerWithAllAccountsAcc variant is used.
                        if (_viewModel.ComboCheckBoxAccountList[0].Selected == true)
                        {
                            retVal = dch.GetResultFromDataBase(SPName.usp_rep_Reports.ToString(), xEle, TransType.LedgerWithAllAccountsAcc.ToString());
                        }
                        else
                        {
                            // Otherwise each selected account adds its own MstData AccountId next
                            // to the branch entries.
                            foreach (ReportSelectionCommonMstData sItem in selectedAccounts)
                            {
                                XElement branchsEle = new XElement("MstData",
                                    new XAttribute("AccountId", sItem.Id));
                                branchEle.Add(branchsEle);
                            }
                            retVal = dch.GetResultFromDataBase(SPName.usp_rep_Reports.ToString(), xEle, TransType.LedgerWithAllAccountsChildAccounts.ToString());
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Sends only the group id and turns each returned child's MstId and Name attributes into
        /// CommonMstData. Results are appended to GroupWiseAccountsList without clearing it first,
        /// so repeated calls on the same view model accumulate entries.
        /// </summary>
        private List<CommonMstData> GetChildsList()
        {
            XElement xEle = new XElement("Group",
                            new XAttribute("GroupId", _viewModel._summaryData.HGroup.Id));
            string retVal = dch.GetResultFromDataBase(SPName.usp_rep_Reports.ToString(), xEle, TransType.ReportLedgerWithAllAccountsByGroupId.ToString());
            if (!string.IsNullOrEmpty(retVal))
            {
                XElement groupEle = XElement.Parse(retVal);
                foreach (XElement item in groupEle.Elements())
                {
                    CommonMstData comMstData = new CommonMstData();
                    // Throws if MstId is missing or not numeric.
                    comMstData.Id = Convert.ToInt64(item.Attribute("MstId").Value);
                    comMstData.Name = item.Attribute("Name").Value;
                    _viewModel.GroupWiseAccountsList.Add(comMstData);
                }
            }

            return _viewModel.GroupWiseAccountsList;
        }

        /// <summary>
        /// Builds a flat ReportData element with the dates and user id on the root. Each selected
        /// account adds an Options child with AccountId, unless the first account entry is
        /// selected, which adds none.
        /// </summary>
        public XElement GetXElementForLedgerAccounts(string fromDate, string toDate)
        {

            XElement xEle = new XElement("ReportData",
                            new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("UserId", LoginUserSession._userId));
            List<ReportSelectionCommonMstData> selectedAccounts = _viewModel.ComboCheckBoxAccountList.Where(x => x.Selected == true).ToList();
            if (selectedAccounts != null && selectedAccounts.Count > 0)
            {
                if (_viewModel.ComboCheckBoxAccountList[0].Selected == true)
                {
                }
                else
                {
                    foreach (ReportSelectionCommonMstData sItem in selectedAccounts)
                    {
                        XElement branchsEle = new XElement("Options",
                            new XAttribute("AccountId", sItem.Id));
                        xEle.Add(branchsEle);
                    }
                }
            }
            return xEle;
        }

        /// <summary>
        /// Pipeline order: parse, then conditions, then grouping, then formulas, then opening and
        /// closing rows, then bold marking, then binding. Grouping sees only rows that passed the
        /// conditions, and formulas see grouped rows. If validation fails, nothing changes.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (ReportValidation())
            {
                string retVal = GetDataFromDataBase();
                if (!string.IsNullOrEmpty(retVal))
                {
                    XElement xEle = XElement.Parse(retVal);
                    var ledgerListData = _viewModel.GetReportDataList(xEle);
                    if (conditionsList.Count > 0)
                    {
                        ledgerListData = gbh.GetConditionsDataList(ledgerListData, conditionsList).Cast<DayBookReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        ledgerListData = gbh.GroupingTheGivenListByUsingKeysAndValues(ledgerListData, keysList, valuesList, new DayBookReportData()).Cast<DayBookReportData>().ToList();
                    }
                    if (FormulaEle != null )
                    {
                        // ToList forces the lazy Select to run. The resulting list is discarded,
                        // so this step matters only through what GetFormulaXeleData does to each
                        // row object.
                        ledgerListData.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    classList = ledgerListData;
                    // Reassigned from the view model's result, so the grid binds the list that
                    // includes the opening and closing rows.
                    classList = _viewModel.DayWiseAndAccountWiseOpeningAndClosing(classList, _menuItemId);
                    MakeTotalRowBold(classList);
                    // Setting the source to null first makes the grid rebind even if the same list
                    // reference comes back.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    dynamicReport.dgReport.UpdateTotalSummary();
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty database result resets both dates to today and rebuilds the view
                    // model, so the user's selections are lost.
                    ClearReport();
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Flags rows whose VoucherNo is exactly "OPENING BALANCE", "CLOSING BALANCE" or "TOTAL",
        /// or whose IsAccoountBold is true. The comparison is case-sensitive, so "Total" is not
        /// matched. A row with a null VoucherNo throws at Equals.
        /// </summary>
        private void MakeTotalRowBold(List<DayBookReportData> dataList)
        {
            if (dataList != null && dataList.Count > 0)
            {
                string openingBal = "OPENING BALANCE";
                string closingBal = "CLOSING BALANCE";
                string total = "TOTAL";
                List<DayBookReportData> bList = dataList.Where(x => (x.VoucherNo.Equals(openingBal) || x.VoucherNo.Equals(closingBal) || x.VoucherNo.Equals(total)) || x.IsAccoountBold==true).ToList();
                if (bList != null && bList.Count > 0)
                {
                    foreach (DayBookReportData bItem in bList)
                    {
                        bItem.IsBold = true;
                    }
                }
            }
        }

        #region Implementing IReport Methods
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
            // Three new DayBookReportData instances are passed, so the design process receives no
            // report values.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.NormalPrint.ToString());
            npdh.PrintDesignProcess(new DayBookReportData(),new DayBookReportData(), new DayBookReportData(), PrintMode.NormalPrint.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in column XML and the saved StandardColumns element, along
            // with the formula element and the summary data shown in spOptions.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, (dynamicReport), GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Reads _summaryDataSource from the view model, which ClearReportData recreates along
            // with the rest of the view model.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chft = new ConfigHelperForTrans();
            // Returns true whatever the configuration call does.
            chft.DynamicConfigurationInReportsLayOut(_fmData,this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        #endregion

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // DateTime.Now includes the time of day, not just the date.
            dpFromDate.SelectedDate = System.DateTime.Now;
            dpToDate.SelectedDate = System.DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Puts the screen back to its just-constructed selection state: a new view model, reloaded
        /// pickers with their text cleared, group mode with IsGroup 1 and IsAccount 0, and empty
        /// dicList and classList. Columns, conditions, grouping and formulas loaded from
        /// configuration stay in place.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DayBookReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dicList.Clear();
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList; comboBranch.Text = string.Empty;
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            comboAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList; comboAccount.Text = string.Empty;
            _viewModel.AccountGroupsList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup,MasterType.LedgerMst);
            comboGroup.ItemsSource = _viewModel.AccountGroupsList; comboGroup.Text = string.Empty;
            _viewModel._summaryData.IsGroup = 1; _viewModel._summaryData.IsAccount = 0;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // An empty result leaves the grid with no source.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Uses the built-in columns merged with user-required ones, not the saved
            // StandardColumns. Pivot and chart therefore list every built-in field regardless of
            // saved layout.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayBookReportData());
        }

        /// <summary>
        /// Account mode shows the accounts panel and hides the group panel. radiobtnGroup_Unchecked
        /// sets the same state, so either event leaves the panels consistent.
        /// </summary>
        private void radiobtnAccounts_Checked(object sender, RoutedEventArgs e)
        {
            spGroup.Visibility = System.Windows.Visibility.Collapsed;
            spAccounts.Visibility = System.Windows.Visibility.Visible;
            int groupValue = _viewModel._summaryData.IsGroup;
            int accountValue = _viewModel._summaryData.IsAccount;
        }

        private void radiobtnAccounts_Unchecked(object sender, RoutedEventArgs e)
        {
            spGroup.Visibility = System.Windows.Visibility.Visible;
            spAccounts.Visibility = System.Windows.Visibility.Collapsed;
            int groupValue = _viewModel._summaryData.IsGroup;
            int accountValue = _viewModel._summaryData.IsAccount;
        }

        /// <summary>
        /// Group mode shows the group panel and hides the accounts panel, the same state that
        /// radiobtnAccounts_Unchecked sets.
        /// </summary>
        private void radiobtnGroup_Checked(object sender, RoutedEventArgs e)
        {
            spGroup.Visibility = System.Windows.Visibility.Visible;
            spAccounts.Visibility = System.Windows.Visibility.Collapsed;
            int groupValue = _viewModel._summaryData.IsGroup;
            int accountValue = _viewModel._summaryData.IsAccount;
        }

        private void radiobtnGroup_Unchecked(object sender, RoutedEventArgs e)
        {
            spGroup.Visibility = System.Windows.Visibility.Collapsed;
            spAccounts.Visibility = System.Windows.Visibility.Visible;
            int groupValue = _viewModel._summaryData.IsGroup;
            int accountValue = _viewModel._summaryData.IsAccount;
        }
    }
}
