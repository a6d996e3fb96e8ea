/*
 * Builds a hotel day-end collection report in a WPF user control: it reads filter values, queries
 * several data sets through one dynamic stored procedure, and fills a DevExpress grid with report
 * rows. The constructor sets up helpers, combo lists and grid columns from saved configuration.
 * Pressing View fills the shared filterList section by section, then applies any formula,
 * condition and grouping settings before binding the result. Each section is a bold heading row,
 * detail rows, a "Total Amount" row and a blank separator row. A closing block of summary rows is
 * computed from the rows already collected. The IReport members hand the grid, columns and summary
 * object to shared print, export, pivot and chart helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using TalleTor.Helpers;
using TalleTor.Rules;
using TalleTor.Constants;
using GarlaRex.Helpers;
using PrivoLia;
using System.Xml.Linq;
using ZendaVan;
using TalleTor.DataModel;
using GarlaRex;
using TalleTor;
using RalbeFen.Helpers;
using DevExpress.Xpf.Grid;
using System.Windows.Resources;
using DevExpress.Xpf.Printing;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HotelDayEndCollectionReportUC.xaml
    /// </summary>
    public partial class HotelDayEndCollectionReportUC : UserControl, IReport
    {
        private FusilMenuItemData _fmData;
        private int _menuItemId;
        private PrivoLia.HotelDayEndCollectionReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; after a successful View it is the same list object as
        /// filterList.
        /// </summary>
        List<PrivoLia.HotelDayEndCollectionReportData> classList;
        ConfigurationHelper ch;
        private XElement FormulaEle;
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row filters from the "Conditions" configuration node; when empty, the condition step in
        /// the View path is skipped.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        string type = string.Empty;
        private XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// Working buffer that every section loader appends to in order; GetTotalCollectionData
        /// reads back the rows already in it, so the order of loading decides what the totals
        /// include.
        /// </summary>
        List<PrivoLia.HotelDayEndCollectionReportData> filterList;
        /// <summary>
        /// Replaced in ApplyingConfiguration by a "Columns" element holding only the configured
        /// columns that carry a ColumnColor child; btnView_Click uses it to style grid cells.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ResourceDictionary MyStyle;

        public HotelDayEndCollectionReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;


            // Loads the shared grid style dictionary so rows can use DataGridRowBoldStyle, which
            // shows heading and total rows (IsBold set) in bold.
            MyStyle = new ResourceDictionary();
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            (this.dynamicReport.dgReport.View as GarlaRex.ControlFactory.DevExpTableView).RowStyle = (MyStyle["DataGridRowBoldStyle"] as Style);



            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new PrivoLia.HotelDayEndCollectionReportViewModel();
            classList = new List<PrivoLia.HotelDayEndCollectionReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Columns the current user must see; these are merged with the configured or default
            // columns wherever columns are built.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);


            this._viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            this._viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            this.comboBranch.ItemsSource = this._viewModel.ComboCheckBoxBranchList;

            this._viewModel.ComboCheckBoxAccountList = this._viewModel.GetComboCheckBoxAccountList();
            this.comboCashAccount.ItemsSource = this._viewModel.CashAccountList;

            this.comboCashAccount.SelectionChanged += comboCashAccount_SelectionChanged;
            this.comboBranch.SelectionChanged += comboBranch_SelectionChanged;

            // Builds the grid columns and reads the formula, grouping and condition settings; it
            // must run after userRequiredColumnsList is set, because every column build merges
            // that list in.
            ApplyingConfiguration();

            // The options panel is bound to the view model's summary object, whose dates and cash
            // account the View path checks and the print and export members pass on.
            spOptions.DataContext = _viewModel._summaryData;

            this.dynamicReport.dgReport.TransactionId = TalleTor.LandevelEnums.MenuItemId.HotelDayEndCollectionReport;
            this.dynamicReport.Tag = _fmData;

            // Set after ApplyingConfiguration so the Tag refers to the colour-column element built
            // there and not to the empty one from the field initializer.
            this.Tag = colorsColumnXEle;

            filterList = new List<PrivoLia.HotelDayEndCollectionReportData>();
        }
        public HotelDayEndCollectionReportUC() { }

        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the branch clears the displayed results, so a report for the previous
            // selection is not left on screen; the grid stays empty until View is pressed again.
            this.dynamicReport.dgReport.ItemsSource = null;
            this.classList = new List<PrivoLia.HotelDayEndCollectionReportData>();
            if (classList.Count == 0)
            {
                this.classList.Add(new PrivoLia.HotelDayEndCollectionReportData());
                this.dynamicReport.dgReport.ItemsSource = null;
                this.dynamicReport.dgReport.UpdateTotalSummary();
            }
        }
        private void comboCashAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same reset as the branch handler: the grid is emptied and totals are refreshed after
            // the cash account changes.
            this.dynamicReport.dgReport.ItemsSource = null;
            this.classList = new List<PrivoLia.HotelDayEndCollectionReportData>();
            if (classList.Count == 0)
            {
                this.classList.Add(new PrivoLia.HotelDayEndCollectionReportData());
                this.dynamicReport.dgReport.ItemsSource = null;
                this.dynamicReport.dgReport.UpdateTotalSummary();
            }
        }
        /// <summary>
        /// Reads the saved report configuration and acts on each top-level node by name:
        /// StandardColumns builds columns, FormulaColumn keeps the formula node, GroupByData fills
        /// the key and value lists, and Conditions fills conditionsList. Columns are added only in
        /// the StandardColumns branch or when the configuration is missing or empty.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configEle = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            // Recreated on each call, so colour columns from an earlier call are not carried over.
            colorsColumnXEle = new XElement("Columns");

            if (configEle != null && configEle.HasElements)
            {
                foreach (XElement xele in configEle.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnsXele = configEle.Element("StandardColumns");
                        // Kept for the print members, which receive it together with the default
                        // column list.
                        configColumnsListXEle = standardColumnsXele;
                        if (standardColumnsXele != null && standardColumnsXele.HasElements)
                        {

                            // Configured columns are merged with the user-required columns before
                            // being added to the grid.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXele.Elements().ToList()));
                            foreach (XElement child in standardColumnsXele.Elements())
                            {
                                // Only columns that have a ColumnColor child are collected for
                                // cell styling.
                                if (child.Element("ColumnColor") != null && child.HasElements)
                                {
                                    colorsColumnXEle.Add(child);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns node with no children falls back to the built-in
                            // default columns.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement standardColumnsXele = configEle.Element("FormulaColumn");
                        if (standardColumnsXele != null && standardColumnsXele.HasElements)
                        {
                            // Stored only when the node has children, so FormulaEle stays null and
                            // the formula step in the View path is skipped otherwise.
                            FormulaEle = standardColumnsXele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement subXele in xele.Elements())
                        {
                            if (subXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Grouping runs only when valuesList ends up non-empty; see the
                                // grouping step in GetReportValuesWhenViewClick.
                                keysList = gbh.GetKeysList(subXele);
                            }
                            else if (subXele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(subXele);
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
                // No configuration at all: the default columns from GetColumnXElementList are
                // used, merged with the user-required ones.
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Returns a newly parsed default layout on every call. The root holds one StandardColumns
        /// node whose Column children give binding, caption, type and width; callers use
        /// Elements().Elements() to get from the root down to those Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='VoucherNo' ColumnName='Bill No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='1' Binding='RoomNo' ColumnName='Room No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Date' ColumnName='Bill Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' Binding='Particulars' ColumnName='Particulars' Caption='' DataType='Text' Width='250' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='AmountAsString' ColumnName='Amount' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='5' Binding='SettleMode' ColumnName='Settle Mode' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(str);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied before the data is loaded, using the colour columns
            // collected in ApplyingConfiguration.
            ch.AssignCellStyle(this.dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Validates the filters, rebuilds filterList from the database, applies formula, condition
        /// and grouping settings in that order, and binds the result. Both date strings must be
        /// non-empty and the selected cash account must have a positive Id; otherwise a single
        /// warning is shown instead.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) && _viewModel._summaryData.CashAccount!=null && _viewModel._summaryData.CashAccount.Id>0)
            {
                // filterList is reused between runs, so it is cleared before the section loaders
                // append to it.
                filterList.Clear();
                GetDataFromDataBase();
                if (filterList != null && filterList.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so the formula is applied to every
                        // row in place; the projected list itself is thrown away.
                        filterList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Conditions return a new filtered list, which replaces filterList before
                        // grouping sees it.
                        filterList = gbh.GetConditionsDataList(filterList, conditionsList).Cast<PrivoLia.HotelDayEndCollectionReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping uses a fresh report row as a template and replaces filterList
                        // with the grouped rows.
                        filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList, keysList,
                    valuesList, new PrivoLia.HotelDayEndCollectionReportData()).Cast<PrivoLia.HotelDayEndCollectionReportData>().ToList();
                    }
                    this.classList = filterList;
                    // Setting ItemsSource to null first makes the grid rebind even if the list
                    // reference is unchanged.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = this.classList;

                    // Conditions can filter out every row; in that case the grid is left with no
                    // source.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // GetOpeningBalanceData adds two rows whenever it completes, so this branch is
                    // reached only when loading fails before that point, for example when its
                    // query throws.
                    ClearReportData();
                }
            }
            else
            {
                // The warning is chosen from the date pickers, not from the summary strings. For
                // example, if only From Date is picked and a cash account is chosen, the "To Date"
                // message appears; if no cash account is chosen, the cash account message takes
                // priority unless both dates are empty.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (_viewModel._summaryData.CashAccount==null || _viewModel._summaryData.CashAccount.Id==0)
                {
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select Cash Account."); 
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    this.msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select From Date.");
                }
            }
        }
        /// <summary>
        /// Runs the section loaders in a fixed order that sets the report layout. Any exception
        /// stops the remaining loaders, keeps the rows already added and is not reported to the
        /// user.
        /// </summary>
        private void GetDataFromDataBase()
        {
            try
            {
                GetOpeningBalanceData();
                GetRefundData();
                GetCheckOutBillsData();
                GetCheckInAdvanceData();
                GetCashReceiptsData();
                GetCashPaymentsData();
                // Must stay last, because it sums over the rows that the earlier loaders added to
                // filterList.
                GetTotalCollectionData();
            }
            catch
            { }
        }
        private void GetRefundData()
        {
            // Passes true here and for check-out bills, but false for check-in advances; the same
            // filter builder serves all three queries.
            XElement xmlResultsEle = this._viewModel.GetXElementForDayEndCollection(true);
            string xmlFromDb = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SQLFusil_Sp_SelectDataDynamicallyFromMultipleTables.ToString(), xmlResultsEle, TalleTor.LandevelEnums.TransType.HotelDayEndCollection_Refund_Data.ToString());
            if (!string.IsNullOrEmpty(xmlFromDb))
            {
                // The bold heading row is added only when the query returned text, so an empty
                // section has neither a heading nor a total.
                HotelDayEndCollectionReportData rd = new HotelDayEndCollectionReportData();
                rd.Particulars = "Chech Out Refunds";
                rd.IsBold = true;
                filterList.Add(rd);

                FillingData(xmlFromDb);
            }
        }
        private void GetCheckOutBillsData()
        {
            XElement xmlResultsEle = this._viewModel.GetXElementForDayEndCollection(true);
            string xmlFromDb = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SQLFusil_Sp_SelectDataDynamicallyFromMultipleTables.ToString(), xmlResultsEle, TalleTor.LandevelEnums.TransType.HotelDayEndCollection_CheckOutBills_Data.ToString());
            if (!string.IsNullOrEmpty(xmlFromDb))
            {
                HotelDayEndCollectionReportData rd = new HotelDayEndCollectionReportData();
                rd.Particulars = "Chech Out Bills";
                rd.IsBold =true;
                filterList.Add(rd);

                FillingData(xmlFromDb);
            }
        }
        private void GetCheckInAdvanceData()
        {
            // Unlike the refund and check-out queries, this one builds its filter with false.
            XElement xmlResultsEle = this._viewModel.GetXElementForDayEndCollection(false);
            string xmlFromDb = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SQLFusil_Sp_SelectDataDynamicallyFromMultipleTables.ToString(), xmlResultsEle, TalleTor.LandevelEnums.TransType.HotelDayEndCollection_CheckInAdvance_Data.ToString());
            if (!string.IsNullOrEmpty(xmlFromDb))
            {
                HotelDayEndCollectionReportData rd = new HotelDayEndCollectionReportData();
                rd.Particulars = "CheckIn Advances";
                rd.IsBold = true;
                filterList.Add(rd);

                FillingData(xmlFromDb);
            }
        }
        /// <summary>
        /// Always adds an opening balance row followed by a blank separator, even when the query
        /// returns nothing; the amount then stays 0 and is shown as "0.00".
        /// </summary>
        private void GetOpeningBalanceData()
        {
            HotelDayEndCollectionReportData rd = new HotelDayEndCollectionReportData();
            rd.Particulars = "Opening Balance";
            rd.IsBold = true;

            XElement xmlResultsEle = this._viewModel.GetXElementForOpeningBalance();
            string openingBalance = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SQLFusil_Sp_SelectDataDynamicallyFromMultipleTables.ToString(), xmlResultsEle, TalleTor.LandevelEnums.TransType.SelectPaymentReceiptTransations.ToString());
            if (!string.IsNullOrEmpty(openingBalance))
            {
                decimal decimalAmount;
                // A result that does not parse leaves decimalAmount at 0, so the balance is 0.00
                // and no error is raised.
                decimal.TryParse(openingBalance, out decimalAmount);
                rd.Amount = decimalAmount;
            }
            // The text column is always set for this row; GetTotalCollectionData selects this row
            // by its Particulars text and sums its AmountAsString.
            rd.AmountAsString = rd.Amount.ToString("0.00");
            filterList.Add(rd);
            filterList.Add(new HotelDayEndCollectionReportData());
        }
        /// <summary>
        /// Expenditure section: payment vouchers are queried through the cash-payments filter with
        /// the Payment menu item id.
        /// </summary>
        private void GetCashPaymentsData()
        {
            XElement xmlResultsEle = this._viewModel.GetXElementForCashPayments(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Payment));
            string xmlFromDb = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SQLFusil_Sp_SelectDataDynamicallyFromMultipleTables.ToString(), xmlResultsEle, TalleTor.LandevelEnums.TransType.DayEndData.ToString());
            if (!string.IsNullOrEmpty(xmlFromDb))
            {
                HotelDayEndCollectionReportData rd = new HotelDayEndCollectionReportData();
                rd.Particulars = "Expenditure";
                rd.IsBold = true;
                filterList.Add(rd);

                FillingData(xmlFromDb);
            }
        }
        /// <summary>
        /// Receipts use the same query as expenditure but with the Receipt menu item id; GetAmount
        /// queries the same data again for the collection total.
        /// </summary>
        private void GetCashReceiptsData()
        {
            XElement xmlResultsEle = this._viewModel.GetXElementForCashPayments(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Receipt));
            string xmlFromDb = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SQLFusil_Sp_SelectDataDynamicallyFromMultipleTables.ToString(), xmlResultsEle, TalleTor.LandevelEnums.TransType.DayEndData.ToString());
            if (!string.IsNullOrEmpty(xmlFromDb))
            {
                HotelDayEndCollectionReportData rd = new HotelDayEndCollectionReportData();
                rd.Particulars = "Other Collection";
                rd.IsBold = true;
                filterList.Add(rd);

                FillingData(xmlFromDb);
            }
        }

        /// <summary>
        /// Parses one section's XML result, where each child element is a row and its attributes
        /// map to report fields; missing attributes leave the default values. Each row is appended
        /// to filterList and to a local list, so the section total covers only this section's rows.
        /// A "Total Amount" row and a blank separator follow.
        /// </summary>
        private void FillingData(string result)
        {
            // A result that is not valid XML throws here; the exception ends the whole load in
            // GetDataFromDataBase.
            XElement results = XElement.Parse(result);
            if (results != null && results.HasElements)
            {
                List<PrivoLia.HotelDayEndCollectionReportData> newList = new List<PrivoLia.HotelDayEndCollectionReportData>();
                foreach (XElement xele in results.Elements())
                {
                    PrivoLia.HotelDayEndCollectionReportData rd = new PrivoLia.HotelDayEndCollectionReportData();

                    if (xele.Attribute("Date") != null)
                        rd.Date = xele.Attribute("Date").Value;
                    if (xele.Attribute("VoucherNo") != null)
                        rd.VoucherNo = xele.Attribute("VoucherNo").Value;
                    if (xele.Attribute("RoomNo") != null)
                        rd.RoomNo = xele.Attribute("RoomNo").Value;
                    if (xele.Attribute("Particulars") != null)
                        rd.Particulars = xele.Attribute("Particulars").Value;
                    if (xele.Attribute("SettleMode") != null)
                        rd.SettleMode = xele.Attribute("SettleMode").Value;
                    // Convert.ToDecimal uses the current culture and throws on non-numeric text.
                    if (xele.Attribute("Amount") != null)
                        rd.Amount = Convert.ToDecimal(xele.Attribute("Amount").Value);
                    // Zero amounts keep AmountAsString unset, so they display blank rather than as
                    // 0.00.
                    if (rd.Amount != 0)
                        rd.AmountAsString = rd.Amount.ToString("0.00");

                    filterList.Add(rd);
                    newList.Add(rd);

                }
                // Example: rows of 150.00 and 250.00 give a "Total Amount" row of 400.00.
                GetTotalAmount(newList);
                filterList.Add(new PrivoLia.HotelDayEndCollectionReportData());
            }
        }
        private void GetTotalAmount(List<PrivoLia.HotelDayEndCollectionReportData> data)
        {
            PrivoLia.HotelDayEndCollectionReportData rd = new PrivoLia.HotelDayEndCollectionReportData();
            rd.Particulars = "Total Amount";
            rd.Amount = data.Sum(x => x.Amount);
            // A zero total likewise shows a blank amount cell.
            if (rd.Amount != 0)
            {
                rd.AmountAsString = rd.Amount.ToString("0.00");
            }
            rd.IsBold = true;
            filterList.Add(rd);
        }
        /// <summary>
        /// Adds the closing summary rows. "Total Collection" is the opening balance plus Cash and
        /// Credit rows, plus all receipts and card-account amounts. Card rows, "Credit", "Refunds"
        /// and "Expenditure" put their figures as text in the SettleMode column. "Totals" shows the
        /// collection in the amount column and the deductions in the SettleMode column. "Net
        /// Amount" is collection minus deductions.
        /// </summary>
        private void GetTotalCollectionData()
        {
            PrivoLia.HotelDayEndCollectionReportData rd = new PrivoLia.HotelDayEndCollectionReportData();
            rd.Particulars = "Total Collection";
            rd.IsBold = true;
            // AmountAsString is summed rather than Amount; rows whose text is null count as 0
            // because Convert.ToDecimal returns 0 for a null string. Section total rows have no
            // SettleMode and are not counted twice.
            decimal amount = filterList.Where(x=>(x.Particulars == "Opening Balance" || x.SettleMode == "Cash") || x.SettleMode=="Credit").Sum(x => Convert.ToDecimal(x.AmountAsString));
            decimal receiptsAmount = GetAmount(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Receipt));
            // Passing 0 makes GetAmount query card-account data instead of vouchers.
            decimal cardAccountAmount = GetAmount(0);
            // Example: opening 1000, cash 500, credit 200, receipts 300, card 400 gives
            // 1000+500+200+300+400 = 2400.
            rd.Amount = amount + receiptsAmount + cardAccountAmount;
            rd.AmountAsString = rd.Amount.ToString("0.00");
            filterList.Add(rd);


            // Card-account rows go in before the Credit row, so they appear first in the summary
            // block.
            GetCardAccountNameAndAmount();

            HotelDayEndCollectionReportData rd1 = new HotelDayEndCollectionReportData();
            rd1.Particulars = "Credit";
            rd1.IsBold = true;
            // Summary rows added above hold numbers in SettleMode, so they never match "Credit"
            // and are not counted again here.
            decimal creditAmount= filterList.Where(x => (x.SettleMode == "Credit")).Sum(x => x.Amount);
            rd1.SettleMode = creditAmount.ToString("0.00");
            filterList.Add(rd1);


            HotelDayEndCollectionReportData rd2 = new HotelDayEndCollectionReportData();
            rd2.Particulars = "Refunds";
            rd2.IsBold = true;
            decimal refundAmount = filterList.Where(x =>(x.SettleMode == "Cash ")).Sum(x => x.Amount);
            rd2.SettleMode = refundAmount.ToString("0.00");
            filterList.Add(rd2);


            HotelDayEndCollectionReportData rd3 = new HotelDayEndCollectionReportData();
            rd3.Particulars = "Expenditure";
            rd3.IsBold = true;
            // Queries payment vouchers again instead of reusing the expenditure section's total.
            rd3.Amount = GetAmount(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.Payment));
            decimal paymentAmount = rd3.Amount;
            rd3.SettleMode = paymentAmount.ToString("0.00");
            filterList.Add(rd3);

            HotelDayEndCollectionReportData rd4 = new HotelDayEndCollectionReportData();
            rd4.Particulars = "Totals";
            rd4.IsBold = true;
            rd4.AmountAsString = rd.Amount.ToString("0.00");
            // Continuing the example with refunds 0 and expenditure 100: 200+0+100+400 = 700 in
            // the Totals row.
            decimal totalAmount = creditAmount + refundAmount + paymentAmount + cardAccountAmount;
            rd4.SettleMode = totalAmount.ToString("0.00");
            filterList.Add(rd4);

            HotelDayEndCollectionReportData rd5 = new HotelDayEndCollectionReportData();
            rd5.Particulars = "Net Amount";
            rd5.IsBold = true;
            // Continuing the example: 2400 - 700 gives a Net Amount of 1700.00.
            decimal netAmount = rd.Amount - totalAmount ;
            rd5.AmountAsString = netAmount.ToString("0.00");
            filterList.Add(rd5);
        }
        /// <summary>
        /// Adds up every Amount attribute in one query result. A positive id queries vouchers for
        /// that menu item; 0 or less queries card-account data. Empty results give 0, and
        /// non-numeric text throws.
        /// </summary>
        private decimal GetAmount(int menuitemid)
        {
            decimal totalAmount = 0;
            string xmlFromDb = string.Empty;
            if(menuitemid>0)
            {
                XElement xmlResultsEle = this._viewModel.GetXElementForCashPayments(menuitemid);
                xmlFromDb = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SQLFusil_Sp_SelectDataDynamicallyFromMultipleTables.ToString(), xmlResultsEle, TalleTor.LandevelEnums.TransType.DayEndData.ToString());
            }
            else
            {
                XElement xmlResultsEle = this._viewModel.GetXElementForCardAccount();
                xmlFromDb = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SQLFusil_Sp_SelectDataDynamicallyFromMultipleTables.ToString(), xmlResultsEle, TalleTor.LandevelEnums.TransType.HotelDayEndCollection_CardAccount_Data.ToString());
            }
            if (!string.IsNullOrEmpty(xmlFromDb))
            {
                XElement results = XElement.Parse(xmlFromDb);
                if (results != null && results.HasElements)
                {
                    foreach (XElement xele in results.Elements())
                    {
                        if (xele.Attribute("Amount") != null)
                            totalAmount+= Convert.ToDecimal(xele.Attribute("Amount").Value);
                    }
                }
            }

            return totalAmount;
        }
        /// <summary>
        /// Adds one bold row per card account, using the same query as GetAmount(0), with the
        /// account name in Particulars and its amount as text in SettleMode; Amount stays 0, so
        /// these rows add nothing to later sums over Amount.
        /// </summary>
        private void GetCardAccountNameAndAmount()
        {

            XElement xmlResultsEle = this._viewModel.GetXElementForCardAccount();
            string xmlFromDb = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SQLFusil_Sp_SelectDataDynamicallyFromMultipleTables.ToString(), xmlResultsEle, TalleTor.LandevelEnums.TransType.HotelDayEndCollection_CardAccount_Data.ToString());
            if (!string.IsNullOrEmpty(xmlFromDb))
            {
                XElement results = XElement.Parse(xmlFromDb);
                if (results != null && results.HasElements)
                {
                    foreach (XElement xele in results.Elements())
                    {
                        HotelDayEndCollectionReportData rd = new HotelDayEndCollectionReportData();
                        rd.IsBold = true;
                        if (xele.Attribute("BankAccountName") != null)
                        {
                            rd.Particulars = xele.Attribute("BankAccountName").Value;
                        }
                        if (xele.Attribute("Amount") != null)
                        {
                            decimal amount = Convert.ToDecimal(xele.Attribute("Amount").Value);
                            rd.SettleMode = amount.ToString("0.00");
                        }
                            
                        filterList.Add(rd);

                    }
                }
            }
        }
        #region IReport Members

        public int ReportID
        {
            get;
            set;
        }


        /// <summary>
        /// Fixed answers to the report host: one options mode, and viewing is always allowed.
        /// </summary>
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
            // Runs the print designer in plain mode, using empty row objects as samples of the
            // data shape.
            NewPrintDesignHelper npd = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Plain.ToString());
            npd.PrintDesignProcess(new PrivoLia.DayEndClosingReportData(), new PrivoLia.HotelDayEndCollectionReportData(), new PrivoLia.HotelDayEndCollectionReportData(), ValdaVio.PrintMode.Plain.ToString());
        }

        public bool PrintReport()
        {
            // Printing gets the default column list and the configured StandardColumns node,
            // together with the formula, summary object and options panel.
            return ch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport, GetColumnXElementList(), this.FormulaEle, this.configColumnsListXEle, _viewModel._summaryData, this.spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, GetColumnXElementList(), this.configColumnsListXEle, _viewModel._summaryData, this.spOptions);
        }

        public string ExportReport()
        {
            // Export and email use the view model's summary data source together with the menu
            // item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, _viewModel._summaryData, this.spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, _viewModel._summaryData, this.spOptions);
        }


        public bool SaveConfigSettings()
        {
            // This local helper hides the ch field inside this method; it saves the current grid
            // layout against the default column list.
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            ch.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }
        /// <summary>
        /// Sets both date pickers to today and rebuilds the filters and grid state.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model discards the previous filters; the options panel and both combos
            // must be rebound to it, or they would keep editing the old objects.
            _viewModel = new HotelDayEndCollectionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            this._viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            this._viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            this.comboBranch.ItemsSource = this._viewModel.ComboCheckBoxBranchList;

            this._viewModel.ComboCheckBoxAccountList = this._viewModel.GetComboCheckBoxAccountList();
            this.comboCashAccount.ItemsSource = this._viewModel.CashAccountList;

            // Clears the combo text so no earlier selection remains visible after the lists are
            // rebuilt.
            this.comboBranch.Text = string.Empty;
            this.comboCashAccount.Text = string.Empty;

            this.dynamicReport.dgReport.ItemsSource = null;
            // When classList is the same list as filterList, this also empties filterList.
            this.classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;           
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart use the default columns merged with the user-required ones, not the
            // configured columns.
            ch.PivotProcess(this._fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), this.FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(this._fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), this.FormulaEle, new PrivoLia.HotelDayEndCollectionReportData());
        }

        #endregion
    }
}
