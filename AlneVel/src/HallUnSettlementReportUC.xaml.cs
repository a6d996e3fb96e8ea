/*
 * Loads hall amounts for a chosen date range from the database and shows them in a grid with one
 * row per user and shift, and lets the user settle the amounts for one user and shift from a row
 * button. The constructor reads the saved report configuration, which sets the grid columns, an
 * optional formula column, group-by keys and values, and filter conditions. The View button later
 * applies those fields in a fixed order: query, filter, group, formula, bind. _summaryData holds
 * the date range, is the DataContext of the options panel and is passed to every print and export
 * call. classList always holds the rows last bound to the grid, and the settlement button searches
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.LandevelEnums;
using CalneRio;
using AlneVel.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneVel
{
    public partial class HallUnSettlementReportUC : UserControl, IReport
    {
        #region Constructor And Global Variables Declaration

        /// <summary>
        /// Menu item that opened this report; its id selects the saved configuration, and the
        /// object is also put on the grid's Tag.
        /// </summary>
        private FusilMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Rows last bound to the grid; the settlement handler looks up rows here, so it must stay
        /// in step with what the grid shows.
        /// </summary>
        List<HallReportData> classList;
        HallReportData _summaryData;
        /// <summary>
        /// A one-item list that wraps the same _summaryData instance, so date changes made through
        /// spOptions reach export and email without rebuilding it.
        /// </summary>
        List<HallReportData> _summaryDataSource;
        ReportConfigHelper _rch;
        DevExpGCHelper _gch;
        /// <summary>
        /// Starts as an empty ColumnsData element and is exposed through the control's Tag by the
        /// constructor.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        TalleTor.Helpers.DataConnHelper dch;

        /// <summary>
        /// Saved FormulaColumn element; it stays null unless the configuration has a FormulaColumn
        /// with children, and null skips the formula step.
        /// </summary>
        XElement FormulaEle;

        /// <summary>
        /// Group-by keys and values and the filter conditions come from the saved configuration;
        /// grouping runs only when valuesList is non-null and non-empty.
        /// </summary>
        List<string> keysList;
        List<String> valuesList;
        List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// Saved StandardColumns element, stored even when empty; it stays null when no
        /// configuration exists and is handed to print and advanced print.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        MSGHelper msh;
        List<XElement> userRequiredColumnsList;

        /// <summary>
        /// userRequiredColumnsList must be loaded before ApplyingConfiguration, because every
        /// column-adding path merges it with the configured or default columns.
        /// </summary>
        public HallUnSettlementReportUC(FusilMenuItemData fmData)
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
            msh = new MSGHelper();
            dch = new TalleTor.Helpers.DataConnHelper();

            _summaryDataSource = new List<HallReportData>();
            _summaryDataSource.Add(_summaryData);

            userRequiredColumnsList = _rch.GetUserRequiredColumnsList(_fmData);

            // Resets the session-wide report element to null before this report's configuration is
            // read.
            LoginUserSession.reportXElement = null;

            ApplyingConfiguration();

            spOptions.DataContext = _summaryData;

            // The grid helper is created only after the columns exist.
            _gch = new DevExpGCHelper(dynamicReport);
            this.Loaded += HallUnSettlementReportUC_Loaded;

            this.Tag = (object)colorsColumnXEle;
            _gch.CreateDevExpGridControlLoadingEventForSettlement();
        }

        /// <summary>
        /// Moves focus into the options panel once the control has loaded.
        /// </summary>
        private void HallUnSettlementReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            FocusHelper fh = new FocusHelper();
            fh.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Sets no fields and does not call InitializeComponent, so none of the report methods can
        /// run on an instance built this way.
        /// </summary>
        public HallUnSettlementReportUC()
        {
        }

        #endregion

        #region Methods
        /// <summary>
        /// Walks the top-level children of the saved configuration in order; only StandardColumns,
        /// FormulaColumn, GroupByData and Conditions are acted on, and other names are ignored. If
        /// the configuration has children but no StandardColumns, no columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = _rch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (xele != null && xele.HasElements)
            {
                foreach (XElement xelePparent in xele.Elements())
                {
                    if (xelePparent.Name.ToString().Equals("StandardColumns"))
                    {
                        //Standard Columns
                        XElement xeleChild = xele.Element("StandardColumns") as XElement;
                        configColumnsListXEle = xeleChild as XElement;                        
                        if (xeleChild != null && xeleChild.HasElements)
                        {                         
                            // Configured columns are merged with the user-required ones before
                            // being added.
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, xeleChild.Elements().ToList()));
                        }
                        else
                        {                            
                            // An empty StandardColumns element falls back to the built-in default
                            // columns.
                            dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xelePparent.Name.ToString().Equals("FormulaColumn"))
                    {
                        //Formula Column
                        XElement xeleChild = xele.Element("FormulaColumn") as XElement;
                        if (xeleChild != null && xeleChild.HasElements)
                        {
                            FormulaEle = xeleChild as XElement;
                        }
                    }

                    else if (xelePparent.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (var xeleChild in xelePparent.Elements())
                        {
                            if (xeleChild.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Each GroupByKeys or GroupByValues child replaces the list that
                                // the constructor created.
                                keysList = gbh.GetKeysList(xeleChild);
                            }

                            else if (xeleChild.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xeleChild);
                            }
                        }
                    }

                    else if (xelePparent.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xelePparent);
                    }
                }
            }
            else
            {
                //StandardColumns
                dynamicReport.AddDataGridColumns(_rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses a fixed XML definition of six default columns on every call, so each caller gets
        /// its own tree. Callers use .Elements().Elements() to go from the root through
        /// StandardColumns down to the Column elements. Month is hidden, and only Amount has Total,
        /// GroupSum and TotalSum set to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnInfo = "<ReportConfigurationData> <StandardColumns> <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                                 "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                 "<Column RNo='2' Binding='Shift' ColumnName='Shift' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                 "<Column RNo='3' Binding='CheckOutUserName' ColumnName='User Name' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                 "<Column RNo='4' Binding='TotalAmount' ColumnName='Amount' Caption='' DataType='Amount'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                 "<Column RNo='5' Binding='Settlement' ColumnName='Settlement' Caption='' DataType='Text'  Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/></StandardColumns> </ReportConfigurationData>";
            return XElement.Parse(columnInfo);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClickForDevExpress();
        }

        #endregion
       

        /// <summary>
        /// MenuItemId is always the fixed unsettlement enum value, while ReportMId carries this
        /// instance's menu item id; both dates are sent as yyyyMMdd strings.
        /// </summary>
        public XElement GetReportFilterXElement()
        {
            XElement xeleFilter = new XElement("ReportData",
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.UnSettlementUserReport)),
                                          new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                                          new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                                          new XAttribute("UserId", LoginUserSession._userId),
                                          new XAttribute("ReportMId", _fmData.MenuItemId)
                                      );
            return xeleFilter;
        }

        private void GetReportValuesWhenViewClickForDevExpress()
        {
            // Both date strings must be non-empty; otherwise an error message is shown and the
            // grid is left unchanged.
            if (!string.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_summaryData.ToDateAsyyyyMMdd))
            {
                // Empties the grid before querying so earlier results are not left on screen.
                _gch.SetDevExpGridControlItemSourceNull();

                XElement xeleFilter = GetReportFilterXElement();

                List<HallReportData> reportList = (dch.GetReportDataList(SPName.CommonReportManagerProc.ToString(), xeleFilter, TransType.HallUnSettlementReport.ToString(), new HallReportData())).Cast<HallReportData>().ToList();

                if (reportList != null && reportList.Count > 0)
                {
                    // Conditions are applied before grouping, so grouped totals count only the
                    // rows that pass the conditions.
                    if (conditionsList.Count > 0)
                    {
                        reportList = gbh.GetConditionsDataList(reportList, conditionsList).Cast<HallReportData>().ToList();
                    }
                   
                    // keysList may be empty here; only valuesList must have entries for grouping
                    // to run.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        reportList = gbh.GroupingTheGivenListByUsingKeysAndValues(reportList, keysList, valuesList, new HallReportData()).Cast<HallReportData>().ToList();
                    }
                    //FormulaColumn
                    if(FormulaEle != null)
                        reportList.Select(x =>{_rch.GetFormulaXeleData((object)x, (XElement)FormulaEle);return x;}).ToList();
                    // Above, ToList only forces the formula lambda to run once per row and its
                    // list is discarded, so formula results must be written into the row objects
                    // themselves; classList then takes the filtered, grouped rows.
                    classList = reportList;

                    _gch.SetDevExpGridControlItemSourceNull();
                    _gch.SetDevExpGridControlItemSource(classList);

                    // Filtering can remove every row, leaving an empty list that is unbound again.
                    if (classList.Count == 0)
                    {
                        _gch.SetDevExpGridControlItemSourceNull();
                    }
                }
                else
                {
                    // No rows from the database clears both the grid and classList.
                    ClearReportData();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Date.");
            }
        }

      
        #region IReport

        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Tells the host that this report supports view and print.
        /// </summary>
        public int ReportOptions()
        {
            return ((int)ReportOption.ViewAndPrint);
        }

        /// <summary>
        /// Returns true without loading anything; data is loaded only by the View button or after a
        /// settlement.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // Passes three new, empty HallReportData objects as sample data to the print designer.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId);
            pdh.PrintDesignProcess((object)new HallReportData(), (object)new HallReportData(), (object)new HallReportData());
        }

        public bool PrintReport()
        {
            
            // Print receives both the built-in default columns and the saved StandardColumns
            // element, so it can use either.
            return _rch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _summaryData, spOptions);
            
        }

        public string ExportReport()
        {
            return _rch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        { 
            return _rch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport, _summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _summaryData, spOptions);
        }

        /// <summary>
        /// Always reports success; the result of the layout save is not checked.
        /// </summary>
        public bool SaveConfigSettings()
        {
            _rch.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets only the To date to today; the From date keeps its value.
        /// </summary>
        public void ClearReport()
        {            
            dpToDate.SelectedDate = DateTime.Now;

            ClearReportData();
        }

        private void ClearReportData()
        {
            spOptions.DataContext = _summaryData;
            _gch.SetDevExpGridControlItemSourceNull();
            // Once the list is cleared, the settlement button cannot find any rows until the next
            // View.
            classList.Clear();            
        }

        public bool AdvPrintReport()
        {
            return _rch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _summaryData, spOptions);
        }
        #endregion
       
        /// <summary>
        /// Pivot and chart always start from the default columns merged with the user-required
        /// ones, not from the saved StandardColumns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {           
            _rch.PivotProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle);           
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            _rch.ChartProcess(_fmData, _rch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport, _summaryData, GetColumnXElementList(), FormulaEle, new HallReportData());
        }   

        /// <summary>
        /// Settles every loaded row that has the clicked row's UserId and ShiftId. For example, two
        /// matching rows with amounts 100 and 250.50 send 350.50 to the dialog, and the same amount
        /// and rows are used to build the settlement request.
        /// </summary>
        private void btnSettlement_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                HallReportData hrd = (HallReportData)EditGridCellDataHelper.GetButtonRowData(btn);
                if (hrd != null)
                {
                    // Matches on UserId and ShiftId across all of classList, not just the clicked
                    // row, so every row for that user and shift is included.
                    List<HallReportData> gridList = (from x in classList where x.UserId.Equals(hrd.UserId) && x.ShiftId.Equals(hrd.ShiftId) select x).ToList();
                    if (gridList != null && gridList.Count > 0)
                    {
                        decimal amount=0;
                        amount = gridList.Sum(x => x.TotalAmount);
                        AmountSettlementUC amsuc = new AmountSettlementUC(amount);
                        // ShowDialog blocks until the dialog closes, and only OKClicked goes on to
                        // the database call.
                        amsuc.cwin.ShowDialog();
                        if (amsuc.cwin.OKClicked)
                        {
                            XElement xeleFilter = amsuc.GetHallSettlementReportFilterXElement(amount, gridList);                            
                            string msg = dch.GetResultFromDataBase(SPName.CommonReportManagerProc.ToString(), xeleFilter, TransType.HallSettlement.ToString());
                            // An empty result means the settlement succeeded. The report is then
                            // reloaded from the database so the settled rows drop out of the list.
                            // Any other message is shown and leaves the grid as it was.
                            if (string.IsNullOrEmpty(msg))
                            {
                                GetReportValuesWhenViewClickForDevExpress();
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, msg);
                            }
                        }
                    }
                }
            }
        }        
    }
}
