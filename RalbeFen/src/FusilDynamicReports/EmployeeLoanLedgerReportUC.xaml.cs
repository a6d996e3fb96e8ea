/*
 * Shows an employee ledger or an employee loan ledger as a grid, with a running debit/credit
 * balance for one chosen employee over a date range. The constructor lays out columns from the
 * saved report configuration, or from a built-in default when none is saved. The View button then
 * checks the filters, fetches rows through a stored procedure, applies saved conditions, grouping
 * and formulas, and binds the rows to the grid. Balances are recomputed over whichever rows remain
 * visible after filtering. The last visible row's values are cached in dicList so the custom
 * summary handler can show the closing balance as the total. The print, export, email, pivot and
 * chart members hand the grid and filter panel to ConfigurationHelper.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.PayRollModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;

using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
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
using System.Reflection;
using System.Xml.Linq;
using System.Windows.Input;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    /// Interaction logic for EmployeeLoanLedgerReportUC.xaml
    /// </summary>
    public partial class EmployeeLoanLedgerReportUC : UserControl, IReport
    {
        /// <summary>
        /// Number format for a zero balance, built once from the logged-in session's amount decimal
        /// places; non-zero balances go through the list helper's currency converter instead.
        /// </summary>
        string preferedAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
        FusilMenuItemData _fmData;
        int _menuItemId;

        /// <summary>
        /// Holds the filter values (dates, account) bound to spOptions. ClearReportData swaps in a
        /// new instance and rebinds, so code must read it through this field rather than keep its
        /// own reference.
        /// </summary>
        EmployeeInfoReportViewModel _viewModel;
        public List<CommonMstData> PartysList = new List<CommonMstData>();

        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid after View; replaced on each fetch and on an employee
        /// change, and emptied by ClearReportData.
        /// </summary>
        List<EmployeeInfoListingData> classList;

        ConfigurationHelper ch;

        /// <summary>
        /// Formula column definition from the saved configuration, kept only when it has child
        /// elements; null means no formulas are applied during View.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values from the saved configuration; grouping runs only when the
        /// values list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;

        /// <summary>
        /// Saved filter conditions; when the list is empty the fetched rows are not filtered
        /// further.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// The saved StandardColumns element, or null when none is saved; passed to printing so
        /// printed columns can follow the saved layout.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;

        MSGHelper msh;
        ListHelper lh;

        /// <summary>
        /// Colour settings element handed to the row and cell styling on each View, and also
        /// exposed as this control's Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        /// <summary>
        /// Field names whose grid totals are replaced by the last visible row's value; filled in
        /// the constructor from the same column source the grid was built from.
        /// </summary>
        List<string> columnList;

        /// <summary>
        /// Maps each of those field names to the last visible row's value. dgReport_CustomSummary
        /// reads it, and it is cleared whenever the grid is emptied.
        /// </summary>
        Dictionary<string, string> dicList;

        public EmployeeLoanLedgerReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            lh = new ListHelper();
            _viewModel = new EmployeeInfoReportViewModel();
            classList = new List<EmployeeInfoListingData>();
            dicList = new Dictionary<string, string>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Must be filled before ApplyingConfiguration, which merges these user-required
            // columns into every column set it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();
            // The filter panel binds directly to the view model's summary data, which
            // GetReportValuesWhenViewClick reads for the dates and the account.
            spOptions.DataContext = _viewModel._summaryData;
            PartysList = lh.GetCommonMstDataList(MstTypeId.Party);

            // Both combos start on the same party list, so either one can be used to pick the
            // employee.
            comboAccount.ItemsSource = PartysList;
            comboEmployeeCode.ItemsSource = PartysList;

            comboAccount.SelectionChanged += new SelectionChangedEventHandler(comboAccount_SelectionChanged);
            comboEmployeeCode.SelectionChanged += new SelectionChangedEventHandler(comboEmployeeCode_SelectionChanged);

            Loaded += new RoutedEventHandler(EmployeeLoanLedgerReportUC_Loaded);
            dynamicReport.dgReport.FilterChanged += new RoutedEventHandler(dgReport_FilterChanged);

            // Configuration is read again here so the summary fields match whichever column source
            // ApplyingConfiguration used: saved columns when present, otherwise the default
            // layout.
            var cXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (cXEle != null && cXEle.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(cXEle, dynamicReport.dgReport);
            }
            else
            {
                columnList = ch.UpdatingSummaryFields((GetColumnXElementList()), dynamicReport.dgReport);
            }
            // Hooked after columnList is set, because the handler depends on dicList entries keyed
            // by those field names.
            dynamicReport.dgReport.CustomSummary += new DevExpress.Data.CustomSummaryEventHandler(dgReport_CustomSummary);
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }

        void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            // Filtering changes which rows are visible, so running balances and closing values are
            // rebuilt from the new visible set before totals refresh.
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        public void GetFilterList(DevExpGridControl dgReport, List<EmployeeInfoListingData> list, List<string> updatingColumnList)
        {
            // The list argument is replaced at once, so rows come only from the grid's visible
            // rows, not from the caller's list.
            list = new List<EmployeeInfoListingData>();

            // VisibleRowCount counts the rows that survive filtering. Where the grid is grouped,
            // group rows are skipped, so only the shown data rows are taken.
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as EmployeeInfoListingData);
            }

            // Balances are rewritten on the same row objects the grid shows, so a filtered view
            // shows running balances that start from its first visible row.
            UpdateBalances(list);

            dicList.Clear();

            // For each summary field name, the matching property of the last visible row is
            // stored. For example, if the last visible row's Balance reads "300 Dr",
            // dicList["Balance"] becomes that text. When no rows are visible, dicList stays empty.
            foreach (var item in updatingColumnList)
            {
                if (list.Count > 0)
                {
                    var lastItem = list[list.Count - 1];
                    PropertyInfo[] properties = lastItem.GetType().GetProperties();

                    foreach (PropertyInfo property in properties)
                    {
                        if (property.Name.ToString() == item)
                        {
                            // The property value is read as a string, which fits Balance and
                            // BalanceInCC because UpdateBalances writes them as text.
                            var value = (string)property.GetValue(lastItem, null);

                            // A name listed twice keeps its first entry.
                            if (!dicList.ContainsKey(item))
                                dicList.Add(item, value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces a summary item's computed total with the cached closing value when its field is
        /// in dicList and the value is non-empty; all other summary items keep the grid's own
        /// totals.
        /// </summary>
        void dgReport_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            var summaryItem = e.Item as GridSummaryItem;
            if (summaryItem != null)
            {
                if (dicList != null)
                {
                    foreach (KeyValuePair<string, string> kvp in dicList)
                    {
                        if (summaryItem.FieldName.Equals(kvp.Key))
                        {
                            if (!string.IsNullOrEmpty(kvp.Value))
                            {
                                e.TotalValue = kvp.Value;
                            }
                        }
                    }
                }
            }
        }

        void comboAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EmployeeSelectionChangedMethod();
        }

        void comboEmployeeCode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EmployeeSelectionChangedMethod();
        }

        /// <summary>
        /// Any change of employee drops the previous result, so rows and totals from one employee
        /// never show against another. The grid stays empty until View is clicked again.
        /// </summary>
        void EmployeeSelectionChangedMethod()
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<EmployeeInfoListingData>();

            if (classList.Count == 0)
            {
                classList.Add(new EmployeeInfoListingData());
                dynamicReport.dgReport.ItemsSource = null;
                // Clearing dicList makes the next summary update fall back to the grid's own
                // totals.
                dicList.Clear();
                dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// The autocomplete helper may replace the combo's ItemsSource while the user types.
        /// Copying it to comboEmployeeCode keeps both combos on the same filtered list. This combo
        /// searches with MasterType.AccountingGroup.
        /// </summary>
        void comboAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var ids = new List<int>();
            ids.Add(Convert.ToInt32(MstTypeId.Party));
            ch.PartyComboBoxPreviewTextInputNewForAuto(ids, sender as ComboBox, e, PartysList, MasterType.AccountingGroup);
            comboEmployeeCode.ItemsSource = comboAccount.ItemsSource;
        }

        void comboAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var ids = new List<int>();
            ids.Add(Convert.ToInt32(MstTypeId.Party));
            ch.ComboMastersPreviewKeyDownForAuto(ids, sender as ComboBox, e, PartysList, MasterType.AccountingGroup, 0);
            comboEmployeeCode.ItemsSource = comboAccount.ItemsSource;
        }

        /// <summary>
        /// Mirror of the account combo handler: it searches with MasterType.Account and copies the
        /// resulting list back to comboAccount.
        /// </summary>
        void comboEmployeeCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var ids = new List<int>();
            ids.Add(Convert.ToInt32(MstTypeId.Party));
            ch.PartyComboBoxPreviewTextInputNewForAuto(ids, sender as ComboBox, e, PartysList, MasterType.Account);
            comboAccount.ItemsSource = comboEmployeeCode.ItemsSource;
        }

        void comboEmployeeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var ids = new List<int>();
            ids.Add(Convert.ToInt32(MstTypeId.Party));
            ch.ComboMastersPreviewKeyDownForAuto(ids, sender as ComboBox, e, PartysList, MasterType.Account, 0);
            comboAccount.ItemsSource = comboEmployeeCode.ItemsSource;
        }

        void EmployeeLoanLedgerReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Runs no setup: helpers, lists and columns stay unset, so only the constructor taking
        /// menu data yields a working report.
        /// </summary>
        public EmployeeLoanLedgerReportUC()
        {
        }

        void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Example: GetIndex returns 0 for the first row, so its header reads "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();  // For Number at Left Side
        }

        /// <summary>
        /// Walks the saved configuration's child elements and, by element name, adds grid columns
        /// or stores formulas, group-by keys and values, and conditions for later use during View.
        /// With no saved configuration, only the default columns are added. If a configuration
        /// exists without a StandardColumns element, this method adds no columns.
        /// </summary>
        void ApplyingConfiguration()
        {
            var cXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (cXEle != null && cXEle.HasElements)
            {
                foreach (var item in cXEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        var columnsListEle = cXEle.Element("StandardColumns");
                        configColumnsListXEle = columnsListEle;
                        if (columnsListEle != null && columnsListEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsListEle.Elements().ToList()));
                        }
                        else
                        {
                            // Elements().Elements() steps from ReportConfigurationData through
                            // StandardColumns to the individual Column elements of the default
                            // layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaEle = cXEle.Element("FormulaColumn");
                        if (formulaEle != null && formulaEle.HasElements)
                        {
                            FormulaEle = formulaEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var gbItem in item.Elements())
                        {
                            if (gbItem.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbItem);
                            }
                            else if (gbItem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbItem);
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
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Order matters here. Styles are set first, then data is fetched and bound, then balances
        /// and closing values are rebuilt from the visible rows. Only after that are totals
        /// refreshed, so the custom summary sees the new dicList.
        /// </summary>
        void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Computes a running balance down the list in its current order: cumulative debit minus
        /// cumulative credit. The result is written as converter-formatted positive text with " Dr"
        /// when debit leads, " Cr" when credit leads, or a formatted zero. Example: rows (Debit
        /// 500), (Credit 200), (Credit 300) get 500 Dr, 300 Dr and zero. The same logic runs
        /// separately over DebitInCC and CreditInCC for BalanceInCC. Items are changed in place and
        /// the same list is returned; an empty list changes nothing.
        /// </summary>
        public List<EmployeeInfoListingData> UpdateBalances(List<EmployeeInfoListingData> list)
        {
            decimal totalDebit = 0, totalCredit = 0, totalDebitInCC = 0, totalCreditInCC = 0;

            foreach (var item in list)
            {
                totalDebit = totalDebit + item.Debit;
                totalCredit = totalCredit + item.Credit;

                totalDebitInCC = totalDebitInCC + item.DebitInCC;
                totalCreditInCC = totalCreditInCC + item.CreditInCC;

                decimal balance = totalDebit - totalCredit;
                decimal balanceInCC = totalDebitInCC - totalCreditInCC;

                if (balance > 0)
                {
                    item.Balance = balance.ToString();
                    item.Balance = lh.ApplyCurrencyConverter(item.Balance);
                    item.Balance = item.Balance + " Dr";
                }
                else if (balance < 0)
                {
                    // Math.Abs keeps the minus sign out of the text, since the Cr suffix already
                    // gives the direction.
                    item.Balance = Math.Abs(balance).ToString();
                    item.Balance = lh.ApplyCurrencyConverter(item.Balance);
                    item.Balance = item.Balance + " Cr";
                }
                else
                {
                    item.Balance = decimal.Zero.ToString(preferedAmountFormat);
                }


                if (balanceInCC > 0)
                {
                    item.BalanceInCC = balanceInCC.ToString();
                    item.BalanceInCC = lh.ApplyCurrencyConverter(item.BalanceInCC);
                    item.BalanceInCC = item.BalanceInCC + " Dr";
                }
                else if (balanceInCC < 0)
                {
                    item.BalanceInCC = Math.Abs(balanceInCC).ToString();
                    item.BalanceInCC = lh.ApplyCurrencyConverter(item.BalanceInCC);
                    item.BalanceInCC = item.BalanceInCC + " Cr";
                }
                else
                {
                    item.BalanceInCC = decimal.Zero.ToString(preferedAmountFormat);
                }
            }

            return list;
        }

        /// <summary>
        /// Fetches only when both date strings are present and an account with a positive Id is
        /// chosen; otherwise it reports the first missing input.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            bool result = false;
            int num = 0;
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && 
                !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) &&
                _viewModel._summaryData.Account != null && _viewModel._summaryData.Account.Id > 0)
            {
                XElement MasterEle = new XElement("ReportData");
                // The menu item, or the item it was based on, picks the report mode passed to the
                // view model: 1 for the employee ledger and 2 for the employee loan ledger. For
                // any other menu the filter stays an empty ReportData element.
                if (_fmData.MenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.EmployeeLedger) || _fmData.BaseMenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.EmployeeLedger))
                {
                    MasterEle = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Account.Id,_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd,1);
                }
                else if (_fmData.MenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.EmployeeLoanLedger) || _fmData.BaseMenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.EmployeeLoanLedger))
                {
                    MasterEle = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Account.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd,2);
                }
                var list = dch.GetReportDataList(SPName.uspFuGetReport.ToString(), MasterEle, TransType.Report.ToString(), new EmployeeInfoListingData()).Cast<EmployeeInfoListingData>().ToList();
                

                if (list != null && list.Count > 0)
                {
                    // Numeric month values above zero are turned into month names; text or zero
                    // months are left as they are. For example, "3" becomes the view model's name
                    // for month 3.
                    list = list.Select<EmployeeInfoListingData, EmployeeInfoListingData>(x => {
                        result = int.TryParse(x.Month, out num);
                        if (result && num>0)
                        {
                            x.Month = _viewModel.GetMonthName(Convert.ToInt32(x.Month)).ToString();    
                        }                        
                        return x;
                    }).ToList();

                    // Steps run in this order: saved conditions filter the rows, grouping then
                    // combines them, and formulas are computed on the result.
                    if (conditionsList.Count > 0)
                    {
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<EmployeeInfoListingData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new EmployeeInfoListingData()).Cast<EmployeeInfoListingData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        list = list.Select<EmployeeInfoListingData, EmployeeInfoListingData>(x => {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = list;
                    UpdateBalances(classList);
                    // ItemsSource is cleared before being reassigned, so the grid rebinds even
                    // when the new list is the same object.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty result resets the filters and the grid, not only the rows.
                    ClearReportData();
                }
            }
            else
            {
                // Messages are chosen from the date pickers themselves: first both dates, then
                // each date, then the employee.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (!dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
                else if (!dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else if (_viewModel._summaryData.Account == null || _viewModel._summaryData.Account.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "Please Select Employee.");
                    comboEmployeeCode.Focus();
                }
            }
        }

        /// <summary>
        /// Default column layout, used when nothing is saved and as the base for printing, export,
        /// pivot and chart. It defines 17 columns, RNo 0 to 16, seven of them hidden. Only the four
        /// debit and credit amount columns carry totals. Balance and BalanceInCC are text columns
        /// because UpdateBalances writes Dr/Cr strings. The Branch column carries the store-branch
        /// master type id. A new element is parsed on each call.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string strXElementXml = " <ReportConfigurationData> " +
                                         "<StandardColumns>" +
                                             "<Column RNo='0' Binding='CreatedDate' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +
                                             "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                             "<Column RNo='2' Binding='TransactedUser' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                             "<Column RNo='3' Binding='CreatedTime' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                             "<Column RNo='4' Binding='MenuItemName' ColumnName='MenuItem Name' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                             "<Column RNo='5' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.StoreBranch).ToString() + "' />" +
                                             "<Column RNo='6' Binding='PayLocation' ColumnName='PayLocation' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                             "<Column RNo='7' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                             "<Column RNo='8' Binding='EYear' ColumnName='Year' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                             "<Column RNo='9' Binding='PayStructure' ColumnName='PayStructure' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                             "<Column RNo='10' Binding='ContraAccount' ColumnName='Contra A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/>" +
                                             "<Column RNo='11' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                                             "<Column RNo='12' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                             "<Column RNo='13' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                                             "<Column RNo='14' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                             "<Column RNo='15' Binding='Balance' ColumnName='Balance' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8'/>" +
                                             "<Column RNo='16' Binding='BalanceInCC' ColumnName='Balance In CC' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='8'/>" +
                                         "</StandardColumns>" +
                     " </ReportConfigurationData> ";
            return XElement.Parse(strXElementXml);
        }

        #region IReport Members

        public int ReportID
        {
            get;
            set;
        }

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

            // Print design runs in the without-price mode, with empty data objects as samples.
            NewPrintDesignHelper nh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Withoutprice.ToString());
            nh.PrintDesignProcess(new EmployeeInfoListingData(), new EmployeeInfoListingData(), new EmployeeInfoListingData(), ValdaVio.PrintMode.Withoutprice.ToString());
        }

        public bool PrintReport()
        {
            // Printing uses the default layout and the saved StandardColumns together, along with
            // the formulas and the filter panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport,GetColumnXElementList(),FormulaEle,configColumnsListXEle,_viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource,GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(),FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against the default columns and reports success
        /// unconditionally.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans confighelper = new ConfigHelperForTrans();
            confighelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both dates to today and clears the cached closing values before ClearReportData
        /// resets the filters and the grid.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            dicList.Clear();
            comboAccount.SelectedValue = new CommonMstData();
            ClearReportData();
        }

        void ClearReportData()
        {
            // Setting ItemsSource to null before reassigning the party list makes each combo
            // rebuild its items and drop any typed filter.
            comboAccount.ItemsSource = null;
            comboEmployeeCode.ItemsSource = null;

            comboAccount.ItemsSource = PartysList;
            comboEmployeeCode.ItemsSource = PartysList;

            // A fresh view model clears the chosen dates and account. spOptions must be rebound to
            // its new summary data, or the panel would keep showing the old values.
            _viewModel = new EmployeeInfoReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        /// <summary>
        /// Only unbinds the grid; classList and dicList keep their contents.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart take their columns from the default layout merged with the
            // user-required columns, not from the saved configuration.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData,GetColumnXElementList(),FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new EmployeeInfoListingData());
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        void tbEmpCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
            }
        }

    }
}
