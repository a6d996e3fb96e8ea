/*
 * Builds a luggage booking listing for a date range and shows it in the dynamicReport grid, while
 * serving the report host through IReport. The constructor reads the user's required columns and
 * the saved configuration. ApplyingConfiguration then adds grid columns from the saved
 * StandardColumns or from the built-in layout in GetColumnXElementList, and keeps colour columns,
 * formula, grouping keys and values, and conditions in fields. View fetches rows for the chosen
 * dates and runs them through quantity conversion, conditions, grouping and formulas before
 * binding. Print, export, email, pivot and chart calls pass the grid, the built-in layout and
 * those stored settings to ReportConfigHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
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

namespace AlneVel
{
    public partial class LuggageBookingsReport : UserControl, IReport
    {
        #region ---------- Global Declaration Start ----------

        LandevelMenuItemData _fmData;
        int _menuItemId;

        LuggageBookingsReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid; ClearReportData empties it and a successful View
        /// replaces it with filterList.
        /// </summary>
        List<LuggageBookingsReportData> classList;

        ReportConfigHelper _rch;
        DataConnHelper dch;
        MSGHelper msh;
        DevExpGCHelper _gch;
        /// <summary>
        /// Saved FormulaColumn element; stays null when the configuration has none or it is empty,
        /// which makes View skip the formula step and hands null to print, export, pivot and chart.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Grouping keys read from GroupByKeys; grouping only runs when valuesList is non-empty as
        /// well.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Saved StandardColumns element as found in the configuration, passed to printing; null
        /// when no StandardColumns entry exists.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;

        /// <summary>
        /// Loaded once in the constructor and merged with every column list handed to
        /// AddDataGridColumns, pivot and chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        List<LuggageBookingsReportData> filterList;

        /// <summary>
        /// ApplyingConfiguration replaces this with a "Columns" element, so the "ColumnsData" value
        /// only survives in an instance built by the parameterless constructor.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");

        #endregion

        #region ---------- Constructor with Parameters Start ----------

        public LuggageBookingsReport(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;

            dynamicReport.Tag = _fmData;

            _viewModel = new LuggageBookingsReportViewModel();

            classList = new List<LuggageBookingsReportData>();
            _rch = new ReportConfigHelper();
            msh = new MSGHelper();
            dch = new DataConnHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            gbh = new ReportConfigGroupByHelper();

            // Must be filled before ApplyingConfiguration, which merges these columns into the
            // grid columns it adds.
            userRequiredColumnsList = _rch.GetUserRequiredColumnsList(_fmData);
            LoginUserSession.reportXElement = null;
            ApplyingConfiguration();
            // The options panel binds to the view model's summary data, which supplies the from
            // and to date strings that View checks.
            spOptions.DataContext = _viewModel._summaryData;

            // Created after the columns are added; every later item-source change goes through
            // this helper.
            _gch = new DevExpGCHelper(dynamicReport);

            Loaded += LuggageBookingsReport_Loaded;

            // Tag takes the colour-column element built by ApplyingConfiguration, not the initial
            // field value.
            Tag = colorsColumnXEle;
        }
        #endregion

        private void LuggageBookingsReport_Loaded(object sender, RoutedEventArgs e)
        {
            FocusHelper fch = new FocusHelper();
            // Runs on Loaded rather than in the constructor, so the panel's controls exist when
            // ControlFocusApplying is given spOptions.
            fch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Does not call InitializeComponent and creates no helpers; only the field initializers
        /// run.
        /// </summary>
        public LuggageBookingsReport()
        {

        }

        #region ---------- Private Methods Section Start ----------

        /// <summary>
        /// Walks the top-level children of the saved configuration and acts on four names; any
        /// other child is ignored. With no configuration, or one without children, the built-in
        /// layout from GetColumnXElementList supplies the columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configXele = _rch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            colorsColumnXEle = new XElement("Columns");

            if (configXele != null && configXele.HasElements)
            {
                foreach (XElement item in configXele.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so a repeated entry
                        // reads the same element again.
                        XElement standardColumns = configXele.Element("StandardColumns");
                        configColumnsListXEle = standardColumns;
                        if (standardColumns != null && standardColumns.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumns.Elements().ToList()));
                            foreach (XElement item1 in standardColumns.Elements())
                            {
                                // Only columns that carry a ColumnColor child are collected;
                                // because item1 still belongs to standardColumns, XContainer.Add
                                // puts a copy into colorsColumnXEle.
                                if (item1.Element("ColumnColor") != null && item1.HasElements)
                                {
                                    colorsColumnXEle.Add(item1);
                                }
                            }

                        }
                        else
                        {
                            // A StandardColumns entry with no Column children falls back to the
                            // built-in layout; the extra Elements() step goes from the root
                            // through StandardColumns down to the Column elements.
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumn = configXele.Element("FormulaColumn");
                        if (formulaColumn != null && formulaColumn.HasElements)
                        {
                            FormulaEle = formulaColumn;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement item1 in item.Elements())
                        {
                            if (item1.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Each GroupByKeys or GroupByValues child replaces the list read
                                // earlier, so with duplicates the last one wins.
                                keysList = gbh.GetKeysList(item1);
                            }
                            else if (item1.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item1);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a new tree on every call, so callers can change the result freely. It defines 21
        /// columns, RNo 0 to 20. IsHidden='1' hides Month, VS, VN, User, Time, Branch and Rate, and
        /// only Qty and Amount set Total, GroupSum and TotalSum to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string colData = "<ReportConfigurationData>" +
                                "<StandardColumns>" +
                                    "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                    "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' />" +
                                    "<Column RNo='8' Binding='RackNo' ColumnName='Rack No' Caption='' DataType='Text' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='9' Binding='CustomerName' ColumnName='Customer Name' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='10' Binding='AddressandCityName' ColumnName='Address and CityName' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='11' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='12' Binding='Proof' ColumnName='Proof' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='13' Binding='Narration' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='14' Binding='BookingDate' ColumnName='Booking Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='15' Binding='BookingTime' ColumnName='Booking Time' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='16' Binding='Shorts' ColumnName='Short' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='17' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='18' Binding='BQuantity' ColumnName='Qty' Caption='' DataType='Int' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='19' Binding='Rate' ColumnName='Rate' Caption='' DataType='Amount' Width='80' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='20' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "</StandardColumns>" +
                                "</ReportConfigurationData>";

            return XElement.Parse(colData);
        }
        #endregion

        #region ---------- Event Methods Start ----------

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are assigned from the collected colour columns before any data is
            // fetched and bound.
            _rch.AssignCellStyle(dynamicReport, colorsColumnXEle);

            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs only when both date strings are set. The fetched rows are converted, filtered by
        /// conditions, grouped, given formula values and then bound. A null or empty fetch resets
        /// the report through ClearReportData instead.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)
                && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement xEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.LuggageBookingOrderBook),
                                                                   _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // Calls the Frn_RptLuggageOrderBook procedure with a filter element holding the
                // LuggageBookingOrderBook menu id and both dates, and casts each returned row to
                // LuggageBookingsReportData.
                filterList = dch.GetReportDataList(SPName.Frn_RptLuggageOrderBook.ToString(), xEle, TransType.OrderBook.ToString(), new LuggageBookingsReportData()).Cast<LuggageBookingsReportData>().ToList();



                if (filterList != null && filterList.Count > 0)
                {
                    // Must run before grouping, because grouping and totals in the layout use
                    // BQuantity.
                    Converter();

                    if (conditionsList.Count > 0)
                    {
                        filterList = gbh.GetConditionsDataList(filterList, conditionsList).Cast<LuggageBookingsReportData>().ToList();
                    }

                    // An empty valuesList skips grouping even when keys exist.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList, keysList, valuesList, new LuggageBookingsReportData()).Cast<LuggageBookingsReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Select is used only for the per-row call; ToList forces it to run and
                        // the returned list is discarded, so each row in filterList is updated in
                        // place.
                        filterList.Select(x =>
                        {
                            _rch.GetFormulaXeleData(x, FormulaEle);

                            return x;
                        }).ToList();
                    }
                    classList = filterList;
                    // The source is cleared before the new list is set, so the grid rebinds even
                    // when the same list instance comes back.
                    _gch.SetDevExpGridControlItemSourceNull();
                    _gch.SetDevExpGridControlItemSource(classList);

                    // Conditions can filter out every fetched row; in that case the grid is left
                    // with no source.
                    if (classList.Count == 0)
                        ClearandAddNewRowForReportDataGrid();
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the date pickers, not the strings checked above.
                // Example: From selected and To empty shows "Please Select To Date."; neither
                // selected asks for both.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Message, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Message, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please Select From Date.");
                }
            }

        }

        /// <summary>
        /// Copies each row's Qty into the integer BQuantity with Convert.ToInt32; it works on
        /// filterList, so it is only meaningful after a fetch.
        /// </summary>
        public void Converter()
        {
            foreach (LuggageBookingsReportData item in filterList)
            {
                item.BQuantity = Convert.ToInt32(item.Qty);
            }
        }

        /// <summary>
        /// Only detaches the grid's item source; no row is added.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            _gch.SetDevExpGridControlItemSourceNull();
        }
        #endregion

        #region ---------- IReport interface stuff Start ----------

        public int ReportID
        {
            get;
            set;
        }

        public int ReportOptions()
        {
            // Constant result; the instance's state has no effect on it.
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper nph = new NewPrintDesignHelper(_menuItemId);

            // Three new, empty data instances are passed to the print designer.
            nph.PrintDesignProcess(new LuggageBookingsReportData(), new LuggageBookingsReportData(), new LuggageBookingsReportData());
        }

        public bool PrintReport()
        {
            // Passes the built-in layout and the saved StandardColumns element side by side, along
            // with the formula, summary data and options panel.
            return _rch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return _rch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Returns whatever string ReportConfigHelper produces for the grid, summary source and
        /// built-in layout under the menu item's name.
        /// </summary>
        public string ExportReport()
        {
            return _rch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport, _viewModel._summaryDataSource,
                                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // The xele argument is not passed on; the helper receives the same inputs as export
            // plus the menu item id.
            return _rch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport,
                                                                     _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // On a successful layout save, the report page is added again while refreshClicked is
            // true, and the flag is reset right after.
            if (_rch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport, GetColumnXElementList()))
            {
                LoginUserSession.refreshClicked = true;
                OthersUCMenuHelper omh = new OthersUCMenuHelper();
                omh.AddReportPage(_fmData);
                LoginUserSession.refreshClicked = false;
            }

            // Returns true whether or not the layout was saved.
            return true;
        }

        public void RefreshReport()//Refresh Report
        {
        }
        #endregion

        /// <summary>
        /// Resets both pickers to the current date and time before clearing the data.
        /// </summary>
        public void ClearReport()//Clear Report
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model gives fresh summary data, and the options panel is rebound to it so
            // its fields start over.
            _viewModel = new LuggageBookingsReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            _gch.SetDevExpGridControlItemSourceNull();
            // Also clears classList, so print and export see no rows until View runs again.
            classList.Clear();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart always start from the built-in layout merged with the user's
            // required columns, not from the saved StandardColumns.
            _rch.PivotProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                             dynamicReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // A new, empty data instance is passed as the row prototype for the chart.
            _rch.ChartProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                              dynamicReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new LuggageBookingsReportData());
        }
    }
}
