/*
 * Shows a date-range report of remaining persons in a grid. The constructor loads the
 * user-required columns and the saved layout, or a built-in default column set, into the grid. It
 * also keeps the formula, grouping and condition settings in fields. On View, the dates on
 * _summaryData are sent to a stored procedure. The returned rows are filtered, grouped and run
 * through formulas, then each row gets a duration against the server clock before binding. Print,
 * export, email, pivot and chart all pass this same state to ReportConfigHelper. _summaryData is
 * both the options panel's DataContext and the source of the filter dates.
 */
using TalleTor.Constants;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Rules;
using TalleTor.DataModel;
using CalneRio;
using TalleTor.LandevelEnums;
using GarlaRex;

namespace AlneVel
{
    public partial class RemainingPersonsReportUC : UserControl, IReport
    {
        LandevelMenuItemData _fmData = null;
        int _menuItemId = 0;
        /// <summary>
        /// Rows currently bound to the grid; after a View it is the same list object as filterList,
        /// and ClearReportData empties it.
        /// </summary>
        List<HallReportData> classList = null;
        /// <summary>
        /// Single object that is the options panel's DataContext, supplies FromDate/ToDate for the
        /// filter, and is passed to print and export as summary values.
        /// </summary>
        HallReportData _summaryData = null;
        /// <summary>
        /// One-item list wrapping _summaryData, passed to export and email as their summary source.
        /// </summary>
        List<HallReportData> _summaryDataSource = null;

        ReportConfigHelper _rch = null;
        DevExpGCHelper _gch = null;
        DataConnHelper dch = null;
        XElement FormulaEle = null;
        List<string> keysList = null;
        List<string> valuesList = null;
        List<ReportConfigConditionsData> conditionsList = null;
        XElement configColumnsListXEle = null;
        /// <summary>
        /// Replaced by a "Columns" element inside ApplyingConfiguration, so the control's Tag and
        /// cell styling get the replacement, not this initial element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        ReportConfigGroupByHelper gbh = null;
        List<XElement> userRequiredColumnsList = null;
        List<HallReportData> filterList = null;
        ListHelper lh = null;
        MSGHelper msh;

        /// <summary>
        /// Used only to compute charges in GetVehicleType.
        /// </summary>
        public HallInAndOutViewModel _viewModel = new HallInAndOutViewModel();
        public RemainingPersonsReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;
            dynamicReport.Tag = _fmData;
            classList = new List<HallReportData>();
            _summaryData = new HallReportData();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            _rch = new ReportConfigHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            _summaryDataSource = new List<HallReportData>();
            _summaryDataSource.Add(_summaryData);
            // Must be loaded before ApplyingConfiguration, which merges it with whichever column
            // set is chosen.
            userRequiredColumnsList = _rch.GetUserRequiredColumnsList(_fmData);
            LoginUserSession.reportXElement = null;
            // Adds grid columns, so it runs before _gch wraps the grid.
            ApplyingConfiguration();
            spOptions.DataContext = _summaryData;
            _gch = new DevExpGCHelper(dynamicReport);
            this.Loaded += new RoutedEventHandler(RemainingPersonsReportUC_Loaded);
            // Set after ApplyingConfiguration, so Tag holds the collected colour columns.
            this.Tag = colorsColumnXEle;
        }

        void RemainingPersonsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            FocusHelper fh = new FocusHelper();
            fh.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Runs neither InitializeComponent nor any field setup, so every helper and list field
        /// stays null.
        /// </summary>
        public RemainingPersonsReportUC()
        {
        }

