/*
 * Day book report screen. At construction it reads the menu item's saved report configuration and
 * sets up the grid columns, color rules, formula, grouping and conditions; wherever a piece is
 * missing it falls back to a built-in set of default columns. When View is clicked it applies row
 * and cell styles and sends the date range, four voucher menu ids and the user id to the day book
 * stored procedure. It then computes currency-converted amounts, filters by conditions, groups,
 * evaluates formulas and binds the grid. Print, export, email, pivot and chart work through
 * ConfigurationHelper, using the fields filled during construction.
 */
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia.ReportsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using RalbeFen.Helpers;

namespace RalbeFen.Reports
{
    /// <summary>
    /// Interaction logic for DayBookReportUC.xaml
    /// </summary>
    public partial class DayBookReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened for; supplies the menu item id, the name used on
        /// export, and the key for loading saved configuration.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Holds the configured columns that carry a ColumnColor or RowColor child.
        /// ApplyingConfiguration replaces this initial element with a new "Columns" element, and
        /// btnView_Click passes it on for row and cell styling.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        #region Private Variables
        int _menuItemId;
        DayBookReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        List<DayBookReportData> classList;
        ConfigurationHelper ch;
        MSGHelper msh;
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn element with children;
        /// when set, each loaded row gets formula values and the element is passed to print,
        /// export, email, pivot and chart.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Grouping only runs when valuesList is non-empty, so a configuration with keys but no
        /// values leaves rows ungrouped.
        /// </summary>
        List<string> keysList = new List<string>();
        List<string> valuesList = new List<string>();
        /// <summary>
        /// Starts empty, so rows are filtered only when the configuration contains a Conditions
        /// element that yields at least one entry.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// StandardColumns element from saved configuration, used for print layouts; it stays null
        /// when the configuration has no StandardColumns.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user requires, merged with either configured or default columns each time
        /// grid, pivot or chart columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        #endregion

        /// <summary>
        /// Order matters here: helpers and userRequiredColumnsList must exist before
        /// ApplyingConfiguration runs, and Tag is assigned afterwards so it refers to the "Columns"
        /// element that method builds rather than the initial field value.
        /// </summary>
        public DayBookReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            tvh = new TrailVersionHelper();
            _menuItemId = _fmData.MenuItemId;

            _viewModel = new DayBookReportViewModel();
            classList = new List<DayBookReportData>();
            // Binds the options panel (date pickers and summary fields) to the view model's
            // summary data, which GetReportValuesWhenViewClick reads the date strings from.
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Rebinds the options panel after configuration has been applied.
            spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += DayBookReportUC_Loaded;

