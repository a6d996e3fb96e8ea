/*
 * Shows a bill-wise statement for one party in a DevExpress grid inside a WPF user control, and
 * serves it to the host through the IReport print, export, email and layout members. The
 * constructor loads the party list and builds the grid columns from the saved report
 * configuration, or from the built-in column XML when none is saved. It also wires the grid's
 * filter and custom-summary events. The View button checks the dates and party, fetches rows
 * through a stored procedure, applies any formula columns and recalculates balances before
 * binding. Each time the view or filter changes, the last visible row's values are stored in
 * dicList, and the custom-summary handler shows them as column totals.
 */
using DevExpress.Data;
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
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Reflection;
using DevExpress.Xpf.Grid;
using System.Windows.Data;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for BillWisePartyStatementReportUC.xaml
    /// </summary>
    public partial class BillWisePartyStatementReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened from; it supplies MenuItemId and is passed to nearly
        /// every ConfigurationHelper call as the key for this report's saved settings.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        private BillWisePartyStatementDataViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<BillWisePartyStatementData> classList;
        ConfigurationHelper ch;
        ListHelper lh;
        /// <summary>
        /// Stays null unless the saved configuration has a non-empty FormulaColumn element; when
        /// null, the View step that computes formula values is skipped.
        /// </summary>
        XElement FormulaEle;
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element; it stays null when no configuration is saved, and the
        /// print helpers then receive null here alongside the default column XML.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Names of grid fields whose footer total is taken from the last visible row rather than
        /// summed; filled in the constructor by UpdatingSummaryFields.
        /// </summary>
        List<string> columnList;
        /// <summary>
        /// Field name to string value, taken from the last visible row by GetFilterList and read
        /// back by dgReport_CustomSummary.
        /// </summary>
        Dictionary<string, string> dicList;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Replaced with an empty "Columns" element inside ApplyingConfiguration, which runs before
        /// this value is stored in Tag.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        public BillWisePartyStatementReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            dicList = new Dictionary<string, string>();
            _viewModel = new BillWisePartyStatementDataViewModel();
            classList = new List<BillWisePartyStatementData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            msh = default(MSGHelper);
            // Loads the party masters into the view model, and the combo binds to that same list;
            // ClearReportData repeats this so a reset combo holds the same choices.
            _viewModel.accountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, (MasterType)((int)MasterType.Party));
            this.comboParty.ItemsSource = this._viewModel.accountList;
            gbh = new ReportConfigGroupByHelper();
            // Must be read before ApplyingConfiguration, which merges these user-required columns
            // into whichever column set it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            this.spOptions.DataContext = _viewModel._summaryData;
            // Tag is set after ApplyingConfiguration so that it holds the rebuilt element of
            // colour columns, not the initial placeholder.
            this.Tag = colorsColumnXEle;
            Loaded += BillWisePartyStatementReportUC_Loaded;
            dynamicReport.dgReport.FilterChanged += new RoutedEventHandler(dgReport_FilterChanged);
            // Reads the configuration a second time to pick the summary fields: from the saved
            // layout when it has children, otherwise from the default column XML.
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configEle != null && configEle.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(configEle, dynamicReport.dgReport);

            }
            else
            {
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }

            // Hooked only after columnList is set, because the totals it supplies depend on
            // dicList, which is keyed by those field names.
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
            this.dynamicReport.Tag = _fmData;
            comboParty.SelectionChanged += comboParty_SelectionChanged;

        }

        /// <summary>
        /// A new party makes the shown rows stale, so the grid is unbound and classList becomes a
        /// single blank row; dicList is emptied so the custom summary stops replacing totals with
        /// values from the old party.
        /// </summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<BillWisePartyStatementData>();
            if (classList.Count == 0)
            {
                this.classList.Add(new BillWisePartyStatementData());
                this.dynamicReport.dgReport.ItemsSource = null;
                dicList.Clear();
                this.dynamicReport.dgReport.UpdateTotalSummary();
            }

        }

        void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();


        }
        /// <summary>
        /// The list parameter is reassigned to a new list, so the caller's list (classList) is not
        /// changed; only the balances and dicList change. Rows are gathered in visible order with
        /// group rows skipped, so the result follows the current filter and sort.
        /// </summary>
        public void GetFilterList(DevExpGridControl dgReport, List<BillWisePartyStatementData> list,
            List<string> updatingColumnList)
        {
            list = new List<BillWisePartyStatementData>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as BillWisePartyStatementData);
            }
            // Balances are recalculated over the filtered rows only, so the figures in the last
            // row depend on which rows are visible.
            _viewModel.UpdateBalancesForBillWisePartyStatement(list);
            dicList.Clear();
            foreach (var item in updatingColumnList)
            {
                if (list.Count > 0)
                {
                    // Only the last visible row matters. For example, with visible rows A, B, C
                    // and columnList ["Balance"], dicList becomes {"Balance": C.Balance}.
                    var obj = list[list.Count - 1];
                    var objType = obj.GetType();
                    var propInfo = objType.GetProperties();
                    foreach (var prop in propInfo)
                    {
                        if (prop.Name.ToString() == item)
                        {
                            // The (string) cast requires the matching property to be declared as
                            // string; a null value is stored as null, and the summary handler
                            // later ignores it.
                            var val = (string)prop.GetValue(obj, null);
                            if (!dicList.ContainsKey(item))
                                dicList.Add(item, val);
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Replaces a footer total with the stored last-row string when its FieldName is a key in
        /// dicList and the value is non-empty; for any other item the grid keeps the total it
        /// calculated.
        /// </summary>
        void dgReport_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            var item = e.Item as GridSummaryItem;
            if (item != null)
            {
                if (dicList != null)
                {
                    foreach (KeyValuePair<string, string> row in dicList)
                    {
                        if (item.FieldName.Equals(row.Key))
                        {
                            if (!string.IsNullOrEmpty(row.Value))
                            {
                                e.TotalValue = row.Value;
                            }
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Parameterless constructor; it does not call InitializeComponent and leaves every field
        /// unset.
        /// </summary>
        public BillWisePartyStatementReportUC()
        {
        }
        void BillWisePartyStatementReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Walks the top-level children of the saved configuration and dispatches on element name.
        /// If the configuration has children but none named StandardColumns, this method adds no
        /// grid columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configEle != null && configEle.HasElements)
            {
                foreach (XElement item in configEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        var result = configEle.Element("StandardColumns");
                        configColumnsListXEle = result;
                        if (result != null && result.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(
                                userRequiredColumnsList, result.Elements().ToList()));
                            foreach (XElement c in result.Elements())
                            {
                                // Columns with a ColumnColor or RowColor child are collected so
                                // that btnView_Click can pass them to AssignRowAndCellStyle.
                                if ((c.Element("ColumnColor") != null || c.Element("RowColor") != null) && c.HasElements)
                                {
                                    colorsColumnXEle.Add(c);
                                }
                            }
                        }
                        else
                        {
                            // Elements().Elements() steps from ReportConfigurationData through
                            // StandardColumns down to the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(
                                userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var result = configEle.Element("FormulaColumn");
                        if (result != null && result.HasElements)
                        {
                            FormulaEle = result;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByItem in item.Elements())
                        {
                            if (groupByItem.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Group-by keys, group-by values and conditions are each parsed by
                                // ReportConfigGroupByHelper from their own sub-element; a later
                                // element with the same name overwrites the earlier list.
                                keysList = gbh.GetKeysList(groupByItem);
                            }
                            else if (groupByItem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByItem);
                            }


                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);
                    }


                }

            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                            GetColumnXElementList().Elements().Elements().ToList()));
            }

        }
        /// <summary>
        /// Order matters: styles are assigned, then rows are loaded, and only then is dicList
        /// rebuilt from the visible rows, so UpdateTotalSummary reads last-row values for the new
        /// data rather than stale ones.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Queries only when there is from-date text, a to-date string and a party with Id greater
        /// than 0. Otherwise the message is chosen from the date pickers alone, so if both dates
        /// are picked but no party is chosen, the message shown is "Please Select To Date."
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(this._viewModel._summaryData.FromDate.ToString())
                    &&
                    !string.IsNullOrEmpty(this._viewModel._summaryData.ToDateAsyyyyMMdd)
                    &&
                (this._viewModel._summaryData.Party != null && this._viewModel._summaryData.Party.Id > 0)
                )
            {
                //Report SP call
                XElement filterXele = this._viewModel.GetReportFilterXElement(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd, _viewModel._summaryData.Party);
                // The stored procedure receives the date range and party as a filter XElement;
                // each returned item is cast to BillWisePartyStatementData, so an item of any
                // other type makes Cast throw.
                List<BillWisePartyStatementData> dataSource = (dch.GetReportDataList(SPName.BillWisePartyStatement_Sp.ToString(),
                    filterXele, TransType.BillWisePartyStatementReport.ToString(), new BillWisePartyStatementData())).Cast<BillWisePartyStatementData>().ToList();
                if (dataSource != null && dataSource.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // Select is used only for its side effect on each row; the ToList call
                        // forces the lambda to run, and without it no formula values would be
                        // computed.
                        dataSource.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    this.classList = dataSource;
                    this._viewModel.UpdateBalancesForBillWisePartyStatement(classList);
                    // Setting ItemsSource to null first makes the grid rebind even when the new
                    // list is the same reference it already holds.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = this.classList;
                    if (this.classList.Count == 0)
                    {
                        //Clear Grid Data 
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null result resets the whole view model and the party list, not
                    // just the grid.
                    ClearReportData();
                }

            }
            else
            {
                if (!this.dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (this.dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }
        /// <summary>
        /// Replaces the summary data source with a list holding one blank row and points classList
        /// at that same list.
        /// </summary>
        void ClearingProcess()
        {
            this._viewModel._reportDataSource.Clear();
            this._viewModel._summaryDataSource = new List<BillWisePartyStatementData>();
            this._viewModel._summaryDataSource.Add(new BillWisePartyStatementData());
            this.classList = this._viewModel._summaryDataSource;
            this.dynamicReport.dgReport.ItemsSource = null;

        }
        /// <summary>
        /// Parses the built-in column layout on every call, so each caller gets its own tree and
        /// changes to it do not reach other callers. The Branch column's TypeId comes from
        /// MstTypeId.Branch; Debit, Credit and their CC variants carry Total='1', while both
        /// Balance columns are Text columns with Total='0'.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnDataString = "<ReportConfigurationData> <StandardColumns>" +
@"<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>
                    <Column RNo='1' Binding='MenuItemName' ColumnName='MenuItem Name' Caption='' DataType='Text'  Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>
                    <Column RNo='2' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text'  Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>"
+ "<Column RNo='3' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + (Convert.ToInt32(MstTypeId.Branch)).ToString() + "' />" +
@"<Column RNo='4' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text'  Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>
                    <Column RNo='5' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                    <Column RNo='6' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                    <Column RNo='7' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>
                    <Column RNo='8' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>
                    <Column RNo='9' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>
                    <Column RNo='10' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>
                    <Column RNo='11' Binding='Balance' ColumnName='Balance' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8'/>
                    <Column RNo='12' Binding='BalanceInCC' ColumnName='Balance In CC' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8'/></StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(columnDataString);
        }

        #region Implementation of IReport
        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the category that asks the host to offer both list and chart views.
        /// </summary>
        public int ReportOptions()
        {
            return ((int)ReportCategory.ShowListAndCharts);
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer for this menu item, passing three empty
        /// BillWisePartyStatementData instances as the data objects.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Designer.ToString());
            pdh.PrintDesignProcess(new BillWisePartyStatementData(), new BillWisePartyStatementData(), new BillWisePartyStatementData(), PrintMode.Designer.ToString());
        }

        /// <summary>
        /// Printing is handed to ConfigurationHelper with the grid, the default and saved column
        /// sets, the formula element and the options panel.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this,
                 dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle,
                             _viewModel._summaryData, spOptions);


        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId,
                 dynamicReport, GetColumnXElementList(), configColumnsListXEle,
                            _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Prints only when classList has rows, using the visible columns worked out from the saved
        /// layout and the default XML; otherwise it shows an error and returns false.
        /// </summary>
        bool PrintMechanism()
        {
            bool flag = false;
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                var columnList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                flag = ph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, columnList, spOptions);
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Body.");
            }
            return flag;
        }
        /// <summary>
        /// Exports from _summaryDataSource and the grid, not from classList.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, this._viewModel._summaryDataSource,
                GetColumnXElementList(), FormulaEle, this._fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, this._viewModel._summaryDataSource,
                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the current grid layout against this menu item, with the default XML as the
        /// reference column set; it returns true whatever the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans confHelper = new ConfigHelperForTrans();
            confHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }
        /// <summary>
        /// Resets both date pickers to the current date and time, then clears the report data.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Creates a new view model, so the options panel must be rebound to its summary data;
        /// otherwise the panel would keep editing the discarded instance.
        /// </summary>
        void ClearReportData()
        {
            this._viewModel = new BillWisePartyStatementDataViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;

            //bind comboparty
            _viewModel.accountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, (MasterType)((int)MasterType.Party));
            // ItemsSource is cleared before it is reassigned, so the combo rebinds to the newly
            // loaded party list.
            comboParty.ItemsSource = null;
            comboParty.ItemsSource = this._viewModel.accountList;
            this.classList.Clear();
        }
        /// <summary>
        /// Only unbinds the grid; no placeholder row is added.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        /// <summary>
        /// The pivot, like the chart below, is built from the default columns merged with the
        /// user-required ones, not from the saved StandardColumns layout.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                    GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                    GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new BillWisePartyStatementData());
        }


        /// <summary>
        /// Typed text is passed to the shared combo helper with the current party list, the parties
        /// group and the Party master type.
        /// </summary>
        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroup, sender as ComboBox, e, this._viewModel.accountList, (MasterType)((int)MasterType.Party));


        }
    }


}
