/*
 * Lets the user hand out the free units a promotion grants, inside a CustomWindow titled
 * "Schemes". Each of the three constructors takes a different sales view model. It stores that
 * model, sets a flag and fills the grid from promotion XML elements, working out each row's
 * eligible free quantity from the lines already on that sale. Free units are then added one at a
 * time, either by picking a product in the combo box and pressing Enter or by scanning a barcode.
 * After each addition a silent acceptance check closes the window as soon as any row's given
 * quantity equals its eligible quantity, and the caller reads cwin.OKClicked and validClick for
 * the outcome.
 */
namespace RalbeFen
{
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;
    using ZendaVan.Configuration;
    using RalbeFen.Helpers;
    using System;
    using System.Data;
    using System.Linq;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Xml.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using PrivoLia;
    using PrivoLia.TransactionsModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;

    /// <summary>
    /// Interaction logic for AccPOSSchemesAndOffersFreeProductUC.xaml
    /// </summary>
    public partial class AccPOSSchemesAndOffersFreeProductUC : UserControl
    {
        #region properties

        /// <summary>
        /// Set to true by both the Authenticate button and the acceptance check just before the
        /// window closes; it stays false after Cancel.
        /// </summary>
        public bool validClick = false;
        /// <summary>
        /// Set only by the acceptance check in btnPrint_Click, so it separates acceptance through
        /// matching quantities from acceptance through the Authenticate button.
        /// </summary>
        public bool _okClicked = false;
        /// <summary>
        /// Host window created in every constructor; btnOk_Click and btnPrint_Click set its
        /// OKClicked flag before closing it.
        /// </summary>
        public CustomWindow cwin;
        DataConnHelper dch;
        ConfigurationHelper ch;
        ListHelper lh;
        MSGHelper msh;
        AccountBarcodeHelper abh;
        /// <summary>
        /// Header data bound to wpHeader. Product holds the promoted product read from the first
        /// promotion element, and HProduct is what comboWSProduct_KeyDown checks as the chosen
        /// product.
        /// </summary>
        public AccountingGiftProductsBodyData _giftData;
        /// <summary>
        /// Grid rows, one per promotion element, bound to dgBody so rows added by the fill methods
        /// appear in the grid.
        /// </summary>
        public ObservableCollection<AccountingGiftProductsBodyData> _giftDataSource;
        /// <summary>
        /// Products offered in comboWSProduct; the auto-complete handlers search this list, and it
        /// is reloaded whenever the combo box loads.
        /// </summary>
        List<CommonMstData> WSProductList;
        /// <summary>
        /// Only the view model passed to the constructor that ran is set; the other two stay null,
        /// and the IsNewPOS and isDeliveries flags decide which one barcode entry reads.
        /// </summary>
        AccountingPOSViewModel _viewModel;
        AccountingPOSViewModelNew _smviewModel;
        SalesInvoicesViewModel _siviewModel;
        /// <summary>
        /// When both flags are false, the AccountingPOSViewModel constructor ran; each constructor
        /// sets at most one of them to true.
        /// </summary>
        bool IsNewPOS = false;
        bool isDeliveries = false;
        #endregion

        #region Constructor

        public AccPOSSchemesAndOffersFreeProductUC (List<XElement> freeProductsList,AccountingPOSViewModel viewModel,decimal qty)
        {
            // InitializeComponent must run first because the lines below use wpHeader, dgBody and
            // the combo box declared in the XAML.
            InitializeComponent();

            //context initialization
            dch = new DataConnHelper();
            lh = new ListHelper();
            msh = new MSGHelper ();
            ch = new ConfigurationHelper();
            abh = new AccountBarcodeHelper();
            _giftData = new AccountingGiftProductsBodyData();
            _giftDataSource = new ObservableCollection<AccountingGiftProductsBodyData>();
            IsNewPOS = false;
            // The view model is stored before FillFreeQtyProducts runs, since that method reads
            // its body lines.
            _viewModel = viewModel;

            WSProductList = new List<CommonMstData>();
            wpHeader.DataContext = _giftData;
            dgBody.ItemsSource = _giftDataSource;
            // Uses lh, so it has to follow the helper creation above.
            LoadedForWSProductComboBox();
            cwin = new CustomWindow(this, "Authenticate", "Cancel",
                "Schemes", true);
            cwin.Width = 600;
            cwin.Height = 450;
            cwin.isOkClickEventDisabled = true;
            cwin.btnOk.Width = 80;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            cwin.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
            // Needs cwin, so it follows the window's creation; it turns the print button into the
            // OK button that checks given quantities.
            AddAuthenticateButtonToCustomWindow();
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            // Runs last, so rows land in a collection already bound to the grid, and the stored
            // view model is available for the quantity sums.
            FillFreeQtyProducts(freeProductsList,qty);
        }

