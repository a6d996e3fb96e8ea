/*
 * Shows a hall check-in listing report for a chosen date range in a grid whose columns come from
 * saved configuration or from a built-in column list. The constructor reads that configuration
 * once, which sets the grid columns and stores the condition, group-by and formula settings in
 * fields. The View button later uses those fields to filter, group and compute the rows returned
 * by a stored procedure. _summaryData is shared state: it is the options panel's DataContext,
 * supplies the date range for the query, and is passed to the print, export, email, pivot and
 * chart helpers as header values. The IReport members hand the grid and column definitions to
 * ReportConfigHelper.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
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

namespace AlneVel
{
    public partial class HallInReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened for; its MenuItemId selects the saved configuration and
        /// print design, and its MenuItemName titles exports and emails.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        private ReportConfigHelper _rch;
        private DataConnHelper dch;
        private ReportConfigGroupByHelper gbh;
        private DevExpGCHelper _gch;
        /// <summary>
        /// Options-panel model; its yyyyMMdd date strings must both be non-empty before the View
        /// button will query anything.
        /// </summary>
        private HallReportData _summaryData;
        /// <summary>
        /// One-element list wrapping _summaryData, in the list form that export and email expect
        /// for summary values.
        /// </summary>
        private List<HallReportData> _summaryDataSource;
        /// <summary>
        /// Rows currently bound to the grid; replaced on each successful View and emptied by
        /// ClearReportData.
        /// </summary>
        private List<HallReportData> classList;
        /// <summary>
        /// StandardColumns element from the saved configuration, or null when none was found; only
        /// the print routines read it.
        /// </summary>
        private XElement configColumnsListXEle;
        /// <summary>
        /// Group-by key names; an empty list from the constructor remains if the configuration has
        /// no GroupByKeys element.
        /// </summary>
        private List<string> keysList;
        /// <summary>
        /// Group-by value names; grouping runs only when this list has at least one entry.
        /// </summary>
        private List<string> valuesList;
        /// <summary>
        /// Saved row conditions; rows are filtered only when this list is non-empty.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// FormulaColumn element, set only when the configuration has one with child elements; null
        /// means no formula step.
        /// </summary>
        private XElement FormulaEle;
        private MSGHelper msh;
        /// <summary>
        /// User-chosen columns that are merged with the default or configured columns whenever the
        /// grid columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;

        public HallInReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;
            // The grid carries the menu item data in its Tag so that helpers given only the grid
            // can still reach it.
            dynamicReport.Tag = _fmData;

            _rch = new ReportConfigHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            _summaryData = new HallReportData();
            _summaryDataSource = new List<HallReportData>();
            _summaryDataSource.Add(_summaryData);
            classList = new List<HallReportData>();

            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();

            // Must run before ApplyingConfiguration, which merges these columns into the grid
            // definition.
            userRequiredColumnsList = _rch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _summaryData;
            // Created after the columns are added; every later grid item-source change goes
            // through this helper.
            _gch = new DevExpGCHelper(dynamicReport);

            // Focus can only be placed once the visual tree exists, so it waits for Loaded.
            this.Loaded += TokenInReportUC_Loaded;
        }

        /// <summary>
        /// Leaves every field null and does not load the XAML; only the other constructor prepares
        /// the control for use.
        /// </summary>
        public HallInReportUC()
        {
        }

        private void TokenInReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            FocusHelper focusHelper = new FocusHelper();
            focusHelper.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Walks the saved configuration's child elements by name. Grid columns are added only in
        /// the StandardColumns branch or when no configuration exists. The other branches just fill
        /// fields that the View button reads later.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xe = _rch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (xe != null && xe.HasElements)
            {
                foreach (XElement xele in xe.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so a repeated
                        // StandardColumns element applies the first one's columns again.
                        XElement columnsEle = xe.Element("StandardColumns");
                        configColumnsListXEle = columnsEle;
                        if (columnsEle != null && columnsEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(
                                                        userRequiredColumnsList, columnsEle.Elements().ToList()));
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in list;
                            // Elements().Elements() steps from the root through StandardColumns to
                            // the individual Column elements.
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(
                                                userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement fromulaColEle = xe.Element("FormulaColumn");
                        if (fromulaColEle != null && fromulaColEle.HasElements)
                        {
                            FormulaEle = fromulaColEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Each of the two lists is replaced only if its child element is present;
                        // otherwise the empty list set in the constructor stays.
                        foreach (XElement gbXele in xele.Elements())
                        {
                            if (gbXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(gbXele);
                            }
                            else if (gbXele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbXele);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                // Reached when no configuration exists or it has no children, so the grid gets the
                // built-in columns plus the user-required ones.
                dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(
                                                    userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #region Report Values
        /// <summary>
        /// Parses the string anew on each call, so every caller gets its own tree and may change it
        /// without affecting others. Column RNo values run 0 to 19 with 6 absent; amount columns
        /// carry Total and GroupSum flags set to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string colStr = @"<ReportConfigurationData>
                            <StandardColumns>
                              <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>
                              <Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>
                              <Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                              <Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                              <Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                                <Column RNo='5' Binding='PNRNo' ColumnName='PNR No' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                                <Column RNo='7' Binding='CustomerName' ColumnName='Customer Name' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                                <Column RNo='8' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>
                                <Column RNo='9' Binding='NoOfPersons' ColumnName='No Of Persons' Caption='' DataType='Int'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                                <Column RNo='10' Binding='NoOfHours' ColumnName='No Of Hours' Caption='' DataType='Int'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                                <Column RNo='11' Binding='AssVal' ColumnName='Base fare' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                                <Column RNo='12' Binding='CGST' ColumnName='CGST' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                                <Column RNo='13' Binding='SGST' ColumnName='SGST' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                                <Column RNo='14' Binding='FinalAmount' ColumnName='Amount' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                              <Column RNo='15' Binding='TotalAmount' ColumnName='Total Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                              <Column RNo='16' Binding='Roundoff' ColumnName='Round off' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />
                              <Column RNo='17' Binding='CheckInDate' ColumnName='CheckIn Date' Caption='' DataType='Date'  Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>
                              <Column RNo='18' Binding='CheckInTime' ColumnName='CheckIn Time' Caption='' DataType='Text'  Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                              <Column RNo='19' Binding='CheckInUserName' ColumnName='User Name' Caption='' DataType='Text'  Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>
                            </StandardColumns>
                            </ReportConfigurationData>";
            return XElement.Parse(colStr);
        }

        #endregion Report Values

        #region Handlers

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClickForDevExpress();
        }

        #endregion Handlers

        #region Methods

        /// <summary>
        /// Builds the filter element for the stored procedure: a fixed menu id from the enum
        /// converted to int, the two date strings as yyyyMMdd, and the logged-in user's id.
        /// </summary>
        public XElement GetReportFilterXElement()
        {
            XElement xe = new XElement("ReportData",
                new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.WaitingHallIn)),
                new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                new XAttribute("UserId", LoginUserSession._userId)
                );
            return xe;
        }

        /// <summary>
        /// Queries rows for the selected dates, then applies conditions, grouping and formulas in
        /// that order before binding. Without both dates it only shows an alert.
        /// </summary>
        private void GetReportValuesWhenViewClickForDevExpress()
        {
            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) &&
                   !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                // Clears the grid before querying so rows from an earlier range are not left on
                // screen.
                _gch.SetDevExpGridControlItemSourceNull();

                XElement filterXe = GetReportFilterXElement();
                // A blank HallReportData is passed as the row type to build; the returned objects
                // are cast back to HallReportData.
                List<HallReportData> hInRptDataSource = dch.GetReportDataList(LandevelEnums.SPName.WaitingHallReportRetrieve.ToString(),
                    filterXe, LandevelEnums.TransType.WaitingHallReportRetrieve.ToString(), new HallReportData()).Cast<HallReportData>().ToList();

                if (hInRptDataSource != null && hInRptDataSource.Count > 0)
                {
                    // Conditions run before grouping, so groups are built only from rows that
                    // passed the filter.
                    if (conditionsList.Count > 0)
                    {
                        hInRptDataSource = gbh.GetConditionsDataList(hInRptDataSource.Cast<object>(), conditionsList).Cast<HallReportData>().ToList();
                    }
                    // Grouping needs a non-null key list, but an empty key list is allowed as long
                    // as at least one value is configured.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        hInRptDataSource = gbh.GroupingTheGivenListByUsingKeysAndValues(hInRptDataSource.Cast<object>(), keysList, valuesList, new HallReportData())
                                                                                                .Cast<HallReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so GetFormulaXeleData is called on
                        // every row. The list it produces is not kept.
                        hInRptDataSource.Select(x => { _rch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    classList = hInRptDataSource;
                    _gch.SetDevExpGridControlItemSource(classList);
                    // Conditions can filter out every row; the grid is then unbound instead of
                    // showing an empty list.
                    if (classList.Count == 0)
                    {
                        _gch.SetDevExpGridControlItemSourceNull();
                    }
                }
                else
                {
                    // Reached when the query returns null or no rows; the grid and current row
                    // list are cleared.
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the date pickers rather than from the date strings:
                // both pickers empty asks for both dates, a set From picker asks for To Date, and
                // otherwise From Date is asked for.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Alert, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Alert, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Alert, "Please Select From Date.");
                }
            }
        }
        #endregion Methods

        #region IReport Implementation

        public int ReportID
        { get; set; }

        /// <summary>
        /// Always returns 1, whatever state the report is in.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Returns true without querying; loading rows is done only by the View button.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }
        
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId);
            // The helper receives three blank HallReportData instances as the data types for the
            // print design.
            pdh.PrintDesignProcess(new HallReportData(), new HallReportData(), new HallReportData());
        }

        public bool PrintReport()
        {
            // Receives both the built-in column list and the saved StandardColumns, along with
            // formulas and the options panel, so the printout can match the grid.
            return _rch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle,
                                                 _summaryData, spOptions);
        }
        

        public string ExportReport()
        {
            // Exports the grid with _summaryData as the header and summary values; the built-in
            // columns and FormulaEle are passed along with it.
            return _rch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport, _summaryDataSource, GetColumnXElementList(),
                FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Same inputs as the export plus the menu item id; the xele argument is not forwarded
            // to the helper.
            return _rch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(
                _menuItemId, dynamicReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        /// <summary>
        /// Save the Grid Control Layout
        /// </summary>
        public bool SaveConfigSettings()
        {
            // Returns true whatever the helper does, as long as it does not throw.
            _rch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are set to the current date and time, so the next View covers a single
            // day.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Unbinds the grid before emptying classList, which is the list object the grid was
        /// showing.
        /// </summary>
        private void ClearReportData()
        {
            spOptions.DataContext = _summaryData;
            _gch.SetDevExpGridControlItemSourceNull();
            classList.Clear();
        }

        public bool AdvPrintReport()
        {
            // Receives the saved StandardColumns but no formula element, unlike the regular print.
            return _rch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }

        #endregion IReport Implementation

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Builds its columns from the user-required columns and the built-in defaults, never
            // from the saved StandardColumns.
            _rch.PivotProcess(_fmData,
                _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same column merge as the pivot, plus a blank HallReportData that tells the
            // chart helper the row type.
            _rch.ChartProcess(_fmData,
                _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle, new HallReportData());
        }
    }
}
