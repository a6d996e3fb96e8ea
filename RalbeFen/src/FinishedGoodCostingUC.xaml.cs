/*
 * Builds a finished-good costing report from the checked finished-good groups, a tax class and a
 * price list. DoFetchProcess fetches the goods of each group and makes one row per ingredient, ad
 * hoc cost and group-level non-BOM entry, pricing each row through GetProductsRate.
 * GetFinalDataList then turns these rows into one row per finished good, with raw-material,
 * packing and group cost columns, a basic price, duties and VAT. The grid's columns come from the
 * saved configuration read in ApplyingConfiguration, or from the built-in list in
 * GetColumnXElementList. The IReport members pass the current rows, FormulaEle and the bound
 * _viewModel._summaryData on to ConfigurationHelper for printing, export, e-mail, pivot and chart.
 * ClearReportData swaps in a new view model, so spOptions must be rebound to its summary data
 * after every swap.
 */
using PrivoLia.ProductionModels;
using GarlaRex;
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
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for FinishedGoodCostingUC.xaml
    /// </summary>
    public partial class FinishedGoodCostingUC : UserControl, IReport
    {
        private LandevelMenuItemData _fmData;
        private ProductionSalesReportViewModel _viewModel;
        private Dictionary<string, string> filterDict;
        /// <summary>
        /// Rows currently bound to the grid. ExportReport and EmailReport test it for emptiness, a
        /// price-list change resets it, and ClearReportData empties it in place.
        /// </summary>
        private List<ProductionSalesReportData> classList;
        private ConfigurationHelper ch;
        /// <summary>
        /// FormulaColumn element from the saved configuration. It is set only when that element has
        /// children, so it stays null otherwise and is passed on as null.
        /// </summary>
        private XElement FormulaEle;
        /// <summary>
        /// Group-by keys and values read from the GroupByData section of the saved configuration by
        /// ApplyingConfiguration.
        /// </summary>
        private List<string> keysList;
        private List<string> valuesList;
        /// <summary>
        /// Conditions read from the saved configuration by ReportConfigGroupByHelper.
        /// </summary>
        private List<ReportConfigConditionsData> conditionsList;
        /// <summary>
        /// StandardColumns element of the saved configuration, handed to the print routines. It
        /// stays null when there is no saved configuration or it has no StandardColumns child.
        /// </summary>
        private XElement configColumnsListXEle;
        private ReportConfigGroupByHelper gbh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Columns the user asked for on this menu item. ApplyingConfiguration needs it, so it must
        /// be loaded before that call in the constructor.
        /// </summary>
        private List<XElement> userRequiredColumnsList;
        private DataConnHelper dch;
        private ListHelper lh;
        private MSGHelper msh;
        private string editedVoucherSeries = string.Empty;
        private string _voucherSeries = string.Empty;

        /// <summary>
        /// Sets up the helpers and the view model, loads the required columns, then applies the
        /// configuration and fills the combos. The order matters because ApplyingConfiguration
        /// reads userRequiredColumnsList.
        /// </summary>
        public FinishedGoodCostingUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();           
            _fmData = fmData;
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            lh = new ListHelper();
            _viewModel = new ProductionSalesReportViewModel();
            classList = new List<ProductionSalesReportData>();
            spOptions.DataContext = _viewModel._summaryData;
            filterDict = new Dictionary<string, string>();
            keysList = new List<string>();
            valuesList = new List<string>();
            conditionsList = new List<ReportConfigConditionsData>();
            ch = new ConfigurationHelper();
            gbh = new ReportConfigGroupByHelper();            
            msh = default(MSGHelper);
            userRequiredColumnsList = ch.GetUserRequiredColumnsList(_fmData);
            // Clears the session-wide report element before this report reads its own
            // configuration.
            LoginUserSession.reportXElement = null;
            ApplyingConfiguration();
            AssingComboBoxItemsSources();
            spOptions.DataContext = _viewModel._summaryData;
            // The price-list handler is attached only after AssingComboBoxItemsSources has set the
            // combo's ItemsSource, so that setup cannot run it.
            comboPriceList.SelectionChanged += comboPriceList_SelectionChanged;
            this.Loaded += FinishedGoodCostingUC_Loaded;
            // The menu item data travels with the report control through its Tag.
            dynamicReport.Tag = _fmData;
        }

        /// <summary>
        /// Rates are looked up per price list in GetProductsRate, so any gross amounts already
        /// shown no longer match after a change. The grid is unbound, classList becomes a new empty
        /// list, and the summary and total row are recomputed over that empty list.
        /// </summary>
        private void comboPriceList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dynamicReport.dgReport.ItemsSource = null;
            classList = new List<ProductionSalesReportData>();
            _viewModel.SummaryData(classList, GetColumnXElementList(), FormulaEle);
            dynamicReport.dgReport.UpdateTotalSummary();
        }

        private void FinishedGoodCostingUC_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Loads the price lists, the finished-good groups and the tax classes into their combos.
        /// The groups are wrapped as checkbox items, whose Selected flag DoFetchProcess later
        /// reads. ClearReportData repeats the same loading after it replaces the view model.
        /// </summary>
        public void AssingComboBoxItemsSources()
        {
            _viewModel.PriceListList = new ListHelper().GetCommonMstDataList(MstTypeId.PMT_PRICELIST);
            comboPriceList.ItemsSource = _viewModel.PriceListList;

            List<int> mstTypeIdList = new List<int>();
            mstTypeIdList.Add(Convert.ToInt32(MstTypeId.PMT_FINISHEDGOODS_GROUP));
            _viewModel.ProductGroupsList = new ListHelper().GetTop50MastersFromDataBase(mstTypeIdList, MasterType.Products);
            _viewModel.ComboCheckBoxPGroupsList = _viewModel.GetComboCheckBoxProductGroupsList();
            comboFGGroup.ItemsSource = _viewModel.ComboCheckBoxPGroupsList;

            _viewModel.TaxClassList = new ListHelper().GetCommonMstDataList(MstTypeId.PMT_TAXCLASS);
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
        }
        /// <summary>
        /// Creates only the configuration helper. InitializeComponent is not called and every other
        /// field keeps its default value, so only members that need nothing but ch can run on an
        /// instance made this way.
        /// </summary>
        public FinishedGoodCostingUC()
        {
            ch = new ConfigurationHelper();
        }
        private void dgReport_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Shows a one-based row number in the row header: index 0 becomes "1", index 9 becomes
            // "10".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Reads the saved configuration for this menu item and walks its child elements by name.
        /// If that configuration is null or has no children, the built-in columns are used. If it
        /// has children but no StandardColumns child, AddDataGridColumns is never called.
        /// </summary>
        private void ApplyingConfiguration()
        {

            XElement xEle = ch.GetConfigurationData(_fmData, _fmData.MenuItemId);
            if (xEle != null && xEle.HasElements)
            {
                foreach (XElement element in xEle.Elements())
                {
                    if (element.Name.ToString().Equals("StandardColumns"))
                    {
                        XElement columnsxele = xEle.Element("StandardColumns");
                        configColumnsListXEle = columnsxele;
                        if (columnsxele != null && columnsxele.HasElements)
                        {
                            // Saved columns are merged with the user's required columns before
                            // they are added to the grid.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, columnsxele.Elements().ToList()));
                        }
                        else
                        {
                            // A StandardColumns element with no children falls back to the
                            // built-in list. The first Elements() reaches StandardColumns and the
                            // second reaches its Column elements.
                            dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));                            
                        }
                    }
                    else if (element.Name.ToString().Equals("FormulaColumn"))
                    {
                        XElement formuaEle = xEle.Element("FormulaColumn");
                        if (formuaEle != null && formuaEle.HasElements)
                        {
                            FormulaEle = formuaEle;
                        }
                    }
                    else if (element.Name.ToString().Equals("GroupByData"))
                    {
                        // Only GroupByKeys and GroupByValues children are read. Any other child of
                        // GroupByData is ignored.
                        foreach (XElement grEle in element.Elements())
                        {
                            if (grEle.Name.ToString().Equals("GroupByKeys"))
                            {
                                keysList = gbh.GetKeysList(grEle);
                            }
                            else if (grEle.Name.ToString().Equals("GroupByValues"))
                            {
                                valuesList = gbh.GetValuesList(grEle);
                            }
                        }
                    }
                    else if (element.Name.ToString().Equals("Conditions"))
                    {
                        conditionsList = gbh.GetConditionsDataList(element);
                    }
                }
            }
            else
            {
                dynamicReport.AddDataGridColumns(ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()));
            }
        }

        /// <summary>
        /// Parses the built-in column layout again on every call, so each caller gets its own tree.
        /// The root is ReportConfigurationData, which is why callers use .Elements().Elements() to
        /// reach the 33 Column elements, numbered RNo 0 to 32. Every Binding matches a property
        /// that GetFinalDataList fills, while ColumnName is the header text and can differ, as with
        /// Binding TotalTaxes shown as Total Duties. ProductGroup, Product and BasicPrice have
        /// Total, GroupSum and TotalSum set to 0. Every other column sets all three to 1.
        /// </summary>
        public XElement GetColumnXElementList()
        {
            
            string data = "<ReportConfigurationData>" +
                                            "<StandardColumns>" +
                                              "<Column RNo='0' Binding='ProductGroup' ColumnName='Product Group' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
                                              "<Column RNo='1' Binding='Product' ColumnName='Finished Good' Caption='' DataType='Text' Width='150' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
                                              "<Column RNo='2' Binding='Weight' ColumnName='Weight' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='3' Binding='RM1Cost' ColumnName='RM1 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='4' Binding='RM2Cost' ColumnName='RM2 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='5' Binding='RM3Cost' ColumnName='RM3 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='6' Binding='RM4Cost' ColumnName='RM4 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='7' Binding='RM5Cost' ColumnName='RM5 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='8' Binding='RM6Cost' ColumnName='RM6 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='9' Binding='RM7Cost' ColumnName='RM7 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='10' Binding='RM8Cost' ColumnName='RM8 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='11' Binding='MBCost' ColumnName='MB Cost' Caption='' DataType='Qty'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='12' Binding='PM1Cost' ColumnName='PM1 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='13' Binding='PM2Cost' ColumnName='PM2 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='14' Binding='PM3Cost' ColumnName='PM3 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='15' Binding='PM4Cost' ColumnName='PM4 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='16' Binding='PM5Cost' ColumnName='PM5 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='17' Binding='PM6Cost' ColumnName='PM6 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='18' Binding='PM7Cost' ColumnName='PM7 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='19' Binding='PM8Cost' ColumnName='PM8 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='20' Binding='GB1Cost' ColumnName='GB1 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='21' Binding='GB2Cost' ColumnName='GB2 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='22' Binding='GB3Cost' ColumnName='GB3 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='23' Binding='GB4Cost' ColumnName='GB4 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='24' Binding='GB5Cost' ColumnName='GB5 Cost' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='2' />" +
                                              "<Column RNo='25' Binding='BasicPrice' ColumnName='Basic Price' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='26' Binding='BED' ColumnName='BED' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='27' Binding='EDM' ColumnName='MAC' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='28' Binding='EdCess' ColumnName='EdCess' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='29' Binding='SHEdCess' ColumnName='SHEdCess' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='30' Binding='TotalTaxes' ColumnName='Total Duties' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='31' Binding='VAT' ColumnName='VAT' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
                                              "<Column RNo='32' Binding='Total' ColumnName='Total' Caption='' DataType='Rate'  Width='100' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0'  PivotType='2' />" +
                                            "</StandardColumns>" +
                                          "</ReportConfigurationData>";
            return XElement.Parse(data);
        }

        /// <summary>
        /// View runs the whole fetch and build.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
           DoFetchProcess();
        }

        /// <summary>
        /// Checks the selections, then builds per-component rows for each finished good in the
        /// checked groups. It fetches the BOM lists and passes everything to GetFinalDataList,
        /// whose result becomes the grid source. Only the first missing selection is reported, in
        /// this order: group, tax class, price list.
        /// </summary>
        private void DoFetchProcess()
        {
            // ToList never returns null, so an empty selection shows up as Count 0 and the error
            // branch runs.
            List<ReportSelectionCommonMstData> filterList = _viewModel.ComboCheckBoxPGroupsList.Where(x => x.Selected == true).ToList();
            if (filterList != null && filterList.Count() > 0 && _viewModel._summaryData.TaxClassList.Id > 0
                && _viewModel._summaryData.PriceListList.Id > 0)
            {
                List<CommonMstData> finishedGoodsList = new List<CommonMstData>();
                foreach (ReportSelectionCommonMstData data in filterList)
                {
                    // Goods are appended one checked group at a time, so goods of the same group
                    // sit next to each other in finishedGoodsList.
                    finishedGoodsList.AddRange(new ListHelper().GetTop50SearchFinishedGoodsListBasedOnParentId(Convert.ToInt32(MstTypeId.PMT_FINISHEDGOODS_GROUP), "%", data.Id.ToString()));
                }
                if (finishedGoodsList != null && finishedGoodsList.Count > 0)
                {
                    List<ProductionSalesReportData> FunctionalNotes = new List<ProductionSalesReportData>();                   
                    string fGGroup = String.Empty;
                    List<ProductionSalesReportData> nonBomList = new List<ProductionSalesReportData>();
                    foreach (CommonMstData data in finishedGoodsList)
                    {
                        // The group-level non-BOM list is fetched again only when the group name
                        // differs from the previous good's. Consecutive goods of one group share a
                        // single fetch. Example: goods A1, A2, B1 make two fetches, one for A and
                        // one for B.
                        if (fGGroup != data.Group.Name)
                        {
                            fGGroup = data.Group.Name;
                            XElement nonItemsFilterXEle = _viewModel.GetServiceReportFilterXElement(_viewModel._summaryData.FromDateAsyyyyMMdd, data.Group.Id);
                            nonBomList = dch.GetReportDataList(SPName.PR_INVT_PRODUCTIONSALES.ToString(), nonItemsFilterXEle, TransType.NEXGFINISHEDGOODCOSTING.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();
                        }

                        List<ItemIngradientsData> ingradientsList = new MasterPropertiesHelper().GetMstIngradientsDataByGivenId(data.Id);                       
                        List<ItemAdhocCostData> adhocCostList = new MasterPropertiesHelper().GetMstAdhocCostDataByGivenId(data.Id);
                        MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Id);
                        if (ingradientsList != null && ingradientsList.Count > 0)
                        {
                            decimal totalPercentage = 0;
                            // Only non-master-batch percentages are summed, so master-batch
                            // ingredients do not dilute the weight shares below.
                            totalPercentage = ingradientsList.Where(x => x.IsMasterBatch.Equals(0)).Sum(x => x.Percentage);
                            foreach (ItemIngradientsData ingData in ingradientsList)
                            {
                                ProductionSalesReportData fnData = new ProductionSalesReportData();
                                fnData.ProductGroup = data.Group.Name;
                                fnData.Product = data.Name;
                                fnData.RawMaterialId = data.Id;
                                fnData.Weight = baseUnitData.Weight;
                                fnData.RawMaterial = ingData.Ingradient.Name;
                                // Each ingredient is priced in its own base unit, which
                                // GetProductsRate uses to match a rate row.
                                MstBaseUnitData bUnitdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(ingData.Ingradient.Id);
                                fnData.Rate = GetProductsRate(ingData.Ingradient.Id, bUnitdata.BaseUnit.Id);
                                fnData.Unit = bUnitdata.BaseUnit.Name;
                                if (ingData.IsMasterBatch == 0)
                                {
                                    // A non-master-batch ingredient gets a share of the good's
                                    // weight in proportion to its percentage. Example: weight 10
                                    // with percentages 30 and 20 gives a total of 50, so
                                    // quantities of 6 and 4. Percentages 60 and 40 give the same
                                    // result.
                                    if (totalPercentage > 0 && ingData.Percentage > 0)
                                    {
                                        fnData.Qty = ingData.Percentage * baseUnitData.Weight / totalPercentage;
                                    }
                                    // An ingredient with no percentage uses its fixed quantity
                                    // instead.
                                    if(ingData.Percentage==0)
                                    {
                                        fnData.Qty = ingData.Qty;
                                    }
                                }
                                else
                                {
                                    // A master-batch ingredient is costed on the full weight of
                                    // the good.
                                    fnData.Qty = baseUnitData.Weight;
                                }
                                // Gross is quantity times rate. Example: quantity 6 at rate 12.5
                                // gives 75. GetFinalDataList uses this value for the RM, MB and PM
                                // columns.
                                fnData.Gross = fnData.Qty * fnData.Rate;
                                FunctionalNotes.Add(fnData);
                            }
                        }
                        if (adhocCostList != null && adhocCostList.Count > 0)
                        {
                            foreach (ItemAdhocCostData adhoccostData in adhocCostList)
                            {
                                // Ad hoc rows set Component and not RawMaterial, which sends them
                                // to the PM columns in GetFinalDataList.
                                ProductionSalesReportData fnData = new ProductionSalesReportData();
                                fnData.ProductGroup = data.Group.Name;
                                fnData.Product = data.Name;
                                fnData.RawMaterialId = data.Id;
                                fnData.Weight = baseUnitData.Weight;
                                fnData.Component = adhoccostData.Component.Name;
                                MstBaseUnitData bUnitdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(adhoccostData.Component.Id);
                                fnData.Rate = GetProductsRate(adhoccostData.Component.Id, bUnitdata.BaseUnit.Id);                           
                                // CalcOnUnit 1 uses the cost as a flat quantity. Any other value
                                // scales it by weight, so a cost of 2 on weight 10 gives a
                                // quantity of 20, which is then multiplied by the component's
                                // rate.
                                if(adhoccostData.CalcOnUnit==1)
                                {
                                    fnData.Qty = adhoccostData.Cost;
                                }
                                else
                                {
                                    fnData.Qty = adhoccostData.Cost * baseUnitData.Weight;
                                }                                
                                fnData.Gross = fnData.Qty * fnData.Rate;
                                FunctionalNotes.Add(fnData);
                            }
                        }
                        if (nonBomList != null && nonBomList.Count > 0)
                        {
                            // Non-BOM entries carry only RawMaterial and Rate, with no Qty or
                            // Gross. GetFinalDataList therefore fills the GB columns from Rate.
                            foreach (ProductionSalesReportData vData in nonBomList)
                            {
                                ProductionSalesReportData fnData = new ProductionSalesReportData();
                                fnData.ProductGroup = data.Group.Name;
                                fnData.Product = data.Name;
                                fnData.RawMaterialId = data.Id;
                                fnData.Weight = baseUnitData.Weight;
                                fnData.RawMaterial = vData.Product;                               
                                // A non-master-batch entry's rate is scaled by the good's weight:
                                // rate 5 on weight 10 becomes 50. A master-batch entry keeps its
                                // own rate.
                                if (vData.IsMasterBatch == 0)
                                {
                                    fnData.Rate = vData.Rate * baseUnitData.Weight;
                                }
                                else
                                {
                                    fnData.Rate = vData.Rate;
                                }
                                FunctionalNotes.Add(fnData);
                            }
                        }
                    }
                    // Two BOM lists are fetched, with filter flags 1 and 0. The ad hoc cost list
                    // reuses the flag-0 filter with a different transaction type.
                    XElement filterXEle = _viewModel.GetBOMReportFilterXElement(1);
                    List<ProductionSalesReportData> newBomList = dch.GetReportDataList(SPName.PR_PROD_BOMREPORT.ToString(), filterXEle, TransType.BillofMaterialMst.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();
                    filterXEle = _viewModel.GetBOMReportFilterXElement(0);
                    List<ProductionSalesReportData> noBomList = dch.GetReportDataList(SPName.PR_PROD_BOMREPORT.ToString(), filterXEle, TransType.BillofMaterialMst.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();
                    List<ProductionSalesReportData> adhocList = dch.GetReportDataList(SPName.PR_PROD_BOMREPORT.ToString(), filterXEle, TransType.BOMAdHocCost.ToString(), new ProductionSalesReportData()).Cast<ProductionSalesReportData>().ToList();
                    // Rows are built only when component rows exist and all three BOM lists came
                    // back. Otherwise the whole form is reset through ClearReportData.
                    if (FunctionalNotes != null && FunctionalNotes.Count > 0 && adhocList!=null
                        && noBomList!=null && newBomList!=null)
                    {
                        // Arguments bind by position. The flag-0 list becomes the parameter named
                        // newBomList, which drives the RM and MB columns. The flag-1 list becomes
                        // the parameter named nonBomList, which drives the GB columns.
                        FunctionalNotes = GetFinalDataList(FunctionalNotes, noBomList, adhocList, newBomList);
                        _viewModel._reportDataSource = FunctionalNotes;
                        classList = FunctionalNotes;
                        // The grid is unbound before the new list is assigned, so it rebinds to
                        // the new rows.
                        dynamicReport.dgReport.ItemsSource = null;
                        dynamicReport.dgReport.ItemsSource = classList;
                        // An empty result leaves the grid unbound.
                        if (classList.Count == 0)
                        {
                            ClearandAddNewRowForReportDataGrid();
                        }
                    }
                    else { ClearReportData(); }
                }
                else {
                    msh.MessageBox(MessageType.Error,"There are no Finished Goods for the Group "+ _viewModel._summaryData.ProductsGroup.Name);
                    ClearandAddNewRowForReportDataGrid();
                }
            }
            else
            { 

                // Reached when any of the three selections is missing. Only the first missing one
                // produces a message.
                if (filterList.Count() == 0)
                {
                    msh.MessageBox(MessageType.Error, "Please Select Finished Good Group(s).");
                }
                else if (_viewModel._summaryData.TaxClassList.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "Please Select Tax Class.");

                }
                else if (_viewModel._summaryData.PriceListList.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "Please Select Price List.");

                }
            }
        }

        /// <summary>
        /// Returns 0 when no price list is chosen, and also when rates from the product master are
        /// turned off, because rateList then stays empty. Otherwise it picks the latest rate
        /// effective on or before FromDate for the chosen price list and the given unit. Example:
        /// rates effective from day 5 at 10 and from day 20 at 12, with FromDate on day 10, gives
        /// 10. A rate with a different unit or price list is never used, and 0 is returned.
        /// </summary>
        public decimal GetProductsRate(long productId, long unitId)
        {
            decimal rate = 0;
       
            if (_viewModel._summaryData.PriceListList.Id>0)
            {
                List<ItemRatesData> rateList = new List<ItemRatesData>();
                if (!LoginUserOptions.DoNotFetchRatesFromProductMst) rateList = new MasterPropertiesHelper().GetMstRatesDataByGivenId(productId);
                if (rateList.Count > 0)
                {
                    // Sorting by EffectiveFrom descending puts the most recent qualifying rate at
                    // index 0.
                    var filterXEle = from rd in rateList.OrderByDescending(rd => rd.EffectiveFrom) where rd.EffectiveFrom <= _viewModel._summaryData.FromDate && rd.PriceList.Id.Equals(_viewModel._summaryData.PriceListList.Id) && rd.Unit.Id.Equals(unitId) select rd;
                    List<ItemRatesData> effectiveRate = filterXEle.ToList();
                    if (effectiveRate.Count > 0)
                        rate = effectiveRate[0].Rate;
                }                
            }
            return rate;
        }
        /// <summary>
        /// Builds one costing row per finished good with its cost columns and duties.
        /// </summary>
        /// <returns></returns>
        public List<ProductionSalesReportData> GetFinalDataList(List<ProductionSalesReportData> filterList,
            List<ProductionSalesReportData> newBomList, List<ProductionSalesReportData> adhocList, List<ProductionSalesReportData> nonBomList)
        {
            // mbList keeps the entries whose IsMasterBatch is 0. Their order decides which RM
            // column each raw material fills.
            List<ProductionSalesReportData> finalList = new List<ProductionSalesReportData>();
            List<ProductionSalesReportData> mbList = newBomList.Where(x => x.IsMasterBatch.Equals(0)).ToList();
            // Rows are grouped by product name only, so goods with the same name in different
            // groups merge into one row that takes the first row's group.
            List<string> filterProductList = filterList.Select(x => x.Product).Distinct().ToList();
            if (filterProductList != null && filterProductList.Count() > 0)
            {
                foreach (string fgP in filterProductList)
                {
                    List<ProductionSalesReportData> fpList = filterList.Where(x => x.Product.Equals(fgP)).ToList();
                    if (fpList != null && fpList.Count() > 0)
                    {
                        ProductionSalesReportData finalData = new ProductionSalesReportData();
                        // Group, product, id and weight are the same on every row of a good, so
                        // they are copied from the first row.
                        finalData.ProductGroup = fpList[0].ProductGroup;
                        finalData.Product = fpList[0].Product;
                        finalData.RawMaterialId = fpList[0].RawMaterialId;
                        finalData.Weight = fpList[0].Weight;
                        foreach (ProductionSalesReportData data in fpList)
                        {
                            // Ingredient and non-BOM rows carry RawMaterial. Ad hoc rows carry
                            // only Component and reach the else branch below.
                            if (!string.IsNullOrEmpty(data.RawMaterial))
                            {
                                if (mbList != null && mbList.Count() > 0)
                                {
                                    // The position of a raw material in mbList selects its RM
                                    // column, from 1 to 8. Example: mbList [Resin, Filler] and a
                                    // Filler row with gross 30 gives RM2Cost 30. The value is
                                    // assigned, not added, so a later row with the same material
                                    // overwrites an earlier one. Materials not in the first eight
                                    // entries get no RM column.
                                    if (mbList[0].RawMaterial == data.RawMaterial) finalData.RM1Cost = data.Gross;
                                    else if (mbList.Count() > 1)
                                    {
                                        if (mbList[1].RawMaterial == data.RawMaterial) finalData.RM2Cost = data.Gross;
                                        else if (mbList.Count() > 2)
                                        {
                                            if (mbList[2].RawMaterial == data.RawMaterial) finalData.RM3Cost = data.Gross;
                                            else if (mbList.Count() > 3)
                                            {
                                                if (mbList[3].RawMaterial == data.RawMaterial) finalData.RM4Cost = data.Gross;
                                                else if (mbList.Count() > 4)
                                                {
                                                    if (mbList[4].RawMaterial == data.RawMaterial) finalData.RM5Cost = data.Gross;
                                                    else if (mbList.Count() > 5) {
                                                        if (mbList[5].RawMaterial == data.RawMaterial) finalData.RM6Cost = data.Gross;
                                                    else if (mbList.Count() > 6) {
                                                            if (mbList[6].RawMaterial == data.RawMaterial) finalData.RM7Cost = data.Gross;
                                                            else if (mbList.Count() > 7) { 
                                                                if (mbList[7].RawMaterial == data.RawMaterial) finalData.RM8Cost = data.Gross; 
                                                            } 
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    }
                                }

                                // MBCost adds up the gross of every row whose material appears as
                                // a master batch (IsMasterBatch 1) in the list passed as
                                // newBomList.
                                if (newBomList.Where(x => x.RawMaterial.Equals(data.RawMaterial) && x.IsMasterBatch.Equals(1)).Count() > 0)
                                {
                                    finalData.MBCost = data.Gross + finalData.MBCost;
                                }
                                // GB1 to GB5 follow the position of the material in the list
                                // passed as nonBomList and take Rate, because non-BOM rows have no
                                // Gross.
                                if (nonBomList != null && nonBomList.Count() > 0)
                                {
                                    if (nonBomList[0].RawMaterial == data.RawMaterial) finalData.GB1Cost = data.Rate;
                                    else if (nonBomList.Count() > 1)
                                    {
                                        if (nonBomList[1].RawMaterial == data.RawMaterial) finalData.GB2Cost = data.Rate;
                                        else if (nonBomList.Count() > 2)
                                        {
                                            if (nonBomList[2].RawMaterial == data.RawMaterial) finalData.GB3Cost = data.Rate;
                                            else if (nonBomList.Count() > 3)
                                            {
                                                if (nonBomList[3].RawMaterial == data.RawMaterial) finalData.GB4Cost = data.Rate;
                                                else if (nonBomList.Count() > 4)
                                                {
                                                    if (nonBomList[4].RawMaterial == data.RawMaterial) finalData.GB5Cost = data.Rate;                                                    
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                                if (adhocList.Count() > 0 && !string.IsNullOrEmpty(data.Component))
                            {
                                if (adhocList[0].Component == data.Component) finalData.PM1Cost = data.Gross;
                                else if (adhocList.Count() > 1)
                                {
                                    if (adhocList[1].Component == data.Component) finalData.PM2Cost = data.Gross;
                                    else if (adhocList.Count() > 2)
                                    {
                                        if (adhocList[2].Component == data.Component) finalData.PM3Cost = data.Gross;
                                        else if (adhocList.Count() > 3)
                                        {
                                            if (adhocList[3].Component == data.Component) finalData.PM4Cost = data.Gross;
                                            else if (adhocList.Count() > 4)
                                            {
                                                if (adhocList[4].Component == data.Component) finalData.PM5Cost = data.Gross;
                                                else if (adhocList.Count() > 5) {
                                                    if (adhocList[5].Component == data.Component) finalData.PM6Cost = data.Gross;
                                                    else if (adhocList.Count() > 6) {
                                                        if (adhocList[6].Component == data.Component) finalData.PM7Cost = data.Gross;
                                                        else if (adhocList.Count() > 7) { 
                                                            if (adhocList[7].Component == data.Component) finalData.PM8Cost = data.Gross; 
                                                        } 
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }                                
                            }
                        }
                        // The basic price sums the RM, PM and GB columns only. MBCost is shown on
                        // its own and is not added.
                        finalData.BasicPrice = finalData.RM1Cost + finalData.RM2Cost + finalData.RM3Cost + finalData.RM4Cost + finalData.RM5Cost + finalData.RM6Cost + finalData.RM7Cost + finalData.RM8Cost +
                            finalData.PM1Cost + finalData.PM2Cost + finalData.PM3Cost + finalData.PM4Cost + finalData.PM5Cost + finalData.PM6Cost + finalData.PM7Cost + finalData.PM8Cost +
                            finalData.GB1Cost + finalData.GB2Cost + finalData.GB3Cost + finalData.GB4Cost + finalData.GB5Cost;
                        // Called before any of the tax rate fields are read below.
                        _viewModel.SetTaxRates(finalData);
                        // Each duty is rounded to 3 places with Math.Round's default banker's
                        // rounding. Example: BasicPrice 1000 with BEDRate 10 gives BED 100, and
                        // EDMRate 2 gives EDM 2.
                        finalData.BED = Math.Round(finalData.BasicPrice * finalData.BEDRate / 100, 3);
                        finalData.EDM = Math.Round(finalData.BED * finalData.EDMRate / 100, 3);
                        // Both cesses apply to BED plus EDM. Continuing the example, rate 2 on 102
                        // gives 2.04 and rate 1 gives 1.02, so TotalTaxes is 105.06.
                        finalData.EdCess = Math.Round((finalData.BED + finalData.EDM) * finalData.EdCessRate / 100, 3);
                        finalData.SHEdCess = Math.Round((finalData.BED + finalData.EDM) * finalData.SHEdCessRate / 100, 3);
                        finalData.TotalTaxes = finalData.BED + finalData.EDM + finalData.EdCess + finalData.SHEdCess;
                        // VAT applies to the basic price plus duties: 5 percent of 1105.06 is
                        // 55.253. Total is 1000 + 105.06 + 55.253 = 1160.313. TotalTaxes and Total
                        // are not rounded again.
                        finalData.VAT = Math.Round((finalData.BasicPrice + finalData.TotalTaxes) * finalData.VATRate / 100,3);
                        finalData.Total = finalData.BasicPrice + finalData.TotalTaxes + finalData.VAT;
                        finalList.Add(finalData);
                    }
                }
            }
            return finalList;
        }      

        #region IReport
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
        /// Opens the print designer in listing mode for this menu item, passing three new empty
        /// ProductionSalesReportData instances.
        /// </summary>
        public void PrintDesign()
        {
            NewPrintDesignHelper nPrintDesignHelper = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.Listing.ToString());
            nPrintDesignHelper.PrintDesignProcess(new ProductionSalesReportData(), new ProductionSalesReportData(), new ProductionSalesReportData(), PrintMode.Listing.ToString());
        }

        public bool PrintReport()
        {            
            // Printing uses the built-in column list together with the saved columns and
            // FormulaEle.
            return ch.PrintMechanismForDevExpressReports(_fmData.MenuItemId, this, dynamicReport, GetColumnXElementList(), FormulaEle, configColumnsListXEle, _viewModel._summaryData, spOptions);
        }

        /// <summary>
        /// Exports only when rows are loaded. Otherwise it shows an error and returns an empty
        /// string.
        /// </summary>
        public string ExportReport()
        {
            if (classList != null && classList.Count > 0)
            {
                return ch.ExportReportWithHeaderandSummaryForListingReportForDevExpress(dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }
            else
            {
               msh.MessageBox(MessageType.Error, "No Data Found to Export.");
                return string.Empty;
            }
        }

        /// <summary>
        /// With no rows nothing is sent and the method still returns true.
        /// </summary>
        public bool EmailReport(XElement xele)
        {
            if (classList != null && classList.Count > 0)
            {
                return ch.ExportedFileWithHeaderandSummaryValuesSendToEmailForListingReportsForDevexpress(_fmData.MenuItemId, dynamicReport.dgReport, _viewModel._summaryDataSource, GetColumnXElementList(), FormulaEle, _fmData.MenuItemName, _viewModel._summaryData, spOptions);
            }

            return true;
        }

        public bool SaveConfigSettings()
        {
            ConfigHelperForTrans confighelper = new ConfigHelperForTrans();
            // Stores the grid's current column layout against the built-in column list. The method
            // returns true whatever happens inside.
            confighelper.DynamicConfigurationInReportsLayOut(_fmData, this, dynamicReport.dgReport, GetColumnXElementList());
            return true;
        }

        public void RefreshReport()
        {

        }

        /// <summary>
        /// Resets the date to now, then resets every selection and the grid.
        /// </summary>
        public void ClearReport()
        {
            dpDate.SelectedDate = DateTime.Now;
            ClearReportData();
        }

        /// <summary>
        /// Replaces the view model, which discards the chosen group, tax class, price list and any
        /// summary data. The combos are then refilled from fresh lists.
        /// </summary>
        private void ClearReportData()
        {
            _viewModel = new ProductionSalesReportViewModel();
            _viewModel.PriceListList = new ListHelper().GetCommonMstDataList(MstTypeId.PMT_PRICELIST);
            _viewModel.TaxClassList = new ListHelper().GetCommonMstDataList(MstTypeId.PMT_TAXCLASS);

            List<int> mstTypeIdList = new List<int>();
            mstTypeIdList.Add(Convert.ToInt32(MstTypeId.PMT_FINISHEDGOODS_GROUP));
            _viewModel.ProductGroupsList = new ListHelper().GetTop50MastersFromDataBase(mstTypeIdList, MasterType.Products);
            _viewModel.ComboCheckBoxPGroupsList = _viewModel.GetComboCheckBoxProductGroupsList();
            comboFGGroup.ItemsSource = _viewModel.ComboCheckBoxPGroupsList;
            comboFGGroup.Text = string.Empty;
            comboFGGroup.SelectedItem = new CommonMstData();

            comboPriceList.ItemsSource = _viewModel.PriceListList;
            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboTaxClass.Text = String.Empty;
            comboTaxClass.SelectedItem = new CommonMstData();
            // spOptions must be rebound because the old _summaryData belongs to the discarded view
            // model.
            spOptions.DataContext = _viewModel._summaryData;
            comboPriceList.SelectedValue = new CommonMstData();
            comboFGGroup.SelectedValue = new CommonMstData();
            dynamicReport.dgReport.ItemsSource = null;
            // Clears the list in place rather than replacing it.
            classList.Clear();
        }

        /// <summary>
        /// Only unbinds the grid. classList keeps its rows, so export and e-mail still see them.
        /// </summary>
        private void ClearandAddNewRowForReportDataGrid()
        {
            dynamicReport.dgReport.ItemsSource = null;
        }
        #endregion

        private void btnPivot_Click(object sender, RoutedEventArgs e)
        {
            // Pivot and chart use the built-in columns merged with the required ones, not the
            // saved StandardColumns.
            ch.PivotProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle);
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            ch.ChartProcess(_fmData, ch.GetUserRequiredColumnsWithDefaultColumns(userRequiredColumnsList, GetColumnXElementList().Elements().Elements().ToList()), dynamicReport.dgReport, _viewModel._summaryData, GetColumnXElementList(), FormulaEle, new ProductionSalesReportData());
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
                // The form is cleared and the success message shown only when validation passes
                // and SaveProcess returns true.
                if (ValidTransaction())
                {
                    if (SaveProcess())
                    {
                        ClearReportData();
                        msh.MessageBox(MessageType.Message, "Transaction saved Successfully .");
                    }
                }            
        }

        private bool SaveProcess()
        {
            return false;
        }

        private bool SavingTransactionsProcess(List<ProductionSalesReportData> filterList)
        {
            return false;
        }

        public bool ValidTransaction()
        {
            if (DoTransactionValidation())        
            {
                return true;
            }
            return false;
        }

        public bool DoTransactionValidation()
        {
            return false;
        }

        private XElement GetXElementForSave(List<ProductionSalesReportData> filterList)
        {
            return new XElement("Trans");
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }
        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }

        private void comboPriceList_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }
        private void comboPriceList_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }

        private void comboFGGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing and key handling in the group combo are handed to ch together with
            // ProductGroupsList, the list loaded by AssingComboBoxItemsSources or ClearReportData.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PMT_FINISHEDGOODS_GROUP, sender as ComboBox, e, _viewModel.ProductGroupsList, MasterType.None, 0);
        }

        private void comboFGGroup_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.PMT_FINISHEDGOODS_GROUP, sender as ComboBox, e, _viewModel.ProductGroupsList, MasterType.None, 0);
        }
        public bool AdvPrintReport()
        {
            // configColumnsListXEle is passed as is, so it is null when there is no saved
            // StandardColumns element.
            return ch.AdvancedPrintMechanismForDevExpressReports(_fmData.MenuItemId, dynamicReport, GetColumnXElementList(), configColumnsListXEle, _viewModel._summaryData, spOptions);
        }
    }
}