        private void ApplyingConfiguration()
        {
            XElement configXele = _rch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");

            // A missing or childless configuration falls back to the default columns from
            // GetColumnXElementList.
            if (configXele != null && configXele.HasElements)
            {
                foreach (XElement columnEle in configXele.Elements())
                {
                    // Each top-level element is matched by name, and names other than the four
                    // checked are ignored. Each branch then re-reads the first element with that
                    // name through configXele.Element.
                    if (columnEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumns = configXele.Element("StandardColumns");
                        configColumnsListXEle = standardColumns;
                        if (standardColumns != null && standardColumns.HasElements)
                        {
                            // Grid columns come from the saved StandardColumns merged with the
                            // user-required columns.
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumns.Elements().ToList()));
                            foreach (XElement ele in standardColumns.Elements())
                            {
                                // Only columns carrying a ColumnColor child are kept;
                                // btnView_Click applies them as cell styles.
                                if (ele.Element("ColumnColor") != null && ele.HasElements)
                                {
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns exists but is empty. Two Elements() steps go from
                            // root to StandardColumns to the Column nodes.
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (columnEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumns = configXele.Element("FormulaColumn");
                        if (formulaColumns != null && formulaColumns.HasElements)
                        {
                            FormulaEle = formulaColumns;
                        }
                    }
                    else if (columnEle.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement ele in columnEle.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // keysList may come from here; grouping at View also needs
                                // valuesList to be non-empty.
                                keysList = gbh.GetKeysList(ele);
                            }
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(ele);
                            }
                        }
                    }
                    else if (columnEle.Name.ToString().Equals("Conditions"))
                    {
                        // Conditions are applied to the fetched rows before grouping.
                        conditionsList = gbh.GetConditionsDataList(columnEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Default layout of 15 columns, RNo 0 to 14. Month, VS and VN are hidden, and TotalAmount
        /// is the only column with Total, GroupSum and TotalSum set. The string is parsed on every
        /// call, so each caller gets a new tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string strXML = "<ReportConfigurationData>" +
                " <StandardColumns> " +
                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='5' Binding='PNRNo' ColumnName='PNR No' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='6' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='7' Binding='CustomerName' ColumnName='Customer Name' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='8' Binding='NoOfPersons' ColumnName='No Of Persons' Caption='' DataType='Int'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='9' Binding='NoOfHours' ColumnName='No Of Hours' Caption='' DataType='Int'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='10' Binding='CheckInDate' ColumnName='CheckIn Date' Caption='' DataType='Date'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                "<Column RNo='11' Binding='CheckInTime' ColumnName='CheckIn Time' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='12' Binding='TotalDuration' ColumnName='Total Duration' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'" +
                " />" +
                "<Column RNo='13' Binding='TotalAmount' ColumnName='Total Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'" +
                " />" +
                "<Column RNo='14' Binding='CheckInUserName' ColumnName='User Name' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                 "</StandardColumns> " +
               "</ReportConfigurationData>";
            return XElement.Parse(strXML);
        }

        public XElement GetReportFilterXElement()
        {
            // Filter sent to the stored procedure, with both dates taken as yyyyMMdd strings from
            // _summaryData and the logged-in user's id.
            XElement xele = new XElement("ReportData",
            new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RemainingPersonsReport)),
            new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
            new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
            new XAttribute("UserId", LoginUserSession._userId));
            // Nested element carrying the report-options menu id alongside the report's own id.
            xele.Add(new XElement("OptionsData",
           new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ReportOptions))));
            return xele;
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are applied before the data is fetched, using the colour columns
            // gathered at construction.
            _rch.AssignCellStyle(dynamicReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both date strings must be non-empty; otherwise the pickers are checked to pick an
            // error message.
            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                XElement reportFilterXele = GetReportFilterXElement();
                // Rows come from the listing stored procedure with the F_GetDetails transaction
                // type and are cast to HallReportData.
                filterList = dch.GetReportDataList(SPName.USP_ReportListingRemainingPersons.ToString()
                    , reportFilterXele, TransType.F_GetDetails.ToString(), new HallReportData()).Cast<HallReportData>().ToList();
                if (filterList != null && filterList.Count > 0)
                {
                    // The order is conditions, then grouping, then formulas, so grouping sees only
                    // rows that passed the conditions and formulas run on grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        filterList = gbh.GetConditionsDataList(filterList, conditionsList).Cast<HallReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList, keysList, valuesList, new HallReportData()).Cast<HallReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Select with ToList is used only to run the formula on each row in place;
                        // the returned list is discarded.
                        filterList.Select(x => { _rch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    // Server date and time are read once, so every row's duration is measured from
                    // the same moment.
                    DateTime date = lh.GetServerDate();
                    string time = lh.GetServerTime();
                    // Same pattern: each row is changed in place by GetVehicleType.
                    filterList.Select(x => { GetVehicleType(date, time, x); return x; }).ToList();
                    
                    classList = filterList;
                    // The source is set to null first so the grid rebinds even when the list
                    // reference is the same.
                    _gch.SetDevExpGridControlItemSourceNull();
                    _gch.SetDevExpGridControlItemSource(classList);
                    // Can happen when conditions or grouping removed every fetched row.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // No rows were returned, so the grid and classList are emptied.
                    ClearReportData();
                }
            }
            else
            {
                // Neither picker set gives the combined message. If only From is set, the user is
                // asked for To; otherwise only To is set, and the user is asked for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if(dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            _gch.SetDevExpGridControlItemSourceNull();
        }

        public void GetVehicleType(DateTime date, string time, HallReportData data)
        {
            try
            {
                // Adds the whole-day difference to the time-of-day difference. Time-only strings
                // parse onto the same current date, so the second part is pure clock difference.
                // Example: server 5th 10:30, check-in 4th 22:15 gives 24h + (10:30 − 22:15 =
                // −11.75h) = 12.25 hours.
                data.Duration = Convert.ToDecimal((date.Date - Convert.ToDateTime(data.CheckInDate) + (Convert.ToDateTime(time) - Convert.ToDateTime(data.CheckInTime))).TotalHours);
                // Rounded up to whole hours, so 12.25 becomes 13.
                data.TotalDuration = Convert.ToInt32(Math.Ceiling(data.Duration));
                // A duration that rounds to zero is billed as one hour, for example a check-in at
                // the current moment, or −0.5 which Ceiling turns into 0.
                if (data.TotalDuration == 0) data.TotalDuration = 1;
                // Only rows with VType 10 get TotalAmount recalculated from persons and hours;
                // other rows keep the amount the procedure returned.
                if (data.VType == 10)
                {
                    data.TotalAmount = _viewModel.GetChargesForPremiumTen(data.NoOfPersons, data.TotalDuration);
                }
            }
            catch
            {
            }
         
        }

        public int ReportID { get; set; }

        #region IReport Members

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
            // The print designer is opened for this menu item with three fresh HallReportData
            // instances.
            pdh.PrintDesignProcess(new HallReportData(), new HallReportData(), new HallReportData());
        }

        public bool PrintReport()
        {
            // Printing gets both the default column list and the saved StandardColumns, plus
            // formulas and the options panel for header values.
            return _rch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport,
               GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return _rch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport,
               GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export uses the one-item _summaryDataSource list, the menu item name, and the same
            // column and formula data as printing.
            return _rch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport, _summaryDataSource, GetColumnXElementList(),
                FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return _rch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport,
                _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        #endregion

        public bool SaveConfigSettings()
        {
            // Saves the grid layout against the default column set; it returns true whatever the
            // helper does.
            _rch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the grid is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // Reassigns the same _summaryData as DataContext, then unbinds the grid and empties
            // classList, which after a View is the same object as filterList.
            spOptions.DataContext = _summaryData;
            _gch.SetDevExpGridControlItemSourceNull();
            classList.Clear();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot is built from the default columns merged with the user-required ones, not from
            // the saved StandardColumns.
            _rch.PivotProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same default-based column merge as pivot, plus a fresh
            // HallReportData.
            _rch.ChartProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport,
                _summaryData, GetColumnXElementList(), FormulaEle, new HallReportData());
        }
    }
}
