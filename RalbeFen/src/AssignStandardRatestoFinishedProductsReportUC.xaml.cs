/*
 * A date-range report control that fetches rows from a stored procedure and applies saved report
 * configuration before showing them in a grid. The constructor reads that configuration: it sets
 * the grid columns and fills the formula, condition and group-by fields. A View click then takes
 * the fetched rows through currency conversion, formula evaluation, condition filtering and
 * grouping, in that order. The result is bound to the grid and kept in classList, which printing
 * reads. The IReport members, together with the pivot, chart and export handlers, pass the grid,
 * the summary data and the column definitions from GetColumnXElementList to the helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using TalleTor.Rules;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

using PrivoLia.ProductionModels;

using GarlaRex.Helpers;
using GarlaRex;

using ValdaVio;


using System.Xml.Linq;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AssignStandardRatestoFinishedProductsReportUC.xaml
    /// </summary>
    public partial class AssignStandardRatestoFinishedProductsReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this report was opened from; it is the key for configuration lookup and is
        /// stored in the grid's Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        ProductionProductionReportViewModel _viewModel;
        /// <summary>
        /// Created empty here and not read again in this control.
        /// </summary>
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows from the last successful View, after all processing; printing refuses to run while
        /// this is empty.
        /// </summary>
        List<ProductionProductionReportData> classList;

        ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn element with children;
        /// when null, the formula step of View is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values taken from the configuration; grouping happens only when
        /// valuesList has at least one entry.
        /// </summary>
        List<string> keysList, valuesList;
        List<PrivoLia.ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when none was found; the print paths pass it
        /// beside the default columns.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// User-chosen columns; they are merged with the configured or default columns whenever the
        /// grid, pivot or chart columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        DataConnHelper dch;
        MSGHelper msh;

        public AssignStandardRatestoFinishedProductsReportUC(LandevelMenuItemData fmData)
        {
            // InitializeComponent must come first, because the named controls (dynamicReport,
            // spOptions, date pickers) exist only after it runs.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionProductionReportViewModel();
            classList = new List<ProductionProductionReportData>();

            filterDict = new Dictionary<string, string>();


            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<PrivoLia.ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            
            // Loaded before ApplyingConfiguration, which merges this list into every column set it
            // adds to the grid.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // The options panel binds to the view model's summary object, so the dates the user
            // picks end up in the FromDateAsyyyyMMdd/ToDateAsyyyyMMdd values that View checks.
            spOptions.DataContext = _viewModel._summaryData;

            dynamicReport.dgReport.TransactionId = MenuItemId.AssignStandardRatestoFinishedProducts;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            this.Loaded += AssignStandardRatestoFinishedProductsReportUC_Loaded;

            dynamicReport.Tag = _fmData;
        }

        void AssignStandardRatestoFinishedProductsReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }
        public AssignStandardRatestoFinishedProductsReportUC()
        {

        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a 1-based row number in the row header, so the row at index 0 is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #region "Configuration"
        /// <summary>
        /// Reads the stored configuration for this menu item and routes each top-level element by
        /// name. Grid columns are added in only two cases: in the StandardColumns branch, or when
        /// the configuration is null or has no children. In both cases the user-required columns
        /// are merged with either the configured columns or the default ones.
        /// </summary>
        private void ApplyingConfiguration()
        {

            XElement configDataXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (configDataXEle != null && configDataXEle.HasElements)
            {
                foreach (var ie in configDataXEle.Elements())
                {
                    if (ie.Name.ToString().Equals("StandardColumns"))
                    {
                        // Re-fetches the first StandardColumns child by name rather than using ie;
                        // the same element is also kept for printing.
                        XElement columnsXEle2 = configDataXEle.Element("StandardColumns");
                        configColumnsListXEle = columnsXEle2;
                        if (columnsXEle2 != null && columnsXEle2.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (columnsXEle2.Elements()).ToList()));
                        }
                        else
                        {
                            // StandardColumns is present but empty, so the defaults are used
                            // instead; Elements().Elements() goes from the root through
                            // StandardColumns to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements()).Elements().ToList()));
                        }
                    }
                    else if (ie.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEle = configDataXEle.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            FormulaEle = formulaXEle;
                        }
                    }
                    else if (ie.Name.ToString().Equals("GroupByData"))
                    {
                        // Each child is matched by name, so GroupByKeys and GroupByValues may come
                        // in either order; a missing one leaves that list as it was created in the
                        // constructor.
                        foreach (var ie2 in ie.Elements())
                        {
                            if (ie2.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(ie2);
                            }
                            else if (ie2.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(ie2);
                            }
                        }
                    }
                    else if (ie.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(ie);
                    }
                }
            }
            else
            {
                // No usable configuration at all: the grid gets the default columns plus the
                // user-required ones.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements()).Elements().ToList()));
            }
        }
        #endregion

        #region "Events"
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();            
        }
        #endregion        
        #region "Methods"
        private void GetReportValuesWhenViewClick()
        {
            // Both formatted dates must be non-empty before any data is fetched; otherwise the
            // else branch picks a message.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // Builds the filter XML from the report's menu id and the two date strings.
                XElement xele =_viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.AssignStandardRatestoFinishedProducts),_viewModel._summaryData.FromDateAsyyyyMMdd,_viewModel._summaryData.ToDateAsyyyyMMdd);
                string Currency = string.Empty;
                // The stored procedure result is cast to List<object> and each item to the row
                // type. A null or empty result goes to ClearReportData.
                List<ProductionProductionReportData> list = ((List<object>)dch.GetReportDataList(SPName.SPForReports.ToString(), xele, TransType.DevExpReport.ToString(), new ProductionProductionReportData())).Cast<ProductionProductionReportData>().ToList();
                if (list != null && list.Count > 0)
                {
                    if (LoginUserOptions.RequiredCurrencyCalculations)
                    {
                        // Select with ToList forces the lambda to run, so each row's GrossInCC is
                        // set in place as Gross times ExchangeRate; for example, Gross 200 and
                        // rate 1.5 give 300.
                        list.Select(x => { x.GrossInCC = x.Gross * x.ExchangeRate; return x; }).ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Evaluates the configured formula columns on each row in place, before
                        // conditions and grouping, so those later steps see the computed values.
                        list.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }

                    if (conditionsList.Count > 0)
                    {
                        // Replaces the list with the rows the configured conditions keep; this can
                        // leave zero rows.
                        list = ((List<object>)gbh.GetConditionsDataList(list, conditionsList)).Cast<ProductionProductionReportData>().ToList();
                    }

                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Grouping needs keysList to be non-null but not non-empty; the grouped
                        // result replaces the row list.
                        list =((List<object>)gbh.GroupingTheGivenListByUsingKeysAndValues(list, keysList, valuesList, new ProductionProductionReportData())).Cast<ProductionProductionReportData>().ToList();
                    }
                    classList = list;
                    // Clearing ItemsSource before assigning makes the grid drop its old rows and
                    // bind again to the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Rebuilds the summary values from the final rows, using the default column
                    // definitions and any formula element.
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
                    if (classList.Count == 0)
                    {
                        // Filtering removed every row, so the grid shows a single blank row
                        // instead of an empty body; classList itself stays empty.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    ClearReportData();
                }
            }
            else
            {
                // Chosen from the pickers rather than the strings: with neither date set, both are
                // asked for; with only From set, To is asked for; otherwise From is asked for.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue) { msh.MessageBox(MessageType.Error, "Please Select From Date and To Date."); }
                else if (dpFromDate.SelectedDate.HasValue) { msh.MessageBox(MessageType.Error, "Please Select To Date."); }
                else { msh.MessageBox(MessageType.Error, "Please Select From Date."); }
            }
        }
        #endregion
        #region IReport Members
        public int ReportID { get; set; }
        /// <summary>
        /// <para>Print Report = 1</para>
        /// <para>Print Design = 2</para>
        /// <para>View Report = 4</para>
        /// <para>Export Report = 8</para>
        /// <para>Refresh Report = 16</para>
        /// <para>Save Configuration = 32</para>
        /// </summary>
        /// <returns></returns>
        public int ReportOptions()
        {
            // Only the Print Report flag is offered; the listed values are powers of two, so a
            // combination such as 1 + 4 = 5 would add View Report.
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper pr = new NewPrintDesignHelper(_menuItemId, PrintMode.Page.ToString());
            // The same empty row object type is passed three times, which gives the print designer
            // the report's row shape with no data.
            pr.PrintDesignProcess(new ProductionProductionReportData(), new ProductionProductionReportData(), new ProductionProductionReportData(), PrintMode.Page.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        /// <summary>
        /// Printing works from classList, so it needs a View that produced rows. With classList
        /// null or empty, it shows an error and returns false.
        /// </summary>
        private bool PrintMechanism()
        {
            bool ss = false;
            NewPrintHelper pnewh = new NewPrintHelper(_menuItemId);

            if (classList != null && classList.Count > 0)
            {
                // Merges the saved column layout (which may be null) with the defaults to decide
                // which columns get printed.
                List<PrivoLia.ReportColumnsData> lstReportcolumns = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());
                ss = pnewh.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, lstReportcolumns,spOptions);
            }
            else { msh.MessageBox(MessageType.Error, "Please Select Body."); }


            return ss;
        }
        
        public string ExportReport()
        {
            // Export uses the grid, the view model's summary source, the default column
            // definitions and the menu item name for the file header.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData,spOptions);
        }
        
        public bool EmailReport(XElement xele)
        {
            // Does the same as ExportReport and also sends the file by email; the xele argument is
            // not passed on.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData,spOptions);
        }
        
        public bool SaveConfigSettings()
        {
            RalbeFen.Helpers.ConfigHelperForTrans chft =new RalbeFen.Helpers.ConfigHelperForTrans();
            // Stores the grid's current layout as this menu item's configuration; the result is
            // reported as true whatever happens inside.
            chft.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {

        }
        public void ClearReport()
        {
            // Resets both pickers to the current date before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Replaces the view model rather than clearing it, so spOptions and the grid must be
        /// rebound to the new objects. Without that they would keep showing the old summary.
        /// Clearing classList makes printing refuse until the next View.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProductionProductionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            classList.Clear();
        }
        #endregion
        #region "Methods"
        /// <summary>
        /// Default column definitions for the report. The XML is parsed again on each call, so
        /// every caller gets a separate XElement and changes made by one do not reach another.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // TypeId values come from MstTypeId enum members converted to int. Qty, Gross and
            // GrossInCC are the only columns marked Total='1'.
            string xmlData = "<ReportConfigurationData> " +
                "<StandardColumns>" +
                "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +
                "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='2' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" +
                Convert.ToInt32(MstTypeId.BranchNames).ToString() + "' />" +
                "<Column RNo='3' Binding='Currency' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +
                Convert.ToInt32(MstTypeId.CurrencyTypes).ToString() + "' />" +
                "<Column RNo='4' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +
                Convert.ToInt32(MstTypeId.ExchangeRateType).ToString() + "' />" +
                "<Column RNo='5' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='120' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='6' Binding='Plant' ColumnName='Plant' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +
                Convert.ToInt32(MstTypeId.Plants).ToString() + "' />" +
                "<Column RNo='7' Binding='LRDate' ColumnName='Effective From' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='8' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +
                Convert.ToInt32(MstTypeId.WholePriceList).ToString() + "' />" +
                "<Column RNo='9' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +
                Convert.ToInt32(MstTypeId.VoucherTypes).ToString() + "' />" +
                "<Column RNo='10' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +
                Convert.ToInt32(MstTypeId.ExecutiveNames).ToString() + "' />" +
                "<Column RNo='11' Binding='FinishedProduct' ColumnName='Finished Product' Caption='' DataType='Text' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +
                Convert.ToInt32(MstTypeId.FinishedProducts).ToString() + "' />" +
                "<Column RNo='12' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='13' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

                "<Column RNo='15' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='17' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
                "<Column RNo='18' Binding='Grade' ColumnName='Grade' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='19' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" +
                Convert.ToInt32(MstTypeId.Units).ToString() + "' />" +
                "<Column RNo='20' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3'/>" +
                "<Column RNo='21' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='22' Binding='Gross' ColumnName='FG Cost' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3'/>" +
                "<Column RNo='23' Binding='GrossInCC' ColumnName='FG Cost In CC' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='3'/>" +
                "<Column RNo='24' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "</StandardColumns>" + 
                "</ReportConfigurationData>  ";
            // Parsing throws if the concatenated markup is malformed, so any edit to the column
            // strings must keep the XML valid.
            return XElement.Parse(xmlData);
        }
        /// <summary>
        /// Binds a list holding one new, empty row, so the grid keeps a visible body when filtering
        /// leaves no data.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            List<ProductionProductionReportData> LstBillDiscounts = new List<ProductionProductionReportData>();
            LstBillDiscounts.Add(new ProductionProductionReportData());
            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = LstBillDiscounts;
        }
        #endregion
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot is built from the default columns merged with the user-required ones, not from
            // the saved StandardColumns layout.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements()).Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart uses the same column set as Pivot, plus an empty row object that gives the row
            // type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, (GetColumnXElementList().Elements()).Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionProductionReportData());
        }

        #region Post Data from Devexpress to HTML

        public bool AdvPrintReport()
        {
            // Advanced print gets the whole dynamicReport control along with both the default and
            // the saved column definitions and the options panel.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        #endregion
    }
}
