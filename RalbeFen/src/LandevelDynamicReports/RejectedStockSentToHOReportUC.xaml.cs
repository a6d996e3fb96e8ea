/*
 * Shows a DevExpress/WPF listing report for one fixed menu item. Its columns, colour rules,
 * formula column, group-by settings and conditions come from saved configuration, with a built-in
 * column list as the fallback. The constructor reads that configuration and builds the grid
 * columns before any data is loaded. On View, the date range is turned into a filter, the stored
 * procedure result is parsed into rows, and the rows go through conditions, grouping and formulas
 * before they are bound to the grid and summarised. The IReport members hand printing, exporting,
 * emailing and layout saving to the configuration helpers, passing the grid, the summary data and
 * the built-in column list.
 */
using DevExpress.Xpf.Grid.TreeList;
using PrivoLia;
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
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for RejectedStockSentToHOReportUC.xaml
    /// </summary>
    public partial class RejectedStockSentToHOReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item this control was built for; its id and name feed the print, export and email
        /// helpers, and it is stored as the report control's Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the date range and summary values that spOptions binds to; ClearReportData
        /// replaces it, so code that keeps a reference to the old instance will see stale data.
        /// </summary>
        DynamicListingReportViewModel _viewModel;

        Dictionary<string, string> filterDict;
        List<DynamicListingReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        /// <summary>
        /// Set only when the configuration has a non-empty FormulaColumn element; it stays null
        /// otherwise, and every formula step is skipped.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the configuration's GroupByData; grouping runs only
        /// when valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Row filters from the configuration's Conditions element; when the list is empty, no
        /// filtering is done.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The configuration's StandardColumns element, handed to the print helpers; it stays null
        /// when no configuration exists.
        /// </summary>
        XElement configColumnsListXEle;

        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Replaced with a "Columns" element by ApplyingConfiguration before the constructor stores
        /// it in Tag, so this initial value is never the one used.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");

        /// <summary>
        /// Keeps the last parsed report result.
        /// </summary>
        XElement editTransactionXElement;

        TrailVersionHelper tvh;
        MSGHelper msh;

        /// <summary>
        /// Loaded before ApplyingConfiguration because every column build merges these user columns
        /// with the configured or default ones.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        public RejectedStockSentToHOReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new DynamicListingReportViewModel();
            classList = new List<DynamicListingReportData>();
            filterDict = new Dictionary<string, string>();
            this.keysList = new List<string>();
            this.valuesList = new List<string>();
            this.conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            this.gbh = new ReportConfigGroupByHelper();
            this.msh = new MSGHelper();
            editTransactionXElement = null;

            // Must run before ApplyingConfiguration, which reads this list when it adds the grid
            // columns.
            this.userRequiredColumnsList = ch.GetUserRequiredColumnsList(this._fmData);
            ApplyingConfiguration();

            // The options panel binds directly to the view model's summary data, so the date
            // pickers and summary fields share one object.
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.Tag = _fmData;

            // Focus can only be set once the visual tree is loaded, so the focus setup waits for
            // the Loaded event.
            this.Loaded += RejectedStockSentToHOReportUC_Loaded;
            // Assigned after ApplyingConfiguration so that Tag points to the colour-rule element
            // built there, not to the initial "ColumnsData" element.
            this.Tag = colorsColumnXEle;
        }

        void RejectedStockSentToHOReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Leaves every field null and does not call InitializeComponent, so none of the report
        /// members work on an instance made this way.
        /// </summary>
        public RejectedStockSentToHOReportUC()
        {
        }

        /// <summary>
        /// This will assign SN to each row for textblock - In XAML you have to give (LoadingRow="dgReport_LoadingRow")
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets the header "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Walks the saved configuration's top-level elements and dispatches each one by name.
        /// Columns are added only from StandardColumns, or from the built-in list when no
        /// configuration exists; a configuration with children but no StandardColumns element adds
        /// no columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement xele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Reset before the loop so that colour rules only come from the current configuration.
            colorsColumnXEle = new XElement("Columns");

            if (xele != null && xele.HasElements)
            {
                foreach (XElement ele in xele.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Uses the first StandardColumns element even if the configuration holds
                        // several, so every match of ele re-reads that same one.
                        XElement standardColumnsXEle = xele.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXEle;

                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));

                            foreach (XElement colorEle in standardColumnsXEle.Elements())
                            {
                                // Only columns that carry a ColumnColor or RowColor child are
                                // collected; btnView_Click later applies them as row and cell
                                // styles.
                                if ((colorEle.Element("ColumnColor") != null || colorEle.Element("RowColor") != null)
                                    && colorEle.HasElements == true)
                                {
                                    colorsColumnXEle.Add(colorEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in columns,
                            // reached through the root, then StandardColumns, then its Column
                            // children.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumnXEle = xele.Element("FormulaColumn");

                        if (FormulaColumnXEle != null && FormulaColumnXEle.HasElements)
                        {
                            FormulaEle = FormulaColumnXEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByEle in ele.Elements())
                        {
                            if (groupByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // A GroupByKeys or GroupByValues element replaces the list created
                                // in the constructor with whatever the helper returns.
                                keysList = this.gbh.GetKeysList(groupByEle);
                            }
                            else if (groupByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = this.gbh.GetValuesList(groupByEle);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = this.gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses the hard-coded default layout into a new tree on every call, so callers may
        /// change the result without affecting one another. The root is ReportConfigurationData, so
        /// callers use .Elements().Elements() to reach the 29 Column elements, RNo 0 through 28.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // Qty (RNo 20) is the only column with Total, GroupSum and TotalSum set to 1.
            string columnListString = "<ReportConfigurationData><StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'  />"
                                        + "<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                        + "  <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                        + "  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                                        + "<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                        + "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                        + "<Column RNo='6' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> "
                                        + "<Column RNo='7' Binding='BranchStr' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>"
                                        + "<Column RNo='8' Binding='BranchZoneStr' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                        + "<Column RNo='9' Binding='LocationStr' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                        + "<Column RNo='10' Binding='ToBranchStr' ColumnName='To Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                        + "<Column RNo='11' Binding='ToBranchZone' ColumnName='To Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'   />"
                                        + "<Column RNo='12' Binding='TransitBinStr' ColumnName='Transit Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                        + "<Column RNo='13' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                                        + "<Column RNo='14' Binding='DueDate' ColumnName='VDate' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                                        + "<Column RNo='15' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>"
                                        + "<Column RNo='16' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
                                        + "<Column RNo='17' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                                        + "<Column RNo='18' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>"
                                        + "<Column RNo='19' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                        + "<Column RNo='20' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />"
                                        + "<Column RNo='21' Binding='StorageBinStr' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                        + "<Column RNo='22' Binding='ExecutiveStr' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                        + "<Column RNo='23' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                                        + "<Column RNo='24' Binding='CurrencyStr' ColumnName='Trans Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                        + "<Column RNo='25' Binding='ExchangeRateTypeStr' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
                                        + "<Column RNo='26' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                                        + "<Column RNo='27' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                                        + "<Column RNo='28' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />"
                                        + "</StandardColumns></ReportConfigurationData>";

            XElement xele = XElement.Parse(columnListString);

            return xele;
        }

        #region Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Row and cell styles are set from the colour rules before the data is loaded, so they
            // apply to the rows bound in the next step.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot always uses the built-in column list merged with the user columns, not the
            // configured StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                            dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Chart works like pivot, with the built-in column list, and also receives a new empty
            // data object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),
                            dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicListingReportData());
        }

        /// <summary>
        /// Runs only when both formatted dates are present. The pipeline goes from filter XML to
        /// stored procedure, then parsed rows, conditions, optional grouping, formulas, grid
        /// binding and summary; each stage replaces drd with its output.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            if (!String.IsNullOrEmpty(this._viewModel._summaryData.FromDateAsyyyyMMdd) && !String.IsNullOrEmpty(this._viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter is built from the fixed menu item enum value for this report, not
                // from _menuItemId taken from the menu data.
                XElement filterXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RejectedStockSentToHeadOffice_Report), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                // An empty or null result clears the whole report through ClearReportData in the
                // else branch below.
                string str = dch.GetResultFromDataBase(SPName.USP_Trans_ReportGETDetails.ToString(), filterXEle, TransType.GetReportList.ToString());
                if (!string.IsNullOrEmpty(str))
                {
                    XElement reportActualXele = XElement.Parse(str);
                    this.editTransactionXElement = reportActualXele;
                    // The parsed result is also stored on LoginUserSession, so other code can
                    // reach the latest report XML.
                    LoginUserSession.reportXElement = reportActualXele;
                    List<DynamicListingReportData> drd = _viewModel.GetReportDataList(reportActualXele, FormulaEle);

                    if (this.conditionsList.Count > 0)
                    {
                        // The helper's result is cast back element by element; an item of any
                        // other type would throw InvalidCastException here.
                        drd = gbh.GetConditionsDataList(drd, this.conditionsList).Cast<DynamicListingReportData>().ToList();
                    }

                    // Grouping needs at least one value column; keysList may be empty. If the
                    // summary yields no Data elements, the ungrouped rows are kept.
                    if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                    {
                        XElement keysforGroupBy = gbh.GetSummaryDataList(drd, keysList, valuesList);

                        List<XElement> dataList = keysforGroupBy.Elements("Data").ToList();
                        if (dataList != null && dataList.Count > 0)
                        {
                            // The detail rows are replaced by one row per Data element; for
                            // example, 40 detail rows that summarise into 3 Data elements leave 3
                            // grouped rows.
                            drd = new List<DynamicListingReportData>();

                            foreach (XElement eleS in dataList)
                            {
                                DynamicListingReportData drd2 = _viewModel.GetReportData(eleS);
                                drd.Add(drd2);
                            }
                        }
                    }

                    if (FormulaEle != null)
                    {
                        // Select is used only for the side effect of GetFormulaXeleData on each
                        // row, and ToList forces it to run. The rows themselves are changed, so
                        // drd keeps the formula values.
                        var formal = drd.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = drd;
                    // Clearing the source first makes the grid rebind even when the same list
                    // instance is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Summary totals are computed from the final, filtered and grouped list, the
                    // same one the grid shows.
                    _viewModel.SummaryData(classList, FormulaEle);

                    if (classList.Count == 0)
                    {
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
                // These checks read the date pickers, not the formatted strings tested above. With
                // neither date picked, both are requested; if only From is picked, To is
                // requested; any other case asks for From.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Despite its name, it only detaches the grid's item source and adds no row.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        #region IReport

        public int ReportID
        {
            get; set;
        }

        public int ReportOptions()
        {
            // Reports this control to the host as a listing report.
            return (int)ReportOption.ListingReport;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            // The print designer is opened for this menu item in Regular mode, with three empty
            // data objects as sample data.
            NewPrintDesignHelper newPrintDesign = new NewPrintDesignHelper(_menuItemId, PrintMode.Regular.ToString());
            newPrintDesign.PrintDesignProcess(new DynamicListingReportData(), new DynamicListingReportData(), new DynamicListingReportData(), PrintMode.Regular.ToString());
        }

        public bool PrintReport()
        {
            // Printing gets both the built-in column list and the configured StandardColumns,
            // which is null when there is no configuration.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, this.configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), this.configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export and email use _summaryDataSource in addition to _summaryData, both taken from
            // the current view model.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // This local ConfigHelperForTrans hides the ConfigurationHelper field of the same name
            // inside this method only.
            ConfigHelperForTrans ch = new ConfigHelperForTrans();
            // The current grid layout is saved against the built-in column list; the method
            // returns true whatever happens in the call.
            ch.DynamicConfigurationInReportsLayOut(this._fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        public void ClearReport()
        {
            // Both pickers are reset to today before the data is cleared, so the next View covers
            // a single day.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        void TotalRowCountUpdation()
        {

        }

        /// <summary>
        /// Resets summary values by building a new view model, so spOptions must be rebound to its
        /// new summary data.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new DynamicListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Called after the grid is detached, so the list being cleared is no longer displayed.
            classList.Clear();
        }

        #endregion

    }
}
