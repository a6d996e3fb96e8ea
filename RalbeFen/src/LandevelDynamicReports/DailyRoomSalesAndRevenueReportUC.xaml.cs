/*
 * Builds a single-day room sales and revenue report inside a WPF control that also serves as an
 * IReport. The constructor reads the saved layout and sets the grid columns, the cell colours, the
 * formula columns, the group-by keys and values, and the filter conditions; these stay in fields.
 * When View is clicked, the control checks the dates and fetches rows through a stored procedure.
 * It then filters them in a fixed order: the time window, then the conditions, then grouping, then
 * formulas, and binds the result to the grid. The remaining IReport methods pass the grid and the
 * same column definitions to ConfigurationHelper for pivot, chart, print, export and email.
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
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class DailyRoomSalesAndRevenueReportUC : UserControl,IReport
    {
        /// <summary>
        /// Holds the _summaryData that spOptions binds to; ClearReportData replaces this whole
        /// object, so any reference to the old _summaryData kept elsewhere goes stale after a
        /// clear.
        /// </summary>
        NewDynamicRoomserviceViewModel viewModel;
        private LandevelMenuItemData _fmData;
        private ConfigurationHelper ch;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; it is reassigned on each successful View and emptied
        /// by ClearReportData.
        /// </summary>
        private List<NewDynamicRoomServiceData> classList;
        /// <summary>
        /// Stays null unless the saved layout has a non-empty FormulaColumn element; the View path
        /// checks for null, but pivot, chart, print and export pass it on as it is.
        /// </summary>
        private XElement FormulaXEle;
        /// <summary>
        /// Set only when the saved layout contains a StandardColumns element, even an empty one;
        /// otherwise it stays null when it reaches AdvPrintReport and PrintReport.
        /// </summary>
        private XElement configColumnsListXEle;
        private int _menuItemId;
        /// <summary>
        /// Loaded once in the constructor, before ApplyingConfiguration, which merges it with the
        /// column list chosen there.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Group-by keys, values and conditions start empty so that View works without a saved
        /// layout; ApplyingConfiguration overwrites them only when the matching elements exist.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        ReportConfigGroupByHelper gbh;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// This initial element is replaced inside ApplyingConfiguration, so when the main
        /// constructor runs, Tag receives the rebuilt element rather than this one.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        public DailyRoomSalesAndRevenueReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            viewModel = new NewDynamicRoomserviceViewModel();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            filterDict = new System.Collections.Generic.Dictionary<string, string>();
            classList = new System.Collections.Generic.List<NewDynamicRoomServiceData>();
            // Must run before ApplyingConfiguration, which reads this list while it builds the
            // grid columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // Binding and the default times are set before the configuration is applied, so the
            // options panel shows a full-day window of 00:00 to 23:59 from the start.
            spOptions.DataContext = viewModel._summaryData;
            viewModel._summaryData.FromTime = "00:00";
            viewModel._summaryData.ToTime = "23:59";
            ApplyingConfiguration();
            // Assigned after ApplyingConfiguration so that Tag holds the element filled with the
            // columns that carry a ColumnColor.
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Parameterless constructor: it runs neither InitializeComponent nor any field setup, so
        /// only the field initializers apply.
        /// </summary>
        public DailyRoomSalesAndRevenueReportUC()
        {
        }

        /// <summary>
        /// Walks the children of the saved layout and routes each known element name to its field;
        /// unknown names are ignored. When the layout is null or has no children, the built-in
        /// default columns are used instead.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xelesData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xelesData != null && xelesData.HasElements)
            {
                foreach (XElement itemList in xelesData.Elements())
                {
                    if (itemList.Name.ToString().Equals("StandardColumns"))
                    {
                        // Looks the element up again by name, so if StandardColumns appears twice,
                        // the first one is processed both times and its columns are added twice.
                        var configcomlist = xelesData.Element("StandardColumns");
                        configColumnsListXEle = configcomlist;
                        if (configcomlist != null && configcomlist.HasElements)
                        {
                            // Grid columns come from the saved StandardColumns merged with the
                            // user's required columns. If the layout has children but no
                            // StandardColumns element, no columns are added at all.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configcomlist.Elements().ToList()));
                            foreach(var item in configcomlist.Elements())
                            {
                                // Only columns that have a ColumnColor child are collected;
                                // ch.AssignCellStyle applies them when View is clicked.
                                if(item.Element("ColumnColor")!= null && item.HasElements)
                                {
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in list;
                            // Elements().Elements() goes from the root through StandardColumns to
                            // the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (itemList.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulacolmlist = xelesData.Element("FormulaColumn");
                        if (formulacolmlist != null && formulacolmlist.HasElements)
                        {
                            FormulaXEle = formulacolmlist;
                        }
                    }
                    else if (itemList.Name.ToString().Equals("GroupByData"))
                    {
                        // Within GroupByData, a later GroupByKeys or GroupByValues element
                        // overwrites the list taken from an earlier one.
                        foreach (XElement GroupByitemList in itemList.Elements())
                        {
                            if (GroupByitemList.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(GroupByitemList);
                            }
                            else if (GroupByitemList.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(GroupByitemList);
                            }
                        }
                    }
                    else if (itemList.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(itemList);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Returns the built-in column layout of 27 columns numbered 0 to 26, each with a binding,
        /// a caption, a type, a width, a hidden flag and total and group flags. Room Type and Room
        /// also carry a TypeId taken from LandevelEnums.MstTypeId.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlReportRequestedFilter = "<ReportConfigurationData> " +
            "<StandardColumns> " +
            "<Column RNo='0' Binding='ChkInVNoDate' ColumnName='Date' Caption='' DataType='Date'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +
            "<Column RNo='1' Binding='CheckInTime' ColumnName='Check In Time' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='2' Binding='CheckInVNo' ColumnName='Check In VNo' Caption='' DataType='Text'  Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='3' Binding='CheckOutDate' ColumnName='Check Out Date' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='4' Binding='CheckOutTime' ColumnName='Check Out Time' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='5' Binding='Mobile' ColumnName='Mobile' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='6' Binding='CustomerName' ColumnName='Customer Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='7' Binding='Address1' ColumnName='Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='8' Binding='TotalNumbers' ColumnName='No of Person' Caption='' DataType='Int' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='9' Binding='RoomType' ColumnName='Room Type' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + ((int)LandevelEnums.MstTypeId.RoomWiseDSRR).ToString() + "'/>" +
            "<Column RNo='10' Binding='Room' ColumnName='Room' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'  TypeId ='" + ((int)LandevelEnums.MstTypeId.RoomDSRR).ToString() + "'/>" +
            "<Column RNo='11' Binding='Days' ColumnName='Days' Caption='' DataType='Int' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='12' Binding='RoomRentPerDay' ColumnName='Room Rent/Day' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='13' Binding='DiscPerDay' ColumnName='Disc/Day' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='14' Binding='ExtraPersons' ColumnName='Extra Persons' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='15' Binding='EPCharges' ColumnName='EP Charges' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='16' Binding='ExtraBeds' ColumnName='Extra Beds' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='17' Binding='EBCharges' ColumnName='EB Charges' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='18' Binding='GuestCharge' ColumnName='Guest Charge' Caption='' DataType='Amount' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='19' Binding='GuestChargePerDay' ColumnName='Guest Charge/Day' Caption='' DataType='Amount' Width='150' IsHidden='0'  Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
            "<Column RNo='20' Binding='STRate' ColumnName='GST Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
            "<Column RNo='21' Binding='ST' ColumnName='GST' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
            "<Column RNo='22' Binding='ServiceAmount' ColumnName='Service Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='23' Binding='FinalDiscPerDay' ColumnName='Final Disc/Day' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='24' Binding='RoomRent' ColumnName='Room Rent' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='25' Binding='TotalAmount' ColumnName='Total Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='26' Binding='Status' ColumnName='Status' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
            "</StandardColumns>" +
            "</ReportConfigurationData>";
            // Each call parses the string again, so every caller gets a new tree that it can
            // change without affecting other callers.
            return XElement.Parse(xmlReportRequestedFilter);
        }
        /// <summary>
        /// Cell colours are assigned to the grid before the data is loaded, then the report is
        /// fetched and bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Validates the date pickers, fetches rows for one day and runs them through the filter
        /// pipeline before binding them. It shows an error message when the dates are missing or
        /// differ.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Only a single day is accepted: From and To must give the same yyyyMMdd string,
                // otherwise an error is shown and nothing is fetched.
                if (viewModel._summaryData.FromDateAsyyyyMMdd == viewModel._summaryData.ToDateAsyyyyMMdd)
                {
                    // The filter XML is built from both the dashboard and the report menu IDs,
                    // with the same date passed as From and To.
                    XElement dataObjXele = viewModel.GetReportFilterXElementForPS((int)LandevelEnums.MenuItemId.DailyRoomSalesAndRevenueDashboard, (int)LandevelEnums.MenuItemId.DailyRoomSalesAndRevenueReport, viewModel._summaryData.FromDateAsyyyyMMdd, viewModel._summaryData.ToDateAsyyyyMMdd);
                    // The blank NewDynamicRoomServiceData acts as the row prototype for the data
                    // helper, and each returned object is cast back to that type.
                    List<NewDynamicRoomServiceData> filterList = dch.GetReportDataList(LandevelEnums.SPName.newserReportViewSP.ToString(), dataObjXele, LandevelEnums.TransType.GetData.ToString(), new NewDynamicRoomServiceData()).Cast<NewDynamicRoomServiceData>().ToList();
                    if (filterList != null && filterList.Count > 0)
                    {
                        // The time-window filter runs first, so conditions and grouping see only
                        // the stays that touch the chosen window.
                        filterList = GettingNodays(filterList);
                        if (conditionsList.Count > 0)
                        {
                            filterList = gbh.GetConditionsDataList(filterList, conditionsList).Cast<NewDynamicRoomServiceData>().ToList();
                        }

                        // Grouping runs only when there are values to aggregate; an empty keysList
                        // still passes this check.
                        if (keysList != null && valuesList != null && valuesList.Count > 0)
                        {
                            filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList, keysList, valuesList, new NewDynamicRoomServiceData()).Cast<NewDynamicRoomServiceData>().ToList();
                        }
                        if(FormulaXEle != null)
                        {
                            // ToList forces the lazy Select so that GetFormulaXeleData is called
                            // on every row; the list it produces is thrown away, so only what that
                            // call does to each row object matters.
                            filterList.Select(x => { ch.GetFormulaXeleData(x, FormulaXEle); return x; }).ToList();
                        }

                        classList = filterList;

                        // The source is cleared before it is reassigned, so the grid drops its
                        // previous binding before taking the new list.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                        // The fetch returned rows, but the filters removed all of them; the grid
                        // is then left with no source.
                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else
                    {
                        // When the stored procedure returns no rows, the whole view model is
                        // reset, including the chosen times.
                        ClearReportData();
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Select From Date and To Date Should Be Same.");
                }

            }
            else
            {
                // The date strings are empty, so the pickers decide which message is shown: none
                // picked, only From picked, or only To picked.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please Select From Date.");
                }

            }
        }
        /// <summary>
        /// Filters the fetched rows to stays that touch the chosen window, which always lies within
        /// one day because the caller requires From Date and To Date to be equal. Rows whose status
        /// is neither "Checked In" nor "Checked Out" are always dropped. The window bounds are
        /// built by concatenating the dd/MM/yyyy date strings with the time text, so they depend on
        /// DateTime.TryParse parsing that form under the current culture; an unparsable time such
        /// as "25:00" shows an error message and no rows are returned.
        /// </summary>
        private List<NewDynamicRoomServiceData> GettingNodays(List<NewDynamicRoomServiceData> filterList)
        {
            // Rows are copied into a new list, so the list passed in is never changed.
            List<NewDynamicRoomServiceData> newFilterList = new List<NewDynamicRoomServiceData>();

            foreach (var item in filterList)
            {
                DateTime FirstBillChkInVNoDate;
                DateTime ToDate;
                // These strings are the same on every pass, so a parse failure happens on the
                // first row, and the returned list is then empty.
                if (!DateTime.TryParse(viewModel._summaryData.FromDateAsddMMyyyy + " " + viewModel._summaryData.FromTime, out FirstBillChkInVNoDate)
                    || !DateTime.TryParse(viewModel._summaryData.ToDateAsddMMyyyy + " " + viewModel._summaryData.ToTime, out ToDate))
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please Enter Valid From Time and To Time.");
                    return newFilterList;
                }
                // Convert.ToDateTime throws a FormatException when a row's date and time text
                // cannot be parsed; nothing here catches it.
                DateTime CheckInDate = Convert.ToDateTime(item.ChkInVNoDate + " " + item.CheckInTime);
                // Places the row's check-in time on the chosen day. For example, a guest checked
                // in two days earlier at 14:30 is tested as 14:30 on the chosen day.
                DateTime CheckInNewDate = Convert.ToDateTime(viewModel._summaryData.FromDateAsddMMyyyy + " " + CheckInDate.Hour.ToString() + ":" + CheckInDate.Minute.ToString());
                double ttaldays;
                if (item.Status == "Checked In")
                {
                    // A positive value means check-in came after the window start, and the real
                    // check-in moment is tested. Otherwise the stay began earlier and is judged by
                    // its check-in time placed on the chosen day. For example, with a window of
                    // 12:00 to 18:00, a guest in since yesterday at 09:00 is tested as 09:00 today
                    // and is excluded.
                    ttaldays = (CheckInDate - FirstBillChkInVNoDate).TotalDays;
                    if (ttaldays > 0)
                    {
                        if (FirstBillChkInVNoDate <= CheckInDate && ToDate >= CheckInDate)
                        {
                            newFilterList.Add(item);
                        }
                    }
                    else
                    {
                        if (FirstBillChkInVNoDate <= CheckInNewDate && ToDate >= CheckInNewDate)
                        {
                            newFilterList.Add(item);
                        }
                    }
                }
                else if (item.Status == "Checked Out")
                {
                    var CheckOutDate = Convert.ToDateTime(item.CheckOutDate + " " + item.CheckOutTime);
                    // Stays that checked out before the window opened are skipped.
                    if (FirstBillChkInVNoDate <= CheckOutDate)
                    {
                        // A stay is included if both check-in and check-out fall inside the
                        // window, or if only the check-in does.
                        if (FirstBillChkInVNoDate <= CheckInDate && ToDate >= CheckInDate && FirstBillChkInVNoDate <= CheckOutDate && ToDate >= CheckOutDate)
                        {
                            newFilterList.Add(item);
                        }
                        else if (FirstBillChkInVNoDate <= CheckInDate && ToDate >= CheckInDate)
                        {
                            newFilterList.Add(item);
                        }
                        else if (FirstBillChkInVNoDate <= CheckOutDate && ToDate >= CheckOutDate)
                        {
                            // If only the check-out falls inside the window, a stay that began
                            // earlier counts only if it lasted at least one full day. For example,
                            // in at 20:00 yesterday and out at 10:00 today is about 0.58 days and
                            // is excluded, while in at 08:00 yesterday is about 1.08 days and is
                            // included.
                            if (FirstBillChkInVNoDate > CheckInDate)
                            {
                                ttaldays = (CheckOutDate - CheckInDate).TotalDays;
                                if (ttaldays >= 1)
                                {
                                    newFilterList.Add(item);
                                }
                            }
                        }
                        else if (FirstBillChkInVNoDate > CheckInDate)
                        {
                            // Neither end falls inside the window and check-in came before it, so
                            // check-out lies after the window end. The stay then counts if its
                            // check-in time, placed on the chosen day, lies inside the window.
                            if (FirstBillChkInVNoDate <= CheckInNewDate && ToDate >= CheckInNewDate)
                            {
                                newFilterList.Add(item);
                            }
                        }
                    }
                }
            }

            return newFilterList;
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot receives the merged column list and, separately, a fresh copy of the built-in
            // layout, together with the current grid and summary data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, viewModel._summaryData, GetColumnXElementList(), FormulaXEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Works like pivot, but also passes a blank row prototype for building the chart.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, viewModel._summaryData, GetColumnXElementList(), FormulaXEle, new NewDynamicRoomServiceData());
        }
        /// <summary>
        /// Only unbinds the grid; the contents of classList stay as they are.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #region ReportMethods
        public int ReportID { get; set; }
        public int ReportOptions()
        {
            // Returns the fixed value 1 for every report option request.
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The print design always uses portrait mode for this report's menu item, with blank
            // row prototypes for its three sections.
            NewPrintDesignHelper nph = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Portrait.ToString());
            nph.PrintDesignProcess(new NewDynamicRoomServiceData(), new NewDynamicRoomServiceData(), new NewDynamicRoomServiceData(), ValdaVio.PrintMode.Portrait.ToString());
        }

        public bool PrintReport()
        {
            // Uses configColumnsListXEle from the saved layout, which is null when the layout had
            // no StandardColumns element.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaXEle, configColumnsListXEle, viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid together with the summary source and header values; the method
            // returns the helper's string.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, viewModel._summaryDataSource, GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Sends the exported file by email through the helper and returns its result.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, viewModel._summaryDataSource, GetColumnXElementList(), FormulaXEle, _fmData.MenuItemName, viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cfh = new ConfigHelperForTrans();
            // Saves the grid's current layout for this menu item, measured against the built-in
            // columns; the method always returns true.
            cfh.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
          
        }

        public void ClearReport()
        {
            // The pickers are set to the current moment before the report data is reset.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // Replaces the view model rather than clearing it, so spOptions must be rebound and
            // the default full-day times set again, as in the constructor.
            viewModel = new NewDynamicRoomserviceViewModel();
            spOptions.DataContext = viewModel._summaryData;
            viewModel._summaryData.FromTime = "00:00";
            viewModel._summaryData.ToTime = "23:59";
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound before the list is emptied, so the grid never shows a list that
            // is being cleared.
            classList.Clear();
        }
        public bool AdvPrintReport()
        {
            // Advanced print uses the built-in layout and the saved StandardColumns, with the same
            // summary data and options panel.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, viewModel._summaryData, spOptions);
        }
        #endregion
    }
}
