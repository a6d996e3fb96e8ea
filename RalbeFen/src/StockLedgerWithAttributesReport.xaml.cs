/*
 * Shows a stock ledger for one product over a date range and a set of branches, with optional
 * brand, category, sub-category, color, size, consignment and PartNo2 filters. The constructor
 * reads the saved report configuration, or the built-in layout from GetColumnXElementList, to set
 * up grid columns, color rules, formula, grouping and conditions. btnViewClick later applies those
 * settings to the rows it gets back. It builds a filter XML, sends it to the
 * RptStockLedgerWithAttributes procedure, turns the XML reply into StockLedgerData rows with
 * running balances and binds them to the grid. The footer summary shares the balance and totalsum
 * fields with the filter and product-change handlers.
 */
using DevExpress.Data;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Reports;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for StockLedgerWithAttributesReport.xaml
    /// </summary>
    public partial class StockLedgerWithAttributesReport : UserControl, IReport
    {
        /// <summary>
        /// Menu entry this report was opened from. Its Tag can carry a product name, which the
        /// Loaded handler reads once and then clears. The same object is passed to every
        /// configuration, layout-saving, pivot and chart call.
        /// </summary>
        FusilMenuItemData _fmData;
        int _menuItemId;
        ConfigurationHelper ch;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        ListHelper lh;
        MSGHelper msh;
        /// <summary>
        /// Holds the column definitions that carry ColumnColor or RowColor. ApplyingConfiguration
        /// replaces this initial element with a new Columns element before the constructor stores
        /// it in Tag, so Tag and AssignRowAndCellStyle both see the rebuilt element.
        /// </summary>
        XElement colorsColumnXEle = new XElement("ColumnsData");
        /// <summary>
        /// configColumnsListXEle keeps the saved StandardColumns element for the print calls and
        /// stays null when the configuration has none. FormulaEle is set only from a FormulaColumn
        /// element that has children, and each null check on it skips the formula steps.
        /// </summary>
        XElement configColumnsListXEle, FormulaEle;
        /// <summary>
        /// Group-by keys and values from the saved GroupByData. btnViewClick groups only when the
        /// values list is non-empty, so the empty lists created in the constructor mean no
        /// grouping.
        /// </summary>
        List<string> keysList;
        List<string> valuesList;
        /// <summary>
        /// Saved row conditions. The list starts empty and is applied in btnViewClick only when it
        /// has at least one entry.
        /// </summary>
        List<ReportConfigConditionsData> conditionsList;
        public List<StockLedgerData> _searchPanelList;
        public int ReportID { get; set; }
        ReportConfigGroupByHelper gbh;
        StockLedgerViewModel _viewModel;
        /// <summary>
        /// Rows currently bound to the grid. It is replaced by each successful view and by a
        /// product change, passed to GetFilterList when the grid filter changes, and emptied in
        /// place by ClearReportData.
        /// </summary>
        List<StockLedgerData> classList;
        /// <summary>
        /// Columns the user must always see. ApplyingConfiguration, the pivot and the chart calls
        /// merge these into each column list before it reaches the grid, so they have to be loaded
        /// before ApplyingConfiguration runs.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        Dictionary<string, string> filterDict;
        /// <summary>
        /// balance is read from the last grid row after a view, and totalsum is the filtered total
        /// from the filter handler. The footer shows totalsum unless it is zero, in which case it
        /// shows balance.
        /// </summary>
        decimal balance, totalsum;
        /// <summary>
        /// Column name returned by AddingCustomSummary in the constructor. btnViewClick reads the
        /// last row's display text in this column to get balance, and skips that step when the name
        /// is null or empty.
        /// </summary>
        string column;

        public StockLedgerWithAttributesReport(FusilMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            ch = new ConfigurationHelper();
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            keysList = new List<string>();
            valuesList = new List<string>();
            gbh = new ReportConfigGroupByHelper();
            _searchPanelList = new List<StockLedgerData>();
            conditionsList = new List<ReportConfigConditionsData>();
            filterDict = new Dictionary<string, string>();
            _viewModel = new StockLedgerViewModel();
            classList = new List<StockLedgerData>();
           
            // The search panel binds to the view model's summary data, which later supplies the
            // dates, the product and the attribute ids for the filter XML.
            spOptions.DataContext = _viewModel._summaryData;

            comboProduct.ItemsSource = _viewModel.ProductsListOnlyInventory;
            // Loaded before ApplyingConfiguration, which merges these columns into every column
            // list it adds.
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);

            // Header fields go into spOptions first; the grid columns and report settings are
            // loaded after them.
            ApplyingConfigurationForHeader();
            ApplyingConfiguration();

            // BranchList is loaded before the checkbox list is built from it. When the first
            // checkbox entry is ticked, btnViewClick sends every branch in BranchList.
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();

            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;

            // A product change clears the grid and totals, and a grid filter change recomputes
            // totalsum; both handlers are attached here in code.
            comboProduct.SelectionChanged += new SelectionChangedEventHandler(comboProduct_SelectionChanged);
            dynamicReport.dgReport.FilterChanged += new RoutedEventHandler(dgReport_FilterChanged);
        
                // This reads the same configuration as ApplyingConfiguration. When it is missing
                // or has no children, the built-in layout is used so that the custom summary still
                // gets a column name.
                XElement c = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
                if (c != null && c.HasElements)
                {
                    column = ch.AddingCustomSummary(c, dynamicReport.dgReport);
                }
                else
                {
                    column = ch.AddingCustomSummary(GetColumnXElementList(), dynamicReport.dgReport);
                }
            
            // Attached only after column is known. The handler picks the footer value from
            // totalsum and balance.
            dynamicReport.dgReport.CustomSummary += new CustomSummaryEventHandler(dgReport_CustomSummary);
            this.Loaded += new RoutedEventHandler(StockLedgerReportNew_Loaded);
            dynamicReport.Tag = _fmData;
            // Receives the colors element that ApplyingConfiguration rebuilt earlier in the
            // constructor, not the initial ColumnsData element.
            this.Tag = colorsColumnXEle;
        }

        /// <summary>
        /// Recomputes the footer after the user filters the grid. balance is cleared, totalsum
        /// takes the value GetFilterList returns for classList and column, and UpdateTotalSummary
        /// then raises CustomSummary. Example: if GetFilterList returns 40 the footer shows 40; if
        /// it returns 0 the footer falls back to balance, which is now 0.
        /// </summary>
        private void dgReport_FilterChanged(object sender, RoutedEventArgs e)
        {
            balance = 0;
            totalsum = _viewModel.GetFilterList(dynamicReport.dgReport, classList, column);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Runs on each Loaded event. When the menu data carries a product name, the product is
        /// looked up by name, added to the inventory product list if it is not already there,
        /// selected and viewed at once. Focus then moves to the search panel in every case.
        /// </summary>
        private void StockLedgerReportNew_Loaded(object sender, RoutedEventArgs e)
        {
            //when this report is opened from another report with a product name in the tag, show the ledger for that product
            if (_fmData.Tag != null)
            {
                string ProdAttribute = _fmData.Tag.ToString();
                CommonMstData pitem = new ListHelper().GetMasterDataFromDataBaseUsingName(ProdAttribute, Convert.ToInt32(MstTypeId.Product));

                // Only a returned Id above zero selects and views the product; otherwise the Tag
                // is simply cleared.
                if (pitem.Id > 0)
                {
                    List<CommonMstData> plist = _viewModel.ProductsListOnlyInventory.Where(x => x.Id.Equals(pitem.Id)).ToList();
                    if (plist != null && plist.Count == 0)
                    {
                        // A product missing from the inventory list is appended, and the list is
                        // reassigned as ItemsSource so the combo can show the new selection.
                        _viewModel.ProductsListOnlyInventory.Add(pitem);
                        comboProduct.ItemsSource = _viewModel.ProductsListOnlyInventory;
                        _viewModel._summaryData.Product = pitem;
                    }
                    else
                        _viewModel._summaryData.Product = plist[0];

                    // Setting a new SelectedItem raises comboProduct_SelectionChanged, which
                    // clears the grid and totals before btnViewClick loads fresh rows.
                    comboProduct.SelectedItem = _viewModel._summaryData.Product;
                    btnViewClick();
                }
                // Cleared even when no product was found, so a later Loaded event does not repeat
                // the lookup or the view.
                _fmData.Tag = null;
            }
            ch.ControlFocusApplying(spOptions);
        }

        /// <summary>
        /// Runs whenever the product changes. It unbinds the grid, starts a new empty row list,
        /// passes that list and FormulaEle to UpdateSummaryData, and zeroes both totals before
        /// refreshing the footer. This keeps the grid and footer from showing another product's
        /// figures.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<StockLedgerData>();
            _viewModel.UpdateSummaryData(classList, FormulaEle);
            totalsum = 0;
            balance = 0;
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        /// <summary>
        /// Creates the control without loading its XAML and without creating any helper or list, so
        /// every field keeps its default value.
        /// </summary>
        public StockLedgerWithAttributesReport()
        {
        }

        /// <summary>
        /// Numbers row headers from one: the row at index 0 shows "1" and the row at index 9 shows
        /// "10".
        /// </summary>
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reads the Search Panel configuration and passes the elements of each child named Header
        /// to GetHeaderFieldsForReports, together with the summary data and spOptions. Nothing is
        /// added when that configuration is null.
        /// </summary>
        private void ApplyingConfigurationForHeader()
        {
            XElement SearchPanelConfigurationEle = ch.GetApplyingConfiguraionXElementForCustomWindows("Search Panel");
            if (SearchPanelConfigurationEle != null)
            {
                foreach (var item in SearchPanelConfigurationEle.Elements())
                {
                    if (item.Name.ToString().Equals("Header"))
                    {
                        List<XElement> searchConfigElements = item.Elements().ToList();
                        ch.GetHeaderFieldsForReports(searchConfigElements, _viewModel._summaryData, spOptions);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the saved settings for this menu item and fills the report state from each child
        /// element. StandardColumns builds the grid columns and collects the colored columns,
        /// FormulaColumn sets FormulaEle, GroupByData fills the key and value lists, and Conditions
        /// fills conditionsList. With no saved configuration, the built-in layout is added instead.
        /// When a configuration exists but has no StandardColumns child, no columns are added here.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement configurationXEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);

            // Rebuilt on every call, so colored columns from an earlier run are not carried over.
            colorsColumnXEle = new XElement("Columns");

            if (configurationXEle != null && configurationXEle.HasElements)
            {
                foreach (var item in configurationXEle.Elements())
                {
                    //adding standard columns here (if configuration has any data applying that, otherwise using GetColumnXElementList())
                    if (item.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement standardColXEle = configurationXEle.Element("StandardColumns");

                        // Stored even when the element has no children, so the print calls receive
                        // it whenever the configuration contains StandardColumns.
                        configColumnsListXEle = standardColXEle;
                        if (standardColXEle != null && standardColXEle.HasElements)
                        {
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, standardColXEle.Elements().ToList()));

                            foreach (XElement xEle in standardColXEle.Elements())
                            {
                                // Only columns with a color setting and at least one child are
                                // kept. XContainer.Add copies an element that already has a
                                // parent, so the configuration tree itself is left unchanged.
                                if ((xEle.Element("ColumnColor") != null || xEle.Element("RowColor") != null) && xEle.HasElements)
                                {
                                    this.colorsColumnXEle.Add(xEle);
                                }
                            }
                        }
                        else
                        {

                            // Elements().Elements() steps from the root through StandardColumns to
                            // the individual Column elements of the built-in layout.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));

                        }
                    }
                    else if (item.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formulaColumnXEle = configurationXEle.Element("FormulaColumn");
                        if (formulaColumnXEle != null && formulaColumnXEle.HasElements)
                        {
                            // An empty FormulaColumn leaves FormulaEle null, which turns off the
                            // formula steps in later views.
                            FormulaEle = formulaColumnXEle;
                        }
                    }
                    else if (item.Name.ToString().Equals("GroupByData"))
                    {
                        foreach (XElement groupByXEle in item.Elements())
                        {
                            if (groupByXEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                // Only the GroupByKeys and GroupByValues children are read; any
                                // other child of GroupByData is ignored.
                                keysList = gbh.GetKeysList(groupByXEle);
                            }
                            else if (groupByXEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(groupByXEle);

                            }

                        }
                    }
                    else if (item.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(item);
                    }
                }
            }
            else
            {

                // Fallback when there is no saved configuration: the built-in column layout,
                // merged with the user's required columns.
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Builds the default layout: a ReportConfigurationData root with one StandardColumns
        /// element holding 26 Column entries, RNo 0 to 25. The TypeId values are taken from the
        /// MstTypeId enum at run time. Received and issued quantity and value columns have totals
        /// and group sums switched on, while BalanceQty has Total set but TotalSum and GroupSum
        /// off. Each call parses a new tree, so callers can change or attach the result without
        /// affecting one another.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            string configStr = @"<ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' /><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' />  <Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='4' Binding='UserName' ColumnName='User' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='5' Binding='Time' ColumnName='Time' Caption='' DataType='Text' Width='100' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='6' Binding='VoucherType' ColumnName='Voucher Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.VoucherType) + "' /><Column RNo='7' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='8' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='0' TypeId ='" + Convert.ToInt32(MstTypeId.Branch) + "' /><Column RNo='9' Binding='Location' ColumnName='Location' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='10' Binding='StorageBin' ColumnName='Storage Bin' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.StorageBin) + "'/><Column RNo='11' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' TypeId ='" + Convert.ToInt32(MstTypeId.BranchZone) + "' /><Column RNo='12' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' /><Column RNo='13' Binding='BaseUnit' ColumnName='Base Unit' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='14' Binding='Color' ColumnName='Color' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='15' Binding='Size' ColumnName='Size' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='16' Binding='Brand' ColumnName='Brand' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='17' Binding='Category' ColumnName='Category' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='18' Binding='SubCategory' ColumnName='SubCategory' Caption='' DataType='Text' Width='200' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2'/><Column RNo='19' Binding='ConsignmentNo' ColumnName='ConsignmentNo' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='20' Binding='PartNo2' ColumnName='PartNo2' Caption='' DataType='Text' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='2' /><Column RNo='21' Binding='ReceivedQty' ColumnName='Received Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='22' Binding='ReceivedValue' ColumnName='Received Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' /><Column RNo='23' Binding='IssuedQty' ColumnName='Issued Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3' /><Column RNo='24' Binding='IssuedValue' ColumnName='Issued Value' Caption='' DataType='Amount' Width='120' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2'  /><Column RNo='25' Binding='BalanceQty' ColumnName='Balance Qty' Caption='' DataType='Qty' Width='100' IsHidden='0' Total='1' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0' PivotType='9' /></StandardColumns></ReportConfigurationData> ";
            return XElement.Parse(configStr);
        }

        /// <summary>
        /// Applies the row and cell colors from colorsColumnXEle to the grid before the data is
        /// loaded.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            ch.AssignRowAndCellStyle(dynamicReport, dynamicReport.dgReport, colorsColumnXEle);
            btnViewClick();
        }

        /// <summary>
        /// Builds the request XML for the ledger procedure. The ReportData root carries the user id
        /// and both dates as yyyyMMdd strings. One child each follows for product, consignment
        /// number, brand, category, sub-category, color, size and PartNo2, in that order, and every
        /// child is always present. An unset id becomes 0 and an empty text becomes a bare %.
        /// Product, HBrand, HCategory, HSubCategory, HColor and HSize must be non-null here.
        /// </summary>
        public XElement GetReportFilterXElementForProductAttributes()
        {
            #region Filter Element

            XElement xeleFilterEle = new XElement("ReportData",
                new XAttribute("UserId", LoginUserSession._userId),
                new XAttribute("FromDate", _viewModel._summaryData.FromDateAsyyyyMMdd),
               new XAttribute("ToDate", _viewModel._summaryData.ToDateAsyyyyMMdd));

            if (_viewModel._summaryData.Product.Id > 0)
            {
                XElement prodEle = new XElement("ProductData",
                 new XAttribute("ProductId", _viewModel._summaryData.Product.Id));
                xeleFilterEle.Add(prodEle);
            }
            else
            {
                XElement prodEle = new XElement("ProductData",
                 new XAttribute("ProductId", 0));
                xeleFilterEle.Add(prodEle);
            }

            // Text filters get a % sign on each side. A consignment number of AB12 is sent as
            // %AB12%, and an empty one as % alone.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.ConsignmentNo))
            {
                XElement consEle = new XElement("ConsignmentNoData",
                 new XAttribute("ConsignmentNo", "%" + _viewModel._summaryData.ConsignmentNo + "%"));
                xeleFilterEle.Add(consEle);
            }
            else
            {
                XElement consEle = new XElement("ConsignmentNoData",
                 new XAttribute("ConsignmentNo", "%"));
                xeleFilterEle.Add(consEle);
            }

            if (_viewModel._summaryData.HBrand.Id > 0)
            {
                XElement brnadEle = new XElement("BrandData",
                 new XAttribute("BrandId", _viewModel._summaryData.HBrand.Id));
                xeleFilterEle.Add(brnadEle);
            }
            else
            {
                XElement brnadEle = new XElement("BrandData",
                   new XAttribute("BrandId", 0));
                xeleFilterEle.Add(brnadEle);
            }

            if (_viewModel._summaryData.HCategory.Id > 0)
            {
                XElement cat = new XElement("CategoryData",
                 new XAttribute("CategoryId", _viewModel._summaryData.HCategory.Id));
                xeleFilterEle.Add(cat);
            }
            else
            {
                XElement cat = new XElement("CategoryData",
                   new XAttribute("CategoryId", 0));
                xeleFilterEle.Add(cat);
            }

            if (_viewModel._summaryData.HSubCategory.Id > 0)
            {
                XElement subCat = new XElement("SubCategoryData",
                 new XAttribute("SubCategoryId", _viewModel._summaryData.HSubCategory.Id));
                xeleFilterEle.Add(subCat);
            }
            else
            {
                XElement subCat = new XElement("SubCategoryData",
                   new XAttribute("SubCategoryId", 0));
                xeleFilterEle.Add(subCat);
            }

            if (_viewModel._summaryData.HColor.Id > 0)
            {
                XElement color = new XElement("ColorData",
                 new XAttribute("ColorId", _viewModel._summaryData.HColor.Id));
                xeleFilterEle.Add(color);
            }
            else
            {
                XElement color = new XElement("ColorData",
                 new XAttribute("ColorId", 0));
                xeleFilterEle.Add(color);
            }

            if (_viewModel._summaryData.HSize.Id > 0)
            {
                XElement size = new XElement("SizeData",
                 new XAttribute("SizeId", _viewModel._summaryData.HSize.Id));
                xeleFilterEle.Add(size);
            }
            else
            {
                XElement size = new XElement("SizeData",
                 new XAttribute("SizeId", 0));
                xeleFilterEle.Add(size);
            }

            // PartNo2 gets the same % wrapping as the consignment number.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.PartNo2))
            {
                XElement partNo2 = new XElement("PartNo2Data",
                 new XAttribute("PartNo2", "%" + _viewModel._summaryData.PartNo2 + "%"));
                xeleFilterEle.Add(partNo2);
            }
            else
            {
                XElement partNo2 = new XElement("PartNo2Data",
                 new XAttribute("PartNo2", "%"));
                xeleFilterEle.Add(partNo2);
            }

            #endregion Filter Element

            return xeleFilterEle;
        }

        /// <summary>
        /// Checks the inputs in a fixed order: both dates, then a non-null branch list, then at
        /// least one ticked branch, then a non-null product, then a product Id above zero. Each
        /// failed check shows its own message and stops. When all checks pass, the reply is parsed
        /// into rows, filtered by conditions, grouped, run through the formula, given running
        /// balances and bound to the grid. balance is then read from the last row and the footer is
        /// refreshed.
        /// </summary>
        private void btnViewClick()
        {
            // totalsum is zeroed first so the footer after this view shows balance rather than an
            // earlier filter total.
            totalsum = 0;
            // The check uses the summary data's yyyyMMdd strings, but the message branch at the
            // end looks at the date pickers to decide which date is missing.
            if (!string.IsNullOrEmpty(_viewModel._summaryData.FromDateAsyyyyMMdd) && !string.IsNullOrEmpty(_viewModel._summaryData.ToDateAsyyyyMMdd))
            {
                if (_viewModel.ComboCheckBoxBranchList != null)
                {
                    List<ReportSelectionCommonMstData> selectedBranchList = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
                    if (selectedBranchList != null && selectedBranchList.Count > 0)
                    {
                        if (_viewModel._summaryData.Product != null)
                        {
                            if (_viewModel._summaryData.Product.Id > 0)//mandatory to select product
                            {
                                XElement xeleFilter = GetReportFilterXElementForProductAttributes();
                                // When the first checkbox entry is ticked, every branch in
                                // BranchList is sent instead of only the ticked entries. Example:
                                // with branches 3 and 7 in BranchList and entry 0 ticked, two
                                // OptionsData elements with BranchId 3 and 7 are added after the
                                // attribute filters.
                                if (_viewModel.ComboCheckBoxBranchList[0].Selected)
                                {
                                    foreach (var item in _viewModel.BranchList)
                                    {
                                        xeleFilter.Add(new XElement("OptionsData", new XAttribute("BranchId", item.Id)));
                                    }
                                }
                                else
                                {
                                    foreach (var item in selectedBranchList)
                                    {
                                        xeleFilter.Add(new XElement("OptionsData", new XAttribute("BranchId", item.Id)));
                                    }
                                }

                                // A null or empty reply clears the whole report through
                                // ClearReportData; any other reply must parse as XML.
                                string resultXmlStr = dch.GetResultFromDataBase(SPName.RptStockLedgerWithAttributes.ToString(), xeleFilter, TransType.Report.ToString());
                                if (!string.IsNullOrEmpty(resultXmlStr))
                                {
                                    XElement resultXEle = XElement.Parse(resultXmlStr);
                                    // Rows are built with FormulaEle first, and then narrowed by
                                    // conditionsList only when saved conditions exist.
                                    var dataSource = _viewModel.GetReportDataList(resultXEle, FormulaEle);

                                    if (conditionsList.Count > 0)
                                    {
                                        dataSource = gbh.GetConditionsDataList(dataSource, conditionsList).Cast<StockLedgerData>().ToList();
                                    }
                                    // Grouping needs a non-empty valuesList, while keysList may be
                                    // empty. The grouped result is cast back to StockLedgerData,
                                    // so the grouping call must return items of that type.
                                    if (keysList != null && valuesList != null && valuesList.Count > 0)
                                    {
                                        dataSource = gbh.GroupingTheGivenListByUsingKeysAndValues(dataSource, keysList, valuesList, new StockLedgerData()).Cast<StockLedgerData>().ToList();
                                    }

                                    if (FormulaEle != null)
                                    {
                                        // ToList forces the lazy Select to run, which is what
                                        // applies the formula to every row in place. Without it no
                                        // row would be evaluated.
                                        dataSource.Select(x => { ch.GetFormulaXeleData(x, FormulaEle); return x; }).ToList();
                                    }
                                    classList = dataSource;
                                    // UpdateBalances supplies the list that is bound to the grid
                                    // and kept in classList.
                                    classList = _viewModel.UpdateBalances(dataSource);
                                    dynamicReport.dgReport.ItemsSource = null;
                                    dynamicReport.dgReport.ItemsSource = classList;

                                    int length = classList.Count;
                                    // balance comes from the display text of column in the last
                                    // row, so it reflects the row order after grouping and
                                    // UpdateBalances. Example: if the last of 12 rows shows
                                    // 125.50, balance becomes 125.50, and the footer shows 125.50
                                    // because totalsum is 0. The text must convert to a decimal.
                                    if (column != null && !string.IsNullOrEmpty(column) && length > 0)
                                    {
                                        balance = Convert.ToDecimal(dynamicReport.dgReport.GetCellDisplayTextByListIndex(length - 1, column));
                                    }
                                    dynamicReport.dgReport.UpdateTotalSummary();

                                    // An empty row list leaves the grid with no ItemsSource.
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
                                msh.MessageBox(MessageType.Information, "Please Select Product.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please Select Product.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please Select Branch.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select Branch.");
                }
            }
            else
            {
                // Reached when either date string is empty. If both pickers are empty, both dates
                // are requested. If only a From date is set, To is requested; otherwise From is
                // requested.
                if (!dpFromDate.SelectedDate.HasValue && !dpToDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date and To Date.");
                }
                else if (dpFromDate.SelectedDate.HasValue)
                {
                    msh.MessageBox(MessageType.Information, "Please Select To Date.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Select From Date.");
                }
                
            }
        }

        /// <summary>
        /// Passes the grid and the built-in column layout to the layout-saving call and returns
        /// true whatever that call does.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            configHelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }
        #region Reports Interface

        public int ReportOptions()
        {
            return 1;//just show the left option reports only
        }

        public bool ViewReport()
        {
            return true;
        }

        /// <summary>
        /// Opens print design in AutoPrint mode with three new, empty StockLedgerData objects as
        /// its data arguments.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId, PrintMode.AutoPrint.ToString());
            pdh.PrintDesignProcess(new StockLedgerData(), new StockLedgerData(), new StockLedgerData(), PrintMode.AutoPrint.ToString());
        }

        /// <summary>
        /// Printing passes both the built-in layout and configColumnsListXEle, which stays null
        /// unless the saved configuration had StandardColumns, plus the summary data and spOptions.
        /// </summary>
        public bool PrintReport()
        {
            return ch.PrintMechanismForDevExpressReports(_menuItemId, this, this.dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Advanced print takes the same layouts and search panel as PrintReport but without
        /// FormulaEle.
        /// </summary>
        public bool AdvPrintReport()
        {
            return ch.AdvancedPrintMechanismForDevExpressReports(_menuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Export passes the grid, the view model's summaryDataSource, the built-in layout,
        /// FormulaEle and the menu item name, together with the summary data and search panel.
        /// </summary>
        public string ExportReport()
        {
            return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(this.dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Builds the export with the same arguments as ExportReport, plus the menu item id, and
        /// emails the resulting file.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_menuItemId, this.dynamicReport.dgReport, _viewModel.summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
        }

        #endregion Reports Interface

        /// <summary>
        /// Supplies the footer value: totalsum when it is non-zero, otherwise balance. After a view
        /// totalsum is 0, so the last row's balance shows. After a filter balance is 0, so the
        /// filtered total shows, or 0 when that total is 0.
        /// </summary>
        void dgReport_CustomSummary(object sender, CustomSummaryEventArgs e)
        {
            if (totalsum == decimal.Zero)
            {
                e.TotalValue = balance;
            }
            else
            {
                e.TotalValue = totalsum;
            }
        }

        public void ClearReport()
        {
            //this function usesd to clear the particular window datas when we are using old tab
            ClearReportData();
        }

        /// <summary>
        /// Resets the search panel and grid. A new view model is created and bound to spOptions,
        /// the product selection is reset and the grid is unbound. The branch combo's text and
        /// source are cleared before a new checkbox list, built from a fresh BranchList, is
        /// assigned. classList is emptied in place.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new StockLedgerViewModel();
            spOptions.DataContext = _viewModel._summaryData;
            comboProduct.SelectedValue = new PartyMstData();
            dynamicReport.dgReport.ItemsSource = null;
            comboBranch.Text = string.Empty;
            comboBranch.ItemsSource = null;
            _viewModel.BranchList = ch.GetUserWiseTotalBranchesListInCommonMstDataFormat();
            _viewModel.ComboCheckBoxBranchList = _viewModel.GetComboCheckBoxBranchList();
            comboBranch.ItemsSource = _viewModel.ComboCheckBoxBranchList;
            classList.Clear();
        }

        /// <summary>
        /// Used when a view returns no rows; it only unbinds the grid.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// Typing in the product combo searches masters of the Product and CaratageCustomization
        /// types against the inventory-only product list.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<int> lstMstTypeId = new List<int>();
            lstMstTypeId.Add(Convert.ToInt32(MstTypeId.Product));
            lstMstTypeId.Add(Convert.ToInt32(MstTypeId.CaratageCustomization));

            ch.comboCommonMstPreviewTextInput(lstMstTypeId, sender as ComboBox, e, _viewModel.ProductsListOnlyInventory, MasterType.OnlyInventory);
        }

        /// <summary>
        /// Key handling for the product combo uses the same two type ids, list and master type as
        /// the text handler, with 0 as the last argument.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<int> lstMstTypeId = new List<int>();
            lstMstTypeId.Add(Convert.ToInt32(MstTypeId.Product));
            lstMstTypeId.Add(Convert.ToInt32(MstTypeId.CaratageCustomization));

            ch.ComboMastersPreviewKeyDown(lstMstTypeId, sender as ComboBox, e, _viewModel.ProductsListOnlyInventory, MasterType.OnlyInventory, 0);
        }

        /// <summary>
        /// Pivot and chart both use the built-in layout merged with the user's required columns,
        /// not the saved StandardColumns.
        /// </summary>
        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        /// <summary>
        /// Sends the same arguments as the pivot call, plus a new, empty StockLedgerData.
        /// </summary>
        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), this.dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new StockLedgerData());
        }

        #region New Product ComboCheckBox Control Adding

        /// <summary>
        /// Search-panel product combo: text input is matched against the inventory product list
        /// using the Inward master type.
        /// </summary>
        private void comboSPProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductsListOnlyInventory,MasterType.Inward, 0);
        }

        /// <summary>
        /// Key handling for the search-panel product combo uses the same list and master type as
        /// its text handler.
        /// </summary>
        private void comboSPProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductsListOnlyInventory, MasterType.Inward, 0);
        }

        /// <summary>
        /// Sub-category text input searches the view model's SubCategoryList with the Inward master
        /// type.
        /// </summary>
        private void comboSPSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.ProdSubCategory, sender as ComboBox, e, _viewModel.SubCategoryList, MasterType.Inward, 0);

        }

        private void comboSPSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.ProdSubCategory, sender as ComboBox, e, _viewModel.SubCategoryList, MasterType.Inward, 0);
        }

        /// <summary>
        /// Category text input searches CategoryList; the key handler below uses the same list.
        /// </summary>
        private void comboSPCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.ProdCategory, sender as ComboBox, e, _viewModel.CategoryList, MasterType.Inward, 0);
        }

        private void comboSPCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.ProdCategory, sender as ComboBox, e, _viewModel.CategoryList, MasterType.Inward, 0);
        }

        /// <summary>
        /// Brand text input searches BrandList; the key handler below uses the same list.
        /// </summary>
        private void comboSPBrand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.ProdBrand, sender as ComboBox, e, _viewModel.BrandList, MasterType.Inward, 0);
        }

        private void comboSPBrand_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.ProdBrand, sender as ComboBox, e, _viewModel.BrandList, MasterType.Inward, 0);
        }

        /// <summary>
        /// Fills the category combo when it loads, unless ProductComboBox.accoountWindowOpened is
        /// set. The combo's DataContext must be a StockLedgerData, or nothing happens. When its
        /// HCategory has Id 0, the GetTop50MastersFromDataBase result is passed; otherwise an empty
        /// list is passed. The current Category value and CategoryList are passed along with it.
        /// </summary>
        private void comboSPCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboSPProduct = sender as ComboBox;
            if (comboSPProduct != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    StockLedgerData tag = comboSPProduct.DataContext as StockLedgerData;
                    if (tag != null)
                    {
                        List<CommonMstData> newItemsList = new List<CommonMstData>();
                        if (tag.HCategory.Id == 0)
                        {
                            newItemsList = lh.GetTop50MastersFromDataBase(MstTypeId.ProdCategory, MasterType.Inward);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboSPProduct, tag.Category, _viewModel.CategoryList, newItemsList);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as comboSPCategory_Loaded for sub-categories: the top-50 list is fetched
        /// only when HSubCategory has Id 0, and SubCategory and SubCategoryList are passed on.
        /// </summary>
        private void comboSPSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboSPProduct = sender as ComboBox;
            if (comboSPProduct != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    StockLedgerData tag = comboSPProduct.DataContext as StockLedgerData;
                    if (tag != null)
                    {
                        List<CommonMstData> newItemsList = new List<CommonMstData>();
                        if (tag.HSubCategory.Id == 0)
                        {
                            newItemsList = lh.GetTop50MastersFromDataBase(MstTypeId.ProdSubCategory, MasterType.Inward);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboSPProduct, tag.SubCategory, _viewModel.SubCategoryList, newItemsList);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for brands: the top-50 list is fetched only when HBrand has Id 0, and Brand
        /// and BrandList are passed on.
        /// </summary>
        private void comboSPBrand_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboSPProduct = sender as ComboBox;
            if (comboSPProduct != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    StockLedgerData tag = comboSPProduct.DataContext as StockLedgerData;
                    if (tag != null)
                    {
                        List<CommonMstData> newItemsList = new List<CommonMstData>();
                        if (tag.HBrand.Id == 0)
                        {
                            newItemsList = lh.GetTop50MastersFromDataBase(MstTypeId.ProdBrand, MasterType.Inward);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboSPProduct, tag.Brand, _viewModel.BrandList, newItemsList);
                    }
                }
            }
        }

        #endregion New Product ComboCheckBox Control Adding

        #region Color Configuration 

        /// <summary>
        /// Color text input searches ColorList with the Inward master type; the key handler below
        /// uses the same list.
        /// </summary>
        private void comboSPColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.ProdColor, sender as ComboBox, e, _viewModel.ColorList, MasterType.Inward, 0);
        }

        private void comboSPColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.ProdColor, sender as ComboBox, e, _viewModel.ColorList, MasterType.Inward, 0);
        }

        /// <summary>
        /// Same loaded pattern for colors: the top-50 list is fetched only when HColor has Id 0,
        /// and Color and ColorList are passed on.
        /// </summary>
        private void comboSPColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboSPProduct = sender as ComboBox;
            if (comboSPProduct != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    StockLedgerData tag = comboSPProduct.DataContext as StockLedgerData;
                    if (tag != null)
                    {
                        List<CommonMstData> newItemsList = new List<CommonMstData>();
                        if (tag.HColor.Id == 0)
                        {
                            newItemsList = lh.GetTop50MastersFromDataBase(MstTypeId.ProdColor, MasterType.Inward);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboSPProduct, tag.Color, _viewModel.ColorList, newItemsList);
                    }
                }
            }
        }

        #endregion

        #region Size configuration

        /// <summary>
        /// Same loaded pattern for sizes: the top-50 list is fetched only when HSize has Id 0, and
        /// Size and SizeList are passed on.
        /// </summary>
        private void comboSPSize_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboSPProduct = sender as ComboBox;
            if (comboSPProduct != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    StockLedgerData tag = comboSPProduct.DataContext as StockLedgerData;
                    if (tag != null)
                    {
                        List<CommonMstData> newItemsList = new List<CommonMstData>();
                        if (tag.HSize.Id == 0)
                        {
                            newItemsList = lh.GetTop50MastersFromDataBase(MstTypeId.ProdSize, MasterType.Inward);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboSPProduct, tag.Size, _viewModel.SizeList, newItemsList);
                    }
                }
            }
        }

        /// <summary>
        /// Size key handling and text input both use SizeList with the Inward master type.
        /// </summary>
        private void comboSPSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.ProdSize, sender as ComboBox, e, _viewModel.SizeList, MasterType.Inward, 0);
        }

        private void comboSPSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.ProdSize, sender as ComboBox, e, _viewModel.SizeList, MasterType.Inward, 0);
        }

        #endregion
    }
}
