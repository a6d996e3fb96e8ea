/*
 * A WPF report control that implements IReport and shows a date-ranged listing report in a
 * DevExpress grid. The constructor loads the user's required columns and then the saved report
 * configuration. The configuration sets the grid columns (from the saved layout or from the
 * built-in default column XML) and caches formula, group-by and condition settings in fields. On
 * View, the date range is checked, rows come from a stored procedure, and they are adjusted,
 * filtered, grouped and run through the formulas before binding. Print, export, email, pivot,
 * chart and layout saving all pass the grid, the summary data and the column XML to the
 * configuration helper in ch.
 */
using PrivoLia.ReportsModel;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor.Constants;
using DevExpress.Xpf.Grid;

namespace RalbeFen
{
    public partial class CloseJobworkPlanningInReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item data passed to the constructor. It supplies the menu id and name used by
        /// print, export and email, and is stored in dynamicReport.Tag.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId = 0;
        /// <summary>
        /// Holds _summaryData, which spOptions is bound to and which supplies the date strings read
        /// on View. ClearReportData replaces the whole view model.
        /// </summary>
        PurchaseListingReportViewModel _viewModel;
        /// <summary>
        /// Part of IReport; nothing in this control reads it.
        /// </summary>
        public int ReportID { get; set; }
        Dictionary<string, string> filterDict = null;
        /// <summary>
        /// Rows last bound to the grid. PrintMechanism prints these and warns when the list is null
        /// or empty.
        /// </summary>
        List<PurchaseListingReportData> classList = null;
        GarlaRex.Helpers.ConfigurationHelper ch = null;
        /// <summary>
        /// Set only when the saved configuration has a FormulaColumn element with children. While
        /// it stays null, the formula step on View is skipped.
        /// </summary>
        XElement FormulaEle = null;
        /// <summary>
        /// Group-by keys and values. Grouping runs only when keysList is non-null and valuesList
        /// has at least one entry, so the empty defaults turn grouping off.
        /// </summary>
        List<string> keysList = null;
        List<string> valuesList = null;
        /// <summary>
        /// Starts empty, so the conditions step on View is skipped unless the configuration
        /// supplies conditions.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = null;
        /// <summary>
        /// The saved StandardColumns element. It stays null when the configuration has none, and is
        /// passed to the print helpers next to the default column XML.
        /// </summary>
        XElement configColumnsListXEle = null;
        GarlaRex.Helpers.ReportConfigGroupByHelper gbh = null;
        PrivoLia.TrailVersionHelper tvh;
        /// <summary>
        /// Loaded once in the constructor. It must be filled before ApplyingConfiguration, which
        /// merges it into every column list it builds.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        TalleTor.Helpers.DataConnHelper dch = null;
        GarlaRex.MSGHelper msh;
        /// <summary>
        /// The order matters here: the helpers and default lists must exist before
        /// ApplyingConfiguration, because that call uses ch and gbh and may overwrite the list
        /// fields.
        /// </summary>
        public CloseJobworkPlanningInReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new TalleTor.Helpers.DataConnHelper();
            tvh = new PrivoLia.TrailVersionHelper();
            _viewModel = new PurchaseListingReportViewModel();
            classList = new List<PurchaseListingReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            gbh = new GarlaRex.Helpers.ReportConfigGroupByHelper();
            msh = default(GarlaRex.MSGHelper);
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // Binds the options panel to the same _summaryData object whose from/to date strings
            // GetReportValuesWhenViewClick checks.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;
        }
        /// <summary>
        /// This constructor does not call InitializeComponent or create any helper or list, so
        /// members that touch the grid or the helpers need the other constructor.
        /// </summary>
        public CloseJobworkPlanningInReportUC()
        {
        }
        /// <summary>
        /// Row headers count from 1: the row at index 0 shows "1", the row at index 4 shows "5".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// When Enter is pressed and the grid's static enterKeyChecked flag is set, the flag is
        /// cleared and focus returns to the grid's ReportTextBox.
        /// </summary>
        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew rdgc = null;
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        rdgc = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }
        /// <summary>
        /// Walks the top-level configuration elements and handles each recognised name. When the
        /// configuration is missing or has no children, the default columns are added. When it has
        /// children but no StandardColumns element, no columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            var configData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (configData != null && configData.HasElements)
            {
                foreach (var item in configData.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        var standColsConfig = configData.Element("StandardColumns");
                        configColumnsListXEle = standColsConfig;
                        if (standColsConfig != null && standColsConfig.HasElements)
                        {
                            // Merges the user-required columns with the saved column elements
                            // before building the grid columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standColsConfig.Elements().ToList()));
                        }
                        else
                        {
                            // StandardColumns is present but empty, so the default layout is used.
                            // Elements().Elements() steps from the root through StandardColumns
                            // down to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        var element = configData.Element("FormulaColumn");
                        if (element != null && element.HasElements)
                        {
                            FormulaEle = element;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // Within GroupByData, only the GroupByKeys and GroupByValues children are
                        // read. Any other child is ignored.
                        foreach (var item1 in item.Elements())
                        {
                            if (item1.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(item1);
                            }
                            else if (item1.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(item1);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
            // Runs whether or not a configuration was found, after the columns have been added.
            EnableQtyToPrintToEditMode();
        }
        /// <summary>
        /// Casts every grid column to DevExpGridTextColumn and makes any column bound to the "Qty"
        /// field editable. The other columns keep their read-only setting.
        /// </summary>
        private void EnableQtyToPrintToEditMode()
        {
            foreach (DevExpGridTextColumn column in dynamicReport.dgReport.Columns)
            {
                if (column.FieldName == "Qty")
                {
                    column.ReadOnly = false;
                }
            }
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Runs the View pipeline in a fixed order: fetch, copy quantity, currency conversion,
        /// conditions, grouping, formulas, then bind.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both the from and to date strings must be non-empty. Otherwise a warning names the
            // missing date.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Builds the filter XML from this report's menu item id and the yyyyMMdd date
                // range.
                XElement reportFilterXele = _viewModel.GetReportFilterXElement(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.CloseJobWorkPlanninginreport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string xele = string.Empty;
                // Fetches rows through the listing stored procedure. The new
                // PurchaseListingReportData instance tells the helper which row type to build, and
                // the result is cast back to that type.
                List<PurchaseListingReportData> reportData = dch.GetReportDataList(TalleTor.LandevelEnums.SPName.p_rpt_LoadListingReport.ToString(), reportFilterXele,
                    TalleTor.LandevelEnums.TransType.PurchaseListingReport.ToString(),
                    new PurchaseListingReportData()).Cast<PurchaseListingReportData>().ToList();
                if (reportData != null && reportData.Count > 0)
                {
                    // Select(...).ToList() is used only to change each row in place. ToList forces
                    // the lazy Select to run, and without it no row would change.
                    reportData.Select(x =>
                    {
                        // Keeps the fetched Qty in TransQty before conditions, grouping or
                        // formulas touch the rows.
                        x.TransQty = x.Qty;
                        return x;
                    }).ToList();
                    // Converts each amount by the row's exchange rate. For example, Gross 200 with
                    // ExchangeRate 1.5 gives GrossInCC 300, and VAT 20 gives VATInCC 30.
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        reportData.Select(x =>
                        {
                            x.GrossInCC = x.Gross * x.ExchangeRate;
                            x.VATInCC = x.VAT * x.ExchangeRate;
                            x.DiscInCC = x.Disc * x.ExchangeRate;
                            x.NetInCC = x.Net * x.ExchangeRate;
                            x.EdCessInCC = x.EdCess * x.ExchangeRate;
                            x.SHEdCessInCC = x.SHEdCess * x.ExchangeRate;
                            x.STInCC = x.ST * x.ExchangeRate;
                            return x;
                        }).ToList();
                    }
                    // Conditions are applied before grouping, so grouping works on the conditioned
                    // list.
                    if (conditionsList.Count > 0)
                    {
                        reportData = gbh.GetConditionsDataList(reportData, conditionsList).Cast<PurchaseListingReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // The result replaces reportData, so the formulas below run on the grouped
                        // rows.
                        reportData = gbh.GroupingTheGivenListByUsingKeysAndValues(reportData, keysList, valuesList, new PurchaseListingReportData()).Cast<PurchaseListingReportData>().ToList();
                    }
                    // Formulas are applied per row last, after grouping, by changing each row in
                    // place.
                    if (FormulaEle != null)
                    {
                        reportData.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = reportData;
                    // Setting the source to null first makes the grid rebind even when the new
                    // list is the same object as before.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can leave an empty list even though the fetch
                    // returned rows.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // When the fetch returns nothing, the summary and the grid are reset instead
                    // of binding an empty list.
                    ClearReportData();
                }
            }
            else
            {
                // These checks read the date pickers, not the summary strings. No dates gives one
                // message, a from date only asks for the to date, and any other case asks for the
                // from date.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select From Date.");
                }
            }
        }
        /// <summary>
        /// The built-in column layout, used when no saved layout exists and always by print,
        /// export, pivot and chart. Columns with IsHidden='1' start hidden, and only RaisedQty and
        /// PendingQty have Total, GroupSum and TotalSum set to '1'.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xmlString =
                "<ReportConfigurationData> " +
                    "<StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                            "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + (int)TalleTor.LandevelEnums.MstTypeId.Branch + "' />" +
                            "<Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (int)TalleTor.LandevelEnums.MstTypeId.Currency + "' />" +
                            "<Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (int)TalleTor.LandevelEnums.MstTypeId.ExchangeRateType + "' />" +
                            "<Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                            "<Column RNo='6' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (int)TalleTor.LandevelEnums.MstTypeId.Ledger + "'/>" +
                            "<Column RNo='7' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (int)TalleTor.LandevelEnums.MstTypeId.ChallanType + "'/>" +
                            "<Column RNo='8' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (int)TalleTor.LandevelEnums.MstTypeId.Executive + "' />" +
                            "<Column RNo='9' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='10' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='11' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='12' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                            "<Column RNo='13' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'  />" +
                            "<Column RNo='14' Binding='RaisedQty' ColumnName='Raised Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                            "<Column RNo='15' Binding='PendingQty' ColumnName='SetOff Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                            "<Column RNo='16' Binding='AgainestVoucherNo' ColumnName='P V No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                            "<Column RNo='17' Binding='AgainestVoucherDate' ColumnName='P V Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                            "<Column RNo='18' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + (int)TalleTor.LandevelEnums.MstTypeId.UOM + "' />" +
                            "<Column RNo='19' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                    "</StandardColumns></ReportConfigurationData>  ";
            // A new XElement tree is parsed on every call, so callers never share or change one
            // cached copy.
            return XElement.Parse(xmlString);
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
        /// Opens the print designer for the body section, with three empty row instances as its
        /// data templates.
        /// </summary>
        public void PrintDesign()
        {
            GarlaRex.Helpers.NewPrintDesignHelper pdh = new GarlaRex.Helpers.NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.Body.ToString());
            pdh.PrintDesignProcess(new PurchaseListingReportData(), new PurchaseListingReportData(), new PurchaseListingReportData(), ValdaVio.PrintMode.Body.ToString());
        }
        /// <summary>
        /// Delegates to the shared DevExpress print routine, passing both the saved and the default
        /// column XML together with the formula element.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Prints the bound rows using the visible columns only when rows are loaded. Otherwise it
        /// shows a warning and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool flag = false;
            GarlaRex.Helpers.NewPrintHelper pc = new GarlaRex.Helpers.NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                // Works out the visible columns from the saved StandardColumns, falling back to
                // the default layout.
                List<PrivoLia.ReportColumnsData> visibleColumnsList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                flag = pc.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, visibleColumnsList, spOptions);
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please Select Body.");
            }
            return flag;
        }
        /// <summary>
        /// Exports the grid with its header and summary values, using the menu item name and the
        /// default column XML.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Exports the grid the same way as ExportReport and sends the file by email through the
        /// helper.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName,
                _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Saves the current grid layout against this menu item through ConfigHelperForTrans, and
        /// returns true once that call returns.
        /// </summary>
        public bool SaveConfigSettings()
        {
            var configHelper = new RalbeFen.Helpers.ConfigHelperForTrans();
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }
        /// <summary>
        /// Sets both date pickers to the current date and time, then clears the loaded data.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// A new view model gives an empty summary. spOptions must be rebound to it, or the panel
        /// would stay bound to the old summary object.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new PurchaseListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
        }
        /// <summary>
        /// Only unbinds the grid. classList keeps the last rows, so PrintMechanism can still see
        /// them.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        /// <summary>
        /// The pivot uses the default layout merged with the user-required columns, not the saved
        /// StandardColumns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        /// <summary>
        /// The chart uses the same merged default columns as the pivot, plus an empty row instance
        /// that gives the row type.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PurchaseListingReportData());
        }
        /// <summary>
        /// Advanced printing receives the saved and the default column XML, but not the formula
        /// element.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
