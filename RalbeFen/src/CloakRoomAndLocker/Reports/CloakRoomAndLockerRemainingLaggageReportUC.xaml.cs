/*
 * Shows a date-bounded report of luggage still held in a WPF grid. Rows come from a stored
 * procedure and are filled in here with elapsed time, a charge and a type label. The constructor
 * reads the saved report configuration and stores columns, coloured columns, formula columns,
 * group-by keys and values, and conditions in fields. The View button uses those fields to filter,
 * group and extend the fetched rows before binding them. The IReport members pass print, export,
 * email, pivot and chart work to ConfigurationHelper, with GetColumnXElementList as the built-in
 * default layout.
 */
using PrivoLia.CloakRoomAndLockerModel;
using GarlaRex;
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
using RalbeFen.Helpers;

namespace RalbeFen.CloakRoomAndLocker.Reports
{
    /// <summary>
    /// Interaction logic for CloakRoomAndLockerRemainingLaggageReportUC.xaml
    /// </summary>
    public partial class CloakRoomAndLockerRemainingLaggageReportUC : UserControl, IReport
    {
        #region " GlobalDeclaration "

        /// <summary>
        /// Menu item this report was opened for; configuration lookups and print, export and pivot
        /// helpers receive it, and it is also stored in dynamicReport.Tag.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId = 0;
        /// <summary>
        /// Replaced by a "Columns" element in ApplyingConfiguration, so this initial "ColumnsData"
        /// element never reaches the Tag or the cell styling.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        CloakRoomAndLockerReportViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid; after a View it is the same list object as filterList.
        /// </summary>
        List<CRAndLRReportData> classList;
        /// <summary>
        /// Working list for a View: fetched rows, then converted, filtered, grouped and given
        /// formula values in that order.
        /// </summary>
        List<CRAndLRReportData> filterList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ListHelper lh;
        MSGHelper msh = default(MSGHelper);
        CloakRoomAndLockerHelper crandLRh;

        /// <summary>
        /// Stays null unless the saved configuration has a non-empty FormulaColumn section; the
        /// formula step and the print and export helpers receive it as is.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values start empty, so grouping is skipped unless the configuration
        /// supplies GroupByValues.
        /// </summary>
        List<String> keysList;
        List<String> valuesList;
        /// <summary>
        /// Starts empty, so condition filtering only runs when the configuration has a Conditions
        /// section.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;

        /// <summary>
        /// Loaded once per instance, then merged with the configured or default columns wherever a
        /// column list is built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        #endregion

        #region " Constructor "

        public CloakRoomAndLockerRemainingLaggageReportUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;

            _viewModel = new CloakRoomAndLockerReportViewModel();
            classList = new List<CRAndLRReportData>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            crandLRh = new CloakRoomAndLockerHelper();

            gbh = new ReportConfigGroupByHelper();

            // Must be loaded before ApplyingConfiguration, which merges it into every column list
            // it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            LoginUserSession.reportXElement = null; //Useful to Reconfigure the Report

            // Runs after all helpers and lists above exist, because it uses ch and gbh and may
            // replace keysList, valuesList and conditionsList.
            ApplyingConfiguration();

            // Makes the options panel work on _viewModel._summaryData, whose From and To date
            // strings the View handler checks.
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += CloakRoomAndLockerRemainingLaggageReportUC_Loaded;

            // Both Tags are set after ApplyingConfiguration, so the control's Tag holds the
            // rebuilt coloured-columns element.
            this.dynamicReport.Tag = _fmData;
            (this as UserControl).Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Leaves every field at its default and does not call InitializeComponent.
        /// </summary>
        public CloakRoomAndLockerRemainingLaggageReportUC()
        {
        }

        #endregion

        #region " UI Events "

        private void CloakRoomAndLockerRemainingLaggageReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Walks the top-level sections of the saved configuration: StandardColumns adds grid
        /// columns and collects coloured columns, FormulaColumn sets FormulaEle, GroupByData fills
        /// keys and values, and Conditions fills conditionsList. With no configuration, or none
        /// with elements, the built-in layout is used instead.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement ReportConfigData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Reset before the walk so only columns found in this configuration are coloured.
            colorsColumnXEle = new XElement("Columns");

