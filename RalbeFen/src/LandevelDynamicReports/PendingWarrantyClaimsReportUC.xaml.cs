/*
 * Shows a pending warranty claims listing as a configurable grid report, filtered by a date range.
 * The constructor reads the saved report configuration once, sets up the grid columns and collects
 * the colour, formula, group-by and condition settings into fields. When the view button is
 * clicked, those fields shape the rows fetched from a stored procedure: codes become names, then
 * rows are filtered, grouped, filtered again and run through formulas. The remaining public
 * members forward the grid, the summary data and the column definitions to shared helpers for
 * printing, exporting, emailing, pivoting, charting and saving the layout.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using PrivoLia;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Grid;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class PendingWarrantyClaimsReportUC : UserControl, IReport
    {

        #region "Variable Declarations"

        /// <summary>
        /// Menu entry that opens this report; the configuration lookups and the print, export and
        /// email helpers all read from it.
        /// </summary>
        LandevelMenuItemData _fmData = null;
        int _menuItemId;

        DynamicAutoReportViewModel _viewModel;

        /// <summary>
        /// Rows currently bound to the grid; btnView_Click replaces it and ClearReportData empties
        /// it.
        /// </summary>
        List<DynamicAutoReportData> classList = null;
        Dictionary<string, string> filterDict = null;

        /// <summary>
        /// ch handles configuration, styling, printing and export; ah is created but not called in
        /// this file.
        /// </summary>
        ConfigurationHelper ch;
        AutoServiceHelper ah;
        /// <summary>
        /// Holds the configured StandardColumns element and is passed to the print helpers. It
        /// stays null when the saved configuration has no StandardColumns entry.
        /// </summary>
        XElement configColumnsListXEle;

        /// <summary>
        /// ApplyingConfiguration replaces this with a new "Columns" element, so this initial
        /// "ColumnsData" element is never the one published through Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Holds the FormulaColumn configuration; it is set only when that element has children and
        /// stays null otherwise, which skips the formula step.
        /// </summary>
        XElement FormulaEle = null;

        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;

        #region GroupBy
        List<string> keysList;
        List<string> valuesList;
        ReportConfigGroupByHelper gbh;
        List<ReportConfigConditionsData> conditionsList;
        #endregion GroupBy

        #endregion Variable Declarations

        #region "Constructors"

        public PendingWarrantyClaimsReportUC(LandevelMenuItemData fmData)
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

            // This must run before ApplyingConfiguration, because every column setup path merges
            // these user-required columns with the configured or default ones.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();

            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;

            // Tag is set only after ApplyingConfiguration, so it points to the colour element that
            // method created rather than the one built in the field initializer.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Creates the control without menu data; it loads no XAML and no configuration, and leaves
        /// all helpers and lists unset.
        /// </summary>
        public PendingWarrantyClaimsReportUC()
        {
        }

        #endregion "Constructors"

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1", the second "2", and so on.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Each child element of the saved configuration sets one group of fields. If no
        /// configuration exists, or it has no children, the built-in default columns are used.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");

            if (xele != null && xele.HasElements)
            {
                foreach (XElement ele in xele.Elements())
                {
                    // The lookup below takes the first StandardColumns element, so a duplicate
                    // entry would use the first one again. A configuration without a
                    // StandardColumns entry adds no grid columns at all.
                    if (ele.Name.ToString().Equals("StandardColumns")) //Checking For Standard Columns
                    {
                        XElement stdEle = xele.Element("StandardColumns");
                        configColumnsListXEle = stdEle;

                        if (stdEle != null && stdEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdEle.Elements().ToList()));

                            //Checking for Column Colors
                            foreach (XElement ele1 in stdEle.Elements())
                            {
                                // Only columns that have a ColumnColor child are copied into
                                // colorsColumnXEle, which btnView_Click later hands to
                                // AssignCellStyle.
                                if (ele1.Element("ColumnColor") != null && ele1.HasElements)
                                {
                                    colorsColumnXEle.Add(ele1);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns entry falls back to the default column
                            // list; Elements().Elements() goes from the root through
                            // StandardColumns to the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn")) //Checking For Formula Columns
                    {
                        XElement stdEle = xele.Element("FormulaColumn");

                        if (stdEle != null && stdEle.HasElements)
                        {
                            FormulaEle = stdEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement ele1 in ele.Elements())
                        {
                            if (ele1.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys or GroupByValues element overwrites an
                                // earlier one. If neither appears, the empty lists from the
                                // constructor remain and grouping is skipped.
                                keysList = gbh.GetKeysList(ele1);
                            }
                            else if (ele1.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(ele1);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default column definitions, including their widths, visibility, totals and
        /// pivot roles. The string is parsed again on every call, so each caller gets its own new
        /// element tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // The TypeId attributes are filled from MstTypeId enum values at runtime, so each call
            // rebuilds the text before parsing it.
            string colString = @" <ReportConfigurationData>  <StandardColumns>  <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'  />  <Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + @"'  />  <Column RNo='5' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='6' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Employee).ToString() + @"' />  <Column RNo='7' Binding='ContraAccount' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='8' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TaxClass).ToString() + @"'  />  <Column RNo='9' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList).ToString() + @"' />  <Column RNo='10' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> <Column RNo='11' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  /> <Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='13' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />  <Column RNo='14' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /> <Column RNo='15' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  <Column RNo='16' Binding='BalQty' ColumnName='Bal Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'  />  </StandardColumns>  </ReportConfigurationData> ";
            return XElement.Parse(colString);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            #region "Assigning Cell Styles"

            // Cell styles are applied to the grid before the data is fetched, so they are in place
            // when the rows are bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);

            #endregion "Assigning Cell Styles"

            // Nothing happens unless both dates are set; in that case the grid keeps whatever it
            // showed before.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement filterXele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.PendingWarrantyClaimAdvice), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // This local list hides the classList field until it is assigned at the end of
                // this method. The helper returns a List<object>, which is cast item by item to
                // DynamicAutoReportData.
                List<DynamicAutoReportData> classList = (dch.GetReportDataList(SPName.Sp_GetAutoServiceDataFilteringForReportPurpose.ToString(), filterXele, TransType.GetDynamicAutoReportData.ToString(), new DynamicAutoReportData()) as List<object>).Cast<DynamicAutoReportData>().ToList();

                if (classList != null && classList.Count > 0)
                {
                    if (classList != null)
                    {
                        // The projected list is thrown away; ToList only forces the lambda to run,
                        // so each row gets its include fields set and its code fields replaced by
                        // names.
                        classList.Select(x =>
                        {
                            _viewModel.SetInclFields(x);
                            x.IssueType = GetIssueTypeName(x.IssueType);
                            x.ServiceType = GetServiceTypeName(x.ServiceType);
                            return x;
                        }).ToList();
                    }

                    #region "GroupBy"

                    // Conditions are applied both before and after grouping, so rows are filtered
                    // first and the grouped results are then filtered again under the same rules.
                    if (conditionsList.Count > 0)
                    {
                        classList = (gbh.GetConditionsDataList(classList, conditionsList) as List<object>).Cast<DynamicAutoReportData>().ToList();
                    }

                    // Grouping needs at least one value column. keysList is only checked for null,
                    // so an empty key list is still passed on to the helper.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        classList = (gbh.GroupingTheGivenListByUsingKeysAndValues(classList, keysList, valuesList, new DynamicAutoReportData()) as List<object>).Cast<DynamicAutoReportData>().ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        classList = (new ReportConfigGroupByHelper().GetConditionsDataList(classList, conditionsList) as List<object>).Cast<DynamicAutoReportData>().ToList();
                    }

                    #endregion GroupBy

                    #region "Formula"

                    if (FormulaEle != null)
                    {
                        // Formulas are run after grouping, so they work on the grouped rows rather
                        // than on the raw rows.
                        classList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    #endregion "Formula"

                    this.classList = classList;

                    // Setting ItemsSource to null first makes the grid rebind even when the same
                    // list reference is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = this.classList;

                    // The list can become empty after condition filtering even though the fetch
                    // returned rows; the grid is then cleared.
                    if (this.classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }

                }
                else
                {
                    // When the fetch returns no rows, the view model is replaced, so the date and
                    // summary panel rebinds to new summary data.
                    ClearReportData();
                }
            }
        }

        /// <summary>
        /// Maps a service type code to its name, for example "2" to "Paid". Null, empty, "0" and
        /// any unlisted code all give an empty string.
        /// </summary>
        private string GetServiceTypeName(string serviceType)
        {
            string name = string.Empty;

            if (!string.IsNullOrEmpty(serviceType))
            {
                if (serviceType == "1")
                    name = "Free";
                else if (serviceType == "2")
                    name = "Paid";
                else if (serviceType == "3")
                    name = "Accidental";
                else if (serviceType == "0")
                    name = "";
            }

            return name;
        }

        /// <summary>
        /// Issue type codes "1" and "2" give "Warranty" and "Paid"; every other value, including
        /// null and empty, gives an empty string.
        /// </summary>
        private string GetIssueTypeName(string issueType)
        {
            string name = string.Empty;
            if (!string.IsNullOrEmpty(issueType))
            {
                if (issueType == "1")
                    name = "Warranty";
                else if (issueType == "2")
                    name = "Paid";
                else
                    name = "";
            }

            return name;
        }

        public void ClearReport()
        {
            // Both date pickers are set to today before the report data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model replaces the old one and spOptions is rebound to its summary data,
            // so summary values from the previous view are dropped.
            _viewModel = new DynamicAutoReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }


        public int ReportID { get; set; }

        /// <summary>
        /// Always returns 1 and does nothing else.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always returns true without running the report; the report loads only through
        /// btnView_Click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Opens the print design process for this menu item, using three new, empty report
            // rows as sample data.
            NewPrintDesignHelper PrintDesignHelper = new NewPrintDesignHelper(_menuItemId);

            DynamicAutoReportData _dynamicAutoReportData1 = new DynamicAutoReportData();
            DynamicAutoReportData _dynamicAutoReportData2 = new DynamicAutoReportData();
            DynamicAutoReportData _dynamicAutoReportData3 = new DynamicAutoReportData();

            PrintDesignHelper.PrintDesignProcess(_dynamicAutoReportData1, _dynamicAutoReportData2, _dynamicAutoReportData3, PrintMode.PrintDesign.ToString());
        }

        public bool PrintReport()
        {
            // Printing receives both the default column list and the configured columns, plus the
            // formula element and the summary panel.
            bool _isPrinted = ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

            return _isPrinted;
        }

        public string ExportReport()
        {
            // Exports the grid as it currently stands, along with the summary source and the
            // default column definitions; the helper's result is cast to string.
            return (string)ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            bool chk = false;
            // Sends the same export as ExportReport by email for this menu item and returns the
            // helper's success flag.
            chk = ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

            return chk;
        }

        /// <summary>
        /// Saves the grid's current layout against the default column list; it returns true
        /// whatever the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chfT = new ConfigHelperForTrans();
            chfT.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        /// <summary>
        /// This only unbinds the grid; despite its name, it adds no row.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        public void RefreshReport()
        {
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot uses the default columns merged with the user-required ones, not the
            // configured StandardColumns, together with the current grid and summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Works like the pivot, and also passes an empty DynamicAutoReportData as the row type
            // for the chart helper.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicAutoReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced printing uses the default and configured column lists, but unlike
            // PrintReport it is not given the formula element.
            bool _isPrinted = ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);

            return _isPrinted;
        }
    }
}