        /// <summary>
        /// Follows the same steps as the constructor above, but stores an
        /// AccountingPOSViewModelNew, sets IsNewPOS so barcode entry goes to
        /// AddBarcodesDataToBodyForNewPOS, and fills rows with FillFreeQtyProductsForNewPOS.
        /// </summary>
        public AccPOSSchemesAndOffersFreeProductUC(List<XElement> freeProductsList, AccountingPOSViewModelNew viewModel, decimal qty)
        {
            InitializeComponent();

            //context initialization
            dch = new DataConnHelper();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            abh = new AccountBarcodeHelper();
            msh = new MSGHelper();
            _giftData = new AccountingGiftProductsBodyData();
            _giftDataSource = new ObservableCollection<AccountingGiftProductsBodyData>();
            IsNewPOS = true;

            _smviewModel = viewModel;

            WSProductList = new List<CommonMstData>();
            wpHeader.DataContext = _giftData;
            dgBody.ItemsSource = _giftDataSource;
            LoadedForWSProductComboBox();
            cwin = new CustomWindow(this, "Authenticate", "Cancel",
                "Schemes", true);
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
        /// Follows the same steps again, but stores a SalesInvoicesViewModel, sets isDeliveries so
        /// barcode entry goes to AddBarcodesDataToBodyForDeliveries, and fills rows with
        /// FillFreeQtyProductsForDeliveries.
        /// </summary>
        public AccPOSSchemesAndOffersFreeProductUC(List<XElement> freeProductsList, SalesInvoicesViewModel viewModel, decimal qty)
        {
            InitializeComponent();

            //context initialization
            dch = new DataConnHelper();
            lh = new ListHelper();
            msh = new MSGHelper();
            ch = new ConfigurationHelper();
            abh = new AccountBarcodeHelper();
            _giftData = new AccountingGiftProductsBodyData();
            _giftDataSource = new ObservableCollection<AccountingGiftProductsBodyData>();
            isDeliveries = true;

            _siviewModel = viewModel;

            WSProductList = new List<CommonMstData>();
            wpHeader.DataContext = _giftData;
            dgBody.ItemsSource = _giftDataSource;
            LoadedForWSProductComboBox();
            cwin = new CustomWindow(this, "Authenticate", "Cancel",
                "Schemes", true);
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
      
        #endregion

        #region Methods

        /// <summary>
        /// added authenticate btn to custom window
        /// </summary>
        private void AddAuthenticateButtonToCustomWindow()
        {
            //check and add dummy button
            cwin.btnPrint.Style = (Style)cwin.MyStyle["btnStyle"];

            // The print button is shown and relabelled "OK", giving the window a second accept
            // button. Unlike the Authenticate button, it only closes the window when a row's given
            // quantity matches its eligible quantity.
            cwin.btnPrint.Visibility = Visibility.Visible;
            cwin.btnPrint.Content = "OK";
            cwin.btnPrint.Click += new RoutedEventHandler(btnPrint_Click);
        }

        /// <summary>
        /// Added  authenticate click event is causing From the screen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // Acceptance needs only one row whose given free quantity equals its eligible
            // quantity; the loop closes the window at the first such row and returns.
            if (_giftDataSource != null &&
              _giftDataSource.Count > 0)
            {
                foreach (AccountingGiftProductsBodyData dr in _giftDataSource)
                {
                    // Exact equality is required: a row with EligFreeQty 2 and GivenFreeQty 1 does
                    // not close the window.
                    if(dr.EligFreeQty == dr.GivenFreeQty)
                    {
                        _okClicked =true;
                        this.cwin.OKClicked = true;
                        this.validClick =true;
                        this.cwin.Close();
                        return;
                    }
                }
                // A null e means the call came from AddProductsDatatoBody or
                // FillingValuesOfTheEnteredBarcode after adding a unit. In that case the window
                // quietly stays open until quantities match, and only a real click shows the
                // message.
                if (e != null)
                {
                    msh.MessageBox(MessageType.Information, "Please check the given free qty.");
                    txtBarcode.Focus();
                }
            }
            else
            {
                // An empty grid can never be accepted through this button; here too the message
                // appears only for a real click.
                if (e != null)
                {
                    msh.MessageBox(MessageType.Information, "Please check the given free qty.");
                    txtBarcode.Focus();
                }
            }
        }

        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are numbered from 1, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The Authenticate button accepts without checking any quantities and leaves
            // _okClicked false.
            cwin.OKClicked = true;
            this.validClick = true;
            this.cwin.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without touching OKClicked or validClick.
            this.cwin.Close();
        }

