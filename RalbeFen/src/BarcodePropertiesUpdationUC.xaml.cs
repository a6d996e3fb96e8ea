/*
 * A WPF user control that takes products and new sale rates from the "Products" sheet of an Excel
 * workbook, looks up the matching barcodes in the database, and lets the user review and save the
 * new sale rates. When it is built, it reads the saved report configuration to create the grid
 * columns, and falls back to a built-in layout when there is none. Import runs from Browse through
 * ImportFromExcelProcess, GetProductBrowseData and GetReportFilterXElement to a database call;
 * each returned barcode is added to classList, which is the grid's source. On Update, the filtered
 * grid rows are confirmed by the user, then rates, history and unique-barcode totals are written
 * in that order, and the grid is cleared. The class also implements the IImport members used by
 * the import framework.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.DataModel;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.Constants;
using DevExpress.Xpf.Grid;
using Microsoft.Office.Interop.Excel;
using RalbeFen.Helpers;
using MSGHelper = GarlaRex.MSGHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for BarcodePropertiesUpdationUC.xaml
    /// </summary>
    public partial class BarcodePropertiesUpdationUC : UserControl, TalleTor.Rules.IImport
    {
        #region Private Variables

        /// <summary>
        /// Menu item passed to the constructor; its MenuItemId selects the saved configuration and
        /// is written into each history record.
        /// </summary>
        private TalleTor.Constants.LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Its _summaryData is the DataContext of spOptions and is handed to the row filter when
        /// updating.
        /// </summary>
        private PrivoLia.DynamicRetailPurchaseVouchersReportViewModel _viewModel;
        private Dictionary<string, string> filterDict = new Dictionary<string, string>();
        /// <summary>
        /// Rows built from the database results during import; it is the grid's ItemsSource and is
        /// emptied by ClearAllControls.
        /// </summary>
        List<DynamicRetailPurchaseVouchersReportData> classList;
        private ConfigurationHelper ch = new ConfigurationHelper();
        /// <summary>
        /// Set only when the configuration has a non-empty FormulaColumn element, otherwise null;
        /// passed to FilteredListForPrinting on update.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys read from the configuration's GroupByData/GroupByKeys element.
        /// </summary>
        List<string> keysList = new List<string>();
        /// <summary>
        /// Group-by values read from the configuration's GroupByData/GroupByValues element.
        /// </summary>
        List<string> valuesList = new List<string>();
        /// <summary>
        /// The configuration's StandardColumns element, stored whenever that element is found.
        /// </summary>
        private XElement configColumnsListXEle;
        /// <summary>
        /// Conditions parsed from the configuration's Conditions element.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList = new List<ReportConfigConditionsData>();
        TrailVersionHelper tvh;
        /// <summary>
        /// Holds configured columns that carry a ColumnColor or RowColor child;
        /// ApplyingConfiguration replaces this with a new "Columns" element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Loaded in the constructor before ApplyingConfiguration, which merges these columns with
        /// the configured or built-in ones.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        private ReportConfigGroupByHelper gbh = new ReportConfigGroupByHelper();
        private ListHelper lh;
        private MSGHelper msh;
        private ImportHelper ih;
        List<CommonMstData> typeList = new List<CommonMstData>();
        /// <summary>
        /// Merges rows that share a unique barcode after an update has been saved.
        /// </summary>
        private UniqueBarcodesHelper ubh = new UniqueBarcodesHelper();
        bool isCSRVisible = false;

        #endregion

        #region Constructor

        /// <summary>
        /// The order matters here: the helpers, lists and userRequiredColumnsList must exist before
        /// ApplyingConfiguration builds the columns. Tag is assigned after that call, so it gets
        /// the colour-column element rebuilt there and not the initial "ColumnsData" one.
        /// </summary>
        public BarcodePropertiesUpdationUC(TalleTor.Constants.LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            lh = new ListHelper();
            ih = new ImportHelper();
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();
            classList = new List<DynamicRetailPurchaseVouchersReportData>();
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            typeList = new List<CommonMstData>();
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Binds the options panel to the summary data that the update filter later reads.
            spOptions.DataContext = _viewModel._summaryData;
            ApplyingConfiguration();
            tvh = new TrailVersionHelper();
            // Handles Enter in the report grid to move focus back to the grid's shared text box.
            dynamicReport.dgReport.PreviewKeyUp += new KeyEventHandler(dgReport_PreviewKeyUp);
            this.Loaded += BarcodePropertiesUpdationUC_Loaded;
            // Exposes the colour-column definitions through Tag.
            this.Tag = colorsColumnXEle;
            dynamicReport.dgReport.Height = 500;
        }

        /// <summary>
        /// This constructor does not call InitializeComponent or create the helpers, so only the
        /// field initializers run.
        /// </summary>
        public BarcodePropertiesUpdationUC()
        {
        }

        /// <summary>
        /// Once the control is loaded, focus handling is applied to the options panel.
        /// </summary>
        void BarcodePropertiesUpdationUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(this.spOptions);
        }

        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew reportCol = null;
            // Only the Return key is handled; other keys do nothing here.
            if (e.Key == Key.Return)
            {
                if (GarlaRex.ControlFactory.DynamicReportDataGrid.ReportTextBox != null)
                {
                    // The column is read only when both the shared text box and its Tag exist;
                    // otherwise reportCol stays null.
                    if (GarlaRex.ControlFactory.DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        reportCol = GarlaRex.ControlFactory.DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }

                // enterKeyChecked is a static flag on DynamicReportDataGrid. It is reset before
                // refocusing, so each setting of the flag causes only one refocus.
                if (GarlaRex.ControlFactory.DynamicReportDataGrid.enterKeyChecked)
                {
                    GarlaRex.ControlFactory.DynamicReportDataGrid.enterKeyChecked = false;
                    GarlaRex.ControlFactory.DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }
        }

        /// <summary>
        /// Reads the saved XML for this menu item and acts on each top-level child by name:
        /// StandardColumns, FormulaColumn, GroupByData or Conditions. Unknown names are ignored.
        /// When the configuration is missing or has no children, the built-in layout from
        /// GetColumnXElementList is used.
        /// </summary>
        void ApplyingConfiguration()
        {
            XElement configListXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            colorsColumnXEle = new XElement("Columns");
            if ((configListXEle != null) && configListXEle.HasElements)
            {
                foreach (XElement columnXEle in configListXEle.Elements())
                {
                    if (columnXEle.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement configColsXEle = configListXEle.Element("StandardColumns");
                        configColumnsListXEle = configColsXEle;
                        if ((configColsXEle != null) && configColsXEle.HasElements)
                        {
                            // Configured column definitions are merged with the user-required
                            // columns before they are added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, configColsXEle.Elements().ToList()));
                            foreach (XElement configXEle in configColsXEle.Elements())
                            {
                                // A column is copied into the colour list only if it has a
                                // ColumnColor or RowColor child.
                                if (((configXEle.Element("ColumnColor") != null) || (configXEle.Element("RowColor") != null)) && configXEle.HasElements)
                                {
                                    colorsColumnXEle.Add(configXEle);
                                }
                            }
                        }
                        else
                        {
                            // If StandardColumns exists but is empty, the built-in layout is used.
                            // The first Elements() gives StandardColumns and the second gives its
                            // Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (columnXEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnsListXEle = configListXEle.Element("FormulaColumn");
                        if ((formulaColumnsListXEle != null) && formulaColumnsListXEle.HasElements)
                        {
                            // FormulaEle is left unchanged when FormulaColumn is empty.
                            FormulaEle = formulaColumnsListXEle;
                        }
                    }
                    else if (columnXEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Only the GroupByKeys and GroupByValues children are read; any other
                        // child is ignored.
                        foreach (XElement groupBy in columnXEle.Elements())
                        {
                            if (groupBy.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupBy);
                            }
                            else if (groupBy.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupBy);
                            }
                        }
                    }
                    else if (columnXEle.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(columnXEle);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }

            //For Editing the SaleRate Column in the DataGrid.
            EnableQtyToPrintToEditMode();
        }

        /// <summary>
        /// Makes the NewSaleRate column editable and leaves every other column as it is. The
        /// foreach casts each grid column to DevExpGridTextColumn, so every column must be of that
        /// type.
        /// </summary>
        private void EnableQtyToPrintToEditMode()
        {
            foreach (DevExpGridTextColumn col in dynamicReport.dgReport.Columns)
            {
                if (col.FieldName == "NewSaleRate")
                {
                    col.ReadOnly = false;
                }
            }
        }

        /// <summary>
        /// Built-in layout of 34 columns, RNo 0 to 33. It is used as the fallback grid layout, as
        /// the column source for update filtering, and as the base for ConfigureImport. Branch,
        /// Location and StorageBin carry a TypeId taken from MstTypeId. BalanceQty, SchemeQty,
        /// SalesRate and NewSaleRate are the columns with Total='1'. Each call parses the string
        /// again, so every caller gets its own element tree.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string columns = " <ReportConfigurationData>  <StandardColumns>  <Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "' /><Column  RNo='1' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + "'/><Column  RNo='2' Binding='StorageBin' ColumnName='StorageBin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/> <Column RNo='3' Binding='BarcodeNumber' ColumnName='Barcode' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='4' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>  <Column RNo='5' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>  <Column RNo='6' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='7' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='125' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='8' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='125' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='9' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='10' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='11' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='12' Binding='BalanceQty' ColumnName='Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>  <Column RNo='13' Binding='Rate' ColumnName='Rate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='14' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='15' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/> <Column RNo='16' Binding='PRate' ColumnName='PRate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='17' Binding='RatioWithVAT' ColumnName='RWVAT' Caption='' DataType='Amount' Width='80' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='18' Binding='RatioWithOutVAT' ColumnName='RWOVAT' Caption='' DataType='Amount' Width='80' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='19' Binding='ExchangeRate' ColumnName='Exc Rate' Caption='' DataType='Amount' Width='80' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='20' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /> <Column RNo='21' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='22' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='23' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='24' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='25' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='26' Binding='MarginPercentage' ColumnName='Margin %' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='27' Binding='SDiscRate' ColumnName='S Disc Rate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='28' Binding='Rack' ColumnName='Rack' Caption='' DataType='Text' Width='125' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='29' Binding='StyleNo' ColumnName='StyleNo' Caption='' DataType='Text' Width='125' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='30' Binding='SchemeQty' ColumnName='Scheme Qty' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>  <Column RNo='31' Binding='SchemeDiscRate' ColumnName='Scheme DiscRate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>  <Column RNo='32' Binding='SalesRate' ColumnName='SRate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>  <Column RNo='33' Binding='NewSaleRate' ColumnName='New SRate' Caption='' DataType='Rate' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'/>  </StandardColumns>  </ReportConfigurationData> ";
            return XElement.Parse(columns);
        }

        #endregion

        #region Private Methods

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            List<Object> filterList = new List<object>();
            // The rows to update are taken from the grid through the helper, using the summary
            // options, the built-in columns and any formula columns. If it returns null or no
            // rows, nothing else happens.
            filterList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            if (filterList != null && filterList.Count > 0)
            {
                // For example, 12 filtered rows produce the prompt "Do you want to Update 12 Rows
                // ?".
                string count = filterList.Count().ToString();
                if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Do you want to Update " + count + " Rows ?", "Yes", "No"))
                {
                    // Sale and exchange rates are written first, then the history records, then
                    // rows with the same unique barcode are combined.
                    SalesAndExchangeRatesUpdation(filterList);
                    
                    SavingUpdateBarcodesDetails(filterList);
                    
                    //Here Combinning the Same Unique Barcodes Data into One Total Unique Barcode.
                    ubh.CombiningTheUniqueBarcodeData(filterList);

                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Question, "Data Updated Sucessfully.");
                    // The grid and classList are emptied after saving, so the next update needs a
                    // new import.
                    ClearAllControls();
                }
            }
        }

        /// <summary>
        /// Builds one NewSaleRateData element for each row that has a positive ExchangeRate, a
        /// non-empty barcode and a ProductId above zero. A row with ExchangeRate 0, for example, is
        /// left out. Each item is cast to DynamicRetailPurchaseVouchersReportData. Exceptions are
        /// shown in an error box and not rethrown, so btnUpdate_Click still goes on to the history
        /// step.
        /// </summary>
        private void SalesAndExchangeRatesUpdation(List<Object> localList)
        {
            try
            {
                XElement updationXEle = new XElement("NewSaleRate");
                
                foreach (DynamicRetailPurchaseVouchersReportData listData in localList)
                {
                    if (listData.ExchangeRate > decimal.Zero && !string.IsNullOrEmpty(listData.BarcodeNumber) && listData.ProductId>0)
                    {
                        updationXEle.Add(new XElement("NewSaleRateData",
                            new XAttribute("Barcode", listData.BarcodeNumber),
                            new XAttribute("ExchangeRate", listData.ExchangeRate),
                            new XAttribute("Product", listData.ProductId),
                            new XAttribute("SaleRate", listData.NewSaleRate)));
                    }
                }
                // The element is sent even when no row qualified, in which case NewSaleRate has no
                // children. The returned string is not examined.
                string result = dch.GetResultFromDataBase(SPName.FN_BarcodeSalesRateExchangeRateUpdation.ToString(), updationXEle, TransType.Insert.ToString());
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Builds one history record for each row with ExchangeRate above zero. Unlike the rate
        /// update, this does not check the barcode or ProductId. The record takes NewExchangeRate,
        /// not ExchangeRate, and the current date as yyyy-MM-dd and time as HH:mm:ss from two
        /// separate reads of DateTime.Now. There is no try/catch here, so an exception reaches
        /// btnUpdate_Click and stops the combining, the success message and the clearing.
        /// </summary>
        private void SavingUpdateBarcodesDetails(List<Object> localList)
        {
            XElement modifiedXEle = new XElement("ModifiedSalesRate");
            VoucherDataHelper vh = new VoucherDataHelper();
            foreach (DynamicRetailPurchaseVouchersReportData listData in localList)
            {
                if (listData.ExchangeRate > decimal.Zero)
                {
                    // MenuItemId is passed as both of the first two arguments.
                    XElement eachModifedHistoryXEle = vh.GetModifedSalesRateDataXElement(_fmData.MenuItemId, _fmData.MenuItemId, listData.BarcodeNumber, listData.ProductId, listData.ColorId, listData.SizeId, listData.BrandId, listData.CategoryId, listData.SubCategoryId, listData.TypeId, listData.SubTypeId, listData.StyleId, listData.VariantId, listData.ConsignmentNo, listData.PartNo2,
                         listData.MRP, listData.NewSaleRate, listData.SDiscRate, listData.NewExchangeRate, LoginUserSession._userId, DateTime.Now.ToString("yyyy-MM-dd"), string.Format("{0:HH:mm:ss}", DateTime.Now));
                    modifiedXEle.Add(eachModifedHistoryXEle);
                }
            }

            // The history is sent with the Update transaction type, and the result is not
            // examined.
            string HistoryResult = dch.GetResultFromDataBase(SPName.FN_BarcodeInsertHistoryUpdation.ToString(), modifiedXEle, TransType.Update.ToString());
        }

        /// <summary>
        /// SaveMaster returns 1 without saving anything.
        /// </summary>
        public int SaveMaster()
        {
            return 1;
        }

        /// <summary>
        /// IImport entry point for choosing and reading an Excel file.
        /// </summary>
        public void Browse()
        {
            ImportFromExcelProcess();
        }

        /// <summary>
        /// ValidateMaster returns true without checking anything.
        /// </summary>
        public bool ValidateMaster()
        {
            return true;
        }

        public bool GenerateSampleFile()
        {
            // The sample file is built from the grid's current columns with the name "Products",
            // the same sheet name that the import reads.
            GarlaRex.Helpers.GenerateSampleFile gsf = new GarlaRex.Helpers.GenerateSampleFile();
            gsf.GenerateMastersSampleFile(dynamicReport.dgReport.Columns, "Products");
            return true;
        }

        public bool ConfigureImport()
        {
            // Opens the layout configuration for this report, using the built-in columns as the
            // base.
            ConfigHelperForTrans cfh = new ConfigHelperForTrans();
            cfh.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void ClearAllControls()
        {
            // Import adds to classList, so clearing it keeps rows from an earlier file out of the
            // next import.
            dynamicReport.dgReport.ItemsSource = null;
            classList.Clear();
        }

        //Import
        private void ImportFromExcelProcess()
        {
            try
            {
                // An empty file name, as when the dialog is cancelled, leaves the grid and
                // classList untouched.
                String filename = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(filename))
                {
                    // The previous rows are cleared before reading, so the grid shows only this
                    // file's barcodes.
                    ClearAllControls();
                    Microsoft.Office.Interop.Excel.Application xLapplication;
                    // Starts Excel through COM interop to read the workbook.
                    xLapplication = new Microsoft.Office.Interop.Excel.Application();
                    //Opens the Workbook.
                    Workbook wBook = xLapplication.Workbooks.Open(filename);
                    foreach (Worksheet workSheet in wBook.Worksheets)
                    {
                        // Only a worksheet named exactly "Products" is read. If there is none, the
                        // grid stays empty.
                        if (workSheet.Name == "Products")
                        {
                            Worksheet productSheet = (Worksheet)wBook.Sheets["Products"];
                            Microsoft.Office.Interop.Excel.Range productRange = productSheet.UsedRange;
                            GetProductBrowseData(productRange);
                        }
                    }
                    // Closes the workbook with save set to true, then shuts down the Excel
                    // instance.
                    wBook.Close(true, Type.Missing, Type.Missing);
                    xLapplication.Quit();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        private void GetProductBrowseData(Microsoft.Office.Interop.Excel.Range range)
        {
            // The header row must contain "Product" and "NewSaleRate" columns; both indexes are
            // checked before any row is read.
            int productColumnIndex = ih.GetColumnIndex(range, "Product");
            int newSaleRateColumnIndex = ih.GetColumnIndex(range, "NewSaleRate");
            
            if (ih.validColumn(productColumnIndex, "Product") && ih.validColumn(newSaleRateColumnIndex, "NewSaleRate"))
            {
                // Row 1 is the header, so data runs from row 2 to the last row of UsedRange. Each
                // Excel row makes one database call.
                for (int row = 2; row <= range.Rows.Count; row++)
                {
                    // This object only carries the product name and new sale rate from the sheet
                    // into the filter.
                    DynamicRetailPurchaseVouchersReportData cls = new DynamicRetailPurchaseVouchersReportData();
                    cls.Product = ih.GetEmptyStringDataFromExcellByColumnIndex(range, row, productColumnIndex);
                    cls.NewSaleRate = ih.GetDecimalValueWithColumnIndexChecking(range, row, newSaleRateColumnIndex);
                    XElement productFilterXele = new XElement("ReportData");
                    // The filter element for the call replaces the empty ReportData element
                    // created on the line above.
                    productFilterXele = GetReportFilterXElement(cls.Product, cls.NewSaleRate);
                    string productResult = dch.GetResultFromDataBase(SPName.FN_GetBarcodesForBarcodePropertiesUpdation.ToString(), productFilterXele, TransType.Browse.ToString());
                    // An empty result adds no rows, and one Excel row can add several barcode
                    // rows.
                    if (!string.IsNullOrEmpty(productResult))
                    {
                        // Every attribute read below must be present, because .Value on a missing
                        // attribute throws; numeric attributes must be valid decimals for
                        // Convert.ToDecimal. Some names differ from their properties: Qty goes to
                        // BalanceQty, RatioWithoutVAT to RatioWithOutVAT, SaleRate to SalesRate,
                        // and NewSalesRate to NewSaleRate.
                        XElement productResultXele = XElement.Parse(productResult);
                        foreach (XElement eachProduct in productResultXele.Elements())
                        {
                            DynamicRetailPurchaseVouchersReportData eachproductCls = new DynamicRetailPurchaseVouchersReportData();
                            eachproductCls.Branch = eachProduct.Attribute("Branch").Value;
                            eachproductCls.Location = eachProduct.Attribute("Location").Value;
                            eachproductCls.StorageBin = eachProduct.Attribute("StorageBin").Value;
                            eachproductCls.BarcodeNumber = eachProduct.Attribute("BarcodeNumber").Value;
                            eachproductCls.ProductGroup = eachProduct.Attribute("ProductGroup").Value;
                            eachproductCls.ProductHSN = eachProduct.Attribute("ProductHSN").Value;
                            eachproductCls.Color = eachProduct.Attribute("Color").Value;
                            eachproductCls.Size = eachProduct.Attribute("Size").Value;
                            eachproductCls.Brand = eachProduct.Attribute("Brand").Value;
                            eachproductCls.Category = eachProduct.Attribute("Category").Value;
                            eachproductCls.SubCategory = eachProduct.Attribute("SubCategory").Value;
                            eachproductCls.BalanceQty =Convert.ToDecimal(eachProduct.Attribute("Qty").Value);
                            eachproductCls.Rate = Convert.ToDecimal(eachProduct.Attribute("Rate").Value);
                            eachproductCls.ConsignmentNo = eachProduct.Attribute("ConsignmentNo").Value;
                            eachproductCls.PartNo2 = eachProduct.Attribute("PartNo2").Value;
                            eachproductCls.PRate = Convert.ToDecimal(eachProduct.Attribute("PRate").Value);
                            eachproductCls.RatioWithVAT = Convert.ToDecimal(eachProduct.Attribute("RatioWithVAT").Value);
                            eachproductCls.RatioWithOutVAT =Convert.ToDecimal(eachProduct.Attribute("RatioWithoutVAT").Value);
                            eachproductCls.ExchangeRate =Convert.ToDecimal(eachProduct.Attribute("ExchangeRate").Value);
                            eachproductCls.ExpiryDate = eachProduct.Attribute("ExpiryDate").Value;
                            eachproductCls.MRP = Convert.ToDecimal(eachProduct.Attribute("MRP").Value);
                            eachproductCls.Type = eachProduct.Attribute("Type").Value;
                            eachproductCls.SubType = eachProduct.Attribute("SubType").Value;
                            eachproductCls.Variant = eachProduct.Attribute("Variant").Value;
                            eachproductCls.Margin = Convert.ToDecimal(eachProduct.Attribute("Margin").Value);
                            eachproductCls.SDiscRate = Convert.ToDecimal(eachProduct.Attribute("SDiscRate").Value);
                            eachproductCls.Rack = eachProduct.Attribute("Rack").Value;
                            eachproductCls.StyleNo = eachProduct.Attribute("StyleNo").Value;
                            eachproductCls.SchemeQty =Convert.ToDecimal(eachProduct.Attribute("SchemeQty").Value);
                            eachproductCls.SchemeDiscRate = Convert.ToDecimal(eachProduct.Attribute("SchemeDiscRate").Value);
                            eachproductCls.SalesRate = Convert.ToDecimal(eachProduct.Attribute("SaleRate").Value);
                            eachproductCls.Product = eachProduct.Attribute("Product").Value;
                            eachproductCls.ProductId =Convert.ToInt64(eachProduct.Attribute("ProductId").Value);
                            // The new sale rate shown in the grid comes from the database result,
                            // not directly from the Excel cell.
                            eachproductCls.NewSaleRate = Convert.ToDecimal(eachProduct.Attribute("NewSalesRate").Value);
                            classList.Add(eachproductCls);
                        }
                    }
                }
                //Import data
                dynamicReport.dgReport.ItemsSource = classList;
            }
        }

        /// <summary>
        /// Always returns a ReportData element carrying the current UserId. A ProductData child is
        /// added only when the name is non-empty and the rate is above zero. For example, a product
        /// with NewSaleRate 0 produces just the ReportData element with UserId, so the request has
        /// no product filter.
        /// </summary>
        public XElement GetReportFilterXElement(string ProductName, decimal NewSaleRate)
        {
            XElement salesFilterXEle = new XElement("ReportData", new XAttribute("UserId", LoginUserSession._userId));
            XElement proFilter;

            if (!string.IsNullOrEmpty(ProductName) && NewSaleRate > 0)
            {
                proFilter = new XElement("ProductData",
                    new XAttribute("ProductName", ProductName),
                    new XAttribute("NewSaleRate", NewSaleRate));
                salesFilterXEle.Add(proFilter);
            }
            
            return salesFilterXEle;
        }

        #endregion
    }
}
