/*
 * Runs a purchase planning screen. The user picks a date, currency, exchange rate type, zone and
 * product category in the header. A process step then fills the body grid with one row per branch
 * and product pair that has data, showing stock balance, pending purchase orders, requisitions and
 * sales orders, reorder level, the deficit and a requisition quantity. The constructor binds
 * header, body and footer to a PurchaseVouchersViewModel and wires the handlers, so it runs before
 * any of them. Generating requisitions groups the rows by branch and saves one purchase
 * requisition per branch through the database save procedure, while many ITransaction members just
 * return fixed values or hand work to the configuration helper.
 */
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor.Constants;
using Newtonsoft.Json;
using TalleTor.LandevelEnums;
using ConfigurationHelper = RalbeFen.Helpers.ConfigHelperForTrans;
using PendingType = PrivoLia.PendingType;

namespace RalbeFen.Transactions
{
    public partial class PurchasePlanningUC : UserControl, TalleTor.Rules.ITransaction
    {
        /// <summary>
        /// Menu item data passed in by the caller; supplies the menu item id, last voucher series
        /// and number, and lock days, and is handed back to the helper for refresh, clear and
        /// statements.
        /// </summary>
        private LandevelMenuItemData _fmData;
        /// <summary>
        /// Owns the header data and the body and footer collections that the grids and header
        /// panels bind to.
        /// </summary>
        public PurchaseVouchersViewModel _viewModel;
        int _menuItemId = 0;
        public int TransID { get; set; }
        public string TransName { get; set; }
        /// <summary>
        /// Passed to the view model constructor while still 0.
        /// </summary>
        int _transId = 0;
        /// <summary>
        /// Written by GetXElementForSave and ManuVoucherProcess; its current value is fed back as
        /// the last argument when GetXElementForSave asks for the next series.
        /// </summary>
        string _voucherSeries;
        /// <summary>
        /// Receives the voucher number parsed from each save result, or the one chosen in the
        /// manual voucher dialog.
        /// </summary>
        int voucherNo = 0;
        /// <summary>
        /// Read by ManualVoucherTransaction and passed into the save XML; within this class it is
        /// only ever assigned false.
        /// </summary>
        bool editMode = false;
        /// <summary>
        /// Read by dgBody_RowEditEnding.
        /// </summary>
        int currentDisplayIndex = -1;
        Dictionary<string, string> userRequiredBodyDict = new Dictionary<string, string>();
        /// <summary>
        /// Configuration helper used for exchange rates, master combo loading, voucher XML, pending
        /// and transaction ids, and menu refresh or clear.
        /// </summary>
        ConfigurationHelper ch;
        /// <summary>
        /// Runs named stored procedures with an XML argument and returns their result as a string.
        /// </summary>
        DataConnHelper dch;
        /// <summary>
        /// Fetches the top 50 masters of a type, used for the branch list and the quick product
        /// preload.
        /// </summary>
        ListHelper lh;
        ImportHelper ih;
        /// <summary>
        /// Shows the result messages after requisitions are generated.
        /// </summary>
        MSGHelper msh;

        string text = string.Empty;
        /// <summary>
        /// Gates comboProduct_Loaded, which only focuses and loads product masters once this is
        /// true.
        /// </summary>
        bool constructorOpen = false;

