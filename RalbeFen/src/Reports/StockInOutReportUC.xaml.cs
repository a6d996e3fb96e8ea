/*
 * Implements a stock in/out report screen that fetches movement data for a date range and shows it
 * in a configurable grid. The constructor reads the saved report configuration once: grid columns,
 * colour rules, a formula element, group-by keys and values, and filter conditions, all kept in
 * fields. The view button takes that state in a fixed order. It sends the dates to the database,
 * turns the reply into row objects, filters them, groups them, applies formulas and binds the
 * result to the grid. The print, export, email, pivot and chart actions hand the same fields to
 * ConfigurationHelper, with the built-in column layout as the fallback.
 */
using PrivoLia.DynamicReportsModel;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using TalleTor.LandevelEnums;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for StockInOutReportUC.xaml
    /// </summary>
    public partial class StockInOutReportUC : UserControl, IReport
    {
        #region Declarations
        /// <summary>
        /// Menu item that opened this screen. It is the key for loading the configuration and user
        /// columns, and it is also stored as the report control's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        private int _menuItemId;
        Dictionary<string, string> filterDict;
        StockInOutReportViewModel _viewModel;
        List<StockInOutReportData> classList;
        /// <summary>
        /// Holds configured columns that carry a ColumnColor or RowColor child.
        /// ApplyingConfiguration replaces this initial instance with a new "Columns" element before
        /// the constructor copies it to this.Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        ConfigurationHelper ch;
        /// <summary>
        /// Formula configuration, or null when the config has no FormulaColumn element with
        /// children. Null makes the view button skip the per-row formula pass.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the configuration. Grouping runs only when valuesList is
        /// non-null and has at least one entry.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configured StandardColumns element. It stays null when the configuration has no such
        /// element, and it is passed as-is to the print helpers.
        /// </summary>
        XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;

        #endregion Declarations

        #region Constructors

        /// <summary>
        /// The steps run in order: helpers and lists are created, user-required columns are read,
        /// and then the configuration is applied. ApplyingConfiguration needs
        /// userRequiredColumnsList to build the grid columns, so it must not run earlier.
        /// </summary>
        public StockInOutReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new StockInOutReportViewModel();
            classList = new List<StockInOutReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            ApplyingConfiguration();

            // The options panel binds to the view model's summary data, which carries the date
            // strings that btnView_Click checks.
            spOptions.DataContext = _viewModel._summaryData;

            this.Loaded += StockInOutReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // This is set after ApplyingConfiguration has replaced colorsColumnXEle, so the Tag
            // refers to the element that holds the collected colour columns.
            this.Tag = colorsColumnXEle;
        }

        void StockInOutReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus handling is applied once the control is loaded, when the option panel's
            // children exist.
            ch.ControlFocusApplying(spOptions);
        }

        public StockInOutReportUC() { }

        #endregion
        #region Methods

        #region ApplyingConfigurationSettings
        /// <summary>
        /// Walks the top-level children of the stored configuration and routes each one by element
        /// name. StandardColumns builds the grid columns, FormulaColumn sets FormulaEle,
        /// GroupByData fills the key and value lists, and Conditions fills conditionsList. Other
        /// names are ignored. A missing or childless configuration falls back to the built-in
        /// layout. A non-empty configuration without a StandardColumns element adds no grid columns
        /// at all.
        /// </summary>
        private void ApplyingConfiguration()
        {

            XElement configXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // The colour collection is reset on every call, so only the colour rules of the
            // current configuration are kept.
            colorsColumnXEle = new XElement("Columns");
            if (configXEle != null && configXEle.HasElements)
            {
                foreach (XElement configEle in configXEle.Elements())
                {
                    if (configEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement StandardColumnsXEle = configXEle.Element("StandardColumns");
                        // Assigned before the emptiness check, so an empty StandardColumns element
                        // is still kept for printing.
                        configColumnsListXEle = StandardColumnsXEle;
                        if (StandardColumnsXEle != null && StandardColumnsXEle.HasElements)
                        {

                            // The user's required columns are merged with the configured column
                            // elements before they are added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, StandardColumnsXEle.Elements().ToList()));
                            foreach (XElement masterColumnEle in StandardColumnsXEle.Elements())
                            {
                                // Only columns that have child elements and define a column or row
                                // colour are kept. btnView_Click later uses them to style rows and
                                // cells.
                                if ((masterColumnEle.Element("ColumnColor") != null || masterColumnEle.Element("RowColor") != null) && masterColumnEle.HasElements)
                                {
                                    colorsColumnXEle.Add(masterColumnEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element gets the same default columns as a
                            // missing configuration. The first Elements() reaches StandardColumns
                            // and the second reaches its Column entries.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }

                    }
                    else if (configEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        var FormulaColumnXEle = configXEle.Element("FormulaColumn");
                        // A childless FormulaColumn element is ignored and FormulaEle stays null.
                        if (FormulaColumnXEle != null && FormulaColumnXEle.HasElements)
                        {
                            FormulaEle = FormulaColumnXEle;
                        }
                    }
                    else if (configEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Inside GroupByData, only GroupByKeys and GroupByValues are read. Any
                        // other child is skipped, and a repeated child replaces the earlier list.
                        foreach (XElement grpEle in configEle.Elements())
                        {
                            if (grpEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(grpEle);
                            }
                            else if (grpEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(grpEle);
                            }
                        }

                    }
                    else if (configEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(configEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        #endregion
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are applied before the date check, so they are set even when no
            // data is loaded.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);

            // Both date strings from the summary data must be non-empty. Otherwise the else branch
            // tells the user which date is missing.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                int opMenuItemId = 0;
                // The operation menu id sent to the database is the stock ledger report's id, and
                // MenuItemId carries this report's own id. Both are sent as integers.
                var rptOpMenuItemIdAsEnum = MenuItemId.StockLedgerReport;
                opMenuItemId = Convert.ToInt32(rptOpMenuItemIdAsEnum);
                XElement inputXEle = new XElement("ReportData");
                XElement optionsXEle = new XElement("Options",
                              new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
                              new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd),
                              new XAttribute("OpMenuItemId", opMenuItemId),
                              new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.StockInOutReportUC)),
                              new XAttribute("UserId", LoginUserSession._userId)
                              );
                inputXEle.Add(optionsXEle);
                // The request is a ReportData element with one Options child that holds the dates,
                // both menu ids and the logged-in user id. It goes to the stored procedure in View
                // mode, and the reply is XML text.
                string RetValueFromDB = dch.GetResultFromDataBase(SPName.SPFINSTOCKINANDOUTREPORTS.ToString(), inputXEle, TransType.View.ToString());

                if (!string.IsNullOrEmpty(RetValueFromDB))
                {
                    XElement xDataEle = XElement.Parse(RetValueFromDB);
                    // Row objects are built from the reply together with the formula
                    // configuration.
                    List<StockInOutReportData> Result = _viewModel.GetReportDataList(xDataEle, FormulaEle);
                    if (conditionsList.Count > 0)
                    {
                        // Filtering happens before grouping, so grouped totals include only the
                        // rows that pass the configured conditions.
                        Result = gbh.GetConditionsDataList(Result, conditionsList).Cast<StockInOutReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // An empty StockInOutReportData instance is handed to the grouping helper,
                        // and the result is cast back to the report row type.
                        Result = gbh.GroupingTheGivenListByUsingKeysAndValues(Result, keysList, valuesList, new StockInOutReportData()).Cast<StockInOutReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // The trailing ToList forces the lazy Select to run, which applies the
                        // formula to each row in place. The list it produces is discarded.
                        Result.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    classList = Result;
                    // The source is cleared before the new list is assigned, so the grid drops its
                    // old binding before it receives the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // An empty result leaves the grid with no rows, because the helper only sets
                    // ItemsSource to null.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty reply resets the view model and the summary panel binding, and
                    // clears the grid and the row list.
                    ClearReportData();
                }
            }
            else
            {
                // The message is chosen from the date pickers themselves. If neither has a date,
                // both are requested. If only From is set, To is requested. Otherwise From is
                // requested.
                if (dpFromDate.SelectedDate.HasValue == false && dpToDate.SelectedDate.HasValue == false)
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
        }

        /// <summary>
        /// Builds the built-in column layout with 31 columns, RNo 0 to 30. Product and Branch are
        /// visible and text columns 2 to 15 start hidden. The opening, received, issued,
        /// transfer-in and closing groups each have a visible quantity, rate and value column, with
        /// totals and group sums switched on for quantities and values only. TypeId values come
        /// from MstTypeId converted to integers. The string is parsed on every call, so each caller
        /// gets its own new tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string Column = "<ReportConfigurationData> " +
                            "<StandardColumns>" +
                                "<Column RNo='0' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' />" +
                                "<Column RNo='1' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' />" +
                                "<Column RNo='2' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + "' />" +
                                "<Column RNo='3' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "' />" +
                                "<Column RNo='4' Binding='ProductGroup' ColumnName='Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='5' Binding='ProductAlias' ColumnName='Product Alias' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='6' Binding='Code' ColumnName='Code' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Product).ToString() + "'/>" +
                                "<Column RNo='7' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Product).ToString() + "'/>" +
                                "<Column RNo='8' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                "<Column RNo='9' Binding='ProductBrand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='10' Binding='ProductCategory' ColumnName='Category' Caption='' DataType='Text' Width='180' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='11' Binding='ProductSubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='12' Binding='ProductType' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='13' Binding='ProductSubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='180' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='14' Binding='ProductStyle' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='15' Binding='ProductVariant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='16' Binding='OpeningQty' ColumnName='Opening Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                "<Column RNo='17' Binding='OpeningRate' ColumnName='Opening Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='18' Binding='OpeningValue' ColumnName='Opening Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='19' Binding='InputQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                "<Column RNo='20' Binding='InputRate' ColumnName='Received Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='21' Binding='InputValue' ColumnName='Received Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='22' Binding='OutputQty' ColumnName='Issued Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                "<Column RNo='23' Binding='OutputRate' ColumnName='Issued Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='24' Binding='OutputValue' ColumnName='Issued Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='25' Binding='TransferInQty' ColumnName='TransferIn Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                "<Column RNo='26' Binding='TransferInRate' ColumnName='TransferIn Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='27' Binding='TransferInValue' ColumnName='TransferIn Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='28' Binding='ClosingQty' ColumnName='Closing Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                                "<Column RNo='29' Binding='ClosingRate' ColumnName='Closing Rate' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                "<Column RNo='30' Binding='ClosingValue' ColumnName='Closing Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                            "</StandardColumns>" +
                           "</ReportConfigurationData>  ";
            return XElement.Parse(Column);
        }

        public int ReportID { get; set; }

        /// <summary>
        /// Always reports option value 1.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        #region IReport Members

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens the print designer in Designing mode for this menu item, with three empty report
        /// row instances as sample objects.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Designing.ToString());
            pdh.PrintDesignProcess(new StockInOutReportData(), new StockInOutReportData(), new StockInOutReportData(), PrintMode.Designing.ToString());
        }

        public bool PrintReport()
        {
            // Printing uses the built-in column layout together with the configured one, which may
            // be null, plus the formula element and the current summary data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Exports the grid with its header and summary values, using the menu item name as the
            // report title.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// The xele argument is not used. Emailing uses the same inputs as the export.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// The grid's current layout is saved against this menu item with the built-in column list
        /// as reference, and the method always returns true.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cth = new ConfigHelperForTrans();
            cth.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Both date pickers are set to the current date before the data and the summary binding
        /// are reset.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();

        }
        /// <summary>
        /// A new view model replaces the summary data, so the options panel is rebound to fresh
        /// values. The grid and the cached row list are emptied.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new StockInOutReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot uses the user-required columns merged with the built-in layout, not the
            // configured StandardColumns, together with the rows currently in the grid.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // The chart gets the same merged columns as the pivot, plus an empty row instance for
            // the helper.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new StockInOutReportData());
        }
        #endregion

        #endregion
    }
}
