/*
 * A WPF user control that shows a day-wise bank book. The user picks a ledger from the
 * BankODAssetsAccountsGroup and a date range, and View loads rows from the accounts report stored
 * procedure into a DevExpress grid. Column layout, cell colours, formula columns, conditions and
 * group-by rules come from the saved configuration for the menu item, with a built-in default
 * column XML used when that configuration is missing. After loading, the view model recomputes
 * balances and runs its day-wise opening and closing step, and the marker rows are set bold.
 * Footer totals for the configured summary columns are replaced, through the grid's CustomSummary
 * event, with text read from the visible rows, and this is recalculated on each View and each
 * filter change. Print, export, email, pivot, chart and layout saving are delegated to
 * ConfigurationHelper and related helpers.
 */
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using PrivoLia;
using System.Windows.Markup;
using DevExpress.Xpf.Grid;
using DevExpress.Data;
using System.Reflection;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DayWiseBankBookReportUC.xaml
    /// </summary>
    public partial class DayWiseBankBookReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item the control was opened for. Its MenuItemId keys the saved configuration and
        /// the print design, and the object is also stored in dynamicReport.Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        System.Windows.ResourceDictionary MyStyle;
        /// <summary>
        /// Holds the filter values (dates, account) that spOptions is bound to. ClearReportData
        /// replaces it, so spOptions must be rebound whenever it is replaced.
        /// </summary>
        DayBookReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows bound to the grid after View. Account change replaces it and ClearReportData
        /// empties it.
        /// </summary>
        List<DayBookReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// FormulaColumn element from the saved configuration, set only when that element has
        /// children. When it is non-null, every fetched row goes through ch.GetFormulaXeleData, and
        /// it is also passed to print, export, pivot and chart.
        /// </summary>
        XElement FormulaEle;
        MSGHelper msh;
        /// <summary>
        /// Group-by keys and values read from GroupByData. Grouping runs only when valuesList has
        /// at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;

        /// <summary>
        /// Conditions from the configuration. When the list is non-empty they filter the fetched
        /// rows before grouping.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element of the saved configuration, or null when there is none. It is
        /// handed to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Column definitions that have a ColumnColor or RowColor child. ApplyingConfiguration
        /// replaces this initial element with a new "Columns" element before the constructor stores
        /// it in this.Tag. btnView_Click passes it to AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// User-required columns, merged with the configured or default columns each time grid
        /// columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        ListHelper lh;
        /// <summary>
        /// Ledgers shown in comboBankAccount, also used as the search source by the combo key
        /// handlers.
        /// </summary>
        List<CommonMstData> partyList;
        /// <summary>
        /// Field names returned by UpdatingSummaryFields. GetFilterList reads properties with these
        /// names from the data rows.
        /// </summary>
        List<string> columnList;
        /// <summary>
        /// Maps a column name to its footer text. GetFilterList fills it and dgReport_CustomSummary
        /// reads it. It is cleared on account change and on clear so that old totals do not linger.
        /// </summary>
        Dictionary<string, string> dicList;

        /// <summary>
        /// Builds the grid from configuration before wiring the events. ApplyingConfiguration needs
        /// ch, gbh and userRequiredColumnsList to exist first. this.Tag is assigned after that call
        /// so it points at the colours element the call rebuilt.
        /// </summary>
        public DayWiseBankBookReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            lh = new ListHelper();
            _fmData = fmData;
            MyStyle = new System.Windows.ResourceDictionary();
            // Loads a resource dictionary from this assembly, whose DataGridRowBoldStyle becomes
            // the row style of the grid's table view.
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            (((DevExpress.Xpf.Grid.GridControl)dynamicReport.dgReport).View as DevExpTableView).RowStyle = (Style)MyStyle["DataGridRowBoldStyle"];

            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new DayBookReportViewModel();
            classList = new List<DayBookReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            dicList = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            msh = new MSGHelper();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += new RoutedEventHandler(DayWiseBankBookReportUC_Loaded);

            // Fills the account combo from lh with LEDGER masters of the
            // BankODAssetsAccountsGroup.
            partyList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().BankODAssetsAccountsGroup, MasterType.LEDGER);
            comboBankAccount.ItemsSource = partyList;
            comboBankAccount.SelectionChanged += new SelectionChangedEventHandler(comboBankAccount_SelectionChanged);
            this.dynamicReport.Tag = this._fmData;
            this.Tag = colorsColumnXEle;
            // A filter change recomputes the footer values from the rows that are still visible.
            dynamicReport.dgReport.FilterChanged += dgReport_FilterChanged;
            XElement formulaElement = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Summary columns come from the saved configuration when it has content, otherwise
            // from the default column XML. This is the same fallback ApplyingConfiguration uses
            // for grid columns.
            if (formulaElement != null && formulaElement.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(formulaElement, dynamicReport.dgReport);
            }
            else
            {
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }

            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
        }

        /// <summary>
        /// Runs for each summary item the grid evaluates and swaps in the text stored in dicList
        /// under that field name. With no entry, or an empty string, the grid keeps its own
        /// computed total. Dictionary keys are unique, so at most one entry matches.
        /// </summary>
        private void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            DevExpress.Xpf.Grid.GridSummaryItem item = e.Item as GridSummaryItem;
            if (item != null)
            {
                if (dicList != null)
                {
                    foreach (var key in dicList)
                    {
                        if (item.FieldName.Equals(key.Key))
                        {
                            if (!string.IsNullOrEmpty(key.Value))
                            {
                                e.TotalValue = key.Value;
                            }
                        }
                    }
                }
            }
        }

        void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Collects the data rows currently visible in the grid, skipping group rows, reruns the
        /// date-wise balance update on them and refills dicList. The list argument is replaced at
        /// once by a new list, so whatever the caller passes is neither read nor changed.
        /// </summary>
        public void GetFilterList(DevExpGridControl dgReport, List<DayBookReportData> list, List<string> updatingColumnList)
        {
            list = new List<DayBookReportData>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as DayBookReportData);
            }

            // Runs the view model's date-wise balance update over the visible rows only, before
            // their values are read below.
            _viewModel.UpdateBalancesForDateWise(list);

            // Cleared first so that a list of fewer than three rows, or a column with no matching
            // property, leaves no stale text and the grid falls back to its own totals.
            dicList.Clear();
            foreach (string col in updatingColumnList)
            {
                if (list.Count > 2)
                {
                    // Footer text comes from the row three from the end. For example, with 10
                    // visible rows index 7 is used. With two or fewer rows nothing is stored.
                    var customSummaryInfo = list[(list.Count) - 3];

                    PropertyInfo[] properties = customSummaryInfo.GetType().GetProperties();
                    foreach (PropertyInfo prop in properties)
                    {
                        if (prop.Name.ToString() == col)
                        {
                            // The property is found by name through reflection and its value is
                            // cast to string. Only the first value for each column is kept.
                            string val = (string)prop.GetValue(customSummaryInfo, null);
                            if (!dicList.ContainsKey(col))
                                dicList.Add(col, val);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changing the account empties the grid and the footer, so the previous account's totals
        /// do not stay until View is pressed. classList is reset to one blank row that is not bound
        /// to the grid.
        /// </summary>
        void comboBankAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<DayBookReportData>();
            // The list was created on the line above, so this branch runs on every selection
            // change.
            if (classList.Count == 0)
            {
                classList.Add(new DayBookReportData());
                dynamicReport.dgReport.ItemsSource = null;
                dicList.Clear();
                dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        private void DayWiseBankBookReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public DayWiseBankBookReportUC()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // 1-based row number as the row header. For example, the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the saved configuration for this menu item and splits it into columns, colours,
        /// formula, group-by and conditions. Child elements are matched by name and any other names
        /// are ignored. Grid columns are added only in the StandardColumns branch or when there is
        /// no configuration at all.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configFormulaData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Rebuilt on every call, so colour columns from an earlier configuration are not
            // carried over.
            colorsColumnXEle = new XElement("Columns");
            if (configFormulaData != null && configFormulaData.HasElements)
            {
                foreach (XElement ele in configFormulaData.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        var configColumnsList = configFormulaData.Element("StandardColumns");
                        configColumnsListXEle = configColumnsList;
                        if (configColumnsList != null && configColumnsList.HasElements)
                        {
                            // Configured columns merged with the user-required ones become the
                            // grid columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsList.Elements().ToList()));

                            foreach (XElement xEle in configColumnsList.Elements())
                            {
                                // Only column definitions with a ColumnColor or RowColor child are
                                // collected for cell styling.
                                if ((xEle.Element("ColumnColor") != null || xEle.Element("RowColor") != null) && xEle.HasElements)
                                {
                                    colorsColumnXEle.Add(xEle);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns exists but is empty, so the default layout's Column
                            // elements are used instead. The two Elements calls step from the root
                            // through StandardColumns down to each Column.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements<XElement>().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement tempEle = configFormulaData.Element("FormulaColumn");
                        if (tempEle != null && tempEle.HasElements)
                        {
                            FormulaEle = tempEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupEle in ele.Elements())
                        {
                            if (groupEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Keys and values are read separately, and either can stay at its
                                // earlier value if its element is absent.
                                keysList = gbh.GetKeysList(groupEle);
                            }
                            else if (groupEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupEle);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the conditions list that grouping and filtering use on the next
                        // View.
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                // No saved configuration, so the grid gets the default layout merged with the
                // user-required columns.
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements<XElement>().ToList()));
            }
        }

        /// <summary>
        /// Returns a freshly parsed default layout of 38 Column elements, RNo 0 to 37, each with a
        /// binding, name, data type, width, hidden flag and total and group flags. Several columns
        /// take a TypeId from MstTypeId. Debit, Debit In CC, Credit and Credit In CC are the only
        /// columns with Total, GroupSum and TotalSum set to 1. Each call parses anew, so every
        /// caller gets its own tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            var xml = @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' /><Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone).ToString() + "' /><Column RNo='8' Binding='ContraAccount' ColumnName='Contra A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Accounts).ToString() + "' /><Column RNo='9' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='10' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='12' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='Balance' ColumnName='Balance' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='8' /><Column RNo='14' Binding='BalanceInCC' ColumnName='Balance In CC' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='8' /><Column RNo='15' Binding='InstrumentType' ColumnName='Instrument Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='16' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='17' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='18' Binding='InstrumentDetails' ColumnName='Instrument Details' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='19' Binding='BRSStatus' ColumnName='BRS Status' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='20' Binding='BRSClearDate' ColumnName='BRS ClearDate' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='21' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + "'/><Column RNo='22' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/><Column RNo='23' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TaxClass).ToString() + "'/><Column RNo='24' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList).ToString() + "'/><Column RNo='25' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType).ToString() + "'/><Column RNo='26' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Agent).ToString() + "'/><Column RNo='27' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Transporter).ToString() + "'/><Column RNo='28' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + "'/><Column RNo='29' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='30' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='31' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='32' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='33' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='34' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='35' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='36' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='37' Binding='Narration' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(xml);
        }

        /// <summary>
        /// Order matters. Cell styles are applied, data is loaded and bound, footer values are
        /// computed from the now-visible rows, and then UpdateTotalSummary raises CustomSummary,
        /// which reads dicList. Swapping the last two steps would show the previous values.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            this.dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Loads only when both date strings are non-empty and the account has an Id greater than
        /// 0. Otherwise it warns about the first missing input.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) && _viewModel._summaryData.HAccount != null && _viewModel._summaryData.HAccount.Id > 0)
            {
                var dataXml = _viewModel.GetReportFilterXElement(_viewModel._summaryData.HAccount.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                string dataSource = string.Empty;
                // Calls the usp_Rpt_Accounts procedure with the daywisebankbook trans type and
                // maps the rows to DayBookReportData.
                var list = dch.GetReportDataList(SPName.usp_Rpt_Accounts.ToString(), dataXml, TransType.daywisebankbook.ToString(), new DayBookReportData()).Cast<DayBookReportData>().ToList();
                // An empty result calls ClearReport, which resets both dates to now and clears the
                // account, the grid and the footer text.
                if (list != null && list.Count > 0)
                {
                    // Conditions filter the rows first, then grouping runs, then formulas, so
                    // formulas see the grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        list = new ReportConfigGroupByHelper().GetConditionsDataList(list, conditionsList).Cast<DayBookReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new DayBookReportData()).Cast<DayBookReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lambda to run on every row. The rows are changed in
                        // place and the returned list is discarded.
                        list.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    classList = list;
                    // Balances are updated before the opening and closing step, which works on the
                    // list returned here.
                    _viewModel.UpdateBalancesForDateWise(classList);

                    //start  For calculating opening and closing balance in report grid

                    classList = _viewModel.DayWiseOpeningAndClosing(classList);

                    // Runs on the list returned by the opening and closing step, so the marker
                    // rows in that list get IsBold.
                    MakeTotalRowBold(classList);


                    //end  For calculating opening and closing balance in report grid
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Unbinds the grid if the opening and closing step returned no rows.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                    ClearReport();
            }
            else
            {
                // Warnings follow a fixed order: both dates, then the from date, then the to date,
                // then the account. Only the first matching message is shown.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");

                else if (dpFromDate.SelectedDate == null)
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");

                else if (dpToDate.SelectedDate == null)
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");

                else if (_viewModel._summaryData.HAccount == null || _viewModel._summaryData.HAccount.Id == 0)
                    msh.MessageBox(MessageType.Warning, "Please Select Account.");
            }
        }

        /// <summary>
        /// Sets IsBold on rows whose VoucherNo is exactly OPENING BALANCE, CLOSING BALANCE or
        /// TOTAL, matched case-sensitively. Other rows keep whatever IsBold they already had.
        /// </summary>
        private void MakeTotalRowBold(List<DayBookReportData> dataList)
        {
            if (dataList != null && dataList.Count > 0)
            {
                string openingBal = "OPENING BALANCE";
                string closingBal = "CLOSING BALANCE";
                string total = "TOTAL";

                List<DayBookReportData> cfList = dataList.Where(x => x.VoucherNo.Equals(openingBal) || x.VoucherNo.Equals(closingBal) || x.VoucherNo.Equals(total)).ToList();
                if (cfList != null && cfList.Count > 0)
                {
                    foreach (var item in cfList)
                    {
                        item.IsBold = true;
                    }
                }
            }
        }
        public int ReportID { get; set; }

        #region IReport Members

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
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.View.ToString());
            // Runs the print design process in View mode, passing three new, empty
            // DayBookReportData objects.
            pdh.PrintDesignProcess(new DayBookReportData(), new DayBookReportData(), new DayBookReportData(), PrintMode.View.ToString());
        }

        public bool PrintReport()
        {
            // Hands the print helper both the default layout and the configured columns, together
            // with the formula, summary data and options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export uses the view model's summary data source and the menu item name along with
            // the grid and the default layout.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout against the menu item. The method returns true
            // whatever the helper does.
            ConfigHelperForTrans helper = new ConfigHelperForTrans();
            helper.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both dates are reset to DateTime.Now, time of day included.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        void ClearReportData()
        {
            // A new view model drops the previous filter values. spOptions is rebound because its
            // DataContext still pointed at the old summary data.
            _viewModel = new DayBookReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dicList.Clear();
            // The combo is reset by assigning a new, empty CommonMstData as its SelectedValue.
            comboBankAccount.SelectedValue = new CommonMstData();
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Only unbinds the grid. Called when the opening and closing step returns no rows.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion


        private void comboBankAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Type-ahead search in the account combo over partyList, limited to LEDGER masters of
            // the BankODAssetsAccountsGroup.
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().BankODAssetsAccountsGroup, sender as ComboBox, e, partyList, MasterType.LEDGER);
        }

        private void comboBankAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key navigation for the account combo, handled by ch with the same group, list and
            // master type as the text input handler.
            ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().BankODAssetsAccountsGroup, sender as ComboBox, e, partyList, MasterType.LEDGER, 0);
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot gets the default layout merged with the user-required columns, not the saved
            // configuration, together with the grid, summary data and formula.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements<XElement>().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart takes the same inputs as pivot, plus an empty DayBookReportData.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements<XElement>().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayBookReportData());
        }

        private void comboBankAccount_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Key-up handling for the account combo is delegated to ch.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
    }
}