        /// <summary>
        /// fill free qty product details
        /// </summary>
        public void FillFreeQtyProducts(List<XElement> freeProductsList,decimal qty)
        {
            // Each element of freeProductsList becomes one grid row. qty is the quantity being
            // added to the sale now, and it is counted together with the lines already in the view
            // model's body.
            int result = 0;
            foreach (var promoList in freeProductsList)
            {
                result = result + 1;
                // Only the first element sets the header product, so every row's quantities are
                // measured against that product.
                if (result == 1)
                {
                    if (promoList.Attribute("ProductId") != null)
                        _giftData.Product = lh.GetMasterDataFromDataBaseUsingMstId((promoList.Attribute("ProductId").Value));
                }
                AccountingGiftProductsBodyData AccountingGiftProductsBodyData = new AccountingGiftProductsBodyData();
                // For a same-product offer, the row gives the promoted product itself, with
                // barcode and barcode-wise flag taken from EANCode and IsBarcodeWise. In this
                // method the header Qty is also set only in this branch, from each same-product
                // element in turn.
                if (promoList.Attribute("IsSameProduct") != null && Convert.ToInt32(promoList.Attribute("IsSameProduct").Value) == 1)
                {
                    AccountingGiftProductsBodyData.Product = _giftData.Product;
                    if (promoList.Attribute("Qty") != null)
                        _giftData.Qty = Convert.ToDecimal(promoList.Attribute("Qty").Value);
                    if (promoList.Attribute("EANCode") != null)
                        AccountingGiftProductsBodyData.Barcode = promoList.Attribute("EANCode").Value;
                    if (promoList.Attribute("IsBarcodeWise") != null)
                        AccountingGiftProductsBodyData.Apply = Convert.ToInt32(promoList.Attribute("IsBarcodeWise").Value);
                }
                else
                {
                    // Otherwise the row names a different product through FreeProduct, with its
                    // own barcode and barcode-wise flag.
                    if (promoList.Attribute("FreeProduct") != null)
                        AccountingGiftProductsBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId((promoList.Attribute("FreeProduct").Value));
                    if (promoList.Attribute("FreeProductBarcode") != null)
                        AccountingGiftProductsBodyData.Barcode = promoList.Attribute("FreeProductBarcode").Value;
                    if (promoList.Attribute("IsFreeProductBarcodeWise") != null)
                        AccountingGiftProductsBodyData.Apply = Convert.ToInt32(promoList.Attribute("IsFreeProductBarcodeWise").Value);
                }
                if (promoList.Attribute("FreeQty") != null)
                    AccountingGiftProductsBodyData.FreeQty = Convert.ToDecimal(promoList.Attribute("FreeQty").Value);

                // Purchased quantity is the new qty plus every body line of the promoted product
                // that is not marked as a free line.
                decimal totalQty = (qty + _viewModel._bodyDataSource.Where(x => (x.Product.Id.Equals(_giftData.Product.Id) && !x.FreeQtyGiven)).Sum(x => x.Qty));

                // Free quantity already handed out for this product comes from body lines marked
                // FreeQtyGiven whose ByProduct is the promoted product.
                decimal alreadyGivenFreeQty = (_viewModel._bodyDataSource.Where(x => (x.FreeQtyGiven && x.ByProduct.Id.Equals(_giftData.Product.Id))).Sum(x => x.Qty));


                decimal promoEligQty = 0;
                // Entitlement is FreeQty times purchased quantity divided by Qty, cut to its
                // integer part by formatting with the invariant culture and keeping the text
                // before the '.'. Both attributes are read here without a null check, so each
                // element must carry them and Qty must be nonzero. Example: FreeQty 1, Qty 3, qty
                // 2 and five earlier paid units give 1*7/3 = 2.333…, text "2", so 2.
                string[] howmuchcanotProduce = (((Convert.ToDecimal(promoList.Attribute("FreeQty").Value) * totalQty) / Convert.ToDecimal(promoList.Attribute("Qty").Value))).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

                int howMuchCanProduce = 0;
                if (howmuchcanotProduce != null && (howmuchcanotProduce.Count()) > 0)
                {
                    Int32.TryParse(howmuchcanotProduce[0], out howMuchCanProduce);

                    // An integer part of 0, or text that does not parse, is raised to 1. For
                    // example, FreeQty 1, Qty 3 and a total of 2 give 0.666…, which becomes 0 and
                    // then 1.
                    if (howMuchCanProduce == 0)
                        howMuchCanProduce = 1;

                    // Subtracting what was already given leaves the remaining entitlement: in the
                    // example, 2 minus one free unit already given leaves 1. The result can be
                    // zero or negative, and such rows are skipped by barcode matching.
                    promoEligQty = howMuchCanProduce - alreadyGivenFreeQty; //promo offered qty
                }

                AccountingGiftProductsBodyData.EligFreeQty = promoEligQty;

                // Adding to the bound collection makes the row appear in dgBody.
                _giftDataSource.Add(AccountingGiftProductsBodyData);
            }
        }

