/*
 * Builds a two-part trading and profit-and-loss report in a WPF user control. The constructor
 * loads the saved report configuration, or falls back to a built-in ten-column layout, and fills
 * the branch picker, which has an "All" entry at index 0. On View, the date range, a fixed set of
 * menu ids and the chosen branches are sent to the database. Opening and closing stock values are
 * then worked out either per branch or company-wide, and the view model turns the result into
 * rows. Those rows are paired side by side into expense and income columns, and gross or net
 * profit/loss rows and total rows are added. Conditions, grouping and formulas are applied before
 * the list is bound to the grid, while the IReport members pass printing, export, email and layout
 * saving to helper classes.
 */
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
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for TradingAndProfitAndLossAccountReportUC.xaml
    /// </summary>
    public partial class TradingAndProfitAndLossAccountReportUC : UserControl, IReport
    {
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Starts as an empty "ColumnsData" element, but ApplyingConfiguration replaces it with a
        /// "Columns" element. That element holds every configured standard column that has a
        /// ColumnColor child, and it is later passed to AssignCellStyle on each View.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        MenuItemId _menuItemId;
        ProfitAndLossReportViewModel _viewModel;
        /// <summary>
        /// The rows currently bound to the grid. It is the same list object given to ItemsSource,
        /// so ClearReportData empties the bound list itself.
        /// </summary>
        List<ProfitAndLossReportData> classList;
        Dictionary<string, string> filterDict;
        List<TextBox> textBoxesList;
        MSGHelper msh;
        ConfigurationHelper ch;
        /// <summary>
        /// The saved StandardColumns element. It stays null when the configuration has none, and it
        /// is passed as is to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Assigned only when the saved FormulaColumn element has children; while it is null the
        /// per-row formula step of View is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys from the saved GroupByKeys element; grouping runs only when valuesList is
        /// also non-empty.
        /// </summary>
        List<string> keysList;
        PartyMstData Branchdata;
        List<string> valuesList;
        ListHelper lh;
        /// <summary>
        /// Saved filter conditions; an empty list means rows are shown without filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        ReportConfigGroupByHelper gbh;
        DataConnHelper dch;
        /// <summary>
        /// The stock valuation method read from the company info record. Only the value 2 makes the
        /// stock methods compute FIFO values. It is reset to 0 at the start of each View and passed
        /// to the view model with the two stock values.
        /// </summary>
        int stkValuation = 0;
        ResourceDictionary MyStyle;
        /// <summary>
        /// Sum of InputQty * Price over the FIFO rows as at the From date; it stays zero unless
        /// valuation method 2 returns rows.
        /// </summary>
        Decimal openingStkValue;
        /// <summary>
        /// Same sum as at the To date; the closing counterpart of openingStkValue.
        /// </summary>
        Decimal closingStkValue;

        /// <summary>
        /// The order of the set-up steps matters. BranchList must be loaded before
        /// GetComboCheckBoxBranchList copies it, and userRequiredColumnsList must be loaded before
        /// ApplyingConfiguration merges it with the column list. Tag is assigned after
        /// ApplyingConfiguration, so it receives the rebuilt "Columns" element rather than the
        /// initial one.
        /// </summary>
        public TradingAndProfitAndLossAccountReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            // The grid's row style is taken from a resource dictionary in the RalbeFen assembly,
            // loaded through a pack URI.
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            (dynamicReport.dgReport.View as DevExpTableView).RowStyle = (Style)MyStyle["DataGridRowBoldStyle"];

            // This menu id is the one later given to the print design and print helpers.
            _menuItemId = MenuItemId.TradingAndProfitAndLossAccountReport;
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

            openingStkValue = Decimal.Zero;
            closingStkValue = Decimal.Zero;

            // The options panel is bound to the view model's report data object, which View later
            // reads for FromDate and ToDate.
            spOptions.DataContext = _viewModel._reportData;
            // These are the columns the user chose for this menu; every column-building call
            // merges them with either the saved or the built-in columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            dynamicReport.Tag = _fmData;
            // The ComboCheckBoxBranchList built on the next line copies BranchList, so BranchList
            // has to be set first.
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            ApplyingConfiguration();
            Loaded += TradingAndProfitAndLossAccountReportUC_Loaded;
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// This constructor does not load the XAML and creates no helpers or lists, so every field
        /// keeps its default value.
        /// </summary>
        public TradingAndProfitAndLossAccountReportUC()
        {
        }

        private void TradingAndProfitAndLossAccountReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Numbers the rows from 1. For example, the row at index 0 gets the header "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Puts an "All" entry with id 0 first and then one entry per branch in BranchList order.
        /// For example, two branches give three entries. Both View and GetStkValue read index 0 to
        /// decide whether "All" is ticked.
        /// </summary>
        private List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            List<ReportSelectionCommonMstData> commonList = new List<ReportSelectionCommonMstData>();

            commonList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData data in _viewModel.BranchList)
            {
                ReportSelectionCommonMstData singleItem = new ReportSelectionCommonMstData(data.Id, data.Name);
                commonList.Add(singleItem);
            }
            return commonList;
        }
        /// <summary>
        /// Walks the children of the saved configuration. StandardColumns adds grid columns and
        /// collects the colored ones, FormulaColumn sets FormulaEle, GroupByData fills the key and
        /// value lists, and Conditions fills conditionsList. When the configuration is null or
        /// empty, the built-in columns are used instead. When it has children but no
        /// StandardColumns element, no columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement elem = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");

            if (elem != null && elem.HasElements == true)
            {
                foreach (XElement xele in elem.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element("StandardColumns") returns the first element with that name,
                        // which is the one being visited when the name occurs only once.
                        XElement configTempColsEle = elem.Element("StandardColumns");
                        configColumnsListXEle = configTempColsEle;
                        if (configTempColsEle != null && configTempColsEle.HasElements == true)
                        {
                            // The saved columns, merged with the user's required columns, become
                            // the grid columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configTempColsEle.Elements().ToList()));

                            foreach (XElement x in configTempColsEle.Elements())
                            {
                                // Only columns that carry a ColumnColor child are kept for cell
                                // styling.
                                if (x.Element("ColumnColor") != null && x.HasElements)
                                {
                                    colorsColumnXEle.Add(x);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in layout. The two Elements() calls step from the root to
                            // StandardColumns and then to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement tempXele = elem.Element("FormulaColumn");
                        if (tempXele != null && tempXele.HasElements == true)
                        {
                            FormulaEle = tempXele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child of
                        // GroupByData is ignored.
                        foreach (XElement xeleGroup in xele.Elements())
                        {
                            if (xeleGroup.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xeleGroup);
                            }
                            else if (xeleGroup.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xeleGroup);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // Any later Conditions element replaces the list built from an earlier
                        // one.
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses the built-in layout of ten columns each time it is called, so every caller gets
        /// its own tree. Columns with RNo 0 to 4 are the expense side and RNo 5 to 9 are the income
        /// side. Account name and amount are visible on each side, while group, type and the InCC
        /// amounts are hidden. The four amount columns have totals enabled.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            String str = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='ExpenseAccountGroup' ColumnName='Expense Acc Group' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' /><Column RNo='1' Binding='ExpenseTypeName' ColumnName='Expense Acc Type' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' /><Column RNo='2' Binding='ExpenseAccount' ColumnName='Expense Acc' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='3' Binding='ExpensesAmount' ColumnName='Expense Amt' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='4' Binding='ExpensesAmountInCC' ColumnName='Expense Amt In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='AccountGroup' ColumnName='Income Acc Group' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' /><Column RNo='6' Binding='TypeName' ColumnName='Income Acc Type' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' /><Column RNo='7' Binding='AccountName' ColumnName='Income Acc' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='8' Binding='IncomesAmount' ColumnName='Income Amt' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='9' Binding='IncomesAmountInCC' ColumnName='Income Amt In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(str);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Pivot merges the user's required columns with the built-in layout and does not use the
        /// saved StandardColumns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._reportData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same built-in columns as Pivot and passes an empty
            // ProfitAndLossReportData as the row prototype.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._reportData, GetColumnXElementList(), FormulaEle, new ProfitAndLossReportData());
        }

        /// <summary>
        /// Runs the whole View pipeline. It validates the dates and branches, queries the report,
        /// computes the stock values, builds part one (income against expense types) and part two
        /// (direct against indirect expenses) with their profit/loss and total rows, then filters,
        /// groups, applies formulas and binds. Any exception is shown as a warning message and not
        /// rethrown.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            try
            {
                // The stock values are assigned only when FIFO rows come back. Without this reset,
                // values from an earlier View would carry into a run that finds none.
                stkValuation = 0;
                openingStkValue = Decimal.Zero;
                closingStkValue = Decimal.Zero;

                // Column cell styles are reapplied from the colored columns on every View.
                ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);

                // The ticked entries, which may include the "All" entry at index 0.
                List<ReportSelectionCommonMstData> selBranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
                if (_viewModel._reportData.FromDate != null && _viewModel._reportData.ToDate != null)
                {
                    string tempXeleStr = string.Empty;
                    if (selBranchList != null && selBranchList.Count > 0)
                    {
                        // The request has the shape ReportData > Options(FromDate, ToDate,
                        // InputMenuData...) plus one BranchData element per branch.
                        XElement tempXele = new XElement("ReportData");

                        XElement tempEle = new XElement("Options", new XAttribute("FromDate", _viewModel._reportData.FromDate), new XAttribute("ToDate", _viewModel._reportData.ToDate));

                        // Seventeen InputMenuData entries follow, each giving one menu id as an
                        // integer; the list is the same on every run.
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.ArrangeAccountList))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.DefineAccounts))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.DefineAccountGroup))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.DefineAccountType))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.SalesReturn))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.SalesInvoice))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.PurchaseReturn))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.PurchaseInvoice))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.InventoryAdjustment))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.PaymentVoucher))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.ReceiptVoucher))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.JournalVoucher))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.OpeningBalance))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.ExpiryBatchList))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.ExpiryBatch2NormalBatchTransfer))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.ProductBatchAdjustment))));
                        tempEle.Add(new XElement("InputMenuData", new XAttribute("MenuId", Convert.ToInt32(MenuItemId.StorageBinMerging))));
                        tempXele.Add(tempEle);
                        //Branch based
                        if (_viewModel.ComboCheckBoxBranchList[0].Selected == true)
                        {
                            // When "All" is ticked, every branch in BranchList is sent and the
                            // other ticks are ignored.
                            List<CommonMstData> tempBranchList = _viewModel.BranchList.Cast<CommonMstData>().ToList();
                            foreach (CommonMstData tempData in tempBranchList)
                            {
                                XElement tempXEle = new XElement("BranchData", new XAttribute("BranchId", tempData.Id));
                                tempXele.Add(tempXEle);
                            }
                        }
                        else
                        {
                            // Otherwise only the ticked branches are sent; "All" cannot be among
                            // them here because index 0 was not selected.
                            foreach (ReportSelectionCommonMstData xele in selBranchList)
                            {
                                XElement tempXEle = new XElement("BranchData", new XAttribute("BranchId", xele.Id));
                                tempXele.Add(tempXEle);
                            }
                        }
                        // The stored procedure returns the report as an XML string; an empty
                        // result clears the report further down.
                        tempXeleStr = dch.GetResultFromDataBase(SPName.spReports.ToString(), tempXele, TransType.TradingAndProfitAndLossAccountReport.ToString());
                        // The company-wide option computes stock across the company without branch
                        // filtering; otherwise only the requested branches are used. In both paths
                        // the From date gives the opening value and the To date gives the closing
                        // value.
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

                        // Both stock values must already be set at this point, because
                        // GetReportDataList receives them with stkValuation.
                        if (!string.IsNullOrEmpty(tempXeleStr))
                        {
                            XElement elem = XElement.Parse(tempXeleStr);
                            // The view model builds the account rows from the XML together with
                            // the stock valuation method and stock values.
                            List<ProfitAndLossReportData> mainList = _viewModel.GetReportDataList(elem, stkValuation, closingStkValue, openingStkValue);

                            if (mainList != null && mainList.Count > 0)
                            {
                                // Expenditure, Expenses and CostOfRevenue rows form the expense
                                // side of part one.
                                List<ProfitAndLossReportData> filterListWithExpenses = mainList.Where(x => x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.Expenditure))
                                || x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.Expenses)) || x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.CostOfRevenue))).ToList();

                                // Revenue, DirectIncome and InDirectIncome rows form the income
                                // side of part one. A row whose type is in none of the eight types
                                // listed here is not shown.
                                List<ProfitAndLossReportData> filterListWithIncomes = mainList.Where(x => x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.Revenue))
                                || x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.DirectIncome)) || x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.InDirectIncome))).ToList();

                                // Direct and indirect expenses are the two sides of part two.
                                List<ProfitAndLossReportData> filterListWithDirectExpenses = mainList.Where(x => x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.DirectExpenses))).ToList();

                                List<ProfitAndLossReportData> filterListWithIndirectExpenses = mainList.Where(x => x.AccountTypeId.Equals(Convert.ToInt32(MstTypeId.InDirectExpenses))).ToList();

                                // Part one goes in listWithOIandOE and part two in listWithOI.
                                List<ProfitAndLossReportData> listWithOIandOE = new List<ProfitAndLossReportData>();
                                List<ProfitAndLossReportData> listWithOI = new List<ProfitAndLossReportData>();

                                FillReport(listWithOIandOE, filterListWithIncomes, filterListWithExpenses);
                                // The count is taken before GetNetProfitorLoss so its growth shows
                                // whether a C/f row was added. For example, 5 paired rows that
                                // become 6 mean row 6 is the gross row.
                                int partOneRowCount = listWithOIandOE.Count;
                                GetNetProfitorLoss(listWithOIandOE, 1);
                                ProfitAndLossReportData grossData = listWithOIandOE.Count > partOneRowCount ? listWithOIandOE[listWithOIandOE.Count - 1] : new ProfitAndLossReportData();
                                // The gross C/f row of part one is carried forward. Its
                                // expense-side amount becomes a credit B/f row at the top of the
                                // direct list, and its income-side amount becomes a debit B/f row
                                // at the top of the indirect list. When both differences are zero,
                                // no C/f row is added, and zero amounts are carried forward
                                // instead.
                                AddNetProfitOrLossDataOfIncomesAndExpensesToOIandOE(filterListWithDirectExpenses, grossData);

                                AddNetProfitOrLossDataOfIncomesAndExpensesToOIandOExpenses(filterListWithIndirectExpenses, grossData);

                                // In this call the direct list fills the incomes parameter and the
                                // indirect list fills the expenses parameter. As a result, the B/f
                                // row with a credit becomes an income amount (Credit - Debit), and
                                // the B/f row with a debit becomes an expense amount (Debit -
                                // Credit).
                                FillReport(listWithOI, filterListWithDirectExpenses, filterListWithIndirectExpenses);

                                // Part two's balancing row is labelled "Net Profit/Loss".
                                GetNetProfitorLoss(listWithOI, 2);

                                // Totals are added after the profit/loss rows so that they include
                                // them. For example, incomes of 100 and expenses of 70 give a C/f
                                // expense of 30, and both totals become 100.
                                AddTotalDebitsAndTotalCreditsLine(listWithOIandOE);
                                AddTotalDebitsAndTotalCreditsLine(listWithOI);

                                // An empty row separates part one from part two in the combined
                                // list.
                                listWithOIandOE.Add(new ProfitAndLossReportData());

                                List<ProfitAndLossReportData> tempList = new List<ProfitAndLossReportData>();

                                tempList.AddRange(listWithOIandOE);
                                tempList.AddRange(listWithOI);

                                // Conditions filter the combined list, which includes the
                                // profit/loss, total and separator rows.
                                if (conditionsList.Count > 0)
                                {
                                    tempList = gbh.GetConditionsDataList(tempList, conditionsList).Cast<ProfitAndLossReportData>().ToList();
                                }

                                // Grouping needs a non-empty values list; keys alone do nothing.
                                if (keysList != null && valuesList != null && valuesList.Count > 0)
                                {
                                    tempList = gbh.GroupingTheGivenListByUsingKeysAndValues(tempList, keysList, valuesList, new ProfitAndLossReportData()).Cast<ProfitAndLossReportData>().ToList();
                                }

                                if (FormulaEle != null)
                                {
                                    // ToList forces the Select, so the formula is applied to each
                                    // row in place. The list it returns is not used.
                                    tempList.Select(x =>
                                    {
                                        ch.GetFormulaXeleData(x, FormulaEle);
                                        return x;
                                    }).ToList();
                                }
                                // Bind the processed dataList
                                classList = tempList;
                                // The grid's total summary is refreshed after the new list is
                                // bound and the total rows are marked.
                                dynamicReport.dgReport.ItemsSource = classList;
                                // Sets IsBold on the rows whose ExpenseAccount is "Total".
                                MakeTotalRowBold(tempList);
                                dynamicReport.dgReport.UpdateTotalSummary();

                            }
                            else
                            {
                                // An empty row list resets the dates to today and rebuilds the
                                // view model, which also drops the branch selection.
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
                        // Nothing is queried when no branch is ticked.
                        msh.MessageBox(MessageType.Warning, "Please Select atleast one branch.");
                    }
                }
                else
                {
                    // The date pickers decide which warning is shown: both dates missing, only
                    // From missing, or otherwise To missing.
                    if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                    {
                        msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                        return;
                    }
                    if (dpFromDate.SelectedDate == null)
                    {
                        msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the database calls, XML parsing or the helpers end up here and are
                // shown as a warning.
                msh.MessageBox(MessageType.Warning, ex.Message);
            }
        }

        /// <summary>
        /// Computes one FIFO stock value for the chosen branches. The valuation method is taken
        /// from the first child of the company info that has a StkValuation attribute. Only method
        /// 2 queries the inputs and outputs, matches them by balance and sums InputQty * Price. The
        /// sum goes into openingStkValue when openingStockValue is true, otherwise into
        /// closingStkValue.
        /// </summary>
        public void GetStkValue(List<ReportSelectionCommonMstData> selBranchList, String date, Boolean openingStockValue)
        {
            XElement xeleCmpny = GetCompanyInfoDataXEle();
            List<string> tempNamesList = new List<string>();

            foreach (XElement xeleInternal in xeleCmpny.Elements())
            {
                if (xeleInternal.Attribute("StkValuation") != null)
                {
                    stkValuation = Convert.ToInt32(xeleInternal.Attribute("StkValuation").Value);
                    break;
                }
            }
            // Any method other than 2 leaves both stock values at their current value, which is
            // zero after the reset in View.
            if (stkValuation == 2)
            {
                XElement tempXele = new XElement("ReportData");

                XElement tempEle = new XElement("Options", new XAttribute("AsAtDate", date));
                // Convert.ToInt32 of the flag sends 1 for the opening date and 0 for the closing
                // date.
                tempEle.SetAttributeValue("DateChecking", Convert.ToInt32(openingStockValue));
                // The FIFO helper adds its own entries to Options before the branches are added.
                new StockValuationFIFOHelper().InputMenuXELementPreparation(tempEle);

                // Under "All", stock uses the user's branch list, as the main report query does.
                if (_viewModel.ComboCheckBoxBranchList[0].Selected == true)
                {
                    // The same branch rule as the main query applies: "All" sends every branch in
                    // BranchList.
                    foreach (CommonMstData data in _viewModel.BranchList)
                    {
                        XElement tempXEle = new XElement("OptionsData", new XAttribute("BranchId", data.Id));
                        tempEle.Add(tempXEle);
                    }
                    tempXele.Add(tempEle);
                }
                else
                {
                    foreach (ReportSelectionCommonMstData xele in selBranchList)
                    {
                        XElement tempXEle = new XElement("OptionsData", new XAttribute("BranchId", xele.Id));
                        tempEle.Add(tempXEle);
                    }
                    tempXele.Add(tempEle);
                }
                // The same request is sent twice: once to spReports for the input rows and once to
                // spGetOutPutOfFIFO for the output rows.
                List<StockValuationReportData> inputFilterList = dch.GetReportDataList(SPName.spReports.ToString(), tempXele, TransType.StockValuationFIFO.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
                List<StockValuationReportData> outputFilterList = dch.GetReportDataList(SPName.spGetOutPutOfFIFO.ToString(), tempXele, TransType.StockValuationFIFO_OutputList.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
                List<StockValuationReportData> finalList = new List<StockValuationReportData>();
                if (inputFilterList != null && inputFilterList.Count > 0)
                {
                    if (outputFilterList != null)
                    {
                        // When the output list is null, finalList stays empty and neither stock
                        // value is assigned.
                        finalList = new StockValuationFIFOHelper().GetFinalListDataByBalance(inputFilterList, outputFilterList);
                    }
                    if (finalList != null && finalList.Count > 0)
                    {
                        // Value is each remaining row's quantity times its price. For example, 10
                        // * 2.5 = 25, and the sum of those values becomes the stock value.
                        finalList.Select(x => { x.Value = x.InputQty * x.Price; return x; }).ToList();
                        if (openingStockValue)
                            openingStkValue = finalList.Sum(x => x.Value);
                        else
                            closingStkValue = finalList.Sum(x => x.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Matches outputs against inputs for each product and storage bin in FIFO order and
        /// returns the rows that still hold stock. For example, with inputs of 10 and 5 and an
        /// output of 12, the first row is used up and 2 remains. The second row then keeps 3, so
        /// InputQty becomes 3 and only that row is returned. Outputs with no input left appear as
        /// negative rows.
        /// </summary>
        public List<StockValuationReportData> GetFinalListData(List<StockValuationReportData> inputFilterList, List<StockValuationReportData> outputFilterList)
        {
            List<StockValuationReportData> tempFinalList = new List<StockValuationReportData>();
            // Bins are taken from the inputs only, so an output in a bin that has no inputs is
            // never visited.
            List<String> binList = inputFilterList.Select(x => x.StorageBin).Distinct().ToList();
            List<String> inProductList = inputFilterList.Select(x => x.Product).Distinct().ToList();

            List<String> outProductList = outputFilterList.Select(x => x.Product).Distinct().ToList();
            inProductList.AddRange(outProductList);

            List<string> productList = inProductList.Distinct().ToList();
            foreach (string indata in productList)
            {
                // When there are no outputs at all, the input list is returned unchanged on the
                // first product. When there are no products, the empty result list is returned.
                if (outputFilterList.Count > 0)
                {
                    foreach (string bin in binList)
                    {
                        List<StockValuationReportData> tempIntList = inputFilterList.Where(x => x.Product.Equals(indata) && x.StorageBin.Equals(bin)).ToList();
                        if (tempIntList != null && tempIntList.Count > 0)
                        {
                            List<StockValuationReportData> tempOutList = outputFilterList.Where(x => x.Product.Equals(indata) && x.StorageBin.Equals(bin)).ToList();
                            if (tempOutList != null && tempOutList.Count > 0)
                            {
                                // Only the first matching output row's Qty is used as the amount
                                // to consume.
                                decimal outputtempqty = tempOutList[0].Qty;
                                foreach (StockValuationReportData data in tempIntList)
                                {
                                    // The output is larger than this input, so the row is used up
                                    // and the remainder moves on to the next row.
                                    if (outputtempqty > data.InputQty)
                                    {
                                        data.ReducedQty = data.InputQty;
                                        data.InputBalQty = Decimal.Zero;
                                        data.OutputBalQty = outputtempqty - data.InputQty;
                                        outputtempqty = data.OutputBalQty;
                                    }
                                    else if (outputtempqty < data.InputQty)
                                    {
                                        // The input is larger, so the remaining output is used up.
                                        // InputQty is overwritten with the balance, so the later
                                        // Value uses only what is left.
                                        data.ReducedQty = outputtempqty;
                                        data.InputBalQty = data.InputQty - outputtempqty;
                                        data.OutputBalQty = Decimal.Zero;
                                        data.InputQty = data.InputBalQty;
                                        outputtempqty = data.OutputBalQty;
                                    }
                                    else if (outputtempqty == data.InputQty)
                                    {
                                        // An exact match uses up both sides. Each later row then
                                        // falls into the smaller-output branch with 0 to consume
                                        // and keeps its full quantity.
                                        data.ReducedQty = data.InputQty;
                                        data.InputBalQty = Decimal.Zero;
                                        data.OutputBalQty = Decimal.Zero;
                                        outputtempqty = data.OutputBalQty;
                                    }
                                }

                                List<StockValuationReportData> tempFinalData123 = new List<StockValuationReportData>();

                                tempFinalData123 = tempIntList.Where(x => !x.InputBalQty.Equals(Decimal.Zero)).ToList();

                                // Every input row is used up. If output is still left, as when
                                // inputs of 5 meet an output of 8, all rows are set to -3. Only
                                // the first row is added, so the result shows negative stock of 3.
                                if (tempFinalData123.Count == 0)
                                {
                                    //Output Only
                                    if (outputtempqty != Decimal.Zero)
                                    {
                                        tempIntList.Select(x =>
                                        {
                                            x.InputBalQty = (-outputtempqty);
                                            return x;
                                        }).ToList();

                                        tempIntList.Select(x =>
                                        {
                                            x.InputQty = x.InputBalQty;
                                            return x;
                                        }).ToList();

                                        tempFinalList.Add(tempIntList[0]);
                                    }
                                }
                                else
                                {
                                    //normal Output
                                    tempFinalList.AddRange(tempFinalData123);
                                }
                            }
                            else
                            {
                                // A product and bin with inputs but no outputs keep all their
                                // input rows as they are.
                                tempFinalList.AddRange(tempIntList);
                            }
                        }
                        // A product with no inputs in this bin takes its outputs as negative
                        // stock. For example, a Qty of 4 becomes InputQty -4, and only the first
                        // output row is added.
                        if (tempIntList.Count == 0)
                        {
                            List<StockValuationReportData> tempOutList = outputFilterList.Where(x => x.Product.Equals(indata) && x.StorageBin.Equals(bin)).ToList();
                            if (tempOutList != null && tempOutList.Count > 0)
                            {
                                tempOutList.Select(x =>
                                {
                                    x.InputBalQty = (-x.Qty);
                                    return x;
                                }).ToList();

                                tempOutList.Select(x =>
                                {
                                    x.InputQty = x.InputBalQty;
                                    return x;
                                }).ToList();

                                tempFinalList.Add(tempOutList[0]);
                            }
                        }
                    }
                }
                else
                {
                    return inputFilterList;
                }
            }
            return tempFinalList;
        }

        /// <summary>
        /// Works like GetStkValue but without branch elements. Both lists come from one
        /// company-wide stored procedure, told apart by trans type, and are matched by the
        /// company-wide balance helper. The result lands in openingStkValue or closingStkValue in
        /// the same way.
        /// </summary>
        public void GetStkValueCompanyWise(String date, Boolean openingStockValue)
        {
            XElement xeleCmpny = GetCompanyInfoDataXEle();
            List<string> tempNamesList = new List<string>();

            foreach (XElement xeleInternal in xeleCmpny.Elements())
            {
                if (xeleInternal.Attribute("StkValuation") != null)
                {
                    stkValuation = Convert.ToInt32(xeleInternal.Attribute("StkValuation").Value);
                    break;
                }
            }
            // Valuation methods other than 2 leave the stock values untouched.
            if (stkValuation == 2)
            {
                XElement tempXele = new XElement("ReportData");

                XElement tempEle = new XElement("Options", new XAttribute("AsAtDate", date));
                // Sends 1 for the opening date and 0 for the closing date, as in the per-branch
                // version.
                tempEle.SetAttributeValue("DateChecking", Convert.ToInt32(openingStockValue));
                new StockValuationFIFOHelper().InputMenuXELementPreparation(tempEle);

                tempXele.Add(tempEle);
                // The input and output lists come from the same stored procedure and differ only
                // in the trans type.
                List<StockValuationReportData> inputFilterList = dch.GetReportDataList(SPName.spGetCompnyWiseDataOfStockValuationFIFO.ToString(), tempXele, TransType.StockValuationFIFO.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();
                List<StockValuationReportData> outputFilterList = dch.GetReportDataList(SPName.spGetCompnyWiseDataOfStockValuationFIFO.ToString(), tempXele, TransType.StockValuationFIFO_OutputList.ToString(), new StockValuationReportData()).Cast<StockValuationReportData>().ToList();

                List<StockValuationReportData> finalList = new List<StockValuationReportData>();

                if (inputFilterList != null && inputFilterList.Count > 0)
                {
                    if (outputFilterList != null)
                    {
                        finalList = new StockValuationFIFOHelper().GetCompanyWiseFinalListDataByBalance(inputFilterList, outputFilterList);
                    }
                    if (finalList != null && finalList.Count > 0)
                    {
                        // Value is InputQty * Price on the remaining rows, and the sum becomes the
                        // stock value for this date.
                        finalList.Select(x => { x.Value = x.InputQty * x.Price; return x; }).ToList();
                        if (openingStockValue)
                            openingStkValue = finalList.Sum(x => x.Value);
                        else
                            closingStkValue = finalList.Sum(x => x.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Does the same FIFO matching as GetFinalListData, but per product across all bins. For
        /// example, inputs of 4 and 6 against an output of 7 leave a single row holding 3.
        /// </summary>
        public List<StockValuationReportData> GetFinalListDataCompanywiseStockValuation(List<StockValuationReportData> inputFilterList, List<StockValuationReportData> outputFilterList)
        {
            List<StockValuationReportData> tempFinalList = new List<StockValuationReportData>();

            List<String> inProductList = inputFilterList.Select(x => x.Product).Distinct().ToList();

            List<String> outProductList = outputFilterList.Select(x => x.Product).Distinct().ToList();
            inProductList.AddRange(outProductList);

            List<string> productList = inProductList.Distinct().ToList();
            foreach (string indata in productList)
            {
                // With an empty output list, the inputs are returned unchanged.
                if (outputFilterList.Count > 0)
                {
                    List<StockValuationReportData> tempIntList = inputFilterList.Where(x => x.Product.Equals(indata)).ToList();
                    if (tempIntList != null && tempIntList.Count > 0)
                    {
                        List<StockValuationReportData> tempOutList = outputFilterList.Where(x => x.Product.Equals(indata)).ToList();
                        if (tempOutList != null && tempOutList.Count > 0)
                        {
                            // Only the first output row's Qty for the product is consumed.
                            decimal outputtempqty = tempOutList[0].Qty;
                            foreach (StockValuationReportData data in tempIntList)
                            {
                                if (outputtempqty > data.InputQty)
                                {
                                    data.ReducedQty = data.InputQty;
                                    data.InputBalQty = Decimal.Zero;
                                    data.OutputBalQty = outputtempqty - data.InputQty;
                                    outputtempqty = data.OutputBalQty;
                                }
                                else if (outputtempqty < data.InputQty)
                                {
                                    data.ReducedQty = outputtempqty;
                                    data.InputBalQty = data.InputQty - outputtempqty;
                                    data.OutputBalQty = Decimal.Zero;
                                    // InputQty is replaced by the remaining balance, so the stock
                                    // value counts only the unconsumed part.
                                    data.InputQty = data.InputBalQty;
                                    outputtempqty = data.OutputBalQty;
                                }
                                else if (outputtempqty == data.InputQty)
                                {
                                    data.ReducedQty = data.InputQty;
                                    data.InputBalQty = Decimal.Zero;
                                    data.OutputBalQty = Decimal.Zero;
                                    outputtempqty = data.OutputBalQty;
                                }
                            }

                            List<StockValuationReportData> tempFinalData123 = new List<StockValuationReportData>();

                            tempFinalData123 = tempIntList.Where(x => !x.InputBalQty.Equals(Decimal.Zero)).ToList();

                            // All input used up: any leftover output becomes a single negative
                            // row.
                            if (tempFinalData123.Count == 0)
                            {
                                //Output Only
                                if (outputtempqty != Decimal.Zero)
                                {
                                    tempIntList.Select(x =>
                                    {
                                        x.InputBalQty = (-outputtempqty);
                                        return x;
                                    }).ToList();

                                    tempIntList.Select(x =>
                                    {
                                        x.InputQty = x.InputBalQty;
                                        return x;
                                    }).ToList();

                                    tempFinalList.Add(tempIntList[0]);
                                }
                            }
                            else
                            {
                                //normal Output
                                tempFinalList.AddRange(tempFinalData123);
                            }
                        }
                        else
                        {
                            // A product with no outputs keeps every input row.
                            tempFinalList.AddRange(tempIntList);
                        }
                    }
                    // A product found only in the outputs is reported as negative stock from its
                    // first output row.
                    if (tempIntList.Count == 0)
                    {
                        List<StockValuationReportData> tempOutList = outputFilterList.Where(x => x.Product.Equals(indata)).ToList();
                        if (tempOutList != null && tempOutList.Count > 0)
                        {
                            tempOutList.Select(x =>
                            {
                                x.InputBalQty = (-x.Qty);
                                return x;
                            }).ToList();

                            tempOutList.Select(x =>
                            {
                                x.InputQty = x.InputBalQty;
                                return x;
                            }).ToList();

                            tempFinalList.Add(tempOutList[0]);
                        }
                    }
                }
                else
                {
                    return inputFilterList;
                }
            }
            return tempFinalList;
        }

        /// <summary>
        /// Reads the company record as XML. An empty result returns the request element, which has
        /// no children, so callers find no StkValuation attribute.
        /// </summary>
        private XElement GetCompanyInfoDataXEle()
        {
            XElement elem = new XElement("CompanyInfo");
            string temp = dch.GetResultFromDataBase(SPName.spCompMst.ToString(), elem, TransType.Select.ToString());
            if (!string.IsNullOrEmpty(temp))
            {
                return XElement.Parse(temp);
            }
            else
                return elem;
        }

        /// <summary>
        /// Pairs two lists row by row into filterList. The longer list supplies the row objects,
        /// which are changed in place. Income amounts are Credit - Debit and expense amounts are
        /// Debit - Credit. For example, 3 incomes and 2 expenses give 3 rows, and the third has no
        /// expense. When either list is null, nothing is added.
        /// </summary>
        private void FillReport(List<ProfitAndLossReportData> filterList, List<ProfitAndLossReportData> incomesList, List<ProfitAndLossReportData> expensesList)
        {
            if (incomesList != null && expensesList != null)
            {
                // When the counts are equal, the expense rows are used as the row objects.
                if (incomesList.Count > expensesList.Count)
                {
                    incomesList.Select(x =>
                    {
                        x.IncomesAmount = x.Credit - x.Debit;
                        x.IncomesAmountInCC = x.CreditInCC - x.DebitInCC;
                        return x;
                    }).ToList();
                    // The income rows themselves are added, so the expense fields below are
                    // written into them.
                    filterList.AddRange(incomesList);
                    int tempInt = 0;
                    foreach (ProfitAndLossReportData data in filterList)
                    {
                        if (tempInt < expensesList.Count)
                        {
                            data.ExpenseAccount = expensesList[tempInt].AccountName;
                            data.ExpenseAccountGroup = expensesList[tempInt].AccountGroup;
                            data.ExpenseTypeName = expensesList[tempInt].TypeName;
                            data.ExpensesAmount = expensesList[tempInt].Debit - expensesList[tempInt].Credit;
                            data.ExpensesAmountInCC = expensesList[tempInt].DebitInCC - expensesList[tempInt].CreditInCC;
                        }
                        tempInt++;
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
                    // The expense rows themselves are added, and their account fields move to the
                    // Expense* properties.
                    filterList.AddRange(expensesList);
                    int tempInt = 0;
                    foreach (ProfitAndLossReportData data in filterList)
                    {
                        data.ExpenseAccount = data.AccountName;
                        data.ExpenseAccountGroup = data.AccountGroup;
                        data.ExpenseTypeName = data.TypeName;

                        // The income-side text is cleared so that rows beyond the income count do
                        // not show the expense account as an income account.
                        data.TypeName = "";
                        data.AccountName = "";
                        data.AccountGroup = "";
                        if (tempInt < incomesList.Count)
                        {
                            data.AccountName = incomesList[tempInt].AccountName;
                            data.AccountGroup = incomesList[tempInt].AccountGroup;
                            data.TypeName = incomesList[tempInt].TypeName;
                            data.IncomesAmount = incomesList[tempInt].Credit - incomesList[tempInt].Debit;
                            data.IncomesAmountInCC = incomesList[tempInt].CreditInCC - incomesList[tempInt].DebitInCC;
                        }
                        tempInt++;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the rows added by AddTotalDebitsAndTotalCreditsLine, which are found by the exact
        /// text "Total" in ExpenseAccount.
        /// </summary>
        private void MakeTotalRowBold(List<ProfitAndLossReportData> dataList)
        {
            if (dataList != null && dataList.Count > 0)
            {
                List<ProfitAndLossReportData> tempDataList = dataList.Where(x => x.ExpenseAccount.Equals("Total")).ToList();
                if (tempDataList != null && tempDataList.Count > 0)
                {
                    foreach (ProfitAndLossReportData data in tempDataList)
                    {
                        data.IsBold = true;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the B/f row at index 0, so FillReport pairs it first. The gross row's
        /// expense-side amount becomes this row's Credit.
        /// </summary>
        private void AddNetProfitOrLossDataOfIncomesAndExpensesToOIandOE(List<ProfitAndLossReportData> dataList1, ProfitAndLossReportData data)
        {
            ProfitAndLossReportData tempData = new ProfitAndLossReportData();
            tempData.AccountName = "Gross Profit/Loss B/f";
            tempData.Credit = data.ExpensesAmount;
            tempData.CreditInCC = data.ExpensesAmountInCC;
            dataList1.Insert(0, tempData);
        }

        /// <summary>
        /// Inserts the B/f row at index 0, using the gross row's income-side amount as Debit.
        /// </summary>
        private void AddNetProfitOrLossDataOfIncomesAndExpensesToOIandOExpenses(List<ProfitAndLossReportData> dataList1, ProfitAndLossReportData data)
        {
            ProfitAndLossReportData tempData = new ProfitAndLossReportData();
            tempData.AccountName = "Gross Profit/Loss B/f";
            tempData.Debit = data.IncomesAmount;
            tempData.DebitInCC = data.IncomesAmountInCC;
            dataList1.Insert(0, tempData);
        }

        /// <summary>
        /// Sums every row already in the list, including any C/f, B/f and profit/loss rows, into a
        /// single "Total" row at the end.
        /// </summary>
        private void AddTotalDebitsAndTotalCreditsLine(List<ProfitAndLossReportData> dataList)
        {
            ProfitAndLossReportData tempData = new ProfitAndLossReportData();
            tempData.ExpenseAccount = "Total";
            tempData.IncomesAmount = dataList.Sum(x => x.IncomesAmount);
            tempData.IncomesAmountInCC = dataList.Sum(x => x.IncomesAmountInCC);
            tempData.ExpensesAmount = dataList.Sum(x => x.ExpensesAmount);
            tempData.ExpensesAmountInCC = dataList.Sum(x => x.ExpensesAmountInCC);

            dataList.Add(tempData);
        }

        /// <summary>
        /// Adds a balancing row when the incomes and expenses differ. A positive difference
        /// (incomes - expenses) goes on the expense side, and a negative one goes on the income
        /// side as its absolute value. Part 1 is labelled "Gross Profit/Loss C/f" and part 2 "Net
        /// Profit/Loss". For example, incomes of 100 and expenses of 70 give an expense-side row of
        /// 30. The amounts in CC are placed on their own sides in the same way.
        /// </summary>
        private void GetNetProfitorLoss(List<ProfitAndLossReportData> dataSource, int part)
        {
            decimal expenses = dataSource.Sum(x => x.ExpensesAmount);
            decimal incomes = dataSource.Sum(x => x.IncomesAmount);

            decimal expensesInCC = dataSource.Sum(x => x.ExpensesAmountInCC);
            decimal incomesInCC = dataSource.Sum(x => x.IncomesAmountInCC);

            decimal difference = incomes - expenses;
            decimal differenceInCC = incomesInCC - expensesInCC;

            ProfitAndLossReportData data = new ProfitAndLossReportData();

            // When both differences are zero, no row is added at all. That is why View compares
            // row counts to find the gross row.
            if (difference != decimal.Zero || differenceInCC != decimal.Zero)
            {
                if (part == 1)
                {
                    data.Part = 1;
                    //expense Amount
                    if (difference > decimal.Zero)
                    {
                        data.ExpenseAccount = "Gross Profit/Loss C/f";
                        data.ExpensesAmount = difference;
                    }
                    else if (difference < decimal.Zero)
                    {
                        data.AccountName = "Gross Profit/Loss C/f";
                        data.IncomesAmount = Math.Abs(difference);
                    }
                    //expense Amount in CC
                    if (differenceInCC > decimal.Zero)
                    {
                        data.ExpenseAccount = "Gross Profit/Loss C/f";
                        data.ExpensesAmountInCC = differenceInCC;
                    }
                    else if (differenceInCC < decimal.Zero)
                    {
                        data.AccountName = "Gross Profit/Loss C/f";
                        data.IncomesAmountInCC = Math.Abs(differenceInCC);
                    }
                    dataSource.Add(data);
                }
                else
                {
                    data.Part = 2;
                    // Expense amount
                    if (difference > decimal.Zero)
                    {
                        data.ExpenseAccount = "Net Profit/Loss";
                        data.ExpensesAmount = difference;
                    }
                    else if (difference < decimal.Zero)
                    {
                        data.AccountName = "Net Profit/Loss";
                        data.IncomesAmount = Math.Abs(difference);
                    }
                    // Expense amount in CC
                    if (differenceInCC > decimal.Zero)
                    {
                        data.ExpenseAccount = "Net Profit/Loss";
                        data.ExpensesAmountInCC = differenceInCC;
                    }
                    else if (differenceInCC < decimal.Zero)
                    {
                        data.AccountName = "Net Profit/Loss";
                        data.IncomesAmountInCC = Math.Abs(differenceInCC);
                    }
                    dataSource.Add(data);
                }
            }
        }
        #region IReport

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Always reports option 1.
            return 1;
        }

        public Boolean ViewReport()
        {
            // Returns true without running the report; the grid is filled only by View.
            return true;
        }

        public void PrintDesign()
        {
            // The print design uses the RDLC_General mode and three empty ProfitAndLossReportData
            // objects as the data shapes.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.RDLC_General.ToString());
            npdh.PrintDesignProcess(new ProfitAndLossReportData(), new ProfitAndLossReportData(), new ProfitAndLossReportData(), PrintMode.RDLC_General.ToString());
        }

        public Boolean PrintReport()
        {
            // Passes this control, the built-in columns, the formula element, the saved columns
            // and the options panel to the print helper, and returns its result.
            return ch.PrintMechanismForDevExpressReports(Convert.ToInt32(_menuItemId), this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._reportData, spOptions);
        }

        public Boolean AdvPrintReport()
        {
            // Advanced printing uses the same inputs as PrintReport, without the control itself
            // and the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(Convert.ToInt32(_menuItemId), dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._reportData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid together with the view model's _reportDataSource, the built-in
            // columns and the menu name as the title.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._reportDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._reportData, spOptions);
        }

        public Boolean EmailReport(XElement xele)
        {
            // Emails the same export that ExportReport builds, identified by this menu id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(Convert.ToInt32(_menuItemId), dynamicReport.dgReport, _viewModel._reportDataSource, this.GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._reportData, spOptions);
        }

        public Boolean SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the grid's current layout against the built-in column list. The method returns
            // true whatever the helper does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void ClearReport()
        {
            // Both dates are set to today before the view model is replaced.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model drops the branch ticks and the report data, and the options panel
            // is rebound to the new report data.
            _viewModel = new ProfitAndLossReportViewModel();
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            comboBranch.Text = string.Empty;
            spOptions.DataContext = _viewModel._reportData;
            dynamicReport.dgReport.ItemsSource = null;
            // Clears the list that was bound to the grid, after the grid has been unbound on the
            // line above.
            classList.Clear();
        }

        public void RefreshReport()
        {
        }
        #endregion
    }
}
