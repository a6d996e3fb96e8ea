/*
 * Shows a free-product picker inside a CustomWindow. The constructor turns the scheme's XML
 * elements into grid rows, and gives each row an eligible free quantity based on the quantity
 * being sold now plus the unfree lines already in the view model's body. The cashier then fills
 * rows in one of two ways: by choosing a product in the combo and pressing Enter, or by scanning a
 * barcode. Both paths add one unit to the first matching row if the result stays within that row's
 * eligible quantity. After every accepted unit the OK handler runs silently, and it closes the
 * window as soon as any row's given quantity equals its eligible quantity. _giftData holds the
 * header (the base product and quantity, plus the combo choice), and _giftDataSource holds the
 * rows.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ZendaVan.Configuration;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RetailPOSSchemesAndOffersFreeProductUC.xaml
    /// </summary>
    public partial class RetailPOSSchemesAndOffersFreeProductUC : UserControl
    {
        /// <summary>
        /// Built in the constructor around this control. Its OKClicked flag is set true only by
        /// btnOk_Click and by btnPrint_Click when a row is complete, never by Cancel.
        /// </summary>
        public CustomWindow cwin;
        DataConnHelper dch = new DataConnHelper();
        ConfigurationHelper ch = new ConfigurationHelper();
        ListHelper lh = new ListHelper();
        GarlaRex.MSGHelper msh;
        AccountBarcodeHelper abh = new AccountBarcodeHelper();
        /// <summary>
        /// Header model bound to wpHeader. It holds the base product and quantity from the first
        /// scheme element and the product picked in the combo (HProduct), and its Product is
        /// stamped into each accepted row as FreeProduct.
        /// </summary>
        public AccountingGiftProductsBodyData _giftData = new AccountingGiftProductsBodyData();
        /// <summary>
        /// Rows shown in dgBody, one per scheme element. They are added once in FillFreeQtyProducts
        /// and only changed in place afterwards.
        /// </summary>
        public ObservableCollection<AccountingGiftProductsBodyData> _giftDataSource=new ObservableCollection<AccountingGiftProductsBodyData>();
        /// <summary>
        /// List bound to the combo and also passed to the keystroke handlers. Each load replaces
        /// the list rather than clearing it, and both the binding and the handlers are pointed at
        /// the new one.
        /// </summary>
        List<CommonMstData> WSProductList = new List<CommonMstData>();
        /// <summary>
        /// Becomes true when the window is closed through either accept path; it stays false when
        /// Cancel closes it.
        /// </summary>
        public bool validClick = false;
        RetailPOSViewModel _viewModel;
        /// <summary>
        /// The bindings, the window and the row-number handler are all set up before
        /// FillFreeQtyProducts adds rows, so every generated row gets its header number. qty is the
        /// quantity being sold now; it is added to the body's existing unfree lines when eligible
        /// free quantities are computed.
        /// </summary>
        public RetailPOSSchemesAndOffersFreeProductUC(List<XElement> freeProductsList, RetailPOSViewModel viewModel, decimal qty)
        {
            InitializeComponent();
            _viewModel = viewModel;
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
            // The print button becomes a second "OK" that closes only when a row is complete,
            // unlike btnOk, which always accepts.
            AddAuthenticateButtonToCustomWindow();
            dgBody.LoadingRow += dgBody_LoadingRow;
            FillFreeQtyProducts(freeProductsList, qty);
        }
        #region Methods
        private void AddAuthenticateButtonToCustomWindow()
        {
            cwin.btnPrint.Style = (Style)cwin.MyStyle["btnStyle"];
            cwin.btnPrint.Visibility = Visibility.Visible;
            cwin.btnPrint.Content = "OK";
            cwin.btnPrint.Click += new RoutedEventHandler(btnPrint_Click);
        }
        /// <summary>
        /// Set true on the first successful completion check and never reset, so later checks skip
        /// the warning.
        /// </summary>
        public bool _okClicked = false;
        /// <summary>
        /// Runs from the visible OK button (e set) and after each accepted unit with null
        /// arguments; a null e suppresses the warnings, so a partial selection stays open quietly.
        /// One row whose given quantity equals its eligible quantity is enough to close the window.
        /// For example, rows at eligible 2/given 2 and eligible 1/given 0 still close it.
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            if (_giftDataSource != null && _giftDataSource.Count > 0)
            {
                foreach (AccountingGiftProductsBodyData data in _giftDataSource)
                {
                    if (data.EligFreeQty == data.GivenFreeQty)
                    {
                        _okClicked = true;
                        cwin.OKClicked = true;
                        validClick = true;
                        cwin.Close();
                        break;
                    }
                }
                if (e != null && !_okClicked)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please check the given free qty.");
                    txtBarcode.Focus();
                }
            }
            else
            {
                if (e != null)
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please check the given free qty.");
                    txtBarcode.Focus();
                }
            }
        }
        /// <summary>
        /// Row headers show 1-based positions: index 0 displays "1".
        /// </summary>
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Accepts without checking any quantities, unlike btnPrint_Click.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            cwin.OKClicked = true;
            validClick = true;
            cwin.Close();
        }
        /// <summary>
        /// Closes without setting OKClicked or validClick.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            cwin.Close();
        }
        /// <summary>
        /// The first element supplies the header's base product and quantity, and every element,
        /// the first included, becomes one row. Rows with IsSameProduct = 1 give away the base
        /// product itself and use EANCode and IsBarcodeWise. Other rows use FreeProduct,
        /// FreeProductBarcode and IsFreeProductBarcodeWise. Apply keeps the barcode-wise flag that
        /// the scan path checks.
        /// </summary>
        public void FillFreeQtyProducts(List<XElement> freeProductsList, decimal qty)
        {
            int f = 0;
            foreach (XElement ele in freeProductsList)
            {
                f++;
                if (f == 1)
                {
                    if (ele.Attribute("ProductId") != null)
                        _giftData.Product = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ProductId").Value);
                    if (ele.Attribute("Qty") != null)
                        _giftData.Qty = Convert.ToDecimal(ele.Attribute("Qty").Value);
                }
                AccountingGiftProductsBodyData giftData = new AccountingGiftProductsBodyData();
                if (ele.Attribute("IsSameProduct") != null && Convert.ToInt32(ele.Attribute("IsSameProduct").Value) == 1)
                {
                    giftData.Product = _giftData.Product;
                    if (ele.Attribute("EANCode") != null)
                        giftData.Barcode = ele.Attribute("EANCode").Value;
                    if (ele.Attribute("IsBarcodeWise") != null)
                        giftData.Apply = Convert.ToInt32(ele.Attribute("IsBarcodeWise").Value);
                }
                else
                {
                    if (ele.Attribute("FreeProduct") != null)
                        giftData.Product = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("FreeProduct").Value);
                    if (ele.Attribute("FreeProductBarcode") != null)
                        giftData.Barcode = ele.Attribute("FreeProductBarcode").Value;
                    if (ele.Attribute("IsFreeProductBarcodeWise") != null)
                        giftData.Apply = Convert.ToInt32(ele.Attribute("IsFreeProductBarcodeWise").Value);
                }
                if (ele.Attribute("FreeQty") != null)
                    giftData.FreeQty = Convert.ToDecimal(ele.Attribute("FreeQty").Value);
                {
                    // Each element is expected to carry FreeQty and Qty, which are read here
                    // without null checks. The eligible base quantity is qty plus every body line
                    // of the base product not marked as given free. Every row, including rows for
                    // other free products, is measured against the first element's base product.
                    decimal eligQty = qty +
                         _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_giftData.Product.Id)
                             && x.FreeQtyGiven==false
                        ).Sum(x => x.Qty);
                    // Units already given free against this base product, found through ByProduct,
                    // are deducted from the entitlement.
                    decimal giftedQty = _viewModel._bodyDataSource.Where(x => x.FreeQtyGiven==true
                            && x.ByProduct.Id.Equals(_giftData.Product.Id)
                        ).Sum(x => x.Qty);
                    decimal eligFreeQry = 0;
                    // Free units are FreeQty × eligQty ÷ Qty, cut to the integer part by splitting
                    // the invariant-culture text at the decimal point. Example: FreeQty 1, Qty 3
                    // and qty 2 plus 5 unfree body units give eligQty 7, and 7/3 = 2.333… gives 2.
                    string[] strSplits = ((Convert.ToDecimal(ele.Attribute("FreeQty").Value) * eligQty / Convert.ToDecimal(ele.Attribute("Qty").Value)).ToString(System.Globalization.CultureInfo.InvariantCulture)).Split('.');                    
                    int qtyIntValue = 0;
                    if (strSplits != null && strSplits.Count() > 0)
                    {
                        int.TryParse(strSplits[0], out qtyIntValue);
                        // A result below one unit is raised to one. With eligQty 2, the ratio
                        // 0.666… gives "0", so one free unit is still allowed.
                        if (qtyIntValue == 0)
                            qtyIntValue = 1;
                        // Continuing the example, 2 minus 1 unit already gifted leaves 1. The
                        // value can reach zero or below when giftedQty is at least the computed
                        // count, and such a row can never accept a unit, because the check is
                        // EligFreeQty >= Qty + 1.
                        eligFreeQry = qtyIntValue - giftedQty;
                    }
                    giftData.EligFreeQty = eligFreeQry;
                    _giftDataSource.Add(giftData);
                }
            }
        }
        /// <summary>
        /// Enter commits the combo choice only once HProduct holds a product with Id &gt; 0.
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
                {
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please select the product.");
                }
            }
        }

        /// <summary>
        /// Only the first row whose product matches HProduct is tried, and this path, unlike the
        /// scan path, compares no barcode. Row Qty counts the units given in this picker and
        /// EligFreeQty caps it: with EligFreeQty 2, the third pick is refused. success is set on
        /// refusal too, so only the capacity warning appears, not the invalid-product one.
        /// </summary>
        private void AddProductsDatatoBody()
        {
            bool success = false;
            foreach (AccountingGiftProductsBodyData data in _giftDataSource)
            {
                if (data.Product.Id.Equals(_giftData.HProduct.Id))
                {
                    if (data.EligFreeQty >= data.Qty + 1)
                    {
                        data.Qty += 1;
                        data.Select = 1;
                        // The given count grows by one per pick, as it does for barcode scans.
                        data.GivenFreeQty += 1;
                        data.FreeProduct = _giftData.Product;
                        // May close the window right here if this unit completes any row.
                        btnPrint_Click(null, null);
                        success = true;
                        break;
                    }
                    else
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Don't exceed the eligible free qty.");
                        success = true;
                        break;
                    }
                }
            }
            if (!success)
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please enter valid product.");
        }

        private void comboWSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            LoadedForWSProductComboBox();
        }
        /// <summary>
        /// Runs in the constructor and again on each Loaded event. It fetches the list from lh
        /// again and rebinds it, so the combo and the keystroke handlers share the fresh list.
        /// </summary>
        private void LoadedForWSProductComboBox()
        {
            WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
            comboWSProduct.ItemsSource = WSProductList;
        }
        /// <summary>
        /// These three preview handlers pass the combo's keystrokes to ch together with
        /// WSProductList, so they work against the same list that is bound to the combo.
        /// </summary>
        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(TalleTor.LandevelEnums.MstTypeId.Products, sender as ComboBox, e, WSProductList, TalleTor.LandevelEnums.MasterType.NonPermanent, 0);
        }
        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(TalleTor.LandevelEnums.MstTypeId.Products, sender as ComboBox, e, WSProductList, TalleTor.LandevelEnums.MasterType.NonPermanent, 0);
        }

        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        /// <summary>
        /// Enter in the barcode box runs the scan path.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                AddBarcodesDataToBody();
            }
        }
        /// <summary>
        /// Needs non-empty text and a storage bin with Id &gt; 0 on the view model header; abh
        /// resolves the text for that bin into XML elements. In every branch, the header's
        /// BarcodeNumber is cleared and focus returns to the box for the next scan.
        /// </summary>
        private void AddBarcodesDataToBody()
        {
            // Throwaway combo handed to abh. If anything focuses it, cb_GotFocus moves focus back
            // to the barcode box and selects its text.
            ComboBox dummyCB = new ComboBox();
            dummyCB.GotFocus += cb_GotFocus;
            if (!string.IsNullOrEmpty(txtBarcode.Text)
                && _viewModel._headerData.StorageBin != null
                && _viewModel._headerData.StorageBin.Id > 0)
            {
                string data = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(txtBarcode.Text,
                    _viewModel._headerData.StorageBin,
                    this.txtBarcode, dummyCB, new List<SplitableBarcodeConfigurationData>());
                List<XElement> dataList = abh.GetXelementListByGivenString(data);
                if (dataList != null && dataList.Count > 0)
                {
                    // A single match is applied directly. Several matches are offered in
                    // DuplicateBarcodePopUpUC, and its chosen element (xEle) is applied only when
                    // its window reports OKClicked.
                    if (dataList.Count == 1)
                    {
                        FillingValuesOfTheEnteredBarcode(dataList[0]);
                    }
                    else
                    {
                        DuplicateBarcodePopUpUC dbpuuc = new DuplicateBarcodePopUpUC(dataList, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RetailPOSTransaction));
                        if (dbpuuc.cwin.OKClicked)
                        {
                            FillingValuesOfTheEnteredBarcode(dbpuuc.xEle);
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please enter barcode.");
                this.txtBarcode.Focus();
            }
            _giftData.BarcodeNumber = string.Empty;
            this.txtBarcode.Focus();
        }
        
        void cb_GotFocus(object sender, RoutedEventArgs e)
        {
            txtBarcode.Focus();
            txtBarcode.SelectAll();
        }
        /// <summary>
        /// Does nothing when there are no rows, not even show a message. The product is taken from
        /// ProductId, and is replaced by a name lookup when a Product attribute exists.
        /// </summary>
        private void FillingValuesOfTheEnteredBarcode(XElement dataXEle)
        {
            if (_giftDataSource != null && _giftDataSource.Count > 0)
            {
                bool success = false;
                long proId = 0;
                string barcode=string.Empty;
                if (dataXEle.Attribute("ProductId") != null)
                    proId = Convert.ToInt64(dataXEle.Attribute("ProductId").Value);
                if (dataXEle.Attribute("Product") != null)
                    proId = lh.GetMasterDataFromDataBaseUsingName(dataXEle.Attribute("Product").Value, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Products)).Id;

                if (dataXEle.Attribute("Barcode") != null)
                    barcode = dataXEle.Attribute("Barcode").Value;
                foreach (AccountingGiftProductsBodyData data in _giftDataSource)
                {
                    // A row matches on product id and, when Apply is 1, also on barcode, ignoring
                    // case; with Apply 0, any barcode of the product fits. The first such row
                    // wins.
                    if (data.Product.Id.Equals(proId)
                        && (data.Apply==1?
                        data.Barcode.ToLower().Equals(barcode.ToLower()):true))
                    {
                        // The same cap as the combo path applies: a row with EligFreeQty 1 accepts
                        // one unit (0 + 1 ≤ 1) and refuses the next.
                        if (data.EligFreeQty >= data.Qty + 1)
                        {
                            data.Qty += 1;

                            // The row's unit becomes the product's base unit when one is found.
                            MstBaseUnitData bUHData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                            if (bUHData != null)
                                data.Unit = bUHData.BaseUnit;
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

                            // Under barcode-wise rates, Rate comes from SalesRate or, if that is
                            // absent, falls back to the Rate attribute just read into PRate. This
                            // runs before the later PRate read, which overwrites PRate whenever a
                            // PRate attribute exists, whatever the option.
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
                            if (dataXEle.Attribute("PRate") != null)
                                data.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);
                            if (dataXEle.Attribute("SalesRate") != null)
                                data.SalesRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                            if (dataXEle.Attribute("MarginRate") != null)
                                data.MarginPercentage = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);
                            if (dataXEle.Attribute("SDiscRate") != null)
                                data.SaleDiscPercentage = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                            if (dataXEle.Attribute("CurrencyId") != null)
                                data.Currency = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("CurrencyId").Value);
                            if (dataXEle.Attribute("ExchangeRate") != null)
                                data.ExchangeRate = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);
                            // Stored as text in the current culture's short date format.
                            if (dataXEle.Attribute("ExpiryDate") != null)
                                data.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value).ToShortDateString();

                            if (dataXEle.Attribute("RackId") != null)
                                data.Rack = lh.GetCommonMstData(dataXEle.Attribute("RackId").Value);
                            if (dataXEle.Attribute("StyleNo") != null)
                                data.StyleNo = dataXEle.Attribute("StyleNo").Value;
                            if (dataXEle.Attribute("UPLUG") != null)
                                data.UPLUG = Convert.ToInt32(dataXEle.Attribute("UPLUG").Value);
                            // Select, GivenFreeQty and FreeProduct are set as on the combo path,
                            // then the silent completion check may close the window.
                            data.Select = 1;
                            data.GivenFreeQty += 1;
                            data.FreeProduct = _giftData.Product;
                            btnPrint_Click(null, null);
                            success = true;
                            break;
                        }
                        else
                        {
                            msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Don't exceed the eligible free qty.");
                            success = true;
                            break;
                        }
                    }
                }
                // Shown when no row matches the scanned product and barcode.
                if (!success)
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Info, "Please give the valid product.");
            }
        }
        #endregion
    }
}