        /// <summary>
        /// Reads local XML tables by file name; used by the file-system planning path.
        /// </summary>
        TrailVersionHelper tvH = new TrailVersionHelper();
        /// <summary>
        /// Branch list that btnProcess_Click iterates; starts empty in the constructor.
        /// </summary>
        List<CommonMstData> _branchListBasedonZone;
        /// <summary>
        /// Products of the selected category, rebuilt on each category change and crossed with the
        /// branches in btnProcess_Click.
        /// </summary>
        List<CommonMstData> _productListBasedonCategory;
        List<XElement> checkWithDBConfigList = new List<XElement>();
        List<CommonMstData> ProductList = new List<CommonMstData>();
        /// <summary>
        /// Formats and displays the last voucher series and number.
        /// </summary>
        VoucherSeriesNoDisplayHelper vsnd = new VoucherSeriesNoDisplayHelper();
        /// <summary>
        /// Wires the screen. InitializeComponent comes first because every later step touches named
        /// controls.
        /// </summary>
        public PurchasePlanningUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            ih = new ImportHelper();
            _viewModel = new PurchaseVouchersViewModel(_menuItemId, _transId);
            // ProductComboBox searches by typed text draw on this list, taken from the view model
            // at construction.
            ProductList = _viewModel.ProductList;
            constructorOpen = true;
            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;
            dgBody.RowEditEnding += dgBody_RowEditEnding;
            dgBody.LoadingRow += dgBody_LoadingRow;
            // Combo sources are assigned before the display panel's DataContext and the currency
            // default are set.
            AssignComboBoxesItemsSource();
            this.wpVoucherDisplay.DataContext = _viewModel._headerData;
            // Joins the menu's last series and last number into one display value, later shown by
            // the Loaded handler.
            _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            _branchListBasedonZone = new List<CommonMstData>();
            _productListBasedonCategory = new List<CommonMstData>();
            // The selection handlers are attached only after this default is set, so any combo
            // change it causes now reaches no handler and runs no exchange-rate lookup.
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            this.comboTransCurrency.SelectionChanged += comboCurrency_SelectionChanged;
            this.comboExchangeRateType.SelectionChanged += comboExchangeRateType_SelectionChanged;
            dpDate.SelectedDateChanged += dpDate_SelectedDateChanged;
            txtExchangeRate.LostFocus += txtExchangeRate_LostFocus;
            Loaded += PurchasePlanningUC_Loaded;
        }

