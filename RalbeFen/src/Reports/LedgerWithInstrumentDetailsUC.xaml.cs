/*
 * Shows a ledger for one chosen account over a date range in a DevExpress grid, including
 * instrument number, date and details columns. The column layout comes from the saved report
 * configuration, or from a built-in default XML when none is saved. The constructor sets up
 * helpers, applies that configuration (columns, colour columns, formula, group-by keys and values,
 * conditions), loads accounts into the combo box and wires grid events. Clicking View, or opening
 * the control with an account name in the menu item's Tag, runs GetReportValuesWhenViewClick. That
 * method calls the transaction stored procedure, turns the XML result into LedgerReportData rows,
 * filters, groups and applies formulas, then binds the rows. After each load or filter change,
 * GetFilterList copies string values from the last visible row into dicList, and
 * dgReport_CustomSummary shows them as footer totals; print, export, email, pivot and chart hand
 * the grid and layouts to ConfigurationHelper.
 */
using PrivoLia;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for LedgerWithInstrumentDetailsUC.xaml
    /// </summary>
    public partial class LedgerWithInstrumentDetailsUC : UserControl, IReport
    {

        /// <summary>
        /// Menu item data that selects the saved configuration; a non-null Tag makes the Loaded
        /// handler preselect that account, and the Tag is then cleared.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        LedgerReportViewModel _viewModel;
        /// <summary>
        /// Collects configured column elements that carry a ColumnColor or RowColor child;
        /// ApplyingConfiguration replaces it with a fresh "Columns" root, and View passes it to
        /// AssignRowAndCellStyle.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// classList holds the rows currently bound to the grid; it is replaced on each load and
        /// each account change.
        /// </summary>
        Dictionary<string, string> filterDict; List<LedgerReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the configuration has a FormulaColumn element with children; while it is
        /// null the formula step in GetReportValuesWhenViewClick is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// keysList and valuesList come from GroupByData; grouping runs only when valuesList is
        /// non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filled from the Conditions element; when empty, every returned row is kept.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, passed to the print helpers; it stays null when no
        /// configuration is saved.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        XElement editTransactionXElement;
        TrailVersionHelper tvh;
        MSGHelper msh;
        /// <summary>
        /// Columns the user requires, merged with the standard or default columns each time columns
        /// are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;

        /// <summary>
        /// Order matters: ch and userRequiredColumnsList must exist before ApplyingConfiguration,
        /// and dicList before any summary event can fire.
        /// </summary>
        public LedgerWithInstrumentDetailsUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new LedgerReportViewModel();
            classList = new List<LedgerReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            dicList = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            editTransactionXElement = null;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Adds the grid columns and reads formula, group-by and condition settings before any
            // data is loaded.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = LandevelEnums.MenuItemId.LegerAccountWithInstrumentDetails;
            Loaded += LedgerWithInstrumentDetailsUC_Loaded;
            // The combo box starts with the top 50 accounts of the accounts group; the Loaded
            // handler and the preview input helpers receive this same list to add to or search.
            _viewModel.PartysList = new ListHelper().GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, LandevelEnums.MasterType.ACCOUNTS);
            comboAccount.ItemsSource = _viewModel.PartysList;
            comboAccount.SelectionChanged += comboAccount_SelectionChanged;
            dynamicReport.dgReport.FilterChanged += dgReport_FilterChanged;
            // The configuration is read a second time here to get columnList, the field names
            // whose footer values GetFilterList later takes from the last visible row.
            XElement configElements = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configElements != null && configElements.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(configElements, dynamicReport.dgReport);
            }
            else
            {
                // With no saved configuration, summary fields come from the built-in default
                // layout.
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }

            // Hooked after columnList is set, so the first summary pass already sees the fields.
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
            dynamicReport.Tag = _fmData;
            // The colour column collection is exposed through the control's own Tag.
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Maps a grid field name to the string read from that property of the last visible row;
        /// GetFilterList rebuilds it, and account change and ClearReport empty it.
        /// </summary>
        Dictionary<string, string> dicList;
        List<string> columnList;
        /// <summary>
        /// For a summary item whose FieldName matches a key with a non-empty value, the footer
        /// shows that string in place of the grid's own total. For example, if the last visible row
        /// has Balance "1200", the Balance footer shows 1200. Null or empty values, and fields not
        /// in dicList, keep the grid's result.
        /// </summary>
        private void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            var item = e.Item as GridSummaryItem;
            if (item != null)
            {
                if (dicList != null)
                {
                    foreach (var items in dicList)
                    {
                        if (item.FieldName.Equals(items.Key))
                        {
                            if (!string.IsNullOrEmpty(items.Value))
                            {
                                e.TotalValue = items.Value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the footer values from the rows that remain visible after filtering, then
        /// asks the grid to redraw totals.
        /// </summary>
        private void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Walks the visible rows in display order, skipping group rows, and builds a new local
        /// list of LedgerReportData. That list goes to UpdateBalances, and then dicList is rebuilt
        /// from the last row of the list.
        /// </summary>
        public void GetFilterList(DevExpGridControl dgReport, List<LedgerReportData> list, List<string> updatingColumnList)
        {
            list = new List<LedgerReportData>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                // Group rows have handles but no data object, so only data rows are added.
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as LedgerReportData);
            }
            _viewModel.UpdateBalances(list);
            dicList.Clear();
            foreach (var item in updatingColumnList)
            {
                // With no visible rows, dicList stays empty and CustomSummary leaves every total
                // as the grid computed it.
                if (list.Count > 0)
                {
                    // Only the last visible row is read, e.g. with 10 visible rows it is list[9].
                    var obj = list[list.Count - 1];
                    PropertyInfo[] properties = obj.GetType().GetProperties();
                    foreach (var p in properties)
                    {
                        if (p.Name.ToString() == item)
                        {
                            // The cast requires the matching property to be of type string; any
                            // other property type throws InvalidCastException.
                            string value = (string)p.GetValue(obj, null);
                            // If a field name appears twice in updatingColumnList, the first value
                            // is kept.
                            if (!dicList.ContainsKey(item))
                                dicList.Add(item, value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A new account clears the grid, replaces classList with a single blank row, clears
        /// dicList and refreshes totals, so the previous account's figures disappear until View is
        /// clicked.
        /// </summary>
        private void comboAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<LedgerReportData>();
            if (classList.Count == 0)
            {
                classList.Add(new LedgerReportData());
                dynamicReport.dgReport.ItemsSource = null;
                dicList.Clear();
                dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// When the control is opened with an account name in the menu item Tag, looks the account
        /// up by name, selects it and runs the report at once. The Tag is cleared afterwards so
        /// later Loaded events do not repeat this.
        /// </summary>
        private void LedgerWithInstrumentDetailsUC_Loaded(object sender, RoutedEventArgs e)
        {
            if (_fmData.Tag != null)
            {
                var tagValue = _fmData.Tag.ToString();
                var commonMstData = new ListHelper().GetMasterDataFromDataBaseUsingName(tagValue);
                // When the lookup returns a non-positive Id, no account is selected and no report
                // runs, but the Tag is still cleared.
                if (commonMstData.Id > 0)
                {
                    var tmpCommonMstData = _viewModel.PartysList.Where(x => x.Id.Equals(commonMstData.Id)).ToList();
                    // An account outside the loaded 50 is appended and ItemsSource reassigned, so
                    // the combo box can show it.
                    if (tmpCommonMstData != null && tmpCommonMstData.Count == 0)
                    {
                        _viewModel.PartysList.Add(commonMstData);
                        comboAccount.ItemsSource = _viewModel.PartysList;
                        _viewModel._summaryData.Account = commonMstData;
                    }
                    else
                    {
                        // Reuses the instance already in PartysList so that SelectedItem matches
                        // an item of the list by reference.
                        _viewModel._summaryData.Account = tmpCommonMstData[0];
                    }
                    comboAccount.SelectedItem = _viewModel._summaryData.Account;
                    GetReportValuesWhenViewClick();
                }
                _fmData.Tag = null;
            }
        }

        /// <summary>
        /// Creates the control without InitializeComponent or any helper; the other members rely on
        /// those fields and cannot run on such an instance.
        /// </summary>
        public LedgerWithInstrumentDetailsUC()
        {
        }


        /// <summary>
        /// Numbers rows from 1 in the row header: the row at index 0 shows "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {

            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the saved configuration and dispatches on each child's name: StandardColumns,
        /// FormulaColumn, GroupByData and Conditions. With no configuration, the default layout's
        /// columns are added. If a configuration exists but has no StandardColumns child, this
        /// method adds no columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configElements = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // The colour collection is reset on every call, so it holds only the current
            // configuration's columns.
            colorsColumnXEle = new XElement("Columns");
            if (configElements != null && configElements.HasElements)
            {
                foreach (var xele in configElements.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumns = configElements.Element("StandardColumns");
                        configColumnsListXEle = standardColumns;
                        if (standardColumns != null && standardColumns.HasElements)
                        {
                            // Columns come from the saved StandardColumns merged with the user's
                            // required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumns.Elements().ToList()));
                            foreach (var item in standardColumns.Elements())
                            {
                                if ((item.Element("ColumnColor") != null || item.Element("RowColor") != null) && item.HasElements)
                                {
                                    // Adding an XElement that already has a parent stores a copy,
                                    // so the saved configuration tree is left as it was.
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // Elements().Elements() goes from the root through StandardColumns to
                            // its 25 Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumn = configElements.Element("FormulaColumn");
                        if (formulaColumn != null && formulaColumn.HasElements)
                        {
                            FormulaEle = formulaColumn;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var item in xele.Elements())
                        {
                            if (item.Name.ToString().Equals("GroupByKeys"))
                            {
                                // keysList and valuesList are built by the group-by helper from
                                // their own elements.
                                keysList = gbh.GetKeysList(item);
                            }
                            else if (item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                // The same default columns are used when no configuration is saved at all.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds and parses the default layout on every call: 25 Column elements numbered by RNo
        /// from 0 to 24. Each element gives binding, caption, data type, width, hidden flag, total
        /// and group flags, PivotType and an optional TypeId taken from the enum as an int. Only
        /// Debit, DebitInCC, Credit and CreditInCC have Total, GroupSum and TotalSum set to 1.
        /// Balance and BalanceInCC are typed Text.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string Xml = " <ReportConfigurationData> <StandardColumns>"
                        + "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'"
                        + " Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>"
                        + "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text'"
                        + " Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                        + "<Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text'"
                        + " Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                        + "<Column RNo='3' Binding='Time' ColumnName='Time' Caption='' DataType='Text'"
                        + " Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                        + "<Column RNo='4' Binding='MenuItemName' ColumnName='MenuItem Name' Caption='' DataType='Text'"
                        + " Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                        + "<Column RNo='5' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.CC) + "' />"
                        + "<Column RNo='6' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.CCZONES) + "' />"
                        + "<Column RNo='7' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.CURRENCY) + "' />"
                        + "<Column RNo='8' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate'"
                        + " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                        + "<Column RNo='9' Binding='ContraAccount' ColumnName='Contra A/C' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.ACCOUNTS) + "'/>"
                        + "<Column RNo='10' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount'"
                        + " Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>"
                        + "<Column RNo='11' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount'"
                        + " Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>"
                        + "<Column RNo='12' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount'"
                        + " Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>"
                        + "<Column RNo='13' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount'"
                        + " Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>"
                        + "<Column RNo='14' Binding='Balance' ColumnName='Balance' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8'/>"
                        + "<Column RNo='15' Binding='BalanceInCC' ColumnName='Balance In CC' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8'/>"
                        + "<Column RNo='16' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                        + "<Column RNo='17' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Date' "
                        + " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                        + "<Column RNo='18' Binding='InstrumentDetails' ColumnName='Instrument Details' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                        + "<Column RNo='19' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                        + "<Column RNo='20' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                        + "<Column RNo='21' Binding='Narration' ColumnName='Narration' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                        + "<Column RNo='22' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.VoucherType) + "'/>"
                        + "<Column RNo='23' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text'"
                        + " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.EXECUTIVE) + "'/>"
                        + "<Column RNo='24' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' "
                        + " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                        + "</StandardColumns> </ReportConfigurationData> ";
            // The string is fixed, so parsing gives the same tree on every call.
            var configEle = XElement.Parse(Xml);
            return configEle;
        }


        /// <summary>
        /// Styles are applied first and the data is loaded next. GetFilterList must run after
        /// loading so that dicList reflects the new rows before totals are refreshed.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Needs both date strings and an account with a positive Id, otherwise it shows a warning.
        /// Billwise accounts get a custom Options element and transaction type _200C; other
        /// accounts use the view model's filter XML with _200B. A non-empty result is parsed and
        /// bound, and an empty result clears the grid.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)
                 && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd)
                 && _viewModel._summaryData.Account != null && _viewModel._summaryData.Account.Id > 0)
            {
                var reportDataXEle = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Account.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string businessClassDetails = string.Empty;
                if (_viewModel._summaryData.Account.TypeId == Convert.ToInt32(LandevelEnums.MstTypeId.BILLWISE_ACCOUNTS))
                {
                    // The Options element carries the account, the three billwise menu item ids,
                    // the dates as yyyyMMdd strings and the logged-in user id.
                    reportDataXEle = new XElement("ReportData", new XElement("Options", new XAttribute("AccountId", _viewModel._summaryData.Account.Id),
                                                                                new XAttribute("JBMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.BillwiseBusinessClass)),
                                                                                new XAttribute("JIMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Voucher_BillwiseBusinessClass)),
                                                                                new XAttribute("VRMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Voucher_Receipt_BillwiseBusinessClass)),
                                                                                new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                                                                                new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                                                                                new XAttribute("UserId", LoginUserSession._userId)));

                    businessClassDetails = dch.GetResultFromDataBase(LandevelEnums.SPName.spGetTransactionData.ToString(),
                                                                          reportDataXEle, LandevelEnums.TransType._200C.ToString());
                }
                else
                {
                    businessClassDetails = dch.GetResultFromDataBase(LandevelEnums.SPName.spGetTransactionData.ToString(),
                                                                        reportDataXEle, LandevelEnums.TransType._200B.ToString());
                }
                if (!string.IsNullOrEmpty(businessClassDetails))
                {
                    // The result must be well-formed XML; XElement.Parse throws otherwise. The
                    // parsed element is also kept in editTransactionXElement.
                    var editTrnXEle = XElement.Parse(businessClassDetails);
                    editTransactionXElement = editTrnXEle;
                    var reportDataXele = _viewModel.GetReportDataList(editTrnXEle, FormulaEle);

                    // Conditions run first, then grouping, then formulas, so grouping sees only
                    // rows that passed the conditions. Each helper result is cast back to
                    // LedgerReportData, and Cast throws if any item is of another type.
                    if (conditionsList.Count > 0)
                    {
                        reportDataXele = gbh.GetConditionsDataList(reportDataXele, conditionsList).Cast<LedgerReportData>().ToList();
                    }


                    // Grouping needs a non-empty valuesList; keysList only has to be non-null.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        reportDataXele = gbh.GroupingTheGivenListByUsingKeysAndValues(reportDataXele, keysList,
                                                                                            valuesList, new LedgerReportData()).Cast<LedgerReportData>().ToList();
                    }
                    // ToList forces the deferred Select, so GetFormulaXeleData runs once per row;
                    // without it the lambda would never execute.
                    if (FormulaEle != null)
                    {
                        var r = reportDataXele.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }
                        ).ToList();
                    }
                    classList = reportDataXele;
                    // Balances are updated before binding, so the grid shows the updated rows.
                    _viewModel.UpdateBalances(classList);
                    // Resetting ItemsSource to null first makes the grid drop its old rows before
                    // the new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty stored procedure result clears the grid and classList.
                    ClearReportData();
                }
            }
            else
            {
                // The checks read the date pickers in this order: both dates missing, from date,
                // to date, then account. If none of them matches, no message is shown.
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
                else if (_viewModel._summaryData.Account == null || _viewModel._summaryData.Account.Id == 0)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select Account.");
                }
            }
        }

        /// <summary>
        /// Auto-property; nothing in this class reads or writes it.
        /// </summary>
        public int ReportID
        {
            get; set;
        }

        /// <summary>
        /// Fixed answers to the report host: options value 1, and viewing is always allowed.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer in listing-report mode, with blank LedgerReportData instances
        /// as the sample data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper newPrintDesignHelper = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.ListingReport.ToString());
            newPrintDesignHelper.PrintDesignProcess(new LedgerReportData(), new LedgerReportData(), new LedgerReportData(), ValdaVio.PrintMode.ListingReport.ToString());
        }

        /// <summary>
        /// Passes the default layout, the formula element and the saved StandardColumns (null when
        /// none is saved) to the shared print routine, and returns its result.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport,
                                                                    GetColumnXElementList(), FormulaEle,
                                                                    configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        /// <summary>
        /// Same as PrintReport but without the formula element, through the advanced print routine.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(),
                                                                    configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Exports the grid with the header options and summary values, named after the menu item.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport,
                                                    _viewModel._summaryDataSource, GetColumnXElementList(),
                                                    FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Builds the file the same way ExportReport does and hands it to the email routine; the
        /// xele argument is not passed on.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,
                                                                                 dynamicReport.dgReport,
                                                                                 _viewModel._summaryDataSource, GetColumnXElementList(),
                                                                                 FormulaEle, _fmData.MenuItemName,
                                                                                 _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout against the default columns and returns true whatever the
        /// helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport,
                                                                                GetColumnXElementList());
            return true;
        }


        /// <summary>
        /// Required by IReport; it does nothing here.
        /// </summary>
        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets both dates to the current time, empties dicList, sets an empty CommonMstData as
        /// the combo box value, then clears the grid data.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            dicList.Clear();
            comboAccount.SelectedValue = new CommonMstData();
            ClearReportData();
        }

        /// <summary>
        /// Rebinds the options panel to the summary data, unbinds the grid and empties classList in
        /// place.
        /// </summary>
        void ClearReportData()
        {
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Leaves the grid with no rows when the loaded list is empty.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// The accepted account types are the accounts group plus HOA, TOTAL_LEDGER_BALANCE and
        /// BILLWISE_ACCOUNTS; PreviewKeyDown builds the same list, and the two must stay the same
        /// so typing and key navigation offer the same accounts.
        /// </summary>
        private void comboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<int> AccountsGroup = new List<int>();
            AccountsGroup.AddRange(new MstTypeGroup().AccountsGroup);
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.HOA));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.TOTAL_LEDGER_BALANCE));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.BILLWISE_ACCOUNTS));
            ch.comboCommonMstPreviewTextInput(AccountsGroup, sender as ComboBox, e, _viewModel.PartysList, LandevelEnums.MasterType.ACCOUNTS);
        }

        private void comboAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<int> AccountsGroup = new List<int>();
            AccountsGroup.AddRange(new MstTypeGroup().AccountsGroup);
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.HOA));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.TOTAL_LEDGER_BALANCE));
            AccountsGroup.Add(Convert.ToInt32(LandevelEnums.MstTypeId.BILLWISE_ACCOUNTS));
            ch.ComboMastersPreviewKeyDown(AccountsGroup, sender as ComboBox, e, _viewModel.PartysList, LandevelEnums.MasterType.ACCOUNTS, 0);
        }


        /// <summary>
        /// Pivot uses the user's required columns merged with the default layout, not the saved
        /// configuration, together with the current grid, summary data and formula.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                            dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Chart takes the same column list and arguments as pivot, plus a blank LedgerReportData
        /// instance.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                            dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new LedgerReportData());
        }


    }
}
