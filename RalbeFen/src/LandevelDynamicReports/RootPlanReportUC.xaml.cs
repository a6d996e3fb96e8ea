/*
 * Shows a date-ranged root plan report in a dynamic grid. The constructor reads the menu's saved
 * configuration once. From it, it builds the grid columns and collects colour rules, formula
 * definitions, group-by keys and values, and row conditions into fields. When View is clicked,
 * rows for the chosen From and To dates come from a stored procedure. They are then filtered by
 * the conditions, grouped, given formula values and bound to the grid. The IReport members pass
 * the grid, summary data and column definitions to shared helpers for printing, export, email,
 * pivot and chart. A built-in default column set is used wherever the configuration has no
 * standard columns.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows;
using System;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for RootPlanReportUC.xaml
    /// </summary>
    public partial class RootPlanReportUC : UserControl, IReport
    {

        #region Initializing Variables
        /// <summary>
        /// Menu entry this report was opened for; it supplies the menu id, the name used in exports
        /// and the key for reading configuration.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the summary data bound to the options panel, including the From and To dates as
        /// yyyyMMdd strings that View checks. ClearReportData replaces it.
        /// </summary>
        private SalesListingReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently shown in the grid; after a successful View it is the same list assigned
        /// as the grid's ItemsSource.
        /// </summary>
        private List<SalesListingReportData> classList;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        /// <summary>
        /// FormulaColumn configuration element; stays null when the configuration has none or it is
        /// empty, and then View skips formula evaluation.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the configuration; grouping in View runs only when both
        /// are non-null and values has at least one entry.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Row conditions from the configuration; an empty list means View does no condition
        /// filtering.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element from the configuration, passed to the print helpers; it is null
        /// when the configuration has no such element.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        private MSGHelper msh;
        /// <summary>
        /// ApplyingConfiguration replaces this with a "Columns" element before the constructor
        /// stores it in Tag, so the initial "ColumnsData" element is never exposed.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// User-required columns, merged with either the configured or the default columns whenever
        /// the grid columns or pivot and chart inputs are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        #endregion Initializing Variables

        #region Constructor
        /// <summary>
        /// The order is fixed: user-required columns must be loaded before ApplyingConfiguration
        /// merges them into the grid columns, and Tag must be set only after ApplyingConfiguration
        /// has replaced colorsColumnXEle.
        /// </summary>
        public RootPlanReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();

            _viewModel = new SalesListingReportViewModel();

            classList = new List<SalesListingReportData>();

            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            //Getting User Required Columns From Configuration
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Builds the grid columns and fills the formula, grouping, condition and colour fields
            // that View later uses.
            ApplyingConfiguration();

            //Binding Method
            spOptions.DataContext = _viewModel._summaryData;
            // Exposes the menu data to the dynamic grid control through its Tag.
            dynamicReport.Tag = _fmData;
            // Publishes the collected colour column definitions through this control's Tag.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Parameterless constructor that skips InitializeComponent and all configuration, so every
        /// field above except colorsColumnXEle stays null.
        /// </summary>
        public RootPlanReportUC()
        {
        }
        #endregion Constructor



        #region Private Methods
        /// <summary>
        /// Numbers rows from 1 in the row header; for example, the row at index 0 shows "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks the configuration's child elements and picks out the known sections by name,
        /// ignoring any others. Grid columns are added exactly once on each path: from
        /// StandardColumns when present, or else from the default set.
        /// </summary>
        private void ApplyingConfiguration()
        {

            //Get Config Data
            XElement ConfigXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Colour rules are gathered only from configured standard columns, so with default
            // columns this stays an empty "Columns" element.
            colorsColumnXEle = new XElement("Columns");
            if (ConfigXele != null && ConfigXele.HasElements)
            {
                foreach (XElement xele in ConfigXele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnsConfigXele = ConfigXele.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsConfigXele;
                        if (standardColumnsConfigXele != null && standardColumnsConfigXele.HasElements)
                        {
                            // Configured standard columns are merged with the user-required
                            // columns before being added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsConfigXele.Elements().ToList()));
                            foreach (XElement xElement in standardColumnsConfigXele.Elements())
                            {
                                // A column goes into the colour list only when it has a
                                // ColumnColor or RowColor child element.
                                if ((xElement.Element("ColumnColor") != null || xElement.Element("RowColor") != null) && xElement.HasElements)
                                {
                                    colorsColumnXEle.Add(xElement);
                                }
                            }
                        }
                        else
                        {
                            //Defualt Columns

                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        // Stored only when the section has child elements, so an empty
                        // FormulaColumn leaves FormulaEle null.
                        XElement formulaColumnsConfigXele = ConfigXele.Element("FormulaColumn");
                        if (formulaColumnsConfigXele != null && formulaColumnsConfigXele.HasElements)
                        {
                            FormulaEle = formulaColumnsConfigXele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child of
                        // GroupByData is ignored.
                        foreach (XElement GroupByDataEle in xele.Elements())
                        {
                            if (GroupByDataEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(GroupByDataEle);
                            }
                            else if (GroupByDataEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(GroupByDataEle);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
                // The loop adds columns only when a StandardColumns element exists, so without one
                // the default columns are added here.
                if (ConfigXele.Element("StandardColumns") == null)
                {
                    //Defualt Columns
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                //Defualt Columns

                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Returns the root ReportConfigurationData element wrapping StandardColumns with ten
        /// Column entries. That is why callers use Elements().Elements() to reach the Column
        /// elements. Binding names the row property and ColumnName the header shown.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columnsStr = " <ReportConfigurationData> <StandardColumns>" +
                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='3' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Branch) + "' />" +
                "<Column RNo='5' Binding='FreeUnit' ColumnName='From Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='6' Binding='FreeCF' ColumnName='To Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='7' Binding='VS' ColumnName='Invoice No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                 "<Column RNo='8' Binding='ExpiryDate' ColumnName='Invoice Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                  "<Column RNo='9' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                "</StandardColumns> </ReportConfigurationData> ";
            // Parses the literal on every call, so each caller receives a separate element tree.
            return XElement.Parse(columnsStr);
        }
        #endregion Private Methods

        #region View Button Click
        /// <summary>
        /// Styles are applied before any data is fetched, so they are in place even when the fetch
        /// returns nothing.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {

            //getting color and row data
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            // Both the From and To date strings in the summary data must be non-empty; otherwise a
            // prompt names the missing date instead of fetching.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Packs the root plan analysis menu id and both dates into the filter element
                // passed to the stored procedure.
                XElement reportFilterParams = _viewModel.GetReportFilterXElement((int)TalleTor.LandevelEnums.MenuItemId.RootPlanAnalysis, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // Runs the shared report procedure with the root plan fetch transaction type and
                // casts every returned row to SalesListingReportData.
                List<SalesListingReportData> _reportDataList = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.Report_Sp.ToString(), reportFilterParams, LandevelEnums.TransType.FetchListRootPlanReport.ToString(), new SalesListingReportData()).Cast<SalesListingReportData>().ToList();
                if (_reportDataList != null && _reportDataList.Count > 0)
                {
                    // The steps run in a fixed order: condition filtering, then grouping, then
                    // formulas, so formulas are evaluated on the grouped rows.
                    if (conditionsList.Count > 0)
                    {
                        _reportDataList = gbh.GetConditionsDataList(_reportDataList, conditionsList).Cast<SalesListingReportData>().ToList();
                        
                    }

                    // Grouping needs a non-empty values list; an empty keys list alone does not
                    // prevent the call.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        _reportDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(_reportDataList, keysList, valuesList, new SalesListingReportData()).Cast<SalesListingReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Select is lazy, so ToList forces the formula evaluation on each row; the
                        // resulting list is discarded because the rows are updated in place.
                        _reportDataList.Select(x =>
                        {
                            //GetValuesFromFormula
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = _reportDataList;

                    // Clearing the source before assigning the new list makes the grid rebind.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions can filter out every row, and then the grid is left with no
                    // source at all.
                    if (classList.Count() == 0)
                    {
                        dynamicReport.dgReport.ItemsSource = null;
                    }
                }
                else
                {
                    // When the fetch returns nothing, the summary and grid are reset instead of
                    // showing the previous results.
                    ClearReportData();
                }
            }
            else
            {
                // The prompt depends on which picker is empty: both empty asks for both dates, a
                // set From date asks for the To date, and otherwise for the From date.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select To Date.");

                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select From Date.");
                }
            }
        }
        #endregion View Button Click

        /// <summary>
        /// A new view model resets the summary data, and the options panel is rebound to it. The
        /// grid source is cleared before the list it may still reference is emptied.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new SalesListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        #region IReport Interface Implementation

        public int ReportID { get; set; }

        /// <summary>
        /// Fixed values returned to the report host.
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

            // Opens the print designer in Backward mode, using empty SalesListingReportData
            // instances as the sample data.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Backward.ToString());
            npdh.PrintDesignProcess(new SalesListingReportData(), new SalesListingReportData(), new SalesListingReportData(), ValdaVio.PrintMode.Backward.ToString());
        }
        public bool PrintReport()
        {
            // Printing receives both the default column definitions and the configured standard
            // columns, which are null when none are configured.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        /// <summary>
        /// Exports the grid with the summary header and values, naming the output after the menu
        /// item.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid's current layout against the menu entry, using the default columns as
        /// reference; it returns true whatever the helper does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelperForTrans = new ConfigHelperForTrans();
            configHelperForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {

            // Both date pickers are reset to the current date and time before the report data and
            // summary are cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        #endregion IReport

        /// <summary>
        /// Pivot and chart always receive the user-required columns merged with the default
        /// columns, not the configured standard columns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesListingReportData());
        }
    }
}
