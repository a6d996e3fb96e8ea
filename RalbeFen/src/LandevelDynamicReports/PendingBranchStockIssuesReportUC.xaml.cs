/*
 * A WPF report control that loads pending transfer-raised issue rows for a from/to date range and
 * shows them in a report grid. The constructor reads the saved report configuration once. From it,
 * it builds the grid columns (or a built-in 31-column default) and stores colored columns, formula
 * columns, filter conditions and group-by keys and values in fields. Clicking View checks the
 * dates, fetches rows through the data helper, then applies formulas, conditions and grouping in
 * that order before binding the result. The IReport members and the pivot and chart buttons pass
 * the grid, column definitions, formula element and the view model's summary data to the
 * configuration helper for printing, exporting, emailing and saving the layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System.Xml.Linq;
using System.Data;
using DevExpress.Data.Filtering;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.DataModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for PendingBranchStockIssuesReportUC.xaml
    /// </summary>
    public partial class PendingBranchStockIssuesReportUC : UserControl, IReport
    {
        /// <summary>
        /// Holds the configured columns that carry a ColumnColor child. It is replaced by a new
        /// "Columns" element during configuration, then exposed through Tag and used to style grid
        /// cells on View.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        LandevelMenuItemData _fmData;
        int _menuItemId;
        /// <summary>
        /// Its summary data is the DataContext of the option panel, so the date filters are read
        /// back from it; ClearReportData swaps in a new instance.
        /// </summary>
        PrivoLia.DynamicRetailPurchaseVouchersReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid, after formulas, conditions and grouping have been
        /// applied.
        /// </summary>
        List<DynamicRetailPurchaseVouchersReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// FormulaColumn element from the saved configuration, or null when none was stored. When
        /// it is null, View skips formula evaluation, and the print, export, pivot and chart
        /// helpers receive it as is.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values from the configuration; they start as empty lists, and grouping
        /// runs only once the values list has entries.
        /// </summary>
        List<String> keysList;
        List<String> valuesList;
        /// <summary>
        /// Filter conditions from the configuration; while the list stays empty, rows are bound
        /// without filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The stored StandardColumns element, left null when the saved configuration has none;
        /// print paths receive it alongside the default column list.
        /// </summary>
        XElement configColumnsListXEle;
        ReportConfigGroupByHelper gbh;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user chose to show, passed together with the standard or default columns
        /// whenever a column list goes to the grid, pivot or chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        MSGHelper msh;
        public PendingBranchStockIssuesReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new PrivoLia.DynamicRetailPurchaseVouchersReportViewModel();
            classList = new List<DynamicRetailPurchaseVouchersReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            // The helpers and this list must exist before ApplyingConfiguration runs, because the
            // grid columns are built from them.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.Tag = _fmData;
            this.Loaded += new RoutedEventHandler(PendingBranchStockIssuesReportUC_Loaded);
            // Tag is set after configuration, so it points at the rebuilt colored-column element
            // rather than the empty one created with the field.
            this.Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Focus is applied on Loaded, once the option panel is part of the live visual tree,
        /// instead of in the constructor.
        /// </summary>
        void PendingBranchStockIssuesReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }
        /// <summary>
        /// Does not call InitializeComponent or create any helper; the constructor that takes menu
        /// item data is the one that sets the control up.
        /// </summary>
        public PendingBranchStockIssuesReportUC()
        {
        }
        #region Binding Searching Controls
        /// <summary>
        /// Reads the configuration for this menu item and goes through its top-level elements by
        /// name: StandardColumns, FormulaColumn, GroupByData and Conditions. When nothing is
        /// stored, or the stored element has no children, the grid gets the built-in default
        /// columns together with the user's required columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configResultXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (configResultXEle != null && configResultXEle.HasElements)
            {
                foreach (XElement ele in configResultXEle.Elements())
                {
                    if (ele.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColumnsXEle = configResultXEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXEle;
                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            // Stored columns take the place of the built-in defaults; only the
                            // user's required columns are passed in with them.
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColumnsXEle.Elements().ToList()));
                            {
                                foreach (XElement columnXEle in standardColumnsXEle.Elements())
                                {
                                    // Only columns with a ColumnColor child are collected, so View
                                    // styles only those columns.
                                    if (columnXEle.Element("ColumnColor") != null && columnXEle.HasElements)
                                        colorsColumnXEle.Add(columnXEle);

                                }
                            }
                        }
                        else
                            this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                    }
                    else if (ele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaColumnsXEle = configResultXEle.Element("FormulaColumn");
                        if (FormulaColumnsXEle != null && FormulaColumnsXEle.HasElements)
                        {
                            this.FormulaEle = FormulaColumnsXEle;
                        }
                    }
                    else if (ele.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByData is expected to hold GroupByKeys and GroupByValues children;
                        // any other child name is ignored.
                        foreach (XElement groupByDataXEle in ele.Elements())
                        {
                            if (groupByDataXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByDataXEle);
                            }
                            else if (groupByDataXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByDataXEle);
                            }
                        }
                    }
                    else if (ele.Name.ToString().Equals("Conditions"))
                    {
                        // A Conditions element replaces the empty default list with the parsed
                        // conditions.
                        conditionsList = gbh.GetConditionsDataList(ele);
                    }
                }
            }
            else
            {

                // Default path, e.g. with no saved configuration:
                // GetColumnXElementList().Elements().Elements() steps from the root through
                // StandardColumns down to the 31 Column elements.
                this.dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #endregion
        #region Clicks

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are assigned from the colored columns before the data is fetched and
            // bound again.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Fetches and binds rows only when both summary date strings are filled; otherwise it
        /// shows a message naming the missing date.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The filter element is built from the date pickers' strings and the integer value
                // of PendingType.TransferRaisedPending.
                XElement filxele = _viewModel.GetPendingReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr, Convert.ToInt32(PendingType.TransferRaisedPending));
                // The stored procedure name and TransType.Issue are passed as their enum member
                // names. The helper returns a general list, which is cast to the report row type.
                List<DynamicRetailPurchaseVouchersReportData> limsList = dch.GetReportDataList(SPName.SP_Rpt_DATPendingReport_Mst.ToString(), filxele, TransType.Issue.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                if (limsList != null && limsList.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // Select is lazy, so the trailing ToList is what makes GetFormulaXeleData
                        // run on every row. The rows are changed in place, and the list that
                        // ToList returns is thrown away.
                        limsList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    // Formulas run before conditions and grouping, so both of those steps see the
                    // computed field values.
                    if (conditionsList.Count > 0)
                    {
                        // The conditions helper returns a new list, which replaces limsList.
                        limsList = gbh.GetConditionsDataList(limsList, conditionsList).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    // A null keys list blocks grouping but an empty one does not; only the values
                    // list must have entries. For example, with the default empty keys list and
                    // one configured value, grouping still runs.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        limsList = gbh.GroupingTheGivenListByUsingKeysAndValues(limsList, keysList, valuesList, new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    classList = limsList;
                    // Clearing ItemsSource first makes the grid drop the previous source before
                    // the new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions or grouping can leave no rows even though the procedure returned
                    // some; the grid source is then cleared.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // When the procedure returns no rows, the view model and summary panel are
                    // reset along with the grid.
                    ClearReportData();
                }
            }
            else
            {
                // The message depends on the pickers. With both empty it asks for both dates, with
                // only From set it asks for To, and in any other case it asks for From.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.ERROR, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.ERROR, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.ERROR, "Please Select From Date.");
                }
            }
        }

        /// <summary>
        /// Builds the default column set from a fixed XML string with 31 Column elements, numbered
        /// 0 to 30, under StandardColumns. Columns marked IsHidden='1' start hidden. RaisedQty and
        /// PendingQty are the only columns with Total, GroupSum and TotalSum set. Branch, ToBranch
        /// and Executive get a TypeId taken from MstTypeId at run time.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            String xxtr = "<ReportConfigurationData> <StandardColumns>" +
"<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
"<Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  " +
"<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  " +
"<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchType).ToString() + "' />" +
"<Column RNo='7' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />" +
"<Column RNo='8' Binding='Bin' ColumnName='Bin' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  />" +
"<Column RNo='9' Binding='ToBranch' ColumnName='To Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BranchType).ToString() + "' />" +
"<Column RNo='10' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.ExecutiveType).ToString() + "' />" +
"<Column RNo='11' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='12' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
"<Column RNo='13' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"<Column RNo='14' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='15' Binding='ProductDescription' ColumnName='Product Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='16' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text'  Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='17' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='18' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='19' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='20' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='21' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='22' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='23' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='24' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='25' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='26' Binding='StyleNo' ColumnName='StyleNo' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='27' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
"<Column RNo='28' Binding='RaisedQty' ColumnName='Transfer Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
"<Column RNo='29' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
"<Column RNo='30' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
"</StandardColumns></ReportConfigurationData>  ";
            // A new tree is parsed on every call, so each caller gets its own elements. Parse
            // throws on malformed XML, so any edit to the string above must keep it well formed.
            return XElement.Parse(xxtr);
        }

        #endregion

        #region IReport Implimentation
        public int ReportID
        {
            get;
            set;
        }

        /// <summary>
        /// Report Implementation Action
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        ///  Report Implementation Action
        /// </summary>
        /// <returns></returns>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        ///  Report Implementation Action
        /// </summary>
        public void PrintDesign()
        {
            // Starts the print design process in base menu mode for this menu item, passing three
            // new, empty row instances.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.BaseMenu.ToString());
            pdh.PrintDesignProcess(new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), ValdaVio.PrintMode.BaseMenu.ToString());
        }

        /// <summary>
        ///  Report Implementation Action
        /// </summary>
        /// <returns></returns>
        public bool PrintReport()
        {
            // Printing passes the default column list together with configColumnsListXEle, which
            // is null when no StandardColumns were stored.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, this.dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Report Implementation Action
        /// </summary>
        /// <returns></returns>
        public string ExportReport()
        {
            // The export uses the grid, the summary data source, the default columns, the formula
            // element and the option panel; the returned string comes straight from the helper.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Report Implementation Action
        /// </summary>
        /// <param name="xele"></param>
        /// <returns></returns>
        public bool EmailReport(XElement xele)
        {
            // The email send uses the same inputs as ExportReport, plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, this.dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);

        }

        /// <summary>
        /// Report Implementation Action
        /// </summary>
        /// <returns></returns>
        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout against the default column list. It returns true in
            // every case, since nothing here checks the helper's outcome.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        /// <summary>
        ///  Report Implementation Action
        /// </summary>
        public void RefreshReport()
        {

        }
        /// <summary>
        ///  Report Implementation Action
        /// </summary>
        public void ClearReport()
        {
            // Both pickers are set back to the current date before the report data is cleared.
            dpFromDate.SelectedDate = System.DateTime.Now;
            dpToDate.SelectedDate = System.DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model replaces the old summary data, and spOptions is bound to it again
            // so the option controls show the new instance.
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            // The list is cleared only after the grid has been detached from it.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid source; classList still holds the rows that were just
            // assigned.
            this.dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot uses the default columns with the user's required columns, not any stored
            // StandardColumns, together with the current grid, summary data and formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Takes the same inputs as the pivot, plus a new, empty row instance for the chart
            // helper.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicRetailPurchaseVouchersReportData());
        }

        public bool AdvPrintReport()
        {
            // Advanced printing passes the default column list and configColumnsListXEle, which
            // may be null, along with the summary data and option panel.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, this.dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

    }
}
