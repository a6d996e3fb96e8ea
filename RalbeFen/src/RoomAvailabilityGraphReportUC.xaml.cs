/*
 * Shows a day-by-day room availability grid for a chosen date range, with two rows for each room
 * type: one for available rooms and one for reservations and check-ins. The constructor loads the
 * saved layout through ApplyingConfiguration, which adds the grid columns and fills the shared
 * fields for colour, formula, group-by and condition settings. The View button passes those fields
 * to GetReportValuesWhenViewClick. That method queries the database three times with one filter
 * element, filters and groups the detail rows, and sets the column captions from the dates. It
 * then hands the rows to GetFinalList, which pivots them into Date1 to Date31 cells before they
 * are bound. The IReport members pass the grid, the built-in layout from GetColumnXElementList and
 * the stored settings to helper classes for printing, export, email, pivot, chart and saving the
 * layout.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomAvailabilityGraphReportUC.xaml
    /// </summary>
    public partial class RoomAvailabilityGraphReportUC : UserControl, IReport
    {
        #region Private Variables
        /// <summary>
        /// View model whose _summaryDataNew holds the From and To dates bound to spOptions and
        /// which builds the filter element sent to the database. ClearReportData replaces it with a
        /// fresh instance, so never keep a reference to the old one.
        /// </summary>
        private NewDynamicRoomserviceViewModel _viewModel = null;
        /// <summary>
        /// Menu item this report was opened for. Its MenuItemId and MenuItemName select the saved
        /// configuration, the user-required columns, the print design and the export title.
        /// </summary>
        private FusilMenuItemData _fmData = null;
        /// <summary>
        /// Configuration helper behind column lists, cell styles, formulas, printing, export,
        /// email, pivot and chart. It is created once in the constructor and shared by all of
        /// these.
        /// </summary>
        private GarlaRex.Helpers.ConfigurationHelper ch = null;
        private Dictionary<string, string> filterDict = null;
        /// <summary>
        /// Rows currently bound to the grid, as produced by GetFinalList. ClearReportData empties
        /// it after the grid has been detached.
        /// </summary>
        List<DynamicRoomCheckInReportData> classList = null;
        /// <summary>
        /// FormulaColumn element from the saved configuration, kept only when it has child
        /// elements. Otherwise it stays null, and the formula step is skipped while the print,
        /// export, pivot and chart helpers receive null.
        /// </summary>
        private XElement FormulaXEle = null;
        /// <summary>
        /// StandardColumns element from the saved configuration, stored even when it has no
        /// children. It is null when the configuration has no such element, and it is passed as is
        /// to PrintReport and AdvPrintReport.
        /// </summary>
        private XElement configColumnsListXEle = null;

        /// <summary>
        /// Copy of _fmData.MenuItemId used by the print design, print and email calls.
        /// </summary>
        private int _menuItemId = 0;
        /// <summary>
        /// Columns the user chose for this menu item. They are merged into every column set before
        /// columns are added to the grid or handed to pivot and chart.
        /// </summary>
        private List<XElement> userRequiredColumnsList = null;
        /// <summary>
        /// Group-by key and value lists read from GroupByData. Grouping in
        /// GetReportValuesWhenViewClick runs only when valuesList is non-null and non-empty;
        /// keysList only has to be non-null.
        /// </summary>
        private List<string> keysList = null;
        private List<string> valuesList = null;
        /// <summary>
        /// Collects the columns that carry a ColumnColor child, for AssignCellStyle on View.
        /// ApplyingConfiguration replaces this initial ColumnsData element with a new Columns
        /// element before the constructor stores it in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Row conditions taken from the Conditions element. The constructor starts it as an empty
        /// list, so the Count check before filtering finds a list even when the configuration has
        /// no Conditions.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// Helper that parses the group-by and condition settings and applies them to the detail
        /// rows.
        /// </summary>
        private ReportConfigGroupByHelper gbh = null;
        /// <summary>
        /// Runs the FsnSP_GetReportsValues procedure for the count, date list and detail queries,
        /// each selected by a different TransType name.
        /// </summary>
        private DataConnHelper dch = null;
        /// <summary>
        /// Shows the information and exception message boxes.
        /// </summary>
        private MSGHelper msh;

        #endregion

        #region Constructor
        /// <summary>
        /// Parameterless constructor: it does not load the XAML or create any helper, so every
        /// field keeps its initializer value. The report members work through the fmData
        /// constructor.
        /// </summary>
        public RoomAvailabilityGraphReportUC()
        {

        }

        /// <summary>
        /// Builds the control for one menu item. All helpers and lists are created before
        /// ApplyingConfiguration because it writes into keysList, valuesList, conditionsList and
        /// the column fields. userRequiredColumnsList must also be loaded first, since every branch
        /// that adds columns merges it in.
        /// </summary>
        public RoomAvailabilityGraphReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new NewDynamicRoomserviceViewModel();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            filterDict = new Dictionary<string, string>();
            classList = new List<DynamicRoomCheckInReportData>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            //Add User Configuration Columns
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            //Add Model data
            this.spOptions.DataContext = _viewModel._summaryDataNew;
            //Applying Configuration 
            ApplyingConfiguration();
            // Tag is set after ApplyingConfiguration, so it holds the Columns element with the
            // coloured columns rather than the initial ColumnsData element.
            this.Tag = colorsColumnXEle;
        }
        #endregion

        #region Method
        /// <summary>
        /// Setting RNo Row Wise
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the first row shows 1, the tenth shows 10.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the saved configuration for this menu item and applies it. It adds the grid
        /// columns and fills configColumnsListXEle, colorsColumnXEle, FormulaXEle, keysList,
        /// valuesList and conditionsList. Children are handled by name in document order, and names
        /// other than the four below are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Reset here so the coloured columns are gathered fresh from this configuration.
            colorsColumnXEle = new XElement("Columns");
            // A null or childless configuration goes to the else branch and uses the built-in
            // default layout. A configuration that has children but no StandardColumns element
            // adds no grid columns at all.
            if (configEle != null && configEle.HasElements)
            {
                foreach (XElement xele in configEle.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child. If there are
                        // duplicates, that first one is used each time the loop meets the name, so
                        // columns could be added more than once.
                        XElement stdColumns = configEle.Element("StandardColumns");
                        configColumnsListXEle = stdColumns;
                        if (stdColumns != null && stdColumns.HasElements)
                        {
                            // Saved columns are merged with the user-required columns before the
                            // grid columns are created.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColumns.Elements().ToList()));
                            foreach (XElement col in stdColumns.Elements())
                            {
                                // Only columns with a ColumnColor child are collected. The cell
                                // styles applied on View come from this element alone.
                                if (col.Element("ColumnColor") != null && col.HasElements)
                                {
                                    // col still belongs to stdColumns, so LINQ to XML adds a copy
                                    // of it instead of moving it. The saved layout in
                                    // configColumnsListXEle stays intact.
                                    colorsColumnXEle.Add(col);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the default layout.
                            // The two Elements() calls step from the ReportConfigurationData root
                            // through StandardColumns down to its Column children.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumn = configEle.Element("FormulaColumn");
                        if (formulaColumn != null && formulaColumn.HasElements)
                        {
                            // An empty FormulaColumn leaves FormulaXEle as it was, which is null
                            // unless an earlier FormulaColumn element set it.
                            FormulaXEle = formulaColumn;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read. If either one is
                        // absent, its list keeps the empty list from the constructor.
                        foreach (XElement groupCol in xele.Elements())
                        {
                            if (groupCol.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupCol);
                            }
                            else if (groupCol.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupCol);
                            }

                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty list created in the constructor with the parsed
                        // conditions.
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                // No usable configuration: the built-in 32-column layout is merged with the
                // user-required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// This Method Creates The Default Columns XElement For Room Availability Report
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // Fixed layout of 32 Column elements. RNo 0 binds RoomType (ColumnName TariffType),
            // and RNo 1 to 31 bind Date1 to Date31. All are text columns 150 wide, none hidden,
            // with every total and count flag off. The string is parsed on each call, so every
            // caller gets its own tree and changes made to one do not carry over.
            string cols = " <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='RoomType' ColumnName='TariffType' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='1' Binding='Date1' ColumnName='Date1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='2' Binding='Date2' ColumnName='Date2' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='3' Binding='Date3' ColumnName='Date3' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='4' Binding='Date4' ColumnName='Date4' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='5' Binding='Date5' ColumnName='Date5' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='6' Binding='Date6' ColumnName='Date6' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='7' Binding='Date7' ColumnName='Date7' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='8' Binding='Date8' ColumnName='Date8' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='9' Binding='Date9' ColumnName='Date9' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='10' Binding='Date10' ColumnName='Date10' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='11' Binding='Date11' ColumnName='Date11' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='12' Binding='Date12' ColumnName='Date12' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='13' Binding='Date13' ColumnName='Date13' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='14' Binding='Date14' ColumnName='Date14' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='15' Binding='Date15' ColumnName='Date15' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='16' Binding='Date16' ColumnName='Date16' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='17' Binding='Date17' ColumnName='Date17' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='18' Binding='Date18' ColumnName='Date18' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='19' Binding='Date19' ColumnName='Date19' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='20' Binding='Date20' ColumnName='Date20' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='21' Binding='Date21' ColumnName='Date21' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='22' Binding='Date22' ColumnName='Date22' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='23' Binding='Date23' ColumnName='Date23' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='24' Binding='Date24' ColumnName='Date24' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='25' Binding='Date25' ColumnName='Date25' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='26' Binding='Date26' ColumnName='Date26' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='27' Binding='Date27' ColumnName='Date27' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='28' Binding='Date28' ColumnName='Date28' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='29' Binding='Date29' ColumnName='Date29' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='30' Binding='Date30' ColumnName='Date30' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='31' Binding='Date31' ColumnName='Date31' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /></StandardColumns> </ReportConfigurationData> ";
            // The root is ReportConfigurationData, so callers reach the Column elements with
            // .Elements().Elements().
            return XElement.Parse(cols);
        }

        /// <summary>
        /// This Method Displays the report based on the Filtered Data 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles for the coloured columns are applied to the grid before the data is
            // loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Loads and shows the report for the selected date range. Three queries share one filter
        /// element: the first returns the number of days, the second the date strings, and the
        /// third the detail rows. Any exception in these steps, including a non-numeric count, is
        /// caught and shown as an exception message.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            try
            {
                // Both yyyyMMdd date strings must be set. Otherwise the else branch tells the user
                // which picker is empty.
                if (!String.IsNullOrEmpty(_viewModel._summaryDataNew.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryDataNew.ToDateAsyyyyMMdd))
                {
                    // The filter element carries fixed menu and type ids converted from their enum
                    // values, plus the two date strings.
                    XElement xele = _viewModel.GetReportFilterXElementForRoomAvailability(System.Convert.ToInt32(MenuItemId.Dashboard_Arrivals), System.Convert.ToInt32(MenuItemId.Room_Availability), System.Convert.ToInt32(MstTypeId.DashboardGraph), _viewModel._summaryDataNew.FromDateAsyyyyMMdd, _viewModel._summaryDataNew.ToDateAsyyyyMMdd);

                    // First query, read as the day count in text form. An empty result skips
                    // everything below without any message.
                    String resCount = dch.GetResultFromDataBase(SPName.FsnSP_GetReportsValues.ToString(), xele, TransType.Trans_TransRoomAvailabilityChart.ToString());

                    if (!String.IsNullOrEmpty(resCount))
                    {
                        // Caps the range at 31 days, the number of Date columns GetFinalList can
                        // fill. A count of 31 proceeds and 32 shows the message. Convert.ToInt64
                        // throws on non-numeric text, which lands in the catch below.
                        if (System.Convert.ToInt64(resCount) <= 31)
                        {
                            String resDates = dch.GetResultFromDataBase(SPName.FsnSP_GetReportsValues.ToString(), xele, TransType.Trans_TransRoomAvailabilityChart_DatesList.ToString());

                            // Date strings in the order their columns will be filled. The same
                            // list drives both the captions and GetFinalList, so its order decides
                            // which column shows which day.
                            List<String> dateList = _viewModel.GetDatesList(resDates);

                            // Detail rows are read through a generic method with a new
                            // DynamicRoomCheckInReportData as the row template, then cast back to
                            // the typed list.
                            List<DynamicRoomCheckInReportData> filterList = dch.GetReportDataList(SPName.FsnSP_GetReportsValues.ToString(), xele, TransType.Trans_TransRoomAvailabilityChart_Details.ToString(), new DynamicRoomCheckInReportData()).Cast<DynamicRoomCheckInReportData>().ToList();

                            // When there are no detail rows, ClearReportData resets the whole
                            // view, including the filter values.
                            if (filterList != null && filterList.Count > 0)
                            {
                                // Conditions filter the rows before grouping, so grouping only
                                // sees the rows that passed.
                                if (conditionsList.Count > 0)
                                {
                                    filterList = gbh.GetConditionsDataList(filterList, conditionsList).Cast<DynamicRoomCheckInReportData>().ToList();
                                }

                                if (keysList != null && valuesList != null && valuesList.Count > 0)
                                {
                                    // Grouping replaces filterList with grouped rows built on a
                                    // DynamicRoomCheckInReportData template.
                                    filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList, keysList, valuesList, new DynamicRoomCheckInReportData()).Cast<DynamicRoomCheckInReportData>().ToList();
                                }
                                // Captions are set before the pivot. They depend only on dateList
                                // and the grid's column order, not on the rows.
                                GetCaptionForColumns(dateList);
                                if (FormulaXEle != null)
                                {
                                    // ToList forces the lambda to run for every row. The projected
                                    // list is discarded, so the only effect is whatever
                                    // GetFormulaXeleData does to each row object.
                                    filterList.Select(x =>
                                    {
                                        ch.GetFormulaXeleData(x, FormulaXEle);
                                        return x;

                                    }).ToList();
                                }

                                // Pivots the rows into one availability row and one booking row
                                // per room type.
                                filterList = GetFinalList(filterList, dateList);

                                classList = filterList;

                                // Clearing ItemsSource first makes the grid release the previous
                                // list before the new one is bound.
                                this.dynamicReport.dgReport.ItemsSource = null;

                                this.dynamicReport.dgReport.ItemsSource = classList;
                                // An empty result, for example when the conditions removed every
                                // row, detaches the grid again.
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
                            // Shown when the day count is above 31. The grid keeps whatever it
                            // showed before.
                            msh.MessageBox(MessageType.Information, "The difference between From Date and To Date should be lessthan or equal to 31 days.");
                        }
                    }
                }
                else
                {
                    // Checks the pickers themselves rather than the view-model strings. With
                    // neither set, one combined message is shown; with only From set, the user is
                    // asked for To. Any other case, including both pickers set while a string is
                    // empty, asks for From.
                    if (!this.dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue)
                    {
                        msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                        return;
                    }
                    if (this.dpFromDate.SelectedDate.HasValue)
                    {
                        msh.MessageBox(MessageType.Information, "Please Select To Date.");
                        return;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please Select From Date.");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception's message text is shown. Anything already changed before the
                // failure, such as captions or cell styles, stays changed.
                msh.MessageBox(MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Pivots the detail rows into grid rows. Each distinct RoomType gets two rows: one whose
        /// DateN cells hold the free rooms, TotalRooms minus the sum of ResRooms and CheckInRooms,
        /// and right after it a booking row whose cells hold ResRooms/CheckInRooms. Returns an
        /// empty list when filterList is null or empty, and rows with only RoomType set when
        /// dateList is empty.
        /// </summary>
        public List<DynamicRoomCheckInReportData> GetFinalList(List<DynamicRoomCheckInReportData> filterList, List<String> dateList)
        {
            List<DynamicRoomCheckInReportData> list = new List<DynamicRoomCheckInReportData>();
            if (filterList != null && filterList.Count() > 0)
            {
                // Distinct keeps first-seen order, so room types appear in the order of the detail
                // rows. Every row must have a non-null RoomType, because the lookups below call
                // Equals on it.
                List<String> roomTypeList = filterList.Select(x => x.RoomType).Distinct().ToList();
                if (roomTypeList != null && roomTypeList.Count() > 0)
                {
                    foreach (String rm in roomTypeList)
                    {
                        // Rows are added in pairs, so the list reads RT1, booking, RT2, booking,
                        // and the booking row for an entry at index n sits at n + 1.
                        DynamicRoomCheckInReportData newModel = new DynamicRoomCheckInReportData();
                        newModel.RoomType = rm;
                        list.Add(newModel);
                        newModel = new DynamicRoomCheckInReportData();
                        // Every booking row gets this same fixed label, so booking rows cannot be
                        // told apart by RoomType.
                        newModel.RoomType = "   Adv.Booking/Check In";
                        list.Add(newModel);
                    }

                    if (list != null && list.Count() > 0 && dateList != null && dateList.Count() > 0)
                    {
                        // i is advanced before use, so inside the loop list[i] is the row after
                        // data. For a room-type row, that is its own booking row.
                        int i = 0;
                        // The loop also visits the booking rows. Their label matches a detail row
                        // only if some detail row carries that same RoomType. Otherwise neither
                        // branch writes and list[i] is never read, which matters for the last row,
                        // where i equals list.Count.
                        foreach (DynamicRoomCheckInReportData data in list)
                        {
                            i++;
                            // k counts the dates handled for this row and selects the DateN
                            // property. It rises only when a branch finds rows, and values past 31
                            // write nothing.
                            int k = 0;
                            foreach (String date in dateList)
                            {
                                // A detail row matches a date when its CheckInDate or its
                                // ReservationDate equals the date string exactly, so both formats
                                // must match the dateList entries.
                                List<DynamicRoomCheckInReportData> rmtypelist = filterList.Where(x => x.RoomType.Equals(data.RoomType) && (x.CheckInDate.Equals(date) || x.ReservationDate.Equals(date))).ToList();
                                // Only the first matching row is used. Further rows for the same
                                // room type and date are ignored.
                                if (rmtypelist != null && rmtypelist.Count() > 0 && rmtypelist.Count() > 0)
                                {
                                    List<DynamicRoomCheckInReportData> resList = rmtypelist.ToList();
                                    k++;
                                    if (k == 1)
                                    {
                                        // Example: TotalRooms 20, ResRooms 3 and CheckInRooms 5
                                        // give 12 in this row and 3/5 in the booking row below.
                                        // The same pattern repeats for every k up to 31.
                                        data.Date1 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date1 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 2)
                                    {
                                        data.Date2 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date2 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 3)
                                    {
                                        data.Date3 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date3 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 4)
                                    {
                                        data.Date4 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date4 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 5)
                                    {
                                        data.Date5 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date5 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 6)
                                    {
                                        data.Date6 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date6 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 7)
                                    {
                                        data.Date7 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date7 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 8)
                                    {
                                        data.Date8 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date8 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 9)
                                    {
                                        data.Date9 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date9 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 10)
                                    {
                                        data.Date10 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date10 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 11)
                                    {
                                        data.Date11 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date11 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 12)
                                    {
                                        data.Date12 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date12 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 13)
                                    {
                                        data.Date13 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date13 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 14)
                                    {
                                        data.Date14 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date14 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 15)
                                    {
                                        data.Date15 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date15 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 16)
                                    {
                                        data.Date16 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date16 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 17)
                                    {
                                        data.Date17 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date17 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 18)
                                    {
                                        data.Date18 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date18 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 19)
                                    {
                                        data.Date19 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date19 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 20)
                                    {
                                        data.Date20 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date20 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 21)
                                    {
                                        data.Date21 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date21 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 22)
                                    {
                                        data.Date22 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date22 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 23)
                                    {
                                        data.Date23 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date23 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 24)
                                    {
                                        data.Date24 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date24 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 25)
                                    {
                                        data.Date25 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date25 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 26)
                                    {
                                        data.Date26 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date26 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 27)
                                    {
                                        data.Date27 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date27 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 28)
                                    {
                                        data.Date28 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date28 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 29)
                                    {
                                        data.Date29 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date29 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 30)
                                    {
                                        data.Date30 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date30 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                    else if (k == 31)
                                    {
                                        data.Date31 = (resList[0].TotalRooms - (resList[0].ResRooms + resList[0].CheckInRooms)).ToString();
                                        if (list[i] != null) list[i].Date31 = resList[0].ResRooms.ToString() + "/" + resList[0].CheckInRooms.ToString();
                                    }
                                }
                                else
                                {
                                    // No detail row for this date: the room type's first row
                                    // supplies TotalRooms as all free, and the booking row shows
                                    // 0/0. For real room types this always finds rows, since the
                                    // types came from filterList, so k follows the date's position
                                    // in dateList.
                                    List<DynamicRoomCheckInReportData> resList = filterList.Where(x => x.RoomType.Equals(data.RoomType)).ToList();
                                    if (resList != null && resList.Count() > 0)
                                    {
                                        k++;
                                        if (k == 1)
                                        {
                                            // Example: TotalRooms 20 with nothing on that date
                                            // gives 20 here and 0/0 in the booking row.
                                            data.Date1 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date1 = "0/0";
                                        }
                                        else if (k == 2)
                                        {
                                            data.Date2 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date2 = "0/0";
                                        }
                                        else if (k == 3)
                                        {
                                            data.Date3 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date3 = "0/0";
                                        }
                                        else if (k == 4)
                                        {
                                            data.Date4 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date4 = "0/0";
                                        }
                                        else if (k == 5)
                                        {
                                            data.Date5 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date5 = "0/0";
                                        }
                                        else if (k == 6)
                                        {
                                            data.Date6 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date6 = "0/0";
                                        }
                                        else if (k == 7)
                                        {
                                            data.Date7 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date7 = "0/0";
                                        }
                                        else if (k == 8)
                                        {
                                            data.Date8 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date8 = "0/0";
                                        }
                                        else if (k == 9)
                                        {
                                            data.Date9 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date9 = "0/0";
                                        }
                                        else if (k == 10)
                                        {
                                            data.Date10 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date10 = "0/0";
                                        }
                                        else if (k == 11)
                                        {
                                            data.Date11 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date11 = "0/0";
                                        }
                                        else if (k == 12)
                                        {
                                            data.Date12 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date12 = "0/0";
                                        }
                                        else if (k == 13)
                                        {
                                            data.Date13 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date13 = "0/0";
                                        }
                                        else if (k == 14)
                                        {
                                            data.Date14 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date14 = "0/0";
                                        }
                                        else if (k == 15)
                                        {
                                            data.Date15 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date15 = "0/0";
                                        }
                                        else if (k == 16)
                                        {
                                            data.Date16 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date16 = "0/0";
                                        }
                                        else if (k == 17)
                                        {
                                            data.Date17 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date17 = "0/0";
                                        }
                                        else if (k == 18)
                                        {
                                            data.Date18 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date18 = "0/0";
                                        }
                                        else if (k == 19)
                                        {
                                            data.Date19 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date19 = "0/0";
                                        }
                                        else if (k == 20)
                                        {
                                            data.Date20 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date20 = "0/0";
                                        }
                                        else if (k == 21)
                                        {
                                            data.Date21 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date21 = "0/0";
                                        }
                                        else if (k == 22)
                                        {
                                            data.Date22 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date22 = "0/0";
                                        }
                                        else if (k == 23)
                                        {
                                            data.Date23 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date23 = "0/0";
                                        }
                                        else if (k == 24)
                                        {
                                            data.Date24 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date24 = "0/0";
                                        }
                                        else if (k == 25)
                                        {
                                            data.Date25 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date25 = "0/0";
                                        }
                                        else if (k == 26)
                                        {
                                            data.Date26 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date26 = "0/0";
                                        }
                                        else if (k == 27)
                                        {
                                            data.Date27 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date27 = "0/0";
                                        }
                                        else if (k == 28)
                                        {
                                            data.Date28 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date28 = "0/0";
                                        }
                                        else if (k == 29)
                                        {
                                            data.Date29 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date29 = "0/0";
                                        }
                                        else if (k == 30)
                                        {
                                            data.Date30 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date30 = "0/0";
                                        }
                                        else if (k == 31)
                                        {
                                            data.Date31 = resList[0].TotalRooms.ToString(); if (list[i] != null) list[i].Date31 = "0/0";
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            return list;
        }


        /// <summary>
        /// Sets the date column headers from datesList in grid column order, skipping Rno and
        /// RoomType. The i-th remaining column gets the i-th date as the day number and month name,
        /// and columns beyond the dates show their FieldName. Does nothing on a null or empty list.
        /// </summary>
        public void GetCaptionForColumns(List<String> datesList)
        {
            int i = 0;
            if (datesList != null && datesList.Count() > 0)
            {
                // The foreach casts every column to DevExpGridTextColumn, so a column of another
                // type throws InvalidCastException, which the View handler catches.
                foreach (DevExpGridTextColumn d in this.dynamicReport.dgReport.Columns)
                {
                    if (d.FieldName != "Rno" && d.FieldName != "RoomType")
                    {
                        // Convert.ToDateTime parses with the current culture. A date on day 5 of
                        // month 3 becomes "5 March".
                        if (datesList.Count() > i)
                            d.Header = (Convert.ToDateTime(datesList[i]).Day.ToString() + " " + GetMonthName(Convert.ToDateTime(datesList[i]).Month));
                        else
                            d.Header = d.FieldName;
                        // i moves only on date columns, so skipped columns do not use up a date.
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Maps 1 to 12 to English month names and anything else to an empty string. DateTime.Month
        /// is always 1 to 12, so the captions never reach the default.
        /// </summary>
        public String GetMonthName(Int32 monthId)
        {
            switch (monthId)
            {
                case 1:
                    return "January";
                case 2:
                    return "February";
                case 3:
                    return "March";
                case 4:
                    return "April";
                case 5:
                    return "May";
                case 6:
                    return "June";
                case 7:
                    return "July";
                case 8:
                    return "August";
                case 9:
                    return "September";
                case 10:
                    return "October";
                case 11:
                    return "November";
                case 12:
                    return "December";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Clear Important Data From The Variables Once Click On Clear Button
        /// </summary>
        private void ClearReportData()
        {
            // A fresh view model resets the filter values. spOptions has to be rebound to it, or
            // the panel would keep editing the old instance.
            _viewModel = new NewDynamicRoomserviceViewModel();
            spOptions.DataContext = _viewModel._summaryDataNew;
            dynamicReport.dgReport.ItemsSource = null;
            // Clears the list after the grid has been detached from it.
            classList.Clear();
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
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }
        /// <summary>
        /// Design Report For Normal Report
        /// </summary>
        public void PrintDesign()
        {
            // The print design uses the normal print mode and empty DynamicRoomCheckInReportData
            // instances as row templates.
            NewPrintDesignHelper ph = new NewPrintDesignHelper(_menuItemId, PrintMode.Print_Normal.ToString());
            ph.PrintDesignProcess(new DynamicRoomCheckInReportData(), new DynamicRoomCheckInReportData(), new DynamicRoomCheckInReportData(), PrintMode.Print_Normal.ToString());
        }

        /// <summary>
        /// Print Report
        /// </summary>
        public bool PrintReport()
        {
            // Passes both the built-in default layout and the saved StandardColumns element, which
            // may be null, along with the filter data and options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaXEle, configColumnsListXEle, _viewModel._summaryDataNew, spOptions);
        }

        /// <summary>
        /// Export With Header and Summary Values 
        /// </summary>
        /// <returns></returns>
        public string ExportReport()
        {
            // The export title comes from the menu item name. Columns are described by the
            // built-in layout together with the current grid.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSourceNew, GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, _viewModel._summaryDataNew, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Emails the exported file through the configuration helper, with the same inputs as
            // ExportReport plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSourceNew, GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, _viewModel._summaryDataNew, this.spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Stores the current grid layout for this menu item, with the built-in layout as
            // reference. The method returns true regardless of what the helper does.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }
        /// <summary>
        /// Clear Report
        /// </summary>
        public void ClearReport()
        {
            // Both pickers are set to the current date and time before the report data is reset.
            this.dpFromDate.SelectedDate = System.DateTime.Now;
            this.dpToDate.SelectedDate = System.DateTime.Now;
            ClearReportData();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Detaches the item source and leaves the grid empty.
            this.dynamicReport.dgReport.ItemsSource = null;

        }

        /// <summary>
        /// Pivote-Table Creation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart always start from the built-in layout merged with the user columns,
            // not from the saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryDataNew, GetColumnXElementList(), FormulaXEle);
        }

        /// <summary>
        /// Chart Creation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column inputs as the pivot, plus an empty DynamicRoomCheckInReportData as the
            // row template.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryDataNew, GetColumnXElementList(), FormulaXEle, new DynamicRoomCheckInReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print takes the view model's _summaryData rather than _summaryDataNew,
            // together with the saved StandardColumns element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #endregion
    }

}