            // The report grid control receives the menu item data through its Tag.
            dynamicReport.Tag = _fmData;
            Tag = colorsColumnXEle;
        }

        private void DayBookReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public DayBookReportUC()
        {
        }

        /// <summary>
        /// Numbers grid rows from 1 rather than 0; for example, the row at index 0 gets the header
        /// "1".
        /// </summary>
        private void dgReport_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads saved configuration and routes each top-level child by name: StandardColumns adds
        /// grid columns and collects colored columns, FormulaColumn sets FormulaEle, GroupByData
        /// fills keysList and valuesList, and Conditions fills conditionsList. In every path the
        /// grid gets columns, from the configuration when a non-empty StandardColumns exists and
        /// otherwise from GetColumnXElementList.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var XElement = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            // Reset before the loop so only columns from the current configuration carry color
            // rules.
            colorsColumnXEle = new XElement("Columns");
            if (XElement != null && XElement.HasElements)
            {
                foreach (var xe in XElement.Elements())
                {
                    if (xe.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so this always reads
                        // that first element even if more than one StandardColumns child exists.
                        var StandardColumns = XElement.Element("StandardColumns");
                        configColumnsListXEle = StandardColumns;

                        if (StandardColumns != null && StandardColumns.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, StandardColumns.Elements().ToList()));

                            foreach (var item in StandardColumns.Elements())
                            {
                                // Only columns that define a column or row color are kept;
                                // btnView_Click hands this set to AssignRowAndCellStyle.
                                if ((item.Element("ColumnColor") != null || item.Element("RowColor") != null) && item.HasElements)
                                {
                                    colorsColumnXEle.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // StandardColumns exists but is empty, so the default columns are used
                            // instead; Elements().Elements() goes from the root to StandardColumns
                            // to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xe.Name.ToString().Equals("FormulaColumn"))
                    {
                        var FormulaColumn = XElement.Element("FormulaColumn");
                        if (FormulaColumn != null && FormulaColumn.HasElements)
                        {
                            FormulaEle = FormulaColumn;
                        }
                    }
                    else if (xe.Name.ToString().Equals("GroupByData"))
                    {
                        // Any other children of GroupByData are ignored; only GroupByKeys and
                        // GroupByValues are read.
                        foreach (var xe2 in xe.Elements())
                        {
                            if (xe2.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xe2);
                            }
                            else if (xe2.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xe2);
                            }
                        }
                    }
                    else if (xe.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xe);
                    }
                }
                // Covers configurations that hold formulas, grouping or conditions but no
                // StandardColumns, so the grid still gets the default columns.
                if (XElement.Element("StandardColumns") == null)
                {
                    dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                }
            }
            else
            {
                // No configuration or an empty one: all settings keep their initial values and
                // only the default columns are added.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default column layout by parsing a fresh XML tree on every call, so each
        /// caller gets its own copy. The root is ReportConfigurationData, containing
        /// StandardColumns with 31 Column elements numbered RNo 0 to 30; callers take
        /// Elements().Elements() to reach the columns. Columns tied to master data get a TypeId
        /// from the MstTypeId enum value. The four amount columns are the only ones with Total,
        /// GroupSum and TotalSum set to 1, and IsHidden='1' marks columns hidden by default.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xml = @" <ReportConfigurationData> <StandardColumns>" +

            @"<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +

            @"<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            @"<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            @"<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            @"<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

            @"<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +

            @"<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + @"' />" +

            @"<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone).ToString() + @"' />" +

            @"<Column RNo='8' Binding='Account' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Account).ToString() + @"'/>" +

            @"<Column RNo='9' Binding='ContraAccount' ColumnName='Contra A/C' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.ContraAccount).ToString() + @"' />" +

            @"<Column RNo='10' Binding='Debit' ColumnName='Debit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

            @"<Column RNo='11' Binding='DebitInCC' ColumnName='Debit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

            @"<Column RNo='12' Binding='Credit' ColumnName='Credit' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +

            @"<Column RNo='13' Binding='CreditInCC' ColumnName='Credit In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +

            @"<Column RNo='14' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + @"'/>" +

            @"<Column RNo='15' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + @"'/>" +

            @"<Column RNo='16' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TaxClass).ToString() + @"'/>" +

            @"<Column RNo='17' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList).ToString() + @"'/>" +

            @"<Column RNo='18' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType).ToString() + @"'/>" +

            @"<Column RNo='19' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Agent).ToString() + @"'/>" +

            @"<Column RNo='20' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Transporter).ToString() + @"'/>" +

            @"<Column RNo='21' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive).ToString() + @"'/>" +

            @"<Column RNo='22' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            @"<Column RNo='23' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            @"<Column RNo='24' Binding='LRNo' ColumnName='LR No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            @"<Column RNo='25' Binding='LRDate' ColumnName='LR Date' Caption='' DataType='Date' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            @"<Column RNo='26' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            @"<Column RNo='27' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            @"<Column RNo='28' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            @"<Column RNo='29' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            @"<Column RNo='30' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +

            @"</StandardColumns> </ReportConfigurationData> ";

            return XElement.Parse(xml);
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are applied before the data is loaded, using the color columns collected
            // during configuration.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        public XElement GetReportFilterXElement(string fromDate, string toDate)
        {
            // Produces a filter of the form <ReportData><Options FromDate=... ToDate=...
            // PVMenuItemId=... PRMenuItemId=... SIMenuItemId=... SRMenuItemId=...
            // UserId=.../></ReportData>. The dates are inserted as given, and the caller passes
            // them as yyyyMMdd strings.
            XElement xelement = new XElement("ReportData",
                                    new XElement("Options",
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate),
                                        new XAttribute("PVMenuItemId", Convert.ToInt32(MenuItemId.PaymentVoucher)),
                                        new XAttribute("PRMenuItemId", Convert.ToInt32(MenuItemId.ReceiptVoucher)),
                                        new XAttribute("SIMenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice)),
                                        new XAttribute("SRMenuItemId", Convert.ToInt32(MenuItemId.SalesReturn)),
                                        new XAttribute("UserId", LoginUserSession._userId)
                                        )
                                    );
            return xelement;
        }
 
        /// <summary>
        /// Loads and shapes report rows. It fetches by date range, derives the converted amounts,
        /// applies conditions, then grouping, then formulas, and binds the result. If the fetch
        /// returns no rows, ClearReport resets the dates to today.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both date strings must be non-empty before anything is fetched; otherwise the date
            // pickers decide which message to show.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement reportFilter = GetReportFilterXElement(_viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // The stored procedure name and transaction type come from enum names, and an
                // empty DayBookReportData instance is passed as the row type to map results into.
                List<DayBookReportData> _classList = dch.GetReportDataList(SPName.GetDayBookReport.ToString(), reportFilter, TransType.DayBookReport.ToString(), new DayBookReportData()).Cast<DayBookReportData>().ToList();
                if (_classList != null && _classList.Count > 0)
                {
                    // Select mutates each row in place, and ToList forces the deferred query to
                    // run; without it no amounts would be computed. Example: Debit 100 with
                    // ExchangeRate 2 gives DebitInCC 200.
                    _classList.Select(x =>
                    {
                        x.DebitInCC = x.Debit * x.ExchangeRate;
                        x.CreditInCC = x.Credit * x.ExchangeRate;
                        return x;
                    }).ToList();

                    if (conditionsList.Count > 0)
                    {
                        // Conditions run before grouping, so grouped totals only include rows that
                        // passed the conditions.
                        _classList = new ReportConfigGroupByHelper().GetConditionsDataList(_classList, conditionsList).Cast<DayBookReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping replaces the row list with grouped DayBookReportData rows built
                        // from keysList and valuesList.
                        _classList = gbh.GroupingTheGivenListByUsingKeysAndValues(_classList, keysList, valuesList, new DayBookReportData()).Cast<DayBookReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // Formulas are evaluated after grouping, so they see grouped values;
                        // ToList again forces the in-place update.
                        _classList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = _classList;
                    // Clearing ItemsSource first makes the grid drop the previous source before
                    // binding the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The list can become empty here when conditions filter out every row; in that
                    // case the grid source is cleared but the date pickers are kept.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    ClearReport();
                }
            }
            else
            {
                // Messages depend on the picker selections rather than the summary strings, so if
                // both pickers have a date while a string is empty, no message is shown.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
                else if (dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
            }
        }



        public int ReportID { get; set; }

        /// <summary>
        /// Tells the report host to use the vertical layout for this report.
        /// </summary>
        public int ReportOptions()
        {
            return (int)ReportOption.Vertical;
        }
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // Opens print design in Print mode, with three empty DayBookReportData instances as
            // the data shapes.
            NewPrintDesignHelper print = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Print.ToString());
            print.PrintDesignProcess(new DayBookReportData(), new DayBookReportData(), new DayBookReportData(), ValdaVio.PrintMode.Print.ToString());
        }
        public bool PrintReport()
        {
            // Passes both the default column list and configColumnsListXEle, which is null when
            // the configuration has no StandardColumns, along with the formula and summary
            // options.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        public string ExportReport()
        {
            // Exports the grid with header and summary values, using the menu item name for the
            // output.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// The xele argument is not passed on; the email is built from the grid, default columns,
        /// formula and summary data.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Saves the grid's current layout against the default column list and always reports
        /// success.
        /// </summary>
        public bool SaveConfigSettings()
        {
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport,
                    GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }
        
        /// <summary>
        /// Resets both date pickers to the current date and time, then discards loaded data and
        /// summary values.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = System.DateTime.Now;
            dpToDate.SelectedDate = System.DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// A new view model gives fresh summary data, so the options panel is rebound to it.
        /// Clearing classList empties the same list the grid was last bound to.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DayBookReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Only clears the grid source; no row is added and the view model is left unchanged.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }


        #region Pivot And Chart

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot columns come from the user-required columns merged with the default columns,
            // not from the configured StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport,
                _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }


        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Works like pivot, and also passes an empty DayBookReportData instance as the row
            // type for the chart.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport,
                _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DayBookReportData());
        }

        #endregion
    }
}
