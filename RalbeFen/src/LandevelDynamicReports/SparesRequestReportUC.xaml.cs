/*
 * Defines a WPF report control that lists spares request lines for a date range in a configurable
 * grid. The fmData constructor loads the user's required columns and then applies the saved
 * layout: grid columns, per-column colours, an optional formula element, group-by keys and values,
 * and filter conditions. When there is no layout, it falls back to the built-in column list from
 * GetColumnXElementList. btnView_Click fetches rows from a stored procedure and rewrites the issue
 * and service type codes as names. It then filters, groups, filters again and applies formulas
 * before binding the rows to the grid. Printing, export, email, pivot and chart hand the grid, the
 * summary data and the column XML to ConfigurationHelper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using GarlaRex.Helpers;
using RalbeFen.LandevelDynamicReports;
using PrivoLia;
using System.Linq;
using System.Printing;
using System;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using ValdaVio;
using RalbeFen.Helpers;
using GarlaRex.ControlFactory;
using System.Data;
using TalleTor;
using TalleTor.LandevelEnums;
using ZendaVan;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class SparesRequestReportUC : UserControl, TalleTor.Rules.IReport
    {
        /// <summary>
        /// Menu item this report was opened for; it is passed to every configuration, print and
        /// export call.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the summary values bound to spOptions; ClearReportData replaces it with a new
        /// instance rather than resetting it.
        /// </summary>
        private DynamicAutoReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; btnView_Click replaces it and ClearReportData empties
        /// it.
        /// </summary>
        List<DynamicAutoReportData> classList;
        /// <summary>
        /// This initial element is replaced by a new "Columns" element in ApplyingConfiguration
        /// before the constructor stores it in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ConfigurationHelper ch;
        AutoServiceHelper ah;
        /// <summary>
        /// StandardColumns element from the saved layout; it stays null when the layout has no such
        /// element and is passed to printing as is.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Formula definitions from the saved layout, set only when that element has children;
        /// while null, the formula step in btnView_Click is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by key and value lists from the layout; grouping runs only when valuesList is
        /// non-null and non-empty.
        /// </summary>
        List<String> keysList;
        List<String> valuesList;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Filter conditions from the layout; an empty list skips both condition passes in
        /// btnView_Click.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Columns the user must always see, merged with the layout or built-in columns whenever
        /// grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        TalleTor.Helpers.DataConnHelper dch;

        /// <summary>
        /// The order of steps matters: helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration, which uses both to build the grid columns and fills
        /// colorsColumnXEle before it is stored in Tag.
        /// </summary>
        public SparesRequestReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new TalleTor.Helpers.DataConnHelper();
            _viewModel = new DynamicAutoReportViewModel();
            classList = new List<DynamicAutoReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            ch = new ConfigurationHelper();
            ah = new AutoServiceHelper();
            gbh = new ReportConfigGroupByHelper();
            conditionsList = new List<ReportConfigConditionsData>();
            // Loaded before ApplyingConfiguration because every column-building branch merges this
            // list into the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the summary panel to the view model created above; ClearReportData repeats
            // this binding for each new view model.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            // Set after ApplyingConfiguration so Tag points at the "Columns" element that holds
            // the colour columns, not the initial "ColumnsData" element.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Creates the control without loading XAML or any configuration, so every helper and list
        /// field stays null.
        /// </summary>
        public SparesRequestReportUC()
        {
        }
        
        void dgReport_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows header "1" and the tenth shows "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks each top-level child of the saved layout and dispatches on its name; a child whose
        /// name matches none of the four branches is ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Null or childless configuration data sends control to the final else, which builds
            // the grid from the built-in column list.
            XElement configDataXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configDataXele != null && configDataXele.HasElements)
            {
                foreach (var xele in configDataXele.Elements())
                {
                    // If the layout has children but none is named StandardColumns, no grid
                    // columns are added by this method.
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, so a layout with two
                        // such children handles the first one twice.
                        XElement xe = configDataXele.Element("StandardColumns");
                        configColumnsListXEle = xe;
                        if (xe != null && xe.HasElements) //If standard columns added in layout
                        {
                            // Grid columns come from the layout's Column elements merged with the
                            // user's required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, xe.Elements().ToList()));
                            foreach (var item in xe.Elements())
                            {
                                // Only columns that have a ColumnColor child are collected;
                                // btnView_Click passes this collection to AssignCellStyle.
                                if (item.Element("ColumnColor") != null && item.HasElements)
                                {
                                    // The item already has a parent, so LINQ to XML adds a copy
                                    // and leaves the layout element in place.
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else //If standard columns not added data grid columns then it will add all the columns
                        {
                            // An empty StandardColumns element falls back to all built-in columns,
                            // the same list used when there is no layout at all.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement fe = configDataXele.Element("FormulaColumn");
                        // A FormulaColumn with no children leaves FormulaEle null, so no formulas
                        // are applied to the rows.
                        if (fe != null && fe.HasElements)
                        {
                            FormulaEle = fe;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                       
                        // Only GroupByKeys and GroupByValues children are read; a missing one
                        // leaves its list at the empty list from the constructor.
                        foreach (var item in xele.Elements())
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
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list set in the constructor; the same list is used
                        // for both filter passes in btnView_Click.
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else //If no standard columns layout for report then it will add all the columns
            {
                // Elements().Elements() steps from the root to StandardColumns and then to its 45
                // Column elements, numbered RNo 0 to 44.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returns a newly parsed tree on each call, so callers that change the result do not
        /// affect other callers.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Built-in column layout for the report. Eight columns start hidden: VS, VN, Vehicle
            // Group, Model, Vehicle Code, Vehicle Description, HSN and Voucher Status. Only Qty,
            // Gross, Disc, GST and Net have the Total, GroupSum and TotalSum flags set to 1.
            // TypeId values come from MstTypeId enum members converted to integers when the string
            // is built.
            string str = " <ReportConfigurationData>"
                                        + "  <StandardColumns> " 
                                        + "  <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        +" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' " 
                                        + " /> "
                                         + " <Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' "
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + "/> "
                                        + " <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' "
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + "  /> "
                                        + "  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " 
                                        + " /> "
                                        + "  <Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' "
                                        + " TypeId ='" + Convert.ToInt32(MstTypeId.AutoBranch).ToString() + "'  "
                                        + " /> "
                                        + "  <Column RNo='5' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " TypeId ='" + Convert.ToInt32(MstTypeId.AutoLocation).ToString() + "'" 
                                        + " />"
                                        + "  <Column RNo='6' Binding='JobcardNo' ColumnName='Jobcard No' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' "
                                       
                                        + " /> "
                                        + "  <Column RNo='7' Binding='JCBVoucherNo' ColumnName='JCB Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' "
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                       
                                        + " /> "
                                        + "  <Column RNo='8' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        +" TypeId ='" + Convert.ToInt32(MstTypeId.AutoTaxClass).ToString() + "' "
                                        + " />"
                                        + "  <Column RNo='9' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0' "
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " TypeId ='" + Convert.ToInt32(MstTypeId.AutoPriceList).ToString() + "' "
                                        + " /> "
                                         + "  <Column RNo='10' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' "
                                        + " IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " TypeId ='" + Convert.ToInt32(MstTypeId.AutoExecutive).ToString() + "' "
                                        + " /> "
                                       
                                       + "  <Column RNo='11' Binding='ServiceExecutive' ColumnName='Service Executive' Caption='' DataType='Text' Width='150' "
                                        + " IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " TypeId ='" + Convert.ToInt32(MstTypeId.AutoServiceExecutive).ToString() + "'" 
                                        + " />"
                                        + "  <Column RNo='12' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " 
                                        + " /> "

                                        + "  <Column RNo='13' Binding='VehicleGroup' ColumnName='Vehicle Group' Caption='' DataType='Text' Width='150' IsHidden='1' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                          + " /> "

                                          + "  <Column RNo='14' Binding='ModelNo' ColumnName='Model' Caption='' DataType='Text' Width='150' IsHidden='1' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        +" TypeId ='" + Convert.ToInt32(MstTypeId.AutoVehicleModel).ToString() + "' "
                                        + " />"
                                        + "  <Column RNo='15' Binding='VehicleCode' ColumnName='Vehicle Code' Caption='' DataType='Text' Width='150' IsHidden='1' "
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                      
                                        + " /> "
                                         + "  <Column RNo='16' Binding='VehicleDescription' ColumnName='Vehicle Description' Caption='' DataType='Text' Width='150' IsHidden='1' "
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                      
                                        + " /> "
                                        + "  <Column RNo='17' Binding='EngNo' ColumnName='Eng No' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " /> "
                                        + "  <Column RNo='18' Binding='ChassisNo' ColumnName='Chassis No' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " /> "
                                        + "  <Column RNo='19' Binding='ServiceType' ColumnName='Service Type' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        
                                        + " /> "
                                        + "  <Column RNo='20' Binding='CouponNo' ColumnName='Coupon No' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        
                                        + " /> "

                                        + "  <Column RNo='21' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                      
                                        + " /> "

                                        + "  <Column RNo='22' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                       
                                        + " /> "
                                        + "  <Column RNo='23' Binding='DeliveryDate' ColumnName='Delivery Date' Caption='' DataType='Date' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                       
                                        + " /> "
                                         + "  <Column RNo='24' Binding='DeliveryTime' ColumnName='Delivery Time' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        
                                        + " /> "
                                        + "  <Column RNo='25' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                       
                                        + " /> "
                                        + "  <Column RNo='26' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " /> "
                                        + "  <Column RNo='27' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " /> "
                                         + "  <Column RNo='28' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' "
                                        + " /> "
                                          + "  <Column RNo='29' Binding='ProductGroup' ColumnName='Group' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " /> "
                                        + "  <Column RNo='30' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " /> "
                                        + "  <Column RNo='31' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " /> "
                                        + "  <Column RNo='32' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' "
                                        + " Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' "
                                        + " PivotType='2'"
                                        + "/> "
                                        + "  <Column RNo='33' Binding='IssueType' ColumnName='Issue Type' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        
                                        + " /> "
                                        + "  <Column RNo='34' Binding='Claim' ColumnName='Claim' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " TypeId ='" + Convert.ToInt32(MstTypeId.AutoClaim).ToString() + "' "
                                        + " /> "
                                         + "  <Column RNo='35' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' " 
                                        + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' "
                                        + " /> "
                                         + "  <Column RNo='36' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " /> "
                                        + "  <Column RNo='37' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='150' IsHidden='0' "
                                        + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' "
                                        + " /> "
                                        + "  <Column RNo='38' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " /> "
                                        + "  <Column RNo='39' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='150' IsHidden='0' " 
                                        + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' "
                                        + " /> "
                                        + "  <Column RNo='40' Binding='VatRate' ColumnName='GST Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                        + " /> "
                                        + "  <Column RNo='41' Binding='Vat' ColumnName='GST' Caption='' DataType='Amount' Width='150' IsHidden='0' " 
                                        + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' "
                                        + " /> "
                                        + "  <Column RNo='42' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='150' IsHidden='0' " 
                                        + " Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' "
                                        + " /> "
                                        + "  <Column RNo='43' Binding='LineInfo' ColumnName='Line Info' Caption='' DataType='Text' Width='150' IsHidden='0' " 
                                        + " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' "
                                      
                                        + " /> "
                                        + " <Column RNo='44' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' " 
                                        + " IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'"
                                        + " PivotType='2'/> "
                                        + "  </StandardColumns> " 
                                        + "  </ReportConfigurationData> ";
            // Parse throws if the concatenated markup is malformed, and every caller that builds
            // columns or prints goes through this method.
            return XElement.Parse(str);
        }
        /// <summary>
        /// Flow: apply cell colours, fetch rows for the selected dates, rewrite the type codes,
        /// filter, group, filter again, apply formulas, then bind to the grid.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Colours are applied before the date check, so they are set even when no data is
            // fetched.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            // Missing either date makes the click do nothing further, and the grid keeps whatever
            // it showed before.
            if (dpFromDate.SelectedDate.HasValue && dpToDate.SelectedDate.HasValue)
            {
                
                // Request parameters for the stored procedure: both menu item ids, the date range
                // as text and the logged-in user id, all as attributes of one Options element.
                XElement element = new XElement("ReportData",
                                                        new XElement("Options",
                                                                     new XAttribute("JCBMenuItemId", Convert.ToInt32(MenuItemId.AutoJCBSparesRequestReport)),
                                                                     new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AutoSparesRequestReport)),
                                                                     new XAttribute("FromDate", dpFromDate.SeleDateAsStr),
                                                                     new XAttribute("UserId", LoginUserSession._userId),
                                                                     new XAttribute("ToDate", dpToDate.SeleDateAsStr)));
                // The SPName and TransType enum names pick the stored procedure and the query
                // inside it; the blank DynamicAutoReportData tells the helper which row type to
                // build.
                var list = dch.GetReportDataList(SPName.AutomobileReportData.ToString(), element, TransType.SparesRequestReport.ToString(), new DynamicAutoReportData()).Cast<DynamicAutoReportData>().ToList();
                // An empty or null result resets the summary and empties the grid through
                // ClearReportData.
                if (list != null && list.Count > 0)
                {
                    if (list != null)
                    {
                        // Select is forced through ToList only to run the lambda on each row; its
                        // result is discarded, so the changes reach the report only through the
                        // row objects themselves.
                        list.Select(x =>
                        {
                            _viewModel.SetInclFields(x);
                            // Codes are replaced by names before filtering and grouping, so
                            // conditions and group keys see text such as "Warranty" rather than
                            // "1".
                            x.IssueType = GetIssueTypeName(x.IssueType);
                            x.ServiceType = GetServiceTypeName(x.ServiceType);
                            return x;
                        }).ToList();
                    }
                    if (conditionsList.Count > 0)
                    {
                        // First filtering pass, run on the raw rows before any grouping.
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<DynamicAutoReportData>().ToList();
                    }
                    // keysList may be empty here; only an empty or null valuesList skips grouping.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new DynamicAutoReportData()).Cast<DynamicAutoReportData>().ToList();
                    }
                    if (conditionsList.Count > 0)
                    {
                        // Second filtering pass, run on the grouped rows with a new helper
                        // instance but the same conditions.
                        list = new ReportConfigGroupByHelper().GetConditionsDataList(list, conditionsList).Cast<DynamicAutoReportData>().ToList();
                    }
                   
                    // Formulas run last, so they see rows that have already been filtered and
                    // grouped.
                    if (FormulaEle != null)
                    {
                        list.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = list;
                    // Detaching the old source first makes the grid drop its previous rows before
                    // the new list is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // If filtering removed every row, the grid is detached again rather than bound
                    // to an empty list.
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
        /// Maps "1" to "Free", "2" to "Paid" and "3" to "Accidental"; "0", null, empty or any other
        /// code such as "4" gives an empty string.
        /// </summary>
        private string GetServiceTypeName(string serviceType)
        {
            string serviceTypeName = string.Empty;
            if (!string.IsNullOrEmpty(serviceType))
            {
                if (serviceType == "1")
                    serviceTypeName = "Free";
                else if(serviceType=="2")
                    serviceTypeName = "Paid";
                else if (serviceType == "3")
                    serviceTypeName = "Accidental";
                else if (serviceType == "0")
                    serviceTypeName = "";
            }
            return serviceTypeName;
        }

        /// <summary>
        /// Maps "1" to "Warranty" and "2" to "Paid"; every other value, including null and empty,
        /// gives an empty string.
        /// </summary>
        private string GetIssueTypeName(string issueType)
        {
            string issueTypeName = string.Empty;
            if (!string.IsNullOrEmpty(issueType))
            {
                if (issueType == "1")
                    issueTypeName = "Warranty";
                else if (issueType == "2")
                    issueTypeName = "Paid";
                else
                    issueTypeName = "";

            }
            return issueTypeName;
        }

        public int ReportID { get; set; }
        /// <summary>
        /// Tells the caller that this report supports the standard print options.
        /// </summary>
        public int ReportOptions()
        {
            return (int)PrintOptions.Standard;
        }

        /// <summary>
        /// Always reports success; the data itself is loaded by btnView_Click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer in preview mode with three blank DynamicAutoReportData objects
        /// as sample data.
        /// </summary>
        public void PrintDesign()
        {
            var print = new GarlaRex.Helpers.NewPrintDesignHelper(_menuItemId);
            print.PrintDesignProcess(new DynamicAutoReportData(), new DynamicAutoReportData(), new DynamicAutoReportData(), PrintMode.Preview.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in column list and the layout's StandardColumns element, which
            // may be null, along with the summary panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with its header and summary values, using the built-in column list
            // and the menu item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Exports the grid like ExportReport and then emails the file through the same
            // configuration helper.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against the built-in column list; it always returns
        /// true, whatever the save call does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            var cdg = new ConfigHelperForTrans();
            cdg.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }


        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both date pickers to the current moment, so the next View covers today only until
        /// the user changes them.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = System.DateTime.Now;
            dpToDate.SelectedDate = System.DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A fresh view model drops old summary values, and spOptions is rebound to its summary
            // object.
            _viewModel = new DynamicAutoReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            // The grid is detached before classList is emptied, so the grid never shows the
            // cleared list.
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Builds the pivot from the built-in columns merged with the user's required columns;
        /// GetColumnXElementList is parsed twice, giving two independent trees.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Same column set as the pivot, plus a blank DynamicAutoReportData that gives the chart
        /// helper the row type.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicAutoReportData());
        }

        /// <summary>
        /// Advanced printing needs the grid, both column lists and the summary panel, but not the
        /// control itself as PrintReport does.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
