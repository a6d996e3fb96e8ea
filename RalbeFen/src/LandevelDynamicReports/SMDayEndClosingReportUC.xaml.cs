/*
 * Builds a supermarket day-end closing sheet as a list of label and amount rows and shows it in a
 * DevExpress grid. On View, stored procedures are called section by section: opening balance,
 * sales, party opening balance, sales and cash-sales summaries, cash paid and cash deposit slip.
 * Each XML result becomes rows appended to the shared filterList, and derived totals are computed
 * from rows already in that list by matching their Particulars text, so the order of the calls
 * decides every figure. A nine-entry settings list read once in the constructor decides which
 * sections run, and ticked users switch to per-user queries that tag and filter rows by UserId.
 * The finished list then passes through formula columns, conditions and grouping from the stored
 * report configuration before binding, and the IReport members hand the grid and column layouts to
 * ConfigurationHelper for print, export and email.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.Constants;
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for SMDayEndClosingReportUC.xaml
    /// </summary>
    public partial class SMDayEndClosingReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item data given to the constructor; it supplies the menu id, the stored column
        /// configuration and the report name used in export and email.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Copied from _fmData.MenuItemId in the constructor and used as the key for print design,
        /// printing and email.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// Holds the date range, the combo lists and the user list; ClearReportData swaps it for a
        /// new instance, so never keep a reference to the old one.
        /// </summary>
        SMDayEndReportViewModel _viewModel;
        Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// The list actually bound to the grid. After a successful View it is the same instance as
        /// filterList, not a copy.
        /// </summary>
        List<DayEndReportData> classList = new List<DayEndReportData>();
        /// <summary>
        /// Working list for one View run. Every query result, computed total, blank separator and
        /// header row is appended here in order, and the calculation methods search it by
        /// Particulars, so its contents at each step matter.
        /// </summary>
        List<DayEndReportData> filterList = new List<DayEndReportData>();
        ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// Stays null unless the configuration has a FormulaColumn element with children; when set,
        /// it is applied to each row on View and handed to print, export and email.
        /// </summary>
        System.Xml.Linq.XElement FormulaEle = null;
        /// <summary>
        /// Grouping runs only when valuesList is non-empty; both lists come from the GroupByData
        /// element of the configuration.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Filled from the configuration's Conditions element; an empty list skips the condition
        /// step on View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// The StandardColumns element of the stored configuration, or null when there is none; it
        /// is passed to print and advanced print.
        /// </summary>
        XElement configColumnsListXEle = null;
        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        TrailVersionHelper tvh = new TrailVersionHelper();
        /// <summary>
        /// Loaded in the constructor before ApplyingConfigurations, which merges these columns with
        /// the configured or built-in ones.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Replaced by ApplyingConfigurations with a Columns element holding only colored columns;
        /// View passes it to AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        DataConnHelper dch = new DataConnHelper();
        /// <summary>
        /// Written only by the per-user shortage calculation.
        /// </summary>
        decimal userWiseOpenBal = 0;
        /// <summary>
        /// Children of the last SuperMarketDayEnd node in the settings; when exactly nine are
        /// present, each one switches a report section on or off by position.
        /// </summary>
        List<XElement> smDayEndList;
        /// <summary>
        /// Loaded from a resource file in the RalbeFen assembly; only its DataGridRowBoldStyle
        /// entry is used here.
        /// </summary>
        ResourceDictionary MyStyle;
        /// <summary>
        /// Order matters here: the user's required columns are loaded before ApplyingConfigurations
        /// merges them, the combo sources are filled before their handlers are attached, and the
        /// section settings are fetched last, once per control instance, so a change to them needs
        /// a new control.
        /// </summary>
        public SMDayEndClosingReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            _menuItemId = this._fmData.MenuItemId;
            MyStyle = new ResourceDictionary();
            // Loads the styles from a XAML file compiled into this assembly; the row style read
            // from it is set once here and kept for the control's life.
            MyStyle.Source = new Uri("pack://application:,,,/RalbeFen;component/Resources/DevExpDataGridCellStyle.xaml", UriKind.RelativeOrAbsolute);
            ((dynamicReport.dgReport.View as DevExpTableView)).RowStyle = (Style)this.MyStyle["DataGridRowBoldStyle"];
            _viewModel = new SMDayEndReportViewModel();
            // Read before ApplyingConfigurations, which merges these columns into the grid layout.
            this.userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // The branch, cash account and user combos are rebuilt the same way in
            // ClearReportData; keep both places in step when adding a combo.
            this._viewModel.BranchList = this.ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            comboCashAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;
            _viewModel.ComboCheckBoxUsersList = _viewModel.GetComboCheckBoxUsersList();
            comboUser.ItemsSource = _viewModel.ComboCheckBoxUsersList;
            // Only branch and account changes clear the grid; the user combo has no handler, so
            // ticking users leaves the last result shown until View.
            comboCashAccount.SelectionChanged += comboCashAccount_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            // The column layout must exist before the grid is bound, so configuration is applied
            // in the constructor.
            ApplyingConfigurations();
            // View reads the dates from this summary data, so the options panel must be bound to
            // the current view model's instance.
            this.spOptions.DataContext = this._viewModel._summaryData;
            dynamicReport.Tag = this._fmData;
            // Must follow ApplyingConfigurations, because that method replaces colorsColumnXEle.
            // Setting Tag earlier would point at the discarded element.
            this.Tag = colorsColumnXEle;
            // Starts empty so a failed or empty settings query still leaves a non-null list, which
            // routes View to the run-everything path.
            smDayEndList = new List<XElement>();
            GetGenealSettingsSMDayEndData();
        }

        /// <summary>
        /// Skips InitializeComponent and leaves _fmData, the view model and the settings list
        /// unset; only the field initializers run, so members that touch the grid or the view model
        /// would hit null references on an instance made this way.
        /// </summary>
        public SMDayEndClosingReportUC()
        {
        }

        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing branch or account clears the shown result, so stale figures from the old
            // selection are never left on screen.
            dynamicReport.dgReport.ItemsSource = null;
            // The replacement list holds one blank row but is not bound; the grid stays empty
            // until the next View, and UpdateTotalSummary recomputes the footer totals for the
            // emptied grid.
            classList = new List<DayEndReportData>();
            if (classList.Count == 0)
            {
                classList.Add(new DayEndReportData());
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// Mirrors the branch handler, so a new cash account also blanks the grid and its totals.
        /// </summary>
        private void comboCashAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<DayEndReportData>();
            if (classList.Count == 0)
            {
                classList.Add(new DayEndReportData());
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// Sends an empty Data request to the settings procedure and keeps the children of a
        /// SuperMarketDayEnd node; a result that cannot be parsed throws out of the constructor.
        /// </summary>
        void GetGenealSettingsSMDayEndData()
        {
            XElement xEle = new XElement("Data");
            string result = dch.GetResultFromDataBase(SPName.USP_GET_DYN_SETTINGS_INFO.ToString(), xEle, TransType.GET_CLOUD_CONFIG.ToString());
            // A null or empty result leaves smDayEndList as the empty list set in the constructor,
            // so every section then runs.
            if (!string.IsNullOrEmpty(result))
            {
                // XElement.Parse throws on text that is not well-formed XML, and that exception is
                // not caught here.
                XElement xEleResult = XElement.Parse(result);
                if (xEleResult != null && xEleResult.HasElements)
                {
                    // Walks three levels below the root to find SuperMarketSettings. When several
                    // SuperMarketDayEnd nodes exist, the last one wins.
                    foreach (var xe in xEleResult.Elements())
                    {
                        foreach (var Attributes in xe.Elements())
                        {
                            foreach (var Attribute in Attributes.Elements())
                            {
                                // Compares the full element name exactly, so a namespace or
                                // different casing on SuperMarketSettings leaves the list empty.
                                if (Attribute.Name.ToString().Equals("SuperMarketSettings"))
                                {
                                    if (Attribute.Elements("SuperMarketDayEnd") != null)
                                    {
                                        foreach (var tab in Attribute.Elements("SuperMarketDayEnd"))
                                        {
                                            // Each child becomes one section switch; the child
                                            // order in the settings XML is the section order used
                                            // on View.
                                            smDayEndList = tab.Elements().ToList();
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the stored layout for this menu item and dispatches on each top-level element
        /// name: StandardColumns sets the grid columns and the color list, FormulaColumn the
        /// formula, GroupByData the grouping keys and values, and Conditions the row filters. Other
        /// names are ignored.
        /// </summary>
        private void ApplyingConfigurations()
        {
            XElement xele = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            // Collects only the configured columns that carry a ColumnColor, for cell styling on
            // View.
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                foreach (var item in xele.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so if the configuration
                        // repeated that element, the first one is used on every pass.
                        XElement xStdColumnsEle = xele.Element("StandardColumns");
                        // Kept even when empty, so print receives the configured element rather
                        // than null whenever StandardColumns exists.
                        configColumnsListXEle = xStdColumnsEle;
                        if (xStdColumnsEle != null && xStdColumnsEle.HasElements)
                        {
                            // Merges the user's chosen columns with the configured standard
                            // columns. The default three-column layout is used when
                            // StandardColumns is empty.
                            this.dynamicReport.AddDataGridColumns((this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, (from x in xStdColumnsEle.Elements() select x).ToList())));
                            foreach (var xe in xStdColumnsEle.Elements())
                            {
                                // A column is copied into the color list only when it has a
                                // ColumnColor child; Add stores a copy because the source element
                                // already has a parent.
                                if (xe.Element("ColumnColor") != null && xe.HasElements)
                                {
                                    colorsColumnXEle.Add(xe);
                                }
                            }
                        }
                        else
                        {
                            this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, (from x in this.GetColumnXElementList().Elements().Elements() select x).ToList()));
                        }
                    }

                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        // An empty FormulaColumn leaves FormulaEle at its previous value, which is
                        // null after construction.
                        XElement xFormulaCol = xele.Element("FormulaColumn");
                        if (xFormulaCol != null && xFormulaCol.HasElements)
                        {
                            FormulaEle = xFormulaCol;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var xe in item.Elements())
                        {
                            if (xe.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Either part may be absent; keysList then keeps its empty initial
                                // list, and valuesList alone decides whether grouping runs.
                                keysList = gbh.GetKeysList(xe);
                            }
                            else if (xe.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xe);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // This overload turns the XML into condition records; View calls another
                        // overload of the same name to apply them to rows.
                        conditionsList = this.gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                // With no stored configuration, the built-in Particulars, Detail and Amount
                // columns are used.
                this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, (from x in this.GetColumnXElementList().Elements().Elements() select x).ToList()));
            }
        }

        /// <summary>
        /// Parses a fresh copy of the built-in three-column layout on every call, so callers may
        /// change the returned tree without affecting later calls. It is the layout passed to
        /// print, export, email, config saving, pivot and chart.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            XElement xEle2 = null;
            // The built-in layout binds Amount to AmountAsString, so blank amounts show as empty
            // cells rather than 0.00.
            string str2 = ("<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Particulars' ColumnName='Particulars' Caption='' DataType='Text' Width='250' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='Detail' ColumnName='Detail' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='AmountAsString' ColumnName='Amount' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ");
            xEle2 = XElement.Parse(str2);
            return xEle2;
        }

        /// <summary>
        /// Cell colors are applied before the data is fetched, from the colored columns found in
        /// the stored configuration.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            this.ch.AssignCellStyle(this.dynamicReport.dgReport, this.colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs one full report: checks the dates, fills filterList from the database,
        /// post-processes it and binds it, or resets the form when nothing came back.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both dates are required; the message names the missing one.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // filterList collects rows across all sections and must start empty on each run.
                filterList.Clear();

                // Only ticked entries count; the user combo's text is not consulted.
                List<ReportSelectionCommonMstData> selUsersList = _viewModel.ComboCheckBoxUsersList.Where(x => x.Selected).ToList();
                // Ticked users switch to per-user queries; with none ticked, the report covers all
                // users together.
                if (selUsersList != null && selUsersList.Count > 0)
                    GetUserWiseDateFromDataBase(selUsersList);
                else
                    GetDataFromDataBase();

                // filterList is never null here, so this branch depends only on whether any rows
                // were added; with users ticked, each user's header row alone makes it non-empty.
                if (filterList != null && filterList.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // Select is used for its side effect, and ToList forces it to run on every
                        // row.
                        filterList.Select(x =>
                        {
                            // The return value of GetFormulaXeleData is discarded, so any formula
                            // result must be written into the row object x to reach the grid.
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    if (conditionsList.Count > 0)
                    {
                        // Conditions and grouping return base rows, and the Cast assumes they are
                        // still DayEndReportData.
                        filterList = this.gbh.GetConditionsDataList(filterList, conditionsList).Cast<DayEndReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // A new empty DayEndReportData is passed as the shape for grouped rows;
                        // grouping runs after conditions, so it only sees rows that passed them.
                        filterList = this.gbh.GroupingTheGivenListByUsingKeysAndValues(filterList, keysList, valuesList, new DayEndReportData()).Cast<DayEndReportData>().ToList();
                    }
                    // From here classList and filterList are one list; clearing either clears the
                    // other.
                    classList = filterList;
                    // Bolding runs after conditions and grouping, so it applies to the rows that
                    // will actually be shown.
                    MakeTotalRowBold(classList);
                    // ItemsSource is nulled before rebinding so the grid picks up the new list
                    // even if it is the same instance.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    if (classList.Count == 0)
                    {
                        // Reached when conditions removed every row; the grid is left unbound.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows at all resets the view model and every combo through
                    // ClearReportData, so the user's selections are lost.
                    ClearReportData();
                }
            }
            else
            {
                // These messages read the date pickers rather than the view model strings: with
                // only From chosen, the user is asked for To Date, and in every other one-sided
                // case for From Date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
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
        /// All-users path: requests carry no UserData element, and the derived totals use the
        /// overloads that sum over every row in filterList.
        /// </summary>
        void GetDataFromDataBase()
        {
            // The nine SuperMarketDayEnd settings are read by position: 0 opening balance, 1
            // sales, 2 party opening balance, 3 sales summary, 4 cash sales summary, 5 cash to be
            // collected, 6 cash paid, 7 shortage or excess, 8 cash deposit slip. Any other count
            // falls back to running every section.
            if (smDayEndList != null && smDayEndList.Count > 0 && smDayEndList.Count == 9)
            {
                // Built once and reused: the opening-balance request also serves the party opening
                // balance and cash paid queries, and the sales request serves the sales balance.
                XElement xEleOpenBal = _viewModel.GetXElementForOpeningBalance();
                XElement xEle = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.SM_DAYEND_CLOSING_REPORT));
                // Each setting must carry a Status attribute with an integer value. If the
                // attribute is missing, .Value throws; a Status of 1 turns the section on.
                if (Convert.ToInt32(smDayEndList[0].Attribute("Status").Value).Equals(1))
                {
                    // Opening balance uses USP_GET_DAYEND_RPT here, while the per-user path sends
                    // it to USP_GET_DAYEND_RPT_NEW.
                    string openBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT.ToString(), xEleOpenBal, TransType.GET_OPENING_BALANCE.ToString());
                    if (!string.IsNullOrEmpty(openBal))
                    {
                        FillingData(openBal);
                    }
                }

                // The only section whose computed totals depend on its own query; switching it off
                // also drops the cash, card and coupon total rows.
                if (Convert.ToInt32(smDayEndList[1].Attribute("Status").Value).Equals(1))
                {
                    string SalesBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_NEW.ToString(), xEle, TransType.GET_SALES_BALANCE.ToString());
                    if (!string.IsNullOrEmpty(SalesBal))
                    {
                        FillingData(SalesBal);
                    }

                    // These totals sum rows already in filterList, so they must run after the
                    // sales rows are filled. Running them earlier yields zero totals.
                    CalculationForTotalCashSales();
                    CalculationForTotalCardSales();
                    CalculationForTotalCouponSales();
                }
                if (Convert.ToInt32(smDayEndList[2].Attribute("Status").Value).Equals(1))
                {
                    string openBalParty = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT.ToString(), xEleOpenBal, TransType.GET_OPENING_BALANCE_PARTY.ToString());
                    if (!string.IsNullOrEmpty(openBalParty))
                    {
                        FillingData(openBalParty);
                    }
                }
                if (Convert.ToInt32(smDayEndList[3].Attribute("Status").Value).Equals(1))
                {
                    // A separate sales request is built for the summary, with the same menu id as
                    // the sales balance request.
                    XElement xEleSalesRT = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.SM_DAYEND_CLOSING_REPORT));
                    string SalesRTBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_SUMMARY.ToString(), xEleSalesRT, TransType.GET_SALES_RT_SUMMARY.ToString());
                    if (!string.IsNullOrEmpty(SalesRTBal))
                    {
                        FillingData(SalesRTBal);
                    }
                }
                if (Convert.ToInt32(smDayEndList[4].Attribute("Status").Value).Equals(1))
                {
                    // The cash sales summary uses the cash menu id, which is the only difference
                    // from the sales summary request apart from the transaction type.
                    XElement xEleCashSales = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.SM_DAYEND_CLOSING_REPORT_CASH));
                    string CSalesBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_SUMMARY.ToString(), xEleCashSales, TransType.GET_CASHSALES_SUMMARY.ToString());
                    if (!string.IsNullOrEmpty(CSalesBal))
                    {
                        FillingData(CSalesBal);
                    }
                }
                if (Convert.ToInt32(smDayEndList[5].Attribute("Status").Value).Equals(1))
                {
                    // Reads the "Total Cash Amount", "Party Receipts" and "Total Cash Paid" rows
                    // present at this moment, so moving sections changes the figure.
                    CalculationForCashToBeReceived();
                }

                if (Convert.ToInt32(smDayEndList[6].Attribute("Status").Value).Equals(1))
                {
                    string totCashPaidBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT.ToString(), xEleOpenBal, TransType.GET_TOT_CASH_PAID.ToString());
                    if (!string.IsNullOrEmpty(totCashPaidBal))
                    {
                        FillingData(totCashPaidBal);
                    }
                }
                if (Convert.ToInt32(smDayEndList[7].Attribute("Status").Value).Equals(1))
                {
                    // Needs the "Total Cash To Be Collected From Outlet" row from section 5 to be
                    // already present. If section 5 is off, that part counts as zero.
                    CalulationForShortageOrExcess();
                }
                if (Convert.ToInt32(smDayEndList[8].Attribute("Status").Value).Equals(1))
                {
                    // The deposit slip request is built with the cash deposit entry menu id
                    // instead of the day-end one.
                    XElement xEleForCashDepSlip = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.CD_ENTRY));
                    string cashDepSlip = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT.ToString(), xEleForCashDepSlip, TransType.GET_COLL_DETAILS_FOR_CASH_DEP_SLIP.ToString());
                    if (!string.IsNullOrEmpty(cashDepSlip))
                    {
                        // The header row goes in before the slip rows so it prints above them. It
                        // is added only when the slip query returns text.
                        GetHeaderForCashDepositSlip();
                        FillingData(cashDepSlip);
                    }
                }
            }
            else
            {
                // With no usable settings list, all queries run up front and every section is
                // filled in the same fixed order as the switched path.
                XElement xEleOpenBal = _viewModel.GetXElementForOpeningBalance();
                // All seven queries run before any row is filled, so the rows still come out in
                // section order even though the calls are grouped together.
                string openBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT.ToString(), xEleOpenBal, TransType.GET_OPENING_BALANCE.ToString());
                XElement xEle = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.SM_DAYEND_CLOSING_REPORT));
                string SalesBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_NEW.ToString(), xEle, TransType.GET_SALES_BALANCE.ToString());
                string openBalParty = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT.ToString(), xEleOpenBal, TransType.GET_OPENING_BALANCE_PARTY.ToString());
                XElement xEleSalesRT = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.SM_DAYEND_CLOSING_REPORT));
                string SalesRTBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_SUMMARY.ToString(), xEleSalesRT, TransType.GET_SALES_RT_SUMMARY.ToString());
                XElement xEleCashSales = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.SM_DAYEND_CLOSING_REPORT_CASH));
                string CSalesBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_SUMMARY.ToString(), xEleCashSales, TransType.GET_CASHSALES_SUMMARY.ToString());
                string totCashPaidBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT.ToString(), xEleOpenBal, TransType.GET_TOT_CASH_PAID.ToString());
                XElement xEleForCashDepSlip = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.CD_ENTRY));
                string cashDepSlip = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT.ToString(), xEleForCashDepSlip, TransType.GET_COLL_DETAILS_FOR_CASH_DEP_SLIP.ToString());

                if (!string.IsNullOrEmpty(openBal))
                {
                    FillingData(openBal);
                }
                if (!string.IsNullOrEmpty(SalesBal))
                {
                    FillingData(SalesBal);
                }
                // In this path the cash, card and coupon totals always run, so cash and card total
                // rows appear with 0.00 even when the sales query returned nothing.
                CalculationForTotalCashSales();
                CalculationForTotalCardSales();
                CalculationForTotalCouponSales();
                if (!string.IsNullOrEmpty(openBalParty))
                {
                    FillingData(openBalParty);
                }
                if (!string.IsNullOrEmpty(SalesRTBal))
                {
                    FillingData(SalesRTBal);
                }
                if (!string.IsNullOrEmpty(CSalesBal))
                {
                    FillingData(CSalesBal);
                }
                // The cash-to-be-collected and shortage rows are always added in this path,
                // computed from whatever matching rows exist at each point.
                CalculationForCashToBeReceived();
                if (!string.IsNullOrEmpty(totCashPaidBal))
                {
                    FillingData(totCashPaidBal);
                }
                CalulationForShortageOrExcess();
                if (!string.IsNullOrEmpty(cashDepSlip))
                {
                    GetHeaderForCashDepositSlip();
                    FillingData(cashDepSlip);
                }
            }
        }

        /// <summary>
        /// Per-user path: ticked users are run one after another into the same filterList, and
        /// every request gets a UserData child carrying that user's id.
        /// </summary>
        void GetUserWiseDateFromDataBase(List<ReportSelectionCommonMstData> selUsersList)
        {
            // Exactly nine settings enable the section switches here as well; they are read again
            // for each user.
            if (smDayEndList != null && smDayEndList.Count > 0 && smDayEndList.Count == 9)
            {
                // Each selected cashier gets its own bold header row and a full set of sections,
                // so one report can hold several users one after another.
                List<CommonMstData> UserList = GetUsersListNew(selUsersList);
                if (UserList != null && UserList.Count > 0)
                {
                    foreach (var user in UserList)
                    {
                        // The header row has no amount text, so MakeTotalRowBold would not bold
                        // it; IsBold is set here directly.
                        DayEndReportData newData = new DayEndReportData() { Particulars = user.Name + " : ", IsBold = true };
                        filterList.Add(newData);

                        // This one UserData element is added to several request trees. In LINQ to
                        // XML, adding an element that already has a parent adds a copy, so every
                        // request carries its own UserId.
                        XElement userXEle = new XElement("UserData", new XAttribute("UserId", user.Id));
                        // Built before the section switches so it is ready for the sales balance
                        // query inside the second section.
                        XElement xEle = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.SM_DAYEND_CLOSING_REPORT));
                        xEle.Add(userXEle);
                        if (Convert.ToInt32(smDayEndList[0].Attribute("Status").Value).Equals(1))
                        {
                            XElement xEleOpenBal = _viewModel.GetXElementForOpeningBalance();
                            xEleOpenBal.Add(userXEle);
                            // The per-user opening balance goes to USP_GET_DAYEND_RPT_NEW, not to
                            // the procedure the all-users path uses.
                            string openBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_NEW.ToString(), xEleOpenBal, TransType.GET_OPENING_BALANCE.ToString());
                            if (!string.IsNullOrEmpty(openBal)) FillingData(openBal);
                        }
                        if (Convert.ToInt32(smDayEndList[1].Attribute("Status").Value).Equals(1))
                        {
                            // The per-user sales query uses the GET_SALES_BALANCE_NEW transaction
                            // type; its rows must carry a UserId attribute for the per-user totals
                            // below to find them.
                            string SalesBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_NEW.ToString(), xEle, TransType.GET_SALES_BALANCE_NEW.ToString());
                            if (!string.IsNullOrEmpty(SalesBal))
                            {
                                FillingData(SalesBal);
                            }
                            // The per-user overloads filter on UserId, so rows filled for earlier
                            // users in the same filterList are not counted twice.
                            CalculationForTotalCashSales(user.Id);
                            CalculationForTotalCardSales(user.Id);
                            CalculationForTotalCouponSales(user.Id);
                        }
                        // One request tree is shared by the party opening balance and cash paid
                        // queries below. Both must accept the same parameters.
                        XElement xEleOpenBalNew = _viewModel.GetXElementForOpeningBalance();
                        xEleOpenBalNew.Add(userXEle);
                        if (Convert.ToInt32(smDayEndList[2].Attribute("Status").Value).Equals(1))
                        {
                            // Party opening balance, cash paid and the deposit slip use
                            // USP_GET_DAYEND_RPT_BY_USER, and both summaries use
                            // USP_GET_DAYEND_RPT_SUMMARY_BY_USER.
                            string openBalParty = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_BY_USER.ToString(), xEleOpenBalNew, TransType.GET_OPENING_BALANCE_PARTY.ToString());
                            if (!string.IsNullOrEmpty(openBalParty))
                            {
                                FillingData(openBalParty);
                            }
                        }
                        if (Convert.ToInt32(smDayEndList[3].Attribute("Status").Value).Equals(1))
                        {
                            XElement xEleSalesRT = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.SM_DAYEND_CLOSING_REPORT));
                            xEleSalesRT.Add(userXEle);
                            string SalesRTBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_SUMMARY_BY_USER.ToString(), xEleSalesRT, TransType.GET_SALES_RT_SUMMARY.ToString());
                            if (!string.IsNullOrEmpty(SalesRTBal))
                            {
                                FillingData(SalesRTBal);
                            }
                        }
                        if (Convert.ToInt32(smDayEndList[4].Attribute("Status").Value).Equals(1))
                        {
                            XElement xEleCashSales = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.SM_DAYEND_CLOSING_REPORT_CASH));
                            xEleCashSales.Add(userXEle);
                            string CSalesBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_SUMMARY_BY_USER.ToString(), xEleCashSales, TransType.GET_CASHSALES_SUMMARY.ToString());
                            if (!string.IsNullOrEmpty(CSalesBal))
                            {
                                FillingData(CSalesBal);
                            }
                        }
                        if (Convert.ToInt32(smDayEndList[5].Attribute("Status").Value).Equals(1))
                        {
                            // Sums only rows tagged with this user, so rows from earlier users in
                            // the list do not leak in.
                            CalculationForCashToBeReceived(user.Id);
                        }
                        if (Convert.ToInt32(smDayEndList[6].Attribute("Status").Value).Equals(1))
                        {
                            string totCashPaidBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_BY_USER.ToString(), xEleOpenBalNew, TransType.GET_TOT_CASH_PAID.ToString());
                            if (!string.IsNullOrEmpty(totCashPaidBal))
                            {
                                FillingData(totCashPaidBal);
                            }
                        }
                        if (Convert.ToInt32(smDayEndList[7].Attribute("Status").Value).Equals(1))
                        {
                            // Uses this user's opening balance and actual cash rows, which the
                            // results must tag with the same UserId to be counted.
                            CalulationForShortageOrExcess(user.Id);
                        }
                        if (Convert.ToInt32(smDayEndList[8].Attribute("Status").Value).Equals(1))
                        {
                            XElement xEleForCashDepSlip = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.CD_ENTRY));
                            xEleForCashDepSlip.Add(userXEle);
                            string cashDepSlip = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_BY_USER.ToString(), xEleForCashDepSlip, TransType.GET_COLL_DETAILS_FOR_CASH_DEP_SLIP.ToString());
                            if (!string.IsNullOrEmpty(cashDepSlip))
                            {
                                // Each user whose slip query returns text gets a Cash Deposit Slip
                                // header of their own.
                                GetHeaderForCashDepositSlip();
                                FillingData(cashDepSlip);
                            }
                        }
                    }
                }
            }
            else
            {
                // Fallback when the settings list is unusable: every query runs for each user and
                // every derived row is added.
                List<CommonMstData> UserList = GetUsersListNew(selUsersList);
                if (UserList != null && UserList.Count > 0)
                {
                    foreach (var user in UserList)
                    {
                        DayEndReportData newData = new DayEndReportData() { Particulars = user.Name + " : ", IsBold = true };
                        filterList.Add(newData);

                        XElement userXEle = new XElement("UserData", new XAttribute("UserId", user.Id));
                        XElement xEleOpenBal = _viewModel.GetXElementForOpeningBalance();
                        xEleOpenBal.Add(userXEle);
                        // Filled at once, so the opening balance rows sit directly under the
                        // user's header, before the other sections.
                        string openBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_NEW.ToString(), xEleOpenBal, TransType.GET_OPENING_BALANCE.ToString());
                        if (!string.IsNullOrEmpty(openBal)) FillingData(openBal);

                        XElement xEle = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.SM_DAYEND_CLOSING_REPORT));
                        xEle.Add(userXEle);
                        string SalesBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_NEW.ToString(), xEle, TransType.GET_SALES_BALANCE_NEW.ToString());

                        // The cash paid query further down sends this same request, so both
                        // procedures receive identical parameters.
                        XElement xEleOpenBalForParty = _viewModel.GetXElementForOpeningBalance();
                        xEleOpenBalForParty.Add(userXEle);
                        string openBalParty = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_BY_USER.ToString(), xEleOpenBalForParty, TransType.GET_OPENING_BALANCE_PARTY.ToString());

                        XElement xEleSalesRT = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.SM_DAYEND_CLOSING_REPORT));
                        xEleSalesRT.Add(userXEle);
                        string SalesRTBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_SUMMARY_BY_USER.ToString(), xEleSalesRT, TransType.GET_SALES_RT_SUMMARY.ToString());

                        XElement xEleCashSales = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.SM_DAYEND_CLOSING_REPORT_CASH));
                        xEleCashSales.Add(userXEle);
                        string CSalesBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_SUMMARY_BY_USER.ToString(), xEleCashSales, TransType.GET_CASHSALES_SUMMARY.ToString());

                        string totCashPaidBal = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_BY_USER.ToString(), xEleOpenBalForParty, TransType.GET_TOT_CASH_PAID.ToString());


                        XElement xEleForCashDepSlip = _viewModel.GetXElementForSales(Convert.ToInt32(MenuItemId.CD_ENTRY));
                        xEleForCashDepSlip.Add(userXEle);
                        string cashDepSlip = dch.GetResultFromDataBase(SPName.USP_GET_DAYEND_RPT_BY_USER.ToString(), xEleForCashDepSlip, TransType.GET_COLL_DETAILS_FOR_CASH_DEP_SLIP.ToString());



                        // In this path the per-user opening balance is filled right after its
                        // query, and the rest are filled here in the section order.
                        if (!string.IsNullOrEmpty(SalesBal))
                        {
                            FillingData(SalesBal);
                        }
                        // Runs after this user's sales rows are filled, so the totals see them.
                        CalculationForTotalCashSales(user.Id);
                        CalculationForTotalCardSales(user.Id);
                        CalculationForTotalCouponSales(user.Id);
                        if (!string.IsNullOrEmpty(openBalParty))
                        {
                            FillingData(openBalParty);
                        }
                        if (!string.IsNullOrEmpty(SalesRTBal))
                        {
                            FillingData(SalesRTBal);
                        }
                        if (!string.IsNullOrEmpty(CSalesBal))
                        {
                            FillingData(CSalesBal);
                        }
                        // Always added in this path, using only this user's computed and returned
                        // rows.
                        CalculationForCashToBeReceived(user.Id);
                        if (!string.IsNullOrEmpty(totCashPaidBal))
                        {
                            FillingData(totCashPaidBal);
                        }
                        CalulationForShortageOrExcess(user.Id);
                        if (!string.IsNullOrEmpty(cashDepSlip))
                        {
                            GetHeaderForCashDepositSlip();
                            FillingData(cashDepSlip);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the ticked combo entries to id/name pairs. With none ticked it falls back to every
        /// user in the view model. The caller passes only a non-empty list.
        /// </summary>
        List<CommonMstData> GetUsersListNew(List<ReportSelectionCommonMstData> selUsersList)
        {
            // Builds new id and name records from the ticked entries, so later changes to these
            // records do not touch the combo items.
            List<CommonMstData> UserList = new List<CommonMstData>();
            if (selUsersList != null && selUsersList.Count > 0)
            {
                foreach (var user in selUsersList)
                {
                    CommonMstData cmData = new CommonMstData(user.Id, user.Name);
                    UserList.Add(cmData);
                }
            }
            else
            {
                // The fallback adds the view model's user objects themselves rather than copies.
                foreach (var user in _viewModel.UserList)
                {
                    UserList.Add(user);
                }
            }
            return UserList;
        }

        /// <summary>
        /// Turns one procedure result into grid rows. Each child element of the root becomes a row,
        /// in document order, with only the attributes it carries set; for example, an element with
        /// Particulars "Total Cash Sales" and Amount "400" gives a row with Amount 400 and
        /// AmountAsString "400.00".
        /// </summary>
        private void FillingData(string result)
        {
            // XElement.Parse throws on malformed XML; callers only guard against null or empty
            // text.
            XElement resultXEle = XElement.Parse(result);
            if (resultXEle != null && resultXEle.HasElements)
            {
                foreach (var item in resultXEle.Elements())
                {
                    DayEndReportData newData = new DayEndReportData();
                    if (item.Attribute("Particulars") != null) newData.Particulars = item.Attribute("Particulars").Value;
                    if (item.Attribute("Detail") != null) newData.Detail = item.Attribute("Detail").Value;
                    // Convert.ToDecimal throws FormatException here if the Amount attribute is not
                    // numeric text, so the stored procedures must send plain numbers.
                    if (item.Attribute("Amount") != null) newData.Amount = Convert.ToDecimal(item.Attribute("Amount").Value);
                    // A zero amount is shown as blank to keep the sheet readable, except for these
                    // three lines, which must show "0.00" even when zero. Blank AmountAsString
                    // also keeps a row out of MakeTotalRowBold.
                    if (newData.Amount != 0 || newData.Particulars == "Opening Balance" || newData.Particulars == "Total Cash Paid" || newData.Particulars == "Actual Cash")
                        newData.AmountAsString = newData.Amount.ToString("0.00");
                    // Drops the decimals on the Total Sales line, e.g. "12.00" becomes "12".
                    // Replace works on the whole string, so "100.005" would become "1005"; this is
                    // safe only because the "0.00" format always gives two decimals.
                    if (newData.Particulars == "Total Sales" && newData.AmountAsString != null)
                        newData.AmountAsString = newData.AmountAsString.Replace(".00", string.Empty);
                    // Coupon and Card must be integer text; a value of 1 marks the row for the
                    // coupon and card totals, which read its amount from Detail.
                    if (item.Attribute("Coupon") != null) newData.IsCoupon = Convert.ToInt32(item.Attribute("Coupon").Value);
                    if (item.Attribute("Card") != null) newData.IsCard = Convert.ToInt32(item.Attribute("Card").Value);
                    // Needed by the per-user total methods, which match rows on UserId; a result
                    // without this attribute leaves the row's default UserId.
                    if (item.Attribute("UserId") != null) newData.UserId = Convert.ToInt64(item.Attribute("UserId").Value);
                    filterList.Add(newData);
                }
                // Each block that has at least one row ends with an empty row, which shows as a
                // gap in the grid. An empty or childless result adds nothing, not even the gap.
                filterList.Add(new DayEndReportData());
            }
        }

        private void CalculationForTotalCashSales()
        {
            // Sums every "Total Cash Sales" row, e.g. 400 + 600 gives 1000. The label must match
            // the stored procedure text exactly, case included.
            decimal totalCashAmt = filterList.Where(x => x.Particulars.Equals("Total Cash Sales")).Sum(x => Convert.ToDecimal(x.Amount));
            // This total row carries no UserId and is found again by its Particulars text in
            // CalculationForCashToBeReceived.
            DayEndReportData newData = new DayEndReportData
            {
                Particulars = "Total Cash Amount",
                Amount = totalCashAmt,
            };
            newData.AmountAsString = newData.Amount.ToString("0.00");
            filterList.Add(newData);
        }

        private void CalculationForTotalCardSales()
        {
            // Card amounts travel in Detail, not Amount. Detail must therefore be numeric text on
            // card rows; a null Detail converts to 0.
            decimal totalCardAmt = filterList.Where(x => x.IsCard == 1).Sum(x => Convert.ToDecimal(x.Detail));
            DayEndReportData newData = new DayEndReportData
            {
                Particulars = "Total Card Amount",
                Amount = totalCardAmt,
            };
            newData.AmountAsString = newData.Amount.ToString("0.00");
            filterList.Add(newData);
        }

        private void CalculationForTotalCouponSales()
        {
            // Each coupon row gets its own "Total ..." line rather than one combined total, and an
            // empty row follows even when there are no coupons.
            List<DayEndReportData> couponAmtList = filterList.Where(x => x.IsCoupon == 1).ToList();
            if (couponAmtList != null && couponAmtList.Count > 0)
            {
                foreach (var drData in couponAmtList)
                {
                    // For example, a coupon row named "Gift Voucher" with Detail "250" yields a
                    // "Total Gift Voucher" row of 250.00.
                    DayEndReportData newData = new DayEndReportData
                    {
                        Particulars = "Total " + drData.Particulars,
                        Amount = Convert.ToDecimal(drData.Detail),
                    };
                    newData.AmountAsString = newData.Amount.ToString("0.00");
                    filterList.Add(newData);
                }
                
            }
            filterList.Add(new DayEndReportData());
        }
        private void CalculationForCashToBeReceived()
        {
            // Worked example: cash 1000 plus party receipts 300 minus cash paid 100 gives 1200 to
            // collect.
            decimal totalCashAmt = filterList.Where(x => x.Particulars.Equals("Total Cash Amount")).Sum(x => x.Amount);
            decimal totalCashPaid = filterList.Where(x => x.Particulars.Equals("Total Cash Paid")).Sum(x => x.Amount);
            decimal partyReceiptAmt = filterList.Where(x => x.Particulars.Equals("Party Receipts")).Sum(x => x.Amount);
            DayEndReportData newData = new DayEndReportData
            {
                Particulars = "Total Cash To Be Collected From Outlet",
                Amount = ((totalCashAmt + partyReceiptAmt) - (totalCashPaid)),
            };
            // AmountAsString is always set, so this row shows 0.00 when everything is zero, and
            // MakeTotalRowBold bolds it.
            newData.AmountAsString = newData.Amount.ToString("0.00");
            filterList.Add(newData);
            filterList.Add(new DayEndReportData());
        }

        private void CalulationForShortageOrExcess()
        {
            // Worked example: opening 500 plus 1200 to collect minus actual cash 1650 gives 50.
            decimal openingBal = filterList.Where(x => x.Particulars.Equals("Opening Balance")).Sum(x => Convert.ToDecimal(x.Amount));
            decimal toBeColl = filterList.Where(x => x.Particulars.Equals("Total Cash To Be Collected From Outlet")).Sum(x => Convert.ToDecimal(x.Amount));
            decimal actualCash = filterList.Where(x => x.Particulars.Equals("Actual Cash")).Sum(x => Convert.ToDecimal(x.Amount));
            DayEndReportData newData = new DayEndReportData
            {
                Particulars = "Diff Excess Or Shortages",
                Amount = (openingBal + toBeColl - actualCash),
            };
            newData.AmountAsString = newData.Amount.ToString("0.00");
            // No blank row follows here, unlike the per-user overload.
            filterList.Add(newData);
        }

        /// <summary>
        /// The per-user overloads match the all-users versions, but they filter on UserId and stamp
        /// each new row with it.
        /// </summary>
        private void CalculationForTotalCashSales(long userId)
        {
            decimal totalCashAmt = filterList.Where(x => x.Particulars.Equals("Total Cash Sales") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
            DayEndReportData newData = new DayEndReportData
            {
                Particulars = "Total Cash Amount",
                Amount = totalCashAmt,
            };
            newData.AmountAsString = newData.Amount.ToString("0.00");
            // Stamping the user id is what lets CalculationForCashToBeReceived(userId) find this
            // total.
            newData.UserId = userId;
            filterList.Add(newData);
        }

        private void CalculationForTotalCardSales(long userId)
        {
            // Only card rows tagged with this user count; Detail must hold numeric text on them.
            decimal totalCardAmt = filterList.Where(x => x.IsCard == 1 && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Detail));
            DayEndReportData newData = new DayEndReportData
            {
                Particulars = "Total Card Amount",
                Amount = totalCardAmt,
            };
            newData.AmountAsString = newData.Amount.ToString("0.00");
            newData.UserId = userId;
            filterList.Add(newData);
        }

        private void CalculationForTotalCouponSales(long userId)
        {
            List<DayEndReportData> couponAmtList = filterList.Where(x => x.IsCoupon == 1 && x.UserId.Equals(userId)).ToList();
            if (couponAmtList != null && couponAmtList.Count > 0)
            {
                foreach (var drData in couponAmtList)
                {
                    DayEndReportData newData = new DayEndReportData
                    {
                        Particulars = "Total " + drData.Particulars,
                        Amount = Convert.ToDecimal(drData.Detail),
                    };
                    newData.AmountAsString = newData.Amount.ToString("0.00");
                    newData.UserId = userId;
                    filterList.Add(newData);
                }
                
            }
            filterList.Add(new DayEndReportData());
        }
        /// <summary>
        /// Example for one user: cash 800 plus party receipts 0 minus cash paid 150 gives 650.
        /// </summary>
        private void CalculationForCashToBeReceived(long userId)
        {
            decimal totalCashAmt = filterList.Where(x => x.Particulars.Equals("Total Cash Amount") && x.UserId.Equals(userId)).Sum(x => x.Amount);
            decimal totalCashPaid = filterList.Where(x => x.Particulars.Equals("Total Cash Paid") && x.UserId.Equals(userId)).Sum(x => x.Amount);
            // Party receipts are filtered by user here, like the other sums in this overload.
            decimal partyReceiptAmt = filterList.Where(x => x.Particulars.Equals("Party Receipts") && x.UserId.Equals(userId)).Sum(x => x.Amount);
            DayEndReportData newData = new DayEndReportData
            {
                Particulars = "Total Cash To Be Collected From Outlet",
                Amount = (totalCashAmt + partyReceiptAmt - totalCashPaid),
            };
            newData.AmountAsString = newData.Amount.ToString("0.00");
            // Tagged so CalulationForShortageOrExcess(userId) picks it up for this user.
            newData.UserId = userId;
            filterList.Add(newData);
            filterList.Add(new DayEndReportData());
        }
        private void CalulationForShortageOrExcess(long userId)
        {
            // Sums every Opening Balance row for this user, so if several results use that label,
            // all of them add in.
            decimal openingBal = filterList.Where(x => x.Particulars.Equals("Opening Balance") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
            decimal toBeColl = filterList.Where(x => x.Particulars.Equals("Total Cash To Be Collected From Outlet") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
            decimal actualCash = filterList.Where(x => x.Particulars.Equals("Actual Cash") && x.UserId.Equals(userId)).Sum(x => Convert.ToDecimal(x.Amount));
            DayEndReportData newData = new DayEndReportData
            {
                Particulars = "Diff Excess Or Shortages",
                Amount = openingBal + toBeColl - actualCash,
            };
            newData.AmountAsString = newData.Amount.ToString("0.00");
            newData.UserId = userId;
            // Holds the figure of the last user processed; each call overwrites it.
            userWiseOpenBal = newData.Amount;
            filterList.Add(newData);
            filterList.Add(new DayEndReportData());
        }
        /// <summary>
        /// Added only when the slip query returned text, directly before its rows; it has no
        /// AmountAsString, so it relies on the IsBold set here.
        /// </summary>
        private void GetHeaderForCashDepositSlip()
        {
            DayEndReportData newData = new DayEndReportData
            {
                Particulars = "Cash Deposit Slip",
                IsBold = true,                
            };
            filterList.Add(newData);
        }
        /// <summary>
        /// Any row whose amount text is set is drawn bold. Blank amounts, zero amounts and
        /// separator rows stay plain.
        /// </summary>
        private void MakeTotalRowBold(List<DayEndReportData> classList)
        {
            foreach (var item in classList)
            {
                // Only sets IsBold and never clears it, so rows that came in bold stay bold.
                if (!string.IsNullOrEmpty(item.AmountAsString))
                {
                    item.IsBold = true;
                }
            }
        }
        #region IReport Members
        /// <summary>
        /// A plain auto-property; nothing in this control reads it.
        /// </summary>
        public int ReportID { get; set; }

        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Returns true and loads nothing; data is fetched only from the View button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The print designer receives empty rows only as type samples for the field list.
            NewPrintDesignHelper pdHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Existing.ToString());
            pdHelper.PrintDesignProcess(new DayEndReportData(), new DayEndReportData(),
                new DayEndReportData(), PrintMode.Existing.ToString());
        }

        /// <summary>
        /// Passes this control, the grid, the built-in layout and the stored StandardColumns, which
        /// is null when the configuration had none.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }

        /// <summary>
        /// Exports from the grid as currently bound, so it reflects the last View run; the menu
        /// item name is passed as the report name.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }
        /// <summary>
        /// Hands the same inputs as export to the email helper.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        /// <summary>
        /// Always returns true; the helper receives the grid and the built-in layout.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }
        public void ClearReport()
        {
            // Clearing resets both dates to today, then rebuilds the view model and every combo
            // source.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A fresh view model drops all selections. The options panel must be rebound to its
            // summary data, or the date pickers keep writing to the old object.
            this._viewModel = new SMDayEndReportViewModel();
            spOptions.DataContext = this._viewModel._summaryData;
            _viewModel.BranchList = this.ch.GetUserWiseBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            comboCashAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;
            _viewModel.ComboCheckBoxUsersList = _viewModel.GetComboCheckBoxUsersList();
            comboUser.ItemsSource = _viewModel.ComboCheckBoxUsersList;
            // The combo text is cleared separately from the new item sources.
            comboBranch.Text = string.Empty;
            comboCashAccount.Text = string.Empty;
            comboUser.Text = string.Empty;
            dynamicReport.dgReport.ItemsSource = null;
            // Because classList may be the same instance as filterList after a View, this also
            // empties filterList.
            classList.Clear();
        }

        /// <summary>
        /// Only unbinds the grid; no row is added.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart always start from the built-in column layout merged with the user's
            // columns, not from the stored configuration.
            ch.PivotProcess(_fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (from x in this.GetColumnXElementList().Elements().Elements() select x).ToList()), dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Uses the same merged built-in layout as pivot and passes an empty DayEndReportData as
        /// the row type sample.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (from x in this.GetColumnXElementList().Elements().Elements() select x).ToList()), dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayEndReportData());
        }
    }
}
