/*
 * Builds a two-part trading and profit-and-loss statement in a DevExpress grid from ledger
 * balances that a stored procedure returns as XML. The constructor loads the saved column,
 * formula, group-by and condition settings and the user's branch list. The View button sends the
 * dates, a fixed list of menu ids and the chosen branches to the database, computes opening and
 * closing stock values into shared fields, and hands both to the view model, which turns the XML
 * into rows. Those rows are split by account type, paired income beside expense, and balanced with
 * gross and net profit rows and totals. They are then filtered, grouped, run through formulas and
 * bound, while print, export, email, pivot and chart calls pass the grid and the built-in column
 * layout on to ConfigurationHelper.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows.Media.Animation;
using System.Windows.Data;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for FI_TradingAndProfitAndLossReportUC.xaml
    /// </summary>
    public partial class FI_TradingAndProfitAndLossReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu entry the control was opened for; it supplies the menu id and name used to load and
        /// save settings and to name exports, and it is stored as the report control's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        MenuItemId _menuItemId;
        /// <summary>
        /// Holds the option values bound to spOptions and the branch lists; ClearReportData swaps
        /// in a new instance, so code must always read it through this field rather than keep a
        /// copy.
        /// </summary>
        ProfitAndLossReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid; replaced on each View and cleared by ClearReportData.
        /// </summary>
        List<ProfitAndLossReportData> classList;
        Dictionary<string, string> filterDict;
        List<TextBox> textBoxesList;
        MSGHelper msh;
        /// <summary>
        /// Collects the StandardColumns entries that carry a ColumnColor child;
        /// ApplyingConfiguration replaces this initial element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ConfigurationHelper ch;
        /// <summary>
        /// Saved StandardColumns element, or null when the saved settings have none; the print
        /// calls receive it as it is.
        /// </summary>
        XElement configColumnsListXEle;
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Saved formula definition, left null unless the saved settings have a non-empty
        /// FormulaColumn element; while null, View skips the formula step.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by key names from the saved settings; View groups rows only when the values list
        /// is non-empty as well.
        /// </summary>
        List<string> keysList;
        PartyMstData Branchdata;
        List<string> valuesList;
        ListHelper lh;
        /// <summary>
        /// Saved row conditions; an empty list makes View skip filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        ReportConfigGroupByHelper gbh;
        DataConnHelper dch;
        /// <summary>
        /// Resource dictionary that supplies the bold row style applied to the grid.
        /// </summary>
        ResourceDictionary MyStyle;

        // Data Variables 
        public FI_TradingAndProfitAndLossReportUC(LandevelMenuItemData fmData)
        {
            // Must run first, since the named controls used below (dynamicReport, spOptions,
            // comboBranch) are created by it.
            InitializeComponent();
            MyStyle = new ResourceDictionary();
            // Loads the cell style dictionary from this assembly's resources so that
            // DataGridRowBoldStyle can be applied to the grid's rows on the next line.
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            (dynamicReport.dgReport.View as GarlaRex.ControlFactory.DevExpTableView).RowStyle = (Style)MyStyle["DataGridRowBoldStyle"];
            // Fixed menu id used by the print, print-design and email methods, apart from the one
            // carried in fmData.
            _menuItemId = MenuItemId.FI_TradingAndProfitAndLossReport;
            #region variables initializations 
            _fmData = fmData;
            textBoxesList = new List<TextBox>();
            _viewModel = new ProfitAndLossReportViewModel();
            classList = new List<ProfitAndLossReportData>();
            ch = new ConfigurationHelper();
            Branchdata = new PartyMstData();
            gbh = new ReportConfigGroupByHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            dch = new DataConnHelper();
            filterDict = new Dictionary<string, string>();
            #endregion

            // Binds the options panel, which holds the date pickers, to the report data object of
            // the current view model.
            spOptions.DataContext = _viewModel._reportData;
            // Must come before ApplyingConfiguration, which merges this list into each column set
            // it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            dynamicReport.Tag = _fmData;

            // The branch list has to be filled before GetComboCheckBoxBranchList runs, because
            // that method reads it.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            // Adds the grid columns and loads the formula, grouping and condition settings.
            ApplyingConfiguration();

            this.Loaded += TradingAndProfitAndLossAccountReportUC_Loaded;
            // Tag is set here, after ApplyingConfiguration has replaced colorsColumnXEle, so it
            // carries the colour column set actually built from the saved settings.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Leaves the control without InitializeComponent and with every helper field null, so the
        /// report methods rely on the constructor that takes fmData.
        /// </summary>
        public FI_TradingAndProfitAndLossReportUC()
        {
        }

        /// <summary>
        /// Empty handler attached in the constructor; loading the control does nothing further.
        /// </summary>
        private void TradingAndProfitAndLossAccountReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Numbers rows from one: the row at index 0 gets header "1" and index 4 gets "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Returns an "All" entry with id 0, followed by one entry per branch in the user's list in
        /// the same order. With branches 5 and 7 the result is [All(0), 5, 7]; View and GetStkValue
        /// rely on "All" sitting at index 0.
        /// </summary>
        List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> tempList = new List<ReportSelectionCommonMstData>();
            tempList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (var item in _viewModel.BranchList)
            {
                ReportSelectionCommonMstData nTemp = new ReportSelectionCommonMstData(item.Id, item.Name);
                tempList.Add(nTemp);
            }
            return tempList;
        }

        /// <summary>
        /// Reads the saved settings for this menu item and acts on each top-level child by name:
        /// StandardColumns builds the grid columns, FormulaColumn sets FormulaEle, GroupByData
        /// fills the key and value lists, and Conditions fills conditionsList. Children with other
        /// names are ignored. With no saved settings the built-in layout from GetColumnXElementList
        /// is used; when settings exist but hold no StandardColumns child, no columns are added
        /// here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            //Configuration Processs

            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Reset on each call so colour columns from an earlier run are not carried over.
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                foreach (XElement Items in xele.Elements())
                {
                    if (Items.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first child with this name, so if the settings
                        // repeat StandardColumns, every pass works on the first one.
                        XElement tempConfigListXele = xele.Element("StandardColumns");
                        configColumnsListXEle = tempConfigListXele;
                        if (tempConfigListXele != null && tempConfigListXele.HasElements)//Before configuring
                        {
                            // Builds the columns from the user's required list combined with the
                            // saved column definitions.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, tempConfigListXele.Elements().ToList()));

                            foreach (XElement column in tempConfigListXele.Elements())
                            {
                                // Only columns with a ColumnColor child are kept; AssignCellStyle
                                // receives this set every time View runs.
                                if (column.Element("ColumnColor") != null && column.HasElements)
                                {
                                    colorsColumnXEle.Add(column);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in layout; the double Elements step goes from the root to
                            // StandardColumns to each Column.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (Items.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement tempFormulaXele = xele.Element("FormulaColumn");
                        // An empty FormulaColumn leaves FormulaEle at its previous value, which is
                        // null on first load.
                        if (tempFormulaXele != null && tempFormulaXele.HasElements)
                        {
                            FormulaEle = tempFormulaXele;
                        }
                    }
                    else if (Items.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; if either is
                        // missing, its list keeps its empty initial value.
                        foreach (var item in Items.Elements())
                        {
                            if (item.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item);
                            }
                            else if (item.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item);
                            }
                        }
                    }
                    else if (Items.Name.ToString().Equals("Conditions"))
                    {
                        // The whole Conditions element is handed to the helper to parse.
                        conditionsList = gbh.GetConditionsDataList(Items);
                    }
                }
            }
            else
            {
                // Either there are no saved settings or the root has no children, so the built-in
                // layout is used, merged with the user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses the built-in layout on every call, so each caller gets its own tree. It defines
        /// ten columns: RNo 0 to 4 form the expense side and 5 to 9 the income side, and their
        /// Binding names match the properties FillReport sets. Group, type and In-CC amount columns
        /// are hidden by default, and only the amount columns have Total, GroupSum and TotalSum set
        /// to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string _configXMLData = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='ExpenseAccountGroup' ColumnName='Expense Acc Group' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' /><Column RNo='1' Binding='ExpenseTypeName' ColumnName='Expense Acc Type' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' /><Column RNo='2' Binding='ExpenseAccount' ColumnName='Expense Acc' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='3' Binding='ExpensesAmount' ColumnName='Expense Amt' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='4' Binding='ExpensesAmountInCC' ColumnName='Expense Amt In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='AccountGroup' ColumnName='Income Acc Group' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' /><Column RNo='6' Binding='TypeName' ColumnName='Income Acc Type' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' /><Column RNo='7' Binding='AccountName' ColumnName='Income Acc' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='8' Binding='IncomesAmount' ColumnName='Income Amt' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='9' Binding='IncomesAmountInCC' ColumnName='Income Amt In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(_configXMLData);
        }

        #region link column events

        #endregion

        #region button events
        /// <summary>
        /// The button only delegates; all checks and row building happen in
        /// GetReportValuesWhenViewClick.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Passes the current grid, report options and formula to the helper, using the built-in
        /// column layout rather than the saved StandardColumns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._reportData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Same inputs as the pivot call, plus a new empty ProfitAndLossReportData instance.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._reportData, GetColumnXElementList(), FormulaEle, new ProfitAndLossReportData());
        }

        /// <summary>
        /// Shared between the stock valuation methods and View. They are reset at the start of each
        /// View, set by GetStkValue or GetStkValueCompanyWise, and then read by GetReportDataList,
        /// so the stock calls must finish before the rows are built. Unless the company setting
        /// reads 2, both values stay 0.
        /// </summary>
        int stkValuation = 0;
        decimal openingStkValue = 0;
        decimal closingStkValue = 0;

        /// <summary>
        /// Runs the report: it checks the branch choice, queries the ledger balances, values stock,
        /// arranges the rows and binds them. When the query returns nothing or no rows come back,
        /// ClearReport resets the dates to now and rebuilds the branch list, so the user's branch
        /// selection is lost. Any exception is caught at the end and shown as a message.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {

            try
            {
                stkValuation = 0;
                openingStkValue = 0;
                closingStkValue = 0;
                // Cell colours are applied before the new rows are bound.
                ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
                // Holds every checked entry, including "All" when it is ticked; an empty list
                // stops the run with a message.
                List<ReportSelectionCommonMstData> selBranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();

                if (_viewModel._reportData.FromDate != null && _viewModel._reportData.ToDate != null)
                {
                    string result = "";
                    if (selBranchList != null && selBranchList.Count > 0)
                    {
                        // The request has the form ReportData > Options(FromDate, ToDate) with
                        // seventeen InputMenuData children, each carrying a MenuId, followed by
                        // one BranchData element per branch as a sibling of Options.
                        XElement InputMenuXEle = new XElement("ReportData");
                        XElement OptionsXEle = new XElement("Options", new XAttribute("FromDate", _viewModel._reportData.FromDate), new XAttribute("ToDate", _viewModel._reportData.ToDate));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.LS_TradingOpbalanceListingReport))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.LS_TradingOpbalanceListingReportWithTaxation))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.GSP_BalanceBrs))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.GSP_PreviousYearBalanceBrs))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.AccountAgeingListReport))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.AccountAgeingListReportWithTaxation))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.PartyOutstandingAgeingReport))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.PartyOverdueAgeingReport))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.XinNBlockedPartiesAgeingReport))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.ExpensesVoucherEntry))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.IncomesVoucherEntry))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.OpeningStockUserEntry))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.Inter_CostAllocReport))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.LS_TradingOpbalanceListingReport_WithAllBranchData))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.LS_TradingOpbalanceListingReportWithTaxation_WithAllBranchData))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.GSP_BalanceBrs_WithAllBranchData))));
                        OptionsXEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.GSP_PreviousYearBalanceBrs_WithAllBranchData))));

                        InputMenuXEle.Add(OptionsXEle);
                        // Index 0 is the "All" entry added by GetComboCheckBoxBranchList. When it
                        // is checked, every branch in the user's branch list is sent, not only the
                        // checked ones.
                        if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                        {
                            var brList = _viewModel.BranchList;

                            foreach (var item in brList)
                            {
                                XElement BranchDataXEle = new XElement("BranchData", new XAttribute("BranchId", item.Id));
                                InputMenuXEle.Add(BranchDataXEle);
                            }
                        }
                        else
                        {
                            foreach (var item in selBranchList)
                            {
                                // The selected entry's Id is read through CommonMstData; a ticked
                                // "All" never reaches this loop, because it sends the full branch
                                // list instead.
                                XElement BranchDataXEle = new XElement("BranchData", new XAttribute("BranchId", ((CommonMstData)item).Id));
                                InputMenuXEle.Add(BranchDataXEle);
                            }
                        }

                        // Sends the request to the stored procedure and gets the rows back as an
                        // XML string, which is empty when there is nothing.
                        result = dch.GetResultFromDataBase(SPName.GST_SP_Rpt_LS_TradingOpbalance.ToString(), InputMenuXEle, TransType.Rpt_LS_TradingOpbalance_GetList.ToString());

                        // The login option picks the valuation path: the company-wise one sends no
                        // branches, the other sends the branch ids. In both, the from date values
                        // opening stock (true) and the to date values closing stock (false),
                        // formatted yyyy-MM-dd.
                        if (LoginUserOptions.EnableCompanyWiseStockValuation)
                        {
                            GetStkValueCompanyWise(_viewModel._reportData.FromDate.ToString("yyyy-MM-dd"), true);
                            GetStkValueCompanyWise(_viewModel._reportData.ToDate.ToString("yyyy-MM-dd"), false);
                        }
                        else
                        {
                            GetStkValue(selBranchList, _viewModel._reportData.FromDate.ToString("yyyy-MM-dd"), true);
                            GetStkValue(selBranchList, _viewModel._reportData.ToDate.ToString("yyyy-MM-dd"), false);
                        }

                        if (!string.IsNullOrEmpty(result))
                        {
                            XElement rowValues = XElement.Parse(result);
                            // The stock figures computed just above are passed in together with
                            // the parsed rows.
                            List<ProfitAndLossReportData> dataList = _viewModel.GetReportDataList(rowValues, stkValuation, closingStkValue, openingStkValue);

                            if (dataList != null && dataList.Count > 0)
                            {
                                // Rows are sorted by AccountTypeId into four groups. Incomes
                                // (indirect incomes, sales, suspense) and expenses (indirect
                                // expenses, purchase, direct expenses) make part one; direct
                                // incomes and opening stock make part two. Rows of any other type
                                // appear in neither part.
                                List<ProfitAndLossReportData> IncomesList = dataList.Where(x => x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.IndirectIncomes)) || x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.SalesAccounts)) || x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.Suspense))).ToList();
                                List<ProfitAndLossReportData> ExpensesList = dataList.Where(x => x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.IndirectExpenses)) || x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.PurchaseAccounts)) || x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.DirectExpenses))).ToList();
                                List<ProfitAndLossReportData> DirectIncomesvalueList = dataList.Where(x => x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.DirectIncomes))).ToList();
                                List<ProfitAndLossReportData> DirectExpensesvalueList = dataList.Where(x => x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.OpeningStock))).ToList();

                                // OList becomes the grid list; ITandELList holds part one and
                                // ENPList part two.
                                List<ProfitAndLossReportData> OList = new List<ProfitAndLossReportData>();
                                List<ProfitAndLossReportData> ITandELList = new List<ProfitAndLossReportData>();
                                List<ProfitAndLossReportData> ENPList = new List<ProfitAndLossReportData>();

                                FillReport(ITandELList, IncomesList, ExpensesList);
                                // The count taken before GetNetProfitorLoss shows whether it
                                // appended a Gross Profit/Loss C/f row. It adds none when both
                                // differences are zero, and then grossData is a new blank row.
                                int partOneRowCount = ITandELList.Count;
                                GetNetProfitorLoss(ITandELList, 1);
                                ProfitAndLossReportData grossData = ITandELList.Count > partOneRowCount ? ITandELList[ITandELList.Count - 1] : new ProfitAndLossReportData();
                                // Both part-two lists get a Gross Profit/Loss B/f row at index 0,
                                // one of them with zero amount. Example: part-one incomes of 1000
                                // and expenses of 700 give a C/f row with ExpensesAmount 300. The
                                // direct-income B/f then gets Credit 300, which FillReport turns
                                // into IncomesAmount 300, while the opening-stock B/f gets Debit
                                // 0.
                                AddNetProfitOrLossDataOfIncomesAndExpensesToOIandOE(DirectIncomesvalueList, grossData);
                                AddNetProfitOrLossDataOfIncomesAndExpensesToOIandOExpenses(DirectExpensesvalueList, grossData);
                                // Part two is paired and balanced the same way as part one, with
                                // the B/f rows leading each side.
                                FillReport(ENPList, DirectIncomesvalueList, DirectExpensesvalueList);
                                GetNetProfitorLoss(ENPList, 2);
                                // Totals are added after the balancing rows, so each total
                                // includes them: with incomes of 1000 and expenses of 700 plus the
                                // 300 C/f, both sides total 1000.
                                AddTotalDebitsAndTotalCreditsLine(ITandELList);
                                AddTotalDebitsAndTotalCreditsLine(ENPList);
                                // A blank row separates part one from part two in the grid.
                                ITandELList.Add(new ProfitAndLossReportData());

                                OList.AddRange(ITandELList);
                                OList.AddRange(ENPList);

                                // Conditions and grouping run on the combined list, including the
                                // total, B/f and balancing rows.
                                if (conditionsList.Count > 0)
                                {
                                    OList = gbh.GetConditionsDataList(OList, conditionsList).Cast<ProfitAndLossReportData>().ToList();
                                }

                                // Grouping needs both lists; a null keysList or an empty
                                // valuesList skips it.
                                if (keysList != null && valuesList != null && valuesList.Count > 0)
                                {
                                    OList = gbh.GroupingTheGivenListByUsingKeysAndValues(OList, keysList, valuesList, new ProfitAndLossReportData()).Cast<ProfitAndLossReportData>().ToList();
                                }

                                if (FormulaEle != null)
                                {
                                    // The ToList forces the lambda to run for every row; the
                                    // projected list is discarded, and only the work done on each
                                    // row by the helper remains.
                                    OList.Select(x =>
                                    {
                                        ch.GetFormulaXeleData(x, FormulaEle);
                                        return x;
                                    }).ToList();
                                }
                                classList = OList;
                                dynamicReport.dgReport.ItemsSource = classList;
                                // Rows are marked bold after binding, and the grid's total summary
                                // is then recalculated.
                                MakeTotalRowBold(classList);
                                dynamicReport.dgReport.UpdateTotalSummary();
                            }
                            else
                            {
                                ClearReport();
                            }
                        }
                        else
                        {
                            ClearReport();
                        }

                    }
                    else
                    {
                        // Reached when no branch entry, not even "All", is checked.
                        msh.MessageBox(MessageType.Information, "Please Select atleast one branch.");
                    }
                }
                else
                {
                    // Chooses the message according to which date pickers are empty.
                    if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                    {
                        msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                    }
                    else if (dpFromDate.SelectedDate != null)
                    {
                        msh.MessageBox(MessageType.Information, "Please Select To Date.");
                    }
                    else msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
            }
            catch (Exception ex)
            {
                // Errors from the database calls, the XML parsing or the helpers all end here as
                // an information message.
                msh.MessageBox(MessageType.Information, ex.Message);
            }
        }

        /// <summary>
        /// Values the stock held at the given date for the chosen branches and stores the sum in
        /// openingStkValue or closingStkValue. It first reads stkValuation from the company info
        /// and goes on only if that value is 2. Two queries on the same procedure fetch an input
        /// list and an output list, StockValuationFIFOHelper nets them, and each remaining row is
        /// valued as InputQty times Price.
        /// </summary>
        public void GetStkValue(List<ReportSelectionCommonMstData> selBranchList, string date, bool openingStockValue)
        {


            XElement xelement = GetCompanyInfoDataXEle();
            List<string> dateList = new List<string>();
            foreach (XElement xele in xelement.Elements())
            {
                if (xele.Attribute("StkValuation") != null)
                {
                    stkValuation = Convert.ToInt32(xele.Attribute("StkValuation").Value);
                    break;
                }
            }
            if (stkValuation == 2)
            {
                XElement xEle = new XElement("ReportData");
                XElement OptionsXEle = new XElement("Options", new XAttribute("AsAtDate", date));
                // Convert.ToInt32 of the flag sends 1 for the opening-stock call and 0 for the
                // closing-stock call.
                OptionsXEle.Add(new XAttribute("DateChecking", Convert.ToInt32(openingStockValue)));
                StockValuationFIFOHelper fIFOHelper = new StockValuationFIFOHelper();
                // The helper adds its own content to Options before the branch elements are
                // appended.
                fIFOHelper.InputMenuXELementPreparation(OptionsXEle);
                // When "All" is checked, the user's branch list is used here, as in the ledger
                // query.
                if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                {
                    foreach (var item in _viewModel.BranchList)
                    {
                        // Branch ids go in OptionsData elements inside Options here, unlike the
                        // BranchData siblings used in the ledger query.
                        XElement BranchDataXEle = new XElement("OptionsData", new XAttribute("BranchId", item.Id));
                        OptionsXEle.Add(BranchDataXEle);
                    }
                    xEle.Add(OptionsXEle);
                }
                else
                {
                    foreach (var item in selBranchList)
                    {
                        XElement BranchDataXEle = new XElement("OptionsData", new XAttribute("BranchId", ((CommonMstData)item).Id));
                        OptionsXEle.Add(BranchDataXEle);
                    }
                    xEle.Add(OptionsXEle);
                }
                // Both calls send the same request and differ only in the TransType, which selects
                // the input list or the output list.
                List<StockValuationReportData> inputFilterList = dch.GetReportDataList(SPName.GST_SP_Rpt_FIFO_PurPD_StockValuation.ToString(), xEle, TransType.CC_StockValuation_Inputvalidation_GetList.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
                List<StockValuationReportData> outputFilterList = dch.GetReportDataList(SPName.GST_SP_Rpt_FIFO_PurPD_StockValuation.ToString(), xEle, TransType.CC_Outward_and_return_GetList.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
                List<StockValuationReportData> finalList = new List<StockValuationReportData>();
                // With no input rows, the target field keeps its value, which View has reset to 0.
                if (inputFilterList != null && inputFilterList.Count > 0)
                {
                    if (outputFilterList != null)
                    {
                        // The netting is done by the helper's GetFinalListDataByBalance, not by
                        // GetFinalListData in this class. A null output list leaves finalList
                        // empty, and then nothing is stored.
                        finalList = new StockValuationFIFOHelper().GetFinalListDataByBalance(inputFilterList, outputFilterList);
                    }
                    if (finalList != null && finalList.Count > 0)
                    {
                        // Example: remaining rows of 10 at 5 and 4 at 2.5 give values of 50 and
                        // 10, so the stored stock value is 60.
                        finalList.Select(x =>
                        {
                            x.Value = x.InputQty * x.Price;
                            return x;
                        }).ToList();
                        if (openingStockValue)
                            openingStkValue = finalList.Sum(x => x.Value);
                        else
                            closingStkValue = finalList.Sum(x => x.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Nets output quantities against input rows per product and storage bin, in input-list
        /// order. For each pair, the output quantity comes from the first matching output row only
        /// and is used up row by row: fully used rows get InputBalQty 0 and drop out, and a partly
        /// used row keeps the remainder as InputQty. An empty output list returns the input list as
        /// it is; if both lists are empty, the result is empty.
        /// </summary>
        public List<StockValuationReportData> GetFinalListData(List<StockValuationReportData> inputFilterList, List<StockValuationReportData> outputFilterList)
        {
            List<StockValuationReportData> finalList = new List<StockValuationReportData>();
            // Bins come only from the input list, so output rows in a bin that has no input rows
            // are never reached.
            List<string> batchNolist = inputFilterList.Select(x => x.StorageBin).Distinct().ToList();
            List<string> indatalist = inputFilterList.Select(x => x.Product).Distinct().ToList();
            List<string> outdatalist = outputFilterList.Select(x => x.Product).Distinct().ToList();
            indatalist.AddRange(outdatalist);
            List<string> tempindatalist = indatalist.Distinct().ToList();
            // The product list merges input and output products, so a product seen only in the
            // output list still gets a pass.
            foreach (var indata in tempindatalist)
            {
                // When the output list is empty, this returns on the first product, giving back
                // the unchanged input list.
                if (outputFilterList.Count > 0)
                {
                    foreach (var bin in batchNolist)
                    {
                        List<StockValuationReportData> infilterdList = inputFilterList.Where(x => x.Product.Equals(indata) && x.StorageBin.Equals(bin)).ToList();
                        if (infilterdList != null && infilterdList.Count > 0)
                        {
                            List<StockValuationReportData> outfilterdList = outputFilterList.Where(x => x.Product.Equals(indata) && x.StorageBin.Equals(bin)).ToList();
                            if (outfilterdList != null && outfilterdList.Count > 0)
                            {
                                // Example with inputs of 10, 5 and 8 and an output of 12: the
                                // first row is used up (balance 0, 2 left), the second keeps 3 as
                                // InputQty, and the third keeps 8, so rows of 3 and 8 are
                                // returned.
                                decimal outputqty = outfilterdList[0].Qty;
                                decimal outputtempqty = outputqty;
                                foreach (var item in infilterdList)
                                {
                                    if (outputtempqty > item.InputQty)
                                    {
                                        item.ReducedQty = item.InputQty;
                                        item.InputBalQty = decimal.Zero;
                                        item.OutputBalQty = outputtempqty - item.InputQty;
                                        outputtempqty = item.OutputBalQty;
                                    }
                                    else if (outputtempqty < item.InputQty)
                                    {
                                        item.ReducedQty = outputtempqty;
                                        item.InputBalQty = item.InputQty - outputtempqty;
                                        item.OutputBalQty = decimal.Zero;
                                        item.InputQty = item.InputBalQty;
                                        outputtempqty = item.OutputBalQty;
                                    }
                                    else if (outputtempqty == item.InputQty)
                                    {
                                        item.ReducedQty = item.InputQty;
                                        item.InputBalQty = decimal.Zero;
                                        item.OutputBalQty = decimal.Zero;
                                        outputtempqty = item.OutputBalQty;
                                    }
                                }
                                List<StockValuationReportData> fList = new List<StockValuationReportData>();
                                fList = infilterdList.Where(x => !x.InputBalQty.Equals(decimal.Zero)).ToList();
                                // When the output exceeds all inputs, for example inputs of 10 and
                                // 5 against an output of 25, both rows reach 0 with 10 left over.
                                // Every row is then set to -10, and only the first is added, as a
                                // negative quantity.
                                if (fList.Count == 0)
                                {
                                    if (outputtempqty != decimal.Zero)
                                    {
                                        infilterdList.Select(x =>
                                        {
                                            x.InputBalQty = -outputtempqty;
                                            return x;
                                        }).ToList();
                                        infilterdList.Select(x =>
                                        {
                                            x.InputQty = x.InputBalQty;
                                            return x;
                                        }).ToList();
                                        finalList.Add(infilterdList[0]);
                                    }
                                }
                                else
                                {
                                    finalList.AddRange(fList);
                                }
                            }
                            else
                            {
                                // With no output rows for this product and bin, the input rows are
                                // kept as they are.
                                finalList.AddRange(infilterdList);
                            }
                        }
                        // With no input rows for this product and bin, the first matching output
                        // row is added with its quantity negated, so an output of 4 becomes
                        // InputQty -4.
                        if (infilterdList.Count == 0)
                        {
                            List<StockValuationReportData> fList = new List<StockValuationReportData>();
                            fList = outputFilterList.Where(x => x.Product.Equals(indata) && x.StorageBin.Equals(bin)).ToList();
                            if (fList != null && fList.Count > 0)
                            {

                                fList.Select(x =>
                                {
                                    x.InputBalQty = -x.Qty;
                                    return x;
                                }).ToList();
                                fList.Select(x =>
                                {
                                    x.InputQty = x.InputBalQty;
                                    return x;
                                }).ToList();
                                finalList.Add(fList[0]);
                            }
                        }
                    }
                }
                else
                    return inputFilterList;
            }

            return finalList;
        }


        /// <summary>
        /// Same valuation as GetStkValue but for the whole company: no branch elements are sent,
        /// the company-wise procedure is called, and the helper's company-wise netting is used.
        /// </summary>
        public void GetStkValueCompanyWise(string date, bool openingStockValue)
        {
            XElement xelement = GetCompanyInfoDataXEle();
            List<string> dateList = new List<string>();
            foreach (XElement xele in xelement.Elements())
            {
                if (xele.Attribute("StkValuation") != null)
                {
                    stkValuation = Convert.ToInt32(xele.Attribute("StkValuation").Value);
                    break;
                }
            }
            if (stkValuation == 2)
            {
                XElement xEle = new XElement("ReportData");
                XElement OptionsXEle = new XElement("Options", new XAttribute("AsAtDate", date));
                OptionsXEle.Add(new XAttribute("DateChecking", Convert.ToInt32(openingStockValue)));
                StockValuationFIFOHelper fIFOHelper = new StockValuationFIFOHelper();
                fIFOHelper.InputMenuXELementPreparation(OptionsXEle);
                xEle.Add(OptionsXEle);
                // As in GetStkValue, the two calls differ only in TransType.
                List<StockValuationReportData> inputFilterList = dch.GetReportDataList(SPName.GST_SP_Rpt_FIFO_PurPD_StockValuationCompanyWise.ToString(), xEle, TransType.CC_StockValuation_Inputvalidation_GetList.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();

                List<StockValuationReportData> outputFilterList = dch.GetReportDataList(SPName.GST_SP_Rpt_FIFO_PurPD_StockValuationCompanyWise.ToString(), xEle, TransType.CC_Outward_and_return_GetList.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();

                List<StockValuationReportData> OStockValuesList = new List<StockValuationReportData>();
                if (inputFilterList != null && inputFilterList.Count > 0)
                {
                    // A null output list leaves OStockValuesList empty, so the target field is not
                    // changed.
                    if (outputFilterList != null)
                    {
                        OStockValuesList = new StockValuationFIFOHelper().GetCompanyWiseFinalListDataByBalance(inputFilterList, outputFilterList);
                    }
                    if (OStockValuesList != null && OStockValuesList.Count > 0)
                    {
                        OStockValuesList.Select(x =>
                        {
                            x.Value = x.InputQty * x.Price;
                            return x;
                        }).ToList();
                        // Only one of the two shared fields is written, chosen by the flag.
                        if (openingStockValue)
                            openingStkValue = OStockValuesList.Sum(x => x.Value);
                        else
                            closingStkValue = OStockValuesList.Sum(x => x.Value);
                    }
                }
            }
        }
        /// <summary>
        /// Same netting as GetFinalListData but keyed on product alone with storage bins ignored,
        /// so all input rows of a product are used up in list order against the first output row's
        /// quantity. Products found only in the output list are added once with a negated quantity,
        /// and an empty output list returns the input list unchanged.
        /// </summary>
        public List<StockValuationReportData> GetFinalListDataCompanywiseStockValuation(List<StockValuationReportData> inputFilterList, List<StockValuationReportData> outputFilterList)
        {
            List<StockValuationReportData> finalList = new List<StockValuationReportData>();
            List<string> indatalist = inputFilterList.Select(x => x.Product).Distinct().ToList();
            List<string> outdatalist = outputFilterList.Select(x => x.Product).Distinct().ToList();
            indatalist.AddRange(outdatalist);
            List<string> tempindatalist = indatalist.Distinct().ToList();
            foreach (var indata in tempindatalist)
            {
                if (outputFilterList.Count > 0)
                {
                    List<StockValuationReportData> infilterdList = inputFilterList.Where(x => x.Product.Equals(indata)).ToList();
                    if (infilterdList != null && infilterdList.Count > 0)
                    {
                        List<StockValuationReportData> outfilterdList = outputFilterList.Where(x => x.Product.Equals(indata)).ToList();
                        if (outfilterdList != null && outfilterdList.Count > 0)
                        {
                            // Only the first output row for the product sets the quantity; further
                            // output rows for it are not read.
                            decimal outputqty = outfilterdList[0].Qty;
                            decimal outputtempqty = outputqty;
                            foreach (var item in infilterdList)
                            {
                                if (outputtempqty > item.InputQty)
                                {
                                    item.ReducedQty = item.InputQty;
                                    item.InputBalQty = decimal.Zero;
                                    item.OutputBalQty = outputtempqty - item.InputQty;
                                    outputtempqty = item.OutputBalQty;
                                }
                                else if (outputtempqty < item.InputQty)
                                {
                                    item.ReducedQty = outputtempqty;
                                    item.InputBalQty = item.InputQty - outputtempqty;
                                    item.OutputBalQty = decimal.Zero;
                                    item.InputQty = item.InputBalQty;
                                    outputtempqty = item.OutputBalQty;
                                }
                                else if (outputtempqty == item.InputQty)
                                {
                                    item.ReducedQty = item.InputQty;
                                    item.InputBalQty = decimal.Zero;
                                    item.OutputBalQty = decimal.Zero;
                                    outputtempqty = item.OutputBalQty;
                                }
                            }
                            List<StockValuationReportData> fList = new List<StockValuationReportData>();
                            fList = infilterdList.Where(x => !x.InputBalQty.Equals(decimal.Zero)).ToList();
                            if (fList.Count == 0)
                            {
                                if (outputtempqty != decimal.Zero)
                                {
                                    infilterdList.Select(x =>
                                    {
                                        x.InputBalQty = -outputtempqty;
                                        return x;
                                    }).ToList();
                                    infilterdList.Select(x =>
                                    {
                                        x.InputQty = x.InputBalQty;
                                        return x;
                                    }).ToList();
                                    finalList.Add(infilterdList[0]);
                                }
                            }
                            else
                            {
                                finalList.AddRange(fList);
                            }
                        }
                        else
                        {
                            finalList.AddRange(infilterdList);
                        }
                    }
                    if (infilterdList.Count == 0)
                    {
                        List<StockValuationReportData> fList = new List<StockValuationReportData>();
                        fList = outputFilterList.Where(x => x.Product.Equals(indata)).ToList();
                        if (fList != null && fList.Count > 0)
                        {
                            fList.Select(x =>
                            {
                                x.InputBalQty = -x.Qty;
                                return x;
                            }).ToList();
                            fList.Select(x =>
                            {
                                x.InputQty = x.InputBalQty;
                                return x;
                            }).ToList();
                            finalList.Add(fList[0]);
                        }
                    }
                }
                else
                    return inputFilterList;
            }

            return finalList;
        }
        /// <summary>
        /// Fetches the company settings. When the procedure returns an empty string, the childless
        /// CompanyInfo request element comes back instead, so the valuation methods find no
        /// StkValuation setting.
        /// </summary>
        private XElement GetCompanyInfoDataXEle()
        {
            XElement xele = new XElement("CompanyInfo");

            string result = dch.GetResultFromDataBase(SPName.GST_SP_AdvSet_CompanyInfo.ToString(), xele, TransType.CompanyInfo_Get.ToString());

            if (!string.IsNullOrEmpty(result))
            {
                XElement rowvalues = XElement.Parse(result);

                return rowvalues;
            }
            return xele;
        }
        /// <summary>
        /// Lays incomes and expenses side by side by reusing the row objects of the longer list, so
        /// it changes the source rows in place. Row i gets income i and expense i, and the shorter
        /// side is blank below its last entry. Income amounts are Credit minus Debit and expense
        /// amounts Debit minus Credit; Credit 1200 with Debit 200 gives an income of 1000. If
        /// either list is null, nothing is added.
        /// </summary>
        private void FillReport(List<ProfitAndLossReportData> filterList, List<ProfitAndLossReportData> incomesList, List<ProfitAndLossReportData> expensesList)
        {
            if (incomesList != null && expensesList != null)
            {
                // Equal counts take the expense branch.
                if (incomesList.Count > expensesList.Count)
                {
                    incomesList.Select(x =>
                    {
                        x.IncomesAmount = x.Credit - x.Debit;
                        x.IncomesAmountInCC = x.CreditInCC - x.DebitInCC;
                        return x;
                    }).ToList();
                    filterList.AddRange(incomesList);
                    int index = 0;
                    foreach (var item in filterList)
                    {
                        if (index < expensesList.Count)
                        {
                            item.ExpenseAccount = expensesList[index].AccountName;
                            item.ExpenseAccountGroup = expensesList[index].AccountGroup;
                            item.ExpenseTypeName = expensesList[index].TypeName;
                            item.ExpensesAmount = expensesList[index].Debit - expensesList[index].Credit;
                            item.ExpensesAmountInCC = expensesList[index].DebitInCC - expensesList[index].CreditInCC;
                        }
                        index++;
                    }
                }
                else
                {
                    expensesList.Select(x =>
                    {
                        x.ExpensesAmount = x.Debit - x.Credit;
                        x.ExpensesAmountInCC = x.DebitInCC - x.CreditInCC;
                        return x;
                    }).ToList();
                    filterList.AddRange(expensesList);
                    int index = 0;
                    foreach (var item in filterList)
                    {
                        // Each expense row's own names move to the Expense fields first; the
                        // income names are then cleared and refilled from income i, so rows past
                        // the last income have blank income names.
                        item.ExpenseAccount = item.AccountName;
                        item.ExpenseAccountGroup = item.AccountGroup;
                        item.ExpenseTypeName = item.TypeName;
                        item.TypeName = "";
                        item.AccountName = "";
                        item.AccountGroup = "";
                        if (index < incomesList.Count)
                        {
                            item.AccountName = incomesList[index].AccountName;
                            item.AccountGroup = incomesList[index].AccountGroup;
                            item.TypeName = incomesList[index].TypeName;
                            item.IncomesAmount = incomesList[index].Credit - incomesList[index].Debit;
                            item.IncomesAmountInCC = incomesList[index].CreditInCC - incomesList[index].DebitInCC;
                        }
                        index++;
                    }
                }
            }
        }
        /// <summary>
        /// Sets IsBold on every row whose ExpenseAccount is "Total"; besides the rows from
        /// AddTotalDebitsAndTotalCreditsLine, a data row with that expense name would be marked as
        /// well.
        /// </summary>
        private void MakeTotalRowBold(List<ProfitAndLossReportData> dataList)
        {
            if (dataList != null && dataList.Count > 0)
            {
                List<ProfitAndLossReportData> tList = dataList.Where(x => x.ExpenseAccount.Equals("Total")).ToList();
                if (tList != null && tList.Count > 0)
                {
                    foreach (var item in tList)
                    {
                        item.IsBold = true;
                    }
                }
            }
        }
        /// <summary>
        /// Carries the part-one result to the income side of part two. The C/f row's
        /// ExpensesAmount, set when part one shows a gross profit, becomes the Credit of a B/f row
        /// at index 0, which FillReport later reads as an income amount.
        /// </summary>
        private void AddNetProfitOrLossDataOfIncomesAndExpensesToOIandOE(List<ProfitAndLossReportData> dataList1, ProfitAndLossReportData data)
        {
            ProfitAndLossReportData pTemp = new ProfitAndLossReportData();
            pTemp.AccountName = "Gross Profit/Loss B/f";
            pTemp.Credit = data.ExpensesAmount;
            pTemp.CreditInCC = data.ExpensesAmountInCC;
            dataList1.Insert(0, pTemp);
        }
        /// <summary>
        /// Handles a gross loss the other way round: the C/f row's IncomesAmount becomes the Debit
        /// of a B/f row at index 0, which FillReport turns into an expense amount. Example: incomes
        /// of 500 and expenses of 800 give a C/f income of 300 and a B/f expense of 300 here.
        /// </summary>
        private void AddNetProfitOrLossDataOfIncomesAndExpensesToOIandOExpenses(List<ProfitAndLossReportData> dataList1, ProfitAndLossReportData data)
        {
            ProfitAndLossReportData pTemp = new ProfitAndLossReportData();
            pTemp.AccountName = "Gross Profit/Loss B/f";
            pTemp.Debit = data.IncomesAmount;
            pTemp.DebitInCC = data.IncomesAmountInCC;
            dataList1.Insert(0, pTemp);
        }
        /// <summary>
        /// Sums all four amount columns over the whole list, including any balancing row already
        /// added, and appends the result with "Total" as the expense account name.
        /// </summary>
        private void AddTotalDebitsAndTotalCreditsLine(List<ProfitAndLossReportData> dataList)
        {
            ProfitAndLossReportData pTemp = new ProfitAndLossReportData();
            pTemp.ExpenseAccount = "Total";
            pTemp.IncomesAmount = dataList.Sum(x => x.IncomesAmount);
            pTemp.IncomesAmountInCC = dataList.Sum(x => x.IncomesAmountInCC);
            pTemp.ExpensesAmount = dataList.Sum(x => x.ExpensesAmount);
            pTemp.ExpensesAmountInCC = dataList.Sum(x => x.ExpensesAmountInCC);
            dataList.Add(pTemp);
        }
        /// <summary>
        /// Adds the balancing row for one part, where the difference is incomes minus expenses. A
        /// positive difference goes on the expense side and a negative one, as its absolute value,
        /// on the income side, so both sides end equal. Base and In-CC amounts are placed
        /// separately, so if their signs differ, one row carries names on both sides. Part 1 labels
        /// the row Gross Profit/Loss C/f, and any other part value labels it Net Profit/Loss.
        /// Nothing is added when both differences are zero.
        /// </summary>
        private void GetNetProfitorLoss(List<ProfitAndLossReportData> dataSource, int part)
        {
            decimal balAmount = dataSource.Sum(x => x.ExpensesAmount);
            decimal balAmount1 = dataSource.Sum(x => x.IncomesAmount);
            decimal balAmountinCC = dataSource.Sum(x => x.ExpensesAmountInCC);
            decimal balAmount1inCC = dataSource.Sum(x => x.IncomesAmountInCC);

            // Example: incomes of 1000 and expenses of 700 give 300, placed as ExpensesAmount 300.
            decimal diffAmount = balAmount1 - balAmount;
            decimal diffAmountinCC = balAmount1inCC - balAmountinCC;
            ProfitAndLossReportData pData = new ProfitAndLossReportData();
            if (diffAmount != 0 || diffAmountinCC != 0)
            {
                if (part == 1)
                {
                    pData.Part = 1;
                    if (diffAmount > 0)
                    {
                        pData.ExpenseAccount = "Gross Profit/Loss C/f";
                        pData.ExpensesAmount = diffAmount;
                    }
                    else if (diffAmount < 0)
                    {
                        pData.AccountName = "Gross Profit/Loss C/f";
                        pData.IncomesAmount = Math.Abs(diffAmount);
                    }

                    if (diffAmountinCC > 0)
                    {
                        pData.ExpenseAccount = "Gross Profit/Loss C/f";
                        pData.ExpensesAmountInCC = diffAmountinCC;
                    }
                    else if (diffAmountinCC < 0)
                    {
                        pData.AccountName = "Gross Profit/Loss C/f";
                        pData.IncomesAmountInCC = Math.Abs(diffAmountinCC);
                    }
                    dataSource.Add(pData);
                }
                else
                {
                    pData.Part = 2;
                    if (diffAmount > 0)
                    {
                        pData.ExpenseAccount = "Net Profit/Loss";
                        pData.ExpensesAmount = diffAmount;
                    }
                    else if (diffAmount < 0)
                    {
                        pData.AccountName = "Net Profit/Loss";
                        pData.IncomesAmount = Math.Abs(diffAmount);
                    }

                    if (diffAmountinCC > 0)
                    {
                        pData.ExpenseAccount = "Net Profit/Loss";
                        pData.ExpensesAmountInCC = diffAmountinCC;
                    }
                    else if (diffAmountinCC < 0)
                    {
                        pData.AccountName = "Net Profit/Loss";
                        pData.IncomesAmountInCC = Math.Abs(diffAmountinCC);
                    }
                    dataSource.Add(pData);
                }
            }

        }
        #endregion

        #region ControlSrop Event & Interface Methods

        public int ReportID { get; set; }

        /// <summary>
        /// Fixed answer of 1 for the report interface.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Returns true without running anything; the report itself runs from the View button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer for this menu id with new empty ProfitAndLossReportData
        /// instances.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper npph = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            npph.PrintDesignProcess(new ProfitAndLossReportData(), new ProfitAndLossReportData(), new ProfitAndLossReportData(), PrintMode.Print.ToString());
        }

        /// <summary>
        /// Printing uses the bound grid, the built-in layout and the saved StandardColumns (null
        /// when none were saved), together with the options panel.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(Convert.ToInt32(_menuItemId), this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._reportData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(Convert.ToInt32(_menuItemId), dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._reportData, spOptions);
        }

        /// <summary>
        /// Exports from the view model's _reportDataSource together with the grid, not from
        /// classList.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._reportDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._reportData, spOptions);
        }

        /// <summary>
        /// Emails the exported report through the helper with the same inputs as ExportReport plus
        /// the menu id.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(Convert.ToInt32(_menuItemId), dynamicReport.dgReport, _viewModel._reportDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._reportData, spOptions);
        }

        /// <summary>
        /// Returns true once the helper has stored the grid's current layout against the built-in
        /// columns.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cH = new ConfigHelperForTrans();
            cH.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// Resets both date pickers to the current date and time, then rebuilds the data; View also
        /// calls this when a query yields no rows.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Replaces the view model, so the options panel is rebound to the new report data and the
        /// branch combo is refilled from a freshly fetched branch list, which drops every
        /// selection. The grid is detached from its source before classList is cleared.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProfitAndLossReportViewModel();
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            comboBranch.Text = string.Empty;
            spOptions.DataContext = _viewModel._reportData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Empty, so refreshing does nothing here.
        /// </summary>
        public void RefreshReport()
        {

        }
        #endregion

    }
}