        /// <summary>
        /// fill free qty product details
        /// </summary>
        public void FillFreeQtyProductsForNewPOS(List<XElement> freeProductsList, decimal qty)
        {
            // Uses the same calculation as FillFreeQtyProducts against the
            // AccountingPOSViewModelNew body. Here the header Qty comes from the first element's
            // Qty attribute rather than from the same-product branch.
            int result = 0;
            foreach (var promoList in freeProductsList)
            {
                result = result + 1;
                if (result == 1)
                {
                    if (promoList.Attribute("ProductId") != null)
                        _giftData.Product = lh.GetMasterDataFromDataBaseUsingMstId((promoList.Attribute("ProductId").Value));
                    if (promoList.Attribute("Qty") != null)
                        _giftData.Qty = Convert.ToDecimal(promoList.Attribute("Qty").Value);
                }
                AccountingGiftProductsBodyData AccountingGiftProductsBodyData = new AccountingGiftProductsBodyData();
                if (promoList.Attribute("IsSameProduct") != null && Convert.ToInt32(promoList.Attribute("IsSameProduct").Value) == 1)
                {
                    AccountingGiftProductsBodyData.Product = _giftData.Product;
                    if (promoList.Attribute("EANCode") != null)
                        AccountingGiftProductsBodyData.Barcode = promoList.Attribute("EANCode").Value;
                    if (promoList.Attribute("IsBarcodeWise") != null)
                        AccountingGiftProductsBodyData.Apply = Convert.ToInt32(promoList.Attribute("IsBarcodeWise").Value);
                }
                else
                {
                    if (promoList.Attribute("FreeProduct") != null)
                        AccountingGiftProductsBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId((promoList.Attribute("FreeProduct").Value));
                    if (promoList.Attribute("FreeProductBarcode") != null)
                        AccountingGiftProductsBodyData.Barcode = promoList.Attribute("FreeProductBarcode").Value;
                    if (promoList.Attribute("IsFreeProductBarcodeWise") != null)
                        AccountingGiftProductsBodyData.Apply = Convert.ToInt32(promoList.Attribute("IsFreeProductBarcodeWise").Value);
                }
                if (promoList.Attribute("FreeQty") != null)
                    AccountingGiftProductsBodyData.FreeQty = Convert.ToDecimal(promoList.Attribute("FreeQty").Value);

                // The paid quantity sum reads _smviewModel, which is set only by the
                // AccountingPOSViewModelNew constructor.
                decimal totalQty = (qty + _smviewModel._bodyDataSource.Where(x => (x.Product.Id.Equals(_giftData.Product.Id) && !x.FreeQtyGiven)).Sum(x => x.Qty));

                decimal alreadyGivenFreeQty = (_smviewModel._bodyDataSource.Where(x => (x.FreeQtyGiven && x.ByProduct.Id.Equals(_giftData.Product.Id))).Sum(x => x.Qty));


                decimal promoEligQty = 0;
                // Uses the same integer-part entitlement as FillFreeQtyProducts, so FreeQty and
                // Qty must be present and Qty nonzero.
                string[] howmuchcanotProduce = (((Convert.ToDecimal(promoList.Attribute("FreeQty").Value) * totalQty) / Convert.ToDecimal(promoList.Attribute("Qty").Value))).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

                int howMuchCanProduce = 0;
                if (howmuchcanotProduce != null && (howmuchcanotProduce.Count()) > 0)
                {
                    Int32.TryParse(howmuchcanotProduce[0], out howMuchCanProduce);

                    if (howMuchCanProduce == 0)
                        howMuchCanProduce = 1;

                    // For example, an entitlement of 3 with 2 units already given leaves 1 for
                    // this row.
                    promoEligQty = howMuchCanProduce - alreadyGivenFreeQty; //promo offered qty
                }

                AccountingGiftProductsBodyData.EligFreeQty = promoEligQty;

                _giftDataSource.Add(AccountingGiftProductsBodyData);
            }
        }

