/*
 * Shows a stock search grid for a product, SKU, barcode or PLU code and lets the user stage new
 * sale rate, MRP, purchase rate and sales discount rate values on the shown rows, then writes them
 * back through two stored procedures. The constructor builds the helpers, binds the filter panel
 * to the view model's summary data and lays out the grid columns from saved configuration or from
 * the built-in column XML. View checks that a filter is given, loads rows, then applies the
 * formula, condition and grouping settings read at construction. The Fill buttons copy header
 * values into the New* fields of the grid's filtered rows and set four flags, which Update reads
 * to build the XML it sends before clearing everything. Barcode printing first copies the staged
 * values onto the current fields.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml.Linq;
using System.Data;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for StockSearchReportForSMUC.xaml
    /// </summary>
    public partial class StockSearchReportForSMUC : UserControl, IReport, IMenuItem
    {
        #region Global Declarations Begin

        /// <summary>
        /// Menu item data this control was built for; configuration lookups, user column rules,
        /// print, export and email calls all key off it.
        /// </summary>
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Copy of _fmData.MenuItemId taken in the constructor, used by the print, email and print
        /// design calls.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// Holds the product list and the summary data bound to spOptions. ClearReportData swaps in
        /// a new instance, so code must read values through this field rather than keep an older
        /// reference.
        /// </summary>
        DynamicRetailPurchaseVouchersReportViewModel _viewModel;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows last shown in the grid after View, or the filtered rows prepared for barcode
        /// printing.
        /// </summary>
        List<DynamicRetailPurchaseVouchersReportData> classList;

        //Master Helpers
        ConfigurationHelper ch;

        //list for formula
        XElement FormulaEle;

        //For Grouping
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// Grouping keys and values from the GroupByData section of the configuration; grouping
        /// runs on View only when valuesList has at least one entry.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Columns that carry a ColumnColor or RowColor setting. ApplyingConfiguration replaces
        /// this initial instance with a new "Columns" element, and btnView_Click passes that
        /// element to the row and cell styling.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        //Configuration columns xelement list
        XElement configColumnsListXEle;
        /// <summary>
        /// Row conditions from the Conditions section; while this list is empty, View skips
        /// condition filtering.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user is allowed to see, merged with the configured or default columns
        /// wherever grid, pivot or chart columns are built.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        DataConnHelper dch;
        ListHelper lh;
        MSGHelper msh;
        UniqueBarcodesHelper ubh;

        /// <summary>
        /// Set by the Fill buttons and read by Update and SalesRateUpdationProcess to choose
        /// between new and current values. They are reset only in ClearReportData, which runs on
        /// Clear, after Update, and when View fails validation or finds no rows.
        /// </summary>
        bool isFilled = false;
        bool isDiscFilled = false;
        bool isMRPFilled = false;
        bool isPRateFilled = false;

        #endregion Global Declarations End

        #region StockSearch Report Grid Process Begin

        #region Constructors
        public StockSearchReportForSMUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            lh = new ListHelper();
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();            
            classList = new List<DynamicRetailPurchaseVouchersReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();            
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = new MSGHelper();
            ubh = new UniqueBarcodesHelper();            
            // Must be loaded before ApplyingConfiguration, which passes it to every column merge.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Binds the filter and header fields to the summary data; ReportValidation, the filter
            // XML and the Fill buttons all read these values.
            spOptions.DataContext = _viewModel._summaryData;
            AssignComboBoxItemSource();
            // Adds the grid columns and reads the formula, grouping and condition settings; every
            // later View relies on the fields it fills.
            ApplyingConfiguration();

            tvh = new TrailVersionHelper();
            ((UIElement)dynamicReport.dgReport).PreviewKeyUp += new KeyEventHandler(dgReport_PreviewKeyUp);
            this.Loaded += StockSearchReportForSMUC_Loaded;
            // Runs after ApplyingConfiguration, so the Tag holds the replaced colour columns
            // element rather than the one created with the field.
            this.Tag = colorsColumnXEle;
            dynamicReport.dgReport.Height = 450;
            dynamicReport.Tag = this;
        }

        /// <summary>
        /// This constructor leaves every helper and list unset. Only the constructor that takes
        /// LandevelMenuItemData prepares the control for use.
        /// </summary>
        public StockSearchReportForSMUC()
        {
        }
        #endregion Constructors


        private void StockSearchReportForSMUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded rather than in the constructor, once the filter panel's controls
            // exist in the visual tree.
            ch.ControlFocusApplying(spOptions);
        }


        private void AssignComboBoxItemSource()
        {
            // Fills the product combo from ListHelper's master list. The typing and key handlers
            // below work against the same ProductsList, and ClearReportData calls this again
            // because a new view model starts without the list.
            _viewModel.ProductsList = new ListHelper().GetTop50MastersFromDataBase(MstTypeId.PRODUCT, MasterType.ITEMS);
            comboSPProduct.ItemsSource = _viewModel.ProductsList;
        }


        #region Report Datagrid Events

        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {

            ReportDataGridTextColumnNew rtc = null;
            // On Enter, focus returns to the grid's shared ReportTextBox only when the grid has
            // set enterKeyChecked. The flag is cleared first, so a later Enter is refocused only
            // after the grid sets it again.
            if (e.Key == Key.Return)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        rtc = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }

                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    // Assumes ReportTextBox is set whenever enterKeyChecked is true; this line
                    // does not check it for null.
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }           

        }

        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {

            // Row headers are 1-based: the row at index 0 is labelled "1", and the row at index 9
            // is labelled "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();

        }

        #endregion Report Datagrid Events

        #region Configuration Public Methods
        /// <summary>
        /// This method is used to apply configuration at the time of Userconrol Load.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Saved configuration for this menu item. When it is null or has no elements, the
            // default columns are used. Otherwise each top-level section is handled by name, and
            // sections with other names are ignored.
            XElement OV = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if ((OV != null) && (OV.HasElements))
            {
                foreach (XElement xEle in OV.Elements())
                {
                    if (xEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement columnsXele = OV.Element("StandardColumns");
                        // Kept for the print, email and save calls even when the section has no
                        // columns.
                        configColumnsListXEle = columnsXele;
                        if (columnsXele != null && columnsXele.HasElements)
                        {



                            // Merges the user's allowed columns with the saved column list before
                            // adding them to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsXele.Elements().ToList()));
                            foreach (XElement xele in columnsXele.Elements())
                            {
                                // Only column elements that have child elements, including a
                                // ColumnColor or RowColor child, go into colorsColumnXEle.
                                if (((xele.Element("ColumnColor") != null) || (xele.Element("RowColor") != null)) && xele.HasElements)
                                {
                                    colorsColumnXEle.Add(xele);
                                }
                            }

                        }
                        else
                        {
                            // An empty StandardColumns section falls back to the built-in columns.
                            // Elements().Elements() walks from ReportConfigurationData through
                            // StandardColumns to the Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        var flxeles = OV.Element("FormulaColumn");
                        if ((flxeles != null) && (flxeles.HasElements))
                        {
                            // FormulaEle stays null unless a FormulaColumn section with children
                            // exists; while it is null, View skips formula evaluation.
                            FormulaEle = flxeles;
                        }
                    }
                    else if ((xEle.Name.ToString().Equals("GroupByData")))
                    {
                        foreach (XElement assignXele in xEle.Elements())
                        {
                            if (assignXele.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Only the GroupByKeys and GroupByValues children are read. If
                                // GroupByValues is missing, valuesList stays empty and grouping
                                // stays off.
                                keysList = gbh.GetKeysList(assignXele);
                            }
                            else if (assignXele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(assignXele);
                            }
                        }
                    }
                    else if (xEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(xEle);
                    }
                }
            }
            else
            {
                // With no saved configuration, the same default column set is used as for an empty
                // StandardColumns section. If the configuration has sections but none named
                // StandardColumns, neither branch adds columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

            // Runs after the columns exist, so the Qty column is present to unlock.
            EnableQtyToPrintToEditMode();
        }

        private void EnableQtyToPrintToEditMode()
        {
            // The cast in the foreach requires every grid column to be a DevExpGridTextColumn; a
            // column of any other type would throw InvalidCastException.
            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
            {
                // Only the column bound to Qty, captioned Qty to Print, becomes editable so users
                // can change that value before printing; every other column keeps its read-only
                // state.
                if (col.FieldName == "Qty")
                {
                    col.ReadOnly = false;
                }
            }
        }

        public XElement GetColumnXElementList()
        {
            // Built-in column layout, used when there is no saved configuration and passed to the
            // print, export, pivot, chart and save calls. Branch, Location and StorageBin carry
            // master TypeIds. BalanceQty (Qty) and Qty (Qty to Print) are the only columns with
            // totals and group sums, and Qty to Print starts hidden.
            string configData = " <ReportConfigurationData>  <StandardColumns>  <Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.BRANCH) + "' /><Column  RNo='1' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.LOCATION) + "'/><Column  RNo='2' Binding='StorageBin' ColumnName='StorageBin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.STORAGEBIN) + "'/> <Column RNo='3' Binding='BarcodeNumber' ColumnName='Barcode' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='4' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>  <Column RNo='5' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>  <Column RNo='6' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='7' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /> <Column RNo='8' Binding='BalanceQty' ColumnName='Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>  <Column RNo='9' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='10' Binding='TBrand' ColumnName='T Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='11' Binding='TCategory' ColumnName='T Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='12' Binding='TSubCategory' ColumnName='T Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='13' Binding='TType' ColumnName='T Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='14' Binding='TSubType' ColumnName='T Sub Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='15' Binding='TStyle' ColumnName='T Style' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='16' Binding='TVariant' ColumnName='T Variant' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='17' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='18' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='19' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='20' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='21' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='22' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='23' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='24' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='25' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='125' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='26' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='125' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='27' Binding='Rack' ColumnName='Rack' Caption='' DataType='Text' Width='125' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='28' Binding='StyleNo' ColumnName='StyleNo' Caption='' DataType='Text' Width='125' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='29' Binding='ExchangeRate' ColumnName='Exc Rate' Caption='' DataType='Amount' Width='80' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='30' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='31' Binding='NewMRP' ColumnName='New MRP' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='32' Binding='PRate' ColumnName='PRate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='32' Binding='NewPRate' ColumnName='New PRate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='33' Binding='RatioWithVAT' ColumnName='RWVAT' Caption='' DataType='Amount' Width='80' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='34' Binding='RatioWithOutVAT' ColumnName='RWOVAT' Caption='' DataType='Amount' Width='80' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='35' Binding='Margin' ColumnName='Margin %' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='36' Binding='SDiscRate' ColumnName='S Disc Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='37' Binding='NewSDiscRate' ColumnName='New SDisc Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='38' Binding='SaleRate' ColumnName='SRate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='39' Binding='NewSaleRate' ColumnName='New SRate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='40' Binding='Qty' ColumnName='Qty to Print' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /> </StandardColumns>  </ReportConfigurationData> ";

            // Parsed anew on each call, so each caller gets its own tree and changes to one do not
            // reach other calls.
            return XElement.Parse(configData);
        }

        #endregion Configuration Public Methods



        #region Button Events

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Styles are attached before the data is loaded, using the colour columns gathered at
            // construction.
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }

        #region GetValues
        private void GetReportValuesWhenViewClick()
        {
            // Without any filter, the query is not run: the form is cleared and a message asks for
            // an attribute.
            if (ReportValidation())
            {
                XElement xelesummary = GetReportFilterXElement();
                // Rows come from the retail price actions procedure with the SELECTCOMMON
                // transaction type and the filter XML, then are cast to the report data type.
                List<DynamicRetailPurchaseVouchersReportData> objlist = dch.GetReportDataList(SPName.PR_LANDEVEL_GETRETAIL_PRICE_ACTIONS.ToString(), xelesummary, TransType.SELECTCOMMON.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();

                if (objlist != null && objlist.Count > 0)
                {
                    // Prepares the rows through the view model, using the formula settings and the
                    // menu item id.
                    List<DynamicRetailPurchaseVouchersReportData> tempclassList = _viewModel.GetReportDataListForStocksearch(objlist, FormulaEle, _fmData.MenuItemId);
                    // Qty to Print starts equal to the balance quantity, so a row with BalanceQty
                    // 12 gets Qty 12. The ToList call forces the deferred Select to run; without
                    // it, the assignment would never happen.
                    if (tempclassList != null && tempclassList.Count() > 0) tempclassList.Select(x => { x.Qty = x.BalanceQty; return x; }).ToList();

                    if (conditionsList.Count > 0)
                    {
                        // Runs only when the configuration held Conditions; its result replaces
                        // tempclassList.
                        tempclassList = gbh.GetConditionsDataList(objlist.Cast<object>(), conditionsList).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }

                    if ((keysList != null) && (valuesList != null) && (valuesList.Count > 0))
                    {

                        // Runs only when GroupByValues produced at least one value; its result
                        // replaces tempclassList after any condition step.
                        tempclassList = gbh.GroupingTheGivenListByUsingKeysAndValues(objlist, keysList, valuesList, new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }

                    if (FormulaEle != null)
                    {
                        // Evaluates the formula columns on each row in place; ToList again forces
                        // the lambda to run.
                        tempclassList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = tempclassList;
                    // Setting the source to null first makes the grid rebind even when the new
                    // list is the same instance.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    if (classList.Count == 0)
                    {
                        // An empty result after processing leaves the grid without a source.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    // A null or empty query result clears the filters, header values and fill
                    // flags as well as the grid.
                    ClearReportData();
                }
            }
            else
            {
                ClearReportData();
                msh.MessageBox(MessageType.Information, "Please give atleast one attribute.");

            }
        }
        private bool ReportValidation()
        {
            // Passes when at least one of these holds: a selected product with Id above 0, or a
            // non-empty SKU, Barcode or PLU code. A selected product with all the text fields
            // empty is enough.
            if ((_viewModel._summaryData.HProduct != null && _viewModel._summaryData.HProduct.Id > 0) || (!string.IsNullOrEmpty(_viewModel._summaryData.SKU) || !string.IsNullOrEmpty(_viewModel._summaryData.Barcode)) || !String.IsNullOrEmpty(_viewModel._summaryData.PLUCode))
                return true;
            else
                return false;
        }
        public XElement GetReportFilterXElement()
        {
            // Filter XML for the procedure, stamped with the session user id. All four sections
            // are always added, so the XML has the same shape whatever was filled.
            XElement FilterEle = new XElement("ReportData", new XAttribute("UserId", LoginUserSession._userId));
            // ProductId 0 is sent when no product is chosen.
            if (_viewModel._summaryData.HProduct.Id > 0)
            {
                XElement ProductsEle = new XElement("ProductData", new XAttribute("ProductId", _viewModel._summaryData.HProduct.Id));
                FilterEle.Add(ProductsEle);
            }
            else
            {
                XElement ProductsEle = new XElement("ProductData", new XAttribute("ProductId", 0));
                FilterEle.Add(ProductsEle);
            }
            if (!string.IsNullOrEmpty(_viewModel._summaryData.Barcode))
            {
                // Text filters are wrapped in % on both sides, so Barcode 890 is sent as %890%. An
                // empty field sends a lone %. The SKU and PLU code sections below follow the same
                // rule.
                XElement BarcodesEle = new XElement("BarcodeData", new XAttribute("Barcode", "%" + _viewModel._summaryData.Barcode + "%"));
                FilterEle.Add(BarcodesEle);
            }
            else
            {
                XElement BarcodesEle = new XElement("BarcodeData", new XAttribute("Barcode", "%"));
                FilterEle.Add(BarcodesEle);
            }
            if (!string.IsNullOrEmpty(_viewModel._summaryData.SKU))
            {
                XElement SKUEle = new XElement("SKUData", new XAttribute("SKUCode", "%" + _viewModel._summaryData.SKU + "%"));
                FilterEle.Add(SKUEle);
            }
            else
            {
                XElement SKUEle = new XElement("SKUData", new XAttribute("SKUCode", "%"));
                FilterEle.Add(SKUEle);
            }
            if (!string.IsNullOrEmpty(_viewModel._summaryData.PLUCode))
            {
                XElement PLUEle = new XElement("PLUCodeData", new XAttribute("PLUCode", "%" + _viewModel._summaryData.PLUCode + "%"));
                FilterEle.Add(PLUEle);
            }
            else
            {
                XElement PLUEle = new XElement("PLUCodeData", new XAttribute("PLUCode", "%"));
                FilterEle.Add(PLUEle);
            }

            return FilterEle;
        }
        #endregion GetValues
        #region IReport Members

        public int ReportID { get; set; }

        /// <summary>
        /// The report host gets fixed answers here: ReportOptions returns 1 and ViewReport returns
        /// true.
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
            // Opens print design for this menu item in Print mode, passing three fresh
            // DynamicRetailPurchaseVouchersReportData instances.
            NewPrintDesignHelper printDesign = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            printDesign.PrintDesignProcess(new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), PrintMode.Print.ToString());
        }
        public bool PrintReport()
        {
            // Print, advanced print, export and email all pass ConfigurationHelper the grid, the
            // built-in column XML and the summary panel. Print and advanced print also pass the
            // saved StandardColumns element, which is null when no configuration had one. Each
            // result is returned unchanged.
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
        public bool EmailReport(System.Xml.Linq.XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configSettings = new ConfigHelperForTrans();
            // Saves the current grid layout against the built-in column list; the caller is always
            // told it succeeded.
            configSettings.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
            
        }
        public void ClearReport()
        {
            ClearReportData();
        }
        #endregion IReport Members
        #endregion Button Events
        private void ClearReportData()
        {
            // A new view model gives fresh summary and product data; the header sale rate and MRP
            // are then set to zero explicitly.
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();
            _viewModel._summaryData.HeaderSalesRate = 0;
            _viewModel._summaryData.HeaderMRP = 0;
            // DataContext is set to null first so the panel rebinds to the new summary object.
            spOptions.DataContext = null;
            spOptions.DataContext = _viewModel._summaryData;
            AssignComboBoxItemSource();
            comboSPProduct.SelectedIndex = -1;
            dynamicReport.dgReport.ItemsSource = null;
            // Empties the list the grid was bound to. The fill flags below are reset, so Update
            // again needs a Fill first.
            classList.Clear();
            isFilled = false;
            isDiscFilled = false;
            isMRPFilled = false;
            isPRateFilled = false;
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid's source; filters and fill flags are left as they are.
            dynamicReport.dgReport.ItemsSource = null;
        }
        #region Pivot
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart use the user's allowed columns merged with the built-in columns, not
            // the saved layout.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        #endregion Pivot

        #region Chart
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicRetailPurchaseVouchersReportData());
        }
        #endregion Chart     

        #region ComboProduct
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {  
            ComboBox combo = sender as ComboBox;

            if (combo != null)
            {
                DynamicRetailPurchaseVouchersReportData row = combo.DataContext as DynamicRetailPurchaseVouchersReportData;
                // Typed text in the product combo is handled by the helper against ProductsList.
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.PRODUCT, sender as ComboBox, e, _viewModel.ProductsList, MasterType.ITEMS);
            }
        }
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox combo = sender as ComboBox;

            if (combo != null)
            {
                DynamicRetailPurchaseVouchersReportData row = combo.DataContext as DynamicRetailPurchaseVouchersReportData;
                // Key presses in the product combo go to the same helper with the same
                // ProductsList.
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.PRODUCT, sender as ComboBox, e, _viewModel.ProductsList, MasterType.ITEMS);
            }
        }
        private void comboSPProduct_GotFocus(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                // Skips reloading while the product account window flag is set.
                if (!ProductComboBox.accoountWindowOpened)
                {
                    DynamicRetailPurchaseVouchersReportData row = combo.DataContext as DynamicRetailPurchaseVouchersReportData;
                    if (row != null)
                    {
                        List<CommonMstData> LocalSource = new List<CommonMstData>();
                        // With no product chosen, a fresh master list is fetched from the
                        // database. With a product chosen, LocalSource stays empty and the helper
                        // works from the chosen product and ProductsList.
                        if (row.HProduct.Id == 0)
                        {
                            LocalSource = lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCT, MasterType.ITEMS);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, row.HProduct, _viewModel.ProductsList, LocalSource);
                    }                    
                }
            }
        }
        #endregion ComboProduct        
        #region Btn Fill, Update
        private void btnFill_Click(object sender, RoutedEventArgs e)
        {
            List<object> localList = new List<object>();
            // Works on the rows the grid's current filter leaves, as returned for printing, not on
            // every loaded row; the New* fields are changed on these row objects.
            localList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            if ((localList != null) && (localList.Count > 0))
            {
                // Sale rate takes precedence over MRP: with HeaderSalesRate 120 and HeaderMRP 150,
                // only NewSaleRate becomes 120 and only isFilled is set. The lost-focus handlers
                // below also zero one of these when the other is entered.
                if(_viewModel._summaryData.HeaderSalesRate > 0)
                {
                    isFilled = true;
                    foreach(DynamicRetailPurchaseVouchersReportData x in localList)
                    {
                        x.NewSaleRate = _viewModel._summaryData.HeaderSalesRate;
                    }
                }
                else if(_viewModel._summaryData.HeaderMRP > 0)
                {
                    isMRPFilled = true;
                    foreach(DynamicRetailPurchaseVouchersReportData x in localList)
                    {
                        x.NewMRP = _viewModel._summaryData.HeaderMRP;
                    }
                }
                // The purchase rate does not depend on the sale rate or MRP choice and can be
                // filled in the same click.
                if(_viewModel._summaryData.HeaderPRate > 0)
                {
                    isPRateFilled = true;
                    foreach(DynamicRetailPurchaseVouchersReportData x in localList)
                    {
                        x.NewPRate = _viewModel._summaryData.HeaderPRate;
                    }
                }
            }
            else
            {
                // Also shown when the filtered list is empty, not only when it is null.
                msh.MessageBox(MessageType.Information, "There is no data to fill.");
            }
        }
        private void btnSDRFill_Click(object sender, RoutedEventArgs e)
        {
            List<object> localList = new List<object>();
            localList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            if((localList != null) && (localList.Count > 0))
            {
                // The sales discount rate has its own button; a header value of zero or below
                // changes nothing and leaves isDiscFilled false.
                if(_viewModel._summaryData.HeaderSDiscRate > 0)
                {
                    isDiscFilled = true;
                    foreach(DynamicRetailPurchaseVouchersReportData x in localList)
                    {
                        x.NewSDiscRate = _viewModel._summaryData.HeaderSDiscRate;
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "There is no data to fill.");
            }
        }
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            List<object> localList = new List<object>();
            localList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            if ((localList != null) && (localList.Count > 0))
            {
                // Update needs at least one Fill since the last clear. The confirmation shows the
                // number of filtered rows, for example "Do you want to Update 25 Rows ?".
                if ((isFilled == true) || (isDiscFilled == true) || (isMRPFilled == true) || (isPRateFilled == true))
                {
                    string count = localList.Count().ToString();
                    if (msh.MessageBox(MessageType.Information, "Do you want to Update " + count + " Rows ?", "Yes", "No"))
                    {
                        // Rates are written first, then unique barcode data is combined from the
                        // same rows, then the form is cleared, which also resets the flags.
                        SalesRateUpdationProcess(localList);
                        ubh.CombiningTheUniqueBarcodeData(localList);
                        msh.MessageBox(MessageType.Information, "Data Updated Sucessfully.");
                        ClearReportData();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please fill the new sales or sdisc rate or mrp before you update.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "There is no data to update.");
            }
        }
        #endregion Btn Fill, Update

        private void SalesRateUpdationProcess(List<object> localList)
        {
            try
            {
                // Builds two batches: NewSaleRate rows carry sale rate, sales discount and
                // purchase rate changes, and NewMRP rows carry MRP changes. A row lands in both
                // when MRP and any other value were filled.
                XElement SalesRateEle = new XElement("NewSaleRate");
                XElement MRPEle = new XElement("NewMRP");
                string listCount;
                foreach (DynamicRetailPurchaseVouchersReportData x in localList)
                {


                    // Rows with no barcode, or with ProductId 0 or below, are left out of both
                    // batches.
                    if(!String.IsNullOrEmpty(x.BarcodeNumber) && x.ProductId > 0 && ((isFilled == true) || (isDiscFilled == true) || (isPRateFilled == true)))
                    {
                        decimal tempNewSaleRate = 0;
                        decimal tempNewSDiscRate = 0;
                        decimal tempNewPRate = 0;

                        // Values that were not filled keep their current value. With isFilled
                        // true, isDiscFilled false, SaleRate 100, NewSaleRate 120 and SDiscRate 5,
                        // the row sends NewSalesRate 120 and NewSDiscRate 5.
                        if (isFilled) tempNewSaleRate = x.NewSaleRate; else tempNewSaleRate = x.SaleRate;
                        if (isDiscFilled) tempNewSDiscRate = x.NewSDiscRate; else tempNewSDiscRate = x.SDiscRate;
                        if (isPRateFilled) tempNewPRate = x.NewPRate; else tempNewPRate = x.PRate;

                        // An empty ExpiryDate sends the session default date. A non-empty string
                        // that fails to parse leaves DateTime.MinValue, because TryParse sets its
                        // out value to that on failure, so it is sent as 0001-01-01.
                        DateTime tempExpiryDate = LoginUserSession._defaultDate;
                        if (!string.IsNullOrEmpty(x.ExpiryDate))
                            DateTime.TryParse(x.ExpiryDate, out tempExpiryDate);
                        SalesRateEle.Add(new XElement("NewSaleRateData",
                            new XAttribute("Barcode", x.BarcodeNumber),
                            new XAttribute("Product", x.ProductId),
                            new XAttribute("Branch", x.Branch),
                            new XAttribute("Bin", x.StorageBin),
                            new XAttribute("ColorId", x.TRColor.Id),
                            new XAttribute("SizeId", x.TRSize.Id),
                            new XAttribute("NewPRate", tempNewPRate),
                            new XAttribute("PRate", x.PRate),
                            new XAttribute("MRP", x.MRP),
                            new XAttribute("NewSalesRate", tempNewSaleRate),
                            new XAttribute("SalesRate", x.SaleRate),
                            new XAttribute("MarginRate", x.Margin),
                            new XAttribute("SDiscRate", x.SDiscRate),
                            new XAttribute("NewSDiscRate", tempNewSDiscRate),
                            new XAttribute("RackId", x.TRRack.Id),
                            new XAttribute("StyleNo", x.StyleNo),
                            new XAttribute("ExpiryDate", tempExpiryDate.ToString("yyyy-MM-dd")))
                            );
                    }


                    // MRP rows carry NewMRP as filled, plus the sale and discount rates chosen as
                    // above; there is no NewPRate attribute in this batch.
                    if (!string.IsNullOrEmpty(x.BarcodeNumber) && x.ProductId > 0 && isMRPFilled == true)
                    {
                        decimal tempNewSaleRate = 0;
                        decimal tempNewSDiscRate = 0;

                        if (isFilled)
                        {
                            tempNewSaleRate = x.NewSaleRate;
                        }
                        else
                        {
                            tempNewSaleRate = x.SaleRate;
                        }
                        if (isDiscFilled)
                        {
                            tempNewSDiscRate = x.NewSDiscRate;
                        }
                        else
                        {
                            tempNewSDiscRate = x.SDiscRate;
                        }
                        DateTime tempExpiryDate = LoginUserSession._defaultDate;
                        if (!string.IsNullOrEmpty(x.ExpiryDate))
                            DateTime.TryParse(x.ExpiryDate, out tempExpiryDate);
                        MRPEle.Add(new XElement("NewMRPData",
                            new XAttribute("Barcode", x.BarcodeNumber),
                            new XAttribute("Product", x.ProductId),
                            new XAttribute("Branch", x.Branch),
                            new XAttribute("Bin", x.StorageBin),
                            new XAttribute("ColorId", x.TRColor.Id),
                            new XAttribute("SizeId", x.TRSize.Id),
                            new XAttribute("PRate", x.PRate),
                            new XAttribute("MRP", x.MRP),
                            new XAttribute("NewMRP", x.NewMRP),
                            new XAttribute("SalesRate", tempNewSaleRate),
                            new XAttribute("MarginRate", x.Margin),
                            new XAttribute("SDiscRate", tempNewSDiscRate),
                            new XAttribute("RackId", x.TRRack.Id),
                            new XAttribute("StyleNo", x.StyleNo),
                            new XAttribute("ExpiryDate", tempExpiryDate.ToString("yyyy-MM-dd")))
                        );
                    }

                }
                // Both procedures are called every time, even when a batch has no child rows;
                // their return values are not read.
                listCount = dch.GetResultFromDataBase(SPName.PR_LANDEVEL_GETRETAIL_PRICE_ACTIONS.ToString(), SalesRateEle, TransType.INSERTGetRetailPriceActions.ToString());
                listCount = dch.GetResultFromDataBase(SPName.PR_LANDEVEL_GETRETAIL_PRICE_MRP_ACTIONS.ToString(), MRPEle, TransType.INSERTGetRetailPriceMRPActions.ToString());
            }
            catch (Exception ex)
            {
                // Any exception, whether from building the XML or from either call, is shown as an
                // error message and not rethrown.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        private void comboSPProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        private void txtSPSalesRate_LostFocus(object sender, RoutedEventArgs e)
        {
            // Entering a positive sale rate clears the MRP, so Fill applies only one of the two.
            if(_viewModel._summaryData.HeaderSalesRate > 0)
            {
                _viewModel._summaryData.HeaderMRP = 0;
            }
        }

        private void txtSPMRP_LostFocus(object sender, RoutedEventArgs e)
        {
            // Entering a positive MRP clears the sale rate, matching the handler above.
            if (_viewModel._summaryData.HeaderMRP > 0)
            {
                _viewModel._summaryData.HeaderSalesRate = 0;
            }
        }

        #region Barcode
        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            // Takes the grid's filtered rows and keeps them in classList for printing.
            List<object> localList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            classList = localList.Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
            if(classList != null && classList.Count > 0)
            {
                // Staged values above 0 replace the current MRP, sales rate and discount on these
                // row objects before printing; a value of 0 keeps the current one. For example,
                // MRP 499 with NewMRP 0 stays 499, while NewMRP 549 prints 549. Each ToList forces
                // its Select to run.
                classList.Select(x => {
                    if(x.NewMRP > 0)
                    {
                        x.MRP = x.NewMRP;
                    }
                    return x;
                }).ToList();
                classList.Select(x => {
                    if(x.NewSaleRate > 0)
                    {
                        x.SalesRate = x.NewSaleRate;
                    }
                    return x;
                }).ToList();
                classList.Select(x => {
                    if(x.NewSDiscRate > 0)
                    {
                        x.SDiscRate = x.NewSDiscRate;
                    }
                    return x;
                }).ToList();
                PrintHelper barcodePrintObj = new PrintHelper();
                // Sends the adjusted rows to barcode file generation and printing.
                barcodePrintObj.BarcodeFileGenerationAndPrintProcessForRMAReports(null, classList, false);
            }
        }
        #endregion Barcode

        #region Menu Item Click Event
        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                // Only a CustomMenuItem with a non-null Tag and the name ModifyAttributes triggers
                // the barcode attributes action; every call returns 0.
                CustomMenuItem menuItem = sender as CustomMenuItem;
                if (menuItem != null)
                {
                    if (menuItem.Tag != null)
                    {
                        if (menuItem.Name.Equals("ModifyAttributes"))
                            new ReportCMenuItemHelper().BarcodeAttributesMenuItemForSM_Click(menuItem);
                    }
                }
            }
            return 0;
        }
        #endregion Menu Item Click Event
    }

    #endregion StockSearch Report Grid Process End
}
