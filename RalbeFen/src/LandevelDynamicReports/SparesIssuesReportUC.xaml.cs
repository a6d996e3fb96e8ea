/*
 * Builds a spares issue listing for a chosen date range inside a user control. The constructor
 * reads the saved report configuration once and uses it to set grid columns, colour columns, a
 * formula element, group-by keys and values, and filter conditions. The View button sends the date
 * range to the data layer, converts issue and service type codes to names, and runs the rows
 * through conditions, grouping and formulas before binding them to the grid. Whenever no usable
 * StandardColumns entry is saved, the columns come from the built-in XML in GetColumnXElementList,
 * which the print, export, email, pivot and chart members also receive. Clearing replaces the view
 * model, so the options panel has to be rebound to the new summary object each time.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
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
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class SparesIssuesReportUC : UserControl, IReport
    {

        #region GlobalVariablesDeclaration
        /// <summary>
        /// Menu item data given to the constructor; it supplies the menu item id and name, is used
        /// to load the saved configuration, and is stored as the report control's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Owns the summary objects bound to spOptions and passed to print, export and pivot;
        /// ClearReportData replaces the whole instance rather than resetting it.
        /// </summary>
        DynamicAutoReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows last bound to the grid; reassigned on every view that returns data and emptied in
        /// place by ClearReportData.
        /// </summary>
        List<DynamicAutoReportData> classList;
        ConfigurationHelper ch;
        AutoServiceHelper ah;
        /// <summary>
        /// configColumnsListXEle keeps the saved StandardColumns element and stays null when none
        /// is saved; FormulaEle is set only for a FormulaColumn element that has children, and the
        /// view handler skips formula evaluation while it is null.
        /// </summary>
        XElement configColumnsListXEle, FormulaEle;
        /// <summary>
        /// Names read from the saved GroupByData section; grouping runs only when valuesList holds
        /// at least one entry.
        /// </summary>
        List<string> keysList, valuesList;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Saved filter conditions; while this list is empty both condition passes in the view
        /// handler are skipped.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Columns required for the current user, loaded once in the constructor and merged into
        /// every column list built for the grid, pivot and chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Begins as an empty ColumnsData element, but ApplyingConfiguration replaces it with a
        /// Columns element that holds only the saved columns carrying a ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        DataConnHelper dch;
        public int ReportID { get; set; }
        #endregion GlobalVariablesDeclaration


        /// <summary>
        /// The order matters: helpers and lists exist before userRequiredColumnsList is loaded,
        /// that list exists before ApplyingConfiguration merges it into the columns, and Tag is set
        /// only after the configuration pass.
        /// </summary>
        public SparesIssuesReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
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
           
            // Must run before ApplyingConfiguration, because every column-building call there
            // receives this list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel to the summary object of the view model created above;
            // ClearReportData repeats this after replacing the model.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration, so the Tag holds the rebuilt Columns element with
            // the colour columns, not the initial ColumnsData placeholder.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Leaves every field unset and does not call InitializeComponent; only the constructor
        /// that takes menu item data prepares the control.
        /// </summary>
        public SparesIssuesReportUC()
        {
        }

        #region Function Implementations
        /// <summary>
        /// Shows a 1-based row number in the header, so the row at index 0 is labelled "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks the top-level children of the saved configuration and acts on four names:
        /// StandardColumns (grid columns and colour columns), FormulaColumn, GroupByData and
        /// Conditions; any other child is ignored. A missing configuration, a root without
        /// children, a StandardColumns element without columns, or a configuration lacking
        /// StandardColumns all lead to the built-in columns merged with the user's required
        /// columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Reset before reading so that only colour columns from this configuration are
            // collected.
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                foreach (XElement item in xele.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the current
                        // item when the configuration holds only one.
                        XElement standardxele = xele.Element("StandardColumns");
                        configColumnsListXEle = standardxele;
                        if (standardxele != null && standardxele.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardxele.Elements().ToList()));

                            foreach (XElement ColumnEle in standardxele.Elements())
                            {
                                // A column is collected for cell colouring only when it has a
                                // ColumnColor child; because the column already has a parent, LINQ
                                // to XML adds a copy and the saved StandardColumns tree is left
                                // intact.
                                if (ColumnEle.Element("ColumnColor") != null && ColumnEle.HasElements)
                                {
                                    colorsColumnXEle.Add(ColumnEle);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns exists but has no columns, so the built-in set is
                            // used; the two Elements calls step from the ReportConfigurationData
                            // root through StandardColumns down to the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaxele = xele.Element("FormulaColumn");
                        if (formulaxele != null && formulaxele.HasElements)
                        {
                            // An empty FormulaColumn element leaves FormulaEle null, which later
                            // disables the formula step in the view handler.
                            FormulaEle = formulaxele;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupxele in item.Elements())
                        {
                            // Only GroupByKeys and GroupByValues children are read; each one found
                            // replaces the list built in the constructor.
                            if (groupxele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupxele);
                            }
                            else if (groupxele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupxele);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list from the constructor with the saved conditions.
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
                // Covers configurations that have other sections but no StandardColumns; without
                // this call the grid would get no columns at all.
                if (xele.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                // No saved configuration, or a root element without children: the built-in columns
                // are used.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }


        /// <summary>
        /// Parses the built-in column definitions on each call, so each caller gets a separate tree
        /// rooted at ReportConfigurationData with one StandardColumns child. Columns with a TypeId
        /// attribute embed the integer value of a MstTypeId member, and Qty, Gross, Disc, Vat and
        /// Net are the only ones with Total, GroupSum and TotalSum set to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Attribute values use single quotes so they need no escaping inside the C# string;
            // IsHidden='1' marks VS, VN, VehicleGroup, ModelNo, VehicleCode, VehicleDescription,
            // ProductHSN and TransactionStatus.
            string xmele = " <ReportConfigurationData>  <StandardColumns>  <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'  />"
                + " <Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   />"
                + "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   />"
                + "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='4' Binding='AgainestVoucherNo' ColumnName='Spares Req VNo' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                 + " <Column RNo='5' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'  TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "'   />"
                + " <Column RNo='6' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "' />"
                + " <Column RNo='7' Binding='JobcardNo' ColumnName='Jobcard No' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'  />"
                + " <Column RNo='8' Binding='JCBVoucherNo' ColumnName='JCB Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                 + " <Column RNo='9' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.TaxClass) + "' />"
                + " <Column RNo='10' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + "'  />"
                + " <Column RNo='11' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.ServiceExecutive) + "'  />"
                  + " <Column RNo='12' Binding='ServiceExecutive' ColumnName='Service Executive' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.SPServiceExecutive) + "' />"
                 + " <Column RNo='13' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='14' Binding='VehicleGroup' ColumnName='Vehicle Group' Caption='' DataType='Text' Width='150' IsHidden='1'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                + " <Column RNo='15' Binding='ModelNo' ColumnName='Model' Caption='' DataType='Text' Width='150' IsHidden='1'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.VehicleModel) + "' />"
                + " <Column RNo='16' Binding='VehicleCode' ColumnName='Vehicle Code' Caption='' DataType='Text' Width='150' IsHidden='1'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='17' Binding='VehicleDescription' ColumnName='Vehicle Description' Caption='' DataType='Text' Width='150' IsHidden='1'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='18' Binding='EngNo' ColumnName='Eng No' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='19' Binding='ChassisNo' ColumnName='Chassis No' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                 + " <Column RNo='20' Binding='ServiceType' ColumnName='Service Type' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   />"
                + " <Column RNo='21' Binding='CouponNo' ColumnName='Coupon No' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='22' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                 + " <Column RNo='23' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='24' Binding='DeliveryDate' ColumnName='Delivery Date' Caption='' DataType='Date' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='25' Binding='DeliveryTime' ColumnName='Delivery Time' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='26' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='27' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='28' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='29' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'  />"
                + " <Column RNo='30' Binding='ProductGroup' ColumnName='Group' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='31' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='32' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='33' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' " +
                " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'" +
                "  PivotType='2' />"
                + " <Column RNo='34' Binding='IssueType' ColumnName='Issue Type' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='35' Binding='Claim' ColumnName='Claim' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.WarantyClaim) + "' />"
                + " <Column RNo='36' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0'"
                + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />"
                + " <Column RNo='37' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='38' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='150' IsHidden='0'"
                + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />"
                + " <Column RNo='39' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='40' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='150' IsHidden='0'"
                + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />"
                + " <Column RNo='41' Binding='VatRate' ColumnName='GST Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + " <Column RNo='42' Binding='Vat' ColumnName='GST' Caption='' DataType='Amount' Width='150' IsHidden='0'"
                + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />"
                + " <Column RNo='43' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='150' IsHidden='0'"
                + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />"
                + " <Column RNo='44' Binding='LineInfo' ColumnName='Line Info' Caption='' DataType='Text' Width='150' IsHidden='0'"
                + "   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                + "<Column RNo='44' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100'" +
                    " IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'" +
                    "  PivotType='2'/>" +
                " </StandardColumns>"
                + " </ReportConfigurationData> ";
            // XElement.Parse throws on malformed markup, so any edit to the string above must keep
            // each Column element closed and every attribute quoted.
            return XElement.Parse(xmele);
        }

        #endregion Function Implementations

        #region HelperControlEvents
        /// <summary>
        /// Applies the colour columns to the grid before checking the dates, then fetches rows,
        /// maps codes to names, filters, groups, filters again, evaluates formulas and binds the
        /// result; an empty fetch clears the grid and the summary instead.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Runs even when a date is missing, so the cell styles are applied although no data is
            // loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            // If either picker has no date, nothing else happens and the grid keeps whatever it
            // showed before.
            if (dpFromDate.SelectedDate.HasValue && dpToDate.SelectedDate.HasValue)
            {
                // The request is a ReportData element with one Options child whose attributes
                // carry the two menu item ids, the date range as strings from SeleDateAsStr, and
                // the logged-in user's id.
                XElement xele = new XElement("ReportData", new XElement("Options",
                    new XAttribute("JCBMenuItemId", Convert.ToInt32(MenuItemId.JCBMenuItem)),
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SparesIssueFromJCB)),
                    new XAttribute("FromDate", dpFromDate.SeleDateAsStr),
                    new XAttribute("UserId", LoginUserSession._userId),
                    new XAttribute("ToDate", dpToDate.SeleDateAsStr)));
                // Sends the request under the DashBoardDetails procedure name with the GET
                // transaction type; Cast throws InvalidCastException if any returned item is not a
                // DynamicAutoReportData.
                List<DynamicAutoReportData> tempList = new List<DynamicAutoReportData>(dch.GetReportDataList(SPName.DashBoardDetails.ToString(), xele,
                    TransType.GET.ToString(), new DynamicAutoReportData()).Cast<DynamicAutoReportData>());

                // With no rows, ClearReportData empties the grid and replaces the summary, so
                // results from an earlier range are not left on screen.
                if (tempList.Count > 0)
                {
                    if (tempList != null)
                    {
                        // Select with ToList is used only to run the lambda on every row; the new
                        // list is discarded and each row is changed in place, for example an
                        // IssueType of "1" becomes "Warranty".
                        tempList.Select(x =>
                        {
                            _viewModel.SetInclFields(x);
                            x.IssueType = GetIssueTypeName(x.IssueType);
                            x.ServiceType = GetServiceTypeName(x.ServiceType);
                            return x;
                        }).ToList();
                    }

                    // Condition filtering runs on the raw rows first, then again on the grouped
                    // rows further down.
                    if (conditionsList.Count > 0)
                    {
                        tempList = new List<DynamicAutoReportData>(gbh.GetConditionsDataList(tempList, conditionsList).Cast<DynamicAutoReportData>());
                    }
                    // Grouping needs non-null keysList and valuesList plus at least one value; an
                    // empty keysList does not prevent it.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        tempList = new List<DynamicAutoReportData>(gbh.GroupingTheGivenListByUsingKeysAndValues(tempList, keysList, valuesList, new DynamicAutoReportData()).Cast<DynamicAutoReportData>());
                    }
                    if (conditionsList.Count > 0)
                    {
                        // The second condition pass runs on the grouped rows using a newly created
                        // helper.
                        tempList = new List<DynamicAutoReportData>(new ReportConfigGroupByHelper().GetConditionsDataList(tempList, conditionsList).Cast<DynamicAutoReportData>());
                    }
                    if (FormulaEle != null)
                    {
                        // Formulas are evaluated on each row in place, after grouping and
                        // filtering, so they see the grouped values.
                        tempList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = tempList;
                    // Clearing the source first makes the grid drop the previous rows before the
                    // new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The condition passes can remove every row, in which case the grid is left
                    // with no source at all.
                    if (classList.Count == 0)
                    {
                        dynamicReport.dgReport.ItemsSource = null;
                    }
                }
                else
                {
                    ClearReportData();
                }
            }
        }

        /// <summary>
        /// Maps stored service type codes to display names: "1" gives "Free", "2" gives "Paid", "3"
        /// gives "Accidental"; "0", any other code, null or empty all give an empty string.
        /// </summary>
        private string GetServiceTypeName(string serviceType)
        {
            string serviceTypeName = string.Empty;
            if (!string.IsNullOrEmpty(serviceType))
            {
                if (serviceType == "1")
                    serviceTypeName = "Free";
                else if (serviceType == "2")
                    serviceTypeName = "Paid";
                else if (serviceType == "3")
                    serviceTypeName = "Accidental";
                else if (serviceType == "0")
                    serviceTypeName = "";
            }
            return serviceTypeName;
        }

        /// <summary>
        /// Maps stored issue type codes to display names: "1" gives "Warranty", "2" gives "Paid",
        /// and null, empty or any other code gives an empty string.
        /// </summary>
        private string GetIssueTypeName(string issueType)
        {
            string issueTypeiName = string.Empty;
            if (!string.IsNullOrEmpty(issueType))
            {
                if (issueType == "1")
                    issueTypeiName = "Warranty";
                else if (issueType == "2")
                    issueTypeiName = "Paid";
                else
                    issueTypeiName = "";
            }
            return issueTypeiName;
        }
        #endregion HelperControlEvents

        #region IReportImplementation


        public int ReportOptions()
        {
            return 1;
        }

        public bool ViewReport()
        {

            return true;
        }

        /// <summary>
        /// Starts print design for this menu item with three new empty DynamicAutoReportData
        /// objects and the WhiteStructure print mode name.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId);
            pdh.PrintDesignProcess(new DynamicAutoReportData(), new DynamicAutoReportData(), new DynamicAutoReportData(), PrintMode.WhiteStructure.ToString());
        }
        /// <summary>
        /// Passes the control, the grid, the built-in columns, the saved formula, the saved
        /// StandardColumns element (null when none is saved), the summary and the options panel to
        /// the print call.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Exports from the live grid together with both summary objects of the current view model,
        /// so after ClearReportData the summary comes from the fresh model.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName,
              _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Forwards the same grid, summary, built-in columns, formula and menu item name as
        /// ExportReport, plus the menu item id.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName,
                _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Hands the grid and the built-in column set to the layout configuration helper; the
        /// result is always true, whatever the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;

        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both pickers to the current date and time, then clears the grid and summary.
        /// </summary>
        public void ClearReport()
        {
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Called by ClearReport and by the view handler when the fetch returns no rows.
        /// </summary>
        private void ClearReportData()
        {
            // A new view model is created, and the options panel is rebound to its summary object.
            _viewModel = new DynamicAutoReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Empties the list object in place after the grid has dropped it as its source.
            classList.Clear();
        }
        #endregion IReportImplementation

        #region PivotProcess
        /// <summary>
        /// Builds the merged column list from the built-in columns and the user's required columns,
        /// not from saved StandardColumns, and passes it with the grid, summary, built-in XML and
        /// formula to PivotProcess.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        #endregion PivotProcess

        #region Chart
        /// <summary>
        /// Uses the same merged built-in columns as the pivot button and adds an empty
        /// DynamicAutoReportData as the row template for ChartProcess.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicAutoReportData());
        }
        #endregion Chart

        #region Advance Print
        /// <summary>
        /// Like PrintReport but without the control itself or the saved formula; the saved
        /// StandardColumns element is still passed and may be null.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion Advance Print
    }
}
