/*
 * Shows a vehicle stock in/out report for a chosen date range in a configurable data grid, and
 * handles print, export, email, pivot and chart for it. The constructor reads the saved report
 * configuration once. That sets up the grid columns, the cell-colour list, the formula element,
 * the group-by keys and values and the filter conditions. The view button later uses all of these
 * on each fetch. It calls a stored procedure and derives a rate per row from the value and
 * quantity pairs. It then filters, groups and applies formulas before binding the rows. The other
 * report commands pass the same column, formula and summary state to the shared configuration
 * helper.
 */
using PrivoLia.AutoModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace RalbeFen
{
    public partial class VehicleStockInOutReportUC : UserControl, IReport
    {
        #region Variables

        LandevelMenuItemData _fmData;
        int _menuItemId;
        VehicleInventoryReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<VehicleInventoryReportData> classList;
        /// <summary>
        /// Collects the configured columns that carry a ColumnColor child, for cell styling;
        /// ApplyingConfiguration replaces this initial element with a fresh "Columns" element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ConfigurationHelper ch;
        /// <summary>
        /// Set only when the configuration has a FormulaColumn with children; while it stays null,
        /// the view button skips the formula step.
        /// </summary>
        XElement FormulaEle;
        MSGHelper msh;
        /// <summary>
        /// Group-by keys and values read from GroupByData; grouping runs only when the values list
        /// is non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row filters from the configuration's Conditions element, applied before grouping when
        /// the list is non-empty.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, kept for printing; it stays null when the
        /// configuration has none.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user must always see; they are merged into whichever column set the grid is
        /// built from.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;


        #endregion

        #region Constructor

        public VehicleStockInOutReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            this.dch = new DataConnHelper();

            tvh = new TrailVersionHelper();
            _viewModel = new VehicleInventoryReportViewModel();

            classList = new List<VehicleInventoryReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            msh = default(MSGHelper);
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();

            // Must be loaded before ApplyingConfiguration, because every column-building path
            // there merges this list in.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The options panel binds to the summary data, whose formatted from/to dates the view
            // button reads.
            this.spOptions.DataContext = _viewModel._summaryData;

            this.Loaded += StockInOutReportUC_Loaded;

            ////Tag
            this.dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration has rebuilt the colour element, so the Tag
            // holds the populated "Columns" element and not the initial empty one.
            this.Tag = colorsColumnXEle;
        }

        private void StockInOutReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Leaves every field unset and builds no visual tree; only the other constructor prepares
        /// the control for use.
        /// </summary>
        public VehicleStockInOutReportUC()
        {
        }

        #endregion

        //Extra Events
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #region ApplyingConfiguration
        /// <summary>
        /// Walks the top-level children of the saved configuration and dispatches each one by
        /// element name. When the configuration is null or has no children, the grid falls back to
        /// the built-in default column set. When it has children but none named StandardColumns, no
        /// columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationXEle = ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configurationXEle != null)
            {
                if (configurationXEle.HasElements)
                {
                    foreach (XElement ele in configurationXEle.Elements())
                    {
                        if (ele.Name.ToString().Equals("StandardColumns"))
                        {
                            // Element() returns the first StandardColumns child, so if that name
                            // appears more than once, every pass re-reads the first one.
                            XElement standardColumnsXEle = configurationXEle.Element("StandardColumns");
                            this.configColumnsListXEle = standardColumnsXEle;
                            if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                            {
                                // The grid gets the saved columns merged with the user-required
                                // columns.
                                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));
                                foreach (XElement te in standardColumnsXEle.Elements())
                                {
                                    // Only columns with a ColumnColor child are added to the
                                    // colour list that btnView_Click later passes to
                                    // AssignCellStyle.
                                    if (te.Element("ColumnColor") != null)
                                    {
                                        if (te.HasElements)
                                        {
                                            colorsColumnXEle.Add(te);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // An empty StandardColumns element also falls back to the default
                                // layout, reached two levels down through ReportConfigurationData
                                // and StandardColumns.
                                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                            }
                        }
                        else if (ele.Name.ToString().Equals("FormulaColumn"))
                        {
                            XElement formulaXEle = configurationXEle.Element("FormulaColumn");
                            if (formulaXEle != null)
                            {
                                if (formulaXEle.HasElements)
                                {
                                    this.FormulaEle = formulaXEle;
                                }
                            }
                        }
                        else if (ele.Name.ToString().Equals("GroupByData"))
                        {
                            // GroupByKeys and GroupByValues may come in either order. A
                            // GroupByData element without one of them leaves that list as it was
                            // set in the constructor.
                            foreach (XElement groupByXEle in ele.Elements())
                            {
                                if (groupByXEle.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = gbh.GetKeysList(groupByXEle);
                                }
                                else if (groupByXEle.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = gbh.GetValuesList(groupByXEle);
                                }
                            }
                        }
                        else if (ele.Name.ToString().Equals("Conditions"))
                        {
                            conditionsList = gbh.GetConditionsDataList(ele);
                        }
                    }
                }
                else
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #endregion ApplyingConfiguration

        #region BtnView_Click
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colours are reapplied on every view, before any data is loaded.
            ch.AssignCellStyle(this.dynamicReport.dgReport, colorsColumnXEle);

            // Both formatted dates must be non-empty; otherwise the else branch tells the user
            // which date picker to fill.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement reportDataXEle = new XElement("ReportData");
                // The stored procedure receives the date range and the vehicle type id as
                // attributes of a single Options element under ReportData.
                XElement optionsXEle = new XElement("Options",
                   new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                   new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                   new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Vehicle)));
                reportDataXEle.Add(optionsXEle);

                // The empty instance passed last tells the data helper which row type to build;
                // the result is cast back to that type.
                List<VehicleInventoryReportData> VehicleInventoryReportData = dch.GetReportDataList(SPName.Vehicle_StockInOut_Report.ToString(), reportDataXEle, TransType.VehicleStockReport.ToString(), new VehicleInventoryReportData()).Cast<VehicleInventoryReportData>().ToList();

                if (VehicleInventoryReportData != null)
                {
                    List<VehicleInventoryReportData> computedVehicleInventoryReportData = new List<VehicleInventoryReportData>();
                    foreach (VehicleInventoryReportData s in VehicleInventoryReportData)
                    {
                        VehicleInventoryReportData assVehInvData = new VehicleInventoryReportData();
                        assVehInvData = s;

                        //Vehicle Calculation - 1
                        assVehInvData.OpeningQty = assVehInvData.OpeningInputQty;

                        // A rate is derived only when the quantity is non-zero, so zero-quantity
                        // rows keep the rate they were loaded with.
                        if (assVehInvData.OpeningInputQty != 0)
                            assVehInvData.OpeningRate = assVehInvData.OpeningInputValue / assVehInvData.OpeningInputQty;

                        // Example: OpeningInputValue 5000 and OpeningInputQty 10 give OpeningRate
                        // 500; with OpeningBalance 8 the OpeningValue becomes 4000.
                        assVehInvData.OpeningValue = assVehInvData.OpeningRate * assVehInvData.OpeningBalance;

                        //Vehicle Calculation - 2
                        assVehInvData.InputQty = assVehInvData.InputQty;

                        if (assVehInvData.InputQty != 0)
                            assVehInvData.InputRate = assVehInvData.InputValue / assVehInvData.InputQty;

                        assVehInvData.InputValue = assVehInvData.InputValue;

                        //Vehicle Calculation - 3
                        assVehInvData.OutputQty = (assVehInvData.OutputQty);

                        // Example: OutputValue 1200 over OutputQty 3 gives an OutputRate of 400.
                        if (assVehInvData.OutputQty != 0)
                            assVehInvData.OutputRate = assVehInvData.OutputValue / assVehInvData.OutputQty;

                        assVehInvData.OutputValue = assVehInvData.OutputValue;

                        //Vehicle Calculation - 4
                        assVehInvData.ClosingQty = assVehInvData.ClosingBalance;

                        // Example: ClosingBalance 4 and ClosingValue 2000 give ClosingRate 500,
                        // and ClosingValue is then recomputed as 500 × 4 = 2000.
                        if (assVehInvData.ClosingQty != 0)
                            assVehInvData.ClosingRate = assVehInvData.ClosingValue / assVehInvData.ClosingQty;

                        assVehInvData.ClosingValue = (assVehInvData.ClosingRate * assVehInvData.ClosingQty);

                        computedVehicleInventoryReportData.Add(assVehInvData);
                    }

                    // The order is filter by conditions, then group, then apply formulas, so
                    // grouping works only on rows that passed the conditions.
                    if (conditionsList.Count > 0)
                    {
                        VehicleInventoryReportData = gbh.GetConditionsDataList(VehicleInventoryReportData, conditionsList).Cast<VehicleInventoryReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        VehicleInventoryReportData = gbh.GroupingTheGivenListByUsingKeysAndValues(VehicleInventoryReportData, keysList, valuesList, new VehicleInventoryReportData()).Cast<VehicleInventoryReportData>().ToList();
                    }
                    if (FormulaEle != null)
                        VehicleInventoryReportData.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();

                    classList = VehicleInventoryReportData;
                    // Setting the source to null first makes the grid drop its previous binding
                    // before the new list is attached.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = classList;

                    // An empty result leaves the grid with no source at all.
                    if (classList.Count == 0)
                        this.ClearandAddNewRowForReportDataGrid();
                }
                else
                {
                    this.ClearReportData();
                }
            }
            else
            {
                // Example: if the From picker has a date but the To picker does not, the message
                // asks only for the To date; if neither picker has a date, the message asks for
                // both.
                if (!this.dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue)
                    msh.MessageBox(0, "Please Select From Date and To Date.");
                else if (this.dpFromDate.SelectedDate.HasValue)
                    msh.MessageBox(0, "Please Select To Date.");
                else
                    msh.MessageBox(0, "Please Select From Date.");
            }
        }
        #endregion BtnView_Click

        #region Column XEle List
        /// <summary>
        /// Parses a fresh tree on every call, so each caller gets its own copy of the default
        /// layout. Qty and Amount columns have Total and TotalSum set to 1, while Rate and text
        /// columns have 0. Vehicle Group, Code and Description start hidden.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xele = "<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' /><Column RNo='1' Binding='VehicleGroup' ColumnName='Vehicle Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='11' Binding='OpeningQty' ColumnName='Opening Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='12' Binding='OpeningRate' ColumnName='Opening Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='OpeningValue' ColumnName='Opening Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='InputQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='15' Binding='InputRate' ColumnName='Received Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='InputValue' ColumnName='Received Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='OutputQty' ColumnName='Issued Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='18' Binding='OutputRate' ColumnName='Issued Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='OutputValue' ColumnName='Issued Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='20' Binding='ClosingQty' ColumnName='Closing Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='21' Binding='ClosingRate' ColumnName='Closing Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='22' Binding='ClosingValue' ColumnName='Closing Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /></StandardColumns></ReportConfigurationData>  ";

            return XElement.Parse(xele);
        }

        #endregion

        #region Rule Interface Members

        public int ReportID { get; set; }

        public int ReportOptions()
        {
            // Reports show mode only, as the ShowReport value cast to int.
            return (int)ReportOp.ShowReport;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(this._menuItemId, PrintMode.Preview.ToString());
            // Print design is opened in preview mode with empty row instances, with no report
            // data.
            pdh.PrintDesignProcess(new VehicleInventoryReportData(), new VehicleInventoryReportData(), new VehicleInventoryReportData(), PrintMode.Preview.ToString());
        }

        public bool PrintReport()
        {
            // Passes both the default layout and the saved StandardColumns element, plus the
            // formula and summary, so the helper can print the columns as configured.
            return ch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport, this.GetColumnXElementList(), this.FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {

            // Export uses the grid as it is bound now, so it holds whatever the last view
            // produced.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Returns true whatever the layout helper does with the grid's current columns.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            configHelperForTrans.DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, this.GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers reset to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            this.ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model resets the summary values, and the options panel is rebound to the
            // new summary object.
            _viewModel = new VehicleInventoryReportViewModel();
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            // The grid is already detached, so clearing the list removes the rows only from the
            // cached list.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart start from the default column set merged with the user-required
            // columns, not from the saved StandardColumns.
            XElement userRequiredColumnsList = this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList());
            ch.PivotProcess(this._fmData, userRequiredColumnsList, this.dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            XElement userRequiredColumnsList = this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList());
            ch.ChartProcess(this._fmData, userRequiredColumnsList, this.dynamicReport.dgReport, this._viewModel._summaryData, this.GetColumnXElementList(), this.FormulaEle, new VehicleInventoryReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print gets the saved column element but not the formula element that the
            // standard print receives.
            return ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, this.GetColumnXElementList(), this.configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
