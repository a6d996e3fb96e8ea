/*
 * A WPF report control that builds a day-end summary. When View is pressed it checks the date
 * range and branch selection, then packs the dates, the POS and POS-returns menu ids, and the
 * chosen branch and cash-account ids into an XML parameter element. It runs a stored procedure
 * through the data connection helper and turns the returned XML into flat Field/Value/Type rows,
 * grouped under heading rows. The constructor loads the user's saved layout once: columns,
 * colours, formula, conditions and group-by. Those fields are reused on every View to post-process
 * the rows, and by the print, export, email, pivot and chart members. Changing a branch or
 * cash-account selection empties the grid, and clearing rebuilds the view model and rebinds the
 * options panel and both combos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Rules;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using ValdaVio;
using System.Xml.Linq;
using GarlaRex;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Controls;
using TalleTor.Helpers;

using System.Windows;
using PrivoLia;
using RalbeFen.Helpers;
using TalleTor.DataModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    /// Interaction logic for  DayEndReportUC.xaml
    /// </summary>

    public partial class DayEndReportUC : UserControl, IReport
    {
        #region "Varibales"

        /// <summary>
        /// Menu item data passed to the constructor. It supplies the menu item id, the user's
        /// required columns and the saved configuration, and it becomes the Tag of the dynamic
        /// report.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData _fmData;
        private int _menuItemId;
        SMDayEndReportViewModel _viewModel;
        /// <summary>
        /// Heading text of the section currently being filled by AssignFilterList. It is stamped
        /// onto each value row's Type, and because it is a field it keeps its last value between
        /// calls.
        /// </summary>
        string type = string.Empty;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows bound to the report grid after the last successful View.
        /// </summary>
        private List<DayEndReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// Saved formula configuration. It is set only when the saved layout has a non-empty
        /// FormulaColumn element; while it is null, View skips formula evaluation.
        /// </summary>
        XElement FormulaEle = null;
        MSGHelper msh;
        /// <summary>
        /// Group-by keys from the saved layout. Grouping runs only when the values list below is
        /// non-empty as well.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Saved filter conditions. When the list is empty, View skips filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element, handed to the print members. It stays null when the saved
        /// layout has no such element.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Replaced in ApplyingConfigurations by a "Columns" element that keeps only saved columns
        /// with a ColumnColor child. That replaced element becomes this control's Tag and drives
        /// the cell styling on View.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        ListHelper lh;
        #endregion "Varibales"
        #region "Constructor"

        /// <summary>
        /// Helpers and view model must exist before ApplyingConfigurations runs, because it reads
        /// ch, gbh and the user column list. The options panel is bound last, to the summary data
        /// that View reads the dates from.
        /// </summary>
        public DayEndReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            this.InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            msh = new MSGHelper();
            _viewModel = new SMDayEndReportViewModel();
            classList = new List<DayEndReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            lh = new ListHelper();
            // Loaded before ApplyingConfigurations, which merges this list with the configured or
            // default columns to build the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            // The combo list is derived from BranchList, so BranchList has to be assigned first.
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            _viewModel.ComboCheckBoxAccountList = _viewModel.GetComboCheckBoxAccountList();
            comboCashAccount.ItemsSource = _viewModel.ComboCheckBoxAccountList;
            // These handlers clear the grid whenever either selection changes, so old results
            // disappear until View is pressed again.
            comboCashAccount.SelectionChanged += comboCashAccount_SelectionChanged;
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            ApplyingConfigurations();
            // The options panel binds to the summary data whose FromDateAsyyyyMMdd and
            // ToDateAsyyyyMMdd strings View checks before querying.
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.TransactionId = TalleTor.LandevelEnums.MenuItemId.DayEndReport;
            Loaded += DayEndReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfigurations, so the Tag holds the colour element built there
            // rather than the initial "ColumnsData" element.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Creates no visual tree, helpers or view model. Every field stays null or at its
        /// initializer, so the report members depend on the other constructor.
        /// </summary>
        public DayEndReportUC()
        {
        }

        #endregion "Constructor"
        /// <summary>
        /// Unbinds the grid and recalculates its total summary, so totals from the previous branch
        /// selection are not left on screen.
        /// </summary>
        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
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
        /// Same reset as the branch handler, triggered by a change in the cash-account selection.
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
        /// Nothing runs on load; all setup happens in the constructor.
        /// </summary>
        private void DayEndReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }
        #region "Apply User Configurations"

        /// <summary>
        /// This method used to apply user configuration for reports.
        /// </summary>
        private void ApplyingConfigurations()
        {
            // Saved report configuration for this menu item. A null or childless result falls
            // through to the default columns below.
            XElement xe = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Starts a fresh colour container, so only coloured columns from this load are
            // collected.
            colorsColumnXEle = new XElement("Columns");
            if (xe != null && xe.HasElements)
            {
                // Each child is dispatched by name to StandardColumns, FormulaColumn, GroupByData
                // or Conditions. Children with any other name are ignored.
                foreach (XElement ele in xe.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looks up the first StandardColumns child of the root rather than using
                        // ele itself. If that element appears more than once, the first one is
                        // processed each time.
                        XElement columnsConfigEle = xe.Element("StandardColumns");
                        configColumnsListXEle = columnsConfigEle;
                        if (columnsConfigEle != null && columnsConfigEle.HasElements)
                        {
                            // Grid columns are the user's required columns combined with the saved
                            // column definitions.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsConfigEle.Elements().ToList()));
                            foreach (XElement ele1 in columnsConfigEle.Elements())
                            {
                                // Copies only column elements that contain a ColumnColor child.
                                // These become the source for AssignCellStyle on View.
                                if (ele1.Element("ColumnColor") != null && ele1.HasElements)
                                {
                                    colorsColumnXEle.Add(ele1);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in layout.
                            // The two Elements() calls step from the root through StandardColumns
                            // to its Column elements.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaConfigEle = xe.Element("FormulaColumn");
                        if (FormulaConfigEle != null && FormulaConfigEle.HasElements)
                        {
                            FormulaEle = FormulaConfigEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByDataXele in ele.Elements())
                        {
                            if (groupByDataXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Keys and values are read independently, so a layout can supply
                                // keys without values, and in that case no grouping happens.
                                keysList = gbh.GetKeysList(groupByDataXele);
                            }
                            else if (groupByDataXele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByDataXele);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        // The conditions list replaces the empty list made in the constructor.
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                // Without saved configuration the default columns are used. FormulaEle stays null
                // and the conditions and values lists stay empty, so View does no formula,
                // filtering or grouping.
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion

        #region "Get and Assign XML Data to Dataobject to Bind DataGrid Dynamically"
        /// <summary>
        /// This method returns the default column configuration of the report as XML.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Three default columns: Field, Value and a hidden Type (IsHidden='1'). They match the
            // three properties AssignFilterList fills on each DayEndReportData row.
            string colXML = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Field' ColumnName='Field' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='1' Binding='Value' ColumnName='Value' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";
            // Parsed anew on each call, so every caller gets its own element tree and can modify
            // it without affecting the others.
            return XElement.Parse(colXML);
        }
        #endregion
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles from the saved colour columns are applied to the grid before the data is
            // fetched and bound.
            this.ch.AssignCellStyle(this.dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        private void GetReportValuesWhenViewClick()
        {
            // Both date strings must be non-empty before querying. Otherwise the date pickers
            // decide which message appears.
            if (!string.IsNullOrEmpty(this._viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(this._viewModel._summaryData.ToDateAsyyyyMMdd))
            {

                // Ticked branch entries. When none are ticked, ClearReportData resets the panel
                // instead of querying.
                List<ReportSelectionCommonMstData> BranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
                if (BranchList != null && BranchList.Count > 0)
                {
                    XElement spParameters = new XElement("ReportData");
                    // Request attributes: the POS and POS-returns menu ids as integers, and the
                    // dates in the summary data's yyyyMMdd form.
                    XElement optionsAttribEle = new XElement("Options",
                             new XAttribute("POSMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.POS)),
                             new XAttribute("POSReturnsMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.POSReturns)),
                             new XAttribute("FromDate", this._viewModel._summaryData.FromDateAsyyyyMMdd),
                             new XAttribute("ToDate", this._viewModel._summaryData.ToDateAsyyyyMMdd));
                    // The first combo entry acts as a select-all. When it is ticked, every branch
                    // in BranchList is sent, not just the ticked entries. For example, with
                    // entries [first, B1, B2] and the first ticked, BranchesData elements go out
                    // for both B1 and B2.
                    if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                    {
                        foreach (CommonMstData data in this._viewModel.BranchList)
                        {


                            XElement BranchesDataEle = new XElement("BranchesData",
                                                    new XAttribute("BranchId", data.Id));
                            optionsAttribEle.Add(BranchesDataEle);
                        }
                    }
                    else
                    {
                        foreach (ReportSelectionCommonMstData data in BranchList)
                        {


                            XElement BranchesDataEle = new XElement("BranchesData",
                                                    new XAttribute("BranchId", data.Id));
                            optionsAttribEle.Add(BranchesDataEle);
                        }
                    }
                    // A cash-account selection is optional. With nothing ticked, no
                    // CashAccountsData elements are added and the query still runs.
                    List<ReportSelectionCommonMstData> CashAccountList = this._viewModel.ComboCheckBoxAccountList.Where(x => x.Selected).ToList();
                    if (CashAccountList != null && CashAccountList.Count > 0)
                    {
                        // The first entry works as select-all here too, expanding to every account
                        // in the view model's CashAccountList.
                        if (_viewModel.ComboCheckBoxAccountList[0].Selected)
                        {
                            foreach (CommonMstData data in this._viewModel.CashAccountList)
                            {
                                XElement CashAccountsDataEle = new XElement("CashAccountsData",
                                                             new XAttribute("CashAccountId", data.Id));
                                optionsAttribEle.Add(CashAccountsDataEle);
                            }
                        }
                        else
                        {
                            foreach (ReportSelectionCommonMstData data in CashAccountList)
                            {
                                XElement CashAccountsDataEle = new XElement("CashAccountsData",
                                                          new XAttribute("CashAccountId", data.Id));
                                optionsAttribEle.Add(CashAccountsDataEle);
                            }
                        }
                    }

                    // The request is shaped as ReportData > Options(attributes) > BranchesData*,
                    // CashAccountsData*.
                    spParameters.Add(optionsAttribEle);
                    // The stored procedure result comes back as an XML string. An empty result
                    // resets the panel through ClearReportData.
                    string dsReportData = this.dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SMS_webSp_RptDayEnd.ToString(), spParameters, TalleTor.LandevelEnums.TransType.ReportData.ToString());
                    if (!string.IsNullOrEmpty(dsReportData))
                    {
                        XElement dataXele = XElement.Parse(dsReportData);
                        List<DayEndReportData> l = AssignFilterList(dataXele);
                        if (FormulaEle != null)
                        {
                            // Select with a side effect, forced to run by ToList. It evaluates the
                            // formula columns on each row in place and discards the projected
                            // list.
                            l.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                        }
                        if (conditionsList.Count > 0)
                        {
                            // Conditions filter the rows. The helper returns base objects, so they
                            // are cast back to DayEndReportData.
                            l = gbh.GetConditionsDataList(l, conditionsList).Cast<DayEndReportData>().ToList();
                        }
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            // Grouping runs only when keys exist and values are non-empty. A blank
                            // DayEndReportData is passed as the row template.
                            l = gbh.GroupingTheGivenListByUsingKeysAndValues(l, keysList, valuesList, new DayEndReportData()).Cast<DayEndReportData>().ToList();
                        }
                        //Binding DataGrid
                        classList = l;
                        // The old source is detached before the new list is bound.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                        // When post-processing leaves no rows, the grid is left unbound.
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
            else if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Please Select From Date and To Date.");
            }
            else if (dpFromDate.SelectedDate.HasValue)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Please Select To Date.");
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Message, "Please Select From Date.");
            }
        }

        /// <summary>
        /// Walks the distinct attribute names across all children of the result root, in first-seen
        /// order. Each name gives a row whose Value is the sum of that attribute over every child,
        /// formatted by the currency converter. Certain names first insert a blank row, a heading
        /// row whose Field is the section title, and another blank row. Later rows take that title
        /// as their Type until the next heading. After that come the VAT/CST and user-wise sales
        /// sections. For example, children &lt;R Cash='10' Card='5'/&gt;&lt;R Cash='2.5'/&gt; give
        /// Cash (opening "Collection") valued 12.5, then Card valued 5 with Type Collection.
        /// </summary>
        private List<DayEndReportData> AssignFilterList(XElement dataXele)
        {
            // A local list that shadows the field of the same name. The caller binds the returned
            // list.
            List<DayEndReportData> classList = new List<DayEndReportData>();
            if (dataXele != null && dataXele.HasElements)
            {
                // Distinct keeps first-seen order, so the row order follows the order of
                // attributes in the stored procedure's XML.
                List<string> distinctList = dataXele.Elements().Attributes().Select(x => x.Name.ToString()).Distinct().ToList();
                //Prosessing Sales Data
                if (distinctList != null && distinctList.Count > 0)
                {
                    foreach (string dataName in distinctList)
                    {
                        // TotalCouponsAmount gets its own section with per-coupon lines. Every
                        // other attribute becomes a single summed row.
                        if (dataName != "TotalCouponsAmount")
                        {
                            DayEndReportData v = new DayEndReportData();
                            // SalesWithInclusiveTax opens its section without a leading blank row.
                            // The other section starters put a spacer before their heading.
                            if (dataName == "SalesWithInclusiveTax")
                            {
                                type = "Sales Values";
                                DayEndReportData rd = new DayEndReportData();
                                rd.Field = type;
                                classList.Add(rd);
                                classList.Add(new DayEndReportData());
                            }
                            else if (dataName == "SalesReceipts")
                            {
                                classList.Add(new DayEndReportData());
                                type = "Vouchers";
                                DayEndReportData rd = new DayEndReportData();
                                rd.Field = type;
                                classList.Add(rd);
                                classList.Add(new DayEndReportData());
                            }
                            else if (dataName == "Refund")
                            {
                                classList.Add(new DayEndReportData());
                                type = "Refund/Exchange";
                                DayEndReportData rd = new DayEndReportData();
                                rd.Field = type;
                                classList.Add(rd);
                                classList.Add(new DayEndReportData());
                            }
                            else if (dataName == "NoofItemsSold")
                            {
                                classList.Add(new DayEndReportData());
                                type = "Sales Count";
                                DayEndReportData rd = new DayEndReportData();
                                rd.Field = type;
                                classList.Add(rd);
                                classList.Add(new DayEndReportData());
                            }
                            else if (dataName == "Cash")
                            {
                                classList.Add(new DayEndReportData());
                                type = "Collection";
                                DayEndReportData rd = new DayEndReportData();
                                rd.Field = type;
                                classList.Add(rd);
                                classList.Add(new DayEndReportData());
                            }
                            else if (dataName == "OpeningFloatPayIn")
                            {
                                classList.Add(new DayEndReportData());
                                type = "Cash Opening And Closing";
                                DayEndReportData rd = new DayEndReportData();
                                rd.Field = type;
                                classList.Add(rd);
                                classList.Add(new DayEndReportData());
                            }  
                            v.Field = dataName;
                            // Elements without the attribute are skipped. A value that is not
                            // numeric makes Convert.ToDecimal throw a FormatException, which
                            // aborts the whole report build.
                            List<decimal> valuesList = dataXele.Elements().Where(x => x.Attribute(dataName) != null).Select(x => Convert.ToDecimal(x.Attribute(dataName).Value)).ToList<decimal>();
                            if (valuesList != null)
                            {
                                // With no matching elements the sum is 0. The numeric string is
                                // then replaced by the converter's formatted text.
                                v.Value = valuesList.Sum(x => (decimal)x).ToString();
                                v.Value = lh.ApplyCurrencyConverter(v.Value);
                            }
                            // Uses the most recent heading. An attribute that starts no section
                            // inherits the heading of an earlier one, or the field's value left
                            // from a previous call.
                            v.Type = type;
                            classList.Add(v);
                        }
                        //Processing Coupons Data
                        else
                        {
                            // Coupon section layout: spacer, heading, spacer, one line per coupon,
                            // then the TotalCouponsAmount total row.
                            type = "Coupons Details";
                            classList.Add(new DayEndReportData());
                            DayEndReportData rd = new DayEndReportData();
                            rd.Field = type;
                            classList.Add(rd);
                            classList.Add(new DayEndReportData());
                            // Coupon lines come from the ReportData/Coupons child of the root.
                            // Each line needs Coupon and Total attributes, because .Value on a
                            // missing attribute throws a NullReferenceException.
                            if (dataXele.Element("ReportData") != null && dataXele.Element("ReportData").Element("Coupons") != null)
                            {
                                List<XElement> couponsXEle = dataXele.Element("ReportData").Element("Coupons").Elements().ToList();
                                if (couponsXEle != null && couponsXEle.Count > 0)
                                {
                                    foreach (XElement x in couponsXEle)
                                    {
                                        DayEndReportData data = new DayEndReportData();
                                        data.Field = x.Attribute("Coupon").Value;
                                        data.Value = Convert.ToDecimal(x.Attribute("Total").Value).ToString();
                                        data.Value = lh.ApplyCurrencyConverter(data.Value);
                                        data.Type = type;
                                        classList.Add(data);
                                    }
                                }
                            }
                            // The total row is appended after the individual coupon lines and
                            // summed the same way as the other attributes.
                            DayEndReportData v = new DayEndReportData();
                            v.Field = dataName;
                            List<decimal> valuesList = dataXele.Elements().Where(x => x.Attribute(dataName) != null).Select(x => Convert.ToDecimal(x.Attribute(dataName).Value)).ToList<decimal>();
                            if (valuesList != null)
                            {
                                v.Value = valuesList.Sum(x => (decimal)x).ToString();
                                v.Value = lh.ApplyCurrencyConverter(v.Value);
                            }
                            v.Type = type;
                            classList.Add(v);
                        }
                    }
                }
                //Processing VAT Data
                Dictionary<decimal, decimal> VATRates = new Dictionary<decimal, decimal>();
                // VAT totals are grouped by rate. For example, VAT children (VATRate 5, VAT 10),
                // (5, 2), (12, 3) give {5: 12, 12: 3}. Decimal comparison is by value, so 5 and
                // 5.00 fall into one group.
                if (dataXele.Element("ReportData") != null && dataXele.Element("ReportData").Element("VAT") != null)
                {
                    List<decimal> vatPercentages = dataXele.Element("ReportData").Element("VAT").Elements().Where(x => x.Attribute("VATRate") != null).Select(x => Convert.ToDecimal(x.Attribute("VATRate").Value)).Distinct().ToList<decimal>();
                    if (vatPercentages != null && vatPercentages.Count > 0)
                    {
                        foreach (decimal i in vatPercentages)
                        {
                            if (!VATRates.ContainsKey(i))
                                VATRates.Add(i, dataXele.Element("ReportData").Element("VAT").Elements().Where(x => x.Attribute("VATRate") != null && Convert.ToDecimal(x.Attribute("VATRate").Value).Equals(i)).Sum(x => Convert.ToDecimal(x.Attribute("VAT").Value)));
                        }
                    }
                }
                //Processing CST Data
                Dictionary<decimal, decimal> CSTRates = new Dictionary<decimal, decimal>();
                // CST rates and amounts are read from the same VAT element, using the CSTRate and
                // CST attributes.
                if (dataXele.Element("ReportData") != null && dataXele.Element("ReportData").Element("VAT") != null)
                {
                    List<decimal> cstPercentages = dataXele.Element("ReportData").Element("VAT").Elements().Where(x => x.Attribute("CSTRate") != null).Select(x => Convert.ToDecimal(x.Attribute("CSTRate").Value)).Distinct().ToList<decimal>();
                    if (cstPercentages != null && cstPercentages.Count > 0)
                    {
                        foreach (decimal i in cstPercentages)
                        {
                            if (!CSTRates.ContainsKey(i))
                                CSTRates.Add(i, dataXele.Element("ReportData").Element("VAT").Elements().Where(x => x.Attribute("CSTRate") != null && Convert.ToDecimal(x.Attribute("CSTRate").Value).Equals(i)).Sum(x => Convert.ToDecimal(x.Attribute("CST").Value)));
                        }
                    }
                }
                // The VAT/CST section is appended whenever the result root has children, even when
                // no rates were found; in that case only the heading and spacers appear.
                classList.Add(new DayEndReportData());
                type = "VAT/CST";
                DayEndReportData dvc = new DayEndReportData();
                dvc.Field = type;
                classList.Add(dvc);
                classList.Add(new DayEndReportData());
                foreach (KeyValuePair<decimal, decimal> data in VATRates)
                {
                    DayEndReportData v = new DayEndReportData();
                    // Row label such as "VATRate5%". Decimal ToString keeps the parsed scale, so a
                    // rate sent as 5.00 produces "VATRate5.00%".
                    v.Field = "VATRate" + data.Key.ToString() + "%";
                    v.Value = data.Value.ToString();
                    v.Value = lh.ApplyCurrencyConverter(v.Value);
                    v.Type = type;
                    classList.Add(v);
                }
                foreach (KeyValuePair<decimal, decimal> data in CSTRates)
                {
                    DayEndReportData v = new DayEndReportData();
                    v.Field = "CSTRate" + data.Key.ToString() + "%";
                    v.Value = data.Value.ToString();
                    v.Value = lh.ApplyCurrencyConverter(v.Value);
                    v.Type = type;
                    classList.Add(v);
                }
                classList.Add(new DayEndReportData());
                // The heading text doubles as the Type for each user-wise sales row below.
                type = "UserWiseInclTaxSales";
                DayEndReportData ups = new DayEndReportData();
                ups.Field = type;
                classList.Add(ups);
                classList.Add(new DayEndReportData());
                if (dataXele.Element("ReportData") != null && dataXele.Element("ReportData").Element("UserWiseSales") != null)
                {
                    List<XElement> userWiseSalesXEle = dataXele.Element("ReportData").Element("UserWiseSales").Elements().ToList();
                    if (userWiseSalesXEle != null && userWiseSalesXEle.Count > 0)
                    {
                        foreach (XElement XEle in userWiseSalesXEle)
                        {
                            DayEndReportData data = new DayEndReportData();
                            // Each UserWiseSales child needs User and BillValue attributes.
                            // BillValue is parsed as a decimal before formatting.
                            data.Field = XEle.Attribute("User").Value;
                            data.Value = Convert.ToDecimal(XEle.Attribute("BillValue").Value).ToString();
                            data.Value = lh.ApplyCurrencyConverter(data.Value);
                            data.Type = type;
                            classList.Add(data);
                        }
                    }
                }
            }
            // A null or childless root returns an empty list, and the caller then leaves the grid
            // unbound.
            return classList;
        }
        #region "IReport Members"
        /// <summary>
        /// Gets or sets the report ID for Menuitem.
        /// </summary>
        public int ReportID { get; set; }
        /// <summary>
        /// This Method returns Report Options Enum 
        /// </summary>
        /// <returns> 
        /// Returns Enum of Options
        /// </returns>
        public int ReportOptions()
        {
            // Returns a fixed option value, whatever the state of the report.
            return 1;
        }
        /// <summary>
        /// This Method is used for Mannual Refresh of Report
        /// </summary>
        /// <returns> 
        /// Returns Status if Succesful or Denied code.
        /// </returns>
        public bool ViewReport()
        {
            return true;
        }
        /// <summary>
        /// This method used to Desing the respective Layout of Report
        /// </summary>
        public void PrintDesign()
        {
            // Opens the print designer in Styling mode, with blank rows as type samples for its
            // three data slots.
            NewPrintDesignHelper printdesign = new NewPrintDesignHelper(_menuItemId, PrintMode.Styling.ToString());
            printdesign.PrintDesignProcess(new DayEndReportData(), new DayEndReportData(), new DayEndReportData(), PrintMode.Styling.ToString());
        }
        /// <summary>
        /// Report As Pdf, Excel and other file formated with Excel Export OptionsEx 
        /// </summary>
        /// <returns> 
        /// Custom Message Box with Details 
        /// </returns>
        public bool PrintReport()
        {
            // Prints using the default column layout together with the saved StandardColumns, the
            // formula and the current summary options.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Export Report As Pdf, Excel and other file formated with Excel Export OptionsEx 
        /// </summary>
        /// <returns> 
        /// Exported File 
        /// </returns>
        public string ExportReport()
        {
            // Export uses the report title from the menu item data and the view model's summary
            // data source along with the grid.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// This Method is used to Email Report in both Formatted Gridwise Columns and Normal HTML Table in Email Body
        /// </summary>
        /// <returns> 
        /// Custom Message Box with Details 
        /// </returns>
        public bool EmailReport(XElement xele)
        {
            // Emails the grid through the configuration helper, using the same inputs as the
            // export.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// This Method Used for Staffing (Function Calling) Registered Menuitem.
        /// </summary>
        /// <returns> 
        /// Returns True for successful Staffing of Registered Menuitem
        /// </returns>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans confighelper = new ConfigHelperForTrans();
            // Saves the layout configuration for this menu item against the default column layout,
            // then reports success.
            confighelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }
        public void ClearReport()
        {
            // Both dates are reset to the current date and time before the report data is cleared.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model means new summary data, so the options panel has to be rebound. The
            // branch and account lists are reloaded with no entries ticked.
            _viewModel = new SMDayEndReportViewModel();
            this.spOptions.DataContext = this._viewModel._summaryData;
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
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
            // Leaves the grid with no rows; classList is not touched.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion
        #region "Pivot and Chart Methods"

        /// <summary>
        /// Methos used to Occur when 'Pivot' button is clicked
        /// </summary>
        /// <param name="sender">Pivot Button Sender</param>
        /// <param name="e">Event Args of Pivot Button Event</param>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot gets the user's required columns merged with the built-in default columns,
            // not with the saved StandardColumns. The current grid, summary options and formula go
            // with them.
            this.ch.PivotProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Methos used to Occur when 'Chart' button is clicked
        /// </summary>
        /// <param name="sender">Chart Button Sender</param>
        /// <param name="e">Event Args of Chart Button Event</param>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column source as the pivot. A blank DayEndReportData is passed as the row type
            // for the chart.
            this.ch.ChartProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayEndReportData());
        }

        #endregion "Pivot and Chart Methods"
    }
}
