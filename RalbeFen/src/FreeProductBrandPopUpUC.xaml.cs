/*
 * Shows a scheme's free products in a grid inside a CustomWindow and lets the user claim them one
 * unit at a time, by scanning a barcode or by picking a product in a combo box. Each of the three
 * constructors takes the offer elements and one view model: the classic POS, the new POS or sales
 * invoices. It builds the grid rows, working out each row's eligible free quantity from the bill
 * lines already in that view model. Each claim raises a matching row's Qty and GivenFreeQty and
 * then re-runs the OK check. That check closes the window once a row's given quantity equals its
 * eligible quantity. Callers read cwin.OKClicked, validClick, _okClicked and _giftDataSource after
 * the window closes.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.Configuration;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using SchemeOffersPropertyTypes = TalleTor.LandevelEnums.SchemeOffersPropertyTypes;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for FreeProductBrandPopUpUC.xaml
    /// </summary>
    public partial class FreeProductBrandPopUpUC : UserControl
    {
        /// <summary>
        /// Host window built by each constructor. Its OKClicked flag is what callers and the
        /// duplicate-barcode flow use to see how the dialog ended.
        /// </summary>
        public CustomWindow cwin;
        DataConnHelper dch;
        ConfigurationHelper ch;
        ListHelper lh;
        MSGHelper msh;
        AccountBarcodeHelper abh;
        /// <summary>
        /// Header data bound to wpHeader. ProductBrand (or Product in the new POS and delivery
        /// paths) holds the item that earned the offer, taken from the first offer element.
        /// HProduct, HProductBrandId and HProductCategoryId hold the combo selection.
        /// </summary>
        public AccountingGiftProductsBodyData _giftData;
        /// <summary>
        /// Grid rows, one per offer element, in the order the elements were given. Rows are edited
        /// in place as free items are claimed, so callers see the claims through this same
        /// collection.
        /// </summary>
        public ObservableCollection<AccountingGiftProductsBodyData> _giftDataSource;
        /// <summary>
        /// Set by both close paths, the Authenticate button and the OK check. It is not set by
        /// Cancel.
        /// </summary>
        public bool validClick = false;
        List<CommonMstData> WSProductList;
        /// <summary>
        /// Only one of these three view models is assigned, according to which constructor ran. The
        /// other two stay null, so every path must use the one that matches IsNewPOS or
        /// isDeliveries.
        /// </summary>
        AccountingPOSViewModel _viewModel;
        AccountingPOSViewModelNew _smviewModel;
        SalesInvoicesViewModel _siviewModel;
        /// <summary>
        /// Set only by the quantity check in btnPrint_Click. Callers can use it to tell a completed
        /// claim apart from a plain Authenticate close.
        /// </summary>
        public bool _okClicked = false;
        /// <summary>
        /// Mode flags read by txtBarcode_KeyDown. The first constructor leaves both false, which
        /// selects the classic POS path.
        /// </summary>
        bool IsNewPOS = false;
        bool isDeliveries = false;
        /// <summary>
        /// Offer elements and scheme settings kept for the barcode pre-checks in
        /// AddBarcodesDataToBody. Only the first constructor assigns them, so in the other modes
        /// they keep their defaults (null list, zeros).
        /// </summary>
        List<XElement> _freeProductsList;
        int _schemeProType = 0;
        int _schemeType = 0;
        long _brandId = 0;
        long _categoryId = 0;

        /// <summary>
        /// Classic POS constructor. productId narrows the brand-scheme quantity sums to bill lines
        /// of that product. brandId and categoryId are compared with scanned barcodes before a
        /// claim is accepted.
        /// </summary>
        public FreeProductBrandPopUpUC(List<XElement> freeProductsList, AccountingPOSViewModel viewModel, decimal qty, int schemeProType, int schemeType, long brandId, long categoryId, long productId)
        {
            InitializeComponent();
            dch = new DataConnHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            ch = new ConfigurationHelper();
            abh = new AccountBarcodeHelper();
            _giftData = new AccountingGiftProductsBodyData();
            _giftDataSource = new ObservableCollection<AccountingGiftProductsBodyData>();
            IsNewPOS = false;
            _viewModel = viewModel;
            WSProductList = new List<CommonMstData>();
            _freeProductsList = new List<XElement>();
            _freeProductsList = freeProductsList;
            wpHeader.DataContext = _giftData;
            dgBody.ItemsSource = _giftDataSource;
            // Loads the products for the combo box before the window is shown. The combo's Loaded
            // handler reloads the same list later.
            LoadedForWSProductComboBox();
            _schemeProType = schemeProType;
            _schemeType = schemeType;
            _brandId = brandId;
            _categoryId = categoryId;

            // The window's Ok button is labelled "Authenticate". The print button is relabelled
            // "OK" below and drives the quantity check.
            cwin = new CustomWindow(this, "Authenticate", "Cancel", "Schemes", true);
            cwin.Width = 600;
            cwin.Height = 450;
            // Both buttons are wired here by hand, so the OK button only closes the window through
            // btnOk_Click.
            cwin.isOkClickEventDisabled = true;
            cwin.btnOk.Width = 80;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            cwin.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            AddAuthenticateButtonToCustomWindow();
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            // Must run last. The quantity sums read _schemeProType and _viewModel, which are
            // assigned above. Called earlier, every row would fall into the "no scheme type" case.
            FillFreeQtyProducts(_freeProductsList, qty, productId);
        }

        /// <summary>
        /// New POS constructor. It keeps no offer list or scheme settings, so the barcode path for
        /// this mode skips the brand and category pre-check.
        /// </summary>
        public FreeProductBrandPopUpUC(List<XElement> freeProductsList, AccountingPOSViewModelNew viewModel, decimal qty)
        {
            InitializeComponent();
            dch = new DataConnHelper();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            abh = new AccountBarcodeHelper();
            msh = new MSGHelper();
            _giftData = new AccountingGiftProductsBodyData();
            _giftDataSource = new ObservableCollection<AccountingGiftProductsBodyData>();
            // Routes Enter in the barcode box to AddBarcodesDataToBodyForNewPOS.
            IsNewPOS = true;
            _smviewModel = viewModel;
            WSProductList = new List<CommonMstData>();

            wpHeader.DataContext = _giftData;
            dgBody.ItemsSource = _giftDataSource;
            LoadedForWSProductComboBox();

            cwin = new CustomWindow(this, "Authenticate", "Cancel", "Schemes", true);
            cwin.Width = 600;
            cwin.Height = 450;
            cwin.isOkClickEventDisabled = true;
            cwin.btnOk.Width = 80;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            cwin.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            AddAuthenticateButtonToCustomWindow();
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            FillFreeQtyProductsForNewPOS(freeProductsList, qty);
        }

        /// <summary>
        /// Sales invoice constructor, used for deliveries. It also has no scheme settings and fills
        /// the rows from the invoice body.
        /// </summary>
        public FreeProductBrandPopUpUC(List<XElement> freeProductsList, SalesInvoicesViewModel viewModel, decimal qty)
        {
            InitializeComponent();
            dch = new DataConnHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            ch = new ConfigurationHelper();
            abh = new AccountBarcodeHelper();
            _giftData = new AccountingGiftProductsBodyData();
            _giftDataSource = new ObservableCollection<AccountingGiftProductsBodyData>();
            // Routes Enter in the barcode box to AddBarcodesDataToBodyForDeliveries.
            isDeliveries = true;
            _siviewModel = viewModel;
            WSProductList = new List<CommonMstData>();

            wpHeader.DataContext = _giftData;
            dgBody.ItemsSource = _giftDataSource;
            LoadedForWSProductComboBox();

            cwin = new CustomWindow(this, "Authenticate", "Cancel", "Schemes", true);
            cwin.Width = 600;
            cwin.Height = 450;
            cwin.isOkClickEventDisabled = true;
            cwin.btnOk.Width = 80;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            cwin.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            AddAuthenticateButtonToCustomWindow();
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            FillFreeQtyProductsForDeliveries(freeProductsList, qty);
        }

        /// <summary>
        /// Turns the window's print button into the "OK" button that closes the dialog only after
        /// the free quantity has been fully claimed.
        /// </summary>
        private void AddAuthenticateButtonToCustomWindow()
        {
            cwin.btnPrint.Style = (Style)cwin.MyStyle["btnStyle"];
            cwin.btnPrint.Visibility = Visibility.Visible;
            cwin.btnPrint.Content = "OK";
            cwin.btnPrint.Click += new RoutedEventHandler(btnPrint_Click);
        }

        /// <summary>
        /// Closes the window as soon as any row has GivenFreeQty equal to EligFreeQty. For example,
        /// eligible 2 and given 2 closes it, while eligible 2 and given 1 leaves it open. The claim
        /// methods call this with null arguments after each increment, so a claim that completes a
        /// row closes the dialog by itself.
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            if (_giftDataSource != null && _giftDataSource.Count > 0)
            {
                foreach (var m in _giftDataSource)
                {
                    // Takes the first row that matches and returns at once, so one fully claimed
                    // row is enough even when other rows still have quantity left.
                    if (m.EligFreeQty == m.GivenFreeQty)
                    {
                        _okClicked = true;
                        cwin.OKClicked = true;
                        validClick = true;
                        cwin.Close();
                        return;
                    }
                }
                // A null event argument means an internal call after a claim. The warning is
                // skipped so the user is not told to check quantities on every partial scan.
                if (e != null)
                {
                    msh.MessageBox(MessageType.Information, "Please check the given free qty.");
                    txtBarcode.Focus();
                }
            }
            else
                if (e != null)
                {
                    msh.MessageBox(MessageType.Information, "Please check the given free qty.");
                    txtBarcode.Focus();
                }
        }

        /// <summary>
        /// Numbers the rows from 1 in the row header. LoadingRow fires whenever the grid creates or
        /// reuses a row container, so the numbers stay right after scrolling.
        /// </summary>
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// The Authenticate button closes without any quantity check. It sets OKClicked and
        /// validClick but not _okClicked.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            cwin.OKClicked = true;
            validClick = true;
            cwin.Close();
        }

        /// <summary>
        /// Closes without setting OKClicked or validClick, so callers treat it as an abandoned
        /// claim.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            cwin.Close();
        }

        #region Methods

        /// <summary>
        /// Builds one grid row per offer element for the classic POS. The first element supplies
        /// the header brand or category. Each row's eligible quantity is floor(FreeQty × total
        /// bought ÷ Qty), raised to at least 1, minus the free units already on the bill for the
        /// same item.
        /// </summary>
        public void FillFreeQtyProducts(List<XElement> freeProductsList, decimal qty, long productId)
        {
            int iCount = 0;

            foreach (var e in freeProductsList)
            {
                iCount++;

                // Only the first element sets the header ProductBrand. Later elements marked
                // IsSameProduct copy that same value into their rows.
                if (iCount == 1)
                {
                    if (e.Attribute("ProductId") != null)
                        _giftData.ProductBrand = lh.GetMasterDataFromDataBaseUsingMstId(e.Attribute("ProductId").Value);
                }

                AccountingGiftProductsBodyData data = new AccountingGiftProductsBodyData();

                // IsSameProduct = 1 means the free item is the bought item. Its barcode and
                // barcode-wise flag come from EANCode and IsBarcodeWise, and it also sets the
                // header Qty.
                if (e.Attribute("IsSameProduct") != null && Convert.ToInt32(e.Attribute("IsSameProduct").Value) == 1)
                {
                    if (e.Attribute("Qty") != null)
                        _giftData.Qty = Convert.ToDecimal(e.Attribute("Qty").Value);

                    data.ProductBrand = _giftData.ProductBrand;
                    if (e.Attribute("EANCode") != null)
                        data.Barcode = e.Attribute("EANCode").Value;
                    if (e.Attribute("IsBarcodeWise") != null)
                        data.Apply = Convert.ToInt32(e.Attribute("IsBarcodeWise").Value);
                }
                else
                {
                    // When the free item differs from the bought item, the row takes its product,
                    // barcode and barcode-wise flag from the FreeProduct* attributes instead.
                    if (e.Attribute("FreeProduct") != null)
                        data.ProductBrand = lh.GetMasterDataFromDataBaseUsingMstId(e.Attribute("FreeProduct").Value);
                    if (e.Attribute("FreeProductBarcode") != null)
                        data.Barcode = e.Attribute("FreeProductBarcode").Value;
                    if (e.Attribute("IsFreeProductBarcodeWise") != null)
                        data.Apply = Convert.ToInt32(e.Attribute("IsFreeProductBarcodeWise").Value);
                }

                if (e.Attribute("FreeQty") != null)
                    data.FreeQty = Convert.ToDecimal(e.Attribute("FreeQty").Value);

                // totalQty is the quantity now being added plus matching bill lines not yet used
                // for free items. givenQty is the quantity of free lines already placed for this
                // brand or category. With any other scheme type both stay 0, and the row ends with
                // eligible quantity 1.
                decimal totalQty = 0;
                decimal givenQty = 0;
                if (_schemeProType == (int)SchemeOffersPropertyTypes.ProductBrand)
                {
                    totalQty = qty + _viewModel._bodyDataSource.Where(x => x.Brand.Id.Equals(_giftData.ProductBrand.Id) && x.Product.Id.Equals(productId) && x.FreeQtyGiven == false && x.IsQtyProductWiseApply == false).Sum(x => x.Qty);
                    givenQty = _viewModel._bodyDataSource.Where(x => x.FreeQtyGiven == true && x.IsQtyBrandWiseApply == true && x.ByProduct.Id.Equals(_giftData.ProductBrand.Id) && x.Product.Id.Equals(productId)).Sum(x => x.Qty);
                }
                else if (_schemeProType == (int)SchemeOffersPropertyTypes.Catgory)
                {
                    // For category schemes the header label and the free column header are
                    // renamed, because ProductBrand then holds a category.
                    lblProduct.Text = "Category";
                    dgtcFreeProduct.Header = "Free Category";
                    totalQty = qty + _viewModel._bodyDataSource.Where(x => x.Category.Id.Equals(_giftData.ProductBrand.Id) && x.FreeQtyGiven == false && x.IsQtyProductWiseApply == false && x.IsQtyBrandWiseApply == false).Sum(x => x.Qty);
                    givenQty = _viewModel._bodyDataSource.Where(x => x.FreeQtyGiven == true && x.IsQtyCatgoryWiseApply == true && x.ByProduct.Id.Equals(_giftData.ProductBrand.Id)).Sum(x => x.Qty);
                }

                decimal eligQty = 0;

                // Reads FreeQty and Qty straight from the element. It computes the ratio and
                // formats it with invariant culture so the decimal separator is always '.', then
                // keeps the text before the point. Example: FreeQty 1, Qty 3, totalQty 7 gives
                // 2.333…, which becomes "2".
                string[] aryQty = ((Convert.ToDecimal(e.Attribute("FreeQty").Value) * totalQty) / Convert.ToDecimal(e.Attribute("Qty").Value)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

                int iQty = 0;
                if (aryQty != null && aryQty.Count() > 0)
                {
                    int.TryParse(aryQty[0], out iQty);
                    // A ratio below 1 still grants one free unit. For example, FreeQty 1, Qty 3
                    // and totalQty 2 gives 0.666…, which becomes "0" and then 1.
                    if (iQty == 0)
                        iQty = 1;

                    // Free units already placed on the bill are subtracted. For example, iQty 2
                    // with givenQty 1 leaves 1 eligible. The result can be zero or negative, and
                    // such rows are skipped by FillingValuesOfTheEnteredBarcode.
                    eligQty = iQty - givenQty;
                }

                data.EligFreeQty = eligQty;
                _giftDataSource.Add(data);
            }
        }

        /// <summary>
        /// New POS version of the row builder. The header holds a product rather than a brand or
        /// category, and the sums match bill lines by product id only, with no scheme-type
        /// branching.
        /// </summary>
        public void FillFreeQtyProductsForNewPOS(List<XElement> freeProductsList, decimal qty)
        {
            int iCount = 0;

            foreach (var e in freeProductsList)
            {
                iCount++;

                if (iCount == 1)
                {
                    if (e.Attribute("ProductId") != null)
                        _giftData.Product = lh.GetMasterDataFromDataBaseUsingMstId(e.Attribute("ProductId").Value);

                    if (e.Attribute("Qty") != null)
                        _giftData.Qty = Convert.ToDecimal(e.Attribute("Qty").Value);
                }

                AccountingGiftProductsBodyData data = new AccountingGiftProductsBodyData();

                if (e.Attribute("IsSameProduct") != null && Convert.ToInt32(e.Attribute("IsSameProduct").Value) == 1)
                {
                    data.Product = _giftData.Product;
                    if (e.Attribute("EANCode") != null)
                        data.Barcode = e.Attribute("EANCode").Value;
                    if (e.Attribute("IsBarcodeWise") != null)
                        data.Apply = Convert.ToInt32(e.Attribute("IsBarcodeWise").Value);
                }
                else
                {
                    if (e.Attribute("FreeProduct") != null)
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(e.Attribute("FreeProduct").Value);
                    if (e.Attribute("FreeProductBarcode") != null)
                        data.Barcode = e.Attribute("FreeProductBarcode").Value;
                    if (e.Attribute("IsFreeProductBarcodeWise") != null)
                        data.Apply = Convert.ToInt32(e.Attribute("IsFreeProductBarcodeWise").Value);
                }

                if (e.Attribute("FreeQty") != null)
                    data.FreeQty = Convert.ToDecimal(e.Attribute("FreeQty").Value);

                // Bought quantity is this entry plus unclaimed lines of the same product. Given
                // quantity is free lines whose ByProduct is that product.
                var totalQty = qty + _smviewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_giftData.Product.Id) && x.FreeQtyGiven == false).Sum(x => x.Qty);
                var givenQty = _smviewModel._bodyDataSource.Where(x => x.FreeQtyGiven == true && x.ByProduct.Id.Equals(_giftData.Product.Id)).Sum(x => x.Qty);

                decimal eligQty = 0;

                string[] aryQty = ((Convert.ToDecimal(e.Attribute("FreeQty").Value) * totalQty) / Convert.ToDecimal(e.Attribute("Qty").Value)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

                int iQty = 0;
                if (aryQty != null && aryQty.Count() > 0)
                {
                    int.TryParse(aryQty[0], out iQty);
                    if (iQty == 0)
                        iQty = 1;

                    eligQty = iQty - givenQty;
                }

                data.EligFreeQty = eligQty;
                _giftDataSource.Add(data);
            }
        }

        /// <summary>
        /// Sales invoice version of the row builder. It works like the new POS one but reads the
        /// invoice view model's body lines.
        /// </summary>
        public void FillFreeQtyProductsForDeliveries(List<XElement> freeProductsList, decimal qty)
        {
            int iCount = 0;

            foreach (var e in freeProductsList)
            {
                iCount++;

                if (iCount == 1)
                {
                    if (e.Attribute("ProductId") != null)
                        _giftData.Product = lh.GetMasterDataFromDataBaseUsingMstId(e.Attribute("ProductId").Value);

                    if (e.Attribute("Qty") != null)
                        _giftData.Qty = Convert.ToDecimal(e.Attribute("Qty").Value);
                }

                AccountingGiftProductsBodyData data = new AccountingGiftProductsBodyData();

                if (e.Attribute("IsSameProduct") != null && Convert.ToInt32(e.Attribute("IsSameProduct").Value) == 1)
                {
                    data.Product = _giftData.Product;
                    if (e.Attribute("EANCode") != null)
                        data.Barcode = e.Attribute("EANCode").Value;
                    if (e.Attribute("IsBarcodeWise") != null)
                        data.Apply = Convert.ToInt32(e.Attribute("IsBarcodeWise").Value);
                }
                else
                {
                    if (e.Attribute("FreeProduct") != null)
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(e.Attribute("FreeProduct").Value);
                    if (e.Attribute("FreeProductBarcode") != null)
                        data.Barcode = e.Attribute("FreeProductBarcode").Value;
                    if (e.Attribute("IsFreeProductBarcodeWise") != null)
                        data.Apply = Convert.ToInt32(e.Attribute("IsFreeProductBarcodeWise").Value);
                }

                if (e.Attribute("FreeQty") != null)
                    data.FreeQty = Convert.ToDecimal(e.Attribute("FreeQty").Value);

                // Same sums as the new POS path, taken over the invoice body lines.
                var totalQty = qty + _siviewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_giftData.Product.Id) && x.FreeQtyGiven == false).Sum(x => x.Qty);
                var givenQty = _siviewModel._bodyDataSource.Where(x => x.FreeQtyGiven == true && x.ByProduct.Id.Equals(_giftData.Product.Id)).Sum(x => x.Qty);

                decimal eligQty = 0;

                string[] aryQty = ((Convert.ToDecimal(e.Attribute("FreeQty").Value) * totalQty) / Convert.ToDecimal(e.Attribute("Qty").Value)).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

                int iQty = 0;
                if (aryQty != null && aryQty.Count() > 0)
                {
                    int.TryParse(aryQty[0], out iQty);
                    if (iQty == 0)
                        iQty = 1;

                    eligQty = iQty - givenQty;
                }

                data.EligFreeQty = eligQty;
                _giftDataSource.Add(data);
            }
        }

        /// <summary>
        /// Enter in the product combo claims one unit for the selected product. Without a selection
        /// it only shows a prompt.
        /// </summary>
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (_giftData.HProduct != null && _giftData.HProduct.Id > 0)
                {
                    AddProductsDatatoBody();
                }
                else
                    msh.MessageBox(MessageType.Information, "Please select the product.");
            }
        }

        /// <summary>
        /// Claims one free unit for the combo selection. It finds the first row whose brand or
        /// category matches the selected product's and adds one unit there if the eligible quantity
        /// allows. The loop stops at the first matching row whether or not it had room, so a later
        /// row with the same brand is never tried.
        /// </summary>
        private void AddProductsDatatoBody()
        {
            bool isFind = false;

            foreach (var data in _giftDataSource)
            {
                if (ValidateProductBrand(data))
                {
                    // Example: EligFreeQty 2 and Qty 1 passes (2 >= 2), and Qty becomes 2. A third
                    // unit would fail, because 2 >= 3 is false.
                    if (data.EligFreeQty >= (data.Qty + 1))
                    {
                        data.Product = _giftData.HProduct;

                        if (_schemeProType == (int)SchemeOffersPropertyTypes.ProductBrand)
                        {
                            data.Brand = _giftData.ProductBrand;
                        }
                        else if (_schemeProType == (int)SchemeOffersPropertyTypes.Catgory)
                        {
                            data.Category = _giftData.ProductBrand;
                        }
                        data.Qty += 1;
                        data.Select = 1;
                        data.GivenFreeQty += 1;
                        data.FreeProduct = _giftData.ProductBrand;
                        // Re-runs the OK check silently, so the dialog closes once this claim
                        // fills a row.
                        btnPrint_Click(null, null);
                        isFind = true;
                        break;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Don't exceed the eligible free qty.");
                        isFind = true;
                        break;
                    }
                }
            }

            if (!isFind)
                msh.MessageBox(MessageType.Information, "Please enter valid product.");
        }

        /// <summary>
        /// Compares a row's ProductBrand with the selected product's brand for brand schemes, or
        /// with its category for category schemes. Any other scheme type never matches.
        /// </summary>
        private bool ValidateProductBrand(AccountingGiftProductsBodyData data)
        {
            if (_schemeProType == (int)SchemeOffersPropertyTypes.ProductBrand)
            {
                if (data.ProductBrand.Id.Equals(_giftData.HProductBrandId))
                {
                    return true;
                }
            }
            else if (_schemeProType == (int)SchemeOffersPropertyTypes.Catgory)
            {
                if (data.ProductBrand.Id.Equals(_giftData.HProductCategoryId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reloads the combo list each time the combo is loaded, so it reflects the product master
        /// at that moment.
        /// </summary>
        private void comboWSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            LoadedForWSProductComboBox();
        }

        /// <summary>
        /// Keeps WSProductList and the combo items on the same list. The preview handlers filter
        /// WSProductList, so both must stay in step.
        /// </summary>
        private void LoadedForWSProductComboBox()
        {
            WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            comboWSProduct.ItemsSource = WSProductList;
        }

        /// <summary>
        /// Delegates type-ahead filtering of the product combo to ConfigurationHelper, using the
        /// cached WSProductList.
        /// </summary>
        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.AccountingProduct, sender as ComboBox, e, WSProductList, MasterType.Product, 0);
        }

        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.AccountingProduct, sender as ComboBox, e, WSProductList, MasterType.Product, 0);
        }

        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Enter in the barcode box dispatches on the mode set by the constructor. The new POS flag
        /// is checked first, then deliveries, and the classic POS path is the fallback.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (IsNewPOS)
                {
                    AddBarcodesDataToBodyForNewPOS();
                }
                else if (isDeliveries)
                {
                    AddBarcodesDataToBodyForDeliveries();
                }
                else
                {
                    AddBarcodesDataToBody();
                }
            }
        }

        /// <summary>
        /// Classic POS barcode claim. It resolves the typed barcode against the header storage bin,
        /// which may return several matches. When the user has to pick among several matches, that
        /// happens in DuplicateBarcodePopUpUC. The chosen element then goes through the brand,
        /// category and same-product checks before FillingValuesOfTheEnteredBarcode applies it.
        /// </summary>
        private void AddBarcodesDataToBody()
        {
            // A throwaway combo box passed to the barcode helper. Its GotFocus handler returns
            // focus to the barcode box and selects the text, so anything that focuses it leaves
            // the user ready to scan again.
            var selectCB = new ComboBox();
            selectCB.GotFocus += new RoutedEventHandler(cb_GotFocus);
            // Requires a typed barcode and a storage bin with a positive id on the header, because
            // the lookup resolves stock against that bin.
            if (!string.IsNullOrEmpty(txtBarcode.Text) && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
            {
                string xeleString = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(txtBarcode.Text, _viewModel._headerData.StorageBin, txtBarcode, selectCB, new List<SplitableBarcodeConfigurationData>());
                List<XElement> xeleList = abh.GetXelementListByGivenString(xeleString);

                if (xeleList != null && xeleList.Count > 0)
                {
                    // A single match is used directly. Several matches open the duplicate-barcode
                    // picker, and nothing happens if that picker is not confirmed.
                    if (xeleList.Count == 1)
                    {
                        // The extra same-product check applies only when the scanned item's brand
                        // matches, or its category matches and the scheme type is Product. Any
                        // other scanned item goes straight to FillingValuesOfTheEnteredBarcode,
                        // which does its own brand and category check.
                        if (_brandId.Equals(Convert.ToInt64(xeleList[0].Attribute("BrandId").Value)) || (_categoryId.Equals(Convert.ToInt64(xeleList[0].Attribute("CategoryId").Value)) && _schemeType == (int)ProductSchemeType.Product))
                        {
                            // If any offer element gives the same product free, the scanned
                            // product must appear among the offer's nested elements before it is
                            // accepted.
                            var sameProductData = _freeProductsList.Where(x => x.Attribute("IsSameProduct") != null && Convert.ToInt32(x.Attribute("IsSameProduct").Value).Equals(1)).ToList();

                            if (sameProductData != null && sameProductData.Count > 0)
                            {
                                // Looks two levels below each offer element (children, then their
                                // children) for elements with a ProductId, and compares those ids
                                // with the scanned product.
                                var offersElementsList = _freeProductsList.Elements().Elements().ToList();
                                var productOffers = offersElementsList.Where(x => x.Attribute("ProductId") != null && Convert.ToInt64(x.Attribute("ProductId").Value).Equals(Convert.ToInt64(xeleList[0].Attribute("ProductId").Value))).ToList();

                                if (productOffers != null && productOffers.Count > 0)
                                {
                                    FillingValuesOfTheEnteredBarcode(xeleList[0]);
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Information, "Please enter barcode Which are in Schemes.");
                                    txtBarcode.Focus();
                                }
                            }
                            else
                                FillingValuesOfTheEnteredBarcode(xeleList[0]);
                        }
                        else
                            FillingValuesOfTheEnteredBarcode(xeleList[0]);

                    }
                    else
                    {
                        // The picker gets the POS menu id and exposes the chosen element through
                        // xEle once it is confirmed.
                        DuplicateBarcodePopUpUC barcodeWin = new DuplicateBarcodePopUpUC(xeleList, (int)MenuItemId.Accounting_POS);
                        if (barcodeWin.cwin.OKClicked)
                        {
                            if (_brandId.Equals(Convert.ToInt64(barcodeWin.xEle.Attribute("BrandId").Value)) || (_categoryId.Equals(Convert.ToInt64(barcodeWin.xEle.Attribute("CategoryId").Value)) && _schemeType == (int)ProductSchemeType.Product))
                            {
                                var sameProductData = _freeProductsList.Where(x => x.Attribute("IsSameProduct") != null && Convert.ToInt32(x.Attribute("IsSameProduct").Value).Equals(1)).ToList();

                                if (sameProductData != null && sameProductData.Count > 0)
                                {
                                    var offersElementsList = _freeProductsList.Elements().Elements().ToList();
                                    var productOffers = offersElementsList.Where(x => x.Attribute("ProductId") != null && Convert.ToInt64(x.Attribute("ProductId").Value).Equals(Convert.ToInt64(barcodeWin.xEle.Attribute("ProductId").Value))).ToList();

                                    if (productOffers != null && productOffers.Count > 0)
                                    {
                                        FillingValuesOfTheEnteredBarcode(barcodeWin.xEle);
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Information, "Please enter barcode Which are in Schemes.");
                                        txtBarcode.Focus();
                                    }
                                }
                                else
                                    FillingValuesOfTheEnteredBarcode(barcodeWin.xEle);
                            }
                            else
                                FillingValuesOfTheEnteredBarcode(barcodeWin.xEle);
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter barcode.");
                txtBarcode.Focus();
            }
            // Runs after every attempt, matched or not, so the header barcode value is emptied and
            // the cursor is back in the barcode box for the next scan.
            _giftData.BarcodeNumber = string.Empty;
            txtBarcode.Focus();
        }

        /// <summary>
        /// Sales invoice barcode claim. It resolves the barcode against the invoice header's
        /// storage bin and, unlike the classic POS path, skips the brand, category and offer
        /// pre-checks.
        /// </summary>
        private void AddBarcodesDataToBodyForDeliveries()
        {
            var selectCB = new ComboBox();
            selectCB.GotFocus += new RoutedEventHandler(cb_GotFocus);
            if (!string.IsNullOrEmpty(txtBarcode.Text) && _siviewModel._headerData.StorageBin != null && _siviewModel._headerData.StorageBin.Id > 0)
            {
                string xeleString = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(txtBarcode.Text, _siviewModel._headerData.StorageBin, txtBarcode, selectCB, new List<SplitableBarcodeConfigurationData>());
                List<XElement> xeleList = abh.GetXelementListByGivenString(xeleString);

                if (xeleList != null && xeleList.Count > 0)
                {
                    if (xeleList.Count == 1)
                    {
                        FillingValuesOfTheEnteredBarcode(xeleList[0]);
                    }
                    else
                    {
                        DuplicateBarcodePopUpUC barcodeWin = new DuplicateBarcodePopUpUC(xeleList, (int)MenuItemId.SalesInvoices);
                        if (barcodeWin.cwin.OKClicked)
                        {
                            FillingValuesOfTheEnteredBarcode(barcodeWin.xEle);
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter barcode.");
                txtBarcode.Focus();
            }
            _giftData.BarcodeNumber = string.Empty;
            txtBarcode.Focus();
        }

        /// <summary>
        /// New POS barcode claim. It follows the same flow as the delivery path but uses the new
        /// POS header bin and the POS menu id for the duplicate picker.
        /// </summary>
        private void AddBarcodesDataToBodyForNewPOS()
        {
            var selectCB = new ComboBox();
            selectCB.GotFocus += new RoutedEventHandler(cb_GotFocus);
            if (!string.IsNullOrEmpty(txtBarcode.Text) && _smviewModel._headerData.StorageBin != null && _smviewModel._headerData.StorageBin.Id > 0)
            {
                string xeleString = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(txtBarcode.Text, _smviewModel._headerData.StorageBin, txtBarcode, selectCB, new List<SplitableBarcodeConfigurationData>());
                List<XElement> xeleList = abh.GetXelementListByGivenString(xeleString);

                if (xeleList != null && xeleList.Count > 0)
                {
                    if (xeleList.Count == 1)
                    {
                        FillingValuesOfTheEnteredBarcode(xeleList[0]);
                    }
                    else
                    {
                        DuplicateBarcodePopUpUC barcodeWin = new DuplicateBarcodePopUpUC(xeleList, (int)MenuItemId.Accounting_POS);
                        if (barcodeWin.cwin.OKClicked)
                        {
                            FillingValuesOfTheEnteredBarcode(barcodeWin.xEle);
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter barcode.");
                txtBarcode.Focus();
            }
            _giftData.BarcodeNumber = string.Empty;
            txtBarcode.Focus();
        }

        /// <summary>
        /// A row matches a scanned item when its ProductBrand id equals the item's brand (brand
        /// schemes) or category (category schemes). When the row's Apply is 1, the barcode must
        /// also match, ignoring case: for example, a row barcode "AB12" accepts a scan of "ab12".
        /// </summary>
        private bool ValidateProductBranWithBarcode(AccountingGiftProductsBodyData data, string barcode, long brandId, long categoryId)
        {
            if (_schemeProType == (int)SchemeOffersPropertyTypes.ProductBrand)
            {
                if (data.ProductBrand.Id.Equals(brandId) && (data.Apply == 1 ? data.Barcode.ToLower().Equals(barcode.ToLower()) : true))
                {
                    return true;
                }
            }
            else if (_schemeProType == (int)SchemeOffersPropertyTypes.Catgory)
            {
                if (data.ProductBrand.Id.Equals(categoryId) && (data.Apply == 1 ? data.Barcode.ToLower().Equals(barcode.ToLower()) : true))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Applies one scanned unit to the first row that can take it. It copies the barcode
        /// element's product details, rates and attributes onto the row, bumps Qty and
        /// GivenFreeQty, and re-runs the OK check. With no rows at all it does nothing and shows no
        /// message.
        /// </summary>
        private void FillingValuesOfTheEnteredBarcode(XElement dataXEle)
        {
            if (_giftDataSource != null && _giftDataSource.Count > 0)
            {
                bool isFind = false;
                Int64 productId = 0, ProductBrandId = 0, CategoryId = 0;
                string barcode = string.Empty;

                if (dataXEle.Attribute("ProductId") != null)
                    productId = Convert.ToInt64(dataXEle.Attribute("ProductId").Value);
                // A Product name attribute, when present, is read after ProductId and overrides
                // it, through a lookup by name in the products master.
                if (dataXEle.Attribute("Product") != null)
                    productId = lh.GetMasterDataFromDataBaseUsingName(dataXEle.Attribute("Product").Value, Convert.ToInt32(MstTypeId.Products)).Id;
                if (dataXEle.Attribute("Barcode") != null)
                    barcode = dataXEle.Attribute("Barcode").Value;
                if (dataXEle.Attribute("BrandId") != null)
                    ProductBrandId = Convert.ToInt64(dataXEle.Attribute("BrandId").Value);
                if (dataXEle.Attribute("CategoryId") != null)
                    CategoryId = Convert.ToInt64(dataXEle.Attribute("CategoryId").Value);

                // Rows with no eligible quantity left, zero or negative, are never offered a
                // claim.
                var offersProductsList = _giftDataSource.Where(x => x.EligFreeQty > 0).ToList();

                if (offersProductsList != null && offersProductsList.Count > 0)
                {
                    foreach (var data in offersProductsList)
                    {
                        if (ValidateProductBranWithBarcode(data, barcode, ProductBrandId, CategoryId))
                        {
                            // Same limit as the combo path: the row takes another unit only while
                            // Qty + 1 stays within EligFreeQty. The first matching row ends the
                            // search either way.
                            if (data.EligFreeQty >= (data.Qty + 1))
                            {
                                data.Product = new ListHelper().GetMasterDataFromDataBaseUsingMstId(productId.ToString());
                                data.Qty += 1;
                                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                                if (mstBaseUnitData != null)
                                    data.Unit = mstBaseUnitData.BaseUnit;
                                if (dataXEle.Attribute("Barcode") != null)
                                    data.Barcode = dataXEle.Attribute("Barcode").Value;
                                if (dataXEle.Attribute("ColorId") != null)
                                {
                                    data.Color = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ColorId").Value);
                                }
                                if (dataXEle.Attribute("SizeId") != null)
                                {
                                    data.Size = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("SizeId").Value);
                                }
                                if (dataXEle.Attribute("Qty") != null)
                                    data.AvailableQty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);

                                // With barcode-wise rates on, the row takes the barcode's own
                                // rates. Rate uses SalesRate when present and otherwise falls back
                                // to PRate, which at this point still holds the barcode's Rate
                                // attribute.
                                if (LoginUserOptions.EnableBarcodeWiseRates)
                                {
                                    if (dataXEle.Attribute("Rate") != null)
                                        data.PRate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);
                                    if (dataXEle.Attribute("SalesRate") != null)
                                    {
                                        data.Rate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                                    }
                                    else
                                    {
                                        data.Rate = data.PRate;
                                    }

                                    if (dataXEle.Attribute("MRP") != null)
                                    {
                                        data.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                                    }
                                }
                                if (dataXEle.Attribute("BrandId") != null)
                                    data.Brand = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BrandId").Value);
                                if (dataXEle.Attribute("CategoryId") != null)
                                    data.Category = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("CategoryId").Value);
                                if (dataXEle.Attribute("SubCategoryId") != null)
                                    data.SubCategory = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("SubCategoryId").Value);
                                if (dataXEle.Attribute("TypeId") != null)
                                    data.Type = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("TypeId").Value);
                                if (dataXEle.Attribute("SubTypeId") != null)
                                    data.SubType = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("SubTypeId").Value);
                                if (dataXEle.Attribute("StyleId") != null)
                                    data.Style = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("StyleId").Value);
                                if (dataXEle.Attribute("VariantId") != null)
                                    data.Variant = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("VariantId").Value);
                                if (dataXEle.Attribute("ConsignmentNo") != null)
                                    data.ConsignmentNo = dataXEle.Attribute("ConsignmentNo").Value;
                                if (dataXEle.Attribute("PartNo2") != null)
                                    data.PartNo2 = dataXEle.Attribute("PartNo2").Value;
                                if (dataXEle.Attribute("RatioWithVAT") != null)
                                    data.RatioWithVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithVAT").Value);
                                if (dataXEle.Attribute("RatioWithoutVAT") != null)
                                    data.RatioWithoutVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithoutVAT").Value);
                                // Applied after the barcode-wise block and regardless of that
                                // option, so a PRate attribute always has the final say on PRate.
                                // For example, Rate 10 and PRate 12 with no SalesRate leave Rate
                                // 10 and PRate 12.
                                if (dataXEle.Attribute("PRate") != null)
                                    data.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);
                                if (dataXEle.Attribute("SalesRate") != null)
                                    data.SalesRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                                if (dataXEle.Attribute("MarginRate") != null)
                                    data.MarginPercentage = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);
                                if (dataXEle.Attribute("SDiscRate") != null)
                                    data.SaleDiscPercentage = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                                if (dataXEle.Attribute("CurrencyId") != null)
                                {
                                    data.Currency = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("CurrencyId").Value);
                                }
                                if (dataXEle.Attribute("ExchangeRate") != null)
                                {
                                    data.ExchangeRate = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);
                                }
                                if (dataXEle.Attribute("ExpiryDate") != null)
                                {
                                    data.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value).ToShortDateString();
                                }
                                if (dataXEle.Attribute("RackId") != null)
                                    data.Rack = lh.GetCommonMstData(dataXEle.Attribute("RackId").Value);
                                if (dataXEle.Attribute("StyleNo") != null)
                                    data.StyleNo = dataXEle.Attribute("StyleNo").Value;
                                if (dataXEle.Attribute("UPLUG") != null)
                                    data.UPLUG = Convert.ToInt32(dataXEle.Attribute("UPLUG").Value);

                                // Marks the row as used, counts the free unit, records the header
                                // item as the product that earned it, and lets the OK check close
                                // the dialog if this row is now fully claimed.
                                data.Select = 1;
                                data.GivenFreeQty += 1;
                                data.FreeProduct = _giftData.ProductBrand;
                                btnPrint_Click(null, null);

                                isFind = true;
                                break;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Don't exceed the eligible free qty.");

                                isFind = true;
                                break;
                            }
                        }
                    }
                }

                // Shown when no row with eligible quantity matched, and also when no row had any
                // eligible quantity left.
                if (!isFind)
                    msh.MessageBox(MessageType.Information, "Please give the valid product.");
            }
        }

        /// <summary>
        /// Handler for the helper combo boxes built in the barcode paths. It keeps keyboard focus,
        /// and the selected text, in the barcode box.
        /// </summary>
        void cb_GotFocus(object sender, RoutedEventArgs e)
        {
            txtBarcode.Focus();
            txtBarcode.SelectAll();
        }

        #endregion

    }
}
