/*
 * Shows a date-ranged table-transfer report in a dynamic WPF data grid. The constructor reads the
 * stored report configuration, which sets up the grid columns, the coloured columns, the formula
 * columns, the group-by lists and the filter conditions. Clicking View styles the cells, runs the
 * report stored procedure for the chosen dates and turns split ids into letters. It then filters
 * the rows by the conditions, can fold them into summary rows, and binds the result to the grid.
 * The IReport members hand printing, export, email, pivot, chart and layout saving to helpers,
 * passing along the built-in default column XML.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;
using PrintMode = ValdaVio.PrintMode;

namespace RalbeFen
{
    public partial class TableTransferReportUC : UserControl, IReport
    {
        #region Private Declarations
        private LandevelMenuItemData _fmData = null;
        private int _menuItemId = 0;
        private DynamicRestaurantReportViewModel _viewModel = null;
        private Dictionary<string, string> filterDict = null;
        private List<DynamicRestaurantReportData> classList = null;
        /// <summary>
        /// colorsColumnXEle is replaced by a "Columns" element in ApplyingConfiguration. It ends up
        /// holding only the configured standard columns that have a ColumnColor child, and
        /// btnView_Click uses it to style the grid cells.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData"), FormulaEle = null,
            configColumnsListXEle = null;
        private ConfigurationHelper ch = null;
        /// <summary>
        /// keysList and valuesList stay empty unless the configuration has GroupByData, and
        /// grouping runs only when valuesList has at least one entry.
        /// </summary>
        private List<string> keysList = null;
        private List<string> valuesList = null;
        /// <summary>
        /// Stays empty unless the configuration has a Conditions element, in which case
        /// GetReportValuesWhenViewClick filters rows through it.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList = null;
        private ReportConfigGroupByHelper gbh;
        private List<XElement> userRequiredColumnsList = null;
        private DataConnHelper dch = null;
        private MSGHelper msh;
        #endregion

        /// <summary>
        /// The helpers and userRequiredColumnsList must exist before ApplyingConfiguration runs,
        /// because that method uses ch, gbh and the required-columns list to build the grid
        /// columns.
        /// </summary>
        public TableTransferReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new DynamicRestaurantReportViewModel();
            classList = new List<DynamicRestaurantReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // Tag is set after ApplyingConfiguration, so it holds the "Columns" element with the
            // coloured columns, not the initial "ColumnsData" element.
            Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Neither calls InitializeComponent nor creates the helpers, so any method that touches
        /// ch, dch, gbh or the grid needs the other constructor.
        /// </summary>
        public TableTransferReportUC()
        {

        }
        #region UI Events
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1" and the row at index 9 shows
            // "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region User Defined Functions

        /// <summary>
        /// Goes through each child of the saved configuration and routes it by element name. Grid
        /// columns are added only in the StandardColumns branch or in the fallback at the end, so a
        /// configuration that has children but no StandardColumns element adds no columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var xEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xEle != null && xEle.HasElements)
            {
                foreach (var chEle in xEle.Elements())
                {
                    if (chEle.Name.ToString().Equals("StandardColumns"))
                    {
                        var sdColumns = xEle.Element("StandardColumns");
                        configColumnsListXEle = sdColumns;
                        if (sdColumns != null && sdColumns.HasElements)
                        {
                            // Merges the user-required columns with the configured standard
                            // columns to decide which columns the grid shows.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(
                                userRequiredColumnsList, sdColumns.Elements().ToList()));
                            foreach (var sdEle in sdColumns.Elements())
                            {
                                // Only columns with a ColumnColor child are kept, so btnView_Click
                                // styles just those.
                                if (sdEle.Element("ColumnColor") != null && sdEle.HasElements)
                                {
                                    colorsColumnXEle.Add(sdEle);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in layout. The double Elements() call goes from the root
                            // through StandardColumns to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(
                                userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (chEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        var frColumns = xEle.Element("FormulaColumn");
                        if (frColumns != null && frColumns.HasElements)
                        {
                            // FormulaEle stays null when no formula columns are configured, and
                            // that null is passed to the view model and to the print and export
                            // helpers.
                            FormulaEle = frColumns;
                        }
                    }
                    else if (chEle.Name.ToString().Equals("GroupByData"))
                    {
                        var gbColumns = chEle.Elements();
                        foreach (var gbEle in gbColumns)
                        {
                            if (gbEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // If several group-by elements appear, each later one replaces the
                                // lists read earlier.
                                keysList = gbh.GetKeysList(gbEle);
                            }
                            else if (gbEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbEle);
                            }
                        }
                    }
                    else if (chEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(chEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,
                    GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Builds the default layout of ten Column elements, RNo 0 to 9, under StandardColumns.
        /// Branch, Location and StorageBin carry a TypeId taken from the MstTypeId enum.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            var text = " <ReportConfigurationData> <StandardColumns>" +
            "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'" +
            "  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='0' />" +
            "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0'" +
            "  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' />" +
            "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'" +
            "  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='0' TypeId ='" +
            Convert.ToInt32(MstTypeId._1101_Outlet) + "'/>" +
            "<Column RNo='3' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'" +
            "  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' TypeId ='" +
            Convert.ToInt32(MstTypeId._1102_Location) + "'/>" +
            "<Column RNo='4' Binding='StorageBin' ColumnName='Storage Bins' Caption='' DataType='Text' Width='150' IsHidden='0'" +
            "  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' TypeId ='" +
            Convert.ToInt32(MstTypeId._1147_StorageBin) + "'/>" +
            "<Column RNo='5' Binding='TableNo' ColumnName='Table' Caption='' DataType='Text' Width='150' IsHidden='0'" +
            "  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' />" +
            "<Column RNo='6' Binding='Split' ColumnName='Split' Caption='' DataType='Text' Width='150' IsHidden='0'" +
            "  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' />" +
            "<Column RNo='7' Binding='TableTransfer' ColumnName='Table Transfer' Caption='' DataType='Text' Width='150' IsHidden='0'" +
            "  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' />" +
            "<Column RNo='8' Binding='SplitTransfer' ColumnName='Split Transfer' Caption='' DataType='Text' Width='150' IsHidden='0'" +
            "  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' />" +
            "<Column RNo='9' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='130' IsHidden='0'" +
            "  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            // The string is parsed on every call, so each caller gets its own element tree.
            return XElement.Parse(text);
        }

        #endregion

        #region Button Events
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles from the coloured columns are applied before the data is fetched and
            // bound.
            ch.AssignCellStyle(dynamicReport.dgReport,colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        #endregion

        #region Report Methods
        private void GetReportValuesWhenViewClick()
        {
            // Both dates must be set in the summary data before the database is queried. Otherwise
            // a message names which date is missing.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) &&
              !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter XML is built from the report's menu id and the date pickers' text
                // values, then sent to RP_Sp_GetReport under the reports transaction type.
                var xEle = _viewModel.GetReportFilterXElement((int)MenuItemId.TableTransferReport,
                    dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr);
                var gptJsonR = dch.GetResultFromDataBase(SPName.RP_Sp_GetReport.ToString(), xEle,
                    TransType._513_Reports.ToString());
                // An empty database result clears the grid and the summary instead of showing old
                // rows.
                if (!string.IsNullOrEmpty(gptJsonR))
                {
                    XElement rXEle = XElement.Parse(gptJsonR);

                    var results = _viewModel.GetReportDataList(rXEle,FormulaEle);
                    if (results != null)
                    {
                        // Select is used only for its side effect, and ToList forces it to run.
                        // The items in results are changed in place and the projected list is
                        // thrown away. For a row with TemporaryTable equal to No and Split "2",
                        // Split becomes "B". For a temporary-table row, Split keeps its raw value,
                        // while SplitTransfer is converted in every case.
                        results.Select(x=> {
                            if (x.TemporaryTable == (int)YesOrNo.No)
                            {
                                x.Split = GetSplitName(x.Split);
                            }
                            x.SplitTransfer = GetSplitName(x.SplitTransfer);
                            return x;
                        }) 
                            .ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Rows that fail the configured conditions are removed, and the result is
                        // cast back to the report row type.
                        results = gbh.GetConditionsDataList(results, conditionsList).Cast<DynamicRestaurantReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Rows are summarised by the group keys and values. The rows are replaced
                        // only when the summary yields at least one Data element, so an empty
                        // summary leaves the ungrouped rows in place.
                        XElement gbResultEle = gbh.GetSummaryDataList(results, keysList, valuesList);
                        var data = gbResultEle.Elements("Data").ToList();
                        if (data != null && data.Count > 0)
                        {
                            results = new List<DynamicRestaurantReportData>();
                            foreach (var item in data)
                            {
                                var dynamicRestaurantReportData = _viewModel.GetReportData(item);
                                results.Add(dynamicRestaurantReportData);
                            }
                        }
                    }

                    classList = results;
                    // The grid is unbound first and then bound to the new list.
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
                // The messages look at the pickers' SelectedDate, but the check above tests the
                // summary data strings. If both are null, both dates are asked for. If only the
                // From date is set, the To date is asked for. Otherwise the From date is asked
                // for.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType._0_Normal, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType._0_Normal, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType._0_Normal, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Maps "1" through "4" to "A" through "D". "0", null, empty or any other value such as "5"
        /// gives an empty string.
        /// </summary>
        private string GetSplitName(string splitId)
        {
            string spildId = string.Empty;
            if (!string.IsNullOrEmpty(splitId))
            {
                if (splitId == "1") spildId = "A"; else if (splitId == "2") spildId = "B"; else if (splitId == "3") spildId = "C"; else if (splitId == "4") spildId = "D"; else if (splitId == "0") spildId = "";
            }
            return spildId;
        }

        #endregion

        #region IReport Members

        public int ReportID
        {
            get;
            set;
        }

        public int ReportOptions()
        {
            // Marks this report as date-wise for the hosting report framework.
            return (int)ReportOption.DateWise;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper pDesign = new NewPrintDesignHelper(_menuItemId, PrintMode._1_Print.ToString());
            // Opens the print designer in print mode with three empty report data objects, so the
            // design is made without real rows.
            pDesign.PrintDesignProcess(new DynamicRestaurantReportData(), new DynamicRestaurantReportData(),
                new DynamicRestaurantReportData(), PrintMode._1_Print.ToString());
        }

        public bool PrintReport()
        {
            // Printing gets both the built-in columns and the configured StandardColumns element,
            // which is null when no such element was found.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with its header and summary values, using the menu item name as the
            // report name.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }

        public bool EmailReport(XElement xele)
        {
            // Uses the same inputs as ExportReport, plus the menu id for the emailing step.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource,
            GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chelper = new ConfigHelperForTrans();
            // Saves the grid's current layout against the built-in column list. The method returns
            // true whatever the helper does.
            chelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }
        public void ClearReport()
        {
            // Both pickers are reset to today before the data is cleared, so the next View covers
            // only today.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A fresh view model drops the previous summary. spOptions must be rebound to it, or
            // the options panel would keep showing the old summary object.
            _viewModel = new DynamicRestaurantReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; no placeholder row is added.
            dynamicReport.dgReport.ItemsSource = null;
        }


        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both use the user-required columns merged with the built-in
            // defaults, not the configured StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList())
                , dynamicReport.dgReport, _viewModel._summaryData,GetColumnXElementList(),FormulaEle);
           
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), 
                dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle,
                new DynamicRestaurantReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced printing receives the built-in columns and the configured columns, but not
            // FormulaEle.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle,
                _viewModel._summaryData, spOptions);
        }
        #endregion
    }
}