        private void PurchasePlanningUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows the last voucher value prepared in the constructor once the control is on
            // screen.
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// A zero rate is put back to 1, the same neutral rate GetExchangeRateProcess uses when no
        /// currency or rate type is chosen.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        /// <summary>
        /// The header date is an argument of the rate lookup, so a new date needs a new rate.
        /// </summary>
        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            GetExchangeRateProcess();
        }

        /// <summary>
        /// Fills the header combos. The category handler is attached here, so it is subscribed once
        /// per constructed control.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            // Branch list is the top 50 branch masters.
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branch, MasterType.Transaction);
            comboZone.ItemsSource = _viewModel.BranchZoneList;
            comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            comboTransCurrency.ItemsSource = _viewModel.CurrencyList;
            comboProductCategory.ItemsSource = _viewModel.ProductCategoryList;
            comboProductCategory.SelectionChanged += comboProductCategory_SelectionChanged;
        }

        /// <summary>
        /// Rows built for the previous category are cleared, then the product list is rebuilt with
        /// one attribute lookup per product, keeping those whose category id matches the header's
        /// category. Example: products in categories 4, 7 and 4 with category 4 selected keep the
        /// first and third.
        /// </summary>
        private void comboProductCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel._bodyDataSource.Clear();
            _productListBasedonCategory = new List<CommonMstData>();
            foreach (CommonMstData cm in _viewModel.ProductList)
            {
                ItemAttributesData iad = new MasterPropertiesHelper().GetMstAttributesDataByGivenId(cm.Id);
                if (iad.Category.Id == _viewModel._headerData.ProductCategory.Id)
                {
                    _productListBasedonCategory.Add(cm);
                }
            }
        }

        /// <summary>
        /// Row headers are 1-based, so row index 0 shows "1". The grid is then put straight into
        /// edit mode.
        /// </summary>
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
            dgBody.BeginEdit();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
            if (sender is DataGrid)
            {
                switch (currentDisplayIndex)
                {
                    case 0:
                        break;
                }
            }
        }

        /// <summary>
        /// Recomputes the footer after each row edit, then appends a new row only if CanAddNewRow
        /// allows it and moves focus to its first cell.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            PurchaseVouchersBodyData ct = e.Row.DataContext as PurchaseVouchersBodyData;
            _viewModel.UpdateFooterData();
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }


        /// <summary>
        /// Returns false at the first row lacking a product (id below 1) or with zero quantity; an
        /// empty grid returns true. Example: rows (product 5, qty 2) and (product 0, qty 0) give
        /// false, so no extra blank row is added.
        /// </summary>
        private bool CanAddNewRow()
        {

            foreach (PurchaseVouchersBodyData pvbd in _viewModel._bodyDataSource)
            {
                if (pvbd.Product.Id < 1 || pvbd.Qty == 0)
                {
                    return false;
                }
            }
            return true;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {


        }


        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {


        }

        private void dpDate_LostFocus(object sender, RoutedEventArgs e)
        {


        }

        private void comboExchangeRateType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetExchangeRateProcess();
        }


        private void comboCurrency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetExchangeRateProcess();
        }
        /// <summary>
        /// With a rate type and a currency both set (ids above 0) the rate comes from the helper
        /// for that currency, type and header date; otherwise it is set to 1. In every branch, each
        /// row with a product and a positive rate re-raises its "Rate" change so bound values
        /// refresh, and the footer is recomputed once per such row.
        /// </summary>
        private void GetExchangeRateProcess()
        {
            if (_viewModel._headerData.ExchangeRateType != null && _viewModel._headerData.ExchangeRateType.Id > 0)
            {
                if (_viewModel._headerData.Currency != null && _viewModel._headerData.Currency.Id > 0)
                {
                    _viewModel._headerData.ExchangeRate = ch.GetExchangeRate(_viewModel._headerData.Currency.Id, _viewModel._headerData.ExchangeRateType.Id, _viewModel._headerData.Date);
                    if (_viewModel._bodyDataSource != null)
                    {
                        foreach (PurchaseVouchersBodyData bd in _viewModel._bodyDataSource)
                        {
                            if (bd.Product.Id > 0)
                            {
                                if (bd.Rate > 0)
                                {
                                    bd.FirePropertyChanged("Rate");
                                    _viewModel.UpdateFooterData();
                                }
                            }
                        }
                    }
                }
                else
                {
                    _viewModel._headerData.ExchangeRate = 1;
                    if (_viewModel._bodyDataSource != null)
                    {
                        foreach (PurchaseVouchersBodyData bd in _viewModel._bodyDataSource)
                        {
                            if (bd.Product.Id > 0)
                            {
                                if (bd.Rate > 0)
                                {
                                    bd.FirePropertyChanged("Rate");
                                    _viewModel.UpdateFooterData();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                _viewModel._headerData.ExchangeRate = 1;
                if (_viewModel._bodyDataSource != null)
                {
                    foreach (PurchaseVouchersBodyData bd in _viewModel._bodyDataSource)
                    {
                        if (bd.Product.Id > 0)
                        {
                            if (bd.Rate > 0)
                            {
                                bd.FirePropertyChanged("Rate");
                                _viewModel.UpdateFooterData();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Focuses and loads masters only after construction and while no account window is open,
        /// the latter tracked in a static flag on ProductComboBox. A row without a product (id 0)
        /// is preloaded with the top 50 quick products; a filled row gets an empty list.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ComboBox)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    ((ComboBox)sender).Focus();
                    PurchaseVouchersBodyData vbd = ((ComboBox)sender).DataContext as PurchaseVouchersBodyData;
                    if (vbd != null)
                    {
                        List<CommonMstData> cmdList = new List<CommonMstData>();
                        if (vbd.Product.Id == 0)
                        {
                            cmdList = lh.GetTop50MastersFromDataBase(MstTypeId.QuickProduct, MasterType.Item);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes((ComboBox)sender, vbd.Product, _viewModel.ProductList, cmdList);
                    }
                }
                ((ComboBox)sender).KeyUp += comboProduct_KeyUp;
            }

        }
        /// <summary>
        /// Typed text is matched against ProductList as quick product masters.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.QuickProduct, sender as ComboBox, e, ProductList
                 , MasterType.Item, 0);
        }
        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {

            }

            int cindex = (sender as ComboBox).TabIndex;
        }
        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Nothing happens for a TypeId of 0 or less. Otherwise the menu item whose id equals
        /// TypeId is opened in the main window's content panel; indexing with [0] throws if no menu
        /// item matches. The minimize container is disabled and TypeId is stored in the static
        /// ProductComboBox.typeIdOfComboBox.
        /// </summary>
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                LandevelMenuItemData pLandeVelMenuItemData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];
                MainWindowPanelHelper mwh = new MainWindowPanelHelper();
                MainWindowPanel mw = mwh.GetMainWindow();
                if (mw != null)
                {
                    mwh.AssignScreenToContentPanel(mw, pLandeVelMenuItemData.MenuItemId);
                    mw.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {



        }
        public int SaveTransaction()
        {
            return 1;
        }

        public void EditTransaction()
        {

        }
        public void PrintDesignTransaction()
        {



        }
        public bool PrintTransaction()
        {
            return true;
        }
        public bool ReprintTransaction()
        {
            return true;
        }
        public bool ConfigureTransaction()
        {
            return true;
        }


        public bool ValidTransaction()
        {
            return true;
        }
        /// <summary>
        /// Refresh and clear are both handed to the configuration helper with this screen's menu
        /// data.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }
        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        public int DeleteTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Rows are rebuilt from scratch, and nothing runs unless both the branch list and the
        /// category product list have entries. Branches form the outer loop and products the inner
        /// one, so rows come out grouped by branch. Example: 2 branches and 3 products make 6
        /// database calls and at most 6 rows.
        /// </summary>
        private void btnProcess_Click(object sender, RoutedEventArgs e)
        {

            _viewModel._bodyDataSource.Clear();
            if (_branchListBasedonZone != null && _branchListBasedonZone.Count > 0 && _productListBasedonCategory != null && _productListBasedonCategory.Count > 0)
            {
                foreach (CommonMstData distinctBranch in _branchListBasedonZone)
                {
                    foreach (CommonMstData distinctProduct in _productListBasedonCategory)
                    {
                        // Request carries the header date as yyyyMMdd, the branch, product and
                        // category ids, and the numeric ids of the purchase order, requisition and
                        // sales order pending types.
                        XElement xele = new XElement("Detail",
                                                new XElement("DetailData", new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd)
                                                , new XAttribute("BranchId", distinctBranch.Id), new XAttribute("ProductId"
                                                , distinctProduct.Id), new XAttribute("ProductCategoryId", _viewModel._headerData.ProductCategory.Id), new XAttribute("POPendingTypeId", Convert.ToInt32(PendingType.PurchaseOrder))
                                                , new XAttribute("PRQPendingTypeId", Convert.ToInt32(PendingType.PurchaseRequisition)), new XAttribute("SOPendingTypeId", Convert.ToInt32(PendingType.SalesOrder))));
                        {
                            string result = string.Empty;

                            result = dch.GetResultFromDataBase(SPName.TransProcess_POPlanGetPendingData.ToString(), xele, TransType.PurchaseOrder.ToString());

                            // A null or empty result adds no row for that pair; a non-empty one
                            // must be well-formed XML or XElement.Parse throws. The generate
                            // button appears after the first row is added.
                            if (!string.IsNullOrEmpty(result))
                            {
                                XElement resultEle = XElement.Parse(result);
                                BodyFilling(resultEle, distinctBranch, distinctProduct);
                                btnGenerateRequisition.Visibility = Visibility.Visible;
                            }

                        }
                    }
                }
            }




        }

        /// <summary>
        /// Sums PendingValue of the Pending.xml entries that match branch, item and pending type,
        /// then subtracts PendingSetoffValue of every PendingSetoff.xml entry linked by PendingId.
        /// Example: pending 100 and 50 with set-offs 30 and 20 gives 150 − 50 = 100. No matching
        /// entry gives 0. Every entry must carry the attributes read here, or .Value on a missing
        /// one throws.
        /// </summary>
        private decimal GetPendingQty(long branchId, long productId, PendingType pendingType)
        {
            decimal pendingQty = 0;
            XElement pendingEle = tvH.GetXElementDataByGivenTableName("Pending.xml");
            List<XElement> pendingList = pendingEle.Elements().Where(x => Convert.ToInt64(x.Attribute("PendingBranchId").Value).Equals(branchId) && Convert.ToInt64(x.Attribute("PendingItemId").Value).Equals(productId)
             && Convert.ToInt32(x.Attribute("PendingTypeId").Value).Equals(Convert.ToInt32(pendingType))).ToList();
            List<XElement> pendingSetoffListByGivenId = new List<XElement>();
            if (pendingList != null && pendingList.Count > 0)
            {
                foreach (XElement xe in pendingList)
                {
                    List<XElement> pendingSetoffListByGivenIdTemp = tvH.GetXElementListDataByGivenTableNameandAttribute("PendingSetoff.xml", "PendingId", xe.Attribute("PendingId").Value.ToString());
                    if (pendingSetoffListByGivenIdTemp != null && pendingSetoffListByGivenIdTemp.Count > 0)
                    {
                        pendingSetoffListByGivenId.AddRange(pendingSetoffListByGivenIdTemp);
                    }
                }
            }
            pendingQty = pendingList.Sum(x => Convert.ToDecimal(x.Attribute("PendingValue").Value)) - pendingSetoffListByGivenId.Sum(x => Convert.ToDecimal(x.Attribute("PendingSetoffValue").Value));
            return pendingQty;
        }
        /// <summary>
        /// Builds, from local XML tables, a Product/ProductQty element with Balance, PendingPO,
        /// PendingPRQ, PendingSO and Reorder sections, the layout BodyFilling reads. A section
        /// whose quantity is 0 is left empty, so BodyFilling keeps that field at its default.
        /// </summary>
        private string GetProcessDataForFileSystem(long branchId, long productId)
        {
            XElement balanceEle = new XElement("Balance");
            XElement pendingPOEle = new XElement("PendingPO");
            XElement pendingPRQCEle = new XElement("PendingPRQ");
            XElement pendingSOEle = new XElement("PendingSO");
            XElement reorderEle = new XElement("Reorder");
            XElement stockLedgerEle = tvH.GetXElementDataByGivenTableName("StockLedger.xml");
            // Only bins listed in MstConsiderforMRP.xml count toward stock; a bin id listed twice
            // adds its ledger rows twice.
            List<long> binIdList = tvH.GetXElementDataByGivenTableName("MstConsiderforMRP.xml").Elements().Select(x => Convert.ToInt64(x.Attribute("MstId").Value)).ToList();
            List<XElement> stockLedgerList = new List<XElement>();

            foreach (long binId in binIdList)
            {
                List<XElement> stockLedgerTempList = stockLedgerEle.Elements().Where(x => Convert.ToInt64(x.Attribute("BranchId").Value).Equals(branchId)
                   && Convert.ToInt64(x.Attribute("ProductId").Value).Equals(productId)
                    && Convert.ToInt64(x.Attribute("BinId").Value).Equals(binId)).ToList();
                stockLedgerList.AddRange(stockLedgerTempList);
            }


            // Balance is total input minus total output across those bins. Example: inputs 80 and
            // 20 with output 30 give 70.
            decimal balanceQty = stockLedgerList.Sum(x => Convert.ToDecimal(x.Attribute("InputQty").Value)) -
                stockLedgerList.Sum(x => Convert.ToDecimal(x.Attribute("OutputQty").Value));
            if (balanceQty != 0)
            {
                balanceEle.Add(new XElement("BalanceQty", new XAttribute("Qty", balanceQty)));
            }

            decimal pendingPoQty = GetPendingQty(branchId, productId, PendingType.PurchaseOrder);
            if (pendingPoQty != 0)
            {
                pendingPOEle.Add(new XElement("PendingPOQty", new XAttribute("POQty", pendingPoQty)));
            }


            decimal pendingPrqQty = GetPendingQty(branchId, productId, PendingType.PurchaseRequisition);
            if (pendingPrqQty != 0)
            {
                pendingPRQCEle.Add(new XElement("PendingPRQQty", new XAttribute("PRQQty", pendingPrqQty)));
            }


            decimal pendingSOQty = GetPendingQty(branchId, productId, PendingType.SalesOrder);
            if (pendingSOQty != 0)
            {
                pendingSOEle.Add(new XElement("PendingSOQty", new XAttribute("SOQty", pendingSOQty)));
            }


            // Inventory level headers are picked by the header's product category, not by branch
            // or product.
            List<XElement> defineIVLHeaderXele = tvH.GetXElementListDataByGivenTableNameandAttribute("DefineInventoryLevelsHeader.xml", "ProductCategoryId", _viewModel._headerData.ProductCategory.Id.ToString());
            XElement defineILXele = tvH.GetXElementDataByGivenTableName("InventoryLevels.xml");
            List<XElement> defineIVLDetailfinalXele = new List<XElement>();
            if (defineILXele != null && defineILXele.HasElements)
            {
                // Keeps the branch and product entries dated on the earliest effective date for
                // that pair, and only if that date is not after the voucher date. Example: entries
                // on day 1 and day 60 with a voucher on day 90 keep only the day 1 entries. The
                // inner list always holds at least the outer entry, so [0] has an element.
                defineIVLDetailfinalXele = defineILXele.Elements().Where(x => Convert.ToInt64(x.Attribute("BranchId").Value).Equals(branchId)
                                   && Convert.ToInt64(x.Attribute("ProductId").Value).Equals(productId)
                                   && (Convert.ToDateTime(x.Attribute("EffectiveDate").Value) == defineILXele.Elements().Where(y => Convert.ToInt64(y.Attribute("BranchId").Value).Equals(branchId)
                                                                                                                               && Convert.ToInt64(y.Attribute("ProductId").Value).Equals(productId)).OrderBy(y => Convert.ToDateTime(y.Attribute("EffectiveDate").Value)).Select(y => Convert.ToDateTime(y.Attribute("EffectiveDate").Value)).ToList()[0])
                                                                                                && (Convert.ToDateTime(x.Attribute("EffectiveDate").Value) <= _viewModel._headerData.Date)

                                    ).ToList();
                if (defineIVLHeaderXele != null && defineIVLDetailfinalXele != null && defineIVLHeaderXele.Count > 0 && defineIVLDetailfinalXele.Count > 0)
                {
                    // Headers and details are joined on MenuItemId and TransId; each match
                    // contributes an ROQty taken from ReOrderLevel.
                    XElement reorderQtyele = new XElement(

                                                 new XElement("ReorderQty", defineIVLHeaderXele.Join(defineIVLDetailfinalXele,
                                                                                                     t => new { MenuItemId = (int)t.Attribute("MenuItemId"), TransId = (long)t.Attribute("TransId") },
                                                                                                     v => new { MenuItemId = (int)v.Attribute("MenuItemId"), TransId = (long)v.Attribute("TransId") }
                                                                                                         , (t, v) => new XAttribute("ROQty", Convert.ToDecimal(v.Attribute("ReOrderLevel").Value))))
                                           );
                    reorderEle.Add(reorderQtyele);
                }
            }

            XElement prod = new XElement("Product");
            XElement prodQty = new XElement("ProductQty");
            prodQty.Add(balanceEle, pendingPOEle, pendingPRQCEle, pendingSOEle, reorderEle);
            prod.Add(prodQty);
            string res = prod.ToString();

            return res;
        }
        /// <summary>
        /// Turns one planning result into a body row. Due date is the header date plus the
        /// product's lead days. Each quantity comes from the first child of its section, and the
        /// first child of xele must exist or checkingNode[0] throws.
        /// </summary>
        public void BodyFilling(XElement xele, CommonMstData branchData, CommonMstData productData)
        {

            PurchaseVouchersBodyData vd = new PurchaseVouchersBodyData(_viewModel);

            List<XElement> checkingNode = xele.Elements().ToList();

            vd.Zone = _viewModel._headerData.Zone;
            vd.Branch = branchData;
            vd.Product = productData;
            ItemPreferencesData ipd = new MasterPropertiesHelper().GetMstPreferencesDataByGivenId(productData.Id);
            vd.LeadTime = ipd.LeadDays;
            CommonMstData mstVendor = ipd.Vendor.BaseData;
            vd.DueDate = _viewModel._headerData.Date.AddDays(vd.LeadTime);
            if (checkingNode[0].Element("Balance") != null && checkingNode[0].Element("Balance").HasElements)
                vd.Balance = Convert.ToDecimal(xele.Elements().Elements("Balance").Elements().ToList()[0].Attribute("Qty").Value);
            if (checkingNode[0].Element("PendingPO") != null && checkingNode[0].Element("PendingPO").HasElements)
                vd.PendingPOQty = Convert.ToDecimal(xele.Elements().Elements("PendingPO").Elements().ToList()[0].Attribute("POQty").Value);
            if (checkingNode[0].Element("PendingPRQ") != null && checkingNode[0].Element("PendingPRQ").HasElements)
                vd.PendingPRQty = Convert.ToDecimal(xele.Elements().Elements("PendingPRQ").Elements().ToList()[0].Attribute("PRQQty").Value);
            // Example: balance 40, pending PO 10 and pending requisition 5 give 55 available;
            // pending sales 50 plus reorder 20 need 70; deficit is −15, so the requisition
            // quantity becomes 15. With a deficit of zero or more, RequisitionQty is not set here.
            vd.TotalAvailableQty = vd.Balance + vd.PendingPOQty + vd.PendingPRQty;
            if (checkingNode[0].Element("PendingSO") != null && checkingNode[0].Element("PendingSO").HasElements)
                vd.PendingSOQty = Convert.ToDecimal(xele.Elements().Elements("PendingSO").Elements().ToList()[0].Attribute("SOQty").Value);
            if (checkingNode[0].Element("Reorder") != null && checkingNode[0].Element("Reorder").HasElements)
                vd.ReorderQty = Convert.ToDecimal(xele.Elements().Elements("Reorder").Elements().ToList()[0].Attribute("ROQty").Value);
            vd.TotalRequirementQty = vd.PendingSOQty + vd.ReorderQty;
            vd.DeficitQty = vd.TotalAvailableQty - vd.TotalRequirementQty;

            if (vd.DeficitQty < 0)
            {
                vd.RequisitionQty = -vd.DeficitQty;
            }
            _viewModel._bodyDataSource.Add(vd);

        }

        /// <summary>
        /// Does nothing with an empty grid. Whatever the outcome, the rows are cleared and the
        /// button is hidden, so planning must be processed again before another run.
        /// </summary>
        private void btnGenerateRequisition_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                int transId = SaveMechanismForPurchaseRequisitionThroughPurchasePlaning();
                if (transId == 1)
                {
                    msh.MessageBox(MessageType.Information, "Purchase Requisitions Generated Successfully.");
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Purchase Requisitions Wiil Not Generate with Zero Requisition Qty .");
                }
                _viewModel._bodyDataSource.Clear();
                btnGenerateRequisition.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Saves one requisition per distinct branch in the rows. Each branch gets its pending id
        /// and its next transaction id (last id + 1) before its XML is built. A branch whose XML is
        /// empty is skipped. The result is 1 if any branch saved a positive voucher number, and
        /// later failures do not reset it.
        /// </summary>
        public int SaveMechanismForPurchaseRequisitionThroughPurchasePlaning()
        {
            int transId = 0;
            List<CommonMstData> distinctBranchList = _viewModel._bodyDataSource.Select(x => x.Branch).Distinct().ToList();
            if (distinctBranchList != null && distinctBranchList.Count > 0)
            {
                foreach (CommonMstData distinctBranch in distinctBranchList)
                {
                    bool saveOrNot = false;
                    _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(distinctBranch.Id);
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(distinctBranch.Id) + 1;

                    XElement transEle = GetXElementForSave(distinctBranch);


                    if (transEle.HasElements)
                    {
                        string voucherNoResult = dch.GetResultFromDataBase(SPName.TransProcess_Save.ToString(), transEle, TransType.PurchaseRequisition.ToString());
                        // The parsed number stays in the voucherNo field, and that is the value
                        // GetXElementForSave passes for the next branch.
                        saveOrNot = int.TryParse(voucherNoResult, out voucherNo);
                    }
                    if (saveOrNot && voucherNo > 0)
                    {
                        transId = 1;
                    }
                }
            }
            return transId;
        }

        /// <summary>
        /// Returns an empty Trans element when the view model yields no product rows for the
        /// branch, and the caller skips such branches. Otherwise it appends the transaction,
        /// header, product and pending parts in that order.
        /// </summary>
        private XElement GetXElementForSave(CommonMstData distinctBranch)
        {
            XElement transEle = new XElement("Trans");
            XElement prodEle = _viewModel.GetProductsDataXElementRowWiseForPRQ(distinctBranch);
            if (prodEle.HasElements)
            {
                _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                                                                              _viewModel._headerData.Branch.VoucherSeriesText, string.Empty
                        , _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

                XElement transactionEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, 0, editMode, _viewModel._transId
                    , _viewModel._headerData.ManualVoucher);
                XElement headerEle = _viewModel.GetHeaderDataXElementForPRQ(distinctBranch);
                XElement pendingEle = _viewModel.GetPendingDataXElementForPRQ(PendingType.PurchaseRequisition, distinctBranch);
                transEle.Add(transactionEle, headerEle, prodEle, pendingEle);
            }
            return transEle;
        }

        public int ImportTransaction()
        {
            return 1;
        }
        public int GenerateStatementOfTransaction()
        {

            ch.GenerateStatementOfRequiredTransaction(MenuItemId.PurchasePlanning, _fmData);

            return 1;
        }

        public void ViewTransaction()
        {


        }

        /// <summary>
        /// In edit mode the screen is refreshed before the manual voucher dialog opens.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if (editMode) { RefreshTransaction(); }
            ManuVoucherProcess();

            return 1;
        }

        /// <summary>
        /// Asks for a series with manual flag 0 and no prior series, then opens the helper's manual
        /// voucher dialog. Values are taken only if the user saved or printed. A positive number
        /// marks the voucher manual; a save result of 0 resets the manual flag, number and edit
        /// mode.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                                                                              _viewModel._headerData.Branch.VoucherSeriesText, string.Empty
                    , _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData mvnd = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (mvnd.saveClicked || mvnd.printClicked)
            {
                _viewModel._headerData.VoucherNo = mvnd.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = mvnd.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mvnd.VoucherSeries;
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (mvnd.saveClicked)
                    {
                        int transId = SaveTransaction();
                        if (transId == 0)
                        {
                            _viewModel._headerData.ManualVoucher = 0;
                            voucherNo = 0;
                            editMode = false;
                        }
                    }
                    else if (mvnd.printClicked)
                    {
                        bool result = PrintTransaction();
                    }
                }
            }
        }

        /// <summary>
        /// Hands the caller the header date and, through the out parameter, the menu's lock days.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        private void dpDueDate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TransDatePicker).Focus();
        }

        public int CancelTransaction()
        {
            return 1;
        }
    }
}
