/*
 * Shows a service-estimation report in a grid. It builds the grid's columns from a saved per-menu
 * configuration, or from a built-in column layout when there is none. On View it loads rows for a
 * date range, turns coded fields into names, and applies the configured conditions, grouping and
 * formulas before binding the rows. The constructor must run first: it creates the helpers and,
 * through ApplyingConfiguration, fills the fields that the View handler and the print, export,
 * email, pivot and chart actions read later. Those shared fields are the saved column element, the
 * formula element, the group-by keys and values, the conditions and the colored columns.
 * ClearReport and an empty result replace the view model and detach the grid's rows.
 */
using PrivoLia;
using System.Linq;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.Rules;
using TalleTor.Constants;
using System;
using ValdaVio;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.FusilDynamicReports
{
    /// <summary>
    /// Interaction logic for ServiceEstimationsReportUC.xaml
    /// </summary>
    public partial class ServiceEstimationsReportUC : UserControl, IReport
    {
        #region Private Variables
        /// <summary>
        /// Menu item this report was opened for; its MenuItemId and MenuItemName feed configuration
        /// lookup, export and email.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Holds the summary data bound to spOptions; ClearReportData replaces this instance, so
        /// code must read _viewModel each time rather than keep an old reference.
        /// </summary>
        DynamicAutoReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid after the whole View pipeline has run.
        /// </summary>
        List<DynamicAutoReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        AutoServiceHelper ah;
        /// <summary>
        /// Saved StandardColumns element from the configuration; stays null when the configuration
        /// has none, and is passed that way to PrintReport and AdvPrintReport.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Saved FormulaColumn element, set only when it has children; a null value makes View skip
        /// the formula step.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys from GroupByKeys; grouping runs only when valuesList is non-null and
        /// non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Conditions read from the saved configuration; an empty list makes View skip filtering.
        /// </summary>
        List<PrivoLia.ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Columns the current user needs, merged into every column set added to the grid.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Collects the configured columns that carry a ColumnColor child; ApplyingConfiguration
        /// replaces this instance before the constructor stores it in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        #endregion

        #region Constructor

        /// <summary>
        /// Creates every helper before anything else uses it. The user-required columns are read
        /// before ApplyingConfiguration, because each column set it adds is merged with them. Tag
        /// is assigned last, so it refers to the colored-column element that ApplyingConfiguration
        /// has just filled, not the initial one.
        /// </summary>
        public ServiceEstimationsReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new DynamicAutoReportViewModel();
            classList = new List<DynamicAutoReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            ah = new AutoServiceHelper();
            gbh = new ReportConfigGroupByHelper();
            conditionsList = new List<PrivoLia.ReportConfigConditionsData>();

            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.Tag = this._fmData;
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Parameterless constructor that does no setup: InitializeComponent is not called, so the
        /// helpers and the named XAML elements are not created.
        /// </summary>
        public ServiceEstimationsReportUC()
        {
        }

        /// <summary>
        /// Numbers row headers from 1; the row at index 0 gets "1" and the row at index 4 gets "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the saved configuration and walks its children in document order, handling
        /// StandardColumns, FormulaColumn, GroupByData and Conditions. Columns are added from the
        /// saved StandardColumns when it has children; otherwise they come from the built-in
        /// layout. That built-in layout is also used when StandardColumns is empty, when it is
        /// absent, and when there is no configuration at all. A later GroupByKeys, GroupByValues or
        /// Conditions element replaces what an earlier one set.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            // Replaces the colored-column holder, so only columns found in this configuration are
            // later styled by AssignCellStyle.
            colorsColumnXEle = new XElement("Columns");
            if (xele != null && xele.HasElements)
            {
                foreach (XElement eles in xele.Elements())
                {
                    if (eles.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnEle = xele.Element("StandardColumns");
                        configColumnsListXEle = standardColumnEle;

                        if (standardColumnEle != null && standardColumnEle.HasElements)
                        {
                            // Grid columns come from the saved column elements merged with the
                            // user-required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnEle.Elements().ToList()));

                            foreach (XElement columnXEle in standardColumnEle.Elements())
                            {
                                // Only columns that carry a ColumnColor child are kept for cell
                                // styling in btnView_Click.
                                if (columnXEle.Element("ColumnColor") != null && columnXEle.HasElements)
                                {
                                    colorsColumnXEle.Add(columnXEle);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the Column
                            // elements of the built-in layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (eles.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnXEle = xele.Element("FormulaColumn");
                        if (formulaColumnXEle != null && formulaColumnXEle.HasElements)
                        {
                            FormulaEle = formulaColumnXEle;
                        }
                    }
                    else if (eles.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByData children other than GroupByKeys and GroupByValues are
                        // ignored.
                        foreach (XElement groupByEle in eles.Elements())
                        {
                            if (groupByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByEle);
                            }
                            else if (groupByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByEle);
                            }
                        }
                    }
                    else if (eles.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(eles);
                    }
                }
                // Without a StandardColumns element the loop added no columns, so the built-in
                // layout is used here instead.
                if (xele.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

        }

        /// <summary>
        /// Parses and returns a new built-in layout on every call; the root is
        /// ReportConfigurationData, so callers use .Elements().Elements() to reach its 33 Column
        /// elements (RNo 0 to 32). Six columns (Branch, Tax Class, Price List, Executive, Service
        /// Executive, Claim) get a TypeId built from a MstTypeId enum value converted to int.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string xmlInput = @" <ReportConfigurationData>  <StandardColumns>  <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'  />  <Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'    Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   /> <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'    Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   /> <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'    Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchName) + @"'   />  <Column RNo='5' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='0'    Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.TaxClassName) + @"' />  <Column RNo='6' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0'    Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.PriceList) + @"'  /> <Column RNo='7' Binding='RefBillNos' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0'    Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /><Column RNo='8' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='0'    Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> <Column RNo='9' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ReferalBy) + @"'  />  <Column RNo='10' Binding='ServiceExecutive' ColumnName='Service Executive' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ServiceExecutive) + @"' />  <Column RNo='11' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'  />  <Column RNo='12' Binding='EngNo' ColumnName='Eng No' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='13' Binding='ChassisNo' ColumnName='Chassis No' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='14' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='15' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='16' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='17' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'  />  <Column RNo='18' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='19' Binding='IssueType' ColumnName='Issue Type' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='20' Binding='Claim' ColumnName='Claim' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.IssueTypeName) + @"' />  <Column RNo='21' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  <Column RNo='22' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='23' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  <Column RNo='24' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='25' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  <Column RNo='26' Binding='STRate' ColumnName='CGST Rate' Caption='' DataType='Rate' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='27' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'  />  <Column RNo='28' Binding='VatRate' ColumnName='SGST Rate' Caption='' DataType='Rate' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='29' Binding='Vat' ColumnName='SGST' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  <Column RNo='30' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  <Column RNo='31' Binding='LineInfo' ColumnName='Line Info' Caption='' DataType='Text' Width='150' IsHidden='0'   Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='32' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>  </StandardColumns>  </ReportConfigurationData> ";
            var columnXEleList = XElement.Parse(xmlInput);
            return columnXEleList;
        }

        #endregion

        #region Events

        /// <summary>
        /// Applies the cell colors first, then loads data only when both dates are selected; with a
        /// date missing, nothing else happens. The rows go through these steps in order: include
        /// fields, code-to-name mapping, conditions, grouping, formulas. Each step works on the
        /// output of the one before it.
        /// </summary>
        private void btnView_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ch.AssignCellStyle(this.dynamicReport.dgReport, colorsColumnXEle);

            if (dpFromDate.SelectedDate.HasValue && dpToDate.SelectedDate.HasValue)
            {
                // The request carries the report's menu item id, both dates as strings and the
                // logged-in user id, nested under ReportData/Options.
                XElement xelemnt = new XElement("ReportData",
                             new XElement("Options",
                                 new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ServiceEstimationsReport)),
                                 new XAttribute("FromDate", dpFromDate.SeleDateAsStr),
                                 new XAttribute("UserId", LoginUserSession._userId),
                                 new XAttribute("ToDate", dpToDate.SeleDateAsStr)
                                 ));
                var tempClassList = ((List<object>)dch.GetReportDataList(TalleTor.LandevelEnums.SPName.GetServiceEstimationsReport.ToString(), xelemnt, TalleTor.LandevelEnums.TransType.GetReport.ToString(), new DynamicAutoReportData())).Cast<DynamicAutoReportData>().ToList();
                if (tempClassList != null && tempClassList.Count > 0)
                {
                    if (tempClassList != null)
                    {
                        // ToList forces the lambda to run on every row; the list it returns is
                        // discarded, and the changes stay on the same row objects held by
                        // tempClassList.
                        tempClassList.Select(x =>
                        {
                            _viewModel.SetInclFields(x);
                            // Codes are replaced by names before conditions run, so conditions on
                            // IssueType or ServiceType see values such as "Warranty" or "Paid",
                            // not "1" or "2".
                            x.IssueType = GetIssueTypeName(x.IssueType);
                            x.ServiceType = GetServiceTypeName(x.ServiceType);
                            return x;
                        }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Filtering returns a new list of rows that meet the saved conditions.
                        tempClassList = ((List<object>)gbh.GetConditionsDataList(tempClassList, conditionsList)).Cast<DynamicAutoReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping replaces the row list with the grouped result built from the
                        // key and value column lists.
                        tempClassList = ((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(tempClassList, keysList, valuesList, new DynamicAutoReportData())).Cast<DynamicAutoReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Formula columns are computed after grouping, so they use the grouped
                        // rows' values.
                        tempClassList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }



                    classList = tempClassList;

                    // Clears the old source before assigning the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions can filter every row out; in that case the grid is left with no
                    // source, while the view model and classList are kept.
                    if (classList.Count == 0)
                    {
                        dynamicReport.dgReport.ItemsSource = null;
                    }
                }
                else
                {
                    // An empty or null fetch result resets the view model and the grid through
                    // ClearReportData.
                    ClearReportData();
                }
            }
        }

        /// <summary>
        /// Maps a service type code to a label: "1" gives Free, "2" Paid, "3" Accidental. Null,
        /// empty, "0" and any other code give an empty string.
        /// </summary>
        private string GetServiceTypeName(string serviceType)
        {
            var estType = string.Empty;
            if (!string.IsNullOrEmpty(serviceType))
            {
                if (serviceType == "1") estType = "Free";
                else if (serviceType == "2") estType = "Paid";
                else if (serviceType == "3") estType = "Accidental";
                else if (serviceType == "0") estType = "";

            }
            return estType;
        }

        /// <summary>
        /// Maps an issue type code to a label: "1" gives Warranty and "2" Paid; null, empty and any
        /// other code give an empty string.
        /// </summary>
        private string GetIssueTypeName(string issueType)
        {
            var issuetype = string.Empty;
            if (!string.IsNullOrEmpty(issueType))
            {
                if (issueType == "1") issuetype = "Warranty";
                else if (issueType == "2") issuetype = "Paid";
                else issuetype = "";

            }
            return issuetype;
        }
        #endregion
        #region IReport Implementation

        public int ReportID { get; set; }
        /// <summary>
        /// Always returns 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }
        /// <summary>
        /// Always returns true; loading is done by btnView_Click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            NewPrintDesignHelper pdHelper = new NewPrintDesignHelper(this._menuItemId);
            // Opens the print design for this menu item, using three new empty rows as sample
            // data.
            pdHelper.PrintDesignProcess(new DynamicAutoReportData(), new DynamicAutoReportData(), new DynamicAutoReportData(), PrintMode.PrintDesign.ToString());
        }



        public bool PrintReport()
        {
            // Passes both the built-in layout and the saved StandardColumns element (null when
            // none was configured), together with the formula element and the current summary
            // data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, this.GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with the summary data source of the current view model, the
            // built-in layout and the menu item name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, this.GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not used; the email goes out with the same grid, summary and
            // layout arguments as ExportReport, plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, this.GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout against this menu item, passing the built-in layout;
            // the method returns true whatever the helper does.
            var cof = new ConfigHelperForTrans();
            cof.DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, this.GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Sets both date pickers to the current date and time, then drops the loaded rows.
        /// </summary>
        public void ClearReport()
        {
            DateTime nowDate = DateTime.Now;
            dpFromDate.SelectedDate = nowDate;
            dpToDate.SelectedDate = nowDate;
            ClearReportData();
        }

        #endregion

        private void ClearReportData()
        {
            // A new view model is created here, and spOptions is rebound to its summary data.
            _viewModel = new DynamicAutoReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is detached before classList is emptied, so the list being cleared is no
            // longer the grid's source.
            classList.Clear();

        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot uses the built-in layout merged with the user-required columns, not the
            // saved StandardColumns, along with the formula element and the summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, this.GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Works like btnPivot_Click, but passes a new empty row to the chart helper as well.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, this.GetColumnXElementList(), FormulaEle, new DynamicAutoReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced printing gets the saved StandardColumns element, which may be null, next to
            // the built-in layout.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
