/*
 * Lists retail sales invoices for a single date and can turn the selected ones into purchase
 * invoices. The constructor reads the saved report configuration to set up grid columns, coloured
 * columns, a formula element, filter conditions and grouping. The View button fetches rows, runs
 * them through formulas, then conditions, then grouping, and binds the result to the grid. The
 * Convert button handles each row whose Select flag is set: it looks up master records, checks for
 * executed pendings, deletes the original sales voucher while keeping its product lines, and saves
 * a new purchase invoice built from those lines. For each row these steps share state through
 * fields (master records, product lines, transaction id), so the delete must run before the save.
 */
using PrivoLia.RetailModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ValdaVio;
using ZendaVan;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Newtonsoft.Json;
using TalleTor.Rules;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Grid;
using TalleTor.DataModel;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for RetailSalesConvertionReportNewUC.xaml
    /// </summary>
    public partial class RetailSalesConvertionReportNewUC : UserControl, IReport
    {
        #region HeaderVariablesCreation

        /// <summary>
        /// Menu item given to the constructor; it keys the configuration lookup, becomes the report
        /// grid's Tag and supplies the menu item name used by export and email.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// _transId is assigned in ShortageTransactionSavingProcess before the save XML is built,
        /// and the header, product and stock ledger builders all read it. It must be set before any
        /// of them run.
        /// </summary>
        int _menuItemId = 0; long _transId = 0;

        /// <summary>
        /// ClearReportData replaces this with a new instance and rebinds spOptions, so nothing
        /// should keep a reference to the old _summaryData across a clear.
        /// </summary>
        private RetailSalesInvoicesReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        private List<RetailSalesInvoicesReportData> classList;
        /// <summary>
        /// FormulaEle stays null unless the configuration has a non-empty FormulaColumn element.
        /// When it is null, the formula step on View is skipped, and the null is still passed to
        /// the print, export, pivot and chart helpers.
        /// </summary>
        private ConfigurationHelper ch; private XElement FormulaEle; 
        /// <summary>
        /// The key, value and condition lists start empty in the constructor and are replaced only
        /// when the configuration has matching elements. configColumnsListXEle holds the configured
        /// StandardColumns element and stays null when there is none.
        /// </summary>
        private List<string> keysList; private List<string> valuesList; private List<ReportConfigConditionsData> conditionsList; private XElement configColumnsListXEle;
        
        /// <summary>
        /// gbh parses the grouping and condition configuration and also applies it to fetched rows.
        /// tvh is created in the constructor but not read anywhere else in this class.
        /// </summary>
        private ReportConfigGroupByHelper gbh; private TrailVersionHelper tvh;
        /// <summary>
        /// This initial "ColumnsData" element is replaced by ApplyingConfiguration with a "Columns"
        /// element that collects the configured columns carrying a ColumnColor.
        /// </summary>
        CommonMstData _location = new CommonMstData(); private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// These master records are looked up again for each converted row. The header, product and
        /// stock ledger builders and AddDiscRateToExistingXele read their Id values, so they always
        /// reflect the row currently being converted.
        /// </summary>
        CommonMstData _branchId = new CommonMstData(); CommonMstData _storageBin = new CommonMstData();
        private DataConnHelper dch;
        private MSGHelper msh;
        /// <summary>
        /// Columns the user asked for. They are merged with either the configured or the default
        /// column list every time grid, pivot or chart columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private ListHelper lh;
        /// <summary>
        /// Product line elements of the sales voucher being converted.
        /// DeleteSalesTransactionProcess fills this list, and the product and stock ledger builders
        /// then emit one row per element.
        /// </summary>
        private List<XElement> _productXEleList;

        #endregion
        /// <summary>
        /// The order matters here. ch, gbh and userRequiredColumnsList must exist before
        /// ApplyingConfiguration, which uses all three. The Tag assignments come after it because
        /// that method replaces colorsColumnXEle.
        /// </summary>
        public RetailSalesConvertionReportNewUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            dch= new DataConnHelper();lh=new ListHelper();
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new RetailSalesInvoicesReportViewModel();
            classList = new List<RetailSalesInvoicesReportData>();
            filterDict = new Dictionary<string, string>();  
            keysList = new List<string>(); valuesList = new List<string>(); conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();gbh = new ReportConfigGroupByHelper();msh=new MSGHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            // spOptions shows the filter and summary fields, including the date that View reads.
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += RetailSalesConvertionReportNewUC_Loaded;
            dynamicReport.Tag = _fmData;
            // If this ran before ApplyingConfiguration, the Tag would keep the empty initial
            // "ColumnsData" element instead of the collected coloured columns.
            this.Tag = colorsColumnXEle;
            AssignComboBoxItemsSource();
        }

        /// <summary>
        /// Once the control is loaded, the Select column gets the checkbox cell and header
        /// templates from this control's resources.
        /// </summary>
        private void RetailSalesConvertionReportNewUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
            // The foreach casts every grid column to DevExpGridTextColumn, so any column of
            // another type would throw InvalidCastException here.
            foreach (DevExpGridTextColumn gridColumn in dynamicReport.dgReport.Columns)
            {
                if (gridColumn.FieldName.Equals("Select"))
                {
                    gridColumn.CellTemplate = Resources["Select"] as DataTemplate;
                    gridColumn.HeaderTemplate = this.Resources["HeaderSelect"] as DataTemplate;
                }
            }
        }

       
        #region IntialValuesFilling
       
        /// <summary>
        /// The branch list is stored on the view model because comboBranch_PreviewTextInput passes
        /// the same list to the helper for typed search.
        /// </summary>
        private void AssignComboBoxItemsSource()
        {
            _viewModel.BranchList = new ConfigurationHelper().GetBranchesListBranchWise();
            comboBranch.ItemsSource = _viewModel.BranchList;
        }
        #endregion
        /// <summary>
        /// Walks each top-level child of the configuration and handles it by name: StandardColumns
        /// builds grid columns and collects coloured columns, FormulaColumn sets FormulaEle,
        /// GroupByData fills the key and value lists, and Conditions fills conditionsList. Unknown
        /// names are ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement fullConfigData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            // With no configuration, or one with no children, the grid falls back to the default
            // layout from GetColumnXElementList. A configuration whose children include no
            // StandardColumns element adds no grid columns here.
            if (fullConfigData != null && fullConfigData.HasElements)
            {
                foreach (XElement configData in fullConfigData.Elements())
                {
                    if (configData.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child. When that first child
                        // is the one being visited, this is the same element as configData.
                        XElement columnXEle = fullConfigData.Element("StandardColumns");
                        configColumnsListXEle = columnXEle;
                        if (columnXEle != null && columnXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnXEle.Elements().ToList()));
                            foreach (XElement columnXEleInEle in columnXEle.Elements())
                            {
                                // Only columns that contain a ColumnColor child are added to
                                // colorsColumnXEle, which btnView_Click later hands to
                                // AssignCellStyle.
                                if (columnXEleInEle.Element("ColumnColor") != null && columnXEleInEle.HasElements)
                                {
                                    colorsColumnXEle.Add(columnXEleInEle);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the defaults. The two
                            // Elements calls step from the ReportConfigurationData root to
                            // StandardColumns and then to its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (configData.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaXEle = fullConfigData.Element("FormulaColumn");
                        if (formulaXEle != null && formulaXEle.HasElements)
                        {
                            FormulaEle = formulaXEle;
                        }
                    }
                    else if (configData.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are read independently. If one of them is missing, its
                        // list stays as the empty list created in the constructor.
                        foreach (XElement groupByDataInEle in configData.Elements())
                        {
                            if (groupByDataInEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByDataInEle);
                            }
                            else if (groupByDataInEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByDataInEle);
                            }
                        }
                    }
                    else if (configData.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(configData);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        #region ViewingAndDependentEvents
       
        /// <summary>
        /// This parameterless constructor does not call InitializeComponent and creates no helpers
        /// or lists, so the other methods would find their fields null on an instance built this
        /// way.
        /// </summary>
        public RetailSalesConvertionReportNewUC()
        {
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colouring is reapplied from colorsColumnXEle before every fetch.
            ch.AssignCellStyle(dynamicReport.dgReport,colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Fetches rows for one day and filters and groups them before binding. If nothing comes
        /// back, the report is reset instead.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {

            // With no date chosen, View does nothing at all.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The same date is passed as both the start and the end of the range, so only that
                // one day is reported.
                XElement inputXEle = _viewModel.GetReportFilterXElementForRetail((int)MenuItemId.RetailSalesInvoice, _viewModel._summaryData.ToDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // Every returned item is cast to RetailSalesInvoicesReportData; an item of any
                // other type would make Cast throw.
                List<RetailSalesInvoicesReportData> outputDataList = dch.GetReportDataList(SPName.Report_RetailCustomLevelPurchaseInvoices.ToString(), inputXEle, TransType.RetailReport.ToString(), new RetailSalesInvoicesReportData()).Cast<RetailSalesInvoicesReportData>().ToList();
                if (outputDataList != null && outputDataList.Count > 0)
                {
                    if (FormulaEle != null)
                    {
                        // Select is used only for its side effect: GetFormulaXeleData updates each
                        // row in place. The ToList call forces the lazy Select to run, and its
                        // result is discarded.
                        outputDataList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    // Conditions run before grouping, so grouping sees only the rows that passed
                    // the conditions.
                    if (conditionsList.Count > 0)
                    {
                        outputDataList = gbh.GetConditionsDataList(outputDataList, conditionsList).Cast<RetailSalesInvoicesReportData>().ToList();
                    }

                    // Grouping needs at least one value column. An empty keysList is still passed
                    // through when values exist.
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        outputDataList = gbh.GroupingTheGivenListByUsingKeysAndValues(outputDataList, keysList, valuesList, new RetailSalesInvoicesReportData()).Cast<RetailSalesInvoicesReportData>().ToList();
                    }

                    this.classList = outputDataList;
                    // Clearing ItemsSource before assigning the new list makes the grid drop its
                    // old rows before binding.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // The list can be empty here when conditions or grouping removed every row,
                    // even though the database returned data.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // Replaces the view model, so the filter fields in spOptions go back to the
                    // values of a new view model.
                    ClearReportData();
                }
            }
        }
        #endregion
        #region XElementOfReport
        /// <summary>
        /// Builds the default layout on each call by parsing a fresh element, so callers can change
        /// the result without affecting later calls. The root ReportConfigurationData holds
        /// StandardColumns, which holds 24 Column elements.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // The TypeId values for Branch, Location and StorageBin are concatenated in from the
            // MstTypeId enum when the string is built.
            string columnXEleStr = @" <ReportConfigurationData> <StandardColumns><Column RNo='1' Binding='Select' ColumnName='Select' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='2' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "'/><Column RNo='7' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "'/><Column RNo='8' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "'/><Column RNo='9' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/><Column RNo='10' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='11' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='12' Binding='ExchangeQty' ColumnName='Exchange Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='13' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='14' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='CST' ColumnName='CST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='ExchangeAmount' ColumnName='ExchangeAmount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='19' Binding='FinalNet' ColumnName='FinalNet' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='20' Binding='Cash' ColumnName='Cash' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='21' Binding='Card' ColumnName='Card' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='22' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='23' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/><Column RNo='24' Binding='CST' ColumnName='CST' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/></StandardColumns> </ReportConfigurationData> ";
            return XElement.Parse(columnXEleStr);
        }
        #endregion
        #region Report_BasicMethods
       #region IntialValuesFillingsIReportMethods

        /// <summary>
        /// Set by whoever hosts the report; nothing in this class reads it.
        /// </summary>
        public int ReportID { get; set; }
        #endregion
        #region ViewReportingIReportMethods
        /// <summary>
        /// Returns a constant of 1 for every call.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }
        /// <summary>
        /// Always reports success and does no work itself; fetching happens in btnView_Click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }
        #endregion
        #region PrintingIReportMethods
        /// <summary>
        /// Opens the print designer in Print mode for this menu item, passing three new, empty
        /// RetailSalesInvoicesReportData objects to describe the data shape.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            pdh.PrintDesignProcess(new RetailSalesInvoicesReportData(), new RetailSalesInvoicesReportData(), new RetailSalesInvoicesReportData(), PrintMode.Print.ToString());
        }
        public bool PrintReport()
        {
            // Printing is delegated with both the default layout and the configured columns, plus
            // FormulaEle, the summary data and spOptions for the header and summary.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
        #endregion
        #region ExportingIReportMethods
        public string ExportReport()
        {
            // Exports the grid with the summary data source, the default layout, FormulaEle and
            // the menu item name; the helper's return string is passed through.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
       
        #endregion
        #region BasicChangesIReportMethods
        public bool EmailReport(XElement xele)
        {
            // The xele argument is not forwarded; the helper gets the same grid, summary and
            // layout inputs as ExportReport, plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        /// <summary>
        /// Saves the current grid layout against the default column layout and returns true without
        /// checking the outcome.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans chForTrans = new ConfigHelperForTrans();
            chForTrans.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        /// <summary>
        /// Left empty, so refreshing does nothing; the user reloads with View.
        /// </summary>
        public void RefreshReport()
        { }
        #endregion

        #endregion
        #region ReportHelperMethpds
        public void ClearReport()
        {
            ClearReportData();
        }
        /// <summary>
        /// Resets the report: a new view model is created and rebound to spOptions, the grid is
        /// unbound and classList is emptied.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new RetailSalesInvoicesReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is unbound first, so clearing the list it was showing does not leave stale
            // rows on screen.
            classList.Clear();
            foreach (DevExpGridTextColumn gridColumn in dynamicReport.dgReport.Columns)
            {
                if (gridColumn.FieldName.Equals("Select"))
                {
                    // Setting the header template to null and then reassigning it makes the header
                    // be created again from the template.
                    gridColumn.HeaderTemplate = null;
                    gridColumn.HeaderTemplate = this.Resources["HeaderSelect"] as DataTemplate;
                }
            }
        }
        #endregion

        /// <summary>
        /// Pivot and chart both build their columns from the user's columns merged with the default
        /// layout, not from configColumnsListXEle.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData,ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()),dynamicReport.dgReport,_viewModel._summaryData,GetColumnXElementList(),FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new RetailSalesInvoicesReportData());
        }
        /// <summary>
        /// Leaves the grid unbound, which shows an empty report.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        /// <summary>
        /// Typed text in the branch combo box is handled by the helper against the branch list
        /// loaded in AssignComboBoxItemsSource.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.BranchComboBox_PreviewTextInput(sender as ComboBox, e, _viewModel.BranchList);
        }

        /// <summary>
        /// Marks every visible data row as selected. Only rows counted by VisibleRowCount are
        /// touched, so rows hidden by a grid filter keep their flag. Rows come from GetRow, and
        /// group rows are skipped because they are not data rows.
        /// </summary>
        private void chbxHeaderSelect_Checked(object sender, RoutedEventArgs e)
        {
            List<object> resultantValues = new List<object>();
            for (int i = 0; i < dynamicReport.dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dynamicReport.dgReport.GetRowHandleByVisibleIndex(i);
                object row = dynamicReport.dgReport.GetRow(rowHandle);
                if (row != null && !dynamicReport.dgReport.IsGroupRowHandle(rowHandle))
                {
                    resultantValues.Add(row);
                }
            }
            // Rows are collected first and flagged afterwards. Each collected row is cast to
            // RetailSalesInvoicesReportData by the foreach.
            foreach (RetailSalesInvoicesReportData data in resultantValues)
            {
                data.Select = (int)Check.Yes;
            }
        }

        /// <summary>
        /// Mirrors chbxHeaderSelect_Checked, but clears the Select flag on every visible data row.
        /// </summary>
        private void chbxHeaderSelect_Unchecked(object sender, RoutedEventArgs e)
        {
            List<object> resultantValues = new List<object>();
            for (int i = 0; i < dynamicReport.dgReport.VisibleRowCount; i++)
            {
                int rowHandle = dynamicReport.dgReport.GetRowHandleByVisibleIndex(i);
                object row = dynamicReport.dgReport.GetRow(rowHandle);
                if (row != null && !dynamicReport.dgReport.IsGroupRowHandle(rowHandle))
                {
                    resultantValues.Add(row);
                }
            }
            foreach (RetailSalesInvoicesReportData data in resultantValues)
            {
                data.Select = (int)Check.No;
            }
        }

        /// <summary>
        /// Converts each selected row. It looks up the row's masters, checks pendings, deletes the
        /// sales voucher and, only when the delete reports 1, saves a purchase invoice from the
        /// captured product lines. Vouchers that are blocked or fail are gathered into one message.
        /// </summary>
        private void btnConvert_Click(object sender, RoutedEventArgs e)
        {
            // Selection is read from the whole classList, so rows hidden by a grid filter still
            // count if their flag was set earlier.
            List<RetailSalesInvoicesReportData> selectedDatasList = classList.Where(x=>x.Select.Equals((int)Check.Yes)).ToList();
            string selectedVouchersWithDeletingError = string.Empty;
            if(selectedDatasList != null && selectedDatasList.Count>0){
                foreach(RetailSalesInvoicesReportData data in selectedDatasList){
                    _productXEleList = new List<XElement>();
                    // These lookups overwrite the shared fields for each row. The delete, barcode
                    // and save steps below all read them, so they must run before those steps.
                    _branchId = lh.GetMasterDataFromDataBaseUsingName(data.Branch, (int)MstTypeId.Branch);
                    _location = lh.GetMasterDataFromDataBaseUsingName(data.Location, (int)MstTypeId.Location);
                    _storageBin = lh.GetMasterDataFromDataBaseUsingName(data.StorageBin, (int)MstTypeId.StorageBin);
                    // The RetailSalesInvoice menu data is fetched again for each row; it
                    // identifies which voucher type to check and delete.
                    LandevelMenuItemData retailSalesInvoicesFMData = new ListHelper().GetLandevelMenuItemData(MenuItemId.RetailSalesInvoice);
                    // VoucherNo is split on a space into a series and a number. For example, "RS
                    // 15" gives series "RS" and number 15. A value with no space is skipped and is
                    // not added to the error list.
                    string[] vsAndvno = data.VoucherNo.Split(' ');
                    if (vsAndvno != null && vsAndvno.Count() > 1)
                    {

                        // A flag of 0 means the voucher can be deleted. Any other value puts it on
                        // the error list without deleting it.
                        int PendingsCheckFlag = ch.CheckPendingsExecuted(vsAndvno[0], Convert.ToInt32(vsAndvno[1]), retailSalesInvoicesFMData.MenuItemId);
                       
                        if (PendingsCheckFlag == 0)
                        {
                            int deleteSalesTransactionProcessReturn = DeleteSalesTransactionProcess(vsAndvno[0], Convert.ToInt32(vsAndvno[1]), retailSalesInvoicesFMData, data);
                            // The purchase invoice is saved only when the delete returned 1, and
                            // it uses the _productXEleList that the delete step just filled.
                            if (deleteSalesTransactionProcessReturn == 1)
                                ShortageTransactionSavingProcess(data);
                            else
                            {
                                // Failed voucher numbers are joined with " , ". Two failures such
                                // as "RS 15" and "RS 18" give "RS 15 , RS 18".
                                if (!string.IsNullOrEmpty(selectedVouchersWithDeletingError))
                                    selectedVouchersWithDeletingError = selectedVouchersWithDeletingError + " , " + data.VoucherNo;
                                else
                                    selectedVouchersWithDeletingError = data.VoucherNo;

                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(selectedVouchersWithDeletingError))
                                selectedVouchersWithDeletingError = selectedVouchersWithDeletingError + " , " + data.VoucherNo;
                            else
                                selectedVouchersWithDeletingError = data.VoucherNo;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(selectedVouchersWithDeletingError))
                {
                    msh.MessageBox(MessageType.Information, selectedVouchersWithDeletingError + " Transactions are not deleted. \n Because of pendings Executed. \n Remaining selected transactions are deleted.");
                }
                // This success message is shown whenever at least one row was selected, after the
                // failure message if there was one.
                msh.MessageBox(MessageType.Information, "Given vouchers are converted successfully.");
                // The list and grid are emptied after converting, so the user must press View
                // again to see the current data.
                classList.Clear();
                dynamicReport.dgReport.ItemsSource = null;
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select atleast one voucher.");
            }
        }

        /// <summary>
        /// Saves one purchase invoice for a converted row. The new transaction id is the value
        /// returned for the row's branch plus one. If the save result does not parse to a positive
        /// number, the method calls itself again with the same row, which takes a fresh id and
        /// rebuilds the XML.
        /// </summary>
        private void ShortageTransactionSavingProcess(RetailSalesInvoicesReportData data)
        {
            int result = 0;
            _transId = ch.GetTransIdForARequiredBranchAndUserId(_branchId.Id) + 1;
            XElement inputXEle = GetXElementForSave(data);
            string outputFlag = dch.GetResultFromDataBase(SPName.Gsp_Save_RetailPurchaseInvoices.ToString(), inputXEle, TransType.NewTransaction.ToString());
            if (int.TryParse(outputFlag, out result) && result > 0)
            {
            }
            else
                ShortageTransactionSavingProcess(data);
        }
      
        
        /// <summary>
        /// Builds the save request: a Trans root holding the advanced voucher data, the header, the
        /// product rows and the stock ledger rows, in that order. _transId and the shared master
        /// fields must already be set.
        /// </summary>
        private XElement GetXElementForSave(RetailSalesInvoicesReportData data)
        {
            XElement inputXEle = new XElement("Trans");
            // The voucher series comes from the report's ToDate and the branch selected on the
            // summary (HBranch), not from the row's own branch.
            string vSAdvSeries = new VoucherHelper().GetAdvancedVoucherSeries((int)MenuItemId.RetailPurchaseInvoice, _viewModel._summaryData.ToDate, _viewModel._summaryData.HBranch.VoucherSeriesText, "", "", "", "", "", 0, "");
            XElement advXele = ch.GetAdvancedVoucherDataXElement((int)MenuItemId.RetailPurchaseInvoice, vSAdvSeries, 0, 0, false, _transId, 0);
            XElement headerXEle = GetHeaderDataXElement(data);
            XElement productsXEle = GetProductsDataXElementRowWise();
            XElement stockPostingXEle = GetStockLedgerDataXElementRowWiseForOutput();

            inputXEle.Add(advXele, headerXEle, productsXEle, stockPostingXEle);

            return inputXEle;
        }
        /// <summary>
        /// Builds the purchase invoice header. The date comes from the report's ToDate, the branch,
        /// location and bin from the looked-up masters, and the party from a lookup of the row's
        /// Account by name with type 101. RefBillNo keeps the original sales voucher number.
        /// Currency is the company currency with an exchange rate of 1, and most other ids are 0.
        /// </summary>
        public XElement GetHeaderDataXElement(RetailSalesInvoicesReportData data)
        {
            XElement headerXele = new XElement("Header");
            XElement hDataXele = new XElement("HeaderData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RetailPurchaseInvoice)),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", _viewModel._summaryData.ToDateAsyyyyMMdd),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("BranchId", _branchId.Id),
                        new XAttribute("LocationId", _location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AccountId", lh.GetMasterDataFromDataBaseUsingName(data.Account, 101).Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("VATAccountId", 0),
                        new XAttribute("RoundoffAccountId", 0),
                        new XAttribute("VoucherTypeId", 0),
                        new XAttribute("ExecutiveId", 0),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("TaxTypeId", 0),
                        new XAttribute("PriceListId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("OrderVNoId", 0),
                        new XAttribute("MRVNoId", 0),
                        new XAttribute("RefBillNo", data.VoucherNo),
                        new XAttribute("RefBillDate", DateTime.Now),
                        new XAttribute("LRNo", ""),
                        new XAttribute("LRDate", DateTime.Now),
                        new XAttribute("Remarks", data.Remarks),
                        new XAttribute("CSTAccountId", 0),
                        new XAttribute("TaxClassId", 0),
                        new XAttribute("ServiceTaxAccountId", 0),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0),
                        new XAttribute("Broker", ""),
                        new XAttribute("Waybill", ""),
                        new XAttribute("Vehicle", ""),
                        new XAttribute("Driver", ""),
                        new XAttribute("CurrencyId", ch.GetCompanyCurrency().Id),
                        new XAttribute("ExchangeRateTypeId", 0),
                        new XAttribute("ExchangeRate", 1),
                        new XAttribute("BinId", _storageBin.Id),
                        new XAttribute("BRSStatus", ""),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            headerXele.Add(hDataXele);
            return headerXele;
        }
        /// <summary>
        /// Emits one ProductsData row per captured product line, numbered from 1. For example, two
        /// source lines give RNo 1 and 2. Product, unit, quantity, CF, MRP, rate and gross are
        /// copied from the source, Net is set to Gross, and every discount and tax is zero. Each
        /// copied attribute must exist on the source, otherwise reading its Value throws.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement productsXele = new XElement("Products");
            int rno = 0;

            foreach (XElement xele in _productXEleList)
            {
                rno += 1;
                XElement inputXele = new XElement("ProductsData",
                                              new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.RetailPurchaseInvoice)),
                                              new XAttribute("TransId", _transId),
                                              new XAttribute("RNo", rno),
                                              new XAttribute("PendingId", 0),
                                              new XAttribute("ProductId", xele.Attribute("ProductId").Value),
                                              new XAttribute("ContraAccountId", 0),
                                              new XAttribute("UnitId", xele.Attribute("UnitId").Value),
                                              new XAttribute("Qty", xele.Attribute("Qty").Value),
                                              new XAttribute("CF", xele.Attribute("CF").Value),
                                              new XAttribute("FreeUnitId", 0),
                                              new XAttribute("FreeQty", 0),
                                              new XAttribute("FreeCF", 0),
                                              new XAttribute("MRP", xele.Attribute("MRP").Value),
                                              new XAttribute("MRPAmount", xele.Attribute("MRPAmount").Value),
                                              new XAttribute("Rate", xele.Attribute("Rate").Value),
                                              new XAttribute("Gross", xele.Attribute("Gross").Value),
                                              new XAttribute("DiscRate", 0.00),
                                              new XAttribute("Disc", 0.00),
                                              new XAttribute("AddlDiscRate", 0.00),
                                              new XAttribute("AddlDisc", 0.00),
                                              new XAttribute("GrossMinusDisc", 0.00),
                                              new XAttribute("AssVal", 0.00),
                                              new XAttribute("ServiceTaxRate", 0.00),
                                              new XAttribute("ServiceTax", 0.00),
                                              new XAttribute("BEDRate", 0.00),
                                              new XAttribute("BED", 0.00),
                                              new XAttribute("EdCessRate", 0.00),
                                              new XAttribute("EdCess", 0.00),
                                              new XAttribute("SHEdCessRate", 0.00),
                                              new XAttribute("SHEdCess", 0.00),
                                              new XAttribute("CSTRate", 0.00),
                                              new XAttribute("CST", 0.00),
                                              new XAttribute("VATRate", 0.00),
                                              new XAttribute("VAT", 0.00),
                                              new XAttribute("Net", xele.Attribute("Gross").Value),
                                              new XAttribute("ExecutiveId", xele.Attribute("ExecutiveId").Value),
                                              new XAttribute("DepartmentId", 0),
                                              new XAttribute("DivisionId", 0),
                                              new XAttribute("ProjectId", 0),
                                              new XAttribute("ProfitCentreId", 0),
                                              new XAttribute("CostCentreId", 0),
                                              new XAttribute("BinId", _storageBin.Id),
                                              new XAttribute("WarehouseId", 0),
                                              new XAttribute("AreaId", 0),
                                              new XAttribute("BeatId", 0),
                                              new XAttribute("RouteId", 0),
                                              new XAttribute("LocationId", 0),
                                              new XAttribute("AgentId", 0),
                                              new XAttribute("TransporterId", 0),
                                              new XAttribute("LineInfo", xele.Attribute("LineInfo").Value),
                                              new XAttribute("SizeId", xele.Attribute("SizeId").Value),
                                              new XAttribute("ColorId",xele.Attribute("ColorId").Value),
                                              new XAttribute("DueDate", DateTime.Now),
                                              new XAttribute("Narration1", ""),
                                              new XAttribute("Narration2", ""),
                                              new XAttribute("Narration3", ""),
                                              new XAttribute("Narration4", ""),
                                              new XAttribute("Narration5", ""),
                                              new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                              new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                              new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                              new XAttribute("CustomsDutyRate", decimal.Zero),
                                              new XAttribute("CustomsDuty", decimal.Zero),
                                              new XAttribute("AddlDutyRate", decimal.Zero),
                                              new XAttribute("AddlDuty", decimal.Zero),
                                              new XAttribute("TypeId", 0),
                                              new XAttribute("SubTypeId", 0),
                                              new XAttribute("StyleId", 0),
                                              new XAttribute("VariantId", 0),
                                              new XAttribute("MarginRate", decimal.Zero),
                                              new XAttribute("SDiscRate", decimal.Zero),
                                              new XAttribute("RackId", 0),
                                              new XAttribute("StyleNo", string.Empty),
                                              new XAttribute("UPLUG", 0)
                    );

                productsXele.Add(inputXele);
            }
            return productsXele;
        }

        /// <summary>
        /// Emits one stock ledger row per product line, numbered the same way as
        /// GetProductsDataXElementRowWise so the two sections match row for row. Quantity comes
        /// from QtyInBase and value from Gross, together with the row's branch, location, size,
        /// colour and bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement stockLedgerXEle = new XElement("StockLedger");
            int rno = 0;
            foreach (XElement xele in _productXEleList)
            {
                rno += 1;
                XElement StockPostngDataXEle = new VoucherDataHelper().GetStockLedgerDataXElement(Convert.ToInt32(MenuItemId.RetailPurchaseInvoice), _transId, rno, _viewModel._summaryData.ToDateAsyyyyMMdd, _branchId.Id, _location.Id, Convert.ToInt64(xele.Attribute("ProductId").Value), 0, 0, Convert.ToDecimal(xele.Attribute("QtyInBase").Value), Convert.ToDecimal(xele.Attribute("Gross").Value), Convert.ToInt64(xele.Attribute("SizeId").Value), Convert.ToInt64(xele.Attribute("ColorId").Value), _storageBin.Id, 0, string.Empty, 0);
                stockLedgerXEle.Add(StockPostngDataXEle);
            }
            return stockLedgerXEle;
        }
        
        /// <summary>
        /// Loads the sales voucher, keeps its Products children in _productXEleList for the later
        /// save, and then deletes it. When the delete returns 1, a copy of the voucher's nested
        /// elements is enriched and used to update barcode sales data. The method returns the
        /// deletion result, and only 1 counts as deleted.
        /// </summary>
        private int DeleteSalesTransactionProcess(string vs, int vn, LandevelMenuItemData retailSalesInvoicesFMData, RetailSalesInvoicesReportData data)
        {
            _productXEleList = new List<XElement>();
            XElement outputXEle = ch.GetDeletedXelementForUpdateBarcodesData(retailSalesInvoicesFMData, vs, vn, SPName.Gsp_Select_RetailSalesInvoices.ToString());
            foreach (XElement xEle in outputXEle.Elements())
            {
                if (xEle.Name.ToString().Equals("Products"))
                {
                    if (xEle.HasElements)
                        _productXEleList.AddRange(xEle.Elements().ToList());
                }
            }
            int result = TransactionsDeletionProcess(retailSalesInvoicesFMData, vs, vn, SPName.Gsp_Select_RetailSalesInvoices.ToString(), new List<string>());
            if (result == 1)
            {
                XElement delXele = new XElement("Voucher");
                // The grandchildren of the fetched voucher are added under a new Voucher root.
                // LINQ to XML clones elements that already have a parent, so the edits below
                // change only these copies.
                delXele.Add(outputXEle.Elements().Elements());
                AddDiscRateToExistingXele(delXele,data);
                UpdateBarcodesDataForDelete(delXele, data);
            }
            return result;
        }
        /// <summary>
        /// For each ProductsData row, finds the barcode sales row whose Barcode equals the row's
        /// LineInfo. If there is not exactly one such match, it falls back to the first barcode row
        /// with the same RNo. Missing attributes are then added to it: DiscRate, AddlCommissionRate
        /// (taken from AddlDutyRate) and the current branch, location and bin ids. Attributes that
        /// already exist are never overwritten.
        /// </summary>
        private void AddDiscRateToExistingXele(XElement xele,RetailSalesInvoicesReportData data)
        {
            foreach (XElement tempxele in xele.Elements().Elements("ProductsData"))
            {
                List<XElement> productBarSalesInvoiceElewithLineInfoIdAsBarcode = xele.Elements().Elements("ProductsBarcodeSalesData").Where(x => x.Attribute("Barcode").Value.Equals(tempxele.Attribute("LineInfo").Value)).ToList();
                // Two barcode rows sharing one LineInfo give a count of 2, so that product falls
                // through to the RNo match below.
                if (productBarSalesInvoiceElewithLineInfoIdAsBarcode != null && productBarSalesInvoiceElewithLineInfoIdAsBarcode.Count == 1)
                {
                    if (productBarSalesInvoiceElewithLineInfoIdAsBarcode[0].Attribute("DiscRate") == null)
                        productBarSalesInvoiceElewithLineInfoIdAsBarcode[0].Add(new XAttribute("DiscRate", tempxele.Attribute("DiscRate").Value));
                    if (productBarSalesInvoiceElewithLineInfoIdAsBarcode[0].Attribute("AddlCommissionRate") == null)
                        productBarSalesInvoiceElewithLineInfoIdAsBarcode[0].Add(new XAttribute("AddlCommissionRate", tempxele.Attribute("AddlDutyRate").Value));
                    if (productBarSalesInvoiceElewithLineInfoIdAsBarcode[0].Attribute("BranchId") == null) productBarSalesInvoiceElewithLineInfoIdAsBarcode[0].Add(new XAttribute("BranchId", _branchId.Id));
                    if (productBarSalesInvoiceElewithLineInfoIdAsBarcode[0].Attribute("LocationId") == null) productBarSalesInvoiceElewithLineInfoIdAsBarcode[0].Add(new XAttribute("LocationId", _location.Id));
                    if (productBarSalesInvoiceElewithLineInfoIdAsBarcode[0].Attribute("BinId") == null) productBarSalesInvoiceElewithLineInfoIdAsBarcode[0].Add(new XAttribute("BinId", _storageBin.Id));

                }
                else
                {
                    List<XElement> productBarSalesInvoiceElewithLineInfoId = xele.Elements().Elements("ProductsBarcodeSalesData").Where(x => x.Attribute("RNo").Value.Equals(tempxele.Attribute("RNo").Value)).ToList();
                    if (productBarSalesInvoiceElewithLineInfoId != null && productBarSalesInvoiceElewithLineInfoId.Count > 0)
                    {
                        if (productBarSalesInvoiceElewithLineInfoId[0].Attribute("DiscRate") == null)
                            productBarSalesInvoiceElewithLineInfoId[0].Add(new XAttribute("DiscRate", tempxele.Attribute("DiscRate").Value));
                        if (productBarSalesInvoiceElewithLineInfoId[0].Attribute("AddlCommissionRate") == null)
                            productBarSalesInvoiceElewithLineInfoId[0].Add(new XAttribute("AddlCommissionRate", tempxele.Attribute("AddlDutyRate").Value));
                        if (productBarSalesInvoiceElewithLineInfoId[0].Attribute("BranchId") == null) productBarSalesInvoiceElewithLineInfoId[0].Add(new XAttribute("BranchId", _branchId.Id));
                        if (productBarSalesInvoiceElewithLineInfoId[0].Attribute("LocationId") == null) productBarSalesInvoiceElewithLineInfoId[0].Add(new XAttribute("LocationId", _location.Id));
                        if (productBarSalesInvoiceElewithLineInfoId[0].Attribute("BinId") == null) productBarSalesInvoiceElewithLineInfoId[0].Add(new XAttribute("BinId", _storageBin.Id));

                    }
                }
            }
        }

        /// <summary>
        /// Sends each barcode sales row, and each exchange product row, as its own
        /// ProductsBarcodeData request. All of the source element's attributes are copied, and the
        /// database result is not checked.
        /// </summary>
        private void UpdateBarcodesDataForDelete(XElement inputXEle, RetailSalesInvoicesReportData data)
        {
            foreach (XElement tempXEle in inputXEle.Elements().Elements("ProductsBarcodeSalesData"))
            {
                XElement updateBarcodesDataTempXEle = new XElement("ProductsBarcodeData");
                updateBarcodesDataTempXEle.Add(tempXEle.Attributes());
                string outputFalg = dch.GetResultFromDataBase(SPName.Gsp_Save_UpdateProductsBarcodesSalesData.ToString(), updateBarcodesDataTempXEle, TransType.UpdateSalesBarcodes.ToString());
            }
            foreach (XElement tempXEle in inputXEle.Elements().Elements("ExchangeProductsData"))
            {
                XElement updateBarcodesDataTempXEle = new XElement("ProductsBarcodeData");
                // A negative exchange quantity is sent as positive: for example, -2 becomes 2.
                // This also changes the Qty attribute on the copied voucher element.
                if (Convert.ToDecimal(tempXEle.Attribute("Qty").Value) < 0)
                {
                    tempXEle.Attribute("Qty").Value = Convert.ToString(-Convert.ToDecimal(tempXEle.Attribute("Qty").Value));
                }
                updateBarcodesDataTempXEle.Add(tempXEle.Attributes());
                string outputFalg = dch.GetResultFromDataBase(SPName.Gsp_Save_UpdateProductsBarcodesSalesData.ToString(), updateBarcodesDataTempXEle, TransType.UpdateSalesBarcodes.ToString());
            }
        }
        /// <summary>
        /// Fetches the voucher by series and number, and, when the response carries a TransId,
        /// saves it as a deleted transaction and then issues the delete. It returns 1 only when the
        /// delete call returns an empty string, after both file-saving steps have run. An empty
        /// fetch, a missing TransId or any exception, including a parse failure, returns 0.
        /// </summary>
        private int TransactionsDeletionProcess(LandevelMenuItemData _fmData, string vs, int vno, string spName, List<string> tableNamesList)
        {
            int returnFlag = 0;
            string outputFlag = string.Empty;
            XElement inputXEle = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                                                       new XAttribute("VS", vs),
                                                                                       new XAttribute("VN", vno)));
            outputFlag = dch.GetResultFromDataBase(spName, inputXEle, TransType.DeletedVouchersSelect.ToString());
            // Any exception thrown between here and the empty catch, including from the database
            // calls, is swallowed, and returnFlag keeps whatever value it had.
            if (!string.IsNullOrEmpty(outputFlag))
            {
                try
                {
                    XElement outputXEle = XElement.Parse(outputFlag);
                    if (outputXEle != null)
                    {
                        string TransId = string.Empty;
                        string VsId = string.Empty;

                        if (outputXEle.Attribute("TransId") != null)
                        {
                            TransId = outputXEle.Attribute("TransId").Value;
                        }
                        if (outputXEle.Attribute("TransId") != null)
                        {
                            VsId = outputXEle.Attribute("VS").Value;
                        }
                        if (!string.IsNullOrEmpty(TransId))
                        {
                            XElement deleteInputXele = new VoucherDataHelper().GetDeletedVoucherDataXElement(_fmData.MenuItemId, VsId, vno, Convert.ToInt64(TransId));
                            // The fetched voucher XML is attached to the deleted-voucher record
                            // before it is saved.
                            deleteInputXele.Add(outputXEle);
                            string deletionFlag = dch.GetResultFromDataBase(SPName.Gsp_Save_DeletedTransactions.ToString(), deleteInputXele, TransType.DeletedTransaction.ToString());
                            XElement deleteXele = new XElement("Delete", new XElement("DeleteData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("TransId", TransId)));
                            string outputFlagForDelete = dch.GetResultFromDataBase(spName, deleteXele, TransType.Delete.ToString());
                            if (string.IsNullOrEmpty(outputFlagForDelete))
                            {
                                // Both file-saving steps run only after a successful delete, using
                                // the TransId and the raw fetched string.
                                ch.DeletedVoucherDataSaveIntoAFile(_fmData.MenuItemId, TransId);
                                ch.DeletionDataSavingIntoAFileProcess(outputFlag);
                                returnFlag = 1;
                            }
                        }
                    }
                }
                catch { }
            }
            return returnFlag;
        }
        /// <summary>
        /// Advanced printing gets the default layout and the configured columns along with the
        /// summary data and spOptions.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
