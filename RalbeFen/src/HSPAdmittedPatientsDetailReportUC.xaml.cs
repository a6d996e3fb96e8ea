/*
 * A WPF report screen for admitted patients: on construction it loads the saved report
 * configuration to build the grid columns, colour rules, formula, grouping keys and filter
 * conditions, falling back to a built-in default column set. When View is clicked it checks both
 * dates, builds a filter XML, queries the universal financial report stored procedure, and turns
 * the XML result into report rows. Those rows then pass through the configured conditions, an
 * optional group-by summary and formula evaluation before binding to the grid. The IReport members
 * hand the same grid, column definitions, formula and summary panel to ConfigurationHelper for
 * printing, exporting, emailing, pivoting and charting.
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
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPAdmittedPatientsDetailReportUC.xaml
    /// </summary>
    public partial class HSPAdmittedPatientsDetailReportUC : UserControl, IReport
    {
        public int ReportID { get; set; }
        private FusilMenuItemData _fmData;
        private int _menuItemId;
        private HSPInPatientsReportViewModel _viewModel;
        List<HSPInPatientsReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// The FormulaColumn element from the saved configuration; it stays null unless that
        /// element exists and has children, and a null value skips formula evaluation on View.
        /// </summary>
        XElement FormulaEle;
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element as found in the configuration, null when there is
        /// none; it is handed to the print routines alongside the built-in defaults.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Holds the columns that carry a ColumnColor child; ApplyingConfiguration replaces it with
        /// a new "Columns" element, and View applies it as cell styles.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ReportConfigGroupByHelper gbh;
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        public HSPAdmittedPatientsDetailReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new HSPInPatientsReportViewModel();
            classList = new List<HSPInPatientsReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Read before ApplyingConfiguration runs, because every column-building branch merges
            // these user-required columns into the list it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
            // Exposes the colour columns collected by ApplyingConfiguration through the control's
            // Tag.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Creates the control without calling InitializeComponent or loading configuration, so
        /// every field keeps its default value.
        /// </summary>
        public HSPAdmittedPatientsDetailReportUC()
        {
        }

        /// <summary>
        /// Reads the configuration's children one by one and routes each by name: StandardColumns
        /// builds the grid columns, FormulaColumn, GroupByData and Conditions fill their fields. If
        /// the configuration has children but none named StandardColumns, this method adds no grid
        /// columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement cEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (cEle != null && cEle.HasElements)
            {
                foreach (XElement xele in cEle.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement stdColumns = cEle.Element("StandardColumns");
                        configColumnsListXEle = stdColumns;
                        if (stdColumns != null && stdColumns.HasElements)
                        {
                            // Adds the configured standard columns merged with the user-required
                            // columns to the dynamic grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColumns.Elements().ToList()));
                            foreach (XElement reportColuXE in stdColumns.Elements())
                            {
                                // Only columns that have a ColumnColor child are copied into the
                                // colour collection used for cell styling.
                                if (reportColuXE.Element("ColumnColor") != null && reportColuXE.HasElements)
                                {
                                    colorsColumnXEle.Add(reportColuXE);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in
                            // defaults; the two Elements() calls step from ReportConfigurationData
                            // through StandardColumns to the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement fcEle = cEle.Element("FormulaColumn");
                        if (fcEle != null && fcEle.HasElements)
                        {
                            FormulaEle = fcEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement gbEle in xele.Elements())
                        {
                            if (gbEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Group-by keys and values are kept in separate lists; grouping on
                                // View runs only when the values list is non-empty.
                                keysList = gbh.GetKeysList(gbEle);
                            }
                            else if (gbEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbEle);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                // With no configuration, or an empty one, the grid gets the built-in default
                // columns merged with the user-required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a fixed XML definition of 17 default columns each time it is called; only
        /// BillValue, PaidAmount and Balance are Amount columns with Total, GroupSum and TotalSum
        /// set to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string data= " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='Name' ColumnName='Name' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='MenuItemName' ColumnName='MenuItemName' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='RegId' ColumnName='RegId' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='11' Binding='InPatientNo' ColumnName='InPatient No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='12' Binding='Room' ColumnName='Room' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='RoomType' ColumnName='RoomType' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='14' Binding='BillValue' ColumnName='BillValue' Caption='' DataType='Amount' Width='150' IsHidden='0'   Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='15' Binding='PaidAmount' ColumnName='Paid Amount' Caption='' DataType='Amount' Width='150' IsHidden='0'   Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/><Column RNo='16' Binding='Balance' ColumnName='Balance' Caption='' DataType='Amount' Width='150' IsHidden='0'   Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(data);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Colour styles are applied to the grid before the data is loaded, so the new rows
            // pick them up.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be present as yyyyMMdd strings in the summary data before any query
            // runs.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter combines the admission registration, advance collection and cluster
                // menu item ids with the date range.
                XElement ReportXe = _viewModel.GetReportFilterXElementforAdmittedPatientsReport(Convert.ToInt32(MenuItemId.HSPAdmittedPatientsRegistration),
                    Convert.ToInt32(MenuItemId.HSPAdmissionAdvanceCollection), Convert.ToInt32(MenuItemId.HSPCluster),
                    _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The stored procedure returns its rows as an XML string; an empty result clears
                // the report rather than binding an empty list.
                string listData = dch.GetResultFromDataBase(SPName.USSP_FinFinancialReportUniversal.ToString(), ReportXe, TransType.SelectData.ToString());
                if (!string.IsNullOrEmpty(listData))
                {
                    XElement cEle = XElement.Parse(listData);
                    List<HSPInPatientsReportData> cList = _viewModel.GetReportDataList(cEle, FormulaEle);
                    // Conditions filter the raw rows first, so grouping and formulas only see rows
                    // that passed them.
                    if (conditionsList.Count > 0)
                    {
                        cList = gbh.GetConditionsDataList(cList, conditionsList).Cast<HSPInPatientsReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // The summary comes back as XML, and each of its Data elements is rebuilt
                        // into a report row; if there are no Data elements, the filtered list is
                        // kept unchanged.
                        cEle = gbh.GetSummaryDataList(cList, keysList, valuesList);
                        List<XElement> xele = cEle.Elements("Data").ToList();
                        if (xele != null && xele.Count > 0)
                        {
                            cList = new List<HSPInPatientsReportData>();
                            foreach (XElement xe in xele)
                            {
                                HSPInPatientsReportData lsData = _viewModel.GetReportData(xe);
                                cList.Add(lsData);
                            }
                        }
                    }
                    if (FormulaEle != null)
                    {
                        // The formula writes its results into each row in place; Select is used
                        // only for that side effect, and ToList forces it to run at once.
                        cList = cList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = cList;
                    // The source is cleared before the new list is assigned, so the grid drops its
                    // old binding and rebinds to the new rows.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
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
                // The message is chosen from the date pickers: with neither set both dates are
                // asked for, with only From set To is asked for, and otherwise From is asked for.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                 msh.MessageBox(MessageType.Warning, "Please Select From Date.");
            }
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the built-in default columns merged with the user-required columns, not
            // the configured standard columns, together with the current grid and formula.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                             dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Charting gets the same column list as pivot, plus an empty report row that gives it
            // the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
              dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new HSPInPatientsReportData());
        }
        public int ReportOptions()
        {
            // Returns a constant; the report options value never depends on state.
            return 1;
        }
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.ListingPrint.ToString());
            // Opens the listing print designer for this menu item, with three empty report rows as
            // the sample data.
            pdh.PrintDesignProcess(new HSPInPatientsReportData(), new HSPInPatientsReportData(), new HSPInPatientsReportData(), PrintMode.ListingPrint.ToString());
        }
        public bool PrintReport()
        {
            // Printing receives both the built-in defaults and the configured standard columns,
            // along with the summary panel and the grid.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Exports the grid with the summary source and header panel, using the menu item name
            // as the report title.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport,
                  _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            // Emailing repeats the export path and then sends the exported file.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,
                dynamicReport.dgReport, _viewModel._summaryDataSource,
                   GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            // Saves the grid's current layout against the default column definitions; the method
            // returns true whatever that call does.
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this
                , dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }


        public void RefreshReport()
        {
            
        }
        public void ClearReport()
        {
            
            // Both pickers reset to the current date and time before the report data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model resets the summary values, and spOptions is rebound to it so the
            // panel shows the reset state.
            _viewModel = new HSPInPatientsReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid source is set to null first, so clearing this list does not change what the
            // grid is displaying.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Leaves the grid with no items source when a query returns zero rows.
            dynamicReport.dgReport.ItemsSource = null;
        }
    }
}