        /// <summary>
        /// Same as FillFreeQtyProductsForNewPOS, but sums the lines of the SalesInvoicesViewModel
        /// body; only the SalesInvoicesViewModel constructor calls it.
        /// </summary>
        public void FillFreeQtyProductsForDeliveries(List<XElement> freeProductsList, decimal qty)
        {
            int result = 0;
            foreach (var promoList in freeProductsList)
            {
                result = result + 1;
                if (result == 1)
                {
                    if (promoList.Attribute("ProductId") != null)
                        _giftData.Product = lh.GetMasterDataFromDataBaseUsingMstId((promoList.Attribute("ProductId").Value));
                    if (promoList.Attribute("Qty") != null)
                        _giftData.Qty = Convert.ToDecimal(promoList.Attribute("Qty").Value);
                }
                AccountingGiftProductsBodyData AccountingGiftProductsBodyData = new AccountingGiftProductsBodyData();
                if (promoList.Attribute("IsSameProduct") != null && Convert.ToInt32(promoList.Attribute("IsSameProduct").Value) == 1)
                {
                    AccountingGiftProductsBodyData.Product = _giftData.Product;
                    if (promoList.Attribute("EANCode") != null)
                        AccountingGiftProductsBodyData.Barcode = promoList.Attribute("EANCode").Value;
                    if (promoList.Attribute("IsBarcodeWise") != null)
                        AccountingGiftProductsBodyData.Apply = Convert.ToInt32(promoList.Attribute("IsBarcodeWise").Value);
                }
                else
                {
                    if (promoList.Attribute("FreeProduct") != null)
                        AccountingGiftProductsBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId((promoList.Attribute("FreeProduct").Value));
                    if (promoList.Attribute("FreeProductBarcode") != null)
                        AccountingGiftProductsBodyData.Barcode = promoList.Attribute("FreeProductBarcode").Value;
                    if (promoList.Attribute("IsFreeProductBarcodeWise") != null)
                        AccountingGiftProductsBodyData.Apply = Convert.ToInt32(promoList.Attribute("IsFreeProductBarcodeWise").Value);
                }
                if (promoList.Attribute("FreeQty") != null)
                    AccountingGiftProductsBodyData.FreeQty = Convert.ToDecimal(promoList.Attribute("FreeQty").Value);

                // Both sums read _siviewModel, which is null unless the SalesInvoicesViewModel
                // constructor ran.
                decimal totalQty = (qty + _siviewModel._bodyDataSource.Where(x => (x.Product.Id.Equals(_giftData.Product.Id) && !x.FreeQtyGiven)).Sum(x => x.Qty));

                decimal alreadyGivenFreeQty = (_siviewModel._bodyDataSource.Where(x => (x.FreeQtyGiven && x.ByProduct.Id.Equals(_giftData.Product.Id))).Sum(x => x.Qty));


                decimal promoEligQty = 0;
                // Uses the same integer-part entitlement as the other fill methods, with the same
                // requirement that FreeQty and Qty be present and Qty nonzero.
                string[] howmuchcanotProduce = (((Convert.ToDecimal(promoList.Attribute("FreeQty").Value) * totalQty) / Convert.ToDecimal(promoList.Attribute("Qty").Value))).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

                int howMuchCanProduce = 0;
                if (howmuchcanotProduce != null && (howmuchcanotProduce.Count()) > 0)
                {
                    Int32.TryParse(howmuchcanotProduce[0], out howMuchCanProduce);

                    if (howMuchCanProduce == 0)
                        howMuchCanProduce = 1;

                    promoEligQty = howMuchCanProduce - alreadyGivenFreeQty; //promo offered qty
                }

                AccountingGiftProductsBodyData.EligFreeQty = promoEligQty;

                _giftDataSource.Add(AccountingGiftProductsBodyData);
            }
        }

        #region WSProductCombobox

        /// <summary>
        /// keydown event for combowsproduct
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter acts, and a unit is added only when HProduct is set with an Id above
            // zero.
            if (e.Key == Key.Return)
            {
                if (_giftData.HProduct != null && _giftData.HProduct.Id > 0)
                {
                    AddProductsDatatoBody();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the product.");
                }
            }
        }

        /// <summary>
        /// Added products data to body
        /// </summary>
        private void AddProductsDatatoBody()
        {
            // Looks for the first row whose product matches the combo selection and stops there
            // whether or not the unit fits, so a later row with the same product is never tried.
            bool isFound = false;
            if (_giftDataSource.Count > 0)
            {
                foreach (var promoList in _giftDataSource)
                {
                    if (promoList.Product.Id.Equals(_giftData.HProduct.Id))
                    {
                        // A unit fits while Qty + 1 stays within EligFreeQty: with EligFreeQty 2
                        // and Qty 1 the unit is accepted, and the next one is refused.
                        if (promoList.EligFreeQty >= (promoList.Qty + decimal.One))
                        {
                            promoList.Qty += decimal.One;
                            promoList.Select = 1;
                            promoList.GivenFreeQty += decimal.One;
                            // FreeProduct records the promoted header product that the free unit
                            // is given against.
                            promoList.FreeProduct = _giftData.Product;
                            // Null arguments make the acceptance check silent; it closes the
                            // window once any row's GivenFreeQty equals its EligFreeQty.
                            btnPrint_Click(null, null);
                            isFound = true;
                            break;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Don't exceed the eligible free qty.");
                            isFound = true;
                            break;
                        }
                    }
                }
            }
            // Also reached when the grid has no rows.
            if (!isFound)
                msh.MessageBox(MessageType.Information, "Please enter valid product.");
        }

