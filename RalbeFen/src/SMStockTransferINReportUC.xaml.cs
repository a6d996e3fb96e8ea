/*
 * A WPF report screen that lists stock-transfer-in transactions for a chosen date range in a
 * DevExpress grid and lets the user print, export, email, pivot or chart them. The constructor
 * reads the saved report configuration through ConfigurationHelper and sets up the grid columns,
 * cell colours, group-by keys and values, row conditions and formula column, falling back to a
 * built-in column layout. Clicking View checks the dates, fetches rows through a stored procedure,
 * then filters them by the conditions, groups them and applies the formula, in that order, before
 * binding them to the grid. The IReport members hand the grid, the summary data and either the
 * built-in or the saved column layout to shared helpers.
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
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SMStockTransferINReportUC.xaml
    /// </summary>
    public partial class SMStockTransferINReportUC : UserControl, IReport
    {
        /// <summary>
        /// Menu item passed to the constructor; its MenuItemId keys the saved configuration, and
        /// the item is also stored in the grid's Tag and handed to the pivot, chart and save-layout
        /// helpers.
        /// </summary>
        private LandevelMenuItemData _fmData;

        private int _menuItemId;

        public int ReportID
        {
            get;
            set;
        }
        private SMPurchaseReportViewModel _viewModel;

        private Dictionary<string, string> filterDict;

        /// <summary>
        /// Rows currently bound to the grid; each successful View replaces it, and ClearReportData
        /// empties it.
        /// </summary>
        private List<SMPurchaseReportData> classList;

        private ConfigurationHelper ch;

        /// <summary>
        /// FormulaColumn element from the saved configuration; it is set only when that element has
        /// children, and it stays null otherwise, which makes View skip the formula step.
        /// </summary>
        private XElement FormulaEle;

        private MSGHelper msh;

        /// <summary>
        /// Group-by key and value names read from GroupByData; grouping runs only when the values
        /// list is non-empty.
        /// </summary>
        private List<string> keysList;

        private List<string> valuesList;

        /// <summary>
        /// Row conditions read from the Conditions element; an empty list skips filtering.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;

        /// <summary>
        /// StandardColumns element of the saved configuration, or null when none was found; passed
        /// to the print helpers alongside the built-in layout.
        /// </summary>
        private XElement configColumnsListXEle;

        /// <summary>
        /// Columns that carry a ColumnColor child and are used to style grid cells;
        /// ApplyingConfiguration replaces this initial element with a new "Columns" element before
        /// the constructor stores it in Tag.
        /// </summary>
        private XElement colorsColumnXEle = new XElement("ColumnsData");

        private ReportConfigGroupByHelper gbh;

        private TrailVersionHelper tvh;

        /// <summary>
        /// Columns the user marked as required for this menu item; it is merged with every column
        /// list sent to the grid, pivot or chart.
        /// </summary>
        private List<XElement> userRequiredColumnsList;

        private DataConnHelper dch;
        /// <summary>
        /// The order matters: the required-columns list must be loaded before ApplyingConfiguration
        /// merges it, and the Tag is assigned after it so that it holds the colour element built
        /// there rather than the initial one.
        /// </summary>
        public SMStockTransferINReportUC(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            this._fmData = fmData;
            this._menuItemId = this._fmData.MenuItemId;
            this.tvh = new TrailVersionHelper();
            this.dch = new DataConnHelper();
            this.msh = default(MSGHelper);
            this._viewModel = new SMPurchaseReportViewModel();
            this.classList = new List<SMPurchaseReportData>();
            this.spOptions.DataContext = this._viewModel._summaryData;
            this.filterDict = new Dictionary<string, string>();
            this.keysList = new List<string>();
            this.valuesList = new List<string>();
            this.conditionsList = new List<ReportConfigConditionsData>();
            this.ch = new ConfigurationHelper();
            this.gbh = new ReportConfigGroupByHelper();
            this.userRequiredColumnsList = this.ch.GetUserRequiredColumnsList(this._fmData);
            this.ApplyingConfiguration();
            this.spOptions.DataContext = this._viewModel._summaryData;
            this.Loaded += new RoutedEventHandler(this.SMStockTransferINReportUC_Loaded);
            this.dynamicReport.Tag = this._fmData;
            // The Tag of this control exposes the colour columns to whatever code reads it.
            base.Tag = this.colorsColumnXEle;
        }
        private void SMStockTransferINReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets the initial keyboard focus inside the options panel once the control is in the
            // visual tree.
            this.ch.ControlFocusApplying(this.spOptions);
        }
        /// <summary>
        /// Builds no controls and sets no fields, so none of the other members of this instance are
        /// ready for use.
        /// </summary>
        public SMStockTransferINReportUC()
        {
        }
        /// <summary>
        /// Walks the top-level children of the saved configuration and handles four of them by
        /// name: StandardColumns, FormulaColumn, GroupByData and Conditions; any other child is
        /// ignored.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationData = this.ch.GetConfigurationData(this._fmData, this._fmData.MenuItemId);
            this.colorsColumnXEle = new XElement("Columns");
            // The built-in layout at the end of the method is reached only when there is no saved
            // configuration or it has no children; once the loop runs, the return below skips it.
            if (configurationData != null && configurationData.HasElements)
            {
                using (IEnumerator<XElement> enumerator = configurationData.Elements().GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        XElement current = enumerator.Current;
                        // If the configuration has children but none named StandardColumns, this
                        // method adds no grid columns.
                        if (current.Name.ToString().Equals("StandardColumns"))
                        {
                            XElement xElement = configurationData.Element("StandardColumns");
                            this.configColumnsListXEle = xElement;
                            if (xElement != null && xElement.HasElements)
                            {
                                // Saved columns with children become the grid layout, merged with
                                // the user's required columns.
                                this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, xElement.Elements().ToList<XElement>()));
                                using (IEnumerator<XElement> enumerator2 = xElement.Elements().GetEnumerator())
                                {
                                    while (enumerator2.MoveNext())
                                    {
                                        XElement current2 = enumerator2.Current;
                                        // Only columns with a ColumnColor child are collected;
                                        // because each such column already has a parent,
                                        // XElement.Add stores a copy and leaves the configuration
                                        // tree unchanged.
                                        if (current2.Element("ColumnColor") != null && current2.HasElements)
                                        {
                                            this.colorsColumnXEle.Add(current2);
                                        }
                                    }
                                    // Skips the fallback below, so the built-in columns are used
                                    // only when StandardColumns exists but is empty.
                                    continue;
                                }
                            }
                            // An empty StandardColumns element falls back to the built-in layout;
                            // the two Elements calls step from the root to StandardColumns and
                            // then to its Column entries.
                            this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()));
                        }
                        else if (current.Name.ToString().Equals("FormulaColumn"))
                        {
                            XElement xElement2 = configurationData.Element("FormulaColumn");
                            if (xElement2 != null && xElement2.HasElements)
                            {
                                this.FormulaEle = xElement2;
                            }
                        }
                        else
                        {
                            if (current.Name.ToString().Equals("GroupByData"))
                            {
                                // Within GroupByData only GroupByKeys and GroupByValues are read;
                                // if one appears twice, the later one wins.
                                using (IEnumerator<XElement> enumerator3 = current.Elements().GetEnumerator())
                                {
                                    while (enumerator3.MoveNext())
                                    {
                                        XElement current3 = enumerator3.Current;
                                        if (current3.Name.ToString().Equals("GroupByKeys"))
                                        {
                                            this.keysList = this.gbh.GetKeysList(current3);
                                        }
                                        else
                                        {
                                            if (current3.Name.ToString().Equals("GroupByValues"))
                                            {
                                                this.valuesList = this.gbh.GetValuesList(current3);
                                            }
                                        }
                                    }
                                    // Skips the Conditions check, since this child is already
                                    // known to be GroupByData.
                                    continue;
                                }
                            }
                            if (current.Name.ToString().Equals("Conditions"))
                            {
                                this.conditionsList = this.gbh.GetConditionsDataList(current);
                            }
                        }
                    }
                    return;
                }
            }
            this.dynamicReport.AddDataGridColumns(this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()));
        }
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Cell colour styles are applied to the grid before the data is loaded.
            this.ch.AssignCellStyle(this.dynamicReport.dgReport, this.colorsColumnXEle);

            this.GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Runs only when both range dates in the summary data are non-empty; the steps run in a
        /// fixed order of fetch, then condition filter, then group-by, then formula, and each step
        /// works on the output of the one before.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            if (!string.IsNullOrEmpty(this._viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(this._viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                XElement reportFilterXElement = this._viewModel.GetReportFilterXElement(Convert.ToInt32(MenuItemId.SupermarketStockTransferInReport), this._viewModel._summaryData.FromDateAsyyyyMMdd, this._viewModel._summaryData.ToDateAsyyyyMMdd);
                // Calls the usp_rpt_Trans procedure with the date filter and the SupermarketSakes
                // transaction type, and casts each returned row to SMPurchaseReportData.
                List<SMPurchaseReportData> list = (from x in this.dch.GetReportDataList(SPName.usp_rpt_Trans.ToString(), reportFilterXElement, TransType.SupermarketSakes.ToString(), new SMPurchaseReportData()).Cast<SMPurchaseReportData>()
                                                   select x).ToList<SMPurchaseReportData>();
                if (list != null && list.Count > 0)
                {
                    if (this.conditionsList.Count > 0)
                    {
                        list = (from x in this.gbh.GetConditionsDataList(list, this.conditionsList).Cast<SMPurchaseReportData>()
                                select x).ToList<SMPurchaseReportData>();
                    }
                    // The keys list is only checked for null, so grouping with values but no keys
                    // still calls the helper.
                    if (this.keysList != null && this.valuesList != null && this.valuesList.Count > 0)
                    {
                        list = (from x in this.gbh.GroupingTheGivenListByUsingKeysAndValues(list, this.keysList, this.valuesList, new SMPurchaseReportData()).Cast<SMPurchaseReportData>()
                                select x).ToList<SMPurchaseReportData>();
                    }
                    // The Select is lazy, so the ToList after it is what makes GetFormulaXeleData
                    // run for each row; the list it builds is not kept, and the grid is bound to
                    // the same row objects.
                    if (this.FormulaEle != null)
                    {
                        (from x in list
                         select x).Select(delegate (SMPurchaseReportData x)
                         {
                             this.ch.GetFormulaXeleData(x, this.FormulaEle);
                             return x;
                         }).ToList<SMPurchaseReportData>();
                    }
                    this.classList = list;
                    // Clearing ItemsSource first makes the grid rebind even when the same list
                    // instance is assigned again.
                    this.dynamicReport.dgReport.ItemsSource = null;
                    this.dynamicReport.dgReport.ItemsSource = this.classList;
                    // Filtering or grouping can reduce a non-empty fetch to zero rows, and in that
                    // case the grid is cleared.
                    if (this.classList.Count == 0)
                    {
                        this.ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // With no fetched rows, the whole view model is replaced, which clears the
                    // summary panel as well as the grid.
                    this.ClearReportData();
                }
            }
            else
            {
                // The prompt depends on the date pickers rather than the summary strings: if
                // neither has a date it asks for both, if only From has one it asks for To, and
                // otherwise it asks for From.
                if (!this.dpFromDate.SelectedDate.HasValue && !this.dpToDate.SelectedDate.HasValue)
                {
                    this.msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else
                {
                    if (this.dpFromDate.SelectedDate.HasValue)
                    {
                        this.msh.MessageBox(MessageType.Information, "Please Select To Date.");
                    }
                    else
                    {
                        this.msh.MessageBox(MessageType.Information, "Please Select From Date.");
                    }
                }
            }
        }
        /// <summary>
        /// Builds the built-in layout of 32 Column elements, RNo 1 to 32, under
        /// ReportConfigurationData/StandardColumns; each TypeId is the integer value of an
        /// MstTypeId member joined into the text. Every call parses a fresh tree, so callers can
        /// change the result freely. Only Qty, P Qty and Net set Total, GroupSum and TotalSum to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string xml = "<ReportConfigurationData>  <StandardColumns>  <Column RNo='1' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />  <Column RNo='2' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='3' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='4' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='5' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='7' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branches).ToString() + "'/>  <Column RNo='8' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + "'/>  <Column RNo='9' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/><Column RNo='10' Binding='ToBranch' ColumnName='Branch Transfered' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branches).ToString() + "'/>  <Column RNo='11' Binding='ContraAccount' ColumnName='Inter Branch P A/C' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'  TypeId ='" + Convert.ToInt32(MstTypeId.Accounts).ToString() + "'  /><Column RNo='12' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='13' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Date' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='200' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Item).ToString() + "'/><Column RNo='16' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='200' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='17' Binding='ProductCode' ColumnName='Product Code' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='18' Binding='Description' ColumnName='Product Description' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='19' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='200' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='20' Binding='SKUCode' ColumnName='SKUCode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='21' Binding='EANCode' ColumnName='EANCode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='22' Binding='PLUCode' ColumnName='PLUCode' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='23' Binding='Unit' ColumnName='UOM' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='24' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />  <Column RNo='25' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />  <Column RNo='26' Binding='PQty' ColumnName='P Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />  <Column RNo='27' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='28' Binding='SalesPrice' ColumnName='Sales Price' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='29' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='30' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='31' Binding='Narration' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='32' Binding='Narration1' ColumnName='Narration1' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  </StandardColumns>  </ReportConfigurationData>  ";
            return XElement.Parse(xml);
        }
        /// <summary>
        /// Fixed answers for IReport: option value 1, and viewing is always allowed.
        /// </summary>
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
            // Opens the print designer for this menu item in Document mode, passing empty
            // SMPurchaseReportData instances as samples of the row type.
            NewPrintDesignHelper newPrintDesignHelper = new NewPrintDesignHelper(this._menuItemId, ValdaVio.PrintMode.Document.ToString());
            newPrintDesignHelper.PrintDesignProcess(new SMPurchaseReportData(), new SMPurchaseReportData(), new SMPurchaseReportData(), ValdaVio.PrintMode.Document.ToString());
        }
        public bool PrintReport()
        {
            // Prints with the built-in layout, the saved StandardColumns (which may be null), the
            // formula element and the summary panel.
            return this.ch.PrintMechanismForDevExpressReports(this._menuItemId, this, this.dynamicReport, GetColumnXElementList(), this.FormulaEle, this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }     

        public string ExportReport()
        {
            // Export and email pass _summaryDataSource from the view model, while print passes
            // _summaryData; both pass the built-in layout and the menu item name.
            return this.ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle,this._fmData.MenuItemName,this._viewModel._summaryData,this.spOptions);
        }
        public bool EmailReport(XElement xele)
        {
            return this.ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, this.dynamicReport.dgReport, this._viewModel._summaryDataSource, GetColumnXElementList(), this.FormulaEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }
        public bool SaveConfigSettings()
        {
            // Saves the grid's current layout for this menu item against the built-in column list;
            // the result is always reported as true.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(this._fmData, this, this.dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }
        /// <summary>
        /// Resets both date pickers to the current date and time, then clears the loaded data.
        /// </summary>
        public void ClearReport()
        {
            //Date Reset
            this.dpFromDate.SelectedDate = new DateTime?(DateTime.Now);
            this.dpToDate.SelectedDate = new DateTime?(DateTime.Now);
            this.ClearReportData();
        }
        private void ClearReportData()
        {
            // Replaces the view model instead of resetting it, so the options panel has to be
            // bound again to the new summary data.
            this._viewModel = new SMPurchaseReportViewModel();
            this.spOptions.DataContext = this._viewModel._summaryData;
            // Unbinds the grid before emptying the list it was showing.
            this.dynamicReport.dgReport.ItemsSource = null;
            this.classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only unbinds the grid; classList keeps its rows.
            this.dynamicReport.dgReport.ItemsSource = null;
        }
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The pivot gets the built-in columns merged with the user's required ones, plus the
            // current grid, the summary data and the formula element.
            this.ch.PivotProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Same inputs as the pivot, plus an empty SMPurchaseReportData as a sample of the row
            // type.
            this.ch.ChartProcess(this._fmData, this.ch.GetUserRequiredColumnsWithDefaultColumns(this.userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList<XElement>()), this.dynamicReport.dgReport, this._viewModel._summaryData, GetColumnXElementList(), this.FormulaEle, new SMPurchaseReportData());
        }
        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this passes neither this control nor the formula element.
            return this.ch.AdvancedPrintMechanismForDevExpressReports(this._menuItemId, this.dynamicReport, GetColumnXElementList(), this.configColumnsListXEle, this._viewModel._summaryData, this.spOptions);
        }
    }
}
