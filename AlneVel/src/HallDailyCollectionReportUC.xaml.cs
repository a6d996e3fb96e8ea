/*
 * Runs a daily hall collection report for a chosen date range and shows the rows in a grid. The
 * constructor builds the helpers and loads the saved report configuration. That configuration
 * supplies the grid columns, an optional formula element, group-by keys and values, and row
 * conditions, with a built-in column set used when none is saved. On View, a date and user filter
 * is sent to a stored procedure, and the returned rows are filtered, grouped and formula-processed
 * in that order before binding. Print, export, email, pivot and chart calls hand the same grid,
 * default columns, formula element and summary object to ReportConfigHelper.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using CalneRio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace AlneVel
{
    /// <summary>
    /// Interaction logic for HallDailyCollectionReportUC.xaml
    /// </summary>
    public partial class HallDailyCollectionReportUC :
        UserControl,
        IReport
    {
        /// <summary>
        /// Menu item passed to the constructor; it is also placed in the grid's Tag and supplies
        /// the name used by export and email.
        /// </summary>
        LandevelMenuItemData _fmData = null;
        int _menuItemId = 0;
        /// <summary>
        /// Rows currently bound to the grid; replaced on each View and emptied by ClearReportData.
        /// </summary>
        List<HallReportData> classList = null;
        /// <summary>
        /// Single object bound to spOptions; its yyyyMMdd date strings drive the filter, and it is
        /// the only item in _summaryDataSource.
        /// </summary>
        HallReportData _summaryData = null;
        List<HallReportData> _summaryDataSource = null;
        ReportConfigHelper _rch = null;
        DevExpGCHelper _gch = null;
        MSGHelper msh;
        DataConnHelper dch;

        public int ReportID { get; set; }
        /// <summary>
        /// Stays null unless the saved configuration has a non-empty FormulaColumn element; when
        /// set, it is applied to each fetched row.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Grouping runs only when both lists are non-null and valuesList has at least one entry.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        /// <summary>
        /// Starts empty, so condition filtering is skipped unless the configuration supplies a
        /// Conditions element.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// Saved StandardColumns element; it stays null when no configuration has one and is passed
        /// as-is to both print paths.
        /// </summary>
        XElement configColumnsListXEle = null;
        /// <summary>
        /// ApplyingConfiguration replaces this initial value with a new "Columns" element before
        /// the constructor stores it in this.Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ReportConfigGroupByHelper gbh;
        List<XElement> userRequiredColumnsList = null;

        public HallDailyCollectionReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = fmData.MenuItemId;
            dynamicReport.Tag = _fmData;
            classList = new List<HallReportData>();
            _summaryData = new HallReportData();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            _rch = new ReportConfigHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            gbh = new ReportConfigGroupByHelper();
            // Export and email expect a list, so the one summary object is wrapped in this list.
            _summaryDataSource = new List<HallReportData>();
            _summaryDataSource.Add(_summaryData);
            userRequiredColumnsList = _rch.GetUserRequiredColumnsList(_fmData);
            LoginUserSession.reportXElement = null;
            // Must run after userRequiredColumnsList is loaded, since column merging uses it, and
            // before this.Tag is set, since it replaces colorsColumnXEle.
            ApplyingConfiguration();
            spOptions.DataContext = _summaryData;
            _gch = new DevExpGCHelper(dynamicReport);
            this.Loaded += HallDailyCollectionReportUC_Loaded;
            this.Tag = colorsColumnXEle;
        }

        private void HallDailyCollectionReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Moves keyboard focus into the options panel once the control is loaded.
            var fh = new FocusHelper();
            fh.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Skips InitializeComponent and leaves every helper and list field null.
        /// </summary>
        public HallDailyCollectionReportUC()
        {
        }

        /// <summary>
        /// Walks the children of the saved configuration and handles four names; any other child is
        /// ignored. Columns are added only in the StandardColumns branch or when no configuration
        /// exists. So a configuration that has elements but no StandardColumns child adds no
        /// columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xeleConfigId = _rch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (xeleConfigId != null && xeleConfigId.HasElements)
            {
                foreach (XElement xel in xeleConfigId.Elements())
                {
                    if (xel.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, so a duplicate child
                        // would reuse the first one's columns.
                        XElement xeleConfigColumns = xeleConfigId.Element("StandardColumns");
                        configColumnsListXEle = xeleConfigColumns;
                        if (xeleConfigColumns != null && xeleConfigColumns.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, xeleConfigColumns.Elements().ToList()));
                            foreach (XElement xel2 in xeleConfigColumns.Elements())
                            {
                                // Keeps only columns that carry a ColumnColor child; these collect
                                // in colorsColumnXEle, which ends up as the control's Tag.
                                if (xel2.Element("ColumnColor") != null && xel2.HasElements)
                                {
                                    colorsColumnXEle.Add(xel2);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns falls back to the built-in layout; the two
                            // Elements() calls step from the root through StandardColumns to the
                            // Column elements.
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xel.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement xeleConfigColumns = xeleConfigId.Element("FormulaColumn");
                        if (xeleConfigColumns != null && xeleConfigColumns.HasElements)
                        {
                            FormulaEle = xeleConfigColumns;
                        }
                    }
                    else if (xel.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; a repeated child
                        // overwrites the earlier list.
                        foreach (XElement xeleGroupBy in xel.Elements())
                        {
                            if (xeleGroupBy.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xeleGroupBy);
                            }
                            else if (xeleGroupBy.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xeleGroupBy);
                            }
                        }
                    }
                    else if (xel.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xel);
                    }
                }
            }
            else
            {
                // No configuration, or one with no elements, uses the built-in columns merged with
                // the user's required columns.
                dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses the built-in layout afresh on each call, so every caller gets its own tree. Date
        /// and Amount are visible, Month and User are hidden, and Amount has totals and group sums.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string ColumnList = "<ReportConfigurationData> " +
            "<StandardColumns> " +
            "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0'" +
            " TotalSum='0' TotalCount='0' PivotType='0'/>" +
            "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0'" +
            " TotalSum='0' TotalCount='0'  PivotType='2'/>" +
            "<Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0'" +
            " TotalSum='0' TotalCount='0' PivotType='2'/>" +
            "<Column RNo='3' Binding='TotalAmount' ColumnName='Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0'" +
            " TotalSum='1' TotalCount='0' PivotType='2' />" +
            "</StandardColumns>" +
            "</ReportConfigurationData>";
            return XElement.Parse(ColumnList);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClickForDevExpress();
        }

        /// <summary>
        /// The dates are the summary object's yyyyMMdd strings, and the user id comes from the
        /// login session.
        /// </summary>
        public XElement GetReportFilterXElement()
        {
            return new XElement("ReportData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HallDailyCollectionReport)), new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd), new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd), new XAttribute("UserId", LoginUserSession._userId));
        }

        /// <summary>
        /// Both date strings must be non-empty; otherwise a warning is shown based on which date
        /// picker lacks a value.
        /// </summary>
        private void GetReportValuesWhenViewClickForDevExpress()
        {
            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                // Clears the grid before fetching so old rows are not shown alongside the new
                // request.
                _gch.SetDevExpGridControlItemSourceNull();
                XElement xFilterEle = GetReportFilterXElement();
                List<HallReportData> PutHallList = dch.GetReportDataList(SPName.SP_GetHallTokenforDailyCollection.ToString(), xFilterEle, TransType.HallManagement.ToString(), new HallReportData()).Cast<HallReportData>().ToList();
                if (PutHallList != null && PutHallList.Count > 0)
                {
                    // Conditions filter the raw rows first, so grouping and formulas only see rows
                    // that passed.
                    if (conditionsList.Count > 0)
                    {
                        PutHallList = gbh.GetConditionsDataList(PutHallList, conditionsList).Cast<HallReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        PutHallList = gbh.GroupingTheGivenListByUsingKeysAndValues(PutHallList, keysList, valuesList, new HallReportData()).Cast<HallReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the deferred Select to run; without it the formula lambda
                        // would never execute on any row.
                        PutHallList.Select(x => { _rch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    classList = PutHallList;
                    _gch.SetDevExpGridControlItemSource(classList);
                    // Filtering or grouping can leave zero rows even when the procedure returned
                    // some; the grid is then cleared rather than bound to an empty list.
                    if (classList.Count == 0)
                    {
                        _gch.SetDevExpGridControlItemSourceNull();
                    }
                }
                else
                {
                    // A null or empty result from the procedure clears the grid and the stored
                    // rows.
                    ClearReportData();
                }
            }
            else if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
            {
                msh.MessageBox(MessageType.Warning, "Please Select From Date and To Date.");
            }
            else if (dpFromDate.SelectedDate.HasValue)
            {
                msh.MessageBox(MessageType.Warning, "Please Select To Date.");
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please Select From Date.");
            }
        }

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

            // Works from the menu item id alone; no fetched rows are passed to the design helper.
            NewPrintDesignHelper nh = new NewPrintDesignHelper(_menuItemId);
            nh.PrintDesignProcess(new HallReportData(), new HallReportData(), new HallReportData());
        }

        public bool PrintReport()
        {
            // Passes both the built-in columns and the saved configColumnsListXEle, which may be
            // null.
            return _rch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return _rch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Sends the one-item summary list and the menu item name, so the export carries the
            // header and summary values alongside the grid.
            return _rch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);

        }

        public bool EmailReport(XElement xele)
        {
            return _rch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);

        }

        public bool SaveConfigSettings()
        {
            // Returns true whatever the layout helper does.
            _rch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date and time before the rows are cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        void ClearReportData()
        {
            // Re-binds the same summary object that the constructor bound.
            spOptions.DataContext = _summaryData;
            _gch.SetDevExpGridControlItemSourceNull();
            // The grid source is nulled before this list, which may be the one just bound, is
            // emptied.
            classList.Clear();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart build their columns from the built-in layout plus required columns,
            // not from the saved StandardColumns element.
            _rch.PivotProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            _rch.ChartProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle, new HallReportData());
        }
    }
}
