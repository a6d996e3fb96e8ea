/*
 * Hosts an item-wise FIFO profitability report as a WPF user control that plugs into the report
 * framework through IReport. The constructor builds grid columns from the user's saved layout, or
 * from a built-in default column definition, and reads group-by keys, values and filter conditions
 * from the same layout. Pressing View checks dates and branch, runs a stored procedure, reshapes
 * the returned XML through conditions and grouping, and binds the rows to the grid. After each
 * load or filter change, the last visible data row's values are cached per summary column and fed
 * back to the grid's custom total summary. Printing, export, email, pivot and chart work are
 * handed to ConfigurationHelper.
 */
using CommonLib;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.FusilDynamicReports
{
    public partial class ItemWiseProfitabilityReportFIFOSummaryUC : UserControl, IReport
    {
        public int ReportID { get; set; }

        private int _menuItemId;
        private FusilMenuItemData _fmData;
        /// <summary>
        /// Holds the filter values bound to the options panel and the branch list. ClearReportData
        /// replaces it with a new instance, so anything that points at its members must be rebound.
        /// </summary>
        private ItemWiseProfitabilityViewModel _viewModel;

        /// <summary>
        /// Rows last loaded into the grid. GetReportValuesWhenViewClick replaces this list and
        /// ClearReportData empties it.
        /// </summary>
        private List<DynamicItemWiseProfitabilityReportData> classList;
        private Dictionary<string, string> filterDict;
        private List<TextBox> textBoxesList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Stays null unless the saved layout has a non-empty FormulaColumn element. It is passed
        /// to print, export, pivot and chart.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// The saved StandardColumns element, or null when the layout has none. The print helpers
        /// receive it alongside the default column list.
        /// </summary>
        private XElement configColumnsListXEle = null;
        //For GroupBy
        private List<string> groupbyList;
        private ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Group-by keys and values read from the saved layout. Grouping runs on View only when
        /// valuesList has entries.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Row filters from the layout's Conditions element. They are applied to loaded rows before
        /// grouping.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// Set to the parsed result on every successful load. The Loaded handler clears the flag
        /// again.
        /// </summary>
        private XElement editTransactionXElement = null;
        private bool editTransactionCheking = false;
        private DataConnHelper dch;
        private MSGHelper msh;

        /// <summary>
        /// Names of the columns whose total comes from dicList rather than from the grid's own
        /// summing.
        /// </summary>
        private List<string> columnList;
        /// <summary>
        /// Maps a column name to the value taken from the last visible data row. The CustomSummary
        /// handler reads it.
        /// </summary>
        private Dictionary<string, decimal> dicList;

        /// <summary>
        /// User-chosen columns. They are merged with the default Column elements when pivots and
        /// charts are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        public ItemWiseProfitabilityReportFIFOSummaryUC()
        {

        }

        #region For Setting Configuration
        /// <summary>
        /// ApplyingConfiguration replaces this with a Columns element that collects the column
        /// definitions carrying a ColumnColor child.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        #endregion

        public ItemWiseProfitabilityReportFIFOSummaryUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch = new DataConnHelper();
            _menuItemId = _fmData.MenuItemId;
            _viewModel = new ItemWiseProfitabilityViewModel();
            groupbyList = new List<string>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            // The options panel binds to the view model's summary data, which the View button
            // checks and sends to the database.
            spOptions.DataContext = _viewModel._summaryData;
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            comboBranch.ItemsSource = _viewModel.BranchList;


            #region Initializing
            classList = new List<DynamicItemWiseProfitabilityReportData>();
            filterDict = new Dictionary<string, string>();
            textBoxesList = new List<TextBox>();

            #region Added for GroupBy Team
            dicList = new Dictionary<string, decimal>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            #endregion

            #endregion

            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Runs first so that the grid has its columns, and colorsColumnXEle has its colored
            // entries, before Tag and the summary fields are set.
            ApplyingConfiguration();
            Loaded += ItemWiseProfitabilityReportFIFOSummaryUC_Loaded;
            // Tag receives the element built by ApplyingConfiguration, not the field's initial
            // ColumnsData element.
            Tag = colorsColumnXEle;

            // With a non-empty saved layout the summary fields come from it; otherwise they come
            // from the default column definition.
            XElement xml1 = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (xml1 != null && xml1.HasElements)
            {
                columnList = ch.UpdatingSummaryFields(xml1, dynamicReport.dgReport);
            }
            else
            {
                columnList = ch.UpdatingSummaryFields(GetColumnXElementList(), dynamicReport.dgReport);
            }
            // Wired after columnList is set, so custom totals can be served from dicList.
            dynamicReport.dgReport.CustomSummary += dgReport_CustomSummary;
        }
        /// <summary>
        /// Supplies the grid's custom total. When a summary item's field name matches a dicList
        /// key, that value rounded to two places becomes the total, so 1234.567 shows as 1234.57.
        /// Items with no matching key are left untouched.
        /// </summary>
        void dgReport_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            var summaryItem = e.Item as GridSummaryItem;

            if (summaryItem != null)
            {
                if (dicList != null)
                {
                    foreach (var item in dicList)
                    {
                        if (summaryItem.FieldName.Equals(item.Key))
                        {
                            e.TotalValue = Math.Round(item.Value, 2);
                        }
                    }
                }
            }
        }
       
        /// <summary>
        /// Recomputes the cached last-row values for the rows still visible after filtering. It
        /// then asks the grid to redraw its totals, so dgReport_CustomSummary reads the new values.
        /// </summary>
        void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }
        /// <summary>
        /// Walks the grid's visible rows in display order, skips group rows, and hands the data
        /// rows to the view model's summary calculation. The list argument is replaced by a new
        /// local list, so the caller's list is neither read nor changed. dicList is then rebuilt
        /// from the last collected row only, storing the value for each name in updatingColumnList
        /// that matches a property. For visible rows with BalanceQty 5, 8 and 3, the BalanceQty
        /// entry becomes 3, not 16.
        /// </summary>
        public void GetFilterList(DevExpGridControl dgReport, List<DynamicItemWiseProfitabilityReportData> list, List<string> updatingColumnList)
        {
            list = new List<DynamicItemWiseProfitabilityReportData>();
            for (int i = 0; i < dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dgReport.GetRowHandleByVisibleIndex(i);
                if (!dgReport.IsGroupRowHandle(rowHandle))
                    list.Add(dgReport.GetRow(rowHandle) as DynamicItemWiseProfitabilityReportData);
                // Called once per visible row with the rows collected so far, so the last call
                // sees them all. With no visible rows it is not called.
                _viewModel.SummaryData(list);
            }
            // Cleared even when no rows are visible, so an empty grid leaves dicList empty.
            dicList.Clear();
            foreach (var column in updatingColumnList)
            {
                if (list.Count > 0)
                {
                    // Only the last visible data row is read; earlier rows do not contribute to
                    // these totals.
                    object reportData = list[list.Count - 1];
                    PropertyInfo[] properties = reportData.GetType().GetProperties();

                    foreach (PropertyInfo prop in properties)
                    {
                        if (prop.Name.ToString() == column)
                        {
                            // The property must hold a decimal, because unboxing any other type
                            // throws InvalidCastException.
                            decimal value = (decimal)prop.GetValue(reportData, null);

                            // Prevents adding the same column twice when updatingColumnList
                            // repeats a name.
                            if(!dicList.ContainsKey(column))
                                dicList.Add(column, value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds only the visual tree. Helpers, lists and the view model stay null with this
        /// constructor.
        /// </summary>
        public ItemWiseProfitabilityReportFIFOSummaryUC(bool forConfiguration)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears the flag raised by a successful data load.
        /// </summary>
        void ItemWiseProfitabilityReportFIFOSummaryUC_Loaded(object sender, RoutedEventArgs e)
        {
            if (editTransactionCheking)
            {
                editTransactionCheking = false;
            }
        }

        /// <summary>
        /// Reads the saved layout for this menu item and handles each top-level element.
        /// StandardColumns adds the grid columns and collects colored column definitions, while
        /// FormulaColumn, GroupByData and Conditions fill their fields. With no saved layout, the
        /// default columns are added. A saved layout without a StandardColumns element adds no grid
        /// columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement resConfigEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (resConfigEle != null && resConfigEle.HasElements)
            {
                foreach (XElement xele in resConfigEle.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so only that one is
                        // used even if the layout holds several.
                        XElement standardColXeleList = resConfigEle.Element("StandardColumns");
                        configColumnsListXEle = standardColXeleList;
                        if (standardColXeleList != null && standardColXeleList.HasElements)
                        {
                            
                            // Columns are built from the whole layout element, not just the
                            // StandardColumns child.
                            dynamicReport.AddDataGridColumns(resConfigEle);
                            foreach (XElement standardColXele in standardColXeleList.Elements())
                            {
                                // Only column definitions with a ColumnColor child are kept, and
                                // btnView_Click later applies them as cell styles. Adding an
                                // element that already has a parent adds a copy, so the saved
                                // layout is left intact.
                                if (standardColXele.Element("ColumnColor") != null && standardColXele.HasElements)
                                {
                                    colorsColumnXEle.Add(standardColXele);
                                }
                            }
                        }
                        else
                        {
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColEle = resConfigEle.Element("FormulaColumn");
                        if (formulaColEle != null && formulaColEle.HasElements)
                        {
                            FormulaEle = formulaColEle;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Each of GroupByKeys and GroupByValues replaces its matching list. A
                        // missing child keeps the empty list from the constructor.
                        foreach (XElement xele1 in xele.Elements())
                        {
                            if (xele1.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(xele1);
                            }
                            else if (xele1.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(xele1);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }

            // Runs on every call with the default column definition, whichever branch was taken
            // above.
            gbh.FilterationProcess(dynamicReport, GetColumnXElementList());
        }
        /// <summary>
        /// Returns a newly parsed default layout with 19 columns under StandardColumns. Opening,
        /// purchase and sales quantities and values have Total, GroupSum and TotalSum set to 1, HSN
        /// is hidden, and the Product column's TypeId comes from MstTypeId.TypeName_Product. It
        /// backs the constructor when no layout is saved, and it is passed to every print, export,
        /// pivot and chart call.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str =
            " <ReportConfigurationData>" +
            " <StandardColumns>" +
            " <Column RNo='1' Binding='BProduct' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' " +
            " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.TypeName_Product) + "'/>" +
            " <Column RNo='2' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' " +
            " Width='150' IsHidden='1' " +
            " Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' /> " +
            " <Column RNo='3' Binding='OpeningQty' ColumnName='Opening Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' " +
            " GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
            " <Column RNo='4' Binding='OpeningUnitCost' ColumnName='Opening Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
            " Total='0' " +
            " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' IsFiltered='0'/>" +
            " <Column RNo='5' Binding='OpeningValue' ColumnName='Opening Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' " +
             " GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
             " <Column RNo='6' Binding='PurchaseQty' ColumnName='Purchase Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' " +
             " GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
             " <Column RNo='7' Binding='PurchaseUnitCost' ColumnName='Purchase Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
            " Total='0' " +
            " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' IsFiltered='0'/>" +
            " <Column RNo='8' Binding='PurchaseValue' ColumnName='Purchase Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' " +
            " GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
            " <Column RNo='9' Binding='SalesQty' ColumnName='Sales Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' " +
            " GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
            " <Column RNo='10' Binding='SalesRate' ColumnName='Sales Rate' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
            " Total='0' " +
            " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' IsFiltered='0'/>" +
            " <Column RNo='11' Binding='SalesValue' ColumnName='Sales Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' " +
             " GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' IsFiltered='0'/>" +
             " <Column RNo='12' Binding='IssueCostQty' ColumnName='Issue Cost Qty' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
            " Total='0' " +
            " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='9' IsFiltered='0'/> " +
            " <Column RNo='13' Binding='IssueCostUnitCost' ColumnName='Issue Cost Unit Cost' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
            " Total='0' " +
            " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' IsFiltered='0'/>" +
            " <Column RNo='14' Binding='IssueCostValue' ColumnName='Issue Cost Value' Caption='' DataType='Amount' Width='150' IsHidden='0' " +
            " Total='0' " +
            " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='9' IsFiltered='0'/>" +
             " <Column RNo='15' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='0' " +
            " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='9' IsFiltered='0'/>" +
             " <Column RNo='16' Binding='BalanceUnitCost' ColumnName='Balance Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
            " Total='0' " +
            " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' IsFiltered='0'/>" +
            " <Column RNo='17' Binding='BalanceValue' ColumnName='Balance Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' " +
            " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='9' IsFiltered='0'/>" +
            " <Column RNo='18' Binding='ProfitabilityUnitCost' ColumnName='Profitability Unit Cost' Caption='' DataType='Rate' Width='150' IsHidden='0' " +
            " Total='0' " +
            " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' IsFiltered='0'/>" +
            " <Column RNo='19' Binding='ProfitabilityTotalValue' ColumnName='Profitability Total Value' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='0' " +
            " GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' " +
            " PivotType='2' IsFiltered='0'/>" +
            " </StandardColumns> " +
            " </ReportConfigurationData> ";
            // Each call parses a fresh tree, so callers may change the result without affecting
            // later calls.
            return XElement.Parse(str);
        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are numbered from 1, so the row at index 0 shows 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Cell styles come from the colored column definitions. The totals are read only after
        /// loading, so they come from the freshly bound rows before the grid redraws them.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignCellStyle(dynamicReport.dgReport,colorsColumnXEle);
            GetReportValuesWhenViewClick();
            GetFilterList(dynamicReport.dgReport, classList, columnList);
            dynamicReport.dgReport.UpdateTotalSummary();
        }
        /// <summary>
        /// Loads the report only when both dates are set and a branch with a positive Id is chosen.
        /// The filter XML carries the product, branch and date range. The stored procedure's XML
        /// result is turned into rows, narrowed by any saved conditions and regrouped when group-by
        /// values exist. An empty result clears the whole report, and a failed check shows one
        /// message instead.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd) && _viewModel._summaryData.Branch != null && _viewModel._summaryData.Branch.Id > 0)
            {
                XElement xEle = _viewModel.GetReportFilterXElement(_viewModel._summaryData.Product.Id, _viewModel._summaryData.Branch.Id, _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string result = dch.GetResultFromDataBase(SPName.CALC_COMPUTEITEMWISEPROFITABILITYFIFO.ToString(), xEle, TransType.MIS.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xml = XElement.Parse(result);
                    editTransactionCheking = true;
                    editTransactionXElement = xml;
                    // The parsed result is also kept on the login session.
                    LoginUserSession.reportXElement = xml;

                    List<DynamicItemWiseProfitabilityReportData> reportsdataList = _viewModel.GetReportDataList(xml);

                    if (conditionsList.Count > 0)
                    {
                        // Conditions are applied before grouping, so grouped totals only cover
                        // rows that pass them.
                        reportsdataList = gbh.GetConditionsDataList(reportsdataList, conditionsList).Cast<DynamicItemWiseProfitabilityReportData>().ToList();
                    }

                    #region Setting Groupby Functionality
                    if (keysList != null && valuesList != null)
                    {
                        // Grouping needs at least one value column; keys alone do not trigger it.
                        if (valuesList.Count > 0)
                        {
                            xml = gbh.GetSummaryDataList(reportsdataList, keysList, valuesList);
                            List<XElement> resultdataList = xml.Elements("Data").ToList();
                            // If grouping yields no Data elements, the conditioned, ungrouped rows
                            // are kept.
                            if (resultdataList != null && resultdataList.Count > 0)
                            {
                                reportsdataList = new List<DynamicItemWiseProfitabilityReportData>();
                                foreach (XElement xEle1 in resultdataList)
                                {
                                    var data = _viewModel.GetReportData(xEle1, reportsdataList);
                                    reportsdataList.Add(data);
                                }
                            }
                        }
                    }
                    #endregion

                    classList = reportsdataList;
                    // Summary figures are computed from the loaded rows before the grid is bound.
                    _viewModel.SummaryData(classList);

                    // Clearing ItemsSource first makes the grid drop the previous rows before it
                    // binds the new list.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // An empty result still leaves one default-constructed row in classList. It is
                    // added after binding and after the summary was computed.
                    if (classList.Count == 0)
                    {
                        classList.Add(new DynamicItemWiseProfitabilityReportData());
                    }
                }
                else
                {
                    // A null or empty database result resets the dates to today and discards all
                    // loaded data and filters.
                    ClearReport();
                }
            }
            else
            {
                 // Checks run in this order and only the first that applies is shown. They read
                 // the date pickers, whereas the guard above reads the view model's date strings.
                 if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
                else if (dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else if (_viewModel._summaryData.Branch == null || _viewModel._summaryData.Branch.Id == 0)
                {
                    msh.MessageBox(MessageType.Information, "Please Select Branch.");
                }
                else if (_viewModel._summaryData.Product == null || _viewModel._summaryData.Product.Id == 0)
                {
                    msh.MessageBox(MessageType.Information, "Please Select Product.");
                }

            }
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
        /// Opens print design for this menu item in print mode, passing new, empty report-data
        /// objects as the three data arguments.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper ndph = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            ndph.PrintDesignProcess(new DynamicItemWiseProfitabilityReportData(), new DynamicItemWiseProfitabilityReportData(), new DynamicItemWiseProfitabilityReportData(), PrintMode.Print.ToString());
        }

        /// <summary>
        /// Printing, advanced printing, export and email each pass the default column definition,
        /// the current summary data and the options panel to ConfigurationHelper, and return its
        /// result.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Always returns true once the grid layout has been handed to ConfigHelperForTrans
        /// together with the default columns.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chpt = new ConfigHelperForTrans();
            chpt.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        /// <summary>
        /// Resets both date pickers to now before the view model is replaced.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Replaces the view model, so every filter and summary value starts fresh. The options
        /// panel is rebound, the grid emptied, the branch list reloaded and classList cleared.
        /// dicList is left as it was until GetFilterList next runs.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ItemWiseProfitabilityViewModel();

            // Setting null first forces the panel to rebind to the new summary data.
            spOptions.DataContext = null;
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            _viewModel.BranchList = ch.GetUserWiseBranchesListInCommonMstDataFormat();
            comboBranch.ItemsSource = _viewModel.BranchList;
            classList.Clear();
        }

        /// <summary>
        /// Typing and key handling in the branch combo are delegated to ConfigurationHelper, which
        /// works against the view model's current branch list.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.TypeName_Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Form);
        }
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.TypeName_Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.Form);
        }

        #region pivot Chart Reports
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Elements().Elements() yields the Column elements under StandardColumns, which are
            // merged with the user's required columns before the pivot is built. The chart handler
            // below does the same.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicItemWiseProfitabilityReportData());
        }
        #endregion

    }
}
