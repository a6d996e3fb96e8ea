/*
 * Shows a luggage unsettlement report in a WPF user control. The user picks a date range, and the
 * View button sends it to a stored procedure. The rows that come back pass through any configured
 * conditions, grouping and formula columns, then fill a DevExpress grid through the grid helper.
 * The configuration XML read in the constructor decides the grid columns and fills the conditions,
 * group-by lists and formula element that each later load reuses. Print, export, email, pivot and
 * chart actions hand the grid, column XML and summary object to ReportConfigHelper. A Settlement
 * button on a row totals that user's shift amounts, confirms them in a dialog, saves them and
 * reloads the report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Data;
using System.Xml.Linq;
using CalneRio;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using TalleTor.Rules;
using GarlaRex.ControlFactory;

namespace AlneVel
{
    /// <summary>
    /// Interaction logic for LuggageUnsettlementReport.xaml
    /// </summary>
    public partial class LuggageUnsettlementReport : UserControl, IReport
    {
        /// <summary>
        /// Menu item data handed to the configuration and print helpers; it is also stored as the
        /// grid's Tag.
        /// </summary>
        TalleTor.Constants.LandevelMenuItemData _fmData;
        int _menuItemId;

        ReportConfigHelper _rch;
        DataConnHelper dch;
        MSGHelper msh;
        ReportConfigGroupByHelper gbh;
        DevExpGCHelper gch;

        /// <summary>
        /// Single object bound to the options panel; its From and To date strings drive the query
        /// filter, and it is passed as summary data to print, export and email.
        /// </summary>
        LuggageBookingsReportData _summaryData;
        /// <summary>
        /// One-item list wrapping the same _summaryData instance, because the export and email
        /// helpers take a list source.
        /// </summary>
        List<LuggageBookingsReportData> _summaryDataSource;

        /// <summary>
        /// Rows currently shown in the grid; the settlement handler searches this list, so it must
        /// match what the grid displays.
        /// </summary>
        List<LuggageBookingsReportData> classList;
        /// <summary>
        /// StandardColumns element from the saved configuration, kept for printing; it stays null
        /// when the configuration has no such element.
        /// </summary>
        XElement configColumnsListXEle;
        public int ReportID { get; set; }

        /// <summary>
        /// Group-by keys and values read from configuration; grouping runs only when valuesList has
        /// items.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        List<PrivoLia.ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Formula column definitions; set only when the configuration holds a non-empty
        /// FormulaColumn element.
        /// </summary>
        XElement FormulaEle;
        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// Order matters here: the user's required columns must be loaded before
        /// ApplyingConfiguration, which merges them into the grid columns.
        /// </summary>
        public LuggageUnsettlementReport(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;
            _rch = new ReportConfigHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            _summaryData = new LuggageBookingsReportData();
            _summaryDataSource = new List<LuggageBookingsReportData>();
            _summaryDataSource.Add(_summaryData);

            classList = new List<LuggageBookingsReportData>();
            keysList = new List<string>();
            msh = new MSGHelper();
            valuesList = new List<string>();
            conditionsList = new List<PrivoLia.ReportConfigConditionsData>();

            // Must run before ApplyingConfiguration, which reads this list in every column branch.
            userRequiredColumnsList = _rch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _summaryData;
            gch = new DevExpGCHelper(dynamicReport, this.Resources);
            this.Loaded += LuggageUnsettlementReport_Loaded;
            dynamicReport.Tag = _fmData;
            gch.CreateDevExpGridControlLoadingEventForSettlement();
        }

        /// <summary>
        /// Creates the control without InitializeComponent or any helper, so every field stays
        /// null.
        /// </summary>
        public LuggageUnsettlementReport()
        {
        }
       
        private void LuggageUnsettlementReport_Loaded(object sender, RoutedEventArgs e)
        {
            new FocusHelper().ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Reads the saved report configuration and acts on each child element by name; unknown
        /// names are ignored. Grid columns are added only in the StandardColumns branch or when the
        /// root is missing or empty, so a root that has children but no StandardColumns adds no
        /// columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement RootEle = _rch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (RootEle != null && RootEle.HasElements)
            {
                foreach (XElement ConEle in RootEle.Elements())
                {
                    if (ConEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child, so a duplicate would
                        // re-add that same element's columns.
                        var StandardColumnEle = RootEle.Element("StandardColumns");
                        configColumnsListXEle = StandardColumnEle;
                        // An empty StandardColumns falls back to the built-in default columns,
                        // while configColumnsListXEle still holds the empty element.
                        if (StandardColumnEle != null && StandardColumnEle.HasElements)
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, StandardColumnEle.Elements().ToList()));
                        else
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                    }
                    else if (ConEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        var FormulaColumnEle = RootEle.Element("FormulaColumn");
                        if (FormulaColumnEle != null && FormulaColumnEle.HasElements)
                            FormulaEle = FormulaColumnEle;
                    }
                    else if (ConEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; a later duplicate
                        // replaces the earlier list.
                        foreach (XElement gbEle in ConEle.Elements())
                        {
                            if (gbEle.Name.ToString().Equals("GroupByKeys"))
                                keysList = gbh.GetKeysList(gbEle);
                            else if (gbEle.Name.ToString().Equals("GroupByValues"))
                                valuesList = gbh.GetValuesList(gbEle);
                        }
                    }
                    else if (ConEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(ConEle);
                    }

                }

            }
            else
            {
                // With no configuration, the default column layout is merged with the user's
                // required columns.
                dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default column layout of six columns. Callers use Elements().Elements() to
        /// reach the Column nodes under StandardColumns.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string Columnxml = "<ReportConfigurationData> " +
                              "<StandardColumns> " +
                                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                "<Column RNo='2' Binding='Shift' ColumnName='Shift' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                "<Column RNo='3' Binding='UserName' ColumnName='User Name' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='4' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='5' Binding='Settlement' ColumnName='Settlement' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                              "</StandardColumns> " +
                            "</ReportConfigurationData>";
            // Parsed on every call, so each caller gets its own tree and changes to it do not leak
            // between actions.
            return XElement.Parse(Columnxml);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClickForDevExpress();
        }
        /// <summary>
        /// Builds the request sent to the stored procedure. MenuItemId comes from a fixed enum
        /// value, while ReportMId comes from the menu item that opened this report.
        /// </summary>
        public XElement GetReportFilterXElement()
        {
            XElement _xele = new XElement("ReportData",
                new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.UnsettlementReports)),
                new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                new XAttribute("UserId", TalleTor.Constants.LoginUserSession._userId),
                new XAttribute("ReportMId", _fmData.MenuItemId));
            return _xele;
        }
        /// <summary>
        /// Loads the report. It clears the grid, queries the database, then applies conditions,
        /// grouping and formulas in that order before binding the rows.
        /// </summary>
        private void GetReportValuesWhenViewClickForDevExpress()
        {
            // Both date strings must be non-empty; otherwise an error message is shown and the
            // grid is left as it was.
            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                // Cleared first so rows from an earlier query never remain while new data is being
                // fetched.
                gch.SetDevExpGridControlItemSourceNull();
                XElement reqEle = GetReportFilterXElement();
                List<LuggageBookingsReportData> lbList = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.RP_LuggageUnsettlementReport.ToString(),
                            reqEle, TalleTor.LandevelEnums.TransType.GetLuggageUnsettlementReport.ToString(), new LuggageBookingsReportData()).Cast<LuggageBookingsReportData>().ToList();
                // A null or empty result clears the grid and the cached rows instead of binding an
                // empty list.
                if (lbList != null && lbList.Count > 0)
                {
                    if (conditionsList.Count > 0)
                        lbList = gbh.GetConditionsDataList(lbList, conditionsList).Cast<LuggageBookingsReportData>().ToList();
                    // keysList may be empty; grouping is skipped only when valuesList is null or
                    // empty.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        lbList = gbh.GroupingTheGivenListByUsingKeysAndValues(lbList, keysList, valuesList, new LuggageBookingsReportData()).Cast<LuggageBookingsReportData>().ToList();
                    }

                    if (FormulaEle != null)
                        lbList.Select(x => { _rch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();

                    classList = lbList;
                   
                    gch.SetDevExpGridControlItemSource(classList);
                    // Conditions or grouping can reduce the list to zero rows, in which case the
                    // grid source is set back to null.
                    if (classList.Count == 0)
                    {
                        gch.SetDevExpGridControlItemSourceNull();
                    }
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, "Please Select Date.");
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

        /// <summary>
        /// Opens the print designer for this menu item, using fresh empty data objects as the
        /// layout samples.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId);
            pdh.PrintDesignProcess(new LuggageBookingsReportData(), new LuggageBookingsReportData(), new LuggageBookingsReportData());
        }

        public bool PrintReport()
        {
            // Passes both the built-in default columns and the saved configuration columns, so
            // printing works even when configColumnsListXEle is null.
            return _rch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle,
                _summaryData, spOptions);
        }

        public string ExportReport()
        {
            return _rch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport,
                _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return _rch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(
                _menuItemId, dynamicReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // The report page is rebuilt only when the layout save succeeds; the refresh flag is
            // raised just around that rebuild. The method returns true either way.
            if (_rch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport, GetColumnXElementList()))
            {
                TalleTor.Constants.LoginUserSession.refreshClicked = true;
                new Helpers.OthersUCMenuHelper().AddReportPage(_fmData);
                TalleTor.Constants.LoginUserSession.refreshClicked = false;
            }
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets only the To date to now; the From date keeps its value.
        /// </summary>
        public void ClearReport()
        {
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        private void ClearReportData()
        {
            // Rebinds the panel to the same _summaryData instance, then empties the grid and the
            // cached rows so settlement cannot act on stale data.
            spOptions.DataContext = _summaryData;
            gch.SetDevExpGridControlItemSourceNull();
            classList.Clear();
        }
        public bool AdvPrintReport()
        {
            return _rch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart always start from the default column layout merged with required
            // columns, not from the saved StandardColumns.
            _rch.PivotProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            _rch.ChartProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle, new LuggageBookingsReportData());
        }

        private void btnSettlement_Click(object sender, RoutedEventArgs e)
        {
            SettlementButtonClickProcess(sender);
        }

        /// <summary>
        /// Settles every shown row that shares the clicked row's user and shift. For example, if
        /// rows (U1,S1,100), (U1,S1,50) and (U1,S2,30) are shown, clicking either S1 row totals
        /// 150.
        /// </summary>
        private void SettlementButtonClickProcess(object sender)
        {
            Button _txt = sender as Button;
            if (_txt != null)
            {
                LuggageBookingsReportData data = (LuggageBookingsReportData)EditGridCellDataHelper.GetButtonRowData(_txt);
                if (data != null)
                {
                    // Matches on both UserId and ShiftId, so other shifts of the same user are
                    // left out.
                    List<LuggageBookingsReportData> dataList = classList.Where(x => x.UserId.Equals(data.UserId) && x.ShiftId.Equals(data.ShiftId)).ToList();
                    if (dataList != null && dataList.Count > 0)
                    {
                        decimal tamt = 0;
                        tamt = dataList.Sum(x => x.Amount);
                        AlneVel.Luggage.AmountSettlement amountW = new Luggage.AmountSettlement(tamt);
                        // Modal dialog; nothing is saved unless OK is clicked.
                        amountW.cwin.ShowDialog();
                        if (amountW.cwin.OKClicked)
                        {
                            XElement _xele = amountW.GetSettlementReportFilterXElement(tamt, dataList);
                            string _result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.RP_LuggageUnsettlementReport.ToString(),
                                _xele, TalleTor.LandevelEnums.TransType.SaveLuggageReportSettlement.ToString());
                            // An empty result string counts as success, and the report is reloaded
                            // so settled rows drop out of the grid.
                            if (string.IsNullOrEmpty(_result))
                            {
                                GetReportValuesWhenViewClickForDevExpress();
                            }
                        }
                    }
                }
            }
        }
    }
}
