/*
 * Runs a pending spares request report as a WPF user control. The constructor reads the saved
 * layout, or a built-in default column set when none is saved, into the grid, and also reads
 * grouping keys, value columns, conditions and formula columns from it. On View, the chosen date
 * range and the user id go as an XML options element to a stored procedure. Each returned row has
 * its issue and service type codes turned into names, then passes through conditions, grouping,
 * conditions again and formulas before the list is bound and summarised. The IReport members hand
 * the grid, column layouts, formula element and summary to ConfigurationHelper for printing,
 * export, e-mail, pivot and chart.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Shapes;


using RalbeFen.Helpers;

using PrivoLia;
using PrivoLia.Constants;

using BrivaVio;

using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;

using ZendaVan;

using System.Xml.Linq;
using GarlaRex.Helpers;
using System.Data.SqlClient;
using RalbeFen;
using DevExpress.Xpf.Grid;
using TalleTor.FusilEnums;
using DevExpress.Xpf.Core;
using Microsoft.Win32;
using FenlaTra;
using System.Net.Http;
using FensaLia;
using GarlaRex.ControlFactory;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;





namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    /// Interaction logic for PendingSparesRequestReportUC.xaml
    /// </summary>
    public partial class PendingSparesRequestReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened for; its MenuItemId and MenuItemName feed configuration
        /// lookup, printing, export and e-mail.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the summary objects bound to spOptions; it is replaced, not reset, whenever the
        /// report data is cleared.
        /// </summary>
        DynamicAutoReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// The list currently bound to the grid after all filtering, grouping and formulas;
        /// ClearReportData empties it.
        /// </summary>
        List<DynamicAutoReportData> classList;
        ConfigurationHelper ch;
        AutoServiceHelper ah;
        /// <summary>
        /// The value set here is thrown away, because ApplyingConfiguration replaces this field
        /// with a new "Columns" element before the constructor stores it in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// The saved StandardColumns element, or null when the saved configuration has none; passed
        /// to printing alongside the built-in default layout.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Saved FormulaColumn element; it stays null unless that element exists and has children,
        /// and every formula step checks for null first.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by key columns and value columns from the saved GroupByData; grouping runs only
        /// when the values list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Saved conditions; starts empty so the Count checks in btnView_Click are safe when no
        /// Conditions element exists.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Columns the user marked as required for this menu item; merged with a column list each
        /// time grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;



        public PendingSparesRequestReportUC(FusilMenuItemData fmData)
        {
            // Must run first so that spOptions, dynamicReport and the date pickers exist before
            // the lines below use them.
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new DynamicAutoReportViewModel();
            classList = new List<DynamicAutoReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            ch = new ConfigurationHelper();
            ah = new AutoServiceHelper();
            gbh = new ReportConfigGroupByHelper();
            conditionsList = new List<ReportConfigConditionsData>();
            // Loaded before ApplyingConfiguration, because every column-building call there merges
            // this list with a column set.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Fills the grid columns and the grouping, condition and formula fields that
            // btnView_Click relies on.
            ApplyingConfiguration();
            spOptions.DataContext = this._viewModel._summaryData;
            this.dynamicReport.Tag = this._fmData;
            // Stored after ApplyingConfiguration so that Tag holds the colour column element it
            // built, not the one from the field initializer.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Leaves every field unset and does not call InitializeComponent, so no controls or
        /// helpers exist on an instance built this way.
        /// </summary>
        public PendingSparesRequestReportUC()
        {
        }


        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1" and the row at index 2 shows "3".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ApplyingConfiguration()
        {
            // Returns the saved layout for this menu item; a null or childless result falls
            // through to the built-in default columns in the else branch below.
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Restarted here so that colours from only the current configuration are collected.
            colorsColumnXEle = new XElement("Columns");
            if (configEle != null && configEle.HasElements)
            {
                // Each top-level child is matched by name, and children with any other name are
                // ignored; grid columns are added only in the StandardColumns branch, so a saved
                // configuration without that child adds none here.
                foreach (XElement xeleAP in configEle.Elements())
                {
                    if (xeleAP.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so with duplicates the
                        // first one is used on every match.
                        XElement standardXEle = configEle.Element("StandardColumns");
                        configColumnsListXEle = standardXEle;
                        if (standardXEle != null && standardXEle.HasElements)
                        {
                            // The saved columns are merged with the user's required columns before
                            // the grid builds them.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(
                                userRequiredColumnsList, standardXEle.Elements().ToList()));
                            foreach (XElement item in standardXEle.Elements())
                            {
                                // Only columns that carry a ColumnColor child are kept;
                                // btnView_Click passes this set to AssignCellStyle.
                                if (item.Element("ColumnColor") != null && item.HasElements)
                                {
                                    // LINQ to XML copies an element that already has a parent when
                                    // it is added, so the saved configuration tree is left intact.
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in default
                            // layout, reached through root, then StandardColumns, then its Column
                            // elements.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(
                                userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xeleAP.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEle = configEle.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            // Kept only when the formula element has children, so an empty
                            // FormulaColumn leaves FormulaEle null and formulas are skipped.
                            this.FormulaEle = formulaXEle;
                        }
                    }
                    else if (xeleAP.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement xeleGB in xeleAP.Elements())
                        {
                            if (xeleGB.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Each later GroupByKeys or GroupByValues element overwrites the
                                // list read from an earlier one.
                                keysList = gbh.GetKeysList(xeleGB);
                            }
                            else if (xeleGB.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xeleGB);
                            }
                        }
                    }
                    else if (xeleAP.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list set in the constructor.
                        this.conditionsList = gbh.GetConditionsDataList(xeleAP);
                    }
                }
            }
            else
            {
                // No saved configuration at all: the default layout is used, and grouping,
                // conditions and formulas stay empty or null.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(
                                userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()));
            }
        }



        /// <summary>
        /// Builds the default layout, 37 Column elements numbered 0 to 36, as a new tree on every
        /// call, so callers may change the result freely. The numeric TypeId attributes come from
        /// MstTypeId values cast to int. Only Qty, Gross, Disc, VAT and Net have Total, GroupSum
        /// and TotalSum set to 1, and VS, VN and HSN are hidden.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = "<ReportConfigurationData>" +
           " <StandardColumns>" +
           "  <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
           "  <Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   /> " +
           " <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' " +
            "TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' /> " +
           " <Column RNo='5' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  " +
            "TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "'  /> " +
            " <Column RNo='6' Binding='JobcardNo' ColumnName='Jobcard No' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /> " +
           " <Column RNo='7' Binding='JCBVoucherNo' ColumnName='JCB Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
            " <Column RNo='8' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  " +
            " TypeId ='" + Convert.ToInt32(MstTypeId.TaxClasses) + "' /> " +
           " <Column RNo='9' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  " +
            " TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + "' /> " +
           " <Column RNo='10' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  " +
            " TypeId ='" + Convert.ToInt32(MstTypeId.Executives) + "' /> " +
           " <Column RNo='11' Binding='ServiceExecutive' ColumnName='Service Executive' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  " +
            " TypeId ='" + Convert.ToInt32(MstTypeId.ServiceExecutive) + "' /> " +
           " <Column RNo='12' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/> " +
           " <Column RNo='13' Binding='EngNo' ColumnName='Eng No' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='14' Binding='ChassisNo' ColumnName='Chassis No' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='15' Binding='ServiceType' ColumnName='Service Type' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   /> " +
           " <Column RNo='16' Binding='CouponNo' ColumnName='Coupon No' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='17' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='18' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='19' Binding='DeliveryDate' ColumnName='Delivery Date' Caption='' DataType='Date' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='20' Binding='DeliveryTime' ColumnName='Delivery Time' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='21' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='22' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='23' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='24' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='25' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' " +
           " Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
           " PivotType='2' />" +
           " <Column RNo='26' Binding='IssueType' ColumnName='Issue Type' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='27' Binding='Claim' ColumnName='Claim' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
           " TypeId ='" + Convert.ToInt32(MstTypeId.ClaimTypes) + "' /> " +
           " <Column RNo='28' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' " +
           " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> " +
           " <Column RNo='29' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='30' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
           " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> " +
           " <Column RNo='31' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='32' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='150' IsHidden='0'" +
           " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> " +
           " <Column RNo='33' Binding='VatRate' ColumnName='VAT Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> " +
           " <Column RNo='34' Binding='Vat' ColumnName='VAT' Caption='' DataType='Amount' Width='150' IsHidden='0'" +
           " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> " +
           " <Column RNo='35' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
           " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />" +
           " <Column RNo='36' Binding='LineInfo' ColumnName='Line Info' Caption='' DataType='Text' Width='150' IsHidden='0'" +
           " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />" +
           " </StandardColumns>" +
           " </ReportConfigurationData> ";
            // Parsed on each call, so a malformed edit to the string above throws here at runtime
            // wherever the default layout is requested.
            return XElement.Parse(str);
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied on every click, even when a date is missing and nothing
            // else happens.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            // Both dates must be picked; if either is empty the click loads nothing and leaves the
            // current grid as it is.
            if (this.dpFromDate.SelectedDate.HasValue && this.dpToDate.SelectedDate.HasValue)
            {
                // Options sent to the stored procedure: three menu ids, the date range as strings
                // and the logged-in user id, all as attributes of one Options element.
                XElement reportdata = new XElement("ReportData",
                      new XElement("Options",
                                      new XAttribute("JCBMenuItemId", Convert.ToInt32(MenuItemId.JCBRegister)),
                                      new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PendingSparesRequest)),
                                      new XAttribute("PMenuItemId", Convert.ToInt32(MenuItemId.ServiceReports)),
                                      new XAttribute("FromDate", this.dpFromDate.SeleDateAsStr),
                                      new XAttribute("UserId", LoginUserSession._userId),
                                      new XAttribute("ToDate", this.dpToDate.SeleDateAsStr)));



                // A DynamicAutoReportData instance is passed so the helper knows which row type to
                // build; the result is cast back to that type.
                List<DynamicAutoReportData> li = dch.GetReportDataList(SPName.SP_GetDataForReport.ToString(),
                            reportdata, TransType.DynamicAutoReport.ToString(),
                            new DynamicAutoReportData()).Cast<DynamicAutoReportData>().ToList();

                if (li != null && li.Count > 0)
                {

                    if (li != null)
                    {
                        // ToList forces the lambda to run on every row; the rows are changed in
                        // place and the list it returns is discarded.
                        li.Select(x =>
                        {
                            // Called per row before the type codes are replaced, so it sees the
                            // row as the procedure returned it.
                            this._viewModel.SetInclFields(x);
                            // Turns stored codes into display names, for example "1" becomes
                            // "Warranty" for issue type and "Free" for service type.
                            x.IssueType = this.GetIssueTypeName(x.IssueType);
                            x.ServiceType = this.GetServiceTypeName(x.ServiceType);
                            return x;
                        }).ToList();
                    }


                    // Conditions are applied before grouping and again after it, so both raw rows
                    // and grouped rows are filtered.
                    if (conditionsList.Count > 0)
                    {
                        li = gbh.GetConditionsDataList(li, conditionsList).Cast<DynamicAutoReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping needs a value column list; with keys but no values the rows are
                        // left ungrouped.
                        li = gbh.GroupingTheGivenListByUsingKeysAndValues(li, keysList, valuesList, new DynamicAutoReportData()).Cast<DynamicAutoReportData>().ToList();
                    }
                    if (conditionsList.Count > 0)
                    {
                        li = new ReportConfigGroupByHelper().GetConditionsDataList(li, conditionsList).Cast<DynamicAutoReportData>().ToList();
                    }
                    if (this.FormulaEle != null)
                    {
                        // Formula columns are computed last, on the rows that survived filtering
                        // and grouping, and each row is changed in place.
                        li.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, this.FormulaEle);
                            return x;
                        }).ToList();
                    }

                    this.classList = li;
                    // Cleared first so that the grid rebinds even when the new list matches the
                    // old reference.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = this.classList;
                    // The summary is built from the final list and the formula element, so totals
                    // match the grid.
                    _viewModel.SummaryData(this.classList, this.FormulaEle);

                    if (this.classList.Count == 0)
                    {
                        // When conditions or grouping remove every row, the grid is unbound, but
                        // classList and the summary just computed are kept.
                        this.ClearandAddNewRowForReportDataGrid();
                    }

                }
                else
                {
                    // No rows from the procedure: the view model, summary and list are reset
                    // together.
                    this.ClearReportData();
                }
            }
        }

        /// <summary>
        /// Codes "1", "2" and "3" map to Free, Paid and Accidental; "0", any other code, null or
        /// empty all give an empty string.
        /// </summary>
        private string GetServiceTypeName(string serviceType)
        {
            string str = string.Empty;
            if (!string.IsNullOrEmpty(serviceType))
            {
                if (serviceType == "1")
                    str = "Free";
                else if (serviceType == "2")
                    str = "Paid";
                else if (serviceType == "3")
                    str = "Accidental";
                else if (serviceType == "0")
                    str = "";
            }
            return str;
        }

        /// <summary>
        /// "1" gives Warranty and "2" gives Paid; any other value, null or empty gives an empty
        /// string.
        /// </summary>
        private string GetIssueTypeName(string issueType)
        {
            string str = string.Empty;
            if (!string.IsNullOrEmpty(issueType))
            {
                if (issueType == "1")
                    str = "Warranty";
                else if (issueType == "2")
                    str = "Paid";
                else
                    str = "";
            }
            return str;
        }

        #region IReport Members

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // A constant; the value is returned to the IReport caller unchanged.
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The print designer is keyed by this report's menu item id.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId);
            // Three empty data objects are passed, so the designer sees only the shape of a report
            // row and no values.
            pdh.PrintDesignProcess(new DynamicAutoReportData(), new DynamicAutoReportData(), new DynamicAutoReportData(),
                ValdaVio.PrintMode.FormDesign.ToString());
        }

        public bool PrintReport()
        {
            // Gets both the built-in default layout and the saved columns, which may be null; the
            // summary and spOptions are passed so they can appear on the printout.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, this.dynamicReport,
            GetColumnXElementList(), this.FormulaEle, this.configColumnsListXEle,
            this._viewModel._summaryData, this.spOptions);
        }


        public string ExportReport()
        {
            // Exports the grid with the summary data and summary source, using the menu item name;
            // the default layout is passed as the column list.
            return this.ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(
                this.dynamicReport.dgReport,
                _viewModel._summaryDataSource,
                GetColumnXElementList(),
                this.FormulaEle,
                this._fmData.MenuItemName,
                this._viewModel._summaryData,this.spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Same inputs as ExportReport plus the menu item id; the xele argument is not passed
            // on.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(
                _menuItemId, this.dynamicReport.dgReport,
                _viewModel._summaryDataSource,
                GetColumnXElementList(),
                this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData,this.spOptions);
        }


        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout against this menu item, with the default layout as
            // the reference column set.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport,
                GetColumnXElementList());
            // Returns true whether or not the save call above changed anything.
            return true;
        }

        public void RefreshReport()
        {

        }


        public void ClearReport()
        {
            // Both dates are reset to today before the data is cleared, so the next View covers
            // the current day only.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            this.ClearReportData();
        }

        #endregion


        #region ClearData

        private void ClearReportData()
        {
            // A fresh view model is created here, and the option panel is rebound to its summary
            // object.
            this._viewModel = new DynamicAutoReportViewModel();
            spOptions.DataContext = this._viewModel._summaryData;
            // The grid is unbound before classList is emptied, so the grid never shows the list
            // while it is being cleared.
            this.dynamicReport.dgReport.ItemsSource = null;
            this.classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList, the view model and the summary keep their values.
            this.dynamicReport.dgReport.ItemsSource = null;
        }


        #endregion


        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot gets the user's required columns merged with the default layout, not the
            // saved one, along with the grid, summary and formulas.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(
                userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()),
                this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), this.FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column set as the pivot; the empty DynamicAutoReportData gives the chart the
            // row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(
                userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()),
                this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(),
                this.FormulaEle, new DynamicAutoReportData());
        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this passes no reference to the control itself, but it gets both
            // column layouts and the summary.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId,
                    this.dynamicReport,
                    GetColumnXElementList(),
                    this.configColumnsListXEle,
                    this._viewModel._summaryData, this.spOptions);
        }


    }

}
