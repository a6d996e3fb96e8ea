/*
 * Shows a date-ranged report of hotel check-in and check-out guest records in a dynamic grid, and
 * serves the IReport print, export, email and layout actions for it. The constructor reads the
 * saved layout once through ApplyingConfiguration, which builds the grid columns and stores the
 * color columns, formula element, group-by keys and values, and filter conditions in fields. The
 * View button then fetches rows from a stored procedure and runs them through conditions, grouping
 * and formulas, in that order, before binding them to the grid. Pivot, chart, print, export and
 * email each rebuild the default column list from GetColumnXElementList and work from the grid and
 * summary data as they currently stand.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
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
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for PoliceStationReportUC.xaml
    /// </summary>
    public partial class PoliceStationReportUC : UserControl, IReport
    {
        /// <summary>
        /// Its _summaryData carries the From and To dates that the View step checks;
        /// ClearReportData swaps in a new instance and rebinds spOptions to it.
        /// </summary>
        private NewDynamicRoomserviceViewModel _viewModel;
        /// <summary>
        /// Starts as an empty ColumnsData element, but ApplyingConfiguration replaces it with a
        /// Columns element holding each configured column that has a ColumnColor child; the View
        /// button passes it to AssignCellStyle.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        private LandevelMenuItemData _fmData;
        private ConfigurationHelper ch;
        Dictionary<string, string> filterDict;
        List<NewDynamicRoomServiceData> classList;
        /// <summary>
        /// FormulaXEle stays null unless the saved configuration has a FormulaColumn with children;
        /// configColumnsListXEle holds the saved StandardColumns element, or null when the
        /// configuration has none.
        /// </summary>
        XElement FormulaXEle, configColumnsListXEle;
        private int _menuItemId;
        /// <summary>
        /// Columns the user must see, read once in the constructor and merged with either the saved
        /// or the default columns wherever grid columns are built.
        /// </summary>
        List<System.Xml.Linq.XElement> userRequiredColumnsList;
        /// <summary>
        /// Group-by keys and values come from the saved GroupByData; grouping runs only when the
        /// values list is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the saved configuration; an empty list skips the conditions step.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        ReportConfigGroupByHelper gbh;
        DataConnHelper dch;
        MSGHelper msh;

        public PoliceStationReportUC(LandevelMenuItemData fmData)
        {
            // Must run first because spOptions and dynamicReport, used below, are created by the
            // XAML.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new NewDynamicRoomserviceViewModel();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            filterDict = new Dictionary<string, string>();
            classList = new List<NewDynamicRoomServiceData>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // Must be filled before ApplyingConfiguration, which merges it into the grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            spOptions.DataContext = _viewModel._summaryData;
            ApplyingConfiguration();
            // Set after ApplyingConfiguration so the Tag receives the rebuilt Columns element
            // rather than the initial ColumnsData one.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// This leaves every field unset. All other members assume the LandevelMenuItemData
        /// constructor ran.
        /// </summary>
        public PoliceStationReportUC()
        {
        }

        /// <summary>
        /// Reads the saved configuration for this menu item and dispatches each top-level child by
        /// name: StandardColumns builds the grid columns and collects color columns, while
        /// FormulaColumn, GroupByData and Conditions fill their fields. Children with other names
        /// are ignored. With no saved configuration, or one without children, the grid gets the
        /// defaults from GetColumnXElementList merged with the user-required columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement root = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Replaced before any check, so even without a saved configuration the field ends up
            // as an empty Columns element.
            colorsColumnXEle = new XElement("Columns");
            if (root != null && root.HasElements)
            {
                foreach (XElement xEle in root.Elements())
                {
                    if (xEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement columnsXele = root.Element("StandardColumns");
                        // Stored even when it has no children; PrintReport and AdvPrintReport
                        // receive it as the configured layout.
                        configColumnsListXEle = columnsXele;
                        if (columnsXele != null && columnsXele.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsXele.Elements().ToList()));
                            foreach (XElement column in columnsXele.Elements())
                            {
                                // Only columns carrying a ColumnColor child are kept for cell
                                // styling.
                                if (column.Element("ColumnColor") != null && column.HasElements == true)
                                {
                                    colorsColumnXEle.Add(column);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no Column children falls back to the
                            // built-in defaults; the two Elements calls step from
                            // ReportConfigurationData through StandardColumns down to the Column
                            // elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (xEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnXele = root.Element("FormulaColumn");
                        // An empty FormulaColumn leaves FormulaXEle null, so the View step skips
                        // formulas.
                        if (formulaColumnXele != null && formulaColumnXele.HasElements)
                        {
                            FormulaXEle = formulaColumnXele;
                        }
                    }
                    else if (xEle.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByKeyXEle in xEle.Elements())
                        {
                            // Keys and values are read from the same GroupByData element; a
                            // missing child leaves its list empty, as set in the constructor.
                            if (groupByKeyXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByKeyXEle);
                            }
                            else if (groupByKeyXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByKeyXEle);
                            }

                        }

                    }
                    else if (xEle.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list from the constructor; whether this result has
                        // entries decides if the View step filters.
                        conditionsList = gbh.GetConditionsDataList(xEle);

                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

        }

        /// <summary>
        /// Builds the built-in layout of 28 Column entries, RNo 0 to 27, under
        /// ReportConfigurationData/StandardColumns. The XML is parsed anew on each call, so every
        /// caller gets its own tree. Columns with IsHidden='1', such as Age, Gender and City, start
        /// hidden, and the Gender, Purpose, Id Proof, Room Type and Room entries carry a TypeId
        /// taken from the integer value of a MstTypeId member.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Only the Date column has PivotType='0'; every other column has PivotType='2'. The
            // Int columns are 100 wide and all others 150.
            string columnString = "<ReportConfigurationData>" +
                  " <StandardColumns>" +
                  " <Column RNo='0' Binding='ChkInVNoDate' ColumnName='Date' Caption='' DataType='Date' " +
                 " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                 " PivotType='0' />" +
                     "<Column RNo='1' Binding='CheckInVNo' ColumnName='Check In VNo' Caption='' DataType='Text' " +
                 " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                 " PivotType='2' />" +
                  " <Column RNo='2' Binding='Mobile' ColumnName='Mobile' Caption='' DataType='Text'" +
                 " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
                 " PivotType='2' />" +
                " <Column RNo='3' Binding='CustomerName' ColumnName='Customer Name' Caption='' DataType='Text'" +
             " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
                 " <Column RNo='4' Binding='Age' ColumnName='Age' Caption='' DataType='Text'" +
             " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
                 " <Column RNo='5' Binding='Gender' ColumnName='Gender' Caption='' DataType='Text'" +
             " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Gender).ToString() + "' />" +
                 " <Column RNo='6' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text'" +
             " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
                " <Column RNo='7' Binding='Address2' ColumnName='Address2' Caption='' DataType='Text'" +
             " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
                 " <Column RNo='8' Binding='City' ColumnName='City' Caption='' DataType='Text'" +
             " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
                 " <Column RNo='9' Binding='Pin' ColumnName='Pin' Caption='' DataType='Text'" +
             " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
                 " <Column RNo='10' Binding='Phone' ColumnName='Phone' Caption='' DataType='Text'" +
             " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
                 " <Column RNo='11' Binding='Email' ColumnName='Email' Caption='' DataType='Text'" +
             " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
                 " <Column RNo='12' Binding='ComingFrom' ColumnName='Coming From' Caption='' DataType='Text'" +
             " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
                 " <Column RNo='13' Binding='StayingFor' ColumnName='Purpose' Caption='' DataType='Text'" +
             " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Purpose).ToString() + "' />" +
                 " <Column RNo='14' Binding='IdProof' ColumnName='Id Proof' Caption='' DataType='Text'" +
             " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Identities).ToString() + "' />" +
                 " <Column RNo='15' Binding='IdProofNo' ColumnName='Id Proof No' Caption='' DataType='Text'" +
             " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
             " <Column RNo='16' Binding='Gents' ColumnName='Gents' Caption='' DataType='Int'" +
             " Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
             " <Column RNo='17' Binding='Ladies' ColumnName='Ladies' Caption='' DataType='Int'" +
             " Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
             " <Column RNo='18' Binding='Children' ColumnName='Children' Caption='' DataType='Int'" +
             " Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
             " <Column RNo='19' Binding='TotalNumbers' ColumnName='Total Numbers' Caption='' DataType='Int'" +
             " Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
             " <Column RNo='20' Binding='CheckInDate' ColumnName='Check In Date' Caption='' DataType='Date'" +
             " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
             "<Column RNo='21' Binding='CheckInTime' ColumnName='Check In Time' Caption='' DataType='Text'" +
             " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
             " <Column RNo='22' Binding='CheckOutDate' ColumnName='Check Out Date' Caption='' DataType='Date'" +
             " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
             "<Column RNo='23' Binding='CheckOutTime' ColumnName='Check Out Time' Caption='' DataType='Text'" +
             " Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
             " <Column RNo='24' Binding='Days' ColumnName='Days' Caption='' DataType='Int'" +
             " Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
             " <Column RNo='25' Binding='RoomType' ColumnName='Room Type' Caption='' DataType='Text'" +
             " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.HotelRoomType).ToString() + "'/>" +
             " <Column RNo='26' Binding='Room' ColumnName='Room' Caption='' DataType='Text'" +
             " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Rooms).ToString() + "'/>" +
             " <Column RNo='27' Binding='Status' ColumnName='Status' Caption='' DataType='Text'" +
             " Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
             " PivotType='2' />" +
             " </StandardColumns>" +
             "</ReportConfigurationData>";
            return XElement.Parse(columnString);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Applies the color columns collected at construction, then fetches and binds the
            // rows.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Needs both From and To dates in the summary data as yyyyMMdd strings. The filter
        /// combines the hotel check-in and check-out menu ids with that range and is sent to
        /// USP_GetPoliceStationReport as a Select. Returned rows pass through conditions, then
        /// grouping, then formulas, and the result is bound to the grid; an empty fetch clears the
        /// whole report instead.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) &&
               !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement reportFilterXEle = _viewModel.GetReportFilterXElementForPS(Convert.ToInt32(MenuItemId.HotelCheckIn), Convert.ToInt32(MenuItemId.HotelCheckOut),
                    _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                List<NewDynamicRoomServiceData> list = dch.GetReportDataList(SPName.USP_GetPoliceStationReport.ToString(), reportFilterXEle, TransType.Select.ToString(), new NewDynamicRoomServiceData()).Cast<NewDynamicRoomServiceData>().ToList();
                if (list != null && list.Count > 0)
                {
                    // The filtered result may itself be empty, which is handled after binding.
                    if (conditionsList.Count > 0)
                    {
                        list = gbh.GetConditionsDataList(list, conditionsList).Cast<NewDynamicRoomServiceData>().ToList();
                    }

                    // Grouping runs only when values exist; keys may still be an empty list, for
                    // example when the configuration had GroupByValues but no GroupByKeys.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        list = gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new NewDynamicRoomServiceData()).Cast<NewDynamicRoomServiceData>().ToList();
                    }

                    if (FormulaXEle != null)
                    {
                        // ToList forces the lazy Select to visit every row; the returned list is
                        // dropped, so only what GetFormulaXeleData does to each row in place takes
                        // effect.
                        list.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaXEle);
                            return x;
                        }).ToList();
                    }

                    classList = list;

                    // Nulling first makes the grid drop its old binding before the new list is
                    // assigned.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // Conditions or grouping can shrink a non-empty fetch to zero rows; the grid
                    // is then unbound, but unlike the empty-fetch case the summary data is kept.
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
                // The guard reads the summary strings, but the messages follow the pickers: with
                // From picked and To empty the message asks for To Date, and with neither picked
                // it asks for both.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Passes the default columns merged with the user-required ones, not the saved
            // StandardColumns, along with the rows currently in the grid.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaXEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as the pivot step, plus a new empty NewDynamicRoomServiceData.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaXEle, new NewDynamicRoomServiceData());
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList keeps its rows.
            dynamicReport.dgReport.ItemsSource = null;
        }

        public int ReportID
        {
            get; set;
        }

        /// <summary>
        /// Fixed IReport answers: option 1, and viewing is always allowed.
        /// </summary>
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
            // Print design runs in Summary mode with three new empty row objects.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Summary.ToString());
            pdh.PrintDesignProcess(new NewDynamicRoomServiceData(), new NewDynamicRoomServiceData(), new NewDynamicRoomServiceData(), PrintMode.Summary.ToString());
        }

        public bool PrintReport()
        {
            // configColumnsListXEle is null here when the saved configuration had no
            // StandardColumns element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaXEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and email take the grid as it is now, so they reflect the last View.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            // Hands the grid and the default column list to the layout saver; success is reported
            // regardless of what that call does.
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers reset to the current date and time, then the data and summary are
            // cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Starts a fresh view model and rebinds spOptions to its summary data, then unbinds the
        /// grid before emptying classList, which the grid may still be showing.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new NewDynamicRoomserviceViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        public bool AdvPrintReport()
        {
            // Like PrintReport but without the control itself, passing the saved StandardColumns
            // element, which may be null.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