        /// <summary>
        /// loaded event for Item Combobox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboWSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            // Reloads the list each time the combo box loads, replacing the list loaded by the
            // constructor.
            LoadedForWSProductComboBox();
        }
        private void LoadedForWSProductComboBox()
        {
            WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            comboWSProduct.ItemsSource = WSProductList;
        }

        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed-text filtering is delegated to ConfigurationHelper, with WSProductList as the
            // candidate list.
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Custom1, (sender as ComboBox), e, WSProductList,
                MasterType.Product, (long)0);
        }

        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Arrow and selection keys are handled by ConfigurationHelper over the same
            // WSProductList.
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Custom1, (sender as ComboBox), e, WSProductList, MasterType.Product, (long)0);
        }

        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Key-up handling is delegated to ConfigurationHelper as well, to finish the
            // auto-complete started by the two handlers above.
            ch.ComboMastersPreviewKeyUPForAuto((sender as ComboBox), e);
        }

        #endregion WSProductCombobox

        #region barcodedetails

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // IsNewPOS is tested before isDeliveries. Since each constructor sets at most one
                // of them, the branch taken matches the view model passed in.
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

        private void AddBarcodesDataToBody()
        {
            // A throwaway ComboBox is passed to the barcode lookup; if it ever gets focus,
            // cb_GotFocus sends focus back to txtBarcode.
            ComboBox cb = new ComboBox();
            cb.GotFocus += new RoutedEventHandler(cb_GotFocus);
            // The lookup needs barcode text and a header storage bin with an Id above zero. The
            // same "Please enter barcode." message is shown whichever condition fails.
            if (!string.IsNullOrEmpty(txtBarcode.Text) &&
                 _viewModel._headerData.StorageBin != null &&
                _viewModel._headerData.StorageBin.Id > 0)
            {
                string responseresult = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(txtBarcode.Text,
                    _viewModel._headerData.StorageBin, txtBarcode, cb, new List<SplitableBarcodeConfigurationData>());
                // The lookup's string result is parsed into elements; a null or empty list leaves
                // the grid unchanged without any message.
                List<XElement> xEleList = abh.GetXelementListByGivenString(responseresult);
                if (xEleList != null && xEleList.Count > 0)
                {
                    if (xEleList.Count == 1)
                    {
                        // A single element is used directly. Several elements go to
                        // DuplicateBarcodePopUpUC, whose chosen xEle is used only if its window's
                        // OKClicked is already set when the constructor returns.
                        FillingValuesOfTheEnteredBarcode(xEleList[0]);
                    }
                    else
                    {
                        DuplicateBarcodePopUpUC pBarEleW = new DuplicateBarcodePopUpUC(xEleList, (int)MenuItemId.POS);
                        if (pBarEleW.cwin.OKClicked)
                        {
                            FillingValuesOfTheEnteredBarcode(pBarEleW.xEle);
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter barcode.");
                txtBarcode.Focus();
            }
            // Runs on every path, including a failed check, so each Enter ends with the header
            // BarcodeNumber cleared and the barcode box focused.
            _giftData.BarcodeNumber = string.Empty;
            txtBarcode.Focus();
        }

        private void AddBarcodesDataToBodyForDeliveries()
        {
            // Same steps as AddBarcodesDataToBody, but reads _siviewModel's storage bin and opens
            // the duplicate popup with MenuItemId.SalesReturn.
            ComboBox cb = new ComboBox();
            cb.GotFocus += new RoutedEventHandler(cb_GotFocus);
            if (!string.IsNullOrEmpty(txtBarcode.Text) &&
                 _siviewModel._headerData.StorageBin != null &&
                _siviewModel._headerData.StorageBin.Id > 0)
            {
                string responseresult = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(txtBarcode.Text,
                    _siviewModel._headerData.StorageBin, txtBarcode, cb, new List<SplitableBarcodeConfigurationData>());
                List<XElement> xEleList = abh.GetXelementListByGivenString(responseresult);
                if (xEleList != null && xEleList.Count > 0)
                {
                    if (xEleList.Count == 1)
                    {
                        FillingValuesOfTheEnteredBarcode(xEleList[0]);
                    }
                    else
                    {
                        DuplicateBarcodePopUpUC pBarEleW = new DuplicateBarcodePopUpUC(xEleList, (int)MenuItemId.SalesReturn);
                        if (pBarEleW.cwin.OKClicked)
                        {
                            FillingValuesOfTheEnteredBarcode(pBarEleW.xEle);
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

        private void AddBarcodesDataToBodyForNewPOS()
        {
            // Same steps as AddBarcodesDataToBody, but reads _smviewModel's storage bin.
            ComboBox cb = new ComboBox();
            cb.GotFocus += new RoutedEventHandler(cb_GotFocus);
            if (!string.IsNullOrEmpty(txtBarcode.Text) &&
                 _smviewModel._headerData.StorageBin != null &&
                _smviewModel._headerData.StorageBin.Id > 0)
            {
                string responseresult = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(txtBarcode.Text,
                    _smviewModel._headerData.StorageBin, txtBarcode, cb, new List<SplitableBarcodeConfigurationData>());
                List<XElement> xEleList = abh.GetXelementListByGivenString(responseresult);
                if (xEleList != null && xEleList.Count > 0)
                {
                    if (xEleList.Count == 1)
                    {
                        FillingValuesOfTheEnteredBarcode(xEleList[0]);
                    }
                    else
                    {
                        DuplicateBarcodePopUpUC pBarEleW = new DuplicateBarcodePopUpUC(xEleList, (int)MenuItemId.POS);
                        if (pBarEleW.cwin.OKClicked)
                        {
                            FillingValuesOfTheEnteredBarcode(pBarEleW.xEle);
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

        private void FillingValuesOfTheEnteredBarcode(XElement dataXEle)
        {
            // Does nothing at all, not even a message, when the grid has no rows.
            if (_giftDataSource != null && _giftDataSource.Count >0)
            {
                bool isFound = false;
                long productId = 0;
                string productBarcode = string.Empty;
                if (dataXEle.Attribute("ProductId") != null) productId = Convert.ToInt64(dataXEle.Attribute("ProductId").Value);
                // When a Product name is present, its looked-up Id overrides the id taken from
                // ProductId.
                if (dataXEle.Attribute("Product") != null) productId = lh.GetMasterDataFromDataBaseUsingName(dataXEle.Attribute("Product").Value, Convert.ToInt32(MstTypeId.Products)).Id;
                if (dataXEle.Attribute("Barcode") != null) productBarcode = dataXEle.Attribute("Barcode").Value;

                // Only rows still owed free units are candidates, so rows whose entitlement came
                // out at zero or below can never be matched.
                List<AccountingGiftProductsBodyData> data = _giftDataSource.Where(x => x.EligFreeQty > 0).ToList();
                if (data != null && data.Count > 0)
                {
                    foreach (var promoList in data)
                    {
                        // Product ids must match. For a barcode-wise row (Apply 1) the scanned
                        // barcode must also match the row's Barcode ignoring case, so such a row
                        // needs a non-null Barcode; for example, "AB12" matches a scan of "ab12".
                        // Other rows accept any barcode of the product.
                        if (promoList.Product.Id.Equals(productId) &&
                            (promoList.Apply == 1 ? promoList.Barcode.ToLower().Equals(productBarcode.ToLower()):true))
                        {
                            // Uses the same limit as AddProductsDatatoBody, with only the first
                            // matching row tried.
                            if (promoList.EligFreeQty >= (promoList.Qty + decimal.One))
                            {
                                promoList.Qty += decimal.One;
                                // Unit is taken from the product's base unit data when it is found
                                // and left unchanged otherwise.
                                MstBaseUnitData data1 = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(promoList.Product.Id);
                                if (data1 != null)
                                    promoList.Unit = data1.BaseUnit;
                                if (dataXEle.Attribute("Barcode") != null)
                                    promoList.Barcode = dataXEle.Attribute("Barcode").Value;
                                if (dataXEle.Attribute("ColorId") != null)
                                {
                                    promoList.Color = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ColorId").Value);
                                }
                                if (dataXEle.Attribute("SizeId") != null)
                                {
                                    promoList.Size = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("SizeId").Value);
                                }
                                // AvailableQty comes from the element's Qty, which is separate
                                // from the row's free quantity.
                                if (dataXEle.Attribute("Qty") != null)
                                    promoList.AvailableQty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                                // With barcode-wise rates enabled, PRate comes from Rate, Rate
                                // comes from SalesRate or falls back to PRate, and MRP is copied.
                                if (LoginUserOptions.EnableBarcodeWiseRates)
                                {
                                    if (dataXEle.Attribute("Rate") != null)
                                        promoList.PRate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);
                                    if (dataXEle.Attribute("SalesRate") != null)
                                    {
                                        promoList.Rate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                                    }
                                    else
                                    {
                                        promoList.Rate = promoList.PRate;
                                    }
                                    if (dataXEle.Attribute("MRP") != null)
                                    {
                                        promoList.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                                    }
                                }
                                if (dataXEle.Attribute("BrandId") != null)
                                    promoList.Brand = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BrandId").Value);
                                if (dataXEle.Attribute("CategoryId") != null)
                                    promoList.Category = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("CategoryId").Value);
                                if (dataXEle.Attribute("SubCategoryId") != null)
                                    promoList.SubCategory = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("SubCategoryId").Value);
                                if (dataXEle.Attribute("TypeId") != null)
                                    promoList.Type = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("TypeId").Value);
                                if (dataXEle.Attribute("SubTypeId") != null)
                                    promoList.SubType = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("SubTypeId").Value);
                                if (dataXEle.Attribute("StyleId") != null)
                                    promoList.Style = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("StyleId").Value);
                                if (dataXEle.Attribute("VariantId") != null)
                                    promoList.Variant = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("VariantId").Value);
                                if (dataXEle.Attribute("ConsignmentNo") != null) promoList.ConsignmentNo = dataXEle.Attribute("ConsignmentNo").Value;
                                if (dataXEle.Attribute("PartNo2") != null) promoList.PartNo2 = dataXEle.Attribute("PartNo2").Value;
                                if (dataXEle.Attribute("RatioWithVAT") != null)
                                {
                                    promoList.RatioWithVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithVAT").Value);
                                }
                                if (dataXEle.Attribute("RatioWithoutVAT") != null)
                                {
                                    promoList.RatioWithoutVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithoutVAT").Value);
                                }
                                // Applied after the barcode-wise block, so a PRate attribute
                                // overrides the PRate taken from Rate, while Rate keeps its
                                // earlier value. Example: with the option on, Rate 90, PRate 95
                                // and no SalesRate leave Rate 90 and PRate 95.
                                if (dataXEle.Attribute("PRate") != null)
                                {
                                    promoList.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);
                                }
                                // SalesRate is stored whether or not barcode-wise rates are
                                // enabled.
                                if (dataXEle.Attribute("SalesRate") != null)
                                {
                                    promoList.SalesRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                                }
                                if (dataXEle.Attribute("MarginRate") != null)
                                {
                                    promoList.MarginPercentage = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);
                                }
                                if (dataXEle.Attribute("SDiscRate") != null)
                                {
                                    promoList.SaleDiscPercentage = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                                }
                                if (dataXEle.Attribute("CurrencyId") != null)
                                {
                                    promoList.Currency = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("CurrencyId").Value);
                                }
                                if (dataXEle.Attribute("ExchangeRate") != null)
                                {
                                    promoList.ExchangeRate = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);
                                }
                                if (dataXEle.Attribute("ExpiryDate") != null)
                                {
                                    // The expiry date is kept as short date text formatted with
                                    // the current culture.
                                    promoList.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value).ToShortDateString();
                                }
                                // Rack is resolved with GetCommonMstData, unlike the other
                                // masters, which use GetMasterDataFromDataBaseUsingMstId.
                                if (dataXEle.Attribute("RackId") != null)
                                    promoList.Rack = lh.GetCommonMstData(dataXEle.Attribute("RackId").Value);
                                if (dataXEle.Attribute("StyleNo") != null) promoList.StyleNo = dataXEle.Attribute("StyleNo").Value;
                                if (dataXEle.Attribute("UPLUG") != null) promoList.UPLUG = Convert.ToInt32(dataXEle.Attribute("UPLUG").Value);
                                // The unit is counted last: the row is marked selected,
                                // GivenFreeQty rises by one, FreeProduct records the header
                                // product, and the silent acceptance check may then close the
                                // window.
                                promoList.Select = 1;
                                promoList.GivenFreeQty += decimal.One;
                                promoList.FreeProduct = _giftData.Product;
                                btnPrint_Click(null, null);
                                isFound = true;
                                break;
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Don't exceed the eligible free qty.");
                                isFound = true;
                                break;
                            }
                        }
                    }
                }
                // Shown when no eligible row matched the scanned product, including when no row is
                // eligible at all.
                if (!isFound)
                    msh.MessageBox(MessageType.Information, "Please give the valid product.");
            }
        }

        private void cb_GotFocus(object sender, RoutedEventArgs e)
        {
            // Returning focus with the text selected lets the next scan replace the previous
            // barcode.
            txtBarcode.Focus();
            txtBarcode.SelectAll();
        }
        #endregion barcodedetails

        #endregion
    }
}
