/*
 * Shows a grid report of barcode history rows for a barcode pattern that the user types. The
 * constructor reads the saved report configuration to set the grid columns, colour rules, formula
 * columns, group-by keys and values, and row conditions, or falls back to a fixed 25-column
 * layout; later steps reuse what it stores in fields. Viewing turns the typed text and the
 * one-character operator button into a pattern and sends it to the database. The XML result
 * becomes row objects, which pass through conditions, grouping and formulas, in that order, before
 * they are bound to the grid. Print, export, email, pivot and chart requests go to the
 * configuration helper along with the grid, the summary data and the column layouts.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using GarlaRex;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.FusilDynamicReports
{
    public partial class AccountingBarcodeHistoryReportUC : UserControl,IReport
    {
        #region Variables

        /// <summary>
        /// Menu item data passed in by the caller; the constructor overwrites its MenuItemId, so
        /// the caller's object is changed too.
        /// </summary>
        FusilMenuItemData _fmData;
        Int32 _menuItemId = 0;
        /// <summary>
        /// Holds the summary data bound to the options panel; ClearReportData replaces it, so the
        /// panel has to be rebound whenever it changes.
        /// </summary>
        DynamicRetailPurchaseVouchersReportViewModel _viewModel;
        Dictionary<String, String> filterDict;
        /// <summary>
        /// Rows currently bound to the grid; each View replaces it and ClearReportData empties it.
        /// </summary>
        List<DynamicRetailPurchaseVouchersReportData> classList;
        ConfigurationHelper ch;
        /// <summary>
        /// FormulaColumn element from the configuration, or null when there is none; it is passed
        /// to row building, formula evaluation, printing, export and charts.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Starts as an empty "ColumnsData" element, but ApplyingConfiguration replaces it with a
        /// "Columns" element holding only the configured columns that carry a ColumnColor child.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// Group-by key and value column lists; grouping runs only when valuesList has at least one
        /// entry.
        /// </summary>
        private List<String> keysList;
        private List<String> valuesList;
        /// <summary>
        /// StandardColumns element from the configuration as found, which may be null or empty;
        /// printing receives it next to the default layout.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Row filter conditions from the configuration; an empty list means rows are not filtered
        /// after loading.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        MSGHelper msh;
        /// <summary>
        /// User-required column elements, merged with the default column list before pivot and
        /// chart processing.
        /// </summary>
        List<XElement> userRequiredColumnsList;

        #endregion
        /// <summary>
        /// Builds the report for the barcode history menu item and sets the grid columns from
        /// configuration before anything is shown.
        /// </summary>
        public AccountingBarcodeHistoryReportUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            // The menu item id is forced here, so configuration lookups below always use the
            // barcode history entry, whatever id the caller set.
            _fmData.MenuItemId = Convert.ToInt32(MenuItemId.AccountingBarcodeHistory);
            _menuItemId = _fmData.MenuItemId;
            dch = new DataConnHelper();
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();
            classList = new List<DynamicRetailPurchaseVouchersReportData>();
            filterDict = new Dictionary<String, String>();
            keysList = new List<String>();
            valuesList = new List<String>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            msh = default(MSGHelper);
            // Read once here; pivot and chart clicks reuse this list without reading it again.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Must run before Tag is set: it replaces colorsColumnXEle, and Tag should point at
            // the colour column element it builds rather than the initial empty one.
            ApplyingConfiguration();
            // Binds the filter panel, including the barcode text read by View, to the summary data
            // object of the current view model.
            spOptions.DataContext = _viewModel._summaryData;
            Loaded += AccountingBarcodeHistoryReportUC_Loaded;
            // Exposes the colour column definitions through Tag; this is the same element that
            // AssignCellStyle receives when View is clicked.
            Tag = colorsColumnXEle;
        }
        /// <summary>
        /// Focus is applied on Loaded rather than in the constructor because the panel's child
        /// controls need to be in the visual tree first; WPF can raise Loaded again if the control
        /// is re-added to a tree.
        /// </summary>
        void AccountingBarcodeHistoryReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            ch.ControlFocusApplying(spOptions);
        }
        /// <summary>
        /// Leaves every helper and field unset and does not call InitializeComponent; only the
        /// constructor that takes menu item data prepares the report.
        /// </summary>
        public AccountingBarcodeHistoryReportUC()
        {
        }
        /// <summary>
        /// To take all the barcode numbers for ComboBox items
        /// </summary>
        /// <returns></returns>
        public List<String> GetBarcodeNumbersList()
        {
            // Returns an empty list when the database returns nothing.
            List<String> resultStringList = new List<String>();
            // An empty "Data" element is sent as the filter, so the request carries no conditions.
            XElement productProductVariantCombinations = new XElement("Data");
            String resultData;
            resultData = dch.GetResultFromDataBase(SPName.GetData.ToString(), productProductVariantCombinations, TransType.ProductVariantComboBarcode.ToString());
            if (!String.IsNullOrEmpty(resultData))
            {
                XElement ResultXEle = XElement.Parse(resultData);
                // Each child of the result root is expected to carry a Barcode attribute; a child
                // without one makes Attribute return null and the Value access throw. For a result
                // like <R><X Barcode='A1'/><X Barcode='B2'/></R> the list is ["A1", "B2"].
                foreach (XElement xEle in ResultXEle.Elements())
                {
                    resultStringList.Add(xEle.Attribute("Barcode").Value);
                }
            }
            return resultStringList;
        }

        #region ApplyingConfiguration()
        /// <summary>
        /// This Function for Applying Configuration.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Reads each top-level configuration section by name; sections with other names are
            // ignored.
            XElement configurationXEle;
            configurationXEle = ch.GetConfigurationData(_fmData, _menuItemId);
            // Replaced on every call, so colour rules from an earlier configuration do not carry
            // over.
            colorsColumnXEle = new XElement("Columns");
            if (configurationXEle != null && configurationXEle.HasElements)
            {
                foreach (XElement configEle in configurationXEle.Elements())
                {
                    if (configEle.Name.ToString().Equals("StandardColumns"))
                    {
                        // Element returns the first StandardColumns child, which is the same
                        // element as configEle unless the name appears more than once.
                        XElement standardColumnsXEle = configurationXEle.Element("StandardColumns");
                        configColumnsListXEle = standardColumnsXEle;
                        if (standardColumnsXEle != null && standardColumnsXEle.HasElements)
                        {
                            // The whole configuration element is passed, not just StandardColumns,
                            // so the grid helper gets every section in one call.
                            dynamicReport.AddDataGridColumns(configurationXEle);
                            foreach (XElement standardColumnEle in standardColumnsXEle.Elements())
                            {
                                // Only column definitions that contain a ColumnColor child are
                                // collected; View later uses them for cell styling.
                                if (standardColumnEle.Element("ColumnColor") != null && standardColumnEle.HasElements)
                                {
                                    colorsColumnXEle.Add(standardColumnEle);
                                }
                            }
                        }
                        else
                        {
                            // A StandardColumns section with no columns falls back to the built-in
                            // layout, but configColumnsListXEle still keeps the empty element.
                            dynamicReport.AddDataGridColumns(GetColumnXElementList());
                        }
                    }
                    else if (configEle.Name.ToString().Equals("FormulaColumn"))
                    {
                        // An empty FormulaColumn section leaves FormulaEle null, so no formula
                        // work is done later.
                        XElement formulaColumnXEle = configurationXEle.Element("FormulaColumn");
                        if (formulaColumnXEle != null && formulaColumnXEle.HasElements)
                        {
                            FormulaEle = formulaColumnXEle;
                        }
                    }
                    else if (configEle.Name.ToString().Equals("GroupByData"))
                    {
                        // Keys and values are read separately; if only keys are present,
                        // valuesList stays empty and grouping is skipped.
                        foreach (XElement configGroupEle in configEle.Elements())
                        {
                            if (configGroupEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = new ReportConfigGroupByHelper().GetKeysList(configGroupEle);
                            }
                            else if (configGroupEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = new ReportConfigGroupByHelper().GetValuesList(configGroupEle);
                            }
                        }
                    }
                    else if (configEle.Name.ToString().Equals("Conditions"))
                    {
                        // Replaces the condition list used to filter rows after each load.
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsDataList(configEle);
                    }
                }
            }
            else
            {
                // With no configuration, or an empty one, the grid gets the built-in layout and no
                // colours, formulas, grouping or conditions are set.
                dynamicReport.AddDataGridColumns(GetColumnXElementList());
            }
        }
        #endregion

        #region GetColumnXElementList()
        /// <summary>
        /// This function to get XElement for Columns.
        /// </summary>
        /// <returns>XElement</returns>
        public XElement GetColumnXElementList()
        {
            // Defines 25 columns, RNo 0 to 24. Eight of them start hidden, and only InputQty and
            // OutputQty have Total, GroupSum and TotalSum set to 1. TypeId values come from
            // MstTypeId cast to int at call time.
            String retailPurchaseVouchersReportColumns = " <ReportConfigurationData>" +
                " <StandardColumns>" +
                " <Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0'/>" +
                " <Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                " <Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='6' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch).ToString() + "'/>" +
                " <Column RNo='7' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Location).ToString() + "'/>" +
                " <Column RNo='8' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin).ToString() + "'/>" +
                " <Column RNo='9' Binding='BarcodeNumber' ColumnName='Barcode' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                " <Column RNo='10' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1' TypeId ='" + Convert.ToInt32(MstTypeId.Product).ToString() + "'/>" +
                " <Column RNo='11' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                "<Column RNo='12' Binding='InputQty' ColumnName='InputQty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                " <Column RNo='13' Binding='OutputQty' ColumnName='OutputQty' Caption='' DataType='Qty' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                " <Column RNo='14' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.Brand).ToString() + "'/>" +
                " <Column RNo='15' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductCategory).ToString() + "'/>" +
                " <Column RNo='16' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductSubCategory).ToString() + "'/>" +
                " <Column RNo='17' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductType).ToString() + "'/>" +
                " <Column RNo='18' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductSubType).ToString() + "'/>" +
                " <Column RNo='19' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductStyle).ToString() + "'/>" +
                " <Column RNo='20' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.PartNo).ToString() + "'/>" +
                " <Column RNo='21' Binding='StyleNo' ColumnName='Style No' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                " <Column RNo='22' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductColour).ToString() + "'/>" +
                " <Column RNo='23' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.ProductSize).ToString() + "'/>" +
                " <Column RNo='24' Binding='SalesRate' ColumnName='Sale Rate' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                " </StandardColumns>" +
                " </ReportConfigurationData> ";
            // A new element is parsed on every call, so callers may change the returned tree
            // without affecting later calls.
            return XElement.Parse(retailPurchaseVouchersReportColumns);
        }
        #endregion
        #region EventReaisedFunctions
        /// <summary>
        /// This function raise when view button was clicked and call the View function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Stays empty for an operator character that matches no case, and then no search runs.
            String Barcode = String.Empty;
            if (!String.IsNullOrEmpty(_viewModel._summaryData.Barcode))
            {
                // Cell colour rules are applied only when there is text to search.
                ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
                // Convert.ToChar on a string needs exactly one character and throws otherwise;
                // ListView_SelectionChanged keeps the button content to a single character.
                Char buttonChar = Convert.ToChar(btnBarcode.Content);
                switch (buttonChar)
                {
                    // The operator character decides where % is added to the text: for "8901", 'C'
                    // gives "%8901%", 'S' gives "8901%", and 'E' gives "%8901".
                    case 'C':
                        Barcode = "%" + _viewModel._summaryData.Barcode + "%";
                        GetReportValuesWhenViewClick(Barcode);
                        break;
                    case 'S':
                        Barcode = _viewModel._summaryData.Barcode + "%";
                        GetReportValuesWhenViewClick(Barcode);
                        break;
                    case 'E':
                        Barcode = "%" + _viewModel._summaryData.Barcode;
                        GetReportValuesWhenViewClick(Barcode);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // An empty barcode box shows a message and leaves the grid unchanged.
                msh.MessageBox(MessageType.Message, "Please Enter The Text To Search");
            }
        }
        /// <summary>
        /// To Get filterData
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public XElement GetReportFilterXElement(String barcode)
        {
            // Produces <ReportData><Options Barcode="..."/></ReportData>, the filter shape sent to
            // the layout data procedure.
            XElement filterXEle = new XElement("ReportData");
            XElement mainfilterXEle = new XElement("Options",
                                                new XAttribute("Barcode", barcode)
                                               );
            filterXEle.Add(mainfilterXEle);
            return filterXEle;
        }

        /// <summary>
        /// This functions gets the report values when View Button was clicked.
        /// </summary>
        private void GetReportValuesWhenViewClick(String barcode)
        {
            // Does nothing for an empty pattern; btnView_Click never passes one, because each case
            // adds text to a non-empty barcode.
            if (!String.IsNullOrEmpty(barcode))
            {
                XElement filterXEle = GetReportFilterXElement(barcode);
                String resultData = String.Empty;

                // An empty or null result clears the whole report, view model included, in the
                // else branch below.
                resultData = dch.GetResultFromDataBase(SPName.GetReportLayOutData.ToString(), filterXEle, TransType.BarCodeHistoryLayOut.ToString()); ;

                if (!String.IsNullOrEmpty(resultData))
                {
                    XElement ResultXEle;
                    ResultXEle = XElement.Parse(resultData);
                    List<DynamicRetailPurchaseVouchersReportData> resultClassList;
                    // Row objects are built from the raw XML, with the formula element passed
                    // along for the view model to use.
                    resultClassList = _viewModel.GetReportDataList(ResultXEle, FormulaEle);
                    if (conditionsList.Count > 0)
                    {
                        // Conditions filter the detail rows before grouping, so grouped totals
                        // include only the rows that pass.
                        resultClassList = new ReportConfigGroupByHelper().GetConditionsDataList(resultClassList, conditionsList).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        // Builds summary rows from the key and value lists. The ungrouped rows are
                        // replaced only if the summary has at least one Data element; otherwise
                        // they stay as they are.
                        ResultXEle = new ReportConfigGroupByHelper().GetSummaryDataList(resultClassList, keysList, valuesList);
                        List<XElement> dataXEleList = ResultXEle.Elements("Data").ToList();
                        if (dataXEleList != null && dataXEleList.Count > 0)
                        {
                            resultClassList = new List<DynamicRetailPurchaseVouchersReportData>();
                            foreach (XElement xEle in dataXEleList)
                            {
                                DynamicRetailPurchaseVouchersReportData obj = _viewModel.GetReportData(xEle);
                                resultClassList.Add(obj);
                            }
                        }
                    }
                    if (FormulaEle != null)
                    {
                        // ToList forces the lazy Select to run, so GetFormulaXeleData is called on
                        // each row; the returned list is thrown away because the rows are changed
                        // in place.
                        resultClassList.Select(x =>
                        {
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }
                    classList = resultClassList;
                    // Setting ItemsSource to null first detaches the old rows before the new list
                    // is attached.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                    if (classList.Count == 0)
                    {
                        // An empty result ends with the grid having no items source at all.
                        ClearandAddNewRowForReportDataGrid();
                    }
                }
                else
                {
                    ClearReportData();
                }
            }
        }
        #endregion

        #region IReport Implementation

        public int ReportID
        {
            get;
            set;
        }
        /// <summary>
        /// Fixed values returned to the IReport host.
        /// </summary>
        public Int32 ReportOptions()
        {
            return 1;
        }
        public Boolean ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
            NewPrintDesignHelper newPrintDesignHelper = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            // Three new, empty row objects are passed as sample data to the print design process.
            newPrintDesignHelper.PrintDesignProcess(new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), PrintMode.Print.ToString());
        }
        public Boolean PrintReport()
        {
            // The built-in column layout and the configured StandardColumns element (which may be
            // null) are both passed, along with formulas and the options panel.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, this._viewModel._summaryData, spOptions);
        }
        public String ExportReport()
        {
            // Exports from the grid together with the view model's summary data source and the
            // current summary values.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport,_viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }
        public Boolean EmailReport(XElement xele)
        {
            // Email uses the same inputs as export, plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, this._viewModel._summaryData, spOptions);
        }
        public bool SaveConfigSettings()
        {
            // The configuration helper saves the grid layout against the built-in column list;
            // this method reports success whatever the helper does.
            new ConfigHelperForTrans().DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        public void RefreshReport()
        {
        }
        public void ClearReport()
        {
            ClearReportData();
        }
        /// <summary>
        /// To clear the data of the class and gridview
        /// </summary>
        private void ClearReportData()
        {
            // A new view model gives empty summary values, so the barcode text box is cleared too.
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();
            // Setting DataContext to null first makes the panel drop the old object before it
            // binds to the new summary data.
            spOptions.DataContext = null;
            spOptions.DataContext = _viewModel._summaryData;
            dynamicReport.dgReport.ItemsSource = null;
            // Runs after the grid is detached, so the grid never shows the emptied list.
            classList.Clear();
        }
        /// <summary>
        /// This function raise when selection has been changed and assign the first letter of the selected item to the filter button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected item must be a ListViewItem whose content has at least one character,
            // because Remove(1) keeps only the first character; "Sample" becomes "S". That
            // character is what btnView_Click switches on.
            String operatorType = ((sender as ListView).SelectedItem as ListViewItem).Content.ToString().Remove(1);
            btnBarcode.Content = operatorType;
        }
        /// <summary>
        /// this function used to open the popup to select the equal operator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBarcode_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A right click toggles the operator popup, anchored to the barcode button.
            myPopUp.PlacementTarget = btnBarcode;
            if (!myPopUp.IsOpen)
                myPopUp.IsOpen = true;
            else
                myPopUp.IsOpen = false;
        }

        /// <summary>
        /// this function used to clear the gridview
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid's data source; no placeholder row is added.
            dynamicReport.dgReport.ItemsSource = null;
        }
        /// <summary>
        /// This function is used to call the PivotProcess function in Configuration Helper
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // The default Column elements (the grandchildren of the built-in layout) are merged
            // with the user-required columns before pivoting the grid's data.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        /// <summary>
        /// This function is used to call the ChartProcess function in Configuration Helper
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same column merge as pivot, plus an empty row object for the chart helper.
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicRetailPurchaseVouchersReportData());
        }

        public Boolean AdvPrintReport()
        {
            // Unlike PrintReport, this passes neither the formula element nor the control itself.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, this.dynamicReport, GetColumnXElementList(), configColumnsListXEle, this._viewModel._summaryData, spOptions);
        }
        #endregion
    }
}
