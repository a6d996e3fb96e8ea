/*
 * A WPF report control that builds its grid columns from stored configuration, or from a built-in
 * column list when none is stored, and then on demand loads report rows for a date range. The
 * constructor reads the configuration once. That step fills the fields for formulas, grouping,
 * conditions and row or column colours, and the View, print, export, pivot and chart paths all
 * read those fields. Rows come back from a stored procedure as XML. They are filtered, grouped and
 * given formula values in that order, then bound to the grid. Print, export, email and layout
 * saving hand the grid and the column definitions to helper classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

using TalleTor;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Rules;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using GarlaRex.Helpers;
using TalleTor.Helpers;

using RalbeFen.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex;
using ValdaVio;
using DevExpress.Xpf.Grid;
using PrivoLia;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SalesInvoicesWithPaymentDetailsReportUC.xaml
    /// </summary>
    public partial class SalesInvoicesWithPaymentDetailsReportUC : UserControl, IReport
    {
        #region Global Declarations



        /// <summary>
        /// Menu item passed into the constructor. It keys the configuration lookup, is stored in
        /// the grid's Tag, and supplies the report name for export.
        /// </summary>
        private FusilMenuItemData _fmData;
        /// <summary>
        /// Copied from _fmData.MenuItemId in the constructor and passed to the print helpers.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Holds the date range and summary values bound to spOptions. ClearReportData replaces it,
        /// and that is why the DataContext is reassigned there.
        /// </summary>
        private DynamicSalesOrderPaymentViewModel _viewModel;
        /// <summary>
        /// The list currently bound to the grid. ClearReportData empties it.
        /// </summary>
        private List<DynamicSalesOrderPaymentReportData> classList = new List<DynamicSalesOrderPaymentReportData>();
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();        
        /// <summary>
        /// FormulaColumn element from the configuration. It stays null when the configuration has
        /// none or the element has no children, and then the View path skips the formula step.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys read from GroupByData/GroupByKeys. Grouping needs this list to be
        /// non-null, but it may be empty.
        /// </summary>
        private List<string> keysList = new List<string>();
        /// <summary>
        /// Group-by values read from GroupByData/GroupByValues. Grouping runs only when this list
        /// has at least one entry.
        /// </summary>
        private List<string> valuesList = new List<string>();
        /// <summary>
        /// Row conditions from the Conditions element. The View path filters rows only when this
        /// list is non-empty.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        /// <summary>
        /// The configured StandardColumns element. It stays null when the configuration has no such
        /// element, and it is passed to the fallback print path.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        TrailVersionHelper tvh;
        private MSGHelper msh = new MSGHelper();
        /// <summary>
        /// Columns the user requires for this menu item. They are merged with either the configured
        /// or the default columns whenever grid, pivot or chart columns are built. It must be
        /// loaded before ApplyingConfiguration runs.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        #endregion

        #region Constructor & Loding Event

        /// <summary>
        /// Order matters here. InitializeComponent must run before any named control is touched,
        /// the required-column list must exist before ApplyingConfiguration merges it, and
        /// _viewModel must exist before spOptions is bound to its summary.
        /// </summary>
        public SalesInvoicesWithPaymentDetailsReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            _viewModel = new DynamicSalesOrderPaymentViewModel();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            ApplyingConfiguration();
            this.spOptions.DataContext = _viewModel._summaryData;
            this.Loaded += new RoutedEventHandler(SalesOrdersReportUC_Loaded);
            this.dynamicReport.Tag = _fmData;
            // At this point colorsColumnXEle is the "Columns" element built by
            // ApplyingConfiguration, not the field's initial value, so Tag carries only the
            // configured colour columns.
            this.Tag = this.colorsColumnXEle;
        }

        /// <summary>
        /// Runs once the control is loaded and its visual tree exists, so the focus helper can walk
        /// the controls inside spOptions.
        /// </summary>
        private void SalesOrdersReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(this.spOptions);
        }

        /// <summary>
        /// Only the field initializers run here. The XAML is not loaded and no configuration is
        /// read, so methods that touch named controls or _fmData need an instance made with the
        /// other constructor.
        /// </summary>
        public SalesInvoicesWithPaymentDetailsReportUC()
        {
        }

        #endregion

        #region Common And View Methods

        /// <summary>
        /// Walks the top-level children of the stored configuration and dispatches on each
        /// element's name. Grid columns are added only from a StandardColumns element, or from the
        /// default list when the configuration is null or has no children. A configuration that has
        /// children but no StandardColumns element therefore adds no columns here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // May return null, and that case takes the else branch at the end.
            XElement configdata = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Colour columns are gathered into a new element, replacing the field's initial
            // "ColumnsData" element. The result later goes to AssignRowAndCellStyle and into Tag.
            this.colorsColumnXEle = new XElement("Columns");
            if (configdata != null && configdata.HasElements)
            {
                foreach (XElement item in configdata.Elements())
                {
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element() returns the first StandardColumns child. With a single such
                        // element this is the same node as item.
                        XElement standardcolumns = configdata.Element("StandardColumns");
                        this.configColumnsListXEle = standardcolumns;
                        if (standardcolumns != null && standardcolumns.HasElements)
                        {
                            // Configured columns are merged with the user-required columns before
                            // the grid creates them.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardcolumns.Elements().ToList()));
                            foreach (var element in standardcolumns.Elements())
                            {
                                // Only columns that define a ColumnColor or RowColor child are
                                // kept for row and cell styling.
                                if (((element.Element("ColumnColor") != null) || (element.Element("RowColor") != null)) && element.HasElements)
                                {
                                    // LINQ to XML copies an element that already has a parent when
                                    // it is added elsewhere, so the configuration tree itself is
                                    // left unchanged.
                                    colorsColumnXEle.Add(element);
                                }
                            }
                        }
                        else
                        {
                            // An empty StandardColumns element falls back to the defaults. The
                            // first Elements() call yields StandardColumns and the second yields
                            // the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement Formulaele = configdata.Element("FormulaColumn");
                        if (Formulaele != null && Formulaele.HasElements)
                        {
                            // An empty FormulaColumn element is ignored, so FormulaEle stays null
                            // and formulas are skipped.
                            this.FormulaEle = Formulaele;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByData may hold keys and values in either order. Any other child
                        // name is ignored.
                        foreach (XElement SubItem in item.Elements())
                        {
                            if (SubItem.Name.ToString().Equals("GroupByKeys"))
                            {
                                this.keysList = gbh.GetKeysList(SubItem);
                            }
                            else if (SubItem.Name.ToString().Equals("GroupByValues"))
                            {
                                this.valuesList = gbh.GetValuesList(SubItem);
                            }
                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the conditions list wholesale. If two Conditions elements are
                        // present, the last one wins.
                        this.conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

        }

        /// <summary>
        /// Cell and row styles are reassigned from the colour columns on every View click, before
        /// the data is loaded.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            this.ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, this.colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        /// <summary>
        /// Runs only when the view model holds both date strings. Rows are fetched, filtered by
        /// conditions, grouped, given formula values and bound. The order matters: grouping sees
        /// only rows that passed the conditions, and formulas run on the grouped rows. For example,
        /// 10 returned rows might drop to 6 after the conditions, become 2 rows after grouping by
        /// key, and then formulas are applied to those 2.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!String.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd)
                    && !String.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                // The report id comes from a fixed MenuItemId constant rather than _menuItemId,
                // together with both dates in yyyyMMdd form.
                XElement reqXEle = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.DynamicCustomerSalesInvoices1PaymentDetails), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                string resultstring = dch.GetResultFromDataBase(SPName.USP_DynamicReports.ToString(), reqXEle, TransType.DynamicReports.ToString());
                // An empty result string leaves the grid and classList as they were. Only a parsed
                // result that yields no rows clears the report.
                if (!String.IsNullOrEmpty(resultstring))
                {
                    XElement resultXEle = XElement.Parse(resultstring);
                    List<DynamicSalesOrderPaymentReportData> justclasslist = _viewModel.GetReportDataList(resultXEle);
                    if (justclasslist != null && justclasslist.Count > 0)
                    {
                        if (this.conditionsList.Count > 0)
                        {
                            // The helper returns a general sequence, so the rows are cast back to
                            // the concrete type. The cast throws if any item is of another type.
                            justclasslist = gbh.GetConditionsDataList(justclasslist, conditionsList).Cast<DynamicSalesOrderPaymentReportData>().ToList();
                        }
                        // Grouping needs a non-null key list and at least one value. The fresh
                        // instance passed in gives the helper the row type to build grouped rows
                        // from.
                        if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                        {
                            justclasslist = gbh.GroupingTheGivenListByUsingKeysAndValues(justclasslist, this.keysList, this.valuesList, new DynamicSalesOrderPaymentReportData()).Cast<DynamicSalesOrderPaymentReportData>().ToList();
                        }

                        if (this.FormulaEle != null)
                        {
                            // ToList forces the lambda to run for every row. The projected list is
                            // discarded, so formula values reach the grid only through what
                            // GetFormulaXeleData changes in each item.
                            justclasslist.Select(x =>
                            {
                                this.ch.GetFormulaXeleData(x, FormulaEle);
                                return x;
                            }).ToList();
                        }

                        classList = justclasslist;
                        // Clearing ItemsSource before assigning makes the grid drop its previous
                        // source and rebind, even if the same list instance were assigned again.
                        this.dynamicReport.dgReport.ItemsSource = null;
                        this.dynamicReport.dgReport.ItemsSource = classList;
                        // Can be true even though the fetched list was non-empty, because
                        // filtering or grouping may remove every row.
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
            }
            else
            {
                // The messages are chosen from the date pickers, while the check above reads the
                // view-model strings. For example, with From picked and To empty, the message is
                // "Please Select To Date.".
                if (!this.dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Error, "Please Select From Date and To Date.");
                }
                else if (this.dpFromDate.SelectedDate.HasValue)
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
        /// Builds the built-in column layout: ReportConfigurationData, then StandardColumns, then
        /// Column elements numbered by RNo from 0 to 46. Lookup columns get a TypeId, the integer
        /// value of an MstTypeId member, concatenated into the markup. The Qty and Amount columns
        /// set Total, GroupSum and TotalSum to 1. Columns with IsHidden='1' start hidden.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            
            string columnsString = " <ReportConfigurationData> " +
                                    " <StandardColumns>" +
                                               "<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/>" +
                                               "<Column RNo='1' Binding='Month' ColumnName='Month' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                               "<Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                               "<Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                               "<Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                               "<Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                               "<Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                               "<Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' />" +
                                               "<Column RNo='8' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Zone) + "'/>" +
                                               "<Column RNo='9' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Warehouse) + "'/>" +
                                               "<Column RNo='10' Binding='Account' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Account) + "'/>" +
                                               "<Column RNo='11' Binding='PartyCode' ColumnName='Party Code' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='12' Binding='PartyDescription' ColumnName='Party Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='13' Binding='PartyGST' ColumnName='Party GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='14' Binding='Customer' ColumnName='Customer' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                               "<Column RNo='15' Binding='MobileNo' ColumnName='MobileNo' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                                               "<Column RNo='16' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0'  TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Curr) + "'/>" +
                                               "<Column RNo='17' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.SalesofficerAgent) + "'/>" +
                                               "<Column RNo='18' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Department) + "' />" +
                                               "<Column RNo='19' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                               "<Column RNo='20' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Bins) + "'/>" +
                                               "<Column RNo='21' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
                                               "<Column RNo='22' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
                                               "<Column RNo='23' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>" +
                                               "<Column RNo='24' Binding='VAT' ColumnName='VAT' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +                          
                                               "<Column RNo='25' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='26' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +  
                                               "<Column RNo='27' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='28' Binding='BillValue' ColumnName='BillValue' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='29' Binding='Payment' ColumnName='Payment' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='3'/>" +
                                               "<Column RNo='30' Binding='DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='31' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Class) + "'/>" +
                                               "<Column RNo='32' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Price) + "'/>" +
                                               "<Column RNo='33' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ChildVouchers) + "'/>" +
                                               "<Column RNo='34' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Div) + "'/>" +
                                               "<Column RNo='35' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='36' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='37' Binding='QtyInBase' ColumnName='Qty In Base' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='38' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='39' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='40' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='41' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                               "<Column RNo='42' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Agent) + "'/>" +
                                               "<Column RNo='43' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Transport) + "'/>" +
                                               "<Column RNo='44' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ExRateType) + "'/>" +
                                               "<Column RNo='45' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                                               " <Column RNo='46' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                                               
                                      " </StandardColumns>" +
                                    " </ReportConfigurationData> ";

            // Every call parses a new tree, so callers get independent copies and can change them
            // without affecting each other.
            return XElement.Parse(columnsString);

        }

        #endregion       

        #region IReport Members


        public int ReportID
        {
            get;
            set;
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
        /// Opens the print designer in XML mode. Three new, empty row objects are passed as sample
        /// data.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(this._menuItemId, PrintMode.FromXml.ToString());
            npdh.PrintDesignProcess(new DynamicSalesOrderPaymentReportData(), new DynamicSalesOrderPaymentReportData(), new DynamicSalesOrderPaymentReportData(), PrintMode.FromXml.ToString());
        }

        /// <summary>
        /// Tries the DevExpress print first. If that returns false, it falls back to the generic
        /// print path, which takes the default columns, formulas, configured columns, summary and
        /// options panel, and the fallback's result is returned.
        /// </summary>
        public bool PrintReport()
        {
            NewPrintHelper nph = new NewPrintHelper(_menuItemId);
            if (!nph.DevexpressPrint(this.dynamicReport, this))
            {
                return ch.PrintMechanismForDevExpressReports(_menuItemId,this,dynamicReport,GetColumnXElementList(),FormulaEle,configColumnsListXEle,this._viewModel._summaryData, this.spOptions);
            }
            return true;           
        }

        /// <summary>
        /// Uses only the advanced DevExpress print, with no fallback, and returns its result
        /// directly.
        /// </summary>
        public bool AdvPrintReport()
        {
            NewPrintHelper nph = new NewPrintHelper(_menuItemId);            
            return nph.AdvancedDevexpressPrint(this.dynamicReport, this);

        }

        /// <summary>
        /// Exports the grid with its header and summary values. Column definitions come from the
        /// built-in default list and the formulas from FormulaEle, and the helper's string result
        /// is returned.
        /// </summary>
        public string ExportReport()
        {
             return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Delegates to the helper that exports the same content and sends it by email, returning
        /// the helper's result.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
             return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Saves the grid layout against the default columns for this menu item. It returns true
        /// whatever the helper does, unless the helper throws.
        /// </summary>
        public bool SaveConfigSettings()
        {            
            ConfigHelperForTrans cht = new ConfigHelperForTrans();
            cht.DynamicConfigurationInReportsLayOut(this._fmData, this, dynamicReport.dgReport, this.GetColumnXElementList());

            return true;
        }

        public void RefreshReport()
        {
            
        }
        /// <summary>
        /// Both pickers are set to the current date and time before the data is cleared.
        /// </summary>
        public void ClearReport()
        {
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// A new view model resets the summary values. spOptions must be rebound because it still
        /// points at the old summary object.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new DynamicSalesOrderPaymentViewModel();            
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;            
            classList.Clear();          
        }

        /// <summary>
        /// Unbinds the grid only. classList is left as it is, which on the path that calls this is
        /// the empty filtered list.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {            
            this.dynamicReport.dgReport.ItemsSource = null;       
        }

        #endregion

        /// <summary>
        /// Pivot columns come from the default list merged with the user-required columns, not from
        /// the configured StandardColumns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(this._fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Builds chart columns the same way as the pivot, and adds an empty row object for the
        /// helper to work with.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(this._fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicSalesOrderPaymentReportData());

        }
        /// <summary>
        /// This initializer runs before the constructor body. ApplyingConfiguration then replaces
        /// the value, so this "ColumnsData" element is never the one styled or stored in Tag.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
    }
}
