/*
 * A WPF report screen shows an account ledger with product line details in a DevExpress grid. The
 * constructor loads the account list, then applies any saved report configuration (columns,
 * colours, formula, grouping, conditions), falling back to a built-in default column set. On View,
 * GetReportValuesWhenViewClick runs a stored procedure for the chosen account and date range,
 * turns the returned XML into LedgerReportData rows, filters, groups and applies formulas, then
 * binds the rows to the grid. GetFilterList and dgReport_CustomSummary then share dicList so that
 * chosen summary columns show the last visible row's value instead of an aggregate. The IReport
 * members hand print, export, e-mail, pivot and chart work to ConfigurationHelper.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System.Xml.Linq;
using System.Reflection;
using PrivoLia.ReportsModel;
using GarlaRex;
using TalleTor.LandevelEnums;
using TalleTor;
using RalbeFen.Helpers;
using ValdaVio;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Reports
{
    public partial class LedgerWithProductDetailsReportNewUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened from; used as the key for loading and saving
        /// configuration, and stored in dynamicReport.Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the filter options bound to spOptions and the account list; ClearReportData
        /// replaces it with a new instance.
        /// </summary>
        LedgerReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid after the last View; GetFilterList is passed this list
        /// but collects its own rows from the grid.
        /// </summary>
        List<LedgerReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// FormulaColumn element from the saved configuration, or null when there is none; when
        /// set, it is applied to every row on View and passed to print, export, pivot and chart.
        /// </summary>
        XElement FormulaEle;
        MSGHelper msh;
        /// <summary>
        /// Group-by keys and values read from the GroupByData configuration; grouping only runs
        /// when both are non-null and valuesList has at least one entry.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        /// <summary>
        /// Conditions read from the configuration; an empty list means no condition filtering on
        /// View.
        /// </summary>
        List<PrivoLia.ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// StandardColumns element from the saved configuration, passed to the print helpers; stays
        /// null when no saved configuration exists.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Replaced by a new "Columns" element in ApplyingConfiguration, which fills it with the
        /// configured columns that carry ColumnColor or RowColor; the result becomes this.Tag and
        /// drives row and cell styles on View.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must always see for this menu item; it is merged with the configured or
        /// default columns whenever grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList = null;
        DataConnHelper dch;
        /// <summary>
        /// Names of the columns whose summary shows the last visible row's value, as returned by
        /// UpdatingSummaryFields.
        /// </summary>
        List<string> columnList;
        /// <summary>
        /// Maps a column name to the text shown as that column's total; GetFilterList fills it and
        /// dgReport_CustomSummary reads it.
        /// </summary>
        Dictionary<string, string> dicList;
      
        public LedgerWithProductDetailsReportNewUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;

            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new LedgerReportViewModel();
            classList = new List<LedgerReportData>();
            // DataContext is assigned before ApplyingConfiguration and again after it;
            // ClearReportData makes the same assignment whenever it swaps the view model.
            spOptions.DataContext = _viewModel._summaryData;
            dicList = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            msh = new MSGHelper();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            // Preloads the first 50 account masters of the accounts group; the combo's typing
            // handlers search this same list.
            _viewModel.PartysList = new ListHelper().GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.Account);
            comboAccount.ItemsSource = _viewModel.PartysList;
            // Must run before ApplyingConfiguration, which merges this list into the grid columns
            // it builds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            //for foucs
            Loaded += LedgerAllAccountsReportNewUC_Loaded;
            comboAccount.SelectionChanged += comboAccount_SelectionChanged;
            // Every change to the grid filter recomputes the last-row summary values from the rows
            // still visible.
            dynamicReport.dgReport.FilterChanged += dgReport_FilterChanged;
            // The configuration is read again here; a non-empty saved configuration decides the
            // summary fields, otherwise they come from the built-in default columns.
            XElement result = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (result != null && result.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(result, dynamicReport.dgReport);

            }
            else
            {
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }

            // Summary items listed in dicList show the stored text instead of the grid's computed
            // total.
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration so the Tag refers to the "Columns" element built
            // there, not to the initial "ColumnsData" element.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Replaces the total of every summary item whose FieldName is a key in dicList; an empty
        /// or null stored value leaves the grid's own total in place.
        /// </summary>
        private void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            GridSummaryItem summaryItem = e.Item as GridSummaryItem;
            if (summaryItem != null)
            {
                if (dicList != null)
                {
                    foreach (var item in dicList)
                    {
                        if (summaryItem.FieldName.Equals(item.Key))
                        {
                            if (!string.IsNullOrEmpty(item.Value))
                            {
                                e.TotalValue = item.Value;
                            }
                        }
                    }
                }
            }
        }

        private void dgReport_FilterChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Walks the grid's visible rows in display order, skipping group header rows, so the
        /// result follows the current sort and filter. For each name in updatingColumnList it reads
        /// the same-named property of the last collected row and stores it in dicList, keeping the
        /// first entry if a name repeats. Example: visible Balance values "10", "25", "40" give
        /// dicList["Balance"] = "40", which dgReport_CustomSummary then shows as that column's
        /// total. When no rows are visible, dicList stays empty and the grid's own totals are used.
        /// </summary>
        public void GetFilterList(DevExpGridControl dgReport, List<LedgerReportData> list, List<string> updatingColumnList)
        {
            list = new List<LedgerReportData>();
            for (int row = 0; row < dgReport.VisibleRowCount; row++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(row);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as LedgerReportData);
                // Runs after each row is added, so balances are recalculated over the rows
                // collected so far.
                _viewModel.UpdateBalances(list);
            }

            // Cleared before refilling so that names from an earlier filter do not linger when the
            // list is empty.
            dicList.Clear();
            foreach (var col in updatingColumnList)
            {
                if (list.Count > 0)
                {
                    object obj = list[list.Count - 1];
                    PropertyInfo[] propinfo = obj.GetType().GetProperties();
                    foreach (PropertyInfo p in propinfo)
                    {
                        if (p.Name.ToString() == col)
                        {
                            // The property value is cast to string, so each column named in
                            // updatingColumnList must map to a string property of
                            // LedgerReportData.
                            string result = (string)p.GetValue(obj, null);
                            if (!dicList.ContainsKey(col))
                                dicList.Add(col, result);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A new account choice empties the grid and the stored summaries so rows for the previous
        /// account are not shown under the new one. classList is replaced by a list holding one
        /// blank LedgerReportData, and the totals are refreshed to match the empty grid.
        /// </summary>
        void comboAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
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
        /// On load, focus is placed through the helper on the options panel.
        /// </summary>
        void LedgerAllAccountsReportNewUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }
        /// <summary>
        /// Leaves every field at its default and does not call InitializeComponent, so none of the
        /// setup in the other constructor runs.
        /// </summary>
        public LedgerWithProductDetailsReportNewUC()
        {
        }

        /// <summary>
        /// Reads the saved configuration and handles each top-level child by name: StandardColumns
        /// builds the grid columns and collects coloured columns, FormulaColumn sets FormulaEle,
        /// GroupByData fills keysList and valuesList, and Conditions fills conditionsList. Elements
        /// with any other name are ignored. With no configuration, or one without children, the
        /// grid gets the default columns merged with the user-required columns.
        /// </summary>
        private void ApplyingConfiguration()
        {

            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement ele in configXEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement configColumnsXEle = configXEle.Element("StandardColumns");
                        configColumnsListXEle = configColumnsXEle;
                        if (configColumnsXEle != null && configColumnsXEle.HasElements)
                        {
                            // Saved columns are merged with the user-required ones so the required
                            // columns appear even when the saved layout omits them.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsXEle.Elements().ToList()));
                            foreach (XElement configele in configColumnsXEle.Elements())
                            {
                                // A column is added to the colour list only when it has a
                                // ColumnColor or RowColor child.
                                if ((configele.Element("ColumnColor") != null || configele.Element("RowColor") != null) && configele.HasElements)
                                {
                                    colorsColumnXEle.Add(configele);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns is present but empty, so the default columns are
                            // used; the two Elements() calls step from the root through
                            // StandardColumns to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {

                        XElement configFormulaXEle = configXEle.Element("FormulaColumn");
                        if (configFormulaXEle != null && configFormulaXEle.HasElements)
                        {
                            FormulaEle = configFormulaXEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupbyele in ele.Elements())
                        {
                            if (groupbyele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Either part of GroupByData may be missing; the matching list
                                // then keeps its earlier value.
                                keysList = gbh.GetKeysList(groupbyele);
                            }
                            else if (groupbyele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupbyele);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Builds the default layout: a ReportConfigurationData root holding one StandardColumns
        /// element with 52 Column entries numbered RNo 0 to 51. Binding names the LedgerReportData
        /// property, and IsHidden='1' hides a column at first. Total, GroupSum and TotalSum are set
        /// to 1 on the amount, VAT and quantity columns. TypeId is filled from MstTypeId for the
        /// branch, branch zone, storage bin, tax class, price list, agent and transporter columns.
        /// The string is parsed again on every call, so each caller gets its own tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = " <ReportConfigurationData> " +

                         "<StandardColumns>" +

                              " <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +

                              " <Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1'       Total='0'      GroupSum='0'       GroupCount='0'      TotalSum='0'       TotalCount='0'      PivotType='2'/>" +

                              " <Column RNo='3' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1'       Total='0'      GroupSum='0'       GroupCount='0'      TotalSum='0'       TotalCount='0'      PivotType='2'/>" +

                              " <Column RNo='4' Binding='MenuItemName' ColumnName='MenuItem Name' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='5' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='6' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" +  ((int)MstTypeId.Branch).ToString() + "'/>" +

                              " <Column RNo='8' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +  ((int)MstTypeId.BranchZone).ToString() + "'/>" +

                              " <Column RNo='9' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='10' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='2'/>" +

                              " <Column RNo='11' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='2'/>" +

                              " <Column RNo='12' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='2'/>" +

                              " <Column RNo='13' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='2'/>" +

                              " <Column RNo='14' Binding='Balance' ColumnName='Balance' Caption='' DataType='Text' Width='150' IsHidden='0'       Total='0'      GroupSum='0'       GroupCount='0'      TotalSum='0'       TotalCount='0'      PivotType='8'/>" +

                              " <Column RNo='15' Binding='BalanceInCC' ColumnName='Balance In CC' Caption='' DataType='Text' Width='150' IsHidden='1'       Total='0'      GroupSum='0'       GroupCount='0'      TotalSum='0'       TotalCount='0'      PivotType='8'/>" +

                              " <Column RNo='16' Binding='BRSStatus' ColumnName='BRS Status' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='17' Binding='BRSClearDate' ColumnName='BRS Clear Date' Caption='' DataType='Date' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +

                              " <Column RNo='18' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='19' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/>" +

                              " <Column RNo='20' Binding='ProductType' ColumnName='Product Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/>" +

                              " <Column RNo='21' Binding='ReceivedQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='150' IsHidden='0'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='3'/>" +

                              " <Column RNo='22' Binding='IssuedQty' ColumnName='Issued Qty' Caption='' DataType='Qty' Width='150' IsHidden='0'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='3'/>" +

                              " <Column RNo='23' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='24' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='150' IsHidden='0'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='3'/>" +

                              " <Column RNo='25' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='26' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='150' IsHidden='0'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='2'/>" +

                              " <Column RNo='27' Binding='VATRate' ColumnName='VAT Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='28' Binding='VAT' ColumnName='VAT' Caption='' DataType='Rate' Width='150' IsHidden='0'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='2'/>" +

                              " <Column RNo='29' Binding='CSTRate' ColumnName='CST Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='30' Binding='CST' ColumnName='CST' Caption='' DataType='Amount' Width='150' IsHidden='0'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='2'/>" +

                              " <Column RNo='31' Binding='STRate' ColumnName='ST Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='32' Binding='ST' ColumnName='ST' Caption='' DataType='Amount' Width='150' IsHidden='0'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='2'/>" +

                              " <Column RNo='33' Binding='EdCessRate' ColumnName='Ed Cess Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='34' Binding='EdCess' ColumnName='Ed Cess' Caption='' DataType='Amount' Width='150' IsHidden='0'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='2'/>" +

                              " <Column RNo='35' Binding='SHEdCessRate' ColumnName='SH Ed Cess Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='36' Binding='SHEdCess' ColumnName='SH Ed Cess' Caption='' DataType='Amount' Width='150' IsHidden='0'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='2'/>" +

                              " <Column RNo='37' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='150' IsHidden='0'       Total='1'      GroupSum='1'       GroupCount='0'      TotalSum='1'       TotalCount='0'      PivotType='3'/>" +

                              " <Column RNo='38' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='39' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='40' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + ((int)MstTypeId.StorageBin).ToString() + "'/>" +

                              " <Column RNo='41' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +  ((int)MstTypeId.TaxClass).ToString() + "'/>" +

                              " <Column RNo='42' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +  ((int)MstTypeId.PriceList).ToString() + "'/>" +

                              " <Column RNo='43' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +  ((int)MstTypeId.Agent).ToString() + "'/>" +

                              " <Column RNo='44' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +  ((int)MstTypeId.Transporter).ToString() + "'/>" +

                              " <Column RNo='45' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='46' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='47' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='48' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='49' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='50' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                              " <Column RNo='51' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                        " </StandardColumns> </ReportConfigurationData> ";

            // XElement.Parse throws if the assembled string is not well-formed XML, so edits to
            // the markup above must keep quotes and closing tags balanced.
            return XElement.Parse(str);
        }
        /// <summary>
        /// Order matters: styles are set first, data is loaded and bound, then the last-row summary
        /// values are read from the newly visible rows before the totals are redrawn.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }
        /// <summary>
        /// Runs only when both date strings are present and an account with Id greater than 0 is
        /// chosen; otherwise it shows a message for the first missing input. The stored procedure
        /// returns XML text, which becomes LedgerReportData rows. Saved conditions, grouping and
        /// formulas are then applied in that order, so grouping sees only rows that passed the
        /// conditions, and formulas run on the grouped rows.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {

            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) && _viewModel._summaryData.Account != null && _viewModel._summaryData.Account.Id > 0)
            {
                XElement filterXEle = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Account.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The report type name is passed as the transaction type so the shared stored
                // procedure returns this report's data set.
                string resultXEle = dch.GetResultFromDataBase(SPName.SP_PDC.ToString(), filterXEle, TransType.LedgerWithProductDetailsReport.ToString());
                if (!string.IsNullOrEmpty(resultXEle))
                {
                    XElement dataXEle = XElement.Parse(resultXEle);
                    List<LedgerReportData> list = _viewModel.GetLedgerWithProductDetailsReportDataList(dataXEle);
                    if (conditionsList.Count > 0)
                    {
                       // The helpers return untyped sequences, so results are cast back to
                       // LedgerReportData.
                       list = gbh.GetConditionsDataList(list, conditionsList).Cast<LedgerReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new LedgerReportData()).Cast<LedgerReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                      // Select is lazy, so the ToList is what makes GetFormulaXeleData run for
                      // each row; the rows themselves are returned, not copies.
                      list.Select(x =>
                      {
                          ch.GetFormulaXeleData(x, FormulaEle);
                          return x;
                      }).ToList();
                    }

                    classList = list;
                    // Balances are recalculated on the final list, after grouping may have merged
                    // or reordered rows.
                    _viewModel.UpdateBalances(classList);
                    // The source is set to null before the new list is bound, so the grid rebinds
                    // even when the same list instance is assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty result resets the view model, which also rebinds the options panel
                    // to fresh summary data and clears the grid.
                    ClearReportData();
                }
            }
            else
            {
                // These checks use the date pickers directly rather than the view model strings
                // tested above, and they run in order, so only the first missing input is
                // reported.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
                else if (dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else if (_viewModel._summaryData.Account == null || _viewModel._summaryData.Account.Id == 0)
                {
                    msh.MessageBox(MessageType.Information, "Please Select Account.");
                }
            }
        }

        public int ReportID { get; set; }
        public int ReportOptions()
        {
            // This report offers only the Print option.
            return (int)ReportOption.Print;
        }
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // Opens the simple-report print designer; the three blank LedgerReportData instances
            // supply the property sets the designer lists as fields.
            NewPrintDesignHelper newprnt = new NewPrintDesignHelper(_menuItemId, PrintMode.SimpleReport.ToString());
            newprnt.PrintDesignProcess(new LedgerReportData(), new LedgerReportData(), new LedgerReportData(), PrintMode.SimpleReport.ToString());
        }
        public bool PrintReport()
        {
            // Printing receives both the default column list and the saved StandardColumns element
            // (null without a saved configuration), along with the formula and the current filter
            // values.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Exports the grid with the options panel and the summary data as header and summary
            // content; the menu item name is passed as the report name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }
        public bool EmailReport(XElement xele)
        {
            // The xele argument is not passed on; the file is built from the same inputs as
            // ExportReport.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Saves the grid's current layout against this menu item using the default columns as the
        /// base, and returns true in every case.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }
        /// <summary>
        /// Resets both dates to today, empties the stored summaries and the account choice, then
        /// clears the grid and view model through ClearReportData.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            dicList.Clear();
            comboAccount.SelectedValue = new PartyMstData();
            ClearReportData();
        }
        /// <summary>
        /// A new view model drops the current filters and summary data; spOptions must be rebound
        /// or it would keep showing the old instance. classList is emptied in place.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new LedgerReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        /// <summary>
        /// Only unbinds the grid.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        /// <summary>
        /// Typing in the account combo searches the accounts group using the preloaded PartysList.
        /// </summary>
        private void comboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.PartysList, MasterType.Account);
        }

        /// <summary>
        /// Key handling for the account combo uses the same accounts group and list as the text
        /// input handler.
        /// </summary>
        private void comboAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.PartysList, MasterType.Account);
        }

        /// <summary>
        /// The pivot view always starts from the default columns merged with the user-required
        /// ones, not from the saved layout, and gets the current grid, filters and formula.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// The chart gets the same columns as the pivot, plus a blank LedgerReportData that gives
        /// the chart helper the row type.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new LedgerReportData());
        }

        /// <summary>
        /// Key-up is passed straight to the shared combo helper; unlike the other two handlers it
        /// is given no master list.
        /// </summary>
        private void comboAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
    }



}
