/*
 * Builds a room sales and revenue listing report. On construction it reads the saved report
 * configuration for the menu item and sets up grid columns, colour rules, formula, group-by and
 * condition settings, falling back to a built-in default column list. When the view button is
 * clicked it fetches rows from a stored procedure using a filter taken from the view model. It
 * then recomputes stay days and totals, and applies conditions, grouping and formulas in that
 * order before binding the grid. The fields that ApplyingConfiguration fills are shared state read
 * by the view, pivot, chart, print, export and email paths, so it runs in the constructor before
 * any of them.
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RoomSalesAndRevenueReportUC.xaml
    /// </summary>
    public partial class RoomSalesAndRevenueReportUC : UserControl, IReport
    {
        /// <summary>
        /// View model that supplies the report filter and the summary data bound to spOptions;
        /// ClearReportData replaces it with a new instance.
        /// </summary>
        NewDynamicRoomserviceViewModel _viewModel;
        FusilMenuItemData _fmData;
        /// <summary>
        /// Holds the configured columns that carry a ColumnColor child. ApplyingConfiguration
        /// replaces this initial element with a new one named Columns, and the constructor then
        /// stores that one in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ConfigurationHelper ch;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows last bound to the grid; ClearReportData empties it.
        /// </summary>
        List<NewDynamicRoomServiceData> classList;
        /// <summary>
        /// Non-empty FormulaColumn element from the configuration, or null when there is none; the
        /// view path skips formulas on null.
        /// </summary>
        XElement FormulaXEle;
        /// <summary>
        /// Saved StandardColumns element, or null if the configuration has none; only the print
        /// paths read it.
        /// </summary>
        XElement configColumnsListXEle;
        int _menuItemId;
        /// <summary>
        /// User-required columns for the menu item, merged with either the saved or the default
        /// columns whenever grid columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;


        /// <summary>
        /// Group-by keys and values from the configuration. They start empty so the view path works
        /// with no configuration, and grouping runs only when valuesList has entries.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row filters read from the Conditions element; an empty list means no filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        ReportConfigGroupByHelper gbh;
        DataConnHelper dch;
        MSGHelper msh;

        /// <summary>
        /// Creates the helpers and empty lists before ApplyingConfiguration, because that method
        /// only fills keysList, valuesList and conditionsList when the configuration has matching
        /// elements.
        /// </summary>
        public RoomSalesAndRevenueReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            // datagrid style and column values
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new NewDynamicRoomserviceViewModel();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            
            filterDict = new Dictionary<string, string>();
            classList = new List<NewDynamicRoomServiceData>();


            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            // Must be loaded before ApplyingConfiguration, which merges it into every column set
            // it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Binds the options panel to the summary data and defaults the time range to the whole
            // day, 00:00 through 23:59.
            spOptions.DataContext = _viewModel._summaryData;
            _viewModel._summaryData.FromTime = "00:00";
            _viewModel._summaryData.ToTime = "23:59";


            // Tag is assigned after this call because ApplyingConfiguration swaps colorsColumnXEle
            // for a new element; assigning Tag earlier would leave it pointing at the discarded
            // one.
            ApplyingConfiguration();
            // grid column color
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Leaves every field null and does not call InitializeComponent, so members that use the
        /// helpers, grid or view model depend on the other constructor.
        /// </summary>
        public RoomSalesAndRevenueReportUC()
        {
        }
        /// <summary>
        /// Reads the saved configuration for this menu item and dispatches on each child element's
        /// name. When the configuration is null or has no children, the default columns are added
        /// instead.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configurationData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");

            if (configurationData != null && configurationData.HasElements)
            {
                // standard column width, visible and order
                foreach (var xe in configurationData.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        //// Implement the User Col Selections
                        XElement configColXele = configurationData.Element("StandardColumns");
                        // Element returns the first StandardColumns child. It is stored for the
                        // print paths even when it is empty.
                        configColumnsListXEle = configColXele;

                        if (configColXele != null && configColXele.HasElements)
                        {
                            // Merges the user-required columns with the saved column list and adds
                            // the result to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColXele.Elements().ToList()));

                            // Copies into colorsColumnXEle only the columns that have a
                            // ColumnColor child; btnView_Click passes this set to AssignCellStyle.
                            foreach (var xele in configColXele.Elements())
                            {
                                if (xele.Element("ColumnColor") != null && xele.HasElements)
                                {
                                    colorsColumnXEle.Add(xele);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the default columns,
                            // reached through the root, then StandardColumns, then each Column.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        // Implement the User Formula Column
                        XElement FormulaXele = configurationData.Element("FormulaColumn");

                        // An empty FormulaColumn leaves FormulaXEle null, so no formulas run on
                        // view.
                        if (FormulaXele != null && FormulaXele.HasElements)
                        {
                            FormulaXEle = FormulaXele;
                        }
                    }
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; other names are
                        // ignored.
                        foreach (var grpele in xe.Elements())
                        {
                            if (grpele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(grpele);
                            }
                            else if (grpele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(grpele);
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xe);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Builds the default column layout from a literal XML string: a ReportConfigurationData
        /// root holding one StandardColumns element with 29 Column entries numbered 0 to 28.
        /// Callers use Elements().Elements() to reach the Column entries. Every call parses a new
        /// tree, so each caller gets its own copy.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Each Column sets the bound property, column name, data type, width, whether it
            // starts hidden, and total and group flags. The room type and room columns also carry
            // a TypeId taken from the MstTypeId enum.
            string strxEle = "<ReportConfigurationData>" +
                            " <StandardColumns> " +
                            " <Column RNo='0' Binding='ChkInVNoDate' ColumnName='Date' Caption='' DataType='Date'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +
                            "<Column RNo='1' Binding='CheckInTime' ColumnName='Check In Time' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          "<Column RNo='2' Binding='CheckInVNo' ColumnName='Check In VNo' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          "<Column RNo='3' Binding='CheckOutDate' ColumnName='Check Out Date' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          "<Column RNo='4' Binding='CheckOutTime' ColumnName='Check Out Time' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          "<Column RNo='5' Binding='Mobile' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          " <Column RNo='6' Binding='CustomerName' ColumnName='Customer Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          " <Column RNo='7' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          " <Column RNo='8' Binding='TotalNumbers' ColumnName='No of Person' Caption='' DataType='Int' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          " <Column RNo='9' Binding='RoomType' ColumnName='Room Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.RoomType).ToString() + "'/>" +
                          " <Column RNo='10' Binding='Room' ColumnName='Room' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.RoomNo).ToString() + "'/>" +
                          " <Column RNo='11' Binding='Days' ColumnName='Days' Caption='' DataType='Int' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          " <Column RNo='12' Binding='RoomRentPerDay' ColumnName='Room Rent/Day' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='13' Binding='DiscPerDay' ColumnName='Disc/Day' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='14' Binding='ExtraPersons' ColumnName='Extra Persons' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          " <Column RNo='15' Binding='EPCharges' ColumnName='EP Charges' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
                          " <Column RNo='16' Binding='ExtraBeds' ColumnName='Extra Beds' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          " <Column RNo='17' Binding='EBCharges' ColumnName='EB Charges' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
                          " <Column RNo='18' Binding='GuestCharge' ColumnName='Guest Charge' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          " <Column RNo='19' Binding='GuestChargePerDay' ColumnName='Guest Charge/Day' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
                          " <Column RNo='20' Binding='STRate' ColumnName='GST Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                          "<Column RNo='21' Binding='ST' ColumnName='GST' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                          "<Column RNo='22' Binding='ServiceAmount' ColumnName='Service Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='23' Binding='FinalDiscPerDay' ColumnName='Final Disc/Day' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='24' Binding='RoomRent' ColumnName='Room Rent' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='25' Binding='TotalAmount' ColumnName='Total Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='26' Binding='TotalReceipts' ColumnName='Total Receipts' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='27' Binding='TotalBillValue' ColumnName='Total BillValue' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='28' Binding='Status' ColumnName='Status' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                          " </StandardColumns>" +
                          "</ReportConfigurationData>";

            return XElement.Parse(strxEle);
        }
        /// <summary>
        /// Cell styles come from the colour columns gathered in ApplyingConfiguration; after they
        /// are applied, the data is fetched and bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
           
            GetReportValuesWhenViewClick();
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both build their column set from the default list merged with the
            // user-required columns, not from the saved StandardColumns.
            ch.PivotProcess(_fmData,
                                                        ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                                                        dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaXEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                                                        dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaXEle, new NewDynamicRoomServiceData());
        }
        /// <summary>
        /// Runs the report pipeline: fetch, recompute days, compute totals, apply conditions,
        /// group, apply formulas, then bind. Days must be set before totals because GetTotalAmount
        /// multiplies by Days, and conditions run before grouping so they see individual rows.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            // The filter comes from the view model, built for the room sales and room service
            // inclusive menu items.
            XElement filterElement = _viewModel.GetReportFilterXElementForRoomSales((int)TalleTor.LandevelEnums.MenuItemId.RoomSalesReport, (int)TalleTor.LandevelEnums.MenuItemId.RoomServiceInc);
            List<NewDynamicRoomServiceData> tempList = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.GetListingDynamicRoomserviceNewStructure.ToString(),
                                filterElement, TalleTor.LandevelEnums.TransType.DynamicRoomService.ToString(), new NewDynamicRoomServiceData()).Cast<NewDynamicRoomServiceData>().ToList();

            // When no rows come back, the grid is cleared.
            if (tempList != null && tempList.Count > 0)
            {
                // GettingNodays drops every row whose status is not Checked In, so the list can
                // shrink at this step.
                tempList = GettingNodays(tempList);
                tempList = GetTotalAmount(tempList);
                #region Condition in reportconfig

                /// condition start
                if (conditionsList.Count > 0)
                {
                    // Conditions see the values after days and totals have been recomputed.
                    tempList = gbh.GetConditionsDataList(tempList.Cast<object>(), conditionsList).Cast<NewDynamicRoomServiceData>().ToList();
                }
                /// condition end

                #endregion


                #region Group By and Sum in reportconfig

                /// group by queries start
                if (keysList != null && valuesList != null)
                {
                    // Grouping needs at least one value column. With values but no keys, the list
                    // is still handed to the helper.
                    if (valuesList.Count > 0)
                    {
                        tempList = gbh.GroupingTheGivenListByUsingKeysAndValues(tempList.Cast<object>(), keysList, valuesList, new NewDynamicRoomServiceData()).Cast<NewDynamicRoomServiceData>().ToList();
                    }
                }
                /// group by queries end

                #endregion

                #region Formula column in reportconfig

                /// Formula everything based for the data start
                if (FormulaXEle != null)
                {
                    // The formula helper changes each row in place. ToList forces the lazy Select
                    // to run, and its result is discarded because tempList holds the same row
                    // objects.
                    tempList.Select(x =>
                    {

                        ch.GetFormulaXeleData(x, FormulaXEle);
                        return x;
                    }).ToList();
                }
                //// Formula everything based for the data end 

                #endregion

                classList = tempList;
                // Setting ItemsSource to null first detaches the old list before the new one is
                // attached.
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = classList;
                // Conditions or grouping can leave no rows, in which case the grid is cleared just
                // as for an empty fetch.
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }
            }
            else
            {
                ClearandAddNewRowForReportDataGrid();
            }
        }

        /// <summary>
        /// Sets TotalAmount and TotalBillValue on each row in place and returns the rows in a new
        /// list, in the same order. When Inclusive is 0, STPerDay is added to the daily sum;
        /// otherwise it is left out. Example: RoomRent 1000, STPerDay 120, EPCharges 200, EBCharges
        /// 0, Days 2 and Inclusive 0 give (1000+120+200+0)*2 = 2640. With ServiceAmount 300,
        /// GuestCharge 0 and TotalReceipts 1000, TotalBillValue is 2640+300+0-1000 = 1940.
        /// </summary>
        private List<NewDynamicRoomServiceData> GetTotalAmount(List<NewDynamicRoomServiceData> filterList)
        {
            List<NewDynamicRoomServiceData> ls = new List<NewDynamicRoomServiceData>();
            foreach (NewDynamicRoomServiceData item in filterList)
            {
                if(item.Inclusive == 0)
                   item.TotalAmount = (item.RoomRent + item.STPerDay + item.EPCharges + item.EBCharges)*item.Days;
                else
                    item.TotalAmount = (item.RoomRent  + item.EPCharges + item.EBCharges) * item.Days;

                // Receipts are subtracted, so TotalBillValue goes negative when receipts exceed
                // the other amounts.
                item.TotalBillValue = item.TotalAmount + item.ServiceAmount + item.GuestCharge - item.TotalReceipts;
                ls.Add(item);
            }
            return ls;
        }

        /// <summary>
        /// Keeps only rows whose Status is exactly "Checked In" and updates their Days from the
        /// check-in date and the current clock; every other row is left out of the returned list.
        /// Rows are changed in place.
        /// </summary>
        List<NewDynamicRoomServiceData> GettingNodays(List<NewDynamicRoomServiceData> filterList)
        {
            List<NewDynamicRoomServiceData> ls = new List<NewDynamicRoomServiceData>();
            foreach (NewDynamicRoomServiceData item in filterList)
            {
                DateTime dt1 = Convert.ToDateTime(item.ChkInVNoDate);
                // Check-in minutes plus Grace give the time of day at or after which Days grows by
                // one.
                int chkingtime = item.Grace + GetTimeinMins(item.CheckInTime);
                DateTime tome = System.DateTime.Now;
                // Current time of day in minutes; for example, 15:30 gives 930.
                int time = GetTimeinMins(DateTime.Now.ToString("HH:mm"));

         
                if (item.Status == "Checked In")
                {
                    // TimeSpan.Days counts whole elapsed days and truncates, so less than 24 hours
                    // since dt1 gives 0.
                    int days = (tome - dt1).Days;
                    if (days > 0)
                    {
						if (tome >= dt1)
                        {
                            // Example: CheckInTime 14:00 (840) plus Grace 60 gives 900. At 15:30
                            // (930), Days rises by one; at 14:30 (870), it stays as fetched.
                            if (time >= chkingtime)
                            {
                                item.Days = item.Days + 1;
                                ls.Add(item);
                            }
                            else
                            {
                                ls.Add(item);
                            }
                        }
                        else
                        {
                            ls.Add(item);
                        }


                    }
                    else
                    {
                        // Within the first 24 hours, or for a check-in date in the future, Days is
                        // set to 1 regardless of the fetched value.
                        item.Days = 1;
                        ls.Add(item);
                    }
                }
           
            }
            return ls;
        }

        /// <summary>
        /// Used to get the time in minutes
        /// </summary>
        public int GetTimeinMins(string time)
        {
            // Parses "HH:mm" into minutes since midnight: "14:30" gives 14*60+30 = 870, "9" gives
            // 540, and any parts after the second are ignored. A part that fails to parse counts
            // as 0, since TryParse sets its output to 0 on failure; a null string throws on Trim.
            int output = 0;
            string[] tempArr = time.Trim().Split(':');
            Int32 hrs = 0;
            Int32 min = 0;
            if (tempArr.Count() > 1)
            {
                bool hrsRes = Int32.TryParse(tempArr[0], out hrs);
                bool minRes = Int32.TryParse(tempArr[1], out min);
            }
            else
            {
                bool hrsRes = Int32.TryParse(tempArr[0], out hrs);
            }
            output = (hrs * 60) + min;
            return output;
        }

        /// <summary>
        /// Only detaches ItemsSource, leaving the grid empty; no row is added.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #region "IReports"
        public int ReportID { get; set; }
        /// <summary>
        /// Returns only the ExcelExport value of ReportOptions.
        /// </summary>
        public int ReportOptions()
        {
            return ((int)(FusilEnums.ReportOptions.ExcelExport));
        }

        public bool ViewReport()
        {
            return (true);
        }
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.LatestPrint.ToString());
            // Passes three new, empty NewDynamicRoomServiceData objects rather than report rows,
            // in LatestPrint mode.
            pdh.PrintDesignProcess(new NewDynamicRoomServiceData(), new NewDynamicRoomServiceData(), new NewDynamicRoomServiceData(), PrintMode.LatestPrint.ToString());

        }
        public bool PrintReport()
        {
            // Print, export and email pass the default column list plus FormulaXEle. Print also
            // passes the saved StandardColumns, which may be null.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, this.dynamicReport, GetColumnXElementList(), FormulaXEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Export and email take _summaryDataSource, while print takes _summaryData; both come
            // from the current view model.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Always returns true; the layout helper receives the live grid and the default column
        /// list.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }
        public void ClearReport()
        {
            ClearReportData();
        }
        /// <summary>
        /// Replaces the view model and rebinds spOptions to its summary data, so later filters
        /// start from fresh values. The 00:00 and 23:59 times that the constructor sets are not
        /// reapplied here. Configuration fields such as keysList and FormulaXEle are kept.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new NewDynamicRoomserviceViewModel();
           
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        public bool AdvPrintReport()
        {
            // Advanced print gets the saved StandardColumns but not FormulaXEle.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, this.dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #endregion
    }
}
