/*
 * Builds and shows a production power consumption listing report in a WPF user control. The
 * constructor reads the saved report configuration to set up grid columns, formula columns,
 * group-by keys and values, and row conditions. Clicking View with both dates set fetches rows
 * from a stored procedure, fills in derived ratios, then applies formulas, conditions and grouping
 * before binding the rows to the grid and summary. classList keeps the rows from the last View and
 * is what printing checks, while _viewModel._summaryData backs the options panel and is replaced
 * on clear. The IReport members pass the grid, the built-in column definition and the saved
 * configuration to helpers for print, export, email, pivot and chart.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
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
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for ProductionPowerConsumptionReportUC.xaml
    /// </summary>
    public partial class ProductionPowerConsumptionReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed in by the caller; it supplies the id and name, is used for every
        /// configuration lookup, and is stored on dynamicReport.Tag.
        /// </summary>
        LandevelMenuItemData _fmData;
        int _menuItemId;
        ProductionPowerConsumptionReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows from the last successful View; PrintMechanism prints only when this list has items,
        /// and ClearReportData empties it.
        /// </summary>
        List<ProductionPowerConsumptionReportData> classList = new List<ProductionPowerConsumptionReportData>();
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Holds the saved FormulaColumn element only when it has children; while null, View skips
        /// the formula step and the helpers receive null.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys from the saved configuration; grouping in View runs only when the matching
        /// values list is non-empty.
        /// </summary>
        List<String> keysList;
        List<String> valuesList;
        /// <summary>
        /// Row conditions from the saved configuration; an empty list skips the filtering step in
        /// View.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; print
        /// helpers combine it with the built-in column list.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        MSGHelper msh;
        /// <summary>
        /// Columns the user has chosen, merged with the standard or built-in columns each time the
        /// grid, pivot or chart columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        public ProductionPowerConsumptionReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new ProductionPowerConsumptionReportViewModel();
            classList = new List<ProductionPowerConsumptionReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // Loaded before ApplyingConfiguration, because every column merge done there takes
            // this list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Adds the grid columns and fills FormulaEle, keysList, valuesList and conditionsList,
            // which View reads later.
            ApplyingConfiguration();
            spOptions.DataContext = this._viewModel._summaryData;

            dynamicReport.dgReport.TransactionId = MenuItemId.PRODUCTIONPOWERCONSUMPTIONREPORT;

           
            // Until View runs, the grid shows the view model's summary data source.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;

            // The attached handler is empty, so loading the control does nothing more.
            this.Loaded += ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded;

            dynamicReport.Tag = this._fmData;



        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a 1-based row number in the header; the row at index 0 is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void ProductionMaterialIndentAgainestProductionOrderReportUC_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Creates an instance without loading the XAML or the configuration; only classList has a
        /// value.
        /// </summary>
        public ProductionPowerConsumptionReportUC()
        {

        }

        #region apply configurations
        private void ApplyingConfiguration()
        {
            // Saved configuration for this menu item; null or childless means the built-in columns
            // are used.
            XElement ele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            if (ele != null && ele.HasElements == true)
            {
                // Each child is matched by name, and children with other names are ignored; if the
                // configuration has children but no StandardColumns child, no columns are added at
                // all.
                foreach (XElement eleC in ele.Elements())
                {
                    if (eleC.Name.ToString().Equals("StandardColumns") == true)
                    {
                        // Reads the first StandardColumns child of the root, not necessarily eleC,
                        // and keeps it for printing even when it is empty.
                        XElement columnsEle = ele.Element("StandardColumns");
                        configColumnsListXEle = columnsEle;

                        if (columnsEle != null && columnsEle.HasElements == true)
                        {

                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsEle.Elements().ToList()));
                        }
                        else
                        {

                            // An empty StandardColumns falls back to the built-in list; root, then
                            // StandardColumns, then its 19 Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (eleC.Name.ToString().Equals("FormulaColumn") == true)
                    {
                        XElement formulasXele = ele.Element("FormulaColumn");
                        if (formulasXele != null && formulasXele.HasElements == true)
                        {
                            FormulaEle = formulasXele;
                        }
                    }
                    else if (eleC.Name.ToString().Equals("GroupByData") == true)
                    {
                        // Only GroupByKeys and GroupByValues children are read; a missing one
                        // leaves its list at the empty list set in the constructor.
                        foreach (XElement groupXele in eleC.Elements())
                        {
                            if (groupXele.Name.ToString() == "GroupByKeys")
                            {
                                keysList = gbh.GetKeysList(groupXele);
                            }
                            else if (groupXele.Name.ToString() == "GroupByValues")
                            {
                                valuesList = gbh.GetValuesList(groupXele);
                            }
                        }
                    }
                    else if (eleC.Name.ToString().Equals("Conditions") == true)
                    {
                        conditionsList = gbh.GetConditionsDataList(eleC);
                    }

                }

            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

        }
        #endregion

        #region View
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {


            // Both dates must have produced yyyyMMdd strings in the summary data before anything
            // is fetched.
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement reportFilterXElement = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.PRODUCTIONPOWERCONSUMPTIONREPORT), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                String TransTypeIdsCSStr = string.Empty;
                // The blank ProductionPowerConsumptionReportData instance tells the helper which
                // row type to build; the result is cast back to that type.
                List<ProductionPowerConsumptionReportData> SP_ResultSetList = (dch.GetReportDataList(SPName.SP_PRODUCTIONPOWERCONSUMPTIONREPORT.ToString(), reportFilterXElement, TransType.GETFILTERREPORTDATA.ToString(), new ProductionPowerConsumptionReportData())).Cast<ProductionPowerConsumptionReportData>().ToList();
                if (SP_ResultSetList != null && SP_ResultSetList.Count > 0)
                {
                    // Select is used only for its side effect: ToList forces it to run and each
                    // row is changed in place, while the returned list is discarded. For example,
                    // UnitsConsumed 500 and ProQtyKg 250 give UnitsPerKG 2, and KWH 90 and KVAH
                    // 100 give PF 0.9. A zero or negative denominator leaves the property as
                    // loaded.
                    SP_ResultSetList.Select(x =>
                        {
                            if (x.ProQtyKg > 0)
                                x.UnitsPerKG = x.UnitsConsumed / x.ProQtyKg;
                            if (x.KVAH > 0)
                                x.PF = x.KWH / x.KVAH;
                            return x;
                        }).ToList();
                    if (FormulaEle != null)
                    {
                        // Runs after the ratios are set and changes each row in place in the same
                        // way.
                        SP_ResultSetList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    if (conditionsList.Count > 0)
                    {
                        // Conditions filter the rows before grouping, so grouping only sees the
                        // rows that are left.
                        SP_ResultSetList = (gbh.GetConditionsDataList(SP_ResultSetList, conditionsList)).Cast<ProductionPowerConsumptionReportData>().ToList();

                    }
                    // keysList is only null-checked, so grouping runs with an empty key list
                    // whenever values are configured.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {

                        SP_ResultSetList = (gbh.GroupingTheGivenListByUsingKeysAndValues(SP_ResultSetList, keysList, valuesList, new ProductionPowerConsumptionReportData())).Cast<ProductionPowerConsumptionReportData>().ToList();
                    }

                    _viewModel._reportDataSource = SP_ResultSetList;
                    classList = SP_ResultSetList;
                    // Setting null first makes the grid rebind even when the list reference is
                    // unchanged.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Totals are computed from the built-in column definition and the formulas,
                    // not from the saved StandardColumns.
                    _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);

                    // When conditions or grouping leave no rows, the grid shows one blank row
                    // instead; classList stays empty, so printing still warns.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else { ClearReportData(); }

            }

            else
            {
                // Checks the date pickers themselves to decide which date to ask for: if From is
                // set, the missing one is To.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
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

        #endregion

        #region IReport Members
        public int ReportID { get; set; }
        public int ReportOptions()
        {
            // Always returns 1.
            return 1;//for converting bool value to int,if bool value 'true' it will return int value '1'.
        }

        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            // Opens print design in Listing mode; blank row objects stand in for the header, body
            // and summary data.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Listing.ToString());
            pdh.PrintDesignProcess(new ProductionPowerConsumptionReportData(), new ProductionPowerConsumptionReportData(), new ProductionPowerConsumptionReportData(), PrintMode.Listing.ToString());
        }

        public bool PrintReport()
        {
            return PrintMechanism();
        }

        bool PrintMechanism()
        {
            // Stays false when there are no rows to print.
            bool bValue = false;
            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
            if (classList != null && classList.Count > 0)
            {
                // Visible columns come from the saved StandardColumns, or null if none was saved,
                // together with the built-in list.
                List<ReportColumnsData> rcdList = ch.GetVisibleColumnsListAndFormXElement(configColumnsListXEle, GetColumnXElementList());

                // The summary data is passed as both the header and the summary source, with the
                // options panel alongside.
                bValue = ph.PrintProcessForReports(_viewModel._summaryData, classList, _viewModel._summaryData, true, rcdList, spOptions);

            }

            else
            {
                // Shown when View has not produced any rows since the last clear.
                msh.MessageBox(MessageType.Warning, "Please Select Body.");
            }

            return bValue;
        }

        public String ExportReport()
        {
            // Exports the grid together with its header and summary values; the result string
            // comes straight from the helper.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Builds the same kind of export as ExportReport and sends it by email; the xele
            // argument is not passed on.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            // Saves the current grid layout against the built-in column list; the method reports
            // true whatever the helper does.
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }


        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers go back to the current date and time before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();


        }
        void ClearReportData()
        {
            // A new view model resets every summary value, so the options panel has to be rebound
            // to its summary data.
            _viewModel = new ProductionPowerConsumptionReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;

            dynamicReport.dgReport.ItemsSource = null;
            // Grid returns to the empty summary data source, as in the constructor.
            dynamicReport.dgReport.ItemsSource = _viewModel._summaryDataSource;
            // After this, PrintMechanism warns until View produces rows again.
            classList.Clear();
        }

        public XElement GetColumnXElementList()
        {
            // Built-in layout with 19 columns (RNo 0 to 18); IsHidden='1' marks columns hidden by
            // default, and only the Branch column carries a TypeId, taken from
            // MstTypeId.MACHINESHIFT.
            String gridColumns = String.Format(@"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0'  GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.MACHINESHIFT) + @"' /><Column RNo='7' Binding='Machine' ColumnName='Machine' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='8' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='9' Binding='UnitsConsumed' ColumnName='Units Consumed' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='10' Binding='Qty' ColumnName='Production Qty' Caption='' DataType='Qty' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='11' Binding='KWH' ColumnName='KWH' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='12' Binding='KVAH' ColumnName='KVAH' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='13' Binding='KVA' ColumnName='KVA' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='14' Binding='Weight' ColumnName='Weight' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='15' Binding='ProQtyKg' ColumnName='Pro Qty Kg' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='16' Binding='UnitsPerKG' ColumnName='Units/KG' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='17' Binding='PF' ColumnName='PF' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='18' Binding='Narration' ColumnName='Narration' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/></StandardColumns></ReportConfigurationData>  ");
            // Parsed again on every call, so each caller gets its own new element tree.
            return XElement.Parse(gridColumns);
        }
        #endregion

        void ClearandAddNewRowForReportDataGrid()
        {
            // A single blank row keeps the grid showing a row when the result is empty; classList
            // is left as it is.
            List<ProductionPowerConsumptionReportData> lnew = new List<ProductionPowerConsumptionReportData>();
            lnew.Add(new ProductionPowerConsumptionReportData());

            dynamicReport.dgReport.ItemsSource = null;
            dynamicReport.dgReport.ItemsSource = lnew;

        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot uses the user's columns merged with the built-in list, not the saved
            // StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart gets the same merged columns as pivot, plus a blank row object that gives the
            // helper the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionPowerConsumptionReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced print gets both the built-in column list and the saved StandardColumns
            // element, along with the summary and options panel.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, this.dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
