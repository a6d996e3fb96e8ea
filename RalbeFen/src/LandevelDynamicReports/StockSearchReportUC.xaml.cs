/*
 * Shows a stock search report in a configurable DevExpress grid and lets the user bulk-edit and
 * save per-barcode rates. The constructor builds columns from saved configuration or from the
 * built-in layout in GetColumnXElementList, applies header and Search Panel settings, and binds
 * the option panel to the view model's _summaryData. View turns that data into a filter XElement,
 * picks a stored procedure and TransType from login options and the IsMS and SSOS values, then
 * applies conditions, grouping and formulas before binding. Fill buttons write New* values into
 * rows in memory, and Update buttons send them in batches and clear the header.
 */
using DevExpress.Xpf.Core;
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
using ValdaVio;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using BribeVo.BarcodePrinting;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for StockSearchReportUC.xaml
    /// </summary>
    public partial class StockSearchReportUC : UserControl, IReport, IMenuItem
    {
        /// <summary>
        /// Menu item passed to the main constructor. Its MenuItemId is copied to _menuItemId and is
        /// also read directly for the configuration lookup, the stock-search post-processing and
        /// the modified-rate log. Its MenuItemName titles exports and email.
        /// </summary>
        private LandevelMenuItemData _fmData;
        private int _menuItemId;
        /// <summary>
        /// Holds the filter and header values in _summaryData and the combo source lists.
        /// ClearReportData swaps in a new instance, so handlers read it through this field each
        /// time.
        /// </summary>
        private DynamicRetailPurchaseVouchersReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows bound to the grid. View replaces it with the processed result, and barcode printing
        /// replaces it with the filtered print rows. The SDisc and scheme fills edit rows in place
        /// and then rebind the grid to this list.
        /// </summary>
        List<DynamicRetailPurchaseVouchersReportData> classList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ListHelper lh;
        /// <summary>
        /// Set only when the saved configuration has a FormulaColumn element with children. While
        /// it is null, View skips formula evaluation. Pivot, chart, print, export and the
        /// filtered-list calls receive it as it is, null included.
        /// </summary>
        XElement FormulaEle;
        /// <summary>
        /// Group-by keys read from GroupByData. View groups the rows only when valuesList is
        /// non-null and non-empty; keysList only has to be non-null.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        ReportConfigGroupByHelper gbh;
        /// <summary>
        /// The configured StandardColumns element. It stays null when the configuration has none,
        /// and PrintReport and AdvPrintReport pass it next to the built-in layout.
        /// </summary>
        XElement configColumnsListXEle;
        /// <summary>
        /// Starts empty and is replaced from the Conditions element. View applies conditions only
        /// when it holds at least one entry.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        TrailVersionHelper tvh;
        /// <summary>
        /// Loaded once in the constructor and merged with whichever column list is in use, for the
        /// grid columns and for pivot and chart.
        /// </summary>
        List<XElement> userRequiredColumnsList;
        /// <summary>
        /// Starts empty. The dgComboType handlers hand it to the helper as their source list,
        /// separate from the view model's TypeList.
        /// </summary>
        private List<CommonMstData> typeList;
        MSGHelper msh;
        /// <summary>
        /// Collects the configured columns that carry a ColumnColor or RowColor child.
        /// btnView_Click passes it to AssignRowAndCellStyle before loading rows.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        UniqueBarcodesHelper ubh;
        /// <summary>
        /// Value written into every row's ISCSRVisible on View. It stays false unless
        /// ApplyingConfigurationForHeader sets it.
        /// </summary>
        private bool isCSRVisible = false;
        /// <summary>
        /// Order matters here. The view model must exist before AssignComboBoxItemSource and the
        /// header configuration, which bind to its lists and to _summaryData.
        /// ApplyingConfigurationForHeader runs before ApplyingConfiguration, so isCSRVisible and
        /// the barcode-attribute flag are settled before any grid columns exist. Columns must exist
        /// before EnableQtyToPrintToEditMode, which ApplyingConfiguration calls at its end.
        /// </summary>
        public StockSearchReportUC(LandevelMenuItemData fmData)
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
            typeList = new List<CommonMstData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();
            msh = default(MSGHelper);
            ubh = new UniqueBarcodesHelper();
            // The required columns must be loaded before ApplyingConfiguration, which merges them
            // with the column list.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // The header panel binds to the summary data. ClearReportData replaces the view model,
            // so it must rebind this context.
            spOptions.DataContext = _viewModel._summaryData;
            AssignComboBoxItemSource();
            ApplyingConfigurationForHeader();
            ApplyingConfiguration();
            tvh = new TrailVersionHelper();
            // The Enter-key handler is attached in code to the inner grid of the report control,
            // not in XAML.
            dynamicReport.dgReport.PreviewKeyUp += new KeyEventHandler(dgReport_PreviewKeyUp);
            Loaded += StockSearchReportUC_Loaded;
            // ApplyingConfiguration has already run at this point, so Tag receives the Columns
            // element it built, which holds the configured colour columns, not the initial
            // ColumnsData element.
            this.Tag = colorsColumnXEle;
            // Fixed grid height in WPF device-independent units, set after the columns have been
            // added.
            dynamicReport.dgReport.Height = 480;

        }

        private void StockSearchReportUC_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded more than once, for example when the control is removed from
            // the tree and added back. When that happens, the focus setup and BarcodePrintProcess
            // run again.
            ch.ControlFocusApplying(spOptions);
            // Runs on Loaded because the report grid and this control must already exist in the
            // visual tree.
            new ReportHelper().BarcodePrintProcess(dynamicReport, this);
        }
        /// <summary>
        /// Builds only the XAML tree. No helpers, view model, columns or event hooks are created,
        /// and the bool argument is not read.
        /// </summary>
        public StockSearchReportUC(bool Configuration)
        {
            InitializeComponent();

        }
        /// <summary>
        /// Does not call InitializeComponent, so the named XAML elements are not created and only
        /// the field initializers run.
        /// </summary>
        public StockSearchReportUC()
        {
        }

        /// <summary>
        /// Fetches the product and product-group lists into the view model through fresh ListHelper
        /// instances, then binds three combos. Brand and size get whatever BrandList and SizeList
        /// the view model already holds, because nothing here loads them. ClearReportData calls
        /// this again after it replaces the view model.
        /// </summary>
        private void AssignComboBoxItemSource()
        {
            _viewModel.ProductsList = new ListHelper().GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Attribute);
            _viewModel.ProductGroupList = new ListHelper().GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Group);
            comboSPProduct.ItemsSource = _viewModel.ProductsList;
            comboSPBrand.ItemsSource = _viewModel.BrandList;
            comboSPSize.ItemsSource = _viewModel.SizeList;
        }
        /// <summary>
        /// Adjusts the search panel to the EnableTransactionLevelProductAttributes login option.
        /// When it is on, the Fill and Update button panels show and the type combo gets a top
        /// margin. When it is off, the product, brand and size fields get fixed widths, the View,
        /// Pivot and Chart buttons move, and the attribute, sales-rate, Fill and Update panels
        /// collapse.
        /// </summary>
        private void EnableTransactionLevelProductAttributes()
        {
            if (LoginUserOptions.EnableTransactionLevelProductAttributes)
            {
                spbtnFill.Visibility = Visibility.Visible;
                spbtnUpdate.Visibility = Visibility.Visible;
                comboSPType.Margin = new Thickness(0, 5, 0, 0);
            }
            else
            {
                spSPProduct.Width = 200;
                lblSPProduct.Width = 140;
                comboSPProduct.Width = 150;
                spSPBrand.Width = 200;
                lblSPBrand.Width = 140;
                comboSPBrand.Width = 150;
                spSPSize.Width = 200;
                lblSPSize.Width = 140;
                comboSPSize.Width = 150;
                btnView.Margin = new Thickness(20, 20, 0, 0);
                btnPivot.Margin = new Thickness(20, 20, 0, 0);
                btnChart.Margin = new Thickness(20, 20, 0, 0);
                spSPCnsgmtNo.Visibility = Visibility.Collapsed;
                spSPCategory.Visibility = Visibility.Collapsed;
                spSPSubCategory.Visibility = Visibility.Collapsed;
                spSPPartNo2.Visibility = Visibility.Collapsed;
                spSPColor.Visibility = Visibility.Collapsed;
                spSPType.Visibility = Visibility.Collapsed;
                spSPSalesRate.Visibility = Visibility.Collapsed;
                spbtnFill.Visibility = Visibility.Collapsed;
                spbtnUpdate.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// On Enter, if the grid has set its static enterKeyChecked flag, the handler clears the
        /// flag and moves focus back to the static ReportTextBox. Because the flag is cleared
        /// first, a later Enter refocuses only if the grid sets the flag again.
        /// </summary>
        private void dgReport_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ReportDataGridTextColumnNew rc = null;
            if (e.Key == Key.Enter)
            {
                if (DynamicReportDataGrid.ReportTextBox != null)
                {
                    if (DynamicReportDataGrid.ReportTextBox.Tag != null)
                    {
                        rc = DynamicReportDataGrid.ReportTextBox.Tag as ReportDataGridTextColumnNew;
                    }
                }
                if (DynamicReportDataGrid.enterKeyChecked)
                {
                    DynamicReportDataGrid.enterKeyChecked = false;
                    DynamicReportDataGrid.ReportTextBox.Focus();
                }
            }

        }

        /// <summary>
        /// Numbers the rows from 1 in the row header: the row at index 0 shows "1" and the row at
        /// index 9 shows "10".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the saved configuration for this menu item and dispatches on each child element's
        /// name. StandardColumns builds the grid columns, FormulaColumn sets FormulaEle,
        /// GroupByData fills keysList and valuesList, and Conditions fills conditionsList. Grid
        /// columns are added only when a StandardColumns element is present or the configuration is
        /// null or childless. A configuration that holds only other elements adds no columns.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // This replaces the field initializer, but Tag was already set to the earlier element
            // in the constructor, so Tag does not see these colour columns.
            colorsColumnXEle = new XElement("Columns");
            if (configEle != null && configEle.HasElements)
            {

                foreach (XElement xele in configEle.Elements())
                {
                    if (xele.Name.ToString().Equals("StandardColumns"))
                    {
                        // Only the first StandardColumns element is used, even if the loop meets
                        // several.
                        XElement stdColumnXele = configEle.Element("StandardColumns");
                        configColumnsListXEle = stdColumnXele;

                        if (stdColumnXele != null && stdColumnXele.HasElements)
                        {
                            // The user's required columns are merged with the configured column
                            // elements, and the merged list becomes the grid's columns.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, stdColumnXele.Elements().ToList()));

                            foreach (XElement ele in stdColumnXele.Elements())
                            {
                                // XElement.Add clones an element that already has a parent, so the
                                // configuration tree is left intact and colorsColumnXEle receives
                                // copies.
                                if ((ele.Element("ColumnColor") != null || ele.Element("RowColor") != null) && ele.HasElements)
                                {
                                    colorsColumnXEle.Add(ele);
                                }
                            }
                        }
                        else
                        {
                            // When StandardColumns is empty, the built-in column list is used.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
                        }
                    }
                    else if (xele.Name.ToString().Equals("FormulaColumn"))
                    {
                        // A FormulaColumn element with no children leaves FormulaEle unchanged.
                        XElement fxele = configEle.Element("FormulaColumn");
                        if (fxele != null && fxele.HasElements)
                        {
                            FormulaEle = fxele;
                        }
                    }
                    else if (xele.Name.ToString().Equals("GroupByData"))
                    {
                        // Only direct children named GroupByKeys or GroupByValues are read, and
                        // other children are ignored. A later element with the same name
                        // overwrites the earlier result.
                        foreach (XElement groupByxele in xele.Elements())
                        {
                            if (groupByxele.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(groupByxele);
                            }
                            else if (groupByxele.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByxele);
                            }
                        }
                    }
                    else if (xele.Name.ToString().Equals("Conditions"))
                    {
                        // Repeated Conditions elements replace one another, so the last one wins.
                        conditionsList = gbh.GetConditionsDataList(xele);
                    }
                }

            }
            else
            {
                // A null or childless configuration falls back to the built-in layout, with the
                // same merge that an empty StandardColumns uses.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
            dynamicReport.Tag = this;
            EnableQtyToPrintToEditMode();

        }

        /// <summary>
        /// Runs after the columns are added; QtyToPrint is the only grid cell left editable.
        /// </summary>
        private void EnableQtyToPrintToEditMode()
        {
            // Every grid column must be a DevExpGridTextColumn, because the foreach casts each one
            // and a column of another type throws. Matching is by FieldName, exact and
            // case-sensitive, so the QtyToPrint binding in the built-in layout must be kept as
            // written.
            foreach (DevExpGridTextColumn dg in dynamicReport.dgReport.Columns)
            {
                if (dg.FieldName == "QtyToPrint")
                {
                    dg.ReadOnly = false;
                }
            }
        }

        private void ApplyingConfigurationForHeader()
        {
            try
            {
                // Two separate custom-window configurations are read. The Stock Search Report one
                // supplies header fields, and the Search Panel one decides the C S R column.
                // Either can be null, and then its part is skipped.
                XElement configurationHXEle = ch.GetApplyingConfiguraionXElementForCustomWindows("Stock Search Report");
                XElement configurationBXEle = ch.GetApplyingConfiguraionXElementForCustomWindows("Search Panel");
                if (configurationHXEle != null)
                {
                    foreach (XElement xele in configurationHXEle.Elements())
                    {
                        if (xele.Name.ToString().Equals("Header"))
                        {
                            List<XElement> headerFields = xele.Elements().ToList();
                            // spOptions and _summaryData are handed to the helper together with
                            // the header field elements, which is why the view model has to be
                            // created earlier in the constructor.
                            ch.GetHeaderFieldsForReports(headerFields, _viewModel._summaryData, spOptions);
                            AssingContextMenuToUser(headerFields);
                        }
                    }
                }

                if (configurationBXEle != null)
                {
                    foreach (XElement xele in configurationBXEle.Elements())
                    {
                        if (xele.Name.ToString().Equals("Body"))
                        {
                            // The non-admin check runs once for each Body element. For admins the
                            // loop just sets the flag to true.
                            if (UserValidationHelper.ValidationForNonAdminUser())
                            {
                                if (xele != null && xele.HasElements)
                                {
                                    // For non-admin users, the C S R column shows only when the
                                    // Search Panel body configures it with IsHidden 0. Admins
                                    // always see it. A column element without a ColumnName
                                    // attribute throws here, and the catch shows the error.
                                    var csrList = xele.Elements().Where(x => x.Attribute("ColumnName").Value.Equals("C S R")).ToList();
                                    // Only the first matching column counts. An IsHidden value
                                    // other than 0, or a missing IsHidden attribute, leaves
                                    // isCSRVisible false. A non-numeric value makes
                                    // Convert.ToInt32 throw a FormatException, which the catch
                                    // below reports.
                                    if (csrList != null && csrList.Count > 0)
                                    {
                                        if (csrList[0].Attribute("IsHidden") != null)
                                        {
                                            if (Convert.ToInt32(csrList[0].Attribute("IsHidden").Value) == 0)
                                                isCSRVisible = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                isCSRVisible = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the rest of the header setup, and settings applied before it
                // remain in effect.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Looks for the first header field named Modify Barcode Attributes and maps its IsHidden
        /// attribute to the LoginUserSession flag. A field without a ColumnName attribute throws a
        /// NullReferenceException, which reaches the catch in ApplyingConfigurationForHeader. The
        /// flag lives on the session, not on this control, so its value outlasts the control.
        /// </summary>
        private void AssingContextMenuToUser(List<XElement> columnsXEleList)
        {
            if (columnsXEleList != null && columnsXEleList.Count > 0)
            {
                var matchingColumnsList = columnsXEleList.Where(x => x.Attribute("ColumnName").Value.Equals("Modify Barcode Attributes")).ToList();
                if (matchingColumnsList != null && matchingColumnsList.Count > 0)
                {
                    if (matchingColumnsList[0].Attribute("IsHidden") != null)
                    {
                        // "1" sets the session flag to true and any other value sets it to false.
                        // When the attribute is absent, the flag keeps its earlier value.
                        if (matchingColumnsList[0].Attribute("IsHidden").Value == "1")
                        {
                            LoginUserSession.modifyBarcodeAttributes = true;
                        }
                        else
                            LoginUserSession.modifyBarcodeAttributes = false;
                    }
                }
            }
        }
        /// <summary>
        /// Builds the default layout from a string and parses it on every call, so each caller gets
        /// its own tree. The root is ReportConfigurationData holding one StandardColumns element,
        /// which is why callers use Elements().Elements() to reach its 45 Column elements. The Qty
        /// column binds BalanceQty, which View copies from Qty.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            // The built-in default layout. RNo values skip 29–30 and 33–34. TypeId comes from the
            // master type enum.
            string cstr = " <ReportConfigurationData>" +
                          " <StandardColumns>" +
                          " <Column RNo='0' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' />" +
                          " <Column  RNo='1' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.WareHouse) + "'/>" +
                          " <Column  RNo='2' Binding='StorageBin' ColumnName='StorageBin' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "'/>" +
                          " <Column RNo='3' Binding='BarcodeNumber' ColumnName='Barcode' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                          " <Column RNo='4' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                          " <Column RNo='5' Binding='Product' ColumnName='Product' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='1'/>" +
                          " <Column RNo='6' Binding='ProductHSN' ColumnName='HSN' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='7' Binding='ExpiryDate' ColumnName='Expiry Date' Caption='' DataType='Date' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' />" +
                          " <Column RNo='8' Binding='BalanceQty' ColumnName='Qty' Caption='' DataType='Qty' Width='80' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                          " <Column RNo='9' Binding='ConsignmentNo' ColumnName='Cnsgmt No' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='10' Binding='TBrand' ColumnName='T Brand' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='11' Binding='TCategory' ColumnName='T Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='12' Binding='TSubCategory' ColumnName='T Sub Category' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='13' Binding='TType' ColumnName='T Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='14' Binding='TSubType' ColumnName='T Sub Type' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='15' Binding='TStyle' ColumnName='T Style' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='16' Binding='TVariant' ColumnName='T Variant' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='17' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='18' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='19' Binding='SubCategory' ColumnName='Sub Category' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='20' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='21' Binding='Type' ColumnName='Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='22' Binding='SubType' ColumnName='Sub Type' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='23' Binding='Style' ColumnName='Style' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='24' Binding='Variant' ColumnName='Variant' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='25' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='125' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='26' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='125' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='27' Binding='Rack' ColumnName='Rack' Caption='' DataType='Text' Width='125' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='28' Binding='StyleNo' ColumnName='StyleNo' Caption='' DataType='Text' Width='125' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='31' Binding='PRate' ColumnName='PRate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='32' Binding='NewPRate' ColumnName='New PRate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='35' Binding='MarginPercentage' ColumnName='Margin %' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='36' Binding='SDiscRate' ColumnName='S Disc Rate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='37' Binding='NewSDiscRate' ColumnName='New S Disc Rate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='38' Binding='SaleRate' ColumnName='SRate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='39' Binding='NewSaleRate' ColumnName='New SRate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='40' Binding='NetSaleRate' ColumnName='Net SaleRate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                          " <Column RNo='41' Binding='MRP' ColumnName='MRP' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='42' Binding='NewMRP' ColumnName='New MRP' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='43' Binding='SchemeQty' ColumnName='Scheme Qty' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                          " <Column RNo='44' Binding='SchemeDiscRate' ColumnName='Scheme DiscRate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='45' Binding='NewSchemeQty' ColumnName='New SchemeQty' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/>" +
                          " <Column RNo='46' Binding='NewSchemeDiscRate' ColumnName='New SchemeDiscRate' Caption='' DataType='Rate' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/>" +
                          " <Column RNo='47' Binding='QtyToPrint' ColumnName='Qty to Print' Caption='' DataType='Qty' Width='100' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' />" +
                          " <Column RNo='48' Binding='BCPrint' ColumnName='BC Print' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />" +
                          " </StandardColumns>" +
                          " </ReportConfigurationData> ";
            // XElement.Parse throws an XmlException if the markup is malformed, so a broken edit
            // to the string above fails on the first call.
            return XElement.Parse(cstr);
        }

        /// <summary>
        /// Row and cell styles are assigned from colorsColumnXEle before the rows are fetched, so
        /// the styling is in place when the new items bind.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            GetReportValuesWhenViewClick();
        }
        /// <summary>
        /// Pivot gets the built-in layout merged with the required columns, not the configured
        /// StandardColumns. GetColumnXElementList is called twice here, which produces two separate
        /// trees.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }
        /// <summary>
        /// Chart gets the same inputs as pivot, plus an empty
        /// DynamicRetailPurchaseVouchersReportData as the row type.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new DynamicRetailPurchaseVouchersReportData());
        }

        /// <summary>
        /// Filter for the attribute-aware modes. Elements are added in a fixed order: product,
        /// consignment, brand, category, sub category, type, sub type, style, variant, PartNo2,
        /// size, color, currency, barcode. For example, with product 7 and barcode AB set and
        /// nothing else, the product element carries 7, the other id filters carry 0, consignment
        /// and PartNo2 carry "%", currency lists the currency ids and then 0, and the barcode
        /// element carries "%AB%".
        /// </summary>
        public XElement GetReportFilterXElementForProductAttributes()
        {
            XElement req = new XElement("ReportData", new XAttribute("UserId", LoginUserSession._userId));
            // Each filter always emits its element. 0 means no filter, and text fields default to
            // "%" so a LIKE match accepts everything. For example, a barcode "AB" becomes "%AB%".
            if (_viewModel._summaryData.HProduct.Id > 0)
            {
                XElement productXele = new XElement("ProductData", new XAttribute("ProductId", _viewModel._summaryData.HProduct.Id));
                req.Add(productXele);
            }
            else
            {
                XElement productXele = new XElement("ProductData", new XAttribute("ProductId", 0));
                req.Add(productXele);
            }
            if (!string.IsNullOrEmpty(_viewModel._summaryData.ConsignmentNo))
            {
                XElement ConsignmentNoXele = new XElement("ConsignmentNoData", new XAttribute("ConsignmentNo", "%" + _viewModel._summaryData.ConsignmentNo + "%"));
                req.Add(ConsignmentNoXele);
            }
            else
            {
                XElement ConsignmentNoXele = new XElement("ConsignmentNoData", new XAttribute("ConsignmentNo", "%"));
                req.Add(ConsignmentNoXele);
            }
            if (_viewModel._summaryData.HBrand.Id > 0)
            {
                XElement brandXele = new XElement("BrandData", new XAttribute("BrandId", _viewModel._summaryData.HBrand.Id));
                req.Add(brandXele);
            }
            else
            {
                XElement brandXele = new XElement("BrandData", new XAttribute("BrandId", 0));
                req.Add(brandXele);
            }
            if (_viewModel._summaryData.HCategory.Id > 0)
            {
                XElement CategoryXele = new XElement("CategoryData", new XAttribute("CategoryId", _viewModel._summaryData.HCategory.Id));
                req.Add(CategoryXele);
            }
            else
            {
                XElement CategoryXele = new XElement("CategoryData", new XAttribute("CategoryId", 0));
                req.Add(CategoryXele);
            }
            if (_viewModel._summaryData.HSubCategory.Id > 0)
            {
                XElement SubCategoryXele = new XElement("SubCategoryData", new XAttribute("SubCategoryId", _viewModel._summaryData.HSubCategory.Id));
                req.Add(SubCategoryXele);
            }
            else
            {
                XElement SubCategoryXele = new XElement("SubCategoryData", new XAttribute("SubCategoryId", 0));
                req.Add(SubCategoryXele);
            }
            if (_viewModel._summaryData.HType.Id > 0)
            {
                XElement TypeXele = new XElement("TypeData", new XAttribute("TypeId", _viewModel._summaryData.HType.Id));
                req.Add(TypeXele);
            }
            else
            {
                XElement TypeXele = new XElement("TypeData", new XAttribute("TypeId", 0));
                req.Add(TypeXele);
            }
            if (_viewModel._summaryData.HSubType.Id > 0)
            {
                XElement SubTypeXele = new XElement("SubTypeData", new XAttribute("SubTypeId", _viewModel._summaryData.HSubType.Id));
                req.Add(SubTypeXele);
            }
            else
            {
                XElement SubTypeXele = new XElement("SubTypeData", new XAttribute("SubTypeId", 0));
                req.Add(SubTypeXele);
            }
            if (_viewModel._summaryData.HStyle.Id > 0)
            {
                XElement StyleXele = new XElement("StyleData", new XAttribute("StyleId", _viewModel._summaryData.HStyle.Id));
                req.Add(StyleXele);
            }
            else
            {
                XElement StyleXele = new XElement("StyleData", new XAttribute("StyleId", 0));
                req.Add(StyleXele);
            }
            if (_viewModel._summaryData.HVariant.Id > 0)
            {
                XElement VariantXele = new XElement("VariantData", new XAttribute("VariantId", _viewModel._summaryData.HVariant.Id));
                req.Add(VariantXele);
            }
            else
            {
                XElement VariantXele = new XElement("VariantData", new XAttribute("VariantId", 0));
                req.Add(VariantXele);
            }
            if (!string.IsNullOrEmpty(_viewModel._summaryData.PartNo2))
            {
                XElement PartNo2Xele = new XElement("PartNo2Data", new XAttribute("PartNo2", "%" + _viewModel._summaryData.PartNo2 + "%"));
                req.Add(PartNo2Xele);
            }
            else
            {
                XElement PartNo2Xele = new XElement("PartNo2Data", new XAttribute("PartNo2", "%"));
                req.Add(PartNo2Xele);
            }
            if (_viewModel._summaryData.HSize.Id > 0)
            {
                XElement SizeXele = new XElement("SizeData", new XAttribute("SizeId", _viewModel._summaryData.HSize.Id));
                req.Add(SizeXele);
            }
            else
            {
                XElement SizeXele = new XElement("SizeData", new XAttribute("SizeId", 0));
                req.Add(SizeXele);
            }
            if (_viewModel._summaryData.HColor.Id > 0)
            {
                XElement ColorXele = new XElement("ColorData", new XAttribute("ColorId", _viewModel._summaryData.HColor.Id));
                req.Add(ColorXele);
            }
            else
            {
                XElement ColorXele = new XElement("ColorData", new XAttribute("ColorId", 0));
                req.Add(ColorXele);
            }
            if (_viewModel._summaryData.Currency.Id > 0)
            {
                XElement CurrencyXele = new XElement("CurrencyData", new XAttribute("CurrencyId", _viewModel._summaryData.Currency.Id));
                req.Add(CurrencyXele);
            }
            else
            {
                // With no currency chosen, every currency in the list is sent, followed by a
                // trailing 0 entry.
                foreach (CommonMstData data in _viewModel.CurrencyList)
                {
                    // For example, a CurrencyList holding ids 4 and 9 produces CurrencyData
                    // elements with 4, 9 and 0, in that order. An empty list produces only the 0
                    // element.
                    XElement currencyDataXele = new XElement("CurrencyData", new XAttribute("CurrencyId", data.Id));
                    req.Add(currencyDataXele);
                }
                XElement CurrencyXele = new XElement("CurrencyData", new XAttribute("CurrencyId", 0));
                req.Add(CurrencyXele);
            }
            if (!string.IsNullOrEmpty(_viewModel._summaryData.Barcode))
            {
                XElement barcodeXele = new XElement("BarcodeData", new XAttribute("Barcode", "%" + _viewModel._summaryData.Barcode + "%"));
                req.Add(barcodeXele);
            }
            else
            {
                XElement barcodeXele = new XElement("BarcodeData", new XAttribute("Barcode", "%"));
                req.Add(barcodeXele);
            }
            return req;
        }
        /// <summary>
        /// Reduced filter for the mode in which transaction-level attributes, garments and footwear
        /// are all off. Only type, product, brand and size are sent, each as its id or as 0. Other
        /// header values, such as barcode or colour, are not sent in this mode even when they are
        /// set.
        /// </summary>
        public XElement GetReportFilterXElement()
        {
            XElement req = new XElement("ReportData", new XAttribute("UserId", LoginUserSession._userId));
            if (_viewModel._summaryData.HType.Id > 0)
            {
                XElement TypeXele = new XElement("TypeData", new XAttribute("TypeId", _viewModel._summaryData.HType.Id));
                req.Add(TypeXele);
            }
            else
            {
                XElement TypeXele = new XElement("TypeData", new XAttribute("TypeId", 0));
                req.Add(TypeXele);
            }
            if (_viewModel._summaryData.HProduct.Id > 0)
            {
                XElement productXele = new XElement("ProductData", new XAttribute("ProductId", _viewModel._summaryData.HProduct.Id));
                req.Add(productXele);
            }
            else
            {
                XElement productXele = new XElement("ProductData", new XAttribute("ProductId", 0));
                req.Add(productXele);
            }
            if (_viewModel._summaryData.HBrand.Id > 0)
            {
                XElement brandXele = new XElement("BrandData", new XAttribute("BrandId", _viewModel._summaryData.HBrand.Id));
                req.Add(brandXele);
            }
            else
            {
                XElement brandXele = new XElement("BrandData", new XAttribute("BrandId", 0));
                req.Add(brandXele);
            }
            if (_viewModel._summaryData.HSize.Id > 0)
            {
                XElement SizeXele = new XElement("SizeData", new XAttribute("SizeId", _viewModel._summaryData.HSize.Id));
                req.Add(SizeXele);
            }
            else
            {
                XElement SizeXele = new XElement("SizeData", new XAttribute("SizeId", 0));
                req.Add(SizeXele);
            }
            return req;
        }

        /// <summary>
        /// Validates, fetches rows with one of two procedures and one of five TransType values,
        /// post-processes them and binds them. A null or empty fetch clears the whole report,
        /// filter values included, because ClearReportData replaces the view model.
        /// </summary>
        private void GetReportValuesWhenViewClick()
        {
            // The view proceeds when the view model's validation passes or MS is checked. MS
            // fetches all data with an empty filter.
            if (_viewModel.ReportValidation() || _viewModel._summaryData.IsMS == 1)
            {
                XElement requiredData;
                List<DynamicRetailPurchaseVouchersReportData> updatedList = new List<DynamicRetailPurchaseVouchersReportData>();
                // EnableSM picks the RetailVouchersReport_SP procedure; otherwise
                // RetailVouchers_SP is used. The branches match apart from that.
                if (LoginUserOptions.EnableSM)
                {
                    if (_viewModel._summaryData.IsMS == 1)
                    {
                        requiredData = new XElement("ReportData");
                        updatedList = dch.GetReportDataList(SPName.RetailVouchersReport_SP.ToString(), requiredData, LandevelEnums.TransType.StockSearchAllData.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    else if (!LoginUserOptions.EnableTransactionLevelProductAttributes &&!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                    {
                        // With none of the three attribute options on, the reduced filter is used.
                        // SSOS 0 picks StockSearchWithOutSpecificSizes, and any other value picks
                        // the WProdAttrib variant.
                        requiredData = GetReportFilterXElement();
                        if (_viewModel._summaryData.SSOS == 0)
                            updatedList = dch.GetReportDataList(SPName.RetailVouchersReport_SP.ToString(), requiredData, LandevelEnums.TransType.StockSearchWithOutSpecificSizes.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                        else
                            updatedList = dch.GetReportDataList(SPName.RetailVouchersReport_SP.ToString(), requiredData, LandevelEnums.TransType.StockSearchWithOutSpecificSizesWProdAttrib.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    else
                    {
                        // When any of the three options is on, the full attribute filter is used,
                        // and SSOS again chooses between the WOutProdAttrib and
                        // WProdAttribWOutProdAttrib TransTypes.
                        requiredData = GetReportFilterXElementForProductAttributes();
                        if (_viewModel._summaryData.SSOS == 0)
                            updatedList = dch.GetReportDataList(SPName.RetailVouchersReport_SP.ToString(), requiredData, LandevelEnums.TransType.StockSearchWithOutSpecificSizesWOutProdAttrib.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                        else
                            updatedList = dch.GetReportDataList(SPName.RetailVouchersReport_SP.ToString(), requiredData, LandevelEnums.TransType.StockSearchWithOutSpecificSizesWProdAttribWOutProdAttrib.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                }
                else
                {
                    if (_viewModel._summaryData.IsMS == 1)
                    {
                        requiredData = new XElement("ReportData");
                        updatedList = dch.GetReportDataList(SPName.RetailVouchers_SP.ToString(), requiredData, LandevelEnums.TransType.StockSearchAllData.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    else if (!LoginUserOptions.EnableTransactionLevelProductAttributes && !LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                    {
                        requiredData = GetReportFilterXElement();
                        if (_viewModel._summaryData.SSOS == 0)
                            updatedList = dch.GetReportDataList(SPName.RetailVouchers_SP.ToString(), requiredData, LandevelEnums.TransType.StockSearchWithOutSpecificSizes.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                        else
                            updatedList = dch.GetReportDataList(SPName.RetailVouchers_SP.ToString(), requiredData, LandevelEnums.TransType.StockSearchWithOutSpecificSizesWProdAttrib.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    else
                    {
                        requiredData = GetReportFilterXElementForProductAttributes();
                        if (_viewModel._summaryData.SSOS == 0)
                            updatedList = dch.GetReportDataList(SPName.RetailVouchers_SP.ToString(), requiredData, LandevelEnums.TransType.StockSearchWithOutSpecificSizesWOutProdAttrib.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                        else
                            updatedList = dch.GetReportDataList(SPName.RetailVouchers_SP.ToString(), requiredData, LandevelEnums.TransType.StockSearchWithOutSpecificSizesWProdAttribWOutProdAttrib.ToString(), new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                }
                // A null or empty result takes the else branch and resets the whole form through
                // ClearReportData.
                if (updatedList != null && updatedList.Count > 0)
                {
                    List<DynamicRetailPurchaseVouchersReportData> finalList = _viewModel.GetReportDataListForStocksearch(updatedList, FormulaEle, _fmData.MenuItemId);
                    if (finalList != null && finalList.Count() > 0)
                        finalList.Select(x =>
                        {
                            x.ISCSRVisible = isCSRVisible;
                            x.NewSDiscRate = x.SDiscRate;
                            // The built-in Qty column binds BalanceQty, so copying Qty into it
                            // shows the fetched quantity in that column.
                            x.BalanceQty = x.Qty;
                            return x;
                        }).ToList();
                    if (conditionsList.Count > 0)
                    {
                        // Conditions and grouping are applied to updatedList, not to finalList, so
                        // each one replaces the earlier result. Grouping takes precedence when
                        // both are configured.
                        finalList = gbh.GetConditionsDataList(updatedList, conditionsList).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                    {
                        finalList = gbh.GroupingTheGivenListByUsingKeysAndValues(updatedList, keysList, valuesList, new DynamicRetailPurchaseVouchersReportData()).Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
                    }
                    // The formula columns are evaluated last, on whatever list survives.
                    if (FormulaEle != null)
                    {
                        finalList.Select(x =>
                        {
                            // Each row is handed to GetFormulaXeleData together with the formula
                            // definition. As above, the Select result is discarded and only the
                            // changes to the rows remain.
                            ch.GetFormulaXeleData(x, FormulaEle);
                            return x;
                        }).ToList();
                    }

                    classList = finalList;
                    // The source is set to null first, which forces the grid to rebind even when
                    // the list instance is the same.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;

                    // A processed list that comes out empty leaves the grid with no source, while
                    // the filter values stay as entered, unlike the empty-fetch case, which clears
                    // them.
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
            else
            {
                ClearReportData();
                // A failed validation also resets the filters before the message is shown.
                msh.MessageBox(MessageType.Information, "Please select atleast one Attribute.");
            }
        }

        /// <summary>
        /// Not read anywhere in this control.
        /// </summary>
        public int ReportID
        {
            get;
            set;
        }

        public int ReportOptions()
        {
            // Constant 1 for the report interface.
            return 1;
        }

        public bool ViewReport()
        {
            // Returns true without loading anything. Rows are fetched only in
            // GetReportValuesWhenViewClick, which the View button runs.
            return true;
        }
        public void PrintDesign()
        {
            NewPrintDesignHelper pd = new NewPrintDesignHelper(_menuItemId, PrintMode.ManualPrint.ToString());
            // Opens the print design in manual print mode and passes three empty instances of the
            // row type.
            pd.PrintDesignProcess(new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), new DynamicRetailPurchaseVouchersReportData(), PrintMode.ManualPrint.ToString());
        }
        public bool PrintReport()
        {
            // Passes both the built-in layout and the configured StandardColumns element, which is
            // null when the configuration has none, together with the header panel and the summary
            // data.
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public bool AdvPrintReport()
        {
            // Same layout inputs as PrintReport, without the formula element and without this
            // control.
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public string ExportReport()
        {
            // Export reads _summaryDataSource, which is a different member from the _summaryData
            // used by the panel and the filters.
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool EmailReport(XElement xele)
        {
            // Email takes the same inputs as ExportReport, plus the menu item id.
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        public bool SaveConfigSettings()
        {
            // A new ConfigHelperForTrans is created for each save and is given this control, the
            // grid and the built-in layout. The method returns true once that call completes.
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {
        }

        public void ClearReport()
        {
            // Resets filters and grid alike, because it runs the full ClearReportData.
            ClearReportData();
        }

        /// <summary>
        /// With a group chosen, the helper gets an empty list, MasterType.SubData and the group id.
        /// Without one, it gets the cached ProductsList and MasterType.Attribute through the
        /// ForAuto variant.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                DynamicRetailPurchaseVouchersReportData ipd = cb.DataContext as DynamicRetailPurchaseVouchersReportData;
                // When a group is selected, lookup is limited to that group's products. ipd is
                // used without a null check.
                if(ipd.HProductGroup.Id>0)
                    ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e, new List<CommonMstData>(), MasterType.SubData,ipd.HProductGroup.Id);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductsList, MasterType.Attribute);
            }
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                DynamicRetailPurchaseVouchersReportData ipd = cb.DataContext as DynamicRetailPurchaseVouchersReportData;
                // Both branches use the ForAuto key-down helper with ProductsList. They differ
                // only in the MasterType and in passing the group id or 0.
                if(ipd.HProductGroup.Id>0)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductsList, MasterType.SubData,ipd.HProductGroup.Id);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductsList, MasterType.Attribute,0);

            }
        }

        /// <summary>
        /// Category typing and key handling both pass CategoryList with MasterType.Attribute. The
        /// sub category, colour, size, type, sub type, style and variant handlers below follow the
        /// same pattern, each with its own list and MstTypeId.
        /// </summary>
        private void comboSPCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Category, sender as ComboBox, e, _viewModel.CategoryList, MasterType.Attribute);
        }

        private void comboSPCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Category, sender as ComboBox, e, _viewModel.CategoryList, MasterType.Attribute);
        }

        /// <summary>
        /// Skipped while the static ProductComboBox.accoountWindowOpened flag is true. Otherwise
        /// the top-50 list is fetched only when no category is chosen (Id 0). With a category
        /// chosen, an empty list goes to the helper along with the current Category value and
        /// CategoryList.
        /// </summary>
        private void comboSPCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox c = sender as ComboBox;
            if (c != null)
            {
                if (ProductComboBox.accoountWindowOpened == false)
                {
                    DynamicRetailPurchaseVouchersReportData ipd = c.DataContext as DynamicRetailPurchaseVouchersReportData;
                    if (ipd != null)
                    {
                        List<CommonMstData> localMstList = new List<CommonMstData>();
                        if (ipd.HCategory.Id == 0)
                        {
                            localMstList = lh.GetTop50MastersFromDataBase(MstTypeId.Category, MasterType.Attribute);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(c, ipd.Category, _viewModel.CategoryList, localMstList);
                    }
                }
            }
        }
        private void comboSPSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SubCategory, sender as ComboBox, e, _viewModel.SubCategoryList, MasterType.Attribute);
        }

        private void comboSPSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SubCategory, sender as ComboBox, e, _viewModel.SubCategoryList, MasterType.Attribute);
        }

        /// <summary>
        /// Same pattern as comboSPCategory_Loaded, keyed on HSubCategory.Id and passing the
        /// SubCategory value.
        /// </summary>
        private void comboSPSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox c = sender as ComboBox;
            if (c != null)
            {
                if (ProductComboBox.accoountWindowOpened == false)
                {
                    DynamicRetailPurchaseVouchersReportData ipd = c.DataContext as DynamicRetailPurchaseVouchersReportData;
                    if (ipd != null)
                    {
                        List<CommonMstData> localMstList = new List<CommonMstData>();
                        if (ipd.HSubCategory.Id == 0)
                        {
                            localMstList = lh.GetTop50MastersFromDataBase(MstTypeId.SubCategory, MasterType.Attribute);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(c, ipd.SubCategory, _viewModel.SubCategoryList, localMstList);
                    }
                }
            }
        }
        private void comboSPColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Color, sender as ComboBox, e, _viewModel.ColorList, MasterType.Attribute);
        }

        private void comboSPColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Color, sender as ComboBox, e, _viewModel.ColorList, MasterType.Attribute);
        }

        /// <summary>
        /// Same pattern for colours, keyed on HColor.Id and passing the Color value.
        /// </summary>
        private void comboSPColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox c = sender as ComboBox;
            if (c != null)
            {
                if (ProductComboBox.accoountWindowOpened == false)
                {
                    DynamicRetailPurchaseVouchersReportData ipd = c.DataContext as DynamicRetailPurchaseVouchersReportData;
                    if (ipd != null)
                    {
                        List<CommonMstData> localMstList = new List<CommonMstData>();
                        if (ipd.HColor.Id == 0)
                        {
                            localMstList = lh.GetTop50MastersFromDataBase(MstTypeId.Color, MasterType.Attribute);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(c, ipd.Color, _viewModel.ColorList, localMstList);
                    }
                }
            }
        }
        /// <summary>
        /// Size has typing and key-down handlers but no Loaded handler, so no top-50 list is
        /// fetched for it when it loads.
        /// </summary>
        private void comboSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Size, sender as ComboBox, e, _viewModel.SizeList, MasterType.Attribute);
        }

        private void comboSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Size, sender as ComboBox, e, _viewModel.SizeList, MasterType.Attribute);
        }

        /// <summary>
        /// Key-up on the product combo goes to the ForAuto helper with no list or master type,
        /// unlike key-down and text input.
        /// </summary>
        private void comboSPProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        private void comboSPType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Type, sender as ComboBox, e, _viewModel.TypeList, MasterType.Attribute);
        }

        private void comboSPType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Type, sender as ComboBox, e, _viewModel.TypeList, MasterType.Attribute);
        }

        /// <summary>
        /// Same pattern for types. Here the HType object itself is passed as the current value.
        /// </summary>
        private void comboSPType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox c = sender as ComboBox;
            if (c != null)
            {
                if (ProductComboBox.accoountWindowOpened == false)
                {
                    DynamicRetailPurchaseVouchersReportData ipd = c.DataContext as DynamicRetailPurchaseVouchersReportData;
                    if (ipd != null)
                    {
                        List<CommonMstData> localMstList = new List<CommonMstData>();
                        if (ipd.HType.Id == 0)
                        {
                            localMstList = lh.GetTop50MastersFromDataBase(MstTypeId.Type, MasterType.Attribute);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(c, ipd.HType, _viewModel.TypeList, localMstList);
                    }
                }
            }
        }
        private void comboSPSubType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SubType, sender as ComboBox, e, _viewModel.SubTypeList, MasterType.Attribute);
        }

        private void comboSPSubType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SubType, sender as ComboBox, e, _viewModel.SubTypeList, MasterType.Attribute);
        }

        /// <summary>
        /// Same pattern for sub types, keyed on HSubType.Id.
        /// </summary>
        private void comboSPSubType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox c = sender as ComboBox;
            if (c != null)
            {
                if (ProductComboBox.accoountWindowOpened == false)
                {
                    DynamicRetailPurchaseVouchersReportData ipd = c.DataContext as DynamicRetailPurchaseVouchersReportData;
                    if (ipd != null)
                    {
                        List<CommonMstData> localMstList = new List<CommonMstData>();
                        if (ipd.HSubType.Id == 0)
                        {
                            localMstList = lh.GetTop50MastersFromDataBase(MstTypeId.SubType, MasterType.Attribute);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(c, ipd.HSubType, _viewModel.SubTypeList, localMstList);
                    }
                }
            }
        }
        private void comboSPStyle_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Style, sender as ComboBox, e, _viewModel.StyleList, MasterType.Attribute);
        }

        private void comboSPStyle_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Style, sender as ComboBox, e, _viewModel.StyleList, MasterType.Attribute);
        }

        /// <summary>
        /// Same pattern for styles, keyed on HStyle.Id.
        /// </summary>
        private void comboSPStyle_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox c = sender as ComboBox;
            if (c != null)
            {
                if (ProductComboBox.accoountWindowOpened == false)
                {
                    DynamicRetailPurchaseVouchersReportData ipd = c.DataContext as DynamicRetailPurchaseVouchersReportData;
                    if (ipd != null)
                    {
                        List<CommonMstData> localMstList = new List<CommonMstData>();
                        if (ipd.HStyle.Id == 0)
                        {
                            localMstList = lh.GetTop50MastersFromDataBase(MstTypeId.Style, MasterType.Attribute);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(c, ipd.HStyle, _viewModel.StyleList, localMstList);
                    }
                }
            }
        }
        private void comboSPVariant_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Variant, sender as ComboBox, e, _viewModel.VariantList, MasterType.Attribute);
        }

        private void comboSPVariant_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Variant, sender as ComboBox, e, _viewModel.VariantList, MasterType.Attribute);
        }

        /// <summary>
        /// Same pattern for variants, keyed on HVariant.Id.
        /// </summary>
        private void comboSPVariant_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox c = sender as ComboBox;
            if (c != null)
            {
                if (ProductComboBox.accoountWindowOpened == false)
                {
                    DynamicRetailPurchaseVouchersReportData ipd = c.DataContext as DynamicRetailPurchaseVouchersReportData;
                    if (ipd != null)
                    {
                        List<CommonMstData> localMstList = new List<CommonMstData>();
                        if (ipd.HVariant.Id == 0)
                        {
                            localMstList = lh.GetTop50MastersFromDataBase(MstTypeId.Variant, MasterType.Attribute);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(c, ipd.HVariant, _viewModel.VariantList, localMstList);
                    }
                }
            }
        }

        

        /// <summary>
        /// Product group combos use MstTypeId.Product with MasterType.Group, so groups are looked
        /// up as product masters of the Group kind. Key-up uses the same ForAuto helper as the
        /// product combo.
        /// </summary>
        private void comboSPProductGroup_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        private void comboSPProductGroup_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductGroupList, MasterType.Group);
        }

        private void comboSPProductGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductGroupList, MasterType.Group);

        }

        private void comboSPProductGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox c = sender as ComboBox;
            if (c != null)
            {
                if (ProductComboBox.accoountWindowOpened == false)
                {
                    DynamicRetailPurchaseVouchersReportData ipd = c.DataContext as DynamicRetailPurchaseVouchersReportData;
                    if (ipd != null)
                    {
                        // Choosing no group (Id 0) keeps the product. For example, group 5 keeps a
                        // product whose ParentId is 5 and clears one whose ParentId is 8. Setting
                        // ItemsSource to null first makes WPF rebind even though the same list is
                        // assigned again.
                        if (ipd.HProductGroup != null && ipd.HProductGroup.Id > 0)
                        {
                            // A product that is not a child of the newly chosen group is cleared,
                            // and the product list is rebound.
                            if (ipd.HProductGroup.Id != ipd.HProduct.ParentId)
                            {
                                ipd.HProduct = new CommonMstData();
                                comboSPProduct.ItemsSource = null;
                                comboSPProduct.ItemsSource = _viewModel.ProductsList;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every focus, so the suggestion list is rebuilt each time the product combo gains
        /// focus. With no type chosen and a product already chosen, an empty list is passed along
        /// with the cached ProductsList and the current Product.
        /// </summary>
        private void comboSPProduct_GotFocus(object sender, RoutedEventArgs e)
        {
            ComboBox c = sender as ComboBox;
            if (c != null)
            {
                if (ProductComboBox.accoountWindowOpened == false)
                {
                    DynamicRetailPurchaseVouchersReportData ipd = c.DataContext as DynamicRetailPurchaseVouchersReportData;
                    if (ipd != null)
                    {
                        List<CommonMstData> localMstList = new List<CommonMstData>();
                        // When a type is chosen, the product suggestions are limited to products
                        // under that type.
                        if (ipd.HType.Id > 0)
                        {
                            localMstList = lh.GetTop50MastersFromDataBaseBasedOnParentId(MstTypeId.Product, MasterType.ChildData, ipd.HType.Id.ToString());
                        }
                        else
                        {
                            if(ipd.HProduct.Id==0)
                                localMstList = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Attribute);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(c, ipd.Product, _viewModel.ProductsList, localMstList);
                    }
                }
            }
        }

        private void comboSPType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox c = sender as ComboBox;
            if (c != null)
            {
                if (ProductComboBox.accoountWindowOpened == false)
                {
                    DynamicRetailPurchaseVouchersReportData ipd = c.DataContext as DynamicRetailPurchaseVouchersReportData;
                    if (ipd != null)
                    {
                        // Selecting no type (null or Id 0) leaves the product as it is.
                        if (ipd.HType != null && ipd.HType.Id > 0)
                        {
                            // Changing the type always clears the product, because the old one may
                            // not belong to the new type.
                            ipd.HProduct = new CommonMstData();
                            comboSPProduct.ItemsSource = null;
                            comboSPProduct.ItemsSource = _viewModel.ProductsList;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a type combo inside the grid. It takes focus as soon as it loads, before the
        /// list setup, and works from the control's own typeList instead of the view model's
        /// TypeList.
        /// </summary>
        private void dgComboType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox c = sender as ComboBox;
            if (c != null)
            {
                if (ProductComboBox.accoountWindowOpened == false)
                {
                    c.Focus();
                    DynamicRetailPurchaseVouchersReportData ipd = c.DataContext as DynamicRetailPurchaseVouchersReportData;
                    if (ipd != null)
                    {
                        List<CommonMstData> localMstList = new List<CommonMstData>();
                        if (ipd.HType.Id == 0)
                        {
                            localMstList = lh.GetTop50MastersFromDataBase(MstTypeId.Type, MasterType.Attribute);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(c, ipd.Type, typeList, localMstList);
                    }
                }
            }
        }

        private void dgComboType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The grid type combo's typing and key handling also use typeList.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Type, sender as ComboBox, e, typeList, MasterType.Attribute);
        }

        private void dgComboType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Type, sender as ComboBox, e, typeList, MasterType.Attribute);
        }

        private void txtSPSalesRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.HeaderSalesRate > 0)
            {
                // Entering a sales rate clears the other rate inputs so that the fill uses only
                // one mode.
                _viewModel._summaryData.HeaderExchangeRate = 0;
                _viewModel._summaryData.HeaderSRPercentage = 0;
                _viewModel._summaryData.HeaderMRP = 0;
            }
        }

        private void txtSPSRPercentage_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same rule for SR %. For example, entering 10 here after a sales rate of 500 sets the
            // sales rate, exchange rate and MRP back to 0. None of these handlers clears
            // HeaderPRate, so a purchase rate can stay set, but btnFill_Click checks it last.
            if (_viewModel._summaryData.HeaderSRPercentage > 0)
            {
                _viewModel._summaryData.HeaderExchangeRate = 0;
                _viewModel._summaryData.HeaderSalesRate = 0;
                _viewModel._summaryData.HeaderMRP = 0;
            }
        }
        private void txtSPMRP_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same rule for MRP: a positive MRP zeroes the exchange rate, sales rate and SR %.
            if (_viewModel._summaryData.HeaderMRP > 0)
            {
                _viewModel._summaryData.HeaderExchangeRate = 0;
                _viewModel._summaryData.HeaderSalesRate = 0;
                _viewModel._summaryData.HeaderSRPercentage = 0;
            }
        }
        /// <summary>
        /// Resets the eight header inputs used by the fill and scheme buttons. Filter selections,
        /// IsMS and SSOS keep their values.
        /// </summary>
        private void ClearHeaderData()
        {
            _viewModel._summaryData.HeaderExchangeRate = 0;
            _viewModel._summaryData.HeaderSalesRate = 0;
            _viewModel._summaryData.HeaderSRPercentage = 0;
            _viewModel._summaryData.HeaderMRP = 0;
            _viewModel._summaryData.HeaderPRate = 0;
            _viewModel._summaryData.SDiscRate = 0;
            _viewModel._summaryData.NewSchemeQty = 0;
            _viewModel._summaryData.NewSchemeDiscRate = 0;
        }
        private void ClearReportData()
        {
            // A new view model resets all filter and header values. The combo sources are
            // reassigned, because the old lists belong to the discarded instance.
            _viewModel = new DynamicRetailPurchaseVouchersReportViewModel();
            spOptions.DataContext = null;
            spOptions.DataContext = _viewModel._summaryData;
            AssignComboBoxItemSource();
            // Six combos have their selection cleared explicitly. The type, sub type, style,
            // variant and group combos get no SelectedIndex reset here.
            comboSPProduct.SelectedIndex = -1;
            comboSPBrand.SelectedIndex = -1;
            comboSPCategory.SelectedIndex = -1;
            comboSPSubCategory.SelectedIndex = -1;
            comboSPColor.SelectedIndex = -1;
            comboSPSize.SelectedIndex = -1;

            dynamicReport.dgReport.ItemsSource = null;
            // The list is emptied in place, so any other holder of this list instance also sees it
            // empty.
            classList.Clear();
        }
        private void ClearandAddNewRowForReportDataGrid()
        {
            // Only detaches the grid's source. classList is left as it is.
            dynamicReport.dgReport.ItemsSource = null;
        }

        private void btnFill_Click(object sender, RoutedEventArgs e)
        {
            List<object> localList = new List<object>();
            // The rows come from the helper's filtered print list, built from the grid, the
            // summary data and the built-in layout. Unlike the SDisc and scheme fills, this method
            // does not rebind the grid afterwards.
            localList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            if (localList != null && localList.Count > 0)
            {
                // Only one header value drives a fill, checked in the order exchange rate, sales
                // rate, SR %, MRP, PRate. The LostFocus handlers zero the other rate fields, so
                // normally only one of them is set.
                if (_viewModel._summaryData.HeaderExchangeRate > 0)
                {
                    foreach (DynamicRetailPurchaseVouchersReportData drpvrd in localList)
                    {
                        if (drpvrd.ExchangeRate > 0 && drpvrd.SaleRate > 0)
                        {
                            // Converts the old sale rate to the new exchange rate and rounds up to
                            // the next multiple of 5. For example, SaleRate 100 at ExchangeRate 2
                            // with header rate 3 gives 150, which stays 150, while 152 would
                            // become 155. Rows whose ExchangeRate is 0 are skipped, which avoids a
                            // divide-by-zero.
                            decimal tempNewSaleRate = (drpvrd.SaleRate / drpvrd.ExchangeRate) * _viewModel._summaryData.HeaderExchangeRate;
                            drpvrd.NewSaleRate = Math.Ceiling(tempNewSaleRate / new decimal(5)) * new decimal(5);
                        }
                        if (drpvrd.ExchangeRate > 0 && drpvrd.MRP > 0)
                        {
                            // MRP is converted the same way and also rounded up to a multiple of
                            // 5. Rows with no MRP or no exchange rate keep their current NewMRP.
                            decimal tempNewMRP = (drpvrd.MRP / drpvrd.ExchangeRate) * _viewModel._summaryData.HeaderExchangeRate;
                            drpvrd.NewMRP = Math.Ceiling(tempNewMRP / new decimal(5)) * new decimal(5);
                        }
                        // Every filtered row gets the new exchange rate, including rows skipped
                        // above. A positive NewExchangeRate is what later selects a row for the
                        // sale-rate and modified-rate saves.
                        drpvrd.NewExchangeRate = _viewModel._summaryData.HeaderExchangeRate;
                    }
                }
                else if (_viewModel._summaryData.HeaderSalesRate > 0)
                {
                    foreach (DynamicRetailPurchaseVouchersReportData drpvrd in localList)
                    {
                        drpvrd.NewSaleRate = _viewModel._summaryData.HeaderSalesRate;
                        // NewExchangeRate is copied from the current rate so the row still counts
                        // as changed (NewExchangeRate > 0) in the update step. A row with
                        // ExchangeRate 0 will not be saved.
                        drpvrd.NewExchangeRate = drpvrd.ExchangeRate;
                    }
                }
                else if (_viewModel._summaryData.HeaderSRPercentage > 0)
                {
                    foreach (DynamicRetailPurchaseVouchersReportData drpvrd in localList)
                    {
                        if (drpvrd.SaleRate > 0)
                        {
                            // Raises the sale rate by the header percentage, then rounds up to a
                            // multiple of 5. For example, 200 at 12% gives 224, which becomes 225.
                            decimal tempNewSaleRate = drpvrd.SaleRate + ((drpvrd.SaleRate * _viewModel._summaryData.HeaderSRPercentage) / 100);
                            drpvrd.NewSaleRate = Math.Ceiling(tempNewSaleRate / new decimal(5)) * new decimal(5);
                            drpvrd.NewExchangeRate = drpvrd.ExchangeRate;
                        }
                    }
                }
                else if (_viewModel._summaryData.HeaderMRP > 0 || _viewModel._summaryData.IsMS==1)
                {
                    foreach (DynamicRetailPurchaseVouchersReportData drpvrd in localList)
                    {
                        // NewExchangeRate is left unchanged here, so these rows go to the MRP-only
                        // save, which requires NewExchangeRate == 0.
                        drpvrd.NewMRP = _viewModel._summaryData.HeaderMRP;
                    }
                }
                else if (_viewModel._summaryData.HeaderPRate > 0)
                {
                    foreach (DynamicRetailPurchaseVouchersReportData drpvrd in localList)
                    {
                        drpvrd.NewPRate = _viewModel._summaryData.HeaderPRate;
                    }
                }

            }
        }

        /// <summary>
        /// Saves the filled values for the rows that pass the current filter, after the user
        /// confirms the count. The order matters: the standard-master updates run first, then the
        /// modified-rate log, then the unique-barcode merge, and the header is cleared last.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            List<object> localList = new List<object>();
            localList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            if (localList != null && localList.Count > 0)
            {
                // The count shown is the number of filtered rows, not the number that will change,
                // so rows that qualify for no batch are counted too.
                string count = localList.Count().ToString();
                // The update proceeds only if the user confirms the row count.
                if (msh.MessageBox(MessageType.Information, "Do you want to Update " + count + " Rows ?", "Yes", "No"))
                {

                    // SalesAndExchangeRatesUpdation catches its own exceptions, so after a failure
                    // there the log, the barcode merge and the success message still follow.
                    SalesAndExchangeRatesUpdation(localList);
                    SavingUpdateBarcodesDetails(localList);
                    // The unique-barcode helper receives the same filtered rows after both saves.
                    ubh.CombiningTheUniqueBarcodeData(localList);
                    msh.MessageBox(MessageType.Information, "Data Updated Sucessfully.");
                    _viewModel._summaryData.HeaderExchangeRate = 0;
                    // The header is cleared only after all saves, because the modified-rate log
                    // reads HeaderExchangeRate to choose between MRP and NewMRP.
                    ClearHeaderData();
                }
            }
            else
            {
                // Shown whenever the filtered list is null or empty, whatever header value was
                // entered.
                msh.MessageBox(MessageType.Information, "Please Enter ExchangeRate.");
            }
        }
        /// <summary>
        /// Writes the modified-rate log in one call. For an exchange-rate fill with MRP 200,
        /// ExchangeRate 2 and header rate 3, the logged rate is NewMRP 300. After a sales-rate
        /// fill, with HeaderExchangeRate 0 and a positive MRP, the existing MRP is logged.
        /// </summary>
        private void SavingUpdateBarcodesDetails(List<object> localList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            // Only rows with a positive NewExchangeRate are added. If none qualify, an empty batch
            // is still sent.
            XElement batchEle = new XElement("ModifiedSalesRate");
            foreach (DynamicRetailPurchaseVouchersReportData drpvrd in localList)
            {
                if (drpvrd.NewExchangeRate > 0)
                {
                    decimal updatedRate = 0;
                    // When no exchange rate was entered, the existing MRP is logged. Otherwise the
                    // recalculated NewMRP is logged. A row with MRP 0 also logs NewMRP.
                    if (drpvrd.MRP > 0 && _viewModel._summaryData.HeaderExchangeRate == 0)
                        updatedRate = drpvrd.MRP;
                    else
                        updatedRate = drpvrd.NewMRP;
     // The menu item id fills the first two arguments. The date and time come from two separate
     // DateTime.Now reads, formatted as yyyy-MM-dd and HH:mm:ss. The current SDiscRate is logged,
     // not NewSDiscRate.
     XElement modifiedXele = vdh.GetModifedSalesRateDataXElement(_fmData.MenuItemId, _fmData.MenuItemId, drpvrd.BarcodeNumber, drpvrd.ProductId, drpvrd.ColorId, drpvrd.SizeId, drpvrd.BrandId, drpvrd.CategoryId, drpvrd.SubCategoryId, drpvrd.TypeId, drpvrd.SubTypeId, drpvrd.StyleId, drpvrd.VariantId, drpvrd.ConsignmentNo, drpvrd.PartNo2, updatedRate, drpvrd.NewSaleRate, drpvrd.SDiscRate,drpvrd.NewExchangeRate,LoginUserSession._userId, DateTime.Now.ToString("yyyy-MM-dd"), string.Format("{0:HH:mm:ss}", DateTime.Now));
                    batchEle.Add(modifiedXele);

                }

            }
            // Every row is sent to RetailVouchers_SP in one batched call.
            string str = dch.GetResultFromDataBase(SPName.RetailVouchers_SP.ToString(), batchEle, LandevelEnums.TransType.UpdateModifiedSaleRates.ToString());
        }

        /// <summary>
        /// Sends sale-rate and discount changes with one database call per row, identifying the
        /// product by the Product value rather than ProductId. A row with a positive
        /// NewExchangeRate and a changed discount, barcode and product makes two calls, one to
        /// RetailVouchers_SP and one to BarcodeStandard_SP.
        /// </summary>
        private void AddlCommissionUpdation(List<object> localList)
        {
            foreach (DynamicRetailPurchaseVouchersReportData drpvrd in localList)
            {
                if (drpvrd.NewExchangeRate > 0)
                {
                    XElement batchEle = new XElement("NewSaleRate",
                        new XElement("NewSaleRateData",
                            new XAttribute("Barcode", drpvrd.BarcodeNumber),
                            new XAttribute("ExchangeRate", drpvrd.NewExchangeRate),
                            new XAttribute("Product", drpvrd.Product),
                            new XAttribute("SaleRate", drpvrd.NewSaleRate)));
                    string str = dch.GetResultFromDataBase(SPName.RetailVouchers_SP.ToString(), batchEle, LandevelEnums.TransType.UpdateModifiedSaleRateToSales.ToString());
                }

                if (drpvrd.SDiscRate != drpvrd.NewSDiscRate && !string.IsNullOrEmpty(drpvrd.BarcodeNumber) && !string.IsNullOrEmpty(drpvrd.Product))
                {
                    XElement batchEle = new XElement("NewSDiscRate",
                        new XElement("NewSDiscRateData",
                            new XAttribute("Barcode", drpvrd.BarcodeNumber),
                            new XAttribute("ExchangeRate", drpvrd.ExchangeRate),
                            new XAttribute("Product", drpvrd.Product),
                            new XAttribute("SDiscRate", drpvrd.NewSDiscRate),
                            new XAttribute("SaleRate", drpvrd.SaleRate)));
                    string str = dch.GetResultFromDataBase(SPName.BarcodeStandard_SP.ToString(), batchEle, LandevelEnums.TransType.UpdateModifiedSDiscRate.ToString());
                }

            }
        }
        /// <summary>
        /// Sorts each changed row into one of five batches, one per database operation. A row can
        /// fall into more than one batch. A failure shows the message, and the later batches are
        /// not sent.
        /// </summary>
        private void SalesAndExchangeRatesUpdation(List<object> localList)
        {
            try
            {
                // The first two batches share the NewSaleRate root and NewSaleRateData rows. They
                // differ in the MRP attribute and in the TransType sent with them.
                XElement toModifySaleRate = new XElement("NewSaleRate");
                XElement toModifySaleRateWithMRPChange = new XElement("NewSaleRate");
                XElement toModifySDiscRate = new XElement("NewSDiscRate");
                XElement toModifyMRP = new XElement("NewMRP");
                XElement toModifyPRate = new XElement("NewPRate");
                // Each row is tested against all five conditions independently. For example, an
                // exchange-rate fill that gives NewExchangeRate 3 and NewMRP 300 puts the row in
                // the sale-rate-with-MRP batch, and also in the discount batch if NewSDiscRate was
                // edited. A non-zero NewExchangeRate keeps it out of the MRP-only batch.
                foreach (DynamicRetailPurchaseVouchersReportData drpvrd in localList)
                {
                    // The sale rate is changed with no MRP change. This is exclusive with the next
                    // condition, which needs NewMRP > 0.
                    if (drpvrd.NewExchangeRate > 0 && !string.IsNullOrEmpty(drpvrd.BarcodeNumber) && drpvrd.ProductId > 0 && drpvrd.NewMRP == 0)
                    {
                        toModifySaleRate.Add(new XElement("NewSaleRateData",
                             new XAttribute("Barcode", drpvrd.BarcodeNumber),
                             new XAttribute("ExchangeRate", drpvrd.NewExchangeRate),
                             new XAttribute("Product", drpvrd.ProductId),
                             new XAttribute("SaleRate", drpvrd.NewSaleRate)));
                    }
                    if (drpvrd.NewExchangeRate > 0 && !string.IsNullOrEmpty(drpvrd.BarcodeNumber) && drpvrd.ProductId > 0 && drpvrd.NewMRP > 0)
                    {
                        toModifySaleRateWithMRPChange.Add(new XElement("NewSaleRateData",
                             new XAttribute("Barcode", drpvrd.BarcodeNumber),
                             new XAttribute("ExchangeRate", drpvrd.NewExchangeRate),
                             new XAttribute("Product", drpvrd.ProductId),
                             new XAttribute("MRP", drpvrd.NewMRP),
                             new XAttribute("SaleRate", drpvrd.NewSaleRate)));
                    }
                    // Compares against NewSDiscRate, which the view step seeds from SDiscRate, so
                    // only rows actually edited are sent.
                    if (drpvrd.SDiscRate != drpvrd.NewSDiscRate && !string.IsNullOrEmpty(drpvrd.BarcodeNumber) && drpvrd.ProductId > 0)
                    {
                        toModifySDiscRate.Add(new XElement("NewSDiscRateData",
                              new XAttribute("Barcode", drpvrd.BarcodeNumber),
                              new XAttribute("ExchangeRate", drpvrd.ExchangeRate),
                              new XAttribute("Product", drpvrd.ProductId),
                              new XAttribute("SDiscRate", drpvrd.NewSDiscRate),
                              new XAttribute("SaleRate", drpvrd.SaleRate)));
                    }
                    // MRP-only changes require NewExchangeRate == 0. Otherwise the MRP travels
                    // with the sale-rate-with-MRP batch above. With MS set, rows with NewMRP 0 are
                    // included too.
                    if ((drpvrd.NewMRP > 0 || _viewModel._summaryData.IsMS == 1) && !string.IsNullOrEmpty(drpvrd.BarcodeNumber) && drpvrd.ProductId > 0 && drpvrd.NewExchangeRate == 0)
                    {
                        toModifyMRP.Add(new XElement("NewMRPData",
                         new XAttribute("Barcode", drpvrd.BarcodeNumber),
                         new XAttribute("ExchangeRate", drpvrd.ExchangeRate),
                         new XAttribute("Product", drpvrd.ProductId),
                         new XAttribute("MRP", drpvrd.NewMRP),
                         new XAttribute("SaleRate", drpvrd.SaleRate)));
                    }
                    // The PRate batch needs only a positive NewPRate, a barcode and a product id.
                    // It is sent to PurchaseStandard_SP, not to BarcodeStandard_SP.
                    if (drpvrd.NewPRate > 0 && !string.IsNullOrEmpty(drpvrd.BarcodeNumber) && drpvrd.ProductId > 0)
                    {
                        toModifyPRate.Add(new XElement("NewPRateData",
                          new XAttribute("Barcode", drpvrd.BarcodeNumber),
                          new XAttribute("ExchangeRate", drpvrd.ExchangeRate),
                          new XAttribute("Product", drpvrd.ProductId),
                          new XAttribute("PRate", drpvrd.NewPRate),
                          new XAttribute("SaleRate", drpvrd.SaleRate)));
                    }
                }
                // Each batch is sent even when empty. The call order is sale rate, discount, MRP,
                // sale rate with MRP, then purchase rate.
                string resultSP = dch.GetResultFromDataBase(SPName.BarcodeStandard_SP.ToString(), toModifySaleRate, LandevelEnums.TransType.UpdateModifiedSaleRateToStandardMaster.ToString());
                string resultSDisc = dch.GetResultFromDataBase(SPName.BarcodeStandard_SP.ToString(), toModifySDiscRate, LandevelEnums.TransType.UpdateModifiedSDiscRateToStandardMaster.ToString());
                string result = dch.GetResultFromDataBase(SPName.BarcodeStandard_SP.ToString(), toModifyMRP, LandevelEnums.TransType.UpdateModifiedMRPToStandardMaster.ToString());
                string resultWithMRPChange = dch.GetResultFromDataBase(SPName.BarcodeStandard_SP.ToString(), toModifySaleRateWithMRPChange, LandevelEnums.TransType.UpdateModifiedSaleRatesWithMRPChange.ToString());
                string pRateResult = dch.GetResultFromDataBase(SPName.PurchaseStandard_SP.ToString(), toModifyPRate, LandevelEnums.TransType.UpdateModifiedPRateToStandardMaster.ToString());
            }
            catch (Exception ex)
            {
                // Batches sent before the failure stay sent, and nothing here undoes them.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void btnBarcode_Click(object sender, RoutedEventArgs e)
        {
            List<object> localList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            // classList is replaced by the filtered rows, so later grid rebinds that use classList
            // show only these rows.
            classList = localList.Cast<DynamicRetailPurchaseVouchersReportData>().ToList();
            if (classList != null && classList.Count > 0)
            {
                // Copies new values over the current ones, only on the in-memory rows, so the
                // labels print the pending values before they are saved.
                classList.Select(x =>
                {
                    // A NewMRP of 0 keeps the current MRP on the printed row.
                    if (x.NewMRP > 0)
                    {
                        x.MRP = x.NewMRP;
                    }
                    return x;
                }).ToList();
                classList.Select(x =>
                {
                    if (x.NewSaleRate > 0)
                    {
                        // NewSaleRate is copied into SalesRate, which is a separate property from
                        // the SaleRate that the fills and saves read.
                        x.SalesRate = x.NewSaleRate;
                    }
                    return x;
                }).ToList();
                // SDiscRate is put back after printing, because Update sends a row's new
                // discount only while SDiscRate still differs from NewSDiscRate.
                List<decimal> sDiscRates = classList.Select(x => x.SDiscRate).ToList();
                classList.Select(x =>
                {
                    if (x.NewSDiscRate > 0)
                    {
                        x.SDiscRate = x.NewSDiscRate;
                    }
                    return x;
                }).ToList();
                new PrintHelper().BarcodeFileGenerationAndPrintProcessForRMAReports(null, classList, false);
                // The restore matches by position, so classList must keep its order during
                // printing. MRP and SalesRate are not restored, so these rows keep the new values
                // in memory after printing.
                for (int i = 0; i < classList.Count; i++) classList[i].SDiscRate = sDiscRates[i];
            }
        }

        private void btnSDiscRateFill_Click(object sender, RoutedEventArgs e)
        {
            // Uses the rows currently visible in the grid, not the filtered print list. The rows
            // are edited in place and then rebound from classList so the grid refreshes.
            List<object> localList = filterRowsList();
            if (localList != null && localList.Count > 0)
            {

                foreach (DynamicRetailPurchaseVouchersReportData drpvrd in localList)
                {
                    // For example, a header SDiscRate of 10 sets NewSDiscRate 10 on every visible
                    // row, and Update then sends the rows whose SDiscRate differs from 10. A
                    // header value of 0 sets 0, which still differs from any non-zero SDiscRate,
                    // so those rows are sent as well.
                    drpvrd.NewSDiscRate = _viewModel._summaryData.SDiscRate;
                }
                dynamicReport.dgReport.ItemsSource = null;
                dynamicReport.dgReport.ItemsSource = classList;
            }
        }

        private List<object> filterRowsList()
        {
            List<object> localList = new List<object>();
            // GetRow is called for each visible row's handle. Group rows and null results are
            // skipped.
            for (int i = 0; i < dynamicReport.dgReport.VisibleRowCount; i++)
            {
                // Visible indexes follow the grid's current sort, grouping and filter, so the list
                // matches what is on screen rather than the order of classList.
                int rowHandle = dynamicReport.dgReport.GetRowHandleByVisibleIndex(i);
                object obj = dynamicReport.dgReport.GetRow(rowHandle);
                if (obj != null && !dynamicReport.dgReport.IsGroupRowHandle(rowHandle))
                {

                    localList.Add(obj);
                }
            }
            return localList;
        }

        private void btnSchemesFill_Click(object sender, RoutedEventArgs e)
        {
            FillingNewSchemesDataToBody();
        }
        private void btnSchemesUpdate_Click(object sender, RoutedEventArgs e)
        {
            UpdateNewSchemesData();
        }
        private void FillingNewSchemesDataToBody()
        {
            // The scheme fill uses the visible rows, but UpdateNewSchemesData saves from the
            // helper's filtered print list, so the two can cover different rows.
            List<object> localList = filterRowsList();
            if (localList != null && localList.Count > 0)
            {
                // Both scheme qty and discount rate must be positive, or nothing is filled.
                if (_viewModel._summaryData.NewSchemeQty > 0 && _viewModel._summaryData.NewSchemeDiscRate > 0)
                {
                    foreach (DynamicRetailPurchaseVouchersReportData drpvrd in localList)
                    {
                        // Every visible row gets the same scheme qty. For example, header qty 3
                        // and disc rate 12 set NewSchemeQty 3 and NewSchemeDiscRate 15 on each
                        // row.
                        drpvrd.NewSchemeQty = _viewModel._summaryData.NewSchemeQty;
                        // Dividing by ExchangeRate and multiplying back cancels out, so the value
                        // is the header discount rate rounded up to a multiple of 5. For example,
                        // 12 gives 15. A rate of 0 takes the plain value.
                        decimal newSchemeDiscRate = drpvrd.ExchangeRate != 0 ? ((_viewModel._summaryData.NewSchemeDiscRate / drpvrd.ExchangeRate) * drpvrd.ExchangeRate) : _viewModel._summaryData.NewSchemeDiscRate;
                        drpvrd.NewSchemeDiscRate = Math.Ceiling(newSchemeDiscRate / new decimal(5)) * new decimal(5);
                    }
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = classList;
                }
                else
                    msh.MessageBox(MessageType.Information, "Please enter both scheme qty and disc rate.");
            }
        }
        private void UpdateNewSchemesData()
        {
            List<object> localList = new List<object>();
            localList = ch.FilteredListForPrinting(dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
            if (localList != null && localList.Count > 0)
            {
                string count = localList.Count().ToString();
                // Same row-count confirmation as btnUpdate_Click. Answering No stops the whole
                // update.
                if (msh.MessageBox(MessageType.Information, "Do you want to Update " + count + " Rows ?", "Yes", "No"))
                {
                    XElement batchEle = new XElement("Barcodes");
                    foreach (DynamicRetailPurchaseVouchersReportData drpvrd in localList)
                    {
                        // Only rows with both new scheme values, a barcode and a product id are
                        // sent. If none qualify, no database call or message happens.
                        if (drpvrd.NewSchemeQty > 0 && drpvrd.NewSchemeDiscRate > 0 && !string.IsNullOrEmpty(drpvrd.BarcodeNumber) && drpvrd.ProductId > 0)
                        {
                            batchEle.Add(new XElement("BarcodesData",
                                  new XAttribute("Barcode",drpvrd.BarcodeNumber),
                                 new XAttribute("ExchangeRate", drpvrd.ExchangeRate),
                                 new XAttribute("Product", drpvrd.ProductId),
                                 new XAttribute("SaleRate", drpvrd.SaleRate),
                                 new XAttribute("NewSchemesQty", drpvrd.NewSchemeQty),
                                 new XAttribute("NewSchemeDiscRate", drpvrd.NewSchemeDiscRate)));
                        }

                    }
                    if (batchEle.HasElements)
                    {
                        // The scheme batch goes to BarcodeStandard_SP with the UpdatingNewSchemes
                        // TransType.
                        string str = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.BarcodeStandard_SP.ToString(), batchEle, LandevelEnums.TransType.UpdatingNewSchemes.ToString());
                        // The modified-rate log is written again for the same rows. It only
                        // includes rows with a positive NewExchangeRate.
                        SavingUpdateBarcodesDetails(localList);
                        msh.MessageBox(MessageType.Information, "Data Updated Sucessfully.");
                        // ClearHeaderData also zeroes the rate inputs, not only the scheme values.
                        ClearHeaderData();
                    }
                }
            }
        }

        private void btnBCPrint_Click(object sender, RoutedEventArgs e)
        {
            // Only the click event args are passed on, and the row is not looked up here.
            new BarcodePrintHelper().RowWiseBarcodePrintProcess(e);
        }
        /// <summary>
        /// Only the ModifyAttributes item that has a Tag is handled. The return value is always 0.
        /// </summary>
        public int MenuItemClickEvent(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cm = sender as CustomMenuItem;
                if (cm != null && cm.Tag != null)
                {
                    // string.Equals compares ordinally and case-sensitively, so the item's Name
                    // must be exactly ModifyAttributes. Any other item is ignored.
                    if (cm.Name.Equals("ModifyAttributes"))
                        new ReportCMenuItemHelper().BarcodeAttributesMenuItem_Click(cm, dynamicReport.dgReport);
                }
            }
            return 0;
        }
    }
}