            if (ReportConfigData != null && ReportConfigData.HasElements)
            {
                foreach (var element in ReportConfigData.Elements())
                {
                    if (element.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement configColumnsListData = ReportConfigData.Element("StandardColumns");

                        configColumnsListXEle = configColumnsListData;

                        //For Adding Columns
                        if (configColumnsListData != null && configColumnsListData.HasElements)
                        {
                            // Adds grid columns from the configured Column elements merged with
                            // the user's required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColumnsListData.Elements().ToList()));

                            foreach (XElement ele in configColumnsListData.Elements())
                            {
                                // Keeps only columns that carry a ColumnColor child; btnView_Click
                                // later passes this set to AssignCellStyle.
                                if (ele.Element("ColumnColor") != null && ele.HasElements)
                                {
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns section with no children falls back to the
                            // built-in layout; Elements().Elements() steps from the root through
                            // StandardColumns to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (element.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement configFormulaListData = ReportConfigData.Element("FormulaColumn");

                        // An empty FormulaColumn section leaves FormulaEle null, so no formula
                        // step runs.
                        if (configFormulaListData != null && configFormulaListData.HasElements)
                        {
                            FormulaEle = configFormulaListData;
                        }
                    }
                    else if (element.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var ele in element.Elements())
                        {
                            if (ele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(ele);
                            }
                            else if (ele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(ele);
                            }
                        }
                    }
                    else if (element.Name.ToString().Equals("Conditions"))
                    {
                        // The same helper has an overload that later applies these conditions to
                        // the row list.
                        conditionsList = gbh.GetConditionsDataList(element);
                    }
                }

                // Covers a configuration that has other sections but no StandardColumns, so the
                // grid still gets the default columns.
                if (ReportConfigData.Element("StandardColumns") == null)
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
        /// Builds the default layout of twenty columns, RNo 0 to 19. The Weight, BQuantity,
        /// TotalDuration, DurationHrs, DurationMins and Amount columns have Total, GroupSum and
        /// TotalSum set to 1. BQuantity, CloakType, TotalDuration, DurationHrs, DurationMins and
        /// Amount are bindings that Converter fills in.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string XString = "<ReportConfigurationData>" +
                                //Standard Columns
                                "<StandardColumns>" +
                                    "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                    "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                    "<Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='6' Binding='CloakType' ColumnName='CROrLocker' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='7' Binding='RackNo' ColumnName='Rack No' Caption='' DataType='Text' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='8' Binding='CustomerName' ColumnName='Customer Name' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='9' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                    "<Column RNo='10' Binding='BookingDate' ColumnName='CheckIn Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='11' Binding='BookingTime' ColumnName='CheckIn Time' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='12' Binding='Shorts' ColumnName='Short' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='13' Binding='KgsorCms' ColumnName='KgsorCms' Caption='' DataType='Text' Width='80' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='14' Binding='Weight' ColumnName='Booked Weight' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='15' Binding='BQuantity' ColumnName='Booked Qty' Caption='' DataType='Int' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='16' Binding='TotalDuration' ColumnName='Total Duration' Caption='' DataType='Int' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='17' Binding='DurationHrs' ColumnName='DurationHrs' Caption='' DataType='Int' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='18' Binding='DurationMins' ColumnName='DurationMins' Caption='' DataType='Int' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                    "<Column RNo='19' Binding='Amount' ColumnName='Total Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "</StandardColumns>" +
                            "</ReportConfigurationData>";

            // Parsed on every call, so each caller gets its own tree.
            return XElement.Parse(XString);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied to the grid before the rows are fetched and bound.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Both date strings from the summary data must be present before anything is fetched.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement ReportFilterList = _viewModel.GetReportFilterXElement();

                // Runs the cloak room stored procedure with the view model's filter element and
                // the remaining-luggage transaction type, then casts each returned object to
                // CRAndLRReportData.
                filterList = dch.GetReportDataList(SPName.CloakRoomAndLockerReport.ToString(), ReportFilterList, TransType.ReportRemaingLaggageInformationSP.ToString(), new CRAndLRReportData()).Cast<CRAndLRReportData>().ToList();

                // A null or empty result goes to ClearReportData, which also replaces the view
                // model and its summary data.
                if (filterList != null && filterList.Count > 0)
                {
                    // Conversion runs first, so conditions, grouping and formulas can use the
                    // computed duration and amount fields.
                    Converter();

                    //ReportConfigConditionsData
                    if (conditionsList.Count > 0)
                    {
                        filterList = gbh.GetConditionsDataList(filterList, conditionsList).Cast<CRAndLRReportData>().ToList();
                    }

                    // Grouping needs at least one value column; keys are only checked for null.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        //Grouping the List Based On the Keys and Values
                        filterList = gbh.GroupingTheGivenListByUsingKeysAndValues(filterList, keysList, valuesList, new CRAndLRReportData()).Cast<CRAndLRReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // ToList forces the lambda to run for each row and the list it returns is
                        // discarded, so any effect comes from what GetFormulaXeleData does to each
                        // row.
                        var addFormulaFields = filterList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = filterList;

                    // Clearing the source first makes the grid drop the previous rows before the
                    // new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // The list can be empty here after condition filtering or grouping, even
                    // though the fetch returned rows.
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
                // These checks read the date pickers, not the summary strings tested above. Both
                // empty gives the combined warning, a set From date means To is missing, and
                // anything else means From is missing.
                if ((dpFromDate.SelectedDate == null) && (dpToDate.SelectedDate == null))
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select From Date.");
                }
            }
        }

        void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Computes, for each fetched row, the time held up to the server's current date and time,
        /// then the billed duration, rate, amount and type label. The server date and time are read
        /// once, so every row is measured against the same moment.
        /// </summary>
        public void Converter()
        {
            var sDate = lh.GetServerDate();
            var sTime = lh.GetServerTime();

            foreach (var item in filterList)
            {
                item.BQuantity = item.Qty;

                // Day difference plus time-of-day difference. For example, booked on day D at
                // 22:30 and seen on D+1 at 01:15 gives 24h - 21h15m = 2.75 hours. Durtime below is
                // the same span in minutes, here 165.
                item.Duration = Convert.ToDecimal(((sDate.Date - Convert.ToDateTime(item.BookingDate)) + ((Convert.ToDateTime(sTime)) - Convert.ToDateTime(item.BookingTime))).TotalHours);
                item.Durtime = ((sDate.Date - Convert.ToDateTime(item.BookingDate)) + ((Convert.ToDateTime(sTime)) - Convert.ToDateTime(item.BookingTime))).TotalMinutes;

                // Any conversion error is swallowed, and DurationHrs and DurationMins keep
                // whatever values they had.
                try
                {
                    decimal Hour = default(decimal); decimal Min = default(decimal);
                    Hour = Convert.ToDecimal(item.Durtime) / (Convert.ToDecimal(60));
                    // 165 minutes gives 2.75 hours, floored to 2; the remainder 165 - 120 = 45
                    // becomes DurationMins.
                    item.DurationHrs = Convert.ToInt32(Math.Floor(Hour));
                    Min = (Convert.ToDecimal(item.Durtime)) - (Convert.ToDecimal(item.DurationHrs * 60));
                    item.DurationMins = Convert.ToInt32(Min);
                }
                catch { }

                // Ceiling bills any part hour as a full one, so 2.75 becomes 3 and 10 minutes
                // becomes 1. A result of exactly 0, from a Duration above -1 and up to 0, is
                // raised to 1, while more negative values stay below zero.
                item.TotalDuration = Convert.ToInt32(Math.Ceiling(item.Duration));
                if (item.TotalDuration == 0)
                    item.TotalDuration = 1;

                if (item.VoucherTypeId == (Convert.ToInt64(CloakRoomAndLock.Locker))) //Luggage
                {
                    // Locker rows are priced from DivisionId read as a boolean, the weight and the
                    // billed hours. Other voucher types are priced from the hours and the type id.
                    // In both cases the amount is quantity times rate.
                    item.Rate = crandLRh.RatesCalcBasedOnWeightOrSizeandDuration(Convert.ToBoolean(item.DivisionId), item.Weight, item.TotalDuration);
                    item.Amount = (item.BQuantity * item.Rate);
                }
                else
                {
                    item.Rate = crandLRh.GettingRateBasedOnHours(item.TotalDuration, item.VoucherTypeId);
                    item.Amount = (item.BQuantity * item.Rate);
                }

                //To type
                foreach (var l1 in Enum.GetValues(typeof(PrivoLia.CloakRoomAndLock)).Cast<CloakRoomAndLock>())
                {
                    // Finds the enum member whose numeric value equals the voucher type id and
                    // uses its description as the label; with no match, CloakType is left
                    // unchanged.
                    if (Convert.ToInt32(l1) == item.VoucherTypeId)
                    {
                        item.CloakType = LoginUserSession.GetEnumDescription(l1);
                        break;
                    }
                }
            }
        }

        #endregion

        #region " IReport Methods "

        public int ReportID { get; set; }

        /// <summary>
        /// Fixed value reported to the report host; it does not depend on state.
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
            // Runs the print designer for this menu item with empty CRAndLRReportData instances,
            // so no report rows are passed.
            NewPrintDesignHelper newprdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.PrintDesign.ToString());
            newprdh.PrintDesignProcess(new CRAndLRReportData(), new CRAndLRReportData(), new CRAndLRReportData(), ValdaVio.PrintMode.PrintDesign.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the built-in layout and the configured StandardColumns element, which is
            // null when the configuration had none.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        public string ExportReport()
        {
            // Exports the grid with the summary header; the data source and the summary data both
            // come from the current view model.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout for this menu item against the built-in column list;
            // the method returns true whatever happens inside the helper.
            ConfigHelperForTrans helper = new RalbeFen.Helpers.ConfigHelperForTrans();

            helper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());

            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are reset to today before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        void ClearReportData()
        {
            // A new view model replaces the summary data, so the options panel has to be pointed
            // at it again, or it would keep editing the old object.
            _viewModel = new CloakRoomAndLockerReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // After a View, classList and filterList refer to the same list, so clearing it
            // empties both.
            classList.Clear();
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot gets the merged default and required columns, not the configured ones,
            // plus the current grid and formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as the pivot, plus an empty CRAndLRReportData instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new CRAndLRReportData());
        }
    }
}
