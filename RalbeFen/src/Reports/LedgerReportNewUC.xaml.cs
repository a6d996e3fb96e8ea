/*
 * Shows one account's ledger for a chosen date range in a DevExpress grid, with its layout taken
 * from saved report configuration or a built-in default column list. The constructor reads that
 * configuration into columns, formula, grouping and condition settings, fills the account combo,
 * and hooks the grid's summary and filter events. The View button, or Loaded when the menu data
 * carries an account name, calls a stored procedure and parses its XML into LedgerReportData rows.
 * Those rows are filtered by conditions, grouped, run through formulas and balanced before being
 * bound. After each load or grid filter change, the last visible row's summary-field values are
 * stored and shown as the footer totals.
 */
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
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for LedgerReportNewUC.xaml
    /// </summary>
    public partial class LedgerReportNewUC : UserControl, IReport
    {
        #region Private fields
        /// <summary>
        /// Menu item data given to the constructor; its MenuItemId, MenuItemName and Tag are read,
        /// and Tag is set to null once Loaded has used it as an account name.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the summary data bound to spOptions (dates and account), the party list for the
        /// combo, and the row conversion and balance logic.
        /// </summary>
        LedgerReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; replaced on each load and on every account change.
        /// </summary>
        List<LedgerReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// The FormulaColumn element of the saved configuration, or null when there is none or it
        /// is empty; used when rows are built, when formulas run, and by print and export.
        /// </summary>
        System.Xml.Linq.XElement FormulaEle;
        /// <summary>
        /// Group-by keys from the saved configuration; grouping runs only when valuesList is also
        /// non-empty.
        /// </summary>
        List<string> keysList;
        MSGHelper msh;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the saved configuration; applied to loaded rows only when the
        /// list has entries.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when the saved configuration has none; handed
        /// to the print helpers.
        /// </summary>
        System.Xml.Linq.XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Keeps the last parsed stored-procedure result.
        /// </summary>
        System.Xml.Linq.XElement editTransactionXElement;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must always see; merged with the saved or default columns whenever grid
        /// columns are built.
        /// </summary>
        private List<System.Xml.Linq.XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        /// <summary>
        /// Names of the summary fields; GetFilterList looks up LedgerReportData properties with
        /// these names.
        /// </summary>
        private List<string> columnList;
        /// <summary>
        /// ApplyingConfiguration replaces this with an empty "Columns" element and then fills it
        /// with copies of the columns that have a colour setting.
        /// </summary>
        System.Xml.Linq.XElement colorsColumnXEle = new System.Xml.Linq.XElement("ColumnsData");
        /// <summary>
        /// Maps a summary field name to the value text taken from the last visible row;
        /// dgReport_CustomSummary shows these values as footer totals.
        /// </summary>
        Dictionary<string, string> dicList;
        #endregion
        public LedgerReportNewUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new LedgerReportViewModel();
            msh = new MSGHelper();
            classList = new List<LedgerReportData>();
            this.spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            this.dicList = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            editTransactionXElement = null;
            // Must be loaded before ApplyingConfiguration, which merges these columns into the
            // grid columns.
            this.userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.TransactionId = MenuItemId.LedgerReport;
            // The Loaded handler can start a report on its own when the menu data carries an
            // account name.
            this.Loaded += new RoutedEventHandler(LedgerReportNewUC_Loaded);
            // Only the top 50 accounts are loaded here; the PreviewTextInput and PreviewKeyDown
            // handlers pass this same list to helpers that search further as the user types.
            _viewModel.PartysList = new ListHelper().GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Party);
            this.comboAccount.ItemsSource = _viewModel.PartysList;
            this.comboAccount.SelectionChanged += comboAccount_SelectionChanged;
            this.dynamicReport.dgReport.FilterChanged += dgReport_FilterChanged;
            // Configuration is read again here because ApplyingConfiguration keeps no copy of the
            // whole element.
            System.Xml.Linq.XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configXEle != null && configXEle.HasElements)
            {
                // With saved configuration present, summary fields come from it; otherwise they
                // come from the built-in default layout below.
                this.columnList = ch.UpdatingSummaryFields(configXEle, this.dynamicReport.dgReport);
            }
            else
            {
                this.columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), this.dynamicReport.dgReport);
            }
            // Lets the footer show the stored dicList values in place of the grid's own totals.
            this.dynamicReport.dgReport.CustomSummary += new DevExpress.Data.CustomSummaryEventHandler(dgReport_CustomSummary);
            this.dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration, so Tag holds the filled "Columns" element and not
            // the field's initial "ColumnsData" element.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Raised for each summary item. When the item's FieldName matches a dicList key with a
        /// non-empty value, TotalValue becomes that string; otherwise the grid's own total stays.
        /// Example: if dicList maps "Balance" to the last visible row's Balance text, the Balance
        /// footer shows exactly that text.
        /// </summary>
        private void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            DevExpress.Xpf.Grid.GridSummaryItem item = (e.Item as DevExpress.Xpf.Grid.GridSummaryItem);
            if (item != null)
            {
                if (this.dicList != null)
                {
                    foreach (var d in this.dicList)
                    {
                        if (item.FieldName.Equals(d.Key))
                        {
                            if (!string.IsNullOrEmpty(d.Value))
                            {
                                e.TotalValue = d.Value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the stored footer values from the rows that are still visible, then asks the
        /// grid to recompute, which raises CustomSummary again.
        /// </summary>
        private void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            GetFilterList(dynamicReport.dgReport, this.classList, this.columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// The list argument is replaced by a new list at once, so the caller's list is neither
        /// read nor changed. Visible rows are collected in display order, and the last one supplies
        /// the footer value for each name in updatingColumnList. With no visible rows dicList stays
        /// empty and the grid keeps its own totals.
        /// </summary>
        public void GetFilterList(DevExpGridControl dgReport, List<LedgerReportData> list, List<string> updatingColumnList)
        {
            list = new List<LedgerReportData>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                // Group header rows have handles but no LedgerReportData, so they are skipped to
                // keep only data rows.
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as LedgerReportData);
            }
            // Called before the last row is read below, so the values stored are those present
            // after this update.
            _viewModel.UpdateBalances(list);
            // Cleared first so fields no longer found, or a now-empty grid, leave no old totals
            // behind.
            this.dicList.Clear();
            foreach (string s in updatingColumnList)
            {
                if (list.Count > 0)
                {
                    // Only the last visible row is used. Example: three visible rows and
                    // columnList ["Balance"] store the third row's Balance.
                    dynamic obj = list[list.Count - 1];
                    System.Reflection.PropertyInfo[] obj_fi = obj.GetType().GetProperties();
                    foreach (var prop in obj_fi)
                    {
                        if (prop.Name.ToString() == s)
                        {
                            // The value is cast straight to string, so each summary field must
                            // name a string property.
                            string val = (string)prop.GetValue(obj, null);
                            // Guards against a name that appears twice in updatingColumnList.
                            if (!this.dicList.ContainsKey(s))
                                dicList.Add(s, val);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changing the account drops the old account's rows and footer values until View is
        /// pressed again.
        /// </summary>
        private void comboAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            this.classList = new List<LedgerReportData>();
            this.dicList.Clear();
            // classList was just recreated, so this block runs on every selection change, leaving
            // one blank row in classList while the grid source stays null.
            if (this.classList.Count == 0)
            {
                this.classList.Add(new LedgerReportData());
                this.dynamicReport.dgReport.ItemsSource = null;
                this.dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// Used when the control is opened with an account name in the menu data. The name is
        /// looked up; if found, the account is added to the combo list when it is not among the
        /// loaded accounts, selected, and the report is run. Tag is then set to null so a later
        /// Loaded event does not repeat this.
        /// </summary>
        private void LedgerReportNewUC_Loaded(object sender, RoutedEventArgs e)
        {
            if (_fmData.Tag != null)
            {
                var acname = _fmData.Tag.ToString();
                CommonMstData cmd = new ListHelper().GetMasterDataFromDataBaseUsingName(acname, (int)MstTypeId.Master);
                if (cmd.Id > 0)
                {
                    // Searches by Id among the accounts already loaded for the combo.
                    List<CommonMstData> cmdList = _viewModel.PartysList.Where(x => x.Id.Equals(cmd.Id)).ToList();
                    if (cmdList != null && cmdList.Count == 0)
                    {
                        _viewModel.PartysList.Add(cmd);
                        this.comboAccount.ItemsSource = _viewModel.PartysList;
                        _viewModel._summaryData.Account = cmd;
                    }
                    else
                    {
                        // Reuses the instance already in PartysList so the combo selects an item
                        // from its own source.
                        _viewModel._summaryData.Account = cmdList[0];
                    }
                    this.comboAccount.SelectedItem = _viewModel._summaryData.Account;
                    // Still needs both dates; without them this shows a warning instead of
                    // loading.
                    this.GetReportValuesWhenViewClick();
                }
                // Runs even when the name was not found, so the lookup happens only once.
                _fmData.Tag = null;
            }
        }

        /// <summary>
        /// Builds nothing: InitializeComponent is not called and every helper stays null, so
        /// members that use helpers or named controls cannot work on an instance made this way.
        /// </summary>
        public LedgerReportNewUC()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers row headers from 1: the row at index 0 gets "1".
            e.Row.Header = (e.Row.GetIndex()+1).ToString();
        }

        /// <summary>
        /// Reads the saved configuration and sets columns, colour columns, formula, grouping and
        /// conditions from its child elements. StandardColumns adds grid columns, using the default
        /// layout if that element is empty. With no saved configuration the default columns are
        /// added. If the saved configuration has children but no StandardColumns, this method adds
        /// no columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            System.Xml.Linq.XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            this.colorsColumnXEle = new System.Xml.Linq.XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (System.Xml.Linq.XElement configXele in configXEle.Elements())
                {
                    if (configXele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, which is the element
                        // currently being visited when there is only one.
                        System.Xml.Linq.XElement StandardcolumnsXele = configXEle.Element("StandardColumns");
                        this.configColumnsListXEle = StandardcolumnsXele;
                        if (StandardcolumnsXele != null && StandardcolumnsXele.HasElements)
                        {
                            // Saved columns are merged with the user's required columns before the
                            // grid columns are created.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, StandardcolumnsXele.Elements().ToList()));
                            foreach (var item in StandardcolumnsXele.Elements())
                            {
                                if (item.Element("ColumnColor") != null || item.Element("RowColor") != null)
                                {
                                    if (item.HasElements)
                                    {
                                        // item already belongs to the configuration tree, so LINQ
                                        // to XML adds a copy and leaves that tree unchanged.
                                        colorsColumnXEle.Add(item);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The first Elements() call reaches StandardColumns under the root and
                            // the second reaches its Column elements.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (configXele.Name.ToString().Equals("FormulaColumn"))
                    {
                        System.Xml.Linq.XElement FormulaColumnsXele = configXEle.Element("FormulaColumn");
                        if (FormulaColumnsXele != null && FormulaColumnsXele.HasElements)
                        {
                            // Left null when FormulaColumn is empty, so later formula steps are
                            // skipped.
                            this.FormulaEle = FormulaColumnsXele;
                        }
                    }
                    else if (configXele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (System.Xml.Linq.XElement configXle in configXele.Elements())
                        {
                            if (configXle.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = gbh.GetKeysList(configXle);
                            }
                            else if (configXle.Name.ToString().Equals("GroupByValues"))
                            {
                                // A GroupByData without GroupByValues leaves valuesList empty,
                                // which turns grouping off at load time.
                                this.valuesList = gbh.GetValuesList(configXle);
                            }
                        }
                    }
                    else if (configXele.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list made in the constructor.
                        this.conditionsList = gbh.GetConditionsDataList(configXele);
                    }
                }
            }
            else
            {
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default layout as 38 Column elements, RNo 0 to 37, under
        /// ReportConfigurationData/StandardColumns. Binding names the row property and ColumnName
        /// the header. Only Debit, Debit In CC, Credit and Credit In CC have Total, GroupSum and
        /// TotalSum set to 1. TypeId values are the numeric MstTypeId values inserted at build
        /// time. Each call parses a new tree, so callers never share or change one another's copy.
        /// </summary>
        public System.Xml.Linq.XElement GetColumnXElementList()
        {
            string mulQuery = " <ReportConfigurationData> " +
                "<StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='0'/>" +
                "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='2' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='3' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"+
                "<Column RNo='4' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='5' Binding='MenuItemName' ColumnName='MenuItem Name' Caption='' DataType='Text' Width='200' IsHidden='1' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'"
                + " PivotType='2'/>" +
                "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='0' TypeId ='"
                + Convert.ToInt32(MstTypeId.Branch)
                + "' />" +
                "<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' "
                + "IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='"
                + Convert.ToInt32(MstTypeId.BranchZone)
                + "' />" +
                "<Column RNo='8' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='150' "
                + "IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='"
                + Convert.ToInt32(MstTypeId.Currency)
                + "' />" +
                "<Column RNo='9' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' "
                + "IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='"
                + Convert.ToInt32(MstTypeId.ExchAmountType)
                + "'/>" +
                "<Column RNo='10' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' "
                + "IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='11' Binding='ContraAccount' ColumnName='Contra A/C' Caption='' DataType='Text' Width='150' "
                + "IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='"
                + Convert.ToInt32(MstTypeId.Party)
                + "'/>" +
                "<Column RNo='12' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0' "
                + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' "
                + " PivotType='3'/>" +
                "<Column RNo='13' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' "
                + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='14' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0' "
                + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' "
                + " PivotType='3'/>" +
                "<Column RNo='15' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1'"
                + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='16' Binding='Balance' ColumnName='Balance' Caption='' DataType='Text' Width='150' IsHidden='0' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='8'/>" +
                "<Column RNo='17' Binding='BalanceInCC' ColumnName='Balance In CC' Caption='' DataType='Text' Width='150' IsHidden='1' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='8'/>" +
                "<Column RNo='18' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='19' Binding='BRSStatus' ColumnName='BRS Status' Caption='' DataType='Text' Width='150' "
                + "IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='20' Binding='BRSClearDate' ColumnName='BRS Clear Date' Caption='' DataType='Date' Width='100' "
                + "IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='0'/>" +
                "<Column RNo='21' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='22' Binding='Narration' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='23' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' "
                + "IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2' TypeId ='"
                + Convert.ToInt32(MstTypeId.Location)
                + "'/>" +
                "<Column RNo='24' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' "
                + "IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2' TypeId ='"
                + Convert.ToInt32(MstTypeId.StorageBin)
                + "'/>" +
                "<Column RNo='25' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2' TypeId ='"
                + Convert.ToInt32(MstTypeId.Tax)
                + "'/>" +
                "<Column RNo='26' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2' TypeId ='"
                + Convert.ToInt32(MstTypeId.PriceList)
                + "'/>" +
                "<Column RNo='27' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' "
                + "IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2' TypeId ='"
                + Convert.ToInt32(MstTypeId.VoucherType)
                + "'/>" +
                "<Column RNo='28' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'  TypeId ='"
                + Convert.ToInt32(MstTypeId.Agent)
                + "'/>" +
                "<Column RNo='29' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' "
                + "IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2' TypeId ='"
                + Convert.ToInt32(MstTypeId.Transporter)
                + "'/>" +
                "<Column RNo='30' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2' TypeId ='"
                + Convert.ToInt32(MstTypeId.Executive)
                + "'/>" +
                "<Column RNo='31' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' "
                + " Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='32' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='33' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='34' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='35' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='36' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'/>" +
                "<Column RNo='37' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1' "
                + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                + " PivotType='2'/>" +
                "</StandardColumns> " +
                "</ReportConfigurationData> ";
            // The text is fixed, but an edit that breaks the XML would throw on every call,
            // including from the constructor.
            return System.Xml.Linq.XElement.Parse(mulQuery);
        }

        /// <summary>
        /// Applies colour styles, loads the data, then reads the now-bound visible rows for the
        /// footer values; reading before loading would use the previous rows.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(this.dynamicReport, this.dynamicReport.dgReport, this.colorsColumnXEle);
            GetReportValuesWhenViewClick();
            GetFilterList(this.dynamicReport.dgReport, this.classList, this.columnList);
            this.dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Needs both dates as yyyyMMdd strings and an account with Id above 0; otherwise it warns
        /// about the first missing item. Advanced cash accounts use a separate stored procedure
        /// with its own options element; other accounts use the ledger procedure. An empty result
        /// clears the grid. A result is parsed into rows, then filtered by conditions, grouped, run
        /// through formulas and balanced before being bound.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) && _viewModel._summaryData.Account != null && _viewModel._summaryData.Account.Id > 0)
            {
                System.Xml.Linq.XElement reportXEle = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Account.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string reportData = string.Empty;
                // For this account type the filter element built above is replaced by one carrying
                // menu item ids and the logged-in user id.
                if (_viewModel._summaryData.Account.TypeId == Convert.ToInt32(MstTypeId.AccountTypeadvancedcashaccount))
                {
                    reportXEle = new System.Xml.Linq.XElement("ReportData", new System.Xml.Linq.XElement("Options",
                            new XAttribute("AccountId", _viewModel._summaryData.Account.Id),
                            new XAttribute("JBMenuItemId", Convert.ToInt32(MenuItemId.JournalBankPayment)),
                            new XAttribute("JIMenuItemId", Convert.ToInt32(MenuItemId.CashBankReceipt)),
                            new XAttribute("VRMenuItemId", Convert.ToInt32(MenuItemId.ContraEntries)),
                            new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                            new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                            new XAttribute("UserId", LoginUserSession._userId)
                        ));
                    reportData = dch.GetResultFromDataBase(SPName.USP_RP_AdvPartyCashSheet.ToString(), reportXEle, TransType.Select.ToString());
                }
                else
                {
                    reportData = dch.GetResultFromDataBase(SPName.USP_RP_LEDGERREPORT.ToString(), reportXEle, TransType.Field.ToString());
                }
                // An empty result string means no data, so the grid is cleared instead of parsing.
                if (!string.IsNullOrEmpty(reportData))
                {
                    // Throws if the result is not well-formed XML.
                    System.Xml.Linq.XElement dataXEle = System.Xml.Linq.XElement.Parse(reportData);
                    this.editTransactionXElement = dataXEle;
                    List<LedgerReportData> list = _viewModel.GetReportDataList(dataXEle, this.FormulaEle);
                    if (conditionsList.Count > 0)
                    {
                        // The helper works on a general sequence, so rows are cast back to
                        // LedgerReportData.
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<LedgerReportData>().ToList();
                    }
                    if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                    {
                        // Runs only with at least one group-by value; keysList may still be empty
                        // here.
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, this.keysList, this.valuesList, new LedgerReportData()).Cast<LedgerReportData>().ToList();
                    }
                    if (this.FormulaEle != null)
                    {
                        // Select is lazy, so ToList forces the lambda to run; the formula helper's
                        // changes to each row are the only effect, and the returned list is
                        // discarded.
                        list.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, this.FormulaEle);
                            return x;
                        }).ToList();
                    }
                    this.classList = list;
                    _viewModel.UpdateBalances(this.classList);
                    // The old source is removed before the new list is attached.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = this.classList;

                    // An empty result leaves an empty grid, since that method only clears the
                    // source.
                    if (this.classList.Count == 0)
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
                // Checks run in order, so only the first missing item is reported; the account
                // check comes last.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (!dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }
                else if (!dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else if (_viewModel._summaryData.Account == null || _viewModel._summaryData.Account.Id == 0)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select Account.");
                }
            }
        }

        #region Interface implementation
        public int ReportID { get; set; }
        public int ReportOptions()
        {
            // Returns a fixed 1.
            return 1;
        }
        public bool ViewReport()
        {
            // Returns true without loading anything; data loads only through the View button or
            // Loaded.
            return true;
        }
        public void PrintDesign()
        {
            // Built-in print design, given three blank rows as the data shape.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(this._menuItemId, PrintMode.BuiltIn.ToString());
            pdh.PrintDesignProcess(new LedgerReportData(), new LedgerReportData(), new LedgerReportData(), PrintMode.BuiltIn.ToString());
        }
        public bool PrintReport()
        {
            // Passes the default layout together with the saved StandardColumns, which is null
            // when none was saved.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, this.dynamicReport, GetColumnXElementList(), this.FormulaEle, this.configColumnsListXEle, _viewModel._summaryData, this.spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, this.dynamicReport, GetColumnXElementList(), this.configColumnsListXEle, _viewModel._summaryData, this.spOptions);
        }
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, this.spOptions);
        }
        /// <summary>
        /// The xele argument is not passed on; the export is built from the grid and summary data.
        /// </summary>
        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,
                this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, this.spOptions);
        }
        /// <summary>
        /// Returns true whatever the helper did.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cfh = new ConfigHelperForTrans();
            cfh.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }
        /// <summary>
        /// Resets both dates to the current time, clears footer values and the account selection,
        /// then clears the grid and rows.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            this.dicList.Clear();
            comboAccount.SelectedValue = new CommonMstData();
            ClearReportData();
        }

        private void ClearReportData()
        {
            this.spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Empties classList in place, so any other reference to the same list also becomes
            // empty.
            this.classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        /// <summary>
        /// Lets the account combo search accounts, cash, bank and advanced cash account types as
        /// the user types; the type list is rebuilt on each keystroke.
        /// </summary>
        private void comboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<int> mstTypeIdList = new List<int>();
            mstTypeIdList.AddRange(new MstTypeGroup().AccountsGroup);
            mstTypeIdList.Add(Convert.ToInt32(MstTypeId.CashAccount));
            mstTypeIdList.Add(Convert.ToInt32(MstTypeId.BankAccount));
            mstTypeIdList.Add(Convert.ToInt32(MstTypeId.AccountTypeadvancedcashaccount));
            ch.PartyComboBoxPreviewTextInputNewForAuto(mstTypeIdList, sender as ComboBox, e, this._viewModel.PartysList, MasterType.Party);
        }

        /// <summary>
        /// Same account types as PreviewTextInput, for key handling in the combo; the last argument
        /// is a fixed 0.
        /// </summary>
        private void comboAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<int> mstTypeIdList = new List<int>();
            mstTypeIdList.AddRange(new MstTypeGroup().AccountsGroup);
            mstTypeIdList.Add(Convert.ToInt32(MstTypeId.CashAccount));
            mstTypeIdList.Add(Convert.ToInt32(MstTypeId.BankAccount));
            mstTypeIdList.Add(Convert.ToInt32(MstTypeId.AccountTypeadvancedcashaccount));
            ch.ComboMastersPreviewKeyDownForAuto(mstTypeIdList, sender as ComboBox, e, this._viewModel.PartysList, MasterType.Party, 0);
        }

        /// <summary>
        /// Uses the default layout merged with the required columns, not the saved columns; each
        /// GetColumnXElementList call parses a separate copy.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), this.FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as the pivot, plus a blank LedgerReportData row.
            ch.ChartProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), this.FormulaEle, new LedgerReportData());
        }

        private void comboAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Forwards key-up handling to the configuration helper.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
    }
}
