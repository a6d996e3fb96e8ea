/*
 * Shows a day-end summary as a Field/Value grid, filtered by date range, branches and cash
 * accounts. The constructor loads the user's required columns, fills both filter combos and
 * applies the stored configuration, which creates the grid columns and may supply formula,
 * condition and group-by settings. On View, an XML request is built and sent to the database, and
 * AssignFilterList flattens the reply into sectioned rows. Formula, condition and grouping steps
 * then run before the grid is bound. Changing either combo empties the grid, and the IReport
 * members pass the grid and summary data to shared helpers.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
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
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DayEndReport.xaml
    /// </summary>
    public partial class DayEndReport : UserControl, IReport
    {
        #region Variables

        /// <summary>
        /// Menu entry this report was opened for; it drives the configuration lookup, supplies the
        /// menu name used by export and email, and is stored in the grid's Tag.
        /// </summary>
        private FusilMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Section label used by AssignFilterList: it is set when a heading key is reached and
        /// copied into the Type of each following row. As a field it keeps its last value between
        /// calls, so rows that come before the first heading key take whatever label was left,
        /// which is empty only on the first run.
        /// </summary>
        private string type = string.Empty;
        private DayEndReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;

        /// <summary>
        /// Rows behind the grid; replaced on each View and reset by the combo handlers and
        /// ClearReportData.
        /// </summary>
        private List<DayEndReportData> classList;

        private ConfigurationHelper ch;
        /// <summary>
        /// Formula column settings; stays null unless the stored configuration has a non-empty
        /// formula element, and each use on View, print, export and email passes it as it stands.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the configuration; grouping on View runs only when
        /// the values list has at least one entry.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Conditions from the configuration; an empty list skips condition filtering on View.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Column elements that carry a column or row color. ApplyingConfiguration replaces this
        /// element, and btnView_Click uses it to style rows and cells.
        /// </summary>
        private XElement colorsColumnXEle = new XElement(GeneralData.ColumnsData);
        /// <summary>
        /// StandardColumns element from the configuration, kept for printing; it stays null when
        /// the configuration has no such element.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;

        /// <summary>
        /// Columns the user must see; merged with every column layout before grid, pivot or chart
        /// columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;

        private DataConnHelper dch;

        private MSGHelper msh;

        /// <summary>
        /// Formats each summed value through the currency converter before it is shown.
        /// </summary>
        ListHelper lh = new ListHelper();

        #endregion

        /// <summary>
        /// Order matters: the helpers and the required-columns list must exist before
        /// ApplyingConfiguration builds the grid columns, and Tag is set last because
        /// ApplyingConfiguration replaces the color element created by the field initializer.
        /// </summary>
        public DayEndReport(FusilMenuItemData fmData)
        {
            InitializeComponent();

            #region ClassObjectInstance
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new DayEndReportViewModel();
            classList = new List<DayEndReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            #endregion

            #region GetRequiredColumnsList

            // Needed by every call to GetUserRequiredColumnsWithDefaultColumns, including the one
            // inside ApplyingConfiguration below.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            #endregion

            #region Filter Agt ComboBox

            // The branch list is loaded first because the combo-check-box entries are derived from
            // it by the view model.
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            comboCashAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;
            
            

            #endregion

            // The handlers are attached after the item sources are set, so they only see selection
            // changes made afterwards.
            comboCashAccount.SelectionChanged += comboCashAccount_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;

            #region Tax Configiguartion

            ApplyingConfiguration();

            // Binds the options panel to the summary data, which holds the from and to dates read
            // on View.
            spOptions.DataContext = _viewModel._summaryData;
            // Tags the grid with the POS transaction id, the same id sent as the POS menu item in
            // the request.
            dynamicReport.dgReport.TransactionId = MenuItemId.POS;

            #endregion

            Loaded += DayEndReport_Loaded;

            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration so the Tag refers to the rebuilt color element
            // rather than the one from the field initializer.
            Tag = colorsColumnXEle;
        }        

        /// <summary>
        /// Leaves every field at its initializer value and does not call InitializeComponent, so
        /// the named controls are not created.
        /// </summary>
        public DayEndReport()
        {
        }

        /// <summary>
        /// A change of branch selection discards the shown rows, so the user must press View again.
        /// classList is left holding one blank row while the grid itself stays unbound, and the
        /// total summary is recalculated for the empty grid.
        /// </summary>
        void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;

            // The list has just been recreated, so the block below runs on every call.
            classList = new List<DayEndReportData>();

            if (classList.Count == 0)
            {
                classList.Add(new DayEndReportData());

                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// Same reset as the branch handler, triggered by the cash account combo.
        /// </summary>
        void comboCashAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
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

        private void DayEndReport_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #region Configuration

        /// <summary>
        /// Reads the stored configuration for this menu item and walks its child elements by name.
        /// StandardColumns creates the grid columns and collects colored columns; FormulaColumn,
        /// GroupByData and Conditions fill the fields used on View. Grid columns are added only
        /// when a StandardColumns element is present, or when the configuration is missing or has
        /// no children.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Replaced on every call, so colors from an earlier configuration do not carry over.
            colorsColumnXEle = new XElement(GeneralData.Columns);

            if (configEle != null && configEle.HasElements)
            {
                foreach (var ele in configEle.Elements())
                {
                    if (ele.Name.ToString().Equals(GeneralData.StandardColumns))
                    {
                        // Taken from configEle rather than ele, so Element returns the first
                        // StandardColumns element even if several exist.
                        var columnsListXEle = configEle.Element(GeneralData.StandardColumns);

                        configColumnsListXEle = columnsListXEle; //Print Mechanism Purpose

                        if (columnsListXEle != null && columnsListXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsListXEle.Elements().ToList()));

                            foreach (XElement xEle in columnsListXEle.Elements())
                            {
                                // A column counts as colored when it has a column-color or
                                // row-color child; only such columns are copied into the color
                                // element.
                                if ((xEle.Element(GeneralData.ColumnColor) != null || xEle.Element(GeneralData.RowColor) != null) && xEle.HasElements)
                                {
                                    colorsColumnXEle.Add(xEle);
                                }
                            }
                        }
                        else
                        {
                            // A configured but empty StandardColumns element falls back to the
                            // built-in Field/Value/Type layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals(GeneralData.FormulaColumn))
                    {
                        var forumalColumnEle = configEle.Element(GeneralData.FormulaColumn);

                        if (forumalColumnEle != null && forumalColumnEle.HasElements)
                        {
                            FormulaEle = forumalColumnEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals(GeneralData.GroupByData))
                    {
                        // Keys and values are read separately; if only one of them is configured,
                        // the other keeps its current list, which starts empty.
                        foreach (XElement grpEle in ele.Elements())
                        {
                            if (grpEle.Name.ToString().Equals(GeneralData.GroupByKeys))
                            {
                                keysList = gbh.GetKeysList(grpEle);
                            }
                            else if (grpEle.Name.ToString().Equals(GeneralData.GroupByValues))
                            {
                                valuesList = gbh.GetValuesList(grpEle);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals(GeneralData.Conditions))
                    {
                        // Parses the condition elements into the list applied to the rows on View.
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                // No stored configuration, or one with no children: the grid gets the built-in
                // layout.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returns a freshly parsed copy of the built-in layout on each call: a root holding
        /// StandardColumns with three Column elements bound to Field, Value and Type, the last one
        /// hidden. Callers reach the Column elements with Elements().Elements(), stepping over the
        /// StandardColumns level. Since each call returns a new element, a caller that changes it
        /// does not affect later calls.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xEle = "<ReportConfigurationData> <StandardColumns><Column RNo=\"0\" Binding=\"Field\" ColumnName=\"Field\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"0\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" /><Column RNo=\"1\" Binding=\"Value\" ColumnName=\"Value\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"0\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" /><Column RNo=\"2\" Binding=\"Type\" ColumnName=\"Type\" Caption=\"\" DataType=\"Text\" Width=\"150\" IsHidden=\"1\" Total=\"0\" GroupSum=\"0\" GroupCount=\"0\" TotalSum=\"0\" TotalCount=\"0\" PivotType=\"2\" /></StandardColumns></ReportConfigurationData>  ";
            return XElement.Parse(xEle);
        }

        #endregion

        #region Report Data
        /// <summary>
        /// Styles are assigned before the data is loaded, so the newly bound rows pick up the color
        /// rules from the configuration.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);

            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Needs both dates from the summary data and at least one ticked branch; missing dates
        /// show a message, and no ticked branch clears the report. The request is a ReportData root
        /// with one Options element carrying the POS and POS returns menu item ids and the dates,
        /// plus one BranchesData child per branch and optionally one CashAccountsData child per
        /// account. The reply becomes rows, then formula, conditions and grouping run in that order
        /// before binding.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {

            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                var filterList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();

                if (filterList != null && filterList.Count > 0)
                {
                    XElement reportXele = new XElement(GeneralData.ReportData);

                    var optionsXEle = new XElement(GeneralData.Options,
                                       new XAttribute(GeneralData.POSMenuItemId, (int)MenuItemId.POS),
                                       new XAttribute(GeneralData.POSReturnsMenuItemId, (int)MenuItemId.POSReturns),
                                       new XAttribute(GeneralData.FromDate, _viewModel._summaryData.FromDateAsyyyyMMdd),
                                       new XAttribute(GeneralData.ToDate, _viewModel._summaryData.ToDateAsyyyyMMdd)
                                       );

                    // When the first combo entry is ticked, every branch in BranchList is sent
                    // rather than only the ticked entries.
                    if(_viewModel.ComboCheckBoxBranchList[0].Selected)
                    {
                        foreach (var branch in _viewModel.BranchList)
                        {
                            var XEle = new XElement(GeneralData.BranchesData,
                               new XAttribute(GeneralData.BranchId, branch.Id)
                               );
                            optionsXEle.Add(XEle);
                        }
                    }
                    else
                    {
                        foreach (var branch in filterList)
                        {
                            var XEle = new XElement(GeneralData.BranchesData,
                               new XAttribute(GeneralData.BranchId, branch.Id)
                               );
                            optionsXEle.Add(XEle);
                        }
                    }

                    // Account filtering is optional: with no ticked accounts, no account element
                    // is added to the request.
                    var filterList1 = _viewModel.ComboCheckBoxAccountList.Where(x => x.Selected).ToList();
                    if (filterList1 != null && filterList1.Count > 0)
                    {
                        // As with branches, a ticked first entry sends every account in
                        // CashAccountList instead of the ticked ones.
                        if (_viewModel.ComboCheckBoxAccountList[0].Selected)
                        {
                            foreach (var account in _viewModel.CashAccountList)
                            {
                                var XEle = new XElement(GeneralData.CashAccountsData,
                                   new XAttribute(GeneralData.CashAccountId, account.Id)
                               );
                                optionsXEle.Add(XEle);
                            }
                        }
                        else
                        {
                            foreach (var account in filterList1)
                            {
                                var XEle = new XElement(GeneralData.CashAccountsData,
                                   new XAttribute(GeneralData.CashAccountId, account.Id)
                               );
                                optionsXEle.Add(XEle);
                            }
                        }
                    }

                    reportXele.Add(optionsXEle);

                    // A null or empty reply clears the whole report, including the filter
                    // selections.
                    string resultFromDB = dch.GetResultFromDataBase(SPName.CRT_DayEndReport.ToString(), reportXele, TransType.Report.ToString());

                    if (!string.IsNullOrEmpty(resultFromDB))
                    {
                        var dataXele = XElement.Parse(resultFromDB);
                        var filterList2 = AssignFilterList(dataXele);

                        if (FormulaEle != null)
                        {
                            // The formula is applied to each row in place; Select is used only to
                            // visit every row and keep the list.
                            filterList2 = filterList2.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                        }

                        // Condition filtering returns a base-typed list, which is cast back to
                        // DayEndReportData.
                        if (conditionsList.Count > 0)
                            filterList2 = gbh.GetConditionsDataList(filterList2, conditionsList).Cast<DayEndReportData>().ToList();

                        // Grouping needs a values list with at least one entry; keys alone have no
                        // effect.
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            filterList2 = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList2, keysList, valuesList, new DayEndReportData()).Cast<DayEndReportData>().ToList();
                        }

                        classList = filterList2;
                        // Clearing ItemsSource first makes the grid drop the old rows before the
                        // new list is attached.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;

                        // A reply that yields no rows leaves the grid unbound but keeps the
                        // filters, unlike an empty reply, which clears them.
                        if (classList.Count == 0)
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
                    ClearReportData();
                }
            }
            else
            {
                // With only the from date set, the message asks for the to date; with only the to
                // date set, it asks for the from date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                else if (dpFromDate.SelectedDate.HasValue)
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                else
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
            }
        }

        /// <summary>
        /// Flattens the database reply into display rows. Each distinct attribute name found on any
        /// child element becomes one row whose Value is the sum of that attribute over all
        /// children, in the order names are first met. Some names open a section first: a blank
        /// row, a heading row whose Field is the section name, and another blank row; later rows
        /// copy that name into Type. For example, values 100 and 50 for SalesWithInclusiveTax give
        /// a heading, a blank row and a row holding the converted 150.
        /// </summary>
        private List<DayEndReportData> AssignFilterList(XElement dataXele)
        {
            var filterList = new List<DayEndReportData>();

            if (dataXele != null && dataXele.HasElements)
            {
                // Names are gathered across all children, so a name present on only some children
                // still gets one row, summed over the children that have it.
                var attrNamesList = dataXele.Elements().Attributes().Select(x => x.Name.ToString()).Distinct().ToList();

                if (attrNamesList != null && attrNamesList.Count > 0)
                {
                    foreach (var key in attrNamesList)
                    {
                        // TotalCouponsAmount gets no plain row of its own; the coupon section in
                        // the else branch takes its place.
                        if (key != "TotalCouponsAmount")
                        {
                            DayEndReportData data = new DayEndReportData();

                            // The sales heading has no leading blank row, unlike the other
                            // headings.
                            if (key == "SalesWithInclusiveTax")
                            {
                                type = "Sales Values";

                                DayEndReportData accName = new DayEndReportData();
                                accName.Field = type;
                                filterList.Add(accName);

                                filterList.Add(new DayEndReportData());
                            }
                            else if (key == "SalesReceipts")
                            {
                                filterList.Add(new DayEndReportData());

                                type = "Vouchers";

                                DayEndReportData accName = new DayEndReportData();
                                accName.Field = type;
                                filterList.Add(accName);

                                filterList.Add(new DayEndReportData());
                            }
                            else if (key == "Refund")
                            {
                                filterList.Add(new DayEndReportData());

                                type = "Refund/Exchange";

                                DayEndReportData accName = new DayEndReportData();
                                accName.Field = type;
                                filterList.Add(accName);

                                filterList.Add(new DayEndReportData());
                            }
                            else if (key == "NoofItemsSold")
                            {
                                filterList.Add(new DayEndReportData());

                                type = "Sales Count";

                                DayEndReportData accName = new DayEndReportData();
                                accName.Field = type;
                                filterList.Add(accName);

                                filterList.Add(new DayEndReportData());
                            }
                            else if (key == "Cash")
                            {
                                filterList.Add(new DayEndReportData());

                                type = "Collection";

                                DayEndReportData accName = new DayEndReportData();
                                accName.Field = type;
                                filterList.Add(accName);

                                filterList.Add(new DayEndReportData());
                            }
                            else if (key == "OpeningFloatPayIn")
                            {
                                filterList.Add(new DayEndReportData());

                                type = "Cash Opening And Closing";

                                DayEndReportData accName = new DayEndReportData();
                                accName.Field = type;
                                filterList.Add(accName);

                                filterList.Add(new DayEndReportData());
                            }

                            data.Field = key;

                            // Each value is parsed with Convert.ToDecimal, so a non-numeric
                            // attribute throws FormatException and stops the report.
                            var grp = dataXele.Elements().Where(x => x.Attribute(key) != null)
                                .Select(x => Convert.ToDecimal(x.Attribute(key).Value)).ToList();

                            if (grp != null)
                            {
                                data.Value = grp.Sum(x => x).ToString();
                                // The raw decimal sum is formatted by the currency converter;
                                // Value holds display text from here on.
                                data.Value = lh.ApplyCurrencyConverter(data.Value);
                            }

                            // Keys that are not heading keys take the type of the last heading
                            // reached.
                            data.Type = type;
                            filterList.Add(data);
                        }
                        else
                        {
                            // The coupon section lists one row per coupon from ReportData/Coupons,
                            // then the summed TotalCouponsAmount row, all typed with the coupon
                            // section name.
                            type = "Coupons Details";
                            filterList.Add(new DayEndReportData());

                            DayEndReportData accName = new DayEndReportData();
                            accName.Field = type;
                            filterList.Add(accName);

                            filterList.Add(new DayEndReportData());

                            if (dataXele.Element(GeneralData.ReportData) != null && dataXele.Element(GeneralData.ReportData).Element(GeneralData.Coupons) != null)
                            {
                                var xeles = dataXele.Element(GeneralData.ReportData).Element(GeneralData.Coupons).Elements().ToList();

                                if (xeles != null && xeles.Count > 0)
                                {
                                    foreach (var xele in xeles)
                                    {
                                        DayEndReportData couEle = new DayEndReportData();
                                        // Each coupon element must carry both the coupon name and
                                        // total attributes; a missing one throws
                                        // NullReferenceException.
                                        couEle.Field = xele.Attribute(GeneralData.Coupon).Value;
                                        couEle.Value = Convert.ToDecimal(xele.Attribute(GeneralData.Total).Value).ToString();
                                        couEle.Value = lh.ApplyCurrencyConverter(couEle.Value);
                                        couEle.Type = type;
                                        filterList.Add(couEle);
                                    }
                                }
                            }

                            DayEndReportData couData = new DayEndReportData();
                            couData.Field = key;

                            var grp = dataXele.Elements().Where(x => x.Attribute(key) != null)
                                .Select(x => Convert.ToDecimal(x.Attribute(key).Value)).ToList();

                            if (grp != null)
                            {
                                couData.Value = grp.Sum(x => x).ToString();
                                couData.Value = lh.ApplyCurrencyConverter(couData.Value);
                            }
                            couData.Type = type;
                            filterList.Add(couData);
                            
                        }
                    }
                }


                //==========
                //Taxes
                //==========

                Dictionary<decimal, decimal> VATRateDict = new Dictionary<decimal, decimal>();

                // VAT amounts are grouped by rate: for each distinct VATRate among the VAT
                // children, the VAT attributes of children with that rate are summed. For example,
                // children with rate 5 and VAT 10, rate 5 and VAT 20, and rate 12 and VAT 30 give
                // 5 mapped to 30 and 12 mapped to 30.
                if (dataXele.Element(GeneralData.ReportData) != null && dataXele.Element(GeneralData.ReportData).Element(GeneralData.VAT) != null)
                {
                    var VATRateList = dataXele.Element(GeneralData.ReportData).Element(GeneralData.VAT).Elements().Where(x => x.Attribute(GeneralData.VATRate) != null)
                        .Select(x => Convert.ToDecimal(x.Attribute(GeneralData.VATRate).Value)).Distinct().ToList();

                    if (VATRateList != null && VATRateList.Count > 0)
                    {
                        foreach (var rate in VATRateList)
                        {


                            // The rate list is already distinct; a child with a VATRate but no VAT
                            // attribute makes the sum throw.
                            if (!VATRateDict.ContainsKey(rate)) VATRateDict.Add(rate, dataXele.Element(GeneralData.ReportData).Element(GeneralData.VAT).Elements().Where(x => x.Attribute(GeneralData.VATRate) != null && Convert.ToDecimal(x.Attribute(GeneralData.VATRate).Value).Equals(rate)).Sum(x => Convert.ToDecimal(x.Attribute(GeneralData.VAT).Value)));

                        }
                    }
                }

                //==========
                //CST Rate
                //==========

                Dictionary<decimal, decimal> CSTRateDict = new Dictionary<decimal, decimal>();

                // CST amounts are grouped the same way, over the same VAT children, using the
                // CSTRate and CST attributes.
                if (dataXele.Element(GeneralData.ReportData) != null && dataXele.Element(GeneralData.ReportData).Element(GeneralData.VAT) != null)
                {
                    var CSTRateList = dataXele.Element(GeneralData.ReportData).Element(GeneralData.VAT).Elements().Where(x => x.Attribute(GeneralData.CSTRate) != null)
                        .Select(x => Convert.ToDecimal(x.Attribute(GeneralData.CSTRate).Value)).Distinct().ToList();

                    if (CSTRateList != null && CSTRateList.Count > 0)
                    {
                        foreach (var rate in CSTRateList)
                        {


                            if (!CSTRateDict.ContainsKey(rate)) CSTRateDict.Add(rate, dataXele.Element(GeneralData.ReportData).Element(GeneralData.VAT).Elements().Where(x => x.Attribute(GeneralData.CSTRate) != null && Convert.ToDecimal(x.Attribute(GeneralData.CSTRate).Value).Equals(rate)).Sum(x => Convert.ToDecimal(x.Attribute(GeneralData.CST).Value)));

                        }
                    }
                }


                // The tax section is added whether or not any rates were found, so its heading can
                // appear with no rows under it.
                filterList.Add(new DayEndReportData());

                type = "VAT/CST";

                DayEndReportData taxData = new DayEndReportData();
                taxData.Field = type;
                filterList.Add(taxData);

                filterList.Add(new DayEndReportData());

                foreach (var kvp in VATRateDict)
                {
                    DayEndReportData data = new DayEndReportData();
                    // The label uses the decimal's own text, so a rate read as 5 gives VATRate5%
                    // and one read as 5.00 gives VATRate5.00%.
                    data.Field = "VATRate" + kvp.Key.ToString() + "%";
                    data.Value = kvp.Value.ToString();
                    data.Value = lh.ApplyCurrencyConverter(data.Value);
                    data.Type = type;
                    filterList.Add(data);

                }

                // CST rows follow all VAT rows, each group in the order its rates were first
                // found.
                foreach (var kvp in CSTRateDict)
                {
                    DayEndReportData data = new DayEndReportData();
                    data.Field = "CSTRate" + kvp.Key.ToString() + "%";
                    data.Value = kvp.Value.ToString();
                    data.Value = lh.ApplyCurrencyConverter(data.Value);
                    data.Type = type;
                    filterList.Add(data);

                }


                //==========
                //User Wise InclTax Sales
                //==========
                filterList.Add(new DayEndReportData());

                // The user-wise section is always added; it holds one row per element under
                // ReportData/UserWiseSales, with the user as Field and the bill value as Value,
                // and repeated users are not summed.
                type = "UserWiseInclTaxSales";

                DayEndReportData userData = new DayEndReportData();
                userData.Field = type;
                filterList.Add(userData);

                filterList.Add(new DayEndReportData());

                Dictionary<decimal, decimal> UserWiseDict = new Dictionary<decimal, decimal>();

                if (dataXele.Element(GeneralData.ReportData) != null && dataXele.Element(GeneralData.ReportData).Element(GeneralData.UserWiseSales) != null)
                {
                    var xeles = dataXele.Element(GeneralData.ReportData).Element(GeneralData.UserWiseSales).Elements().ToList();

                    if (xeles != null && xeles.Count > 0)
                    {
                        foreach (var xele in xeles)
                        {
                            DayEndReportData couEle = new DayEndReportData();
                            couEle.Field = xele.Attribute(GeneralData.User).Value;

                            couEle.Value = Convert.ToDecimal(xele.Attribute(GeneralData.BillValue).Value).ToString();
                            couEle.Value = lh.ApplyCurrencyConverter(couEle.Value);


                            couEle.Type = type;
                            filterList.Add(couEle);
                        }
                    }
                }

                return filterList;
            }

            // An empty or childless reply gives an empty list, which the caller binds and then
            // unbinds because it has no rows.
            return filterList;
        }

        #endregion

        #region IReport Methods

        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// 1 -> Required Filter Options
        /// 2 -> Required Data Options
        /// </summary>
        /// <returns></returns>
        public int ReportOptions()
        {
            // Reports that this report needs the filter options panel.
            return (int)Models.ReportSelection.FilterOptions;
        }

        public bool ViewReport()
        {
            // Always allows viewing; no state is checked here.
            return true;
        }

        public void PrintDesign()
        {
            // Runs print design in direct print mode, with three empty DayEndReportData instances
            // as the data arguments.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.DirectPrint.ToString());
            pdh.PrintDesignProcess(new DayEndReportData(), new DayEndReportData(), new DayEndReportData(), PrintMode.DirectPrint.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives both the built-in layout and the configured columns, which stay
            // null when the configuration had no StandardColumns element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle
                , _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle
                , _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and email read the summary data from the current view model, so after
            // ClearReportData they see the new, empty one.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport
                , _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName
                , _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource
               , GetColumnXElementList(), FormulaEle, _fmData.MenuItemName
               , _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the current grid layout against the built-in column list; this method always
            // returns true.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut
                (_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        #endregion

        #region ClearMethods
        public void RefreshReport()
        {
        }
        public void ClearReport()
        {
            // Both date pickers are reset to the current date and time before the data and filters
            // are cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        /// <summary>
        /// Creates a new view model, so the options panel and both combos must be rebound to its
        /// lists, and any earlier selections are lost. The combo text is cleared after the new
        /// sources are set.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DayEndReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            comboCashAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;

            comboBranch.Text = string.Empty;
            comboCashAccount.Text = string.Empty;

            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Leaves the grid unbound when the reply produced no rows; the filters are kept.
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both start from the built-in layout merged with the user's required
            // columns, not from the configured StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                 dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart helper also receives an empty DayEndReportData instance along with the
            // same layout and formula settings as the pivot.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayEndReportData());
        }


    }
}
