/*
 * Runs a hall settlement report: a date panel (spOptions) is bound to one HallReportData summary
 * object, and a grid (dynamicReport) is filled from a stored procedure. The constructor reads the
 * saved report configuration once and stores grid columns, cell colours, the formula element,
 * group-by keys and values, and row conditions in fields. If nothing is saved, a built-in column
 * XML is used instead. View builds a filter from the dates and the logged-in user, fetches rows,
 * then filters, groups and applies formulas before binding them. Print, export, email, pivot,
 * chart and layout saving pass the grid, summary object and column XML to ReportConfigHelper.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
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
    /// <summary>
    /// Interaction logic for HallSettlementReportUC.xaml
    /// </summary>
    public partial class HallSettlementReportUC : UserControl, IReport
    {
        #region Constructor

        public HallSettlementReportUC(FusilMenuItemData fmData)
        {
            // InitializeComponent must run first because dynamicReport and spOptions are used
            // below. userRequiredColumnsList must be filled before ApplyingConfiguration, which
            // merges it into the grid columns.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = fmData.MenuItemId;

            dynamicReport.Tag = _fmData;

            _rch = new ReportConfigHelper();
            dch = new DataConnHelper();
            msh = new MSGHelper();
            gbh = new ReportConfigGroupByHelper();
            // _summaryDataSource is a one-item list wrapping this same summary object, and it is
            // what export and email receive.
            _summaryData = new HallReportData();
            _summaryDataSource = new List<HallReportData>();
            _summaryDataSource.Add(_summaryData);
            classList = new List<HallReportData>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            userRequiredColumnsList = _rch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            spOptions.DataContext = _summaryData;
            _gch = new DevExpGCHelper(dynamicReport);

            this.Loaded += HallSettlementReportUC_Loaded;
        }

        /// <summary>
        /// Every helper, list and field stays null here, so the other members work only on an
        /// instance built with FusilMenuItemData.
        /// </summary>
        public HallSettlementReportUC()
        {
        }

        #endregion

        #region Variable Declaration

        private FusilMenuItemData _fmData;
        private int _menuItemId;
        ReportConfigHelper _rch;
        DataConnHelper dch;
        ReportConfigGroupByHelper gbh;
        private DevExpGCHelper _gch;
        private HallReportData _summaryData;
        private List<HallReportData> _summaryDataSource;
        private List<HallReportData> classList;
        //XML Related
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Holds the saved StandardColumns element, or stays null when no configuration is saved;
        /// the print methods receive it as is.
        /// </summary>
        XElement configColumnsListXEle;
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn with child elements; a
        /// null value skips the formula step on View.
        /// </summary>
        XElement FormulaEle;

        #region IReport Members

        public int ReportID
        {
            get;
            set;
        }

        #endregion

        MSGHelper msh;

        private List<XElement> userRequiredColumnsList;

        #endregion

        #region Constructor Methods

        /// <summary>
        /// Dispatches each top-level child of the saved configuration by name, and children with
        /// other names are ignored. Only the StandardColumns branch and the no-configuration branch
        /// add grid columns, so a configuration without StandardColumns leaves the grid with none.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var configDataXele = _rch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (configDataXele != null && configDataXele.HasElements)
            {
                foreach (var xele in configDataXele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so with a single such
                        // child this is the same element as xele.
                        var standardColXeles = configDataXele.Element("StandardColumns");
                        configColumnsListXEle = standardColXeles;
                        if (standardColXeles != null && standardColXeles.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColXeles.Elements().ToList()));

                            foreach (var xele1 in standardColXeles.Elements())
                            {
                                // HasElements is tested on the column itself; a column with a
                                // ColumnColor child always passes, so the colour child alone
                                // decides.
                                if (xele1.Element("ColumnColor") != null && xele1.HasElements)
                                {

                                    colorsColumnXEle.Add(xele1);
                                }
                            }
                        }
                        else //if no configuration data is there, load by default
                        {
                            // A StandardColumns element with no columns falls back to the built-in
                            // list, the same as having no configuration at all.
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaColXele = configDataXele.Element("FormulaColumn");
                        if (formulaColXele != null && formulaColXele.HasElements)
                        {
                            FormulaEle = formulaColXele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var gbxele in xele.Elements())
                        {
                            if (gbxele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A repeated GroupByKeys or GroupByValues child replaces the
                                // earlier list, so the last one wins.
                                keysList = gbh.GetKeysList(gbxele);
                            }
                            else if (gbxele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gbxele);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // A later Conditions element likewise replaces the list taken from an
                        // earlier one.
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses the built-in layout of ten columns, RNo 0 to 9. Month, Settled Time and
        /// Difference Amount are hidden, and the three amount columns are totalled. Callers use
        /// .Elements().Elements(): root to StandardColumns to the ten Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string gridCaption = "<ReportConfigurationData> <StandardColumns> <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='CheckOutUserName' ColumnName='User Name' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='TotalAmount' ColumnName='Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='SettledDate' ColumnName='Settled Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='5' Binding='Time' ColumnName='Settled Time' Caption='' DataType='Date'  Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='6' Binding='Shift' ColumnName='Shift' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='SettledAmount' ColumnName='Settled Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='PendingAmount' ColumnName='Difference Amount' Caption='' DataType='Amount'  Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='9' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/></StandardColumns> </ReportConfigurationData>";
            return XElement.Parse(gridCaption);
        }

        #endregion

        #region Buttons Click

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are applied before the data is fetched and bound.
            _rch.AssignCellStyle(dynamicReport, colorsColumnXEle);
            GetReportValuesWhenViewClickForDevExpress();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart both get the built-in columns merged with the user-required ones,
            // not the saved StandardColumns layout.
            _rch.PivotProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            _rch.ChartProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle, new HallReportData());
        }

        #endregion

        #region Report Filters

        public XElement GetReportFilterXElement()
        {
            // Produces one element such as ReportData with MenuItemId, FromDate, ToDate and UserId
            // attributes. The dates come from the summary object as yyyyMMdd strings.
            var filtersXele = new XElement("ReportData",
                               new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.Hall_Settlement_Report)),
                               new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                               new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                               new XAttribute("UserId", LoginUserSession._userId));
            return filtersXele;
        }

        #endregion

        #region Load Report Values

        private void GetReportValuesWhenViewClickForDevExpress()
        {
            // Both date strings must be non-empty; otherwise the else branch reports which date
            // picker is empty.
            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                // The grid is emptied before the query and emptied again just before rebinding.
                _gch.SetDevExpGridControlItemSourceNull();

                var xele = GetReportFilterXElement();

                // The procedure name and transaction type are passed as enum names. The fresh
                // HallReportData tells the helper which row type to build, and the result is cast
                // back to that type.
                var rptList = dch.GetReportDataList(SPName.UspFsGetHallReports.ToString(), xele, TransType.Score.ToString(), new HallReportData()).Cast<HallReportData>().ToList<HallReportData>();
                if (rptList != null && rptList.Count > 0)
                {
                    // Order matters: conditions filter the raw rows, grouping works on the
                    // filtered rows, and formulas run on the grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        rptList = gbh.GetConditionsDataList(rptList, conditionsList).Cast<HallReportData>().ToList<HallReportData>();
                    }

                    // Grouping runs only when at least one value column is configured; an empty
                    // keysList still passes this check.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        rptList = gbh.GroupingTheGivenListByUsingKeysAndValues(rptList, keysList, valuesList, new HallReportData()).Cast<HallReportData>().ToList<HallReportData>();
                    }

                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so GetFormulaXeleData is called
                        // once per row with FormulaEle.
                        rptList.Select(x =>
                        {
                            _rch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList<HallReportData>();
                    }

                    // classList keeps the bound rows so that ClearReportData can empty them later.
                    classList = rptList;

                    _gch.SetDevExpGridControlItemSourceNull();
                    _gch.SetDevExpGridControlItemSource(classList);

                    if (classList.Count == 0)
                    {
                        _gch.SetDevExpGridControlItemSourceNull();
                    }
                }
                else
                {
                    // An empty result clears the grid instead of showing earlier rows.
                    ClearReportData();
                }
            }
            else
            {
                // Checks the pickers, not the summary strings. Both empty asks for both dates; a
                // set From date asks for the To date; otherwise it asks for the From date.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
            }
        }

        #endregion

        #region IReport Implementation

        /// <summary>
        /// Both members return constants and read no state.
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
            var npdh = new NewPrintDesignHelper(_menuItemId);
            // Three fresh HallReportData instances are passed as row types only; no fetched data
            // reaches the print design.
            npdh.PrintDesignProcess(new HallReportData(), new HallReportData(), new HallReportData());
        }

        public bool PrintReport()
        {
            // Passes both the built-in column XML and the saved layout element, which may be null
            // when nothing was saved.
            return _rch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return _rch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export receives the one-item summary list, not the grid rows held in classList.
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
            // DateTime.Now sets both pickers to today, including the current time of day, before
            // the grid is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // Rebinds the panel to the same summary object; its field values are not reset here.
            spOptions.DataContext = _summaryData;
            _gch.SetDevExpGridControlItemSourceNull();
            classList.Clear();
        }

        private void HallSettlementReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // When the control loads, focus is placed inside the options panel so the date fields
            // can be used at once.
            new FocusHelper().ControlFocusApplying(spOptions);
        }

        #endregion
    }
}
