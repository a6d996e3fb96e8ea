/*
 * Builds, fills and outputs a warranty-claims report grid inside a WPF user control. At
 * construction it reads the stored configuration for the menu item and adds grid columns, either
 * from the configured StandardColumns or from the built-in default layout, in both cases merged
 * with the user's required columns; it also keeps the formula, group-by and condition settings in
 * fields. When View is clicked it fetches rows for the selected date range and translates issue
 * and service codes into names. It then filters, groups, filters again and applies formulas before
 * binding the rows to the grid. Printing, export, e-mail, pivot, chart and layout saving go
 * through configuration helpers, which receive the default layout plus the stored formula and
 * column elements.
 */
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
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
using TalleTor.LandevelEnums;
using System.Xml.Linq;
using ZendaVan.Tools;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for WarrantyClaimsReceivedReportUC.xaml
    /// </summary>
    public partial class WarrantyClaimsReceivedReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item data passed to the constructor; its id selects the stored configuration, and
        /// the object is also placed in the report's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        DynamicAutoReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; replaced on each successful view and emptied by
        /// ClearReportData.
        /// </summary>
        List<DynamicAutoReportData> classList;
        ConfigurationHelper ch;
        AutoServiceHelper ah;
        /// <summary>
        /// The configured StandardColumns element, or null when the configuration has none; print
        /// methods receive it alongside the default layout.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Set only when the configuration holds a FormulaColumn with children; while null, the
        /// view skips the formula step.
        /// </summary>
        XElement FormulaXEle;
        /// <summary>
        /// Group-by key names from GroupByData; grouping runs only when valuesList is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Conditions parsed from the configuration; an empty list turns off both filtering passes
        /// in the view.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Loaded once in the constructor and merged into every column list handed to the grid,
        /// pivot and chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        /// <summary>
        /// Starts as an empty "ColumnsData" element. ApplyingConfiguration replaces it with a
        /// "Columns" element holding the configured columns that carry a ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        /// <summary>
        /// Order matters here: userRequiredColumnsList must exist before ApplyingConfiguration,
        /// because every column setup merges it. this.Tag is set afterwards, so it holds the
        /// replaced colors element rather than the initial one.
        /// </summary>
        public WarrantyClaimsReceivedReportUC(LandevelMenuItemData fmData)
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
            // The options panel binds to the summary data, and the view reads the from and to
            // dates from that same object.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Calls neither InitializeComponent nor any field setup, so only the constructor taking
        /// menu item data prepares the control for use.
        /// </summary>
        public WarrantyClaimsReceivedReportUC()
        {
        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a one-based row number: the row at index 0 gets the header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks the top-level configuration children and handles them by name. Columns come from a
        /// non-empty StandardColumns list or from GetColumnXElementList. A missing configuration,
        /// an empty one, or one without StandardColumns also falls back to the default layout.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Replaced before the null check, so without configuration the colors element is an
            // empty "Columns" element.
            colorsColumnXEle = new XElement("Columns");
            if (configData != null && configData.HasElements)
            {
                foreach (XElement xc in configData.Elements())
                {
                    if (xc.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnListXEle = configData.Element("StandardColumns");
                        configColumnsListXEle = standardColumnListXEle;
                        if (standardColumnListXEle != null && standardColumnListXEle.HasElements)
                        {                            
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnListXEle.Elements().ToList()));
                            foreach (XElement xele in standardColumnListXEle.Elements())
                            {
                                // Only columns with a ColumnColor child are copied, so
                                // btnView_Click styles just those columns.
                                if (xele.Element("ColumnColor") != null && xele.HasElements)
                                {
                                    colorsColumnXEle.Add(xele);
                                }                               
                            }
                        }
                        else
                        {
                            // The first Elements() yields the StandardColumns element of the
                            // default layout, and the second yields its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xc.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnXEle = configData.Element("FormulaColumn");
                        if (formulaColumnXEle != null && formulaColumnXEle.HasElements)
                        {
                            FormulaXEle = formulaColumnXEle;
                        }
                    }
                    else if (xc.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues are read; other children of
                        // GroupByData are ignored.
                        foreach (XElement xele in xc.Elements())
                        {
                            if (xele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xele);
                            }
                            else if (xele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xele);
                            }
                        }
                    }
                    else if (xc.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xc);
                    }
                }
                // Covers a configuration that has other sections, such as Conditions, but no
                // StandardColumns; without this step the grid would get no columns.
                if (configData.Element("StandardColumns") == null)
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
        /// Returns the default layout of 26 columns, RNo 0 to 25. Quantity and amount columns
        /// (Pending Qty, Qty, Gross, Disc, GST, Net) have Total, GroupSum and TotalSum set to 1 and
        /// PivotType 3. VS, VN, HSN and Voucher Status start hidden.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = " <ReportConfigurationData>" +
