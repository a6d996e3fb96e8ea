/*
 * Builds a pending-luggage report in a grid, computes each booking's elapsed hours and charge, and
 * hands printing, export, email, pivot and chart work to ReportConfigHelper. The constructor reads
 * the saved report configuration, which supplies the grid columns, coloured columns, a formula
 * element, group-by keys and values, and filter conditions. It falls back to the built-in column
 * layout from GetColumnXElementList when that configuration is missing or empty. Clicking View
 * fetches rows through a stored procedure using the view model's date filter, then prices them in
 * Converter. It then filters, groups and applies the formula using the state the constructor
 * stored, and binds the result to the grid.
 */
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using CalneRio;
using PrivoLia.LuggageModel;
using AlneVel.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace AlneVel
{
    /// <summary>
    /// Interaction logic for PendingLuggageReport.xaml
    /// </summary>
    public partial class PendingLuggageReport : IReport
    {
        LandevelMenuItemData _fmData;
        int _menuItemId;
        LuggageBookingsReportViewModel _viewModel;
        List<LuggageBookingsReportData> classList;
        /// <summary>
        /// Replaced by a new "Columns" element inside ApplyingConfiguration, so the element
        /// assigned to this.Tag in the constructor is that replacement, not this initial one.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ReportConfigHelper _rch;
        DataConnHelper dch;
        ListHelper lh;
        MSGHelper msh;
        LuggageHelper lugh;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn; View skips the
        /// formula step on null, while the print, export and email helpers receive it as is.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping on View runs only when valuesList is non-empty; keysList just has to be
        /// non-null.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Set only when the configuration contains a StandardColumns child, otherwise null; the
        /// print helpers receive it either way.
        /// </summary>
        XElement configColumnsListXEle;
        DevExpGCHelper _gch;
        ReportConfigGroupByHelper gbh;
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Holds the rows of the latest View, narrowed in place by the condition and grouping
        /// steps.
        /// </summary>
        List<LuggageBookingsReportData> filterList;
        public PendingLuggageReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = fmData.MenuItemId;
            dynamicReport.Tag = this._fmData;
            this._viewModel = new LuggageBookingsReportViewModel();
            this.classList = new List<LuggageBookingsReportData>();
            this.keysList = new List<string>();
            this.msh = new MSGHelper();
            this.valuesList = new List<string>();
            this.conditionsList = new List<ReportConfigConditionsData>();
            this._rch = new ReportConfigHelper();
            this.dch = new DataConnHelper();
            this.lh = new ListHelper();
            this.lugh = new LuggageHelper();
            this.gbh = new ReportConfigGroupByHelper();
            // Must run before ApplyingConfiguration, which merges these user-required columns into
            // every column set it adds to the grid.
            this.userRequiredColumnsList = this._rch.GetUserRequiredColumnsList(this._fmData);
            LoginUserSession.reportXElement = null;
            // Adds the grid columns and fills FormulaEle, keysList, valuesList and conditionsList
            // before any View click can read them.
            ApplyingConfiguration();
            spOptions.DataContext = this._viewModel._summaryData;
            // Created after the columns exist; every later grid binding and clearing goes through
            // this helper.
            this._gch = new DevExpGCHelper(dynamicReport);
            this.Loaded += PendingLuggageReport_Loaded;
            this.Tag = colorsColumnXEle;
        }
        private void PendingLuggageReport_Loaded(object sender, RoutedEventArgs e)
        {
            FocusHelper fch = new FocusHelper();
            fch.ControlFocusApplying(spOptions);
        }
        /// <summary>
        /// Only the field initializer runs here; InitializeComponent is not called and the other
        /// fields stay null.
        /// </summary>
        public PendingLuggageReport()
        {

        }
        /// <summary>
        /// Each recognised child of the configuration is handled by name and unknown names are
        /// ignored. A later GroupByData or Conditions child overwrites the lists set by an earlier
        /// one. Grid columns come only from a StandardColumns child or from the whole-configuration
        /// fallback, so a configuration without StandardColumns adds no columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement reportxele = this._rch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (reportxele != null && reportxele.HasElements)
            {
                foreach (XElement x in reportxele.Elements())
                {
                    if (x.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumns = reportxele.Element("StandardColumns");
                        configColumnsListXEle = standardColumns;
                        if (standardColumns != null && standardColumns.HasElements)
                        {
                            this.dynamicReport.AddDataGridColumns(this._rch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, standardColumns.Elements().ToList()));
                            foreach (XElement ele in standardColumns.Elements())
                            {
                                // A ColumnColor child implies HasElements, so only columns
                                // carrying a colour are copied into the list later passed to
                                // AssignCellStyle.
                                if (ele.Element("ColumnColor") != null && ele.HasElements)
                                {
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // Elements().Elements() steps from the root through StandardColumns to
                            // the built-in Column elements, fourteen in all.
                            this.dynamicReport.AddDataGridColumns(this._rch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (x.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumn = reportxele.Element("FormulaColumn");
                        if (formulaColumn != null && formulaColumn.HasElements)
                        {
                            this.FormulaEle = formulaColumn;
                        }
                    }
                    else if (x.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement ele in x.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = gbh.GetKeysList(ele);
                            }
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = gbh.GetValuesList(ele);
                            }
                        }
                    }
                    else if (x.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(x);
                    }
                }
            }
            else
            {
                this.dynamicReport.AddDataGridColumns(this._rch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Parses a fresh tree on every call, so each caller gets its own copy. Only Booked Qty,
        /// Total Duration and Total Amount are flagged for totals and group sums. Month, VS, VN,
        /// Customer Name and Mobile No start hidden.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string sele = "<ReportConfigurationData> <StandardColumns> <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='RackNo' ColumnName='Rack No' Caption='' DataType='Text' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='CustomerName' ColumnName='Customer Name' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='10' Binding='BookingDate' ColumnName='CheckIn Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='BookingTime' ColumnName='CheckIn Time' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='12' Binding='BQuantity' ColumnName='Booked Qty' Caption='' DataType='Int' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='TotalDuration' ColumnName='Total Duration' Caption='' DataType='Int' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='Amount' ColumnName='Total Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns> </ReportConfigurationData>";
            return XElement.Parse(sele);
        }
        ///Button Events
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are reapplied from the configured colour columns before each fetch.
            this._rch.AssignCellStyle(dynamicReport, this.colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        private void GetReportValuesWhenViewClick()
        {
            // Both formatted dates must be present; otherwise the else branch checks the date
            // pickers themselves to choose which message to show.
            if (!string.IsNullOrEmpty(this._viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(this._viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement _reportFilterXele = this._viewModel.GetReportFilterXElement();
                // The returned object is cast to List<object> and each item to
                // LuggageBookingsReportData, so rows of another type would throw
                // InvalidCastException here.
                filterList = (from LuggageBookingsReportData x in (List<object>)this.dch.GetReportDataList(SPName.USP_RP_PendingLuggageReport.ToString(), _reportFilterXele, TransType.PendingLuggageList.ToString(), new LuggageBookingsReportData()) select x).ToList();
                if (this.filterList != null && this.filterList.Count > 0)
                {
                    // Runs before conditions and grouping so that those steps see the computed
                    // quantity, duration, rate and amount.
                    Converter();
                    if (conditionsList.Count > 0)
                    {
                        this.filterList = (from LuggageBookingsReportData x in (List<object>)this.gbh.GetConditionsDataList((IEnumerable<object>)filterList, conditionsList) select x).ToList();
                    }
                    if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                    {
                        this.filterList = (from LuggageBookingsReportData x in (List<object>)this.gbh.GroupingTheGivenListByUsingKeysAndValues((IEnumerable<object>)filterList, keysList, valuesList, new LuggageBookingsReportData()) select x).ToList();
                    }
                    if (this.FormulaEle != null)
                    {
                        // Select is used only for its side effect and forced with ToList; the
                        // formula writes into each row in place and the projected list is
                        // discarded.
                        this.filterList.Select(x => { _rch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    this.classList = filterList;
                    this._gch.SetDevExpGridControlItemSourceNull();
                    this._gch.SetDevExpGridControlItemSource((IEnumerable<object>)this.classList);
                    // Reached when the conditions step removed every row; the grid is cleared
                    // again.
                    if (this.classList.Count == 0)
                    {
                        this.ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty or null result resets the view model and grid as ClearReport does,
                    // but leaves the date pickers as they are.
                    this.ClearReportData();
                }
            }
            else
            {
                if (!this.dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue)
                {
                    this.msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (this.dpFromDate.SelectedDate.HasValue)
                {
                    this.msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    this.msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
            }
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            this._gch.SetDevExpGridControlItemSourceNull();
        }

        /// <summary>
        /// Elapsed hours are whole days between the server date and BookingDate plus the server
        /// time minus BookingTime; both times parse onto the same day, so only their clock
        /// difference counts. Example: booked two days earlier at 15:30 with server time 10:00
        /// gives 48 − 5.5 = 42.5 hours, rounded up to 43. A result of 0, including a small negative
        /// such as −0.4 whose ceiling is 0, is raised to 1. Amount is quantity times the hourly
        /// rate for those hours.
        /// </summary>
        public void Converter()
        {
            DateTime d = lh.GetServerDate();
            string svrtime = lh.GetServerTime();
            foreach (var x in filterList)
            {
                x.BQuantity = Convert.ToInt32(x.Qty);
                x.Duration = Convert.ToDecimal(((d.Date - Convert.ToDateTime(x.BookingDate)) + (Convert.ToDateTime(svrtime) - Convert.ToDateTime(x.BookingTime))).TotalHours);
                x.TotalDuration = Convert.ToInt32(Math.Ceiling(x.Duration));
                if (x.TotalDuration == 0) x.TotalDuration = 1;
                x.Rate = lugh.HourlyBasesAmountCalculation(x.TotalDuration);
                x.Amount = x.BQuantity * x.Rate;
            }
        }

        ///IReport methods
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
            NewPrintDesignHelper npd = new NewPrintDesignHelper(_menuItemId);
            // Three empty report-data instances are handed over as the sample types for the print
            // layout designer.
            npd.PrintDesignProcess(new LuggageBookingsReportData(), new LuggageBookingsReportData(), new LuggageBookingsReportData());
        }

        public bool PrintReport()
        {
            // Prints from the grid using the built-in layout together with the saved configuration
            // columns, the formula and the summary inputs in spOptions.
            return this._rch.PrintMechanismForDevExpressReports(this._menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, this._viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return this._rch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, this._viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Exports using the view model's summary data source with the menu item name as the
            // title.
            return _rch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport, this._viewModel._summaryDataSource, this.GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return this._rch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport, this._viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// The global refreshClicked flag is held true only while the report page is re-added after
        /// a successful layout save. The method returns true whether or not the layout was saved.
        /// </summary>
        public bool SaveConfigSettings()
        {
            if (this._rch.DynamicConfigurationInReportsLayOut(this._fmData, this, dynamicReport, GetColumnXElementList()))
            {
                LoginUserSession.refreshClicked = true;
                OthersUCMenuHelper uh = new OthersUCMenuHelper();
                uh.AddReportPage(_fmData);
                LoginUserSession.refreshClicked = false;
            }
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to the current day before the grid and view model are
            // cleared.
            this.dpFromDate.SelectedDate = DateTime.Now;
            this.dpToDate.SelectedDate = DateTime.Now;
            this.ClearReportData();
        }
        private void ClearReportData()
        {
            // A new view model drops the previous summary values; spOptions is rebound so the
            // filter inputs and GetReportValuesWhenViewClick keep using the same instance.
            this._viewModel = new LuggageBookingsReportViewModel();
            this.spOptions.DataContext = this._viewModel._summaryData;
            this._gch.SetDevExpGridControlItemSourceNull();
            // classList is emptied in place after the grid is unbound, so the grid no longer holds
            // these rows.
            this.classList.Clear();
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot columns come from the built-in layout merged with the user-required columns,
            // not from the saved StandardColumns.
            _rch.PivotProcess(_fmData, this._rch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same column set as Pivot, plus an empty report-data instance for the
            // row type.
            _rch.ChartProcess(_fmData, this._rch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle, new LuggageBookingsReportData());
        }
    }
}
