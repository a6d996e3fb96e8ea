/*
 * Shows a pending purchase orders report in a WPF user control built around a DevExpress grid. The
 * constructor loads the saved report configuration, which sets the grid columns and stores the
 * colour columns, formula element, group-by keys and values, and filter conditions in fields.
 * Clicking View checks the date range, fetches rows through a stored procedure, applies
 * conditions, then grouping, then formulas, and binds the result to the grid. Pivot, chart, print,
 * export, email and layout saving each pass the grid and the built-in column XML to helper
 * classes. ApplyingConfiguration sets the shared fields once, and every later call only reads
 * them.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.ReportsModel;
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
using FenlaTra;
using ZendaVan;
using RalbeFen.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for PendingPurchaseOrdersReportUC.xaml
    /// </summary>
    public partial class PendingPurchaseOrdersReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed to the constructor; it supplies MenuItemId and MenuItemName and is also
        /// stored as the report control's Tag.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Its _summaryData is the DataContext of spOptions and holds the date strings that View
        /// checks. ClearReportData replaces this object, so spOptions must be bound again
        /// afterwards.
        /// </summary>
        private PurchaseListingReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; each successful View replaces it and ClearReportData
        /// empties it.
        /// </summary>
        List<PurchaseListingReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// Set only when the configuration has a FormulaColumn element with children; while it is
        /// null, View skips the formula step.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Grouping on View needs both this list and valuesList to be non-null, and valuesList must
        /// also be non-empty.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions read from the configuration; when the list is empty, View does not
        /// filter the rows.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// The saved StandardColumns element, or null when the configuration has none; the print
        /// methods receive it.
        /// </summary>
        XElement configColumnsListXEle = null;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        // To Get User Required Coulmns
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// ApplyingConfiguration replaces this initial value with a new "Columns" element before
        /// the constructor reads it.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        private DataConnHelper dch;
        private MSGHelper msh;


        public PendingPurchaseOrdersReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            _viewModel = new PurchaseListingReportViewModel();
            classList = new List<PurchaseListingReportData>();
            filterDict = new Dictionary<string, string>();
            msh = new MSGHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            // Loaded before ApplyingConfiguration, because every column set that method adds is
            // merged with these user-required columns.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Must run after InitializeComponent, because it adds columns to dynamicReport.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.TransactionId = MenuItemId.PendingPurchaseOrders;
            dynamicReport.Tag = _fmData;
            this.Loaded += PendingPurchaseOrdersReportUC_Loaded;
            // Tag receives the "Columns" element that ApplyingConfiguration built and filled, not
            // the field's initial "ColumnsData" element.
            this.Tag = colorsColumnXEle;
        }
        private void PendingPurchaseOrdersReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded so the focus setup works on spOptions once it is part of the
            // displayed tree.
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Skips InitializeComponent and creates no helpers, so ch, the view model and the lists
        /// stay null.
        /// </summary>
        public PendingPurchaseOrdersReportUC()
        {
        }

        #region Methods

        private void ApplyingConfiguration()
        {
            // When this configuration is null or has no children, the built-in columns from
            // GetColumnXElementList are used instead.
            XElement reportConfigurationXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if (reportConfigurationXEle != null && reportConfigurationXEle.HasElements)
            {
                foreach (XElement subele in reportConfigurationXEle.Elements())
                {
                    if (subele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is subele when
                        // the configuration holds only one. Grid columns are added only in this
                        // branch, so a configuration without StandardColumns adds none.
                        XElement columnsListXEle = reportConfigurationXEle.Element("StandardColumns");
                        configColumnsListXEle = columnsListXEle;
                        if (columnsListXEle != null && columnsListXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsListXEle.Elements().ToList()));
                            // Get Column & Row Wise Elements Here
                            foreach (XElement ele in columnsListXEle.Elements())
                            {
                                // Only columns that have a ColumnColor or RowColor child are
                                // collected; btnView_Click later uses them to style rows and
                                // cells.
                                if ((ele.Element("ColumnColor") != null || ele.Element("RowColor") != null) && ele.HasElements)
                                {
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the built-in layout.
                            // The two Elements calls go from the root through StandardColumns to
                            // its 27 Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (subele.Name.ToString().Equals("FormulaColumn")) // For Getting Formula Element Data
                    {
                        XElement formulaColumnXEle = reportConfigurationXEle.Element("FormulaColumn");
                        if (formulaColumnXEle != null && formulaColumnXEle.HasElements)
                        {
                            // An empty FormulaColumn element leaves FormulaEle null.
                            FormulaEle = formulaColumnXEle;
                        }
                    }
                    else if (subele.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupElement in subele.Elements())
                        {
                            // GroupByData may hold GroupByKeys and GroupByValues; any other child
                            // is ignored.
                            if (groupElement.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupElement);
                            }
                            else if (groupElement.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupElement);

                            }
                        }
                    }
                    else if (subele.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(subele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are applied again on every View click from the colour columns collected at
            // construction, then the data is loaded.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot receives the merged column list, the grid, the summary data, the full
            // built-in column XML and the formula element.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same arguments as the pivot, plus a new empty PurchaseListingReportData instance.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList,GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new PurchaseListingReportData());
        }

        private void GetReportValuesWhenViewClick()
        {
            // Checks the view model's date strings, but the filter below is built from the date
            // pickers' SeleDateAsStr values.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement xele = _viewModel.GetPendingReportFilterXElement(dpFromDate.SeleDateAsStr, dpToDate.SeleDateAsStr, Convert.ToInt32(PendingType.PendingPurchaseOrders));
                // The helper returns a general list, which is cast row by row to
                // PurchaseListingReportData.
                List<PurchaseListingReportData> Templist = dch.GetReportDataList(SPName.sp_GetPendingReportsData.ToString(), xele, TransType.sp_GetPendingReportsData.ToString(), new PurchaseListingReportData()).Cast<PurchaseListingReportData>().ToList();
                if (Templist != null && Templist.Count > 0)
                {
                    // Conditions run before grouping, so grouping sees only the rows that passed
                    // the filter.
                    if (conditionsList.Count > 0)
                    {
                        Templist = gbh.GetConditionsDataList(Templist, conditionsList).Cast<PurchaseListingReportData>().ToList();
                    }
                    // keysList is only checked for null; the valuesList count decides whether
                    // grouping runs.
                    if ((keysList != null && valuesList != null) && valuesList.Count > 0)
                    {
                        Templist = gbh.GroupingTheGivenListByUsingKeysAndValues(Templist, keysList, valuesList, new PurchaseListingReportData()).Cast<PurchaseListingReportData>().ToList();
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lambda to run for every row. Each lambda returns its
                        // own x, so this list holds the same row objects that Templist binds
                        // below.
                        var FormulaTempList = Templist.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = Templist;
                    // Clearing the source first makes the grid drop the previous rows before the
                    // new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Reachable when the query returned rows but conditions or grouping removed
                    // all of them.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // A null or empty result resets the summary and the grid, so rows from an
                    // earlier View do not stay on screen.
                    ClearReportData();
                }
            }
            else
            {
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Critical, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Critical, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Critical, "Please Select From Date.");
                }
            }
        }

        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList keeps its rows.
            dynamicReport.dgReport.ItemsSource = null;
        }

        #endregion

        #region Getting Column Details For ReportConfigurationData

        /// <summary>
        /// Builds the default layout: 27 Column elements numbered RNo 0 to 26. TypeId values are
        /// MstTypeId members converted to int. Only Raised Qty and Pending Qty have Total, GroupSum
        /// and TotalSum set to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string str = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
             + "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' />"
             + "<Column RNo='7' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone) + "' />"
             + "<Column RNo='8' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "' />"
             + "<Column RNo='9' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Ledger) + "'  />"
             + "<Column RNo='10' Binding='PartyGST' ColumnName='GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
+ "<Column RNo='11' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.LedgerExecutive) + "' />"
             + "<Column RNo='12' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.LedgerCostCentre) + "' />"
             + "<Column RNo='13' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
             + "<Column RNo='14' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Product) + "' />"
             + "<Column RNo='15' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>"
             + "<Column RNo='16' Binding='RaisedQty' ColumnName='Raised Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />"
             + "<Column RNo='17' Binding='PendingQty' ColumnName='Pending Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />"
             + "<Column RNo='18' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
             + "<Column RNo='19' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
             + "  <Column RNo='20' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
             + "<Column RNo='21' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + "' />"
             + "<Column RNo='22' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "' />"
             + "<Column RNo='23' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
             + "<Column RNo='24' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
             + "<Column RNo='25' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductUnit) + "' />"
             + "<Column RNo='26' Binding='CF' ColumnName='CF' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />"
             + "</StandardColumns></ReportConfigurationData>  ";          
            // Parsed again on every call, so each caller gets its own tree.
            return XElement.Parse(str);
        }
        #endregion

        public int ReportID { get; set; }
        #region IReport Members And General Members

        public int ReportOptions()
        {
            // Returns the constant 1.
            return 1;
        }

        public bool ViewReport()
        {
            return true;
        }

        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.e_print.ToString());
            // Calls the print design process in print mode with three new, empty data instances.
            pdh.PrintDesignProcess(new PurchaseListingReportData(), new PurchaseListingReportData(), new PurchaseListingReportData(), PrintMode.e_print.ToString());
        }

        // For whole Screen Print with screen headers
        public bool PrintReport()
        {
            // Passes this control and spOptions so the on-screen headers and options are included
            // in the print.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        // For Entire Data Print without Screen Headers
        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this does not pass FormulaEle or the control itself.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // The export uses both _summaryDataSource and _summaryData from the current view
            // model.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions); ;
        }

        public bool EmailReport(XElement xele)
        {
            int menuItemId = _menuItemId;
            // Same arguments as ExportReport, with the menu item id added in front.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            // Saves the current grid layout against the built-in column XML; the method returns
            // true once this call returns.
            cht.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Both pickers are reset to the current date before the data is cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        private void ClearReportData()
        {
            // A new view model replaces the summary, so the next line points spOptions at the new
            // summary object.
            _viewModel = new PurchaseListingReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }
        #endregion
    }
}