" <StandardColumns>" +
" <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' " +
" />" +
" <Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  " +
"  /> <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  " +
" /> " +
" <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'" +
" /> " +
" <Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' " +
" TypeId = '" + Convert.ToInt32(MstTypeId.Branch) + "'" +
" /> " +
" <Column RNo='5' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
" /> " +
" <Column RNo='6' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'" +
" TypeId = '" + Convert.ToInt32(MstTypeId.ServiceExecutive) + "'" +
" /> " +
" <Column RNo='7' Binding='ContraAccount' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
" /> " +
" <Column RNo='8' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
" TypeId = '" + Convert.ToInt32(MstTypeId.TaxClass) + "'" +
" /> " +
" <Column RNo='9' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'" +
" TypeId = '" + Convert.ToInt32(MstTypeId.PriceList) + "'" +
" /> " +
" <Column RNo='10' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
" /> " +
" <Column RNo='11' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
" /> " +
" <Column RNo='12' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
" /> " +
" <Column RNo='13' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' " +
" /> " +
" <Column RNo='14' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' " +
" Width='150' IsHidden='1' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2'" +
" /> " +
" <Column RNo='15' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='150' IsHidden='0'" +
" Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' " +
" /> " +
" <Column RNo='16' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0'" +
" Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' " +
" /> " +
" <Column RNo='17' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
" /> " +
" <Column RNo='18' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='150' IsHidden='0'" +
" Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' " +
" /> " +
" <Column RNo='19' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
" /> " +
" <Column RNo='20' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='150' IsHidden='0'" +
" Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' " +
" /> " +
" <Column RNo='21' Binding='VatRate' ColumnName='GST Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
" /> " +
" <Column RNo='22' Binding='Vat' ColumnName='GST' Caption='' DataType='Amount' Width='150' IsHidden='0'" +
" Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' " +
" /> " +
" <Column RNo='23' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='150' IsHidden='0'" +
" Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' " +
" /> " +
" <Column RNo='24' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'" +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' " +
" /> " +
" <Column RNo='25' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' " +
" Width='100' IsHidden='1' " +
" Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
" PivotType='2'/> " +
" </StandardColumns>" +
" </ReportConfigurationData> ";
            // The string is parsed on every call, so each caller gets a new tree. The concatenated
            // TypeId values, MstTypeId members converted to int, must keep the markup well formed,
            // or Parse throws.
            return XElement.Parse(str);
        }

        #region Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are assigned from the colored columns before new rows are loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        void GetReportValuesWhenViewClick()
        {
            // Both dates are required; otherwise ClearReportData swaps in a new view model and
            // unbinds the grid.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter element combines the report's menu item id with both dates in
                // yyyyMMdd form.
                XElement filterXele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.WarrantyClaimsReceivedReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // Cast throws InvalidCastException if any returned item is not a
                // DynamicAutoReportData.
                var list = dch.GetReportDataList(SPName.uspFillDynamicAutoReport.ToString(), filterXele, TransType.EntityDateRange.ToString(), new DynamicAutoReportData()).Cast<DynamicAutoReportData>().ToList();
                // A null result leaves the previously shown rows in place.
                if (list != null)
                {
                    if (list != null)
                    {
                        // Select followed by ToList runs the lambda on each row only for its side
                        // effects. The rows are changed in place and the projected list is
                        // discarded.
                        list.Select(x =>
                        {
                            // Runs before the code translation, so it sees each row's raw
                            // IssueType and ServiceType values.
                            _viewModel.SetInclFields(x);

                            // Example: an IssueType of "1" becomes "Warranty", and "5" becomes an
                            // empty string.
                            x.IssueType = GetIssueTypeName(x.IssueType);
                            x.ServiceType= GetServiceTypeName(x.ServiceType);
                            return x;
                        }).ToList();
                    }

                    // The first pass filters the raw rows before grouping; the pass below applies
                    // the same conditions to the grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<DynamicAutoReportData>().ToList();
                    }

                    // Grouping needs a non-null key list and at least one value; an empty key list
                    // with values still reaches the grouping helper.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new DynamicAutoReportData()).Cast<DynamicAutoReportData>().ToList();
                    }                                      

                    if (conditionsList.Count > 0)
                    {
                        list = new ReportConfigGroupByHelper().GetConditionsDataList(list, conditionsList).Cast<DynamicAutoReportData>().ToList();
                    }

                    // Formulas run last, so they work on rows that are already filtered and
                    // grouped.
                    if (FormulaXEle != null)
                    {
                        list.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaXEle);

                            return x;

                        }).ToList();
                    }

                    classList = list;
                    // Clearing ItemsSource first makes the grid drop its current rows before it
                    // binds the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // An empty result clears the grid here.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }

            }
            else
            {
                ClearReportData();
            }
        }

        /// <summary>
        /// Maps "1" to "Free", "2" to "Paid" and "3" to "Accidental". "0", null, empty and any
        /// other code give an empty string.
        /// </summary>
        string GetServiceTypeName(string serviceType)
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
        /// Maps "1" to "Warranty" and "2" to "Paid"; any other value, including null or empty,
        /// gives an empty string.
        /// </summary>
        string GetIssueTypeName(string issueType)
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

        #endregion

        #region General Methods

        public void ClearReport()
        {
            // Both pickers are set to the current date and time before the data and view model are
            // reset.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model discards the previous summary and dates. The options panel is
            // rebound to it so the bindings follow the new object.
            _viewModel = new DynamicAutoReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound before the list is emptied, so it never shows a list that is
            // being cleared.
            classList.Clear();
        }

        #endregion

        #region IReport Methods

        public int ReportID { get; set; }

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
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId);
            // Passes three empty data objects and the Full print mode to the print designer.
            pdh.PrintDesignProcess(new DynamicAutoReportData(), new DynamicAutoReportData(), new DynamicAutoReportData(), PrintMode.Full.ToString());
        }

        public bool PrintReport()
        {
            // Receives both the default layout and the configured columns element, which is null
            // when no StandardColumns exist, plus the formula element and options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaXEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the current grid together with the summary data source and summary values,
            // using the menu item name as the report name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        
        public bool EmailReport(XElement xele)
        {
            // Sends the exported grid with its header and summary values through the helper, using
            // the same inputs as ExportReport plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // The layout of the current grid is saved against the default column layout. The
            // method returns true whatever the helper does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList stays the empty list that was just bound.
            dynamicReport.dgReport.ItemsSource = null;
        }

        public void RefreshReport()
        {
            
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot gets the default layout merged with the user's required columns, not the
            // configured StandardColumns, along with the current grid and summary.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaXEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Like the pivot, but the chart also receives an empty data object and builds from the
            // default layout rather than the configured columns.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaXEle, new DynamicAutoReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced printing uses the default layout and the configured columns element, but
            // not the formula element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #endregion
    }
}
