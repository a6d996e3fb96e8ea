/*
 * Runs a date-ranged report of pending spare issues in a dynamic grid, and hands printing, export,
 * email, pivot and chart requests to shared configuration helpers. The constructor reads the saved
 * report configuration once. From it, it builds the grid columns, or falls back to a built-in
 * column list, and caches color columns, the formula element, group-by keys and values, and filter
 * conditions in fields. The View button fetches rows from a stored procedure for the chosen dates
 * and turns code fields into names. It then runs the list through conditions, grouping, conditions
 * again and formulas before binding it. Clearing swaps in a new view model and empties the bound
 * list, so the summary binding and the grid reset together.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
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
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class PendingSparesIssuesReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu data that identifies this report; also used for configuration lookups and stored on
        /// the grid's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the summary data bound to spOptions; ClearReportData replaces this instance, so
        /// any reference taken before a clear points at the old one.
        /// </summary>
        DynamicAutoReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// The list last bound to the grid; after a View it is the same object as the processed
        /// result list.
        /// </summary>
        List<DynamicAutoReportData> classList;
        ConfigurationHelper ch;
        AutoServiceHelper ah;
        /// <summary>
        /// configColumnsListXEle keeps the configured StandardColumns element (null when none is
        /// configured) for printing; FormulaEle is set only when a FormulaColumn element with
        /// children exists.
        /// </summary>
        XElement configColumnsListXEle, FormulaEle;
        /// <summary>
        /// Group-by keys and values from the configuration; grouping runs only when valuesList has
        /// at least one entry.
        /// </summary>
        List<string> keysList, valuesList;
        ReportConfigGroupByHelper gbh;
        List<ReportConfigConditionsData> conditionsList;
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Replaced in ApplyingConfiguration by a "Columns" element holding only the configured
        /// columns that carry a ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        DataConnHelper dch;

        /// <summary>
        /// Order matters: userRequiredColumnsList must be loaded before ApplyingConfiguration,
        /// which merges it into the grid columns, and Tag is set afterwards so it holds the rebuilt
        /// color element.
        /// </summary>
        public PendingSparesIssuesReportUC(LandevelMenuItemData fmData)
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
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();

            // Binds the options panel to the current summary data; ClearReportData repeats this
            // binding after it replaces the view model.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            // Exposes the color column element through the control's Tag, for whatever reads it
            // from outside.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Builds an instance with no fields set; only the constructor that takes menu data runs
        /// InitializeComponent and loads the configuration.
        /// </summary>
        public PendingSparesIssuesReportUC()
        {
            
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1", the tenth "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();  // Applying row number for datagrid
        }

        /// <summary>
        /// Only unbinds the grid; it does not touch classList or the summary data.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            (dynamicReport.dgReport).ItemsSource = null;
        }

        /// <summary>
        /// Walks each top-level element of the saved configuration and fills the column, formula,
        /// group-by and condition fields. When the configuration is null or empty, the built-in
        /// default columns are used instead.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            colorsColumnXEle = new XElement("Columns");

            if (configEle != null && configEle.HasElements)
            {
                foreach (XElement xEle in configEle.Elements())
                {
                    if (xEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Re-reads the first StandardColumns child by name, which is the element
                        // being visited unless that name repeats.
                        XElement stdColumnXele = configEle.Element("StandardColumns");
                        configColumnsListXEle = stdColumnXele;
                        if (stdColumnXele != null && stdColumnXele.HasElements)
                        {
                            // Grid columns are the configured columns merged with the user's
                            // required columns by the helper.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                                                                stdColumnXele.Elements().ToList()));

                            foreach (XElement xEleColumn in stdColumnXele.Elements())
                            {
                                // Only columns that have a ColumnColor child are collected, so
                                // AssignCellStyle later styles just those.
                                if (xEleColumn.Element("ColumnColor") != null && xEleColumn.HasElements)
                                {
                                    colorsColumnXEle.Add(xEleColumn);
                                }
                            }

                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in column
                            // list.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                                                                GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXele = configEle.Element("FormulaColumn");
                        if (formulaXele != null && formulaXele.HasElements)
                        {
                            FormulaEle = formulaXele;
                        }
                    }
                    else if (xEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Each GroupByData child is matched by name; a missing GroupByKeys or
                        // GroupByValues leaves the list from the constructor, which is empty, and
                        // an empty values list skips grouping in btnView_Click.
                        foreach (XElement groupByXele in xEle.Elements())
                        {
                            if (groupByXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByXele);
                            }
                            else if (groupByXele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByXele);
                            }
                        }
                    }
                    else if (xEle.Name.ToString().Equals("Conditions"))
                    {
                        // Conditions are parsed once here and reused on every View.
                        conditionsList = gbh.GetConditionsDataList(xEle);
                    }
                }
            }
            else
            {
                // No configuration at all: root, then StandardColumns, then each Column, so
                // Elements().Elements() yields the 29 default Column elements.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                                                    GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a fresh copy of the built-in column layout on each call, so callers can change
        /// the result without affecting later calls.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Columns RNo 0 to 28; the TypeId values come from the master type enum at run time.
            // VS, VN and ProductHSN start hidden. Only the three quantity columns (Raised, SetOff
            // and Pending Qty) have Total, GroupSum and TotalSum set to 1.
            string xmlString = @" <ReportConfigurationData>  <StandardColumns>  <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'  />  <Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   /> <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Branch).ToString() + "'   />  <Column RNo='5' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Location).ToString() + "' />  <Column RNo='6' Binding='JobcardNo' ColumnName='Jobcard No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' />  <Column RNo='7' Binding='JCBVoucherNo' ColumnName='JCB Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='8' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.TaxClass).ToString() + "' />  <Column RNo='9' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.PriceList).ToString() + "'  />  <Column RNo='10' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Executive).ToString() + "'  />  <Column RNo='11' Binding='ServiceExecutive' ColumnName='Service Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.ServiceExecutive).ToString() + "' />  <Column RNo='12' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='13' Binding='EngNo' ColumnName='Eng No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='14' Binding='ChassisNo' ColumnName='Chassis No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='15' Binding='ServiceType' ColumnName='Service Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   />  <Column RNo='16' Binding='CouponNo' ColumnName='Coupon No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='17' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='18' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='19' Binding='DeliveryDate' ColumnName='Delivery Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='20' Binding='DeliveryTime' ColumnName='Delivery Time' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='21' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> <Column RNo='22' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> <Column RNo='23' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='24' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'  />  <Column RNo='25' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='26' Binding='Qty' ColumnName='Raised Qty' Caption='' DataType='Qty' Width='150' IsHidden='0'   Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  <Column RNo='27' Binding='SetOffQty' ColumnName='SetOff Qty' Caption='' DataType='Qty' Width='150' IsHidden='0'   Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  <Column RNo='28' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='150' IsHidden='0'   Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  </StandardColumns>  </ReportConfigurationData> ";
            return XElement.Parse(xmlString);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are applied before the date check, so they are set even when no data is
            // loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            // Nothing is fetched unless both dates are picked.
            if (dpFromDate.SelectedDate.HasValue && dpToDate.SelectedDate.HasValue)
            {
                // Options sent to the stored procedure: the JCB menu id, this report's menu id,
                // the date range as strings and the logged-in user id.
                XElement xOptionsEle = new XElement("ReportData",
                    new XElement("Options", new XAttribute("JCBMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.JCB)),
                      new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.JCB_PendingSparesIssues)),
                    new XAttribute("FromDate", dpFromDate.SeleDateAsStr),
                    new XAttribute("UserId", LoginUserSession._userId),
                    new XAttribute("ToDate", dpToDate.SeleDateAsStr)));

                // The result is cast to DynamicAutoReportData, so every item returned by the
                // helper must be of that type.
                List<DynamicAutoReportData> _tempTransList = dch.GetReportDataList(LandevelEnums.SPName.sp_AutoTransReportsData.ToString(),
                    xOptionsEle, LandevelEnums.TransType.Auto_ServPendingSparesIssueRpt.ToString(), new DynamicAutoReportData()).Cast<DynamicAutoReportData>().ToList();

                // A null or empty result resets the grid and the summary through ClearReportData.
                if (_tempTransList != null && _tempTransList.Count > 0)
                {
                    if (_tempTransList != null)
                    {
                        // Select is lazy, so the trailing ToList is what runs the lambda on each
                        // row. The rows are changed in place: included fields set, then IssueType
                        // and ServiceType codes swapped for names.
                        _tempTransList.Select(x => {
                            _viewModel.SetInclFields(x);
                            x.IssueType = GetIssueTypeName(x.IssueType);
                            x.ServiceType= GetServiceTypeName(x.ServiceType);
                            return x;
                        }).ToList();
                    }
                    //Process for Condition
                    if (conditionsList.Count > 0)
                    {
                        // The first condition pass filters the raw rows before grouping.
                        _tempTransList =
                            gbh.GetConditionsDataList(_tempTransList, conditionsList).Cast<DynamicAutoReportData>().ToList();
                    }
                    //Process for Group By
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping by the configured keys and values builds a new list of
                        // DynamicAutoReportData, so later steps work on the grouped rows.
                        _tempTransList = gbh.GroupingTheGivenListByUsingKeysAndValues(_tempTransList, keysList,
                                                valuesList, new DynamicAutoReportData()).Cast<DynamicAutoReportData>().ToList();
                    }
                    //Process for Condition
                    if (conditionsList.Count > 0)
                    {
                        // The same conditions list is run a second time, now over the grouped
                        // rows, through a new helper instance.
                        _tempTransList =
                            new ReportConfigGroupByHelper().GetConditionsDataList(_tempTransList, conditionsList).Cast<DynamicAutoReportData>().ToList();
                    }
                    //Process for Formulaa
                    if (FormulaEle != null)
                    {
                        // As above, ToList forces the lazy Select, so each row gets its formula
                        // fields worked out from FormulaEle.
                        _tempTransList.Select(x => {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    //Assigning for classList
                    classList = _tempTransList;
                    (dynamicReport.dgReport).ItemsSource = null;
                    (dynamicReport.dgReport).ItemsSource = classList;

                    // Filtering can leave no rows even when the procedure returned some; the grid
                    // is then just unbound, and the summary data is kept.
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
        }

        /// <summary>
        /// Maps a service type code to a name: "1" gives "Free", "2" "Paid", "3" "Accidental". "0",
        /// any other code, null and empty all give an empty string.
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
        /// Maps an issue type code: "1" gives "Warranty", "2" gives "Paid", and any other value,
        /// including null or empty, gives an empty string.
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

        #region UserControl Override Interfaces
        public int ReportID { get; set; }

        /// <summary>
        /// Always reports option value 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }
        /// <summary>
        /// Always returns true without loading anything; data is loaded only by btnView_Click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
           // Opens the print design for this menu item, using empty DynamicAutoReportData
           // instances as sample records in standard mode.
           NewPrintDesignHelper designhelper = new NewPrintDesignHelper(_menuItemId);
           designhelper.PrintDesignProcess(new DynamicAutoReportData(), new DynamicAutoReportData(), new DynamicAutoReportData(), PrintMode.Standard.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in column list and the configured columns, plus the formula
            // and summary data, so the helper can lay out the print.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), 
                            FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with its header and summary, using the view model's summary data
            // source and the menu item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport,
                          _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Builds the same export as ExportReport and hands it to the email helper for this
            // menu item.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,
                              dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), 
                                    FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans helper = new ConfigHelperForTrans();
            // Saves the grid's current layout against the built-in column list for this menu item;
            // the method always returns true.
            helper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both date pickers to now, then clears the loaded data.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model is created, and spOptions is rebound to its summary data.
            _viewModel = new DynamicAutoReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            (dynamicReport.dgReport).ItemsSource = null;
            // Because classList is the list last bound to the grid, clearing it empties that
            // result list; the grid is unbound first.
            classList.Clear();
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the built-in columns merged with the user's required columns, not the
            // configured StandardColumns, along with the current grid and summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                                            GetColumnXElementList().Elements().Elements().ToList()),
                                            dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same merged default columns as pivot, plus an empty
            // DynamicAutoReportData as a type sample.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                                         GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport,
                                         _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicAutoReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print gets both the built-in column list and the configured columns, along
            // with the summary data and the options panel.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(),
                                                          configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
