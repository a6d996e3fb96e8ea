/*
 * Builds a date-range settlement report for cloak room and locker transactions and shows it in a
 * DevExpress grid. The constructor reads the saved report configuration to set the grid columns, a
 * formula element, grouping keys and values, and row conditions, then binds the options panel to
 * one summary data object that holds the chosen dates. On View, those dates go into a filter
 * element for a stored procedure. The returned rows are filtered by the conditions, grouped, run
 * through the formula, and bound to the grid. Print, export, email, chart, pivot and layout saving
 * pass the grid and the built-in default column layout to shared configuration helpers.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using PrivoLia;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System.Windows.Markup;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using CloakRoomAndLockerModel = PrivoLia.CloakRoomAndLockerModel;
using Constants = TalleTor.Constants;

namespace RalbeFen.CloakRoomAndLocker.Reports
{
    /// <summary>
    /// <para>Purpose : CloakRoomAndLockerSettlementReportUC form is for to show the Cloak Room And Locker Settlement Report in Reports Screen.</para>
    /// </summary>
    public partial class CloakRoomAndLockerSettlementReportUC : UserControl, IReport
    {
        LandevelMenuItemData _fmData;
        int _menuItemId;
        ConfigurationHelper ch;
        DataConnHelper dch;
        MSGHelper msh;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Bound to the options panel, so it carries the From and To dates the user picks; the
        /// filter element and the print, export and email helpers all read them from here.
        /// </summary>
        CloakRoomAndLockerModel.CRAndLRReportData _summaryData;
        /// <summary>
        /// Holds only _summaryData (added in the constructor) and is handed to export and email as
        /// their summary data source.
        /// </summary>
        List<CloakRoomAndLockerModel.CRAndLRReportData> _summaryDataSource;
        /// <summary>
        /// The rows last bound to the grid; ClearReportData empties it.
        /// </summary>
        List<CloakRoomAndLockerModel.CRAndLRReportData> classList;
        /// <summary>
        /// The saved StandardColumns element, passed to print; it stays null when the saved
        /// configuration has no elements or no StandardColumns entry.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Grouping runs on View only when valuesList is non-empty; both lists start empty and are
        /// replaced only from a saved GroupByData element.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Conditions from the saved configuration; when it stays empty, View skips row filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Null unless the saved configuration has a FormulaColumn element with children; View
        /// applies it to each row only when set.
        /// </summary>
        XElement FormulaEle;
        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// CloakRoomAndLockerSettlementReportUC constructor is for declare default constructor for CloakRoomAndLockerSettlementReportUC class.
        /// </summary>
        public CloakRoomAndLockerSettlementReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            gbh = new ReportConfigGroupByHelper();
            _summaryData = new CloakRoomAndLockerModel.CRAndLRReportData();
            _summaryDataSource = new List<CloakRoomAndLockerModel.CRAndLRReportData>();
            _summaryDataSource.Add(_summaryData);
            classList = new List<CloakRoomAndLockerModel.CRAndLRReportData>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            // Loaded before ApplyingConfiguration, because column building there merges these user
            // columns with the configured or default ones.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The same object is reused for every query, so the bound date pickers and the filter
            // element always share one set of dates.
            spOptions.DataContext = _summaryData;
            this.Loaded += CloakRoomAndLockerSettlementReportUC_Loaded;
            dynamicReport.Tag = _fmData;
        }

        public CloakRoomAndLockerSettlementReportUC()
        {
        }

        private void CloakRoomAndLockerSettlementReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Walks the top-level elements of the saved configuration by name and fills the column,
        /// formula, grouping and condition fields; an unknown element name is ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var conEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (conEle != null && conEle.HasElements)
            {
                foreach (var item in conEle.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Takes the first StandardColumns child by name, which is the element
                        // being visited when there is only one.
                        var xele = conEle.Element("StandardColumns");
                        configColumnsListXEle = xele;
                        if (xele != null && xele.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, xele.Elements().ToList()));
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in layout; Elements().Elements() steps from the root through
                            // StandardColumns to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var xele = conEle.Element("FormulaColumn");
                        if (xele != null && xele.HasElements)
                        {
                            FormulaEle = xele;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {

                        // Only GroupByKeys and GroupByValues children are read; a missing one
                        // leaves its list empty from the constructor.
                        foreach (var innerItem in item.Elements())
                        {
                            if (innerItem.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(innerItem);
                            }
                            else if (innerItem.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(innerItem);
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
                // With no saved configuration, only the built-in columns are set up and
                // conditions, grouping and formula stay unset, so View shows the rows as returned.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returns the built-in layout of ten columns, RNo 0 to 9. Month, Settled Time and
        /// Difference Amount (bound to PendingAmount) are hidden, and the three amount columns
        /// carry Total, GroupSum and TotalSum. The string is parsed again on each call, so every
        /// caller gets its own element.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string contents = "<ReportConfigurationData>"+
                             " <StandardColumns> "+
                             "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                             "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                             "<Column RNo='2' Binding='UserName' ColumnName='User Name' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"+
                             "<Column RNo='3' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                             "<Column RNo='4' Binding='SettledDate' ColumnName='Settled Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                             "<Column RNo='5' Binding='Time' ColumnName='Settled Time' Caption='' DataType='Date'  Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                             "<Column RNo='6' Binding='Shift' ColumnName='Shift' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                             "<Column RNo='7' Binding='SettledAmount' ColumnName='Settled Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                             "<Column RNo='8' Binding='PendingAmount' ColumnName='Difference Amount' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                             "<Column RNo='9' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                             "</StandardColumns> </ReportConfigurationData>";
            return XElement.Parse(contents);
        }

        /// <summary>
        /// btnView_Click event is used to get the Cloak Room And Locker Settlement details by given values. 
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClickForDevExpress();
        }

        public XElement GetReportFilterXElement()
        {
            // The dates come from the summary object in yyyyMMdd form together with the menu item
            // id and the logged-in user's id.
            return new XElement("ReportData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CloakRoomAndLockerSettlementReport)), new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd), new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd), new XAttribute("UserId", Constants.LoginUserSession._userId));
        }

        private void GetReportValuesWhenViewClickForDevExpress()
        {
            // Both date strings must be non-empty; otherwise no query runs and a warning names the
            // missing date.
            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                // The grid is detached first so rows from an earlier View are not shown while the
                // new query runs.
                dynamicReport.dgReport.ItemsSource = null;
                var xele = GetReportFilterXElement();
                // The helper returns plain objects, which are cast back to the report row type for
                // the steps below.
                var anyData = dch.GetReportDataList(LandevelEnums.SPName.sp_CRALSettlementReport.ToString(), xele, LandevelEnums.TransType.CloakRoomAndLockerSettlementReport.ToString(), new CloakRoomAndLockerModel.CRAndLRReportData()).Cast<CloakRoomAndLockerModel.CRAndLRReportData>().ToList<CloakRoomAndLockerModel.CRAndLRReportData>();
                if (anyData != null && anyData.Count > 0)
                {

                    // Conditions run before grouping, so groups and their sums are built only from
                    // rows that passed.
                    if (conditionsList.Count > 0)
                        anyData = gbh.GetConditionsDataList(anyData, conditionsList).Cast<CloakRoomAndLockerModel.CRAndLRReportData>().ToList<CloakRoomAndLockerModel.CRAndLRReportData>();
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                        anyData = gbh.GroupingTheGivenListByUsingKeysAndValues(anyData, keysList, valuesList, new CloakRoomAndLockerModel.CRAndLRReportData()).Cast<CloakRoomAndLockerModel.CRAndLRReportData>().ToList<CloakRoomAndLockerModel.CRAndLRReportData>();
                    if (FormulaEle != null)
                        anyData.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();

                    classList = anyData;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can leave no rows, in which case the grid is detached
                    // rather than bound to an empty list.
                    if (classList.Count == 0)
                        dynamicReport.dgReport.ItemsSource = null;
                }
                else
                    ClearReportData();
            }
            else
            {
                // The message depends on which pickers hold a value, for example a From date with
                // no To date gives "Please Select To Date."
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else if (dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please Select From Date.");
                }
            }
        }

        public int ReportID
        {
            get;
            set;
        }

        public int ReportOptions()
        {
            // Tells the report host that this report is filtered by date range.
            return (int)LandevelEnums.ReportOptions.DateWise;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Empty row objects are passed for the three data slots because only the layout is
            // being designed.
            var pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.DevExpress.ToString());
            pdh.PrintDesignProcess(new CloakRoomAndLockerModel.CRAndLRReportData(), new CloakRoomAndLockerModel.CRAndLRReportData(), new CloakRoomAndLockerModel.CRAndLRReportData(), PrintMode.DevExpress.ToString());

        }

        public bool PrintReport()
        {
            var updatedXele = GetColumnXElementList();
            // Gets both the built-in layout and the saved StandardColumns element, along with the
            // formula and the summary dates for the header.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport,updatedXele,FormulaEle,configColumnsListXEle,_summaryData,spOptions);
        }

        public string ExportReport()
        {
            var fileName = "";
            var updatedXele = GetColumnXElementList();
            // Returns whatever file name the helper gives back, or the empty string assigned above
            // if that is what it returns.
            fileName = ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _summaryDataSource, updatedXele, FormulaEle, _fmData.MenuItemName,_summaryData,spOptions);          
            return fileName;
        }

        public bool EmailReport(XElement xele)
        {
            var updatedXele = GetColumnXElementList();
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _summaryDataSource, updatedXele, FormulaEle, _fmData.MenuItemName,_summaryData,spOptions);
        }

        public bool SaveConfigSettings()
        {
            var updatedXele = GetColumnXElementList();
            // Saves the grid's current layout against the built-in columns and always reports
            // success.
            new RalbeFen.Helpers.ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, updatedXele);
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Resets both pickers to today, which updates the bound summary dates before the grid
            // and row list are cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // Rebinding the same summary object keeps the panel attached to the dates the next
            // View reads.
            spOptions.DataContext = _summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is detached first because its ItemsSource was this same list.
            classList.Clear();
        }

        public bool AdvPrintReport()
        {
            var updatedXele = GetColumnXElementList();
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId,dynamicReport, updatedXele, configColumnsListXEle, _summaryData, spOptions);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            var updatedXele = GetColumnXElementList();
            // The chart gets the user columns merged with the built-in layout, not the saved
            // configuration, plus an empty row object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, updatedXele.Elements().Elements().ToList()),
            dynamicReport.dgReport, _summaryData,updatedXele, FormulaEle, new CloakRoomAndLockerModel.CRAndLRReportData());
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            var updatedXele = GetColumnXElementList();
            // Uses the same merged column list as the chart, plus the summary dates and the
            // formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, updatedXele.Elements().Elements().ToList()),
            dynamicReport.dgReport, _summaryData,updatedXele,FormulaEle);
        }
    }
}
