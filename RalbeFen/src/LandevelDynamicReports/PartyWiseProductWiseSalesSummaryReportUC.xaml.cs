/*
 * Shows a sales summary report grouped by party and product in a WPF user control. The constructor
 * reads the saved report configuration into grid columns, a formula element, group-by keys and
 * values, and filter conditions. The View button checks the date range, loads rows from a stored
 * procedure, then runs currency conversion, conditions, grouping and formulas in that order before
 * binding the result to the grid. The interface methods pass the grid, the summary data and the
 * default column XML to ConfigurationHelper for printing, exporting, emailing, pivot and chart.
 * colorsColumnXEle is filled during configuration and read on every View click to style rows and
 * cells.
 */
using PrivoLia.ReportsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class PartyWiseProductWiseSalesSummaryReportUC : UserControl, IReport
    {
        #region -------------- Global Variables --------------


        private TrailVersionHelper tvh = new TrailVersionHelper();
        LandevelMenuItemData _fmData; int _menuItemId;
        SalesPartyWiseReportsViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Holds the list currently bound to the grid; ClearReportData empties it when a run
        /// returns no rows.
        /// </summary>
        List<SalesPartyWiseReportsData> classList;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        /// <summary>
        /// Set only when the configuration has a non-empty FormulaColumn element; while it is null
        /// the View step skips formulas, and it is passed as null to print, export, pivot and
        /// chart.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// keysList, valuesList and conditionsList start empty, so a report with no GroupByData or
        /// Conditions configured skips both the filtering and grouping steps.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; print
        /// methods receive it next to the default column list.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private MSGHelper msh;
        private List<XElement> userRequiredColumnsList;
        /// <summary>
        /// This initial element is replaced by a new "Columns" element inside
        /// ApplyingConfiguration, so only the replacement reaches this.Tag and the style step.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        #endregion

        #region -------------- Basic Controls And Constructor --------------
        public PartyWiseProductWiseSalesSummaryReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            // The menu item id is cached because the print, email and design methods use it
            // directly.
            _fmData = fmData; _menuItemId = _fmData.MenuItemId;
            _viewModel = new SalesPartyWiseReportsViewModel();
            classList = new List<SalesPartyWiseReportsData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper(); dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            // Must run before ApplyingConfiguration, which merges these user-chosen columns into
            // every column list it adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();
            
            // The options panel binds to the summary object of the current view model;
            // ClearReportData has to repeat this binding after it replaces the view model.
            spOptions.DataContext = _viewModel._summaryData;

            this.Loaded += PartyWiseProductWiseSalesSummaryReportUC_Loaded;
            // The grid control and this control carry the menu data and the colour columns in Tag;
            // the Tag assignment runs after ApplyingConfiguration so it holds the rebuilt colour
            // element.
            dynamicReport.Tag = _fmData;
            this.Tag = colorsColumnXEle;
        }

        private void PartyWiseProductWiseSalesSummaryReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Does not call InitializeComponent or set any field, so none of the report methods have
        /// their controls or helpers when this constructor is used.
        /// </summary>
        public PartyWiseProductWiseSalesSummaryReportUC()
        {

        }
        #endregion

        #region -------------- DataGrid Events (LoadingRow, PreviewKeyUp) --------------

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1", index 9 shows "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Return)
            {
                // On Enter, the flag on DynamicReportDataGrid is reset once and focus moves to its
                // ReportTextBox; when the flag is not set, Enter does nothing here.
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }


        }


        #endregion

        #region -------------- ConfigurationApplying For DataGrid --------------


        /// <summary>
        /// Walks the top-level children of the saved configuration and dispatches by element name;
        /// unknown names are ignored. When the configuration has children but none is
        /// StandardColumns, this method adds no grid columns at all.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement _configData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (_configData != null && _configData.HasElements)
            {
                foreach (XElement xe in _configData.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element("StandardColumns") returns the first element with that name, so
                        // a duplicate StandardColumns entry would reuse the first one.
                        XElement _stdColumnsXEle = _configData.Element("StandardColumns"); configColumnsListXEle = _stdColumnsXEle;
                        if (_stdColumnsXEle != null && _stdColumnsXEle.HasElements)
                        {
                            //Load the standard columns
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, _stdColumnsXEle.Elements().ToList()));
                            foreach (XElement xEle in _stdColumnsXEle.Elements())
                            {
                                // Only column definitions that carry a ColumnColor or RowColor
                                // child are collected for styling; other columns get no colour
                                // rules.
                                if ((xEle.Element("ColumnColor") != null || xEle.Element("RowColor") != null) && xEle.HasElements)
                                {
                                    colorsColumnXEle.Add(xEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in columns:
                            // Elements().Elements() steps from the root through StandardColumns to
                            // the individual Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement _FormulaColumnXele = _configData.Element("FormulaColumn");
                        if (_FormulaColumnXele != null && _FormulaColumnXele.HasElements)
                        {
                            FormulaEle = _FormulaColumnXele;

                        }
                    }
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement ptr in xe.Elements())
                        {
                            if (ptr.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A later GroupByKeys or GroupByValues element overwrites the list
                                // built from an earlier one.
                                keysList = gbh.GetKeysList(ptr);
                            }
                            else if (ptr.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(ptr);
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xe);

                    }
                }
            }
            else
            {
                // With no configuration at all, the grid gets the built-in default columns merged
                // with the user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }


        }




        #endregion

        #region -------------- ViewButtonClick,Get and Set Values for ViewButtonClick Appropriate Report --------------
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are assigned before the data load on every click, using the colour columns
            // gathered during configuration.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }


        private void GetReportValuesWhenViewClick()
        {

            // Both yyyyMMdd date strings in the summary data must be non-empty; otherwise no query
            // runs and a message explains which date is missing.
            if (!(string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) || string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd)))
            {


                XElement reportXele = _viewModel.GetReportFilterXElementForAllMenuItemIds();
                // The filter XML built from the view model is sent to the stored procedure, and
                // the untyped results are cast back to SalesPartyWiseReportsData.
                List<SalesPartyWiseReportsData> reportList = dch.GetReportDataList(SPName.prc_PartywiseProductWiseSalesSummary.ToString(), reportXele, TransType.RPT.ToString(), new SalesPartyWiseReportsData()).Cast<SalesPartyWiseReportsData>().ToList();
                if (reportList != null && reportList.Count > 0)
                {
                    //Currency Calculations
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // ToList forces the Select so the conversion runs for each row in place.
                        // Example: Gross 100 with ExchangeRate 2.5 gives GrossInCC 250; only
                        // Gross, VAT, Disc and Net get converted values here.
                        reportList.Select(x => { x.GrossInCC = x.Gross * x.ExchangeRate; x.VATInCC = x.VAT * x.ExchangeRate; x.DiscInCC = x.Disc * x.ExchangeRate; x.NetInCC = x.Net * x.ExchangeRate; return x; }).ToList();
                    }
                    if (conditionsList.Count > 0)
                    {
                        // Conditions filter the raw rows before grouping, so the group totals
                        // contain only rows that passed the conditions.
                        reportList = gbh.GetConditionsDataList(reportList, conditionsList).Cast<SalesPartyWiseReportsData>().ToList();
                    }
                    // Grouping runs only when at least one value column is configured; keys alone
                    // do not trigger it.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        reportList = gbh.GroupingTheGivenListByUsingKeysAndValues(reportList, keysList, valuesList, new SalesPartyWiseReportsData()).Cast<SalesPartyWiseReportsData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Formulas are evaluated per row after grouping, so they see the grouped
                        // totals rather than the raw procedure rows; ToList again forces the side
                        // effects.
                        reportList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = reportList;
                    // The previous source is cleared before the new list is assigned so the grid
                    // rebinds to the fresh result.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions can remove every row; in that case the grid is emptied while
                    // classList remains the empty result list.
                    if (classList.Count == 0) { ClearandAddNewRowForReportDataGrid(); }
                }
                else
                {
                    // A procedure call with no rows resets the view model, which also resets the
                    // summary panel and clears the grid.
                    ClearReportData();
                }
            }
            else
            {
                // The messages are chosen from the date pickers, not from the strings tested
                // above: neither picker set asks for both dates, a set From date asks for the To
                // date, and anything else asks for the From date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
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

        #region -------------- Setting Default Column for Plain DataGrid --------------
        /// <summary>
        /// Builds a fresh parse of the built-in layout of 23 columns (RNo 0 to 22) on each call, so
        /// callers can alter the returned tree without affecting later calls. Columns with
        /// IsHidden='1' start hidden; the currency (InCC) columns are among them. Three columns
        /// carry a TypeId taken from the MstTypeId enum values.
        /// </summary>
        public XElement GetColumnXElementList()
        {

            string fields = " <ReportConfigurationData>" +
                                " <StandardColumns> " +
                                " <Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Mst_Dealer).ToString() + "'/>" +
                                " <Column RNo='1' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Mst_DealerZone).ToString() + "'/>" +
                                " <Column RNo='2' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Mst_Account).ToString() + "'/>" +
                                " <Column RNo='3' Binding='PartyGST' ColumnName='Party GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                " <Column RNo='4' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'  />" +
                                "<Column RNo='5' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                " <Column RNo='6' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                " <Column RNo='7' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                " <Column RNo='8' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                                " <Column RNo='9' Binding='GrossInCC' ColumnName='Gross In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                " <Column RNo='10' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                " <Column RNo='11' Binding='DiscInCC' ColumnName='Disc In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                " <Column RNo='12' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                " <Column RNo='13' Binding='VATInCC' ColumnName='VAT In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                " <Column RNo='14' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                " <Column RNo='15' Binding='STInCC' ColumnName='CGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                " <Column RNo='16' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                " <Column RNo='17' Binding='CSTInCC' ColumnName='IGST In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                " <Column RNo='18' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                " <Column RNo='19' Binding='NetInCC' ColumnName='Net In CC' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                " <Column RNo='20' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                " <Column RNo='21' Binding='MRPAmt' ColumnName='MRP Amt' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                " <Column RNo='22' Binding='DiffAmt' ColumnName='Diff Amt' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                " </StandardColumns>" +
                                " </ReportConfigurationData> ";
            return XElement.Parse(fields);

        }
        #endregion

        #region -------------- Interface Methods --------------

        public int ReportID { get; set; }

        /// <summary>
        /// Returns the constant 1 regardless of state.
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
            // The design helper gets three new, empty data objects, so the layout is designed
            // against the data type and not against loaded rows.
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.ListReport.ToString());
            npdh.PrintDesignProcess(new SalesPartyWiseReportsData(), new SalesPartyWiseReportsData(), new SalesPartyWiseReportsData(), PrintMode.ListReport.ToString());
        }

        public bool PrintReport()
        {
            // Printing gets both the built-in column list and the saved configuration columns,
            // plus the formula element, so it can lay out hidden and configured columns.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);

        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export uses the summary data source of the current view model; after ClearReportData
            // that is the source of a fresh view model.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }

        public bool SaveConfigSettings()
        {
            // Saves the current grid layout against the built-in column list and reports success
            // with true in every case.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Clearing resets both pickers to today before the data and summary are reset.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model drops all summary values; the following DataContext assignment is
            // needed because the panel would otherwise still show the old object.
            _viewModel = new SalesPartyWiseReportsViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList and the summary data are left unchanged.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot works from the built-in columns merged with the user's required columns rather
            // than from the saved StandardColumns, together with the rows now shown in the grid.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);

        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart follows the same column merge as pivot and adds an empty data instance so the
            // helper knows the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SalesPartyWiseReportsData());

        }
    }
}
