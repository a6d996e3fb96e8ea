/*
 * Builds a configurable returns report inside a WPF user control. The constructor reads the stored
 * configuration XML for the menu item and uses it to set the grid columns, coloured columns,
 * formula columns, group-by keys and values, and filter conditions; when no configuration exists
 * it falls back to a built-in column set. Clicking View builds a date-range filter XML, fetches
 * result XML from the database, turns it into row objects, applies any conditions and then
 * grouping, and binds the list to the grid. The print, export, email, pivot and chart entry points
 * pass the grid, the column and formula XML and the view model's summary data to
 * ConfigurationHelper. The summary data is the options panel's data context, so clearing the
 * report rebuilds the view model and rebinds the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using TalleTor;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;

namespace RalbeFen
{
    public partial class RetailPOSReturnsReportUC :UserControl, IReport
    {
        /// <summary>
        /// Holds the summary object (date range and options) bound to spOptions; ClearReportData
        /// swaps in a new instance, so any reference to the previous one no longer reaches the
        /// panel.
        /// </summary>
        DynamicRetailPurchaseVouchersReportViewModel _viewModel;
        LandevelMenuItemData _fmData;
        ConfigurationHelper ch;
        Dictionary<string, string> filterDict;
        List<DynamicRetailPurchaseVouchersReportData> classList;
        /// <summary>
        /// Stays null unless the configuration has a non-empty FormulaColumn element; it is passed
        /// as is to row building, print, export, pivot and chart.
        /// </summary>
        XElement FormulaXEle;
        /// <summary>
        /// Set to the StandardColumns element of the configuration even when that element has no
        /// columns; stays null when the configuration has none.
        /// </summary>
        XElement configColumnsListXEle = null;
        /// <summary>
        /// Group-by key and value lists; grouping in btnView_Click runs only when the value list
        /// has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Filter conditions from the configuration; btnView_Click applies them only when the list
        /// is non-empty.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        TrailVersionHelper tvh;
        int _menuItemId = 0;
        DataConnHelper dch;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// This initial element is replaced in ApplyingConfiguration by a "Columns" element that
        /// gathers the coloured columns.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        MSGHelper msh;
        /// <summary>
        /// Read once at construction and merged with the default Column elements whenever a pivot
        /// or chart is opened.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// The order matters: every list gets an empty default before ApplyingConfiguration, which
        /// may overwrite them, so a configuration without GroupByData or Conditions leaves usable
        /// empty lists.
        /// </summary>
        public RetailPOSReturnsReportUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            filterDict = new Dictionary<string, string>();
            classList = new List<DynamicRetailPurchaseVouchersReportData>();
            conditionsList = new List<ReportConfigConditionsData>();
            keysList = new List<string>();
            valuesList = new List<string>();
            gbh = new ReportConfigGroupByHelper();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Binds the options panel to the summary object that the view, print and export paths
            // read the date range from.
            this.spOptions.DataContext = _viewModel._summaryData;
            this.ApplyingConfiguration();
            // Runs after ApplyingConfiguration because that method replaces colorsColumnXEle; Tag
            // therefore holds the "Columns" element with the coloured columns, not the initial
            // "ColumnsData" one.
            this.Tag = colorsColumnXEle;
        }

        public RetailPOSReturnsReportUC()
        {
        }

        #region Configuration
        /// <summary>
        /// Walks each top-level child of the configuration and dispatches on its name, so the order
        /// of children in the stored XML decides the order in which columns, formulas, grouping and
        /// conditions are applied.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement conFigData = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            this.colorsColumnXEle = new XElement("Columns");
            if (conFigData != null && conFigData.HasElements)
            {
                foreach (XElement xEle in conFigData.Elements())
                {
                    if (xEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the current
                        // xEle when the name appears once.
                        XElement columns = conFigData.Element("StandardColumns");
                        configColumnsListXEle = columns;
                        if (columns != null && columns.HasElements)
                        {
                            // Passes the whole configuration root, which has the same
                            // root-and-StandardColumns shape that GetColumnXElementList returns
                            // for the fallback case.
                            this.dynamicReport.AddDataGridColumns(conFigData);

                            foreach (XElement cXEle in columns.Elements())
                            {
                                // Only columns carrying a ColumnColor child are collected;
                                // btnView_Click hands this set to AssignCellStyle to colour the
                                // grid rows.
                                if (cXEle.Element("ColumnColor") != null && cXEle.HasElements)
                                {
                                    // cXEle already belongs to the configuration tree, so LINQ to
                                    // XML adds a copy here and leaves the configuration unchanged.
                                    this.colorsColumnXEle.Add(cXEle);
                                }
                            }
                        }
                        else
                        {
                            this.dynamicReport.AddDataGridColumns(this.GetColumnXElementList());
                        }

                    }
                    else if (xEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumns = conFigData.Element("FormulaColumn");
                        if (formulaColumns != null && formulaColumns.HasElements)
                        {
                            this.FormulaXEle = formulaColumns;
                        }
                    }
                    else if (xEle.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement gXEle in xEle.Elements())
                        {
                            if (gXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // The key and value lists are read independently, so a GroupByData
                                // holding only keys leaves valuesList empty and grouping does not
                                // run.
                                keysList = gbh.GetKeysList(gXEle);
                            }
                            else if (gXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(gXEle);
                            }
                        }
                    }
                    else if (xEle.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the empty default list, so the conditions filter runs on every
                        // later View click.
                        conditionsList = gbh.GetConditionsDataList(xEle);
                    }
                }
            }
            else //Case 1: If there is no configuration while creating report
            {
                //Adding grid columns to Report Grid control
                this.dynamicReport.AddDataGridColumns(this.GetColumnXElementList());
            }
        }
        #endregion

        #region standard columns
        /// <summary>
        /// Returns the built-in definition of 38 columns (RNo 0 to 37) under
        /// ReportConfigurationData/StandardColumns; Qty, Gross and Net are the ones with Total,
        /// GroupSum and TotalSum set to 1 and PivotType 3, and several tax and detail columns start
        /// hidden with IsHidden 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string _tempStrXEle = " <ReportConfigurationData> <StandardColumns> <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/> <Column RNo='1' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='2' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='3' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Branch) + "'/> <Column RNo='5' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Location) + "'/>  <Column RNo='6' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='7' Binding='PriceList' ColumnName='Price List' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.PriceList) + "'/>  <Column RNo='8' Binding='TaxClass' ColumnName='Tax Class' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.TaxClass) + "'/>  <Column RNo='9' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='10' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Product) + "'/>  <Column RNo='11' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='12' Binding='BarcodeNumber' ColumnName='Barcode' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='13' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Brand) + "'/>  <Column RNo='14' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Category) + "'/>  <Column RNo='15' Binding='SubCategory' ColumnName='SubCategory' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.SubCategory) + "'/>  <Column RNo='16' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Type) + "'/>  <Column RNo='17' Binding='SubType' ColumnName='SubType' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.SubType) + "'/>  <Column RNo='18' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Style) + "'/>  <Column RNo='19' Binding='StyleNo' ColumnName='Style No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='20' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Variant) + "'/>  <Column RNo='21' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Color) + "'/>  <Column RNo='22' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(LandevelEnums.MstTypeId.Size) + "'/>  <Column RNo='23' Binding='Qty' ColumnName='Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>  <Column RNo='24' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='25' Binding='SalesRate' ColumnName='Sales Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='26' Binding='Gross' ColumnName='Gross' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>  <Column RNo='27' Binding='DiscRate' ColumnName='Disc Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='28' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>  <Column RNo='29' Binding='STRate' ColumnName='CGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /> <Column RNo='30' Binding='ST' ColumnName='CGST' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /> <Column RNo='31' Binding='VATRate' ColumnName='SGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='32' Binding='VAT' ColumnName='SGST' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>  <Column RNo='33' Binding='CSTRate' ColumnName='IGST Rate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='34' Binding='CST' ColumnName='IGST' Caption='' DataType='Amount' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>  <Column RNo='35' Binding='Net' ColumnName='Net' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>  <Column RNo='36' Binding='SaleAccount' ColumnName='Sale Account' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='37' Binding='Description' ColumnName='Description' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> </StandardColumns> </ReportConfigurationData> ";
            // The string is parsed on every call, so each caller gets its own tree; the TypeId
            // attributes are filled from the integer values of the master type enum at that
            // moment.
            return XElement.Parse(_tempStrXEle);
        }
        #endregion

        #region property
        public int ReportID { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Always reports option set 1 to the caller of the report interface.
        /// </summary>
        public int ReportOptions()
        {
            return 1;
        }

        /// <summary>
        /// Always reports success; the actual loading is done by btnView_Click.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }

        // Print final documents final paper design.
        public void PrintDesign()
        {
            // The helper is created in design mode for this menu item, so the print layout
            // designer opens for this report type.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(this._menuItemId, PrintMode.PrintDesignMode.ToString());
            // Three empty data objects are passed, so the designer receives the row type and its
            // fields rather than real report values.
            pdh.PrintDesignProcess(new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), PrintMode.PrintDesignMode.ToString());
        }

        // Print devexpress dynamic report final paper process.
        public bool PrintReport()
        {
            // Passes both the built-in column set and the configured StandardColumns element,
            // together with the summary object and the options panel, so the helper can print the
            // header values as well as the grid.
            return this.ch.PrintMechanismForDevExpressReports(this._menuItemId, this, dynamicReport, this.GetColumnXElementList(), FormulaXEle, configColumnsListXEle, _viewModel._summaryData, this.spOptions);
        }

        // Exporting report to excel
        public string ExportReport()
        {
            // Parameters
            // DataControlBase dgReport
            // IEnumerable<object> summaryObjList
            // XElement ColumnsList
            // XElement FormulaColumnsList
            // string label

            return this.ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, this.GetColumnXElementList(), FormulaXEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        // Sending mail with attachments
        public bool EmailReport(XElement xele)
        {
            // Returns the helper's result; like ExportReport, it builds the file from the grid,
            // the summary data source, the default columns, the formula XML and the menu item name
            // before mailing it.
            return this.ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(this._menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, this.GetColumnXElementList(), FormulaXEle, this._fmData.MenuItemName, this._viewModel._summaryData, this.spOptions);
        }

        // Save Columns changes done in devexpress grid
        public bool SaveConfigSettings()
        {
            // Captures the current column layout of the grid and saves it against this menu item,
            // using the built-in column set as the reference.
            ConfigHelperForTrans xcgHelper = new ConfigHelperForTrans();
            xcgHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            // Returns true whatever the helper did.
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            _viewModel._summaryData.FromDate = DateTime.Now;
            _viewModel._summaryData.ToDate = DateTime.Now;
            // Resets the view model, the options panel binding and the grid in a single step.
            ClearReportData();
        }

        /// <summary>
        /// Discards the current rows and summary state by building a new view model rather than
        /// clearing the old one field by field.
        /// </summary>
        void ClearReportData()
        {
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();
            // Setting the data context to null first makes the panel drop its bindings to the old
            // summary object before it binds to the new one.
            this.spOptions.DataContext = null;
            this.spOptions.DataContext = _viewModel._summaryData;
            this.dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        /// <summary>
        /// Loads the report: applies row colours, refreshes the branch list, fetches data for the
        /// selected date range, filters, groups and binds the rows to the grid.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // if colortScheme is there in xelement, assigning cell style for rows.
            this.ch.AssignCellStyle(dynamicReport.dgReport, this.colorsColumnXEle);
            // Getting branches
            _viewModel.BranchList = new ConfigurationHelper().GetBranchesListBranchWise();
            // Both formatted dates must be non-empty; otherwise nothing is fetched and the grid
            // keeps its current rows.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                    // The filter XML carries the returns menu item id and both dates as yyyyMMdd
                    // strings.
                    XElement reqloadXml = this._viewModel.GetReportFilterXElement(Convert.ToInt32(LandevelEnums.MenuItemId.RetailPosReturns), this._viewModel._summaryData.FromDateAsyyyyMMdd, this._viewModel._summaryData.ToDateAsyyyyMMdd);
                    // Adds the RetailPOS menu item id as a separate attribute, so the request
                    // names both the returns menu item and the point-of-sale menu item.
                    reqloadXml.Add(new XAttribute("RSIMenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.RetailPOS)));
                    string result = string.Empty;
                    // Calls the stored procedure named by the tblProductSalesVouchersReport enum
                    // entry in Summary mode and receives its result as an XML string.
                    result = dch.GetResultFromDataBase(LandevelEnums.SPName.tblProductSalesVouchersReport.ToString(), reqloadXml, LandevelEnums.TransType.Summary.ToString());
                    // An empty result clears the whole report, including the panel binding, rather
                    // than only emptying the grid.
                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement xele = XElement.Parse(result);
                        List<DynamicRetailPurchaseVouchersReportData> dataList = new List<DynamicRetailPurchaseVouchersReportData>();
                        // The formula XML is passed in so that formula columns are computed while
                        // rows are built from the result XML.
                        dataList = _viewModel.GetReportDataList(xele, this.FormulaXEle);
                        if(conditionsList.Count > 0)
                        {
                            // Conditions are applied before grouping, so any group totals are
                            // computed only from rows that pass the conditions.
                            dataList = gbh.GetConditionsDataList(dataList, conditionsList).Cast<DynamicRetailPurchaseVouchersReportData>().ToList<DynamicRetailPurchaseVouchersReportData>();        
                        }
                        if(keysList != null && valuesList != null)
                        {
                            // Grouping needs at least one value column; for example, keys
                            // ["Branch"] with values ["Net"] group the rows by branch, while keys
                            // with an empty value list leave the rows ungrouped.
                            if(valuesList.Count > 0)
                            {
                                dataList = gbh.GroupingTheGivenListByUsingKeysAndValues(dataList, keysList, valuesList, new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList<DynamicRetailPurchaseVouchersReportData>();
                            }
                        }
                        // classList is replaced by the new list; the field is what ClearReportData
                        // clears later.
                        classList = dataList;
                        // Clearing ItemsSource first forces the grid to rebind even when the new
                        // list has the same contents as before.
                        dynamicReport.dgReport.ItemsSource = null;
                        this.dynamicReport.dgReport.ItemsSource = classList;
                        // With no rows after filtering and grouping, the grid is left with no data
                        // source.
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
        /// <summary>
        /// Leaves the grid without a data source; it adds no rows.
        /// </summary>
        void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion
        // Pivot Table
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Elements().Elements() steps from ReportConfigurationData through StandardColumns to
            // its 38 Column elements, which are merged with the user's required columns before the
            // pivot opens on the current grid.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList<XElement>()), dynamicReport.dgReport, _viewModel._summaryData, this.GetColumnXElementList(), this.FormulaXEle);
        }

        // Chart 
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same merged column list as the pivot; the empty data object gives the chart
            // helper the row type.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, this.GetColumnXElementList().Elements().Elements().ToList<XElement>()), dynamicReport.dgReport, _viewModel._summaryData, this.GetColumnXElementList(), this.FormulaXEle, new DynamicRetailPurchaseVouchersReportData());
        }

        public bool AdvPrintReport()
        {
            // Unlike PrintReport, this passes neither the report control itself nor the formula
            // XML, only the grid, the column sets, the summary data and the options panel.
            return this.ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, this.GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
