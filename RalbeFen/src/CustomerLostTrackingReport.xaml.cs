/*
 * Builds a customer report in a WPF control. The constructor reads the menu's saved layout and
 * fills the dynamic grid's columns, falling back to a built-in default set of columns. Clicking
 * View sends the date range and several menu ids as XML to a stored procedure. Each returned row's
 * bill value is split into age buckets counted back from the from date, and the rows are then
 * converted, filtered, grouped and given formulas before the grid is bound. The configuration pass
 * runs in the constructor because it sets the formula, condition, grouping and color state that
 * View, print, export, pivot and chart reuse later. The remaining interface members mostly hand
 * the grid, the summary data and the default columns to configuration helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Windows.Data;
using System.Text.RegularExpressions;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Rules;
using TalleTor.DataModel;
using TalleTor.Helpers;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using ValdaVio;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for CustomerLostTrackingReport.xaml
    /// </summary>
    public partial class CustomerLostTrackingReport : UserControl, IReport
    {
        /// <summary>
        /// Menu item that opened this report. Its id keys the saved configuration, the print design
        /// and the user column list, and its name is passed to export and email.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        DynamicAutoCRMReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<DynamicAutoCRMReportData> classList;
        ConfigurationHelper ch;
        MSGHelper msh;
        DataConnHelper dch;
        /// <summary>
        /// Stays null unless the saved configuration holds a FormulaColumn element with children.
        /// View applies formulas to rows only when it is set, and print, export, pivot and chart
        /// pass it on either way.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by key names read from the GroupByData section. Grouping on View runs only when
        /// the values list below is non-empty; the keys list itself may be empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Starts empty, so View skips the condition filter unless a Conditions section was
        /// configured.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Columns the user must see. They are merged into every column set this control hands to
        /// the grid, pivot or chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// The saved StandardColumns element as found, even when it is empty. It stays null if the
        /// configuration has no such section, and it is what print and advanced print receive.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// ApplyingConfiguration replaces this initial element with a new Columns element. That
        /// replacement holds only the configured columns that carry a ColumnColor child, and it is
        /// what Tag and the cell styling on View receive.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        /// <summary>
        /// View Menu
        /// </summary>
        public CustomerLostTrackingReport(LandevelMenuItemData fmData)
        {
            // Must run first, since spOptions, dynamicReport and the date picker exist only after
            // the XAML is loaded.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            msh = new MSGHelper();
            _viewModel = new DynamicAutoCRMReportViewModel();
            classList = new List<DynamicAutoCRMReportData>();
             spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();

            // Loaded before ApplyingConfiguration, which merges these columns into whichever
            // column set it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
           
            ApplyingConfiguration();
            // Set again after configuration so spOptions is bound to the summary object of the
            // current view model.
            spOptions.DataContext = _viewModel._summaryData;
            // Assigned after ApplyingConfiguration so Tag holds the replaced Columns element with
            // the color columns, not the field's initial empty element.
            Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Sets no fields and does not call InitializeComponent. Every member that touches the
        /// helpers, the view model or the grid relies on the other constructor having been used.
        /// </summary>
        public CustomerLostTrackingReport()
        {

        }

        /// <summary>
        /// To show SerialNo in Grid
        /// </summary> 
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the row at index 0 shows 1 and the row at index 9 shows
            // 10.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Apllying Configuration
        /// </summary> 
        private void ApplyingConfiguration()
        {
            // Returns null or an element whose children name sections. Each recognised section
            // updates its own field, and children with any other name are ignored.
            XElement configListXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId) as XElement;
            colorsColumnXEle = new XElement("Columns");

            if (configListXEle != null && configListXEle.HasElements)
            {
                foreach (XElement con_List in configListXEle.Elements())
                {
                    if (con_List.Name.ToString().Equals("StandardColumns"))
                    {
                        // Fetched by name from the parent, so when the name repeats this is always
                        // the first StandardColumns element, not necessarily con_List itself.
                        XElement con_ColumnXEle = configListXEle.Element("StandardColumns") as XElement;
                        configColumnsListXEle = con_ColumnXEle;

                        if (con_ColumnXEle != null && con_ColumnXEle.HasElements)
                        {
                            // The saved columns are merged with the user's required columns. Only
                            // saved columns that have a ColumnColor child are then collected for
                            // cell coloring.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, con_ColumnXEle.Elements().ToList()));

                            foreach (XElement colorXEle in con_ColumnXEle.Elements())
                            {
                                if (colorXEle.Element("ColumnColor") != null && colorXEle.HasElements)
                                {
                                    colorsColumnXEle.Add(colorXEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns falls back to the built-in layout, and no
                            // color columns are collected in that case. The double Elements step
                            // goes from the root to StandardColumns and then to each Column.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (con_List.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement con_FormulaXElement = configListXEle.Element("FormulaColumn") as XElement;

                        if (con_FormulaXElement != null && con_FormulaXElement.HasElements)
                        {
                            FormulaEle = con_FormulaXElement;
                        }
                    }
                    else if (con_List.Name.ToString().Equals("GroupByData"))
                    {
                        //Group By Keys and Values Configuration
                        foreach (XElement con_groupByKVList in con_List.Elements())
                        {
                            if (con_groupByKVList.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys or GroupByValues element replaces the list
                                // taken from an earlier one.
                                keysList = gbh.GetKeysList(con_groupByKVList);
                            }
                            else if (con_groupByKVList.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(con_groupByKVList);
                            }
                        }
                    }
                    else if (con_List.Name.ToString().Equals("Conditions"))
                    {
                        //Condition Data Configuration
                        conditionsList = gbh.GetConditionsDataList(con_List);
                    }
                }
            }
            else  // When configListXEle is Null or Zero
            {
                // Runs only when the whole configuration is missing or has no children. A
                // configuration that has sections but no StandardColumns adds no columns at all.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Getting Column XElement List
        /// </summary> 
        public XElement GetColumnXElementList()
        {
            // Fixed default layout of 26 columns, RNo 0 to 25, each 150 wide and visible. Qty, the
            // amount columns and the four age columns set Total, GroupSum and TotalSum to 1, while
            // the text and date columns set them to 0. The Age1 to Age4 bindings match the
            // attributes that GetFinalList writes.
            string data = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date'  ColumnName='Date'  Caption=''  DataType='Date'   Width='150'  IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption=''  DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Branch'  ColumnName='Branch'   Caption=''  DataType='Text'  Width='150'  IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' Binding='Location' ColumnName='Location'   Caption=''  DataType='Text'   Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='JobcardNo' ColumnName='Jobcard No' Caption='' DataType='Text'  Width='150'  IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='5' Binding='VehicleNo' ColumnName='Vehicle No'  Caption='' DataType='Text'  Width='150'  IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='6' Binding='EngNo'  ColumnName='Eng No'    Caption='' DataType='Text'   Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='7' Binding='ChassisNo' ColumnName='Chassis No' Caption='' DataType='Text'  Width='150'  IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='8' Binding='Model'   ColumnName='Model'   Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='9' Binding='Customer'  ColumnName='Customer' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='Address' ColumnName='Address'  Caption='' DataType='Text' Width='150'  IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='12' Binding='PhoneNo' ColumnName='Phone No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='13' Binding='Email' ColumnName='Email' Caption='' DataType='Text'  Width='150'   IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='14' Binding='Qty' ColumnName='Qty'  Caption='' DataType='Qty'  Width='150'   IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='15' Binding='Gross'  ColumnName='Gross' Caption='' DataType='Amount'  Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='16' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount'  Width='150'  IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='17' Binding='VAT'  ColumnName='VAT'  Caption='' DataType='Amount'  Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='18' Binding='Net' ColumnName='Net'  Caption=''  DataType='Amount'  Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='19' Binding='Roundoff' ColumnName='Round off' Caption=''   DataType='Amount' Width='150'  IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='20' Binding='BillValue' ColumnName='Bill Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='21' Binding='FeedBack' ColumnName='Feed Back' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='22' Binding='Age1' ColumnName='Age 1'  Caption='' DataType='Amount'  Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='23' Binding='Age2' ColumnName='Age 2'  Caption='' DataType='Amount'  Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='24' Binding='Age3' ColumnName='Age 3'  Caption='' DataType='Amount'  Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='25' Binding='Age4' ColumnName='Age 4'  Caption='' DataType='Amount'  Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/></StandardColumns> </ReportConfigurationData> ";

            // The string is parsed again on every call, so each caller gets its own tree and can
            // change it without affecting other callers.
            return XElement.Parse(data); ;
        }

        /// <summary>
        /// Getting Reports When View Button Clicked
        /// </summary> 
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Colors are applied to the grid before the data is fetched and bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Getting Reports When View Button Clicked
        /// </summary> 
        private void GetReportValuesWhenViewClick()
        {
            // Both date strings are needed. Without them nothing is queried and the grid keeps its
            // current rows.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Request for the stored procedure: this report's menu id, the job card and
                // feedback call menu ids, the logged-in user id and the two date strings.
                XElement reportXEle = new XElement("ReportData",
                               new XElement("Options",
                                   new XAttribute("MenuItemId", Convert.ToInt32((int)LandevelEnums.MenuItemId.CustomerLostTrackingReport)),
                                   new XAttribute("JCBMenuItemId", Convert.ToInt32((int)LandevelEnums.MenuItemId.JobCard)),
                                   new XAttribute("FBCMenuItemId", Convert.ToInt32((int)LandevelEnums.MenuItemId.FeedBackCall)),
                                   new XAttribute("UserId", LoginUserSession._userId),
                                   new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                                   new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd)
                                   ));


                // The result is parsed as XML whose child elements are rows. GetFinalList reads
                // their Date, BillValue and Age1 to Age3 attributes.
                string result = dch.GetResultFromDataBase(LandevelEnums.SPName.CUSTOMERLOSTTRACKINGREPORT.ToString(), reportXEle, LandevelEnums.TransType.ReportCustomerTracking.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement resultXEle = XElement.Parse(result);
                    // Age buckets are written into the raw XML before conversion, so the data list
                    // and any formulas see the Age values.
                    XElement finalXEle = GetFinalList(resultXEle);
                    List<DynamicAutoCRMReportData> list = _viewModel.GetReportDataList(finalXEle, FormulaEle);

                    if (conditionsList.Count > 0)
                    {
                        // Filtering runs before grouping, so group totals cover only the rows that
                        // passed the conditions.
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<DynamicAutoCRMReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new DynamicAutoCRMReportData()).Cast<DynamicAutoCRMReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run. Its result is discarded, so only
                        // the effect of GetFormulaXeleData on each row object remains.
                        list.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = list;

                    // Clearing the source before assigning the new list makes the grid drop its
                    // old rows and rebuild from the new ones.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty procedure result resets the view model, which also swaps the
                    // summary object shown in spOptions.
                    ClearReportData();
                }
            }
            else
            {
                // The message appears only when the As at Date picker is empty. A missing date
                // string for any other reason shows nothing.
                if (!dpAsAtDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select As at Date.");
                }
            }
        }

        /// <summary>
        /// Getting Final List By Applying Conditions
        /// </summary> 
        private XElement GetFinalList(XElement dataXEle)
        {
            // Works in place on the rows of dataXEle and returns the same element. Buckets count
            // back from the summary FromDate, which the message above calls As at Date. Each row
            // needs Date, BillValue and Age1 to Age3 attributes, and Date is parsed by
            // Convert.ToDateTime with the current culture.
            foreach (XElement XEle in dataXEle.Elements())
            {
                if (_viewModel._summaryData.HeaderAge1 > 0)
                {
                    // With Age 1 set to 30, the bucket covers the date 30 days back through the As
                    // at Date itself, both ends inclusive. A matching row gets Age1 set to its
                    // BillValue.
                    DateTime fromDate = _viewModel._summaryData.FromDate.AddDays(-_viewModel._summaryData.HeaderAge1);

                    if (Convert.ToDateTime(XEle.Attribute("Date").Value).Date >= fromDate.Date && Convert.ToDateTime(XEle.Attribute("Date").Value).Date <= _viewModel._summaryData.FromDate.Date)
                    {
                        string value = XEle.Attribute("BillValue").Value;
                        XEle.SetAttributeValue("Age1", value);
                    }
                }

                if (_viewModel._summaryData.HeaderAge2 > 0)
                {
                    // With Age 1 and Age 2 both set to 30, the range runs from 60 days back to 30
                    // days back.
                    DateTime fromDate = _viewModel._summaryData.FromDate.AddDays(-(_viewModel._summaryData.HeaderAge1 + _viewModel._summaryData.HeaderAge2));

                    DateTime toDate = _viewModel._summaryData.FromDate.AddDays(-_viewModel._summaryData.HeaderAge1);

                    // Without Age 1, the upper end is the As at Date itself and is inclusive. With
                    // Age 1 set, the upper end excludes the boundary day, so the day 30 days back
                    // goes to Age 1 only.
                    if (_viewModel._summaryData.HeaderAge1 < 1)
                    {
                        if (Convert.ToDateTime(XEle.Attribute("Date").Value).Date >= fromDate.Date && Convert.ToDateTime(XEle.Attribute("Date").Value).Date <= toDate.Date)
                        {
                            string value = XEle.Attribute("BillValue").Value;
                            XEle.SetAttributeValue("Age2", value);
                        }
                    }
                    else
                    {
                        if (Convert.ToDateTime(XEle.Attribute("Date").Value).Date >= fromDate.Date && Convert.ToDateTime(XEle.Attribute("Date").Value).Date < toDate.Date)
                        {
                            string value = XEle.Attribute("BillValue").Value;
                            XEle.SetAttributeValue("Age2", value);
                        }
                    } 
                }

                if (_viewModel._summaryData.HeaderAge3 > 0)
                {
                    // Age 3 spans from Age1 + Age2 + Age3 days back to Age1 + Age2 days back. With
                    // 30/30/30 that is 90 to 60 days before As at Date, and the 60th day itself is
                    // excluded while Age 1 or Age 2 is set.
                    DateTime fromDate = _viewModel._summaryData.FromDate.AddDays(-(_viewModel._summaryData.HeaderAge2 + _viewModel._summaryData.HeaderAge1 + _viewModel._summaryData.HeaderAge3));

                    DateTime toDate = _viewModel._summaryData.FromDate.AddDays(-(_viewModel._summaryData.HeaderAge2 + _viewModel._summaryData.HeaderAge1));

                    // The upper end is inclusive only when neither Age 1 nor Age 2 is used, since
                    // otherwise an earlier bucket already claims the boundary day.
                    if (_viewModel._summaryData.HeaderAge1 < 1 && _viewModel._summaryData.HeaderAge2 < 1)
                    {
                        if (Convert.ToDateTime(XEle.Attribute("Date").Value).Date >= fromDate.Date && Convert.ToDateTime(XEle.Attribute("Date").Value).Date <= toDate.Date)
                        {
                            string value = XEle.Attribute("BillValue").Value;
                            XEle.SetAttributeValue("Age3", value);
                        }
                    }
                    else
                    {
                        if (Convert.ToDateTime(XEle.Attribute("Date").Value).Date >= fromDate.Date && Convert.ToDateTime(XEle.Attribute("Date").Value).Date < toDate.Date)
                        {
                            string value = XEle.Attribute("BillValue").Value;
                            XEle.SetAttributeValue("Age3", value);
                        }
                    }
                }
                // The test compares the literal string "0". Rows that no bucket claimed, including
                // dates after the As at Date or older than every configured bucket, put BillValue
                // in Age4. If every age header is 0, every row whose Age attributes are all "0"
                // goes to Age4.
                if (XEle.Attribute("Age1").Value == "0" && XEle.Attribute("Age2").Value == "0" && XEle.Attribute("Age3").Value == "0")
                {
                    string value = XEle.Attribute("BillValue").Value;
                    XEle.SetAttributeValue("Age4", value);
                }
            }

            return dataXEle;

        }

        public int ReportID { get; set; }
        #region REPORT TEMPLATE METHODS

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
            // Opens the print design for this menu in portrait, passing three new empty
            // DynamicAutoCRMReportData objects as its data arguments.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Portrait.ToString());

            pdh.PrintDesignProcess(new DynamicAutoCRMReportData(), new DynamicAutoCRMReportData(), new DynamicAutoCRMReportData(), PrintMode.Portrait.ToString());
        }

        public bool PrintReport()
        {
            bool result = false;

            // configColumnsListXEle is null when the configuration had no StandardColumns. The
            // default layout always comes from a fresh GetColumnXElementList call.
            result = ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
            
            return result;
        }

        public string ExportReport()
        {
            // The returned string comes straight from the helper. The menu item name is passed
            // along with the grid, both summary objects and the default columns.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chc = new ConfigHelperForTrans();

            // Saves the grid's current layout for this menu, with the default columns as
            // reference. True is returned whatever the helper does.
            chc.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // The picker is set to the current time first. ClearReportData then replaces the view
            // model and rebinds spOptions.
            dpAsAtDate.SelectedDate = DateTime.Now;
            
            ClearReportData();
        }

        /// <summary>
        /// Clearing Report Data
        /// </summary>
        private void ClearReportData()
        {
            // A new view model resets the option values. spOptions must be rebound because its
            // bindings still point at the old summary object.
            _viewModel = new DynamicAutoCRMReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            // The grid is unbound first so it no longer shows rows from classList, which is then
            // emptied.
            dynamicReport.dgReport.ItemsSource = null; 
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // For DevExpress
            dynamicReport.dgReport.ItemsSource = null;

        }

        
        #endregion

        /// <summary>
        /// Button PivotTable
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the default layout merged with the user's columns, not the saved
            // StandardColumns, and receives the grid itself along with the summary data and
            // formulas.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Button ChartTable
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart takes the same merged default columns as pivot, plus a new empty
            // DynamicAutoCRMReportData object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicAutoCRMReportData());
        }

        /// <summary>
        /// Advanced Print Report
        /// </summary> 
        public bool AdvPrintReport()
        {

            // Like PrintReport, this passes configColumnsListXEle, which is null when no
            // StandardColumns section was saved.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
