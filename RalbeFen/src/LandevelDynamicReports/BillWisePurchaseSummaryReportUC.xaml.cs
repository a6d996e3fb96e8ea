/*
 * Builds and shows a bill-wise purchase summary grid and serves it to the host through IReport.
 * The constructor reads the saved report configuration, which sets the grid columns, colour-styled
 * columns, formula columns, group-by keys and values, and conditions; without it, a built-in
 * default column layout is used. On View, the dates in the view model's summary data become a
 * filter element for a database call. The call returns XML rows, which are turned into data
 * objects and bound to the grid. Print, export, email, pivot, chart and layout saving pass the
 * grid, the default column layout, FormulaXEle and the summary data on to helper calls. _viewModel
 * is replaced whenever the report is cleared, so code reaching through it must run after the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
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
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.LandevelDynamicReports
{
    public partial class BillWisePurchaseSummaryReportUC : UserControl, IReport
    {
        /// <summary>
        /// Readonly, so it is assigned only in the constructor; the parameterless constructor
        /// leaves it at 0.
        /// </summary>
        private readonly int _menuItemId = 0;
        private DynamicRetailPurchaseVouchersReportViewModel _viewModel;
        private LandevelMenuItemData _fmData;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        private TrailVersionHelper tvh;
        private Dictionary<string, string> filterDict;
        private List<DynamicRetailPurchaseVouchersReportData> classList;
        private XElement FormulaXEle;
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// This initial ColumnsData element is replaced by a Columns element in
        /// ApplyingConfiguration before anything reads it.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Holds the StandardColumns element from the saved configuration; stays null when the
        /// configuration has no StandardColumns child.
        /// </summary>
        private XElement configColumnsListXEle;
        private List<ReportConfigConditionsData> conditionsList;
        private XElement editTransactionXElement;
        private List<XElement> userRequiredColumnsList;
        private ReportConfigGroupByHelper gbh;
        private MSGHelper msh;

        /// <summary>
        /// Calls neither InitializeComponent nor any field setup, so every helper, list and view
        /// model stays null on this path.
        /// </summary>
        public BillWisePurchaseSummaryReportUC()
        {
        }

        public BillWisePurchaseSummaryReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = fmData.MenuItemId;
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();

            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();

            filterDict = new Dictionary<string, string>();
            classList = new List<DynamicRetailPurchaseVouchersReportData>();

            // The options panel binds to the summary data object that holds the from and to dates
            // read when View is clicked.
            spOptions.DataContext = _viewModel._summaryData;
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Must run before the Tag assignment below, because it swaps colorsColumnXEle for the
            // element that Tag should hold.
            ApplyingConfiguration();
            AssignComboBoxItemsSource();

            // Tag receives the Columns element built in ApplyingConfiguration, which holds copies
            // of every configured column that has a ColumnColor child.
            this.Tag = colorsColumnXEle;
        }

        private void AssignComboBoxItemsSource()
        {
            // The branch list is stored on the view model, so it has to be reassigned each time
            // _viewModel is replaced.
            _viewModel.BranchList = new ConfigurationHelper().GetBranchesListBranchWise();
            comboBranch.ItemsSource = _viewModel.BranchList;
        }

        private void ApplyingConfiguration()
        {
            // Walks each top-level element of the saved configuration once and routes it by name;
            // unknown names are ignored.
            var reportConfigurationDataXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");

            if (reportConfigurationDataXEle != null && reportConfigurationDataXEle.HasElements)
            {
                foreach (var reportXele in reportConfigurationDataXEle.Elements())
                {
                    if (reportXele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, so if the name appears
                        // twice, the first one is processed twice.
                        var configurationDataXEle = reportConfigurationDataXEle.Element("StandardColumns");
                        configColumnsListXEle = configurationDataXEle;

                        if (configurationDataXEle != null && configurationDataXEle.HasElements)
                        {
                            // The whole configuration element is passed, not just its
                            // StandardColumns child.
                            dynamicReport.AddDataGridColumns(reportConfigurationDataXEle);

                            foreach (var configXEle in configurationDataXEle.Elements())
                            {
                                // A column is colour-styled only when it has child elements and
                                // one of them is ColumnColor; because the column already has a
                                // parent, Add stores a copy.
                                if (configXEle.Element("ColumnColor") != null && configXEle.HasElements)
                                {
                                    colorsColumnXEle.Add(configXEle);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns element with no Column children falls back to the
                            // 26 default columns.
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (reportXele.Name.ToString().Equals("FormulaColumn"))
                    {
                        var formulaColumnsXEle = reportConfigurationDataXEle.Element("FormulaColumn");

                        if (formulaColumnsXEle != null && formulaColumnsXEle.HasElements)
                        {
                            // FormulaXEle stays null when FormulaColumn is absent or empty, and
                            // later print, export and load calls receive that null.
                            FormulaXEle = formulaColumnsXEle;
                        }
                    }
                    else if (reportXele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read; any other child of
                        // GroupByData is skipped.
                        foreach (var groupByEle in reportXele.Elements())
                        {
                            if (groupByEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByEle);
                            }
                            else if (groupByEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByEle);
                            }
                        }
                    }
                    else if (reportXele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(reportXele);
                    }
                }
            }
            else
            {
                // Reached when no configuration is stored or it has no children.
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
        }

        public XElement
            GetColumnXElementList()
        {
            // Parsed again on every call, so each caller gets a new, unattached tree: a
            // ReportConfigurationData root, one StandardColumns child and 26 Column elements
            // numbered RNo 0 to 25. Qty and all amount columns have Total, GroupSum and TotalSum
            // set to 1, while User, Time and CST start hidden. The TypeId values come from the
            // integer values of the MstTypeId members.
            var defaultColumnsXEleString = " <ReportConfigurationData> " +
    "<StandardColumns>" +
    "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
    "<Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='3' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
    "<Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Dyn_Branch).ToString() + "'/>" +
    "<Column RNo='5' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Dyn_Location).ToString() + "'/>" +
    " <Column RNo='6' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='7' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Dyn_VoucherType).ToString() + "'/>" +
    " <Column RNo='8' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Dyn_Executive).ToString() + "'/>" +
    " <Column RNo='9' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='10' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='11' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='12' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> " +
    "<Column RNo='13' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> " +
    "<Column RNo='14' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='15' Binding='GMD' ColumnName='GMD' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='16' Binding='AssVal' ColumnName='AssVal' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='17' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='18' Binding='CST' ColumnName='CST' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='19' Binding='LBT' ColumnName='LBT' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='20' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='21' Binding='BillMargin' ColumnName='BillMargin' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='22' Binding='Roundoff' ColumnName='Roundoff' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='23' Binding='BillValue' ColumnName='BillValue' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='24' Binding='SalesGross' ColumnName='SalesGross' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +
    "<Column RNo='25' Binding='NetSalesGross' ColumnName='NetSalesGross' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/> " +


    "</StandardColumns> </ReportConfigurationData> ";
            // Callers that need the Column elements go two levels down, as the pivot and chart
            // handlers do with Elements().Elements().
            return XElement.Parse(defaultColumnsXEleString);
        }

        private void ClearReportData()
        {
            // A new view model resets the summary data, including the dates that the View check
            // reads.
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();
            spOptions.DataContext = null;
            // The panel is pointed at null before the new summary object, so its bindings let go
            // of the old one first.
            spOptions.DataContext = _viewModel._summaryData;
            // Rebinds the branch combo to a list on the new view model.
            AssignComboBoxItemsSource();
            dynamicReport.dgReport.ItemsSource = null;
            // Empties the list in place; the grid has already been detached from it on the line
            // above.
            classList.Clear();
        }

        #region IReport Members

        public int ReportID { get; set; }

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
            // _menuItemId is set from _fmData.MenuItemId in the constructor, so the print design,
            // print, email and advanced print calls receive this report's menu item id.
            var productPrintHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Designer.ToString());
            // Passes three new, empty data objects together with the Designer mode string.
            productPrintHelper.PrintDesignProcess(new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), PrintMode.Designer.ToString());
        }

        public bool PrintReport()
        {
            // Receives both the built-in default columns and configColumnsListXEle, which is null
            // when no StandardColumns were saved.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaXEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export uses _summaryDataSource, while print uses _summaryData; both are taken from
            // the current view model.
            var res = ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport,
                _viewModel._summaryDataSource,
                GetColumnXElementList(),
                FormulaXEle,
                _fmData.MenuItemName,
                _viewModel._summaryData,
                spOptions);

            return res;
        }

        public bool EmailReport(XElement xele)
        {
            // The xele parameter is not passed on; the menu item id, grid, default columns,
            // formula columns and summary values are.
            var res = ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,
                dynamicReport.dgReport,
                _viewModel._summaryDataSource,
                GetColumnXElementList(),
                FormulaXEle,
                _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            return res;
        }

        public bool SaveConfigSettings()
        {
            var configurationHelper = new ConfigHelperForTrans();
            // The result of the layout save is not checked, and the method returns true afterwards
            // in every case.
            configurationHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());


            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are set to the current date before the view model is replaced, so
            // whether the new summary data holds these dates depends on the bindings.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        #endregion IReport Members

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // The cell styles from the colour-styled columns are applied before the rows are
            // loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void GetReportValuesWhenViewClick()
        {
            // Validity is judged by the date strings on the summary data, not by the pickers; the
            // pickers are read only to choose the warning message.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)
                && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The menu id is the fixed RetailPurchaseSummaryReport value, not _menuItemId, so
                // the filter is the same whatever menu opened this control.
                XElement reportXEle = _viewModel.GetReportFilterXElementForPurchaseSummaryReport(Convert.ToInt32(MenuItemId.RetailPurchaseSummaryReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);

                string sqlReturnResult = string.Empty;
                // Returns an XML string; an empty or null result clears the whole report.
                sqlReturnResult = dch.GetResultFromDataBase(SPName.ReportsLayout.ToString(), reportXEle,
                    TransType.Select.ToString());


                if (!string.IsNullOrEmpty(sqlReturnResult))
                {
                    var xele = XElement.Parse(sqlReturnResult);

                    // Example: BillMargin="" becomes BillMargin="0", while a row with no
                    // BillMargin attribute is left as it is; every blank margin therefore reaches
                    // GetReportDataList as zero.
                    foreach (var ele in xele.Elements())
                    {
                        if (ele.Attribute("BillMargin") != null && string.IsNullOrEmpty(ele.Attribute("BillMargin").Value))
                        {
                            ele.Attribute("BillMargin").Value = "0";
                        }
                    }

                    editTransactionXElement = xele;
                    // The raw result is also stored on the static LoginUserSession, so it stays
                    // reachable after this control is cleared.
                    LoginUserSession.reportXElement = xele;
                    // FormulaXEle is passed so that formula columns can be computed from each row.
                    var reportDataList = _viewModel.GetReportDataList(xele, FormulaXEle);
                    classList = reportDataList;

                    // ItemsSource is set to null first so the grid reloads even if the same list
                    // reference is assigned again.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // When there are no rows, the grid is detached from the empty list and shows
                    // nothing.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // An empty database result resets the view model and with it the selected
                    // dates.
                    ClearReportData();
                }
            }
            else if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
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

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; no row is added here.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text is checked against the branch list of the current view model.
            ch.BranchComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.BranchList);
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Combines the user's required columns with the Column elements of the default layout;
            // the default layout is parsed again for the column-list argument.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaXEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same column merge as the pivot, plus an empty data object.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaXEle, new DynamicRetailPurchaseVouchersReportData());
        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this call passes neither the control itself nor FormulaXEle.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
