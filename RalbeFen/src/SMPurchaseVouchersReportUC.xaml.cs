/*
 * Shows a purchase voucher report in a DevExpress grid and offers it to the host through IReport
 * for printing, export, email, pivot, chart and barcode printing. The constructor loads the user's
 * saved report configuration: grid columns, coloured columns, a formula element, group-by keys and
 * values, and filter conditions. These are kept in fields and applied later, each time View is
 * clicked. A View click checks the date range, loads rows through a stored procedure,
 * post-processes them and binds them to the grid. GetColumnXElementList supplies the built-in
 * column layout, which is used when no saved layout exists and is also passed to every print,
 * export, pivot, chart and layout-save call.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using BribeVo.BarcodePrinting;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SMPurchaseVouchersReportUC.xaml
    /// </summary>
    public partial class SMPurchaseVouchersReportUC : UserControl, IReport
    {
        #region Private Members
        /// <summary>
        /// Menu item data passed to the constructor. It is the key for loading and saving
        /// configuration, it is placed on dynamicReport.Tag, and its MenuItemId is cached in
        /// _menuItemId for the print and email helpers.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Owns _summaryData, which is the DataContext of spOptions and supplies the date strings
        /// that View checks. ClearReportData replaces this instance, so the binding has to be set
        /// again there.
        /// </summary>
        private PrivoLia.SMPurchaseReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Holds the rows last bound to the grid. ClearReportData empties it after the grid has
        /// been detached from it.
        /// </summary>
        List<PrivoLia.SMPurchaseReportData> classList;
        private GarlaRex.Helpers.ConfigurationHelper ch;
        private GarlaRex.MSGHelper msh;
        /// <summary>
        /// Stays null unless the saved configuration has a FormulaColumn element with children.
        /// When set, it is applied to every loaded row and passed to the print, export, pivot and
        /// chart helpers.
        /// </summary>
        private XElement FormulaEle = null;
        private List<string> keysList;
        private List<string> valuesList;
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// This "ColumnsData" element is replaced with a "Columns" element by ApplyingConfiguration
        /// before the constructor stores it in this.Tag. It ends up holding only the saved columns
        /// that carry a ColumnColor child, and View uses it to style grid cells.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// The saved StandardColumns element, or null when none was saved. The print and advanced
        /// print calls receive it alongside the built-in layout.
        /// </summary>
        private XElement configColumnsListXEle = null;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Loaded once in the constructor and merged with whichever column list is used, whenever
        /// grid, pivot or chart columns are built.
        /// </summary>
        private List<XElement> userRequiredColumnsList = null;
        private TalleTor.Helpers.DataConnHelper dch;
        #endregion
        #region Constructor
        /// <summary>
        /// To initialize components in SMPurchaseVouchersReportUC
        /// </summary>
        /// <param name="fmData"></param>
        public SMPurchaseVouchersReportUC(LandevelMenuItemData fmData)
        {
            // Must run first, because spOptions, dynamicReport and the date pickers are created by
            // the XAML and the following steps use them.
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            tvh = new TrailVersionHelper();
            dch = new TalleTor.Helpers.DataConnHelper();
            msh = new GarlaRex.MSGHelper();
            _viewModel = new SMPurchaseReportViewModel();
            classList = new List<PrivoLia.SMPurchaseReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new GarlaRex.Helpers.ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            // Must be loaded before ApplyingConfiguration, which merges these columns into the
            // grid columns it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Adds the grid columns and fills FormulaEle, keysList, valuesList and conditionsList.
            // This must finish before any View click, because View reads those fields.
            ApplyingConfiguration();
            spOptions.DataContext = _viewModel._summaryData;
            // Focus setup and barcode wiring are deferred to Loaded, when the control is part of
            // the visual tree.
            this.Loaded += SMPurchaseVouchersReportUC_Loaded;
            dynamicReport.Tag = _fmData;
            // Assigned after ApplyingConfiguration, so the Tag holds the rebuilt "Columns" element
            // and not the initial "ColumnsData" one.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Puts the initial focus inside the options panel, then lets ReportHelper set up barcode
        /// printing for the grid of this control.
        /// </summary>
        private void SMPurchaseVouchersReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);


            new GarlaRex.Helpers.ReportHelper().BarcodePrintProcess(dynamicReport, this);
        }

        /// <summary>
        /// Runs no initialisation at all. InitializeComponent is not called and every field keeps
        /// its default, except colorsColumnXEle, which keeps its field initialiser.
        /// </summary>
        public SMPurchaseVouchersReportUC()
        {
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// To Apply the Configuration of the Report
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Fetches the saved configuration for this menu item. When the result is null or has
            // no child elements, the built-in layout is applied in the else branch below.
            XElement _configUserXele = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Started afresh so that only coloured columns from this configuration are collected.
            colorsColumnXEle = new XElement("Columns");
            if (_configUserXele != null && _configUserXele.HasElements)
            {

                // Dispatches on each top-level element name. Names that match none of the four
                // cases are ignored.
                foreach (XElement xele in _configUserXele.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child. With a single such
                        // element, this is the same element as xele.
                        XElement columnsXEle = _configUserXele.Element("StandardColumns");
                        configColumnsListXEle = columnsXEle;
                        if (columnsXEle != null && columnsXEle.HasElements)
                        {
                            // Shows the saved column list merged with the user-required columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsXEle.Elements().ToList()));

                            foreach (XElement _styleXele in columnsXEle.Elements())
                            {
                                // Keeps only saved columns that have a ColumnColor child, so
                                // AssignCellStyle later sees just the styled columns.
                                if (_styleXele.Element("ColumnColor") != null && _styleXele.HasElements)
                                {
                                    colorsColumnXEle.Add(_styleXele);
                                }
                            }
                        }
                        else
                        {
                            // An empty saved StandardColumns falls back to the built-in layout.
                            // Elements().Elements() goes from the ReportConfigurationData root
                            // through StandardColumns down to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement FormulaXele = _configUserXele.Element("FormulaColumn");
                        if (FormulaXele != null && FormulaXele.HasElements)
                        {
                            // An empty FormulaColumn element leaves FormulaEle null, so no formula
                            // is applied to rows.
                            FormulaEle = FormulaXele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // GroupByKeys and GroupByValues are read independently. If either is
                        // missing, its list keeps the empty list made in the constructor, and
                        // grouping is skipped at View time when valuesList is empty.
                        foreach (XElement groupByXele in xele.Elements())
                        {
                            if (groupByXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByXele);
                            }
                            else if (groupByXele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByXele);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // The parsed conditions are used at View time to filter the loaded rows
                        // before any grouping.
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }
        /// <summary>
        /// Event Handler for View Button Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell styles are applied before loading, so the newly bound rows show the configured
            // colours.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        #region Get Report Values
        /// <summary>
        /// Getting the Report Values in Report Grid
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // Both the from and to date strings from the summary data must be non-empty. Otherwise
            // no query runs and the user gets a prompt.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            { //TransType =57
                // Builds the filter from the report's menu item id and the two date strings.
                XElement reportFilterXele = _viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.SMPurchaseVoucherReport), _viewModel._summaryData.FromDateAsyyyyMMdd, _viewModel._summaryData.ToDateAsyyyyMMdd);
                // Runs the transaction report stored procedure for the ImportPurchaseVouchers
                // transaction type. The empty SMPurchaseReportData tells the helper which row type
                // to create, and the result is cast back to that type.
                List<SMPurchaseReportData> modelLst = dch.GetReportDataList(SPName.Landevel_Spr_Trans_Report.ToString(), reportFilterXele, 
                    TransType.ImportPurchaseVouchers.ToString(), new PrivoLia.SMPurchaseReportData()).Cast<SMPurchaseReportData>().ToList();
      
                if (modelLst != null && modelLst.Count > 0)
                {
                    // The Select runs only because ToList forces it. It copies each row's Qty into
                    // BalanceQty. In the built-in layout, BalanceQty is the visible "Qty" column
                    // and Qty is the editable "Qty to Print" column, so editing the print quantity
                    // leaves the loaded quantity intact.
                    modelLst.Select(x => { x.BalanceQty = x.Qty; return x; }).ToList();
                    foreach (SMPurchaseReportData model in modelLst)
                    {
                        // Only the exact string "1" becomes "Yes". Any other value, including null
                        // or "0", becomes "No".
                        if (model.UPT == "1")
                            model.UPT = "Yes";
                        else
                            model.UPT = "No";
                    }
                    // Conditions filter the rows before grouping, so the groups are built only
                    // from rows that pass.
                    if (conditionsList.Count > 0)
                    {
                        modelLst = gbh.GetConditionsDataList(modelLst, conditionsList).Cast<SMPurchaseReportData>().ToList();
                    }
                    // Grouping needs at least one value column. keysList only has to be non-null,
                    // so an empty key list with values still goes to the grouping helper.
                    if ((keysList != null) && (valuesList != null && valuesList.Count > 0))
                    {
                        modelLst = gbh.GroupingTheGivenListByUsingKeysAndValues(modelLst, keysList, valuesList,
                            new PrivoLia.SMPurchaseReportData()).Cast<SMPurchaseReportData>().ToList();
                    }
                    // The formula is applied after filtering and grouping, so it is computed on
                    // the rows that are finally shown, grouped rows included.
                    if (FormulaEle != null)
                    {
                        modelLst.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                    }
                    classList = modelLst;
                    // Setting ItemsSource to null first detaches the previous list before the new
                    // one is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    // Conditions can filter out every row. In that case the grid is detached again
                    // and left empty.
                    if (classList.Count == 0)
                    {
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // When the procedure returns no rows, the view model and grid are reset, so
                    // earlier results do not stay on screen.
                    ClearReportData();
                }
            }
            else
            {
                // This branch uses the picker controls rather than the view-model strings. When
                // both dates are missing, it returns before the Qty column is made editable. The
                // two single-date prompts fall through to the call below.
                if (dpFromDate.SelectedDate == null && dpToDate.SelectedDate == null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                    return;
                }
                else if (dpFromDate.SelectedDate != null)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
            }
            // Runs after a load, after an empty result and after a single-date prompt, so the "Qty
            // to Print" column becomes editable in each of those cases.
            EnableQtyToPrintToEditMode();
        }
        /// <summary>
        /// Requires every grid column to be a DevExpGridTextColumn. The foreach casts each column
        /// to that type, and any other column type would throw InvalidCastException.
        /// </summary>
        private void EnableQtyToPrintToEditMode()
        {
            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
            {
                // Only the column bound to Qty ("Qty to Print" in the built-in layout) is
                // unlocked. All other columns keep their read-only setting.
                if (col.FieldName == "Qty")
                {
                    col.ReadOnly = false;

                }

            }
        }

        #endregion
        #region Controls Column XML Element
        /// <summary>
        /// To returns the columns of the DataGrid as XML Element
        /// </summary>
        /// <returns></returns>
        public XElement GetColumnXElementList()
        {
            // Defines the built-in layout: 55 Column elements, RNo 1 to 55, under StandardColumns
            // inside ReportConfigurationData. Each element gives the binding, caption, data type,
            // width, hidden flag and total, group and pivot settings. Master-data columns get a
            // TypeId attribute taken from the integer value of the matching MstTypeId member. For
            // example, BalanceQty is shown as "Qty" with totals and group sums, while Qty, shown
            // as "Qty to Print", starts hidden.
            string str = "<ReportConfigurationData>  <StandardColumns>  <Column RNo='1' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />  <Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "'/>" +
                "  <Column RNo='8' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone) + "'/>" +
                "  <Column RNo='9' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location) + "'/>" +
                "  <Column RNo='10' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "'/>" +
                "<Column RNo='11' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='12' Binding='PartyGST' ColumnName='GST' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='13' Binding='ContraAccount' ColumnName='Purchase A/C' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='14' Binding='BarcodePolicy' ColumnName='Barcode Policy' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BarcodePolicy) + "'/>" +
                "<Column RNo='15' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PriceList) + "'/>" +
                "<Column RNo='16' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.TaxClass) + "'/>" +
                "<Column RNo='17' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Executive) + "'/>" +
                "<Column RNo='18' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "'/>" +
                "<Column RNo='19' Binding='Agent' ColumnName='Agent' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Agent) + "'/>" +
                "<Column RNo='20' Binding='Transporter' ColumnName='Transporter' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Transporter) + "'/>" +
                "<Column RNo='21' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Product) + "'/>" +
                "<Column RNo='22' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='23' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='24' Binding='Description' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='25' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
                "<Column RNo='26' Binding='Unit' ColumnName='Unit' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Unit) + "'/>" +
                "<Column RNo='27' Binding='Barcode' ColumnName='Barcode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "  <Column RNo='28' Binding='ENCode' ColumnName='ENCode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "  <Column RNo='29' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                "  <Column RNo='30' Binding='BalanceQty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                "  <Column RNo='31' Binding='BasicCost' ColumnName='Basic Cost' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "  <Column RNo='32' Binding='CostPrice' ColumnName='Cost Price' Caption='' DataType='Rate' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "  <Column RNo='33' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='34' Binding='MarginRate' ColumnName='Margin %' Caption='' DataType='Rate' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "  <Column RNo='35' Binding='SDiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='36' Binding='SalesPrice' ColumnName='Sales Price' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='37' Binding='WSPrice' ColumnName='WS Price' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='38' Binding='FreeQty' ColumnName='Free Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='39' Binding='UPT' ColumnName='UPT' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='40' Binding='DiscRate' ColumnName='Disc1 %' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='41' Binding='Disc2Percentage' ColumnName='Disc2 %' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='42' Binding='CDPercentage' ColumnName='CD %' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='43' Binding='CashDisc' ColumnName='Cash Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "  <Column RNo='44' Binding='CPValue' ColumnName='CP Value' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                "  <Column RNo='45' Binding='STRate' ColumnName='CGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='46' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='47' Binding='CSTRate' ColumnName='IGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='48' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                "<Column RNo='49' Binding='VATRate' ColumnName='SGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "<Column RNo='50' Binding='VAT' ColumnName='SGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                "<Column RNo='51' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                "<Column RNo='52' Binding='Narration' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "  <Column RNo='53' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "  <Column RNo='54' Binding='Qty' ColumnName='Qty to Print' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                "  <Column RNo='55' Binding='BCPrint' ColumnName='BC Print' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                "  </StandardColumns>  </ReportConfigurationData>  ";
            // A new tree is parsed on every call, so each caller gets its own copy of the layout
            // and can change it without affecting other calls.
            return XElement.Parse(str);
        }
        #endregion
        #region Report Methods
        /// <summary>
        /// Report Id of the Report
        /// </summary>
        public int ReportID { get; set; }

        /// <summary>
        /// Report Options
        /// </summary>
        /// <returns>Report Options</returns>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// ViewReport Returns always true
        /// </summary>
        /// <returns>True</returns>
        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// PrintDesign Returns always void
        /// void
        /// </summary>
        /// <returns></returns>
        public void PrintDesign()
        {
            // The print design helper is created and run in normal printing mode. Three new empty
            // SMPurchaseReportData instances are passed to PrintDesignProcess.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, ValdaVio.PrintMode.NormalPrinting.ToString());
            pdh.PrintDesignProcess(new PrivoLia.SMPurchaseReportData(), new SMPurchaseReportData(),
                new SMPurchaseReportData(), ValdaVio.PrintMode.NormalPrinting.ToString());
        }

        /// <summary>
        /// PrintReport Returns value based on Print's status
        /// </summary>
        /// <returns>True or False</returns>
        public bool PrintReport()
        {
           // Printing receives both the built-in layout and the saved column configuration (which
           // may be null), along with the formula, the summary data and the options panel.
           return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), 
               FormulaEle, configColumnsListXEle,_viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// ExportReport used to export report with customized columns.
        /// <returns></returns>
        /// </summary>
        public string ExportReport()
        {
            // Exports the current grid together with the summary data source and header values,
            // using the built-in layout and the formula. The menu item name is passed as well.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource,
                GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Sends attachment with the Report through default mail client.
        /// </summary>
        /// <returns>true or false</returns>
        public bool EmailReport(XElement xele)
        {
            // Uses the same inputs as ExportReport, plus the menu item id. The export is passed to
            // the helper that sends it by email.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId,  dynamicReport.dgReport,
                _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        ///  Saving the Configuration of Report 
        /// </summary>
        /// <returns></returns>
        public bool SaveConfigSettings()
        {
            // Saves the current grid layout against this menu item, with the built-in layout
            // passed for reference. The method returns true in all cases; a failure inside the
            // helper would surface only as an exception.
            new RalbeFen.Helpers.ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        /// <summary>
        /// Refreshing Report
        /// </summary>
        public void RefreshReport()
        {
        }
        /// <summary>
        /// Clearing Values in Report
        /// </summary>
        public void ClearReport()
        {
            // Both pickers are set to the current date before the loaded data and summary values
            // are cleared.
            dpFromDate.SelectedDate = DateTime.Now;
            dpToDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }
        /// <summary>
        /// Clearing Report Data
        /// </summary>
        private void ClearReportData()
        {
            // A new view model resets the summary values. spOptions has to be pointed at the new
            // _summaryData, or it would stay bound to the old instance.
            _viewModel = new SMPurchaseReportViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // The grid is detached first, so emptying the list that was last bound does not affect
            // a list the grid is still showing.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid's ItemsSource. No row is added here.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot is built from the built-in layout merged with the user-required columns,
            // not from any saved layout. The current grid, summary data and formula are passed
            // along.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, 
                GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, 
                _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Built the same way as the pivot. The empty SMPurchaseReportData tells the helper
            // which row type to use.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport,
_viewModel._summaryData, GetColumnXElementList(), FormulaEle, new SMPurchaseReportData());
        }

        /// <summary>
        /// return the status when Advcanced Print success or not.
        /// <returns></returns>
        /// </summary>
        public bool AdvPrintReport()
        {
            // Advanced printing uses the built-in layout, the saved column configuration, the
            // summary data and the options panel. Unlike PrintReport, it passes no formula and not
            // this control.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), 
                configColumnsListXEle,_viewModel._summaryData, spOptions);

        }

        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            // Gets the rows for printing from ch, based on the grid, summary data, layout and
            // formula. Each item is then cast to SMPurchaseReportData, and the cast throws if any
            // item is of another type.
            List<object> filteredList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            List<PrivoLia.SMPurchaseReportData> model = filteredList.Cast<PrivoLia.SMPurchaseReportData>().ToList();
            // ToList never returns null, so in practice only the count check decides whether
            // barcode printing runs.
            if (model != null && model.Count > 0)
            {

                // The model rows are passed as the second argument, with null as the first
                // argument and false as the third.
                new PrintHelper().BarcodeFileGenerationAndPrintProcessForRMAReports(null, model, false);
            }
        }

        private void btnBCPrint_Click(object sender, RoutedEventArgs e)
        {
            // Hands the click event arguments to the helper, which prints barcodes for the row
            // that the click came from.
            new BarcodePrintHelper().RowWiseBarcodePrintProcess(e);
        }
    }
}
