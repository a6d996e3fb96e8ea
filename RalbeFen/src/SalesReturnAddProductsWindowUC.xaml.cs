/*
 * Collects one product line for a sales return in a modal dialog. The form is bound to a new
 * SalesInvoicesBodyData, and the combo boxes are filled from master lists. Fields are hidden
 * according to login options, and the saved window configuration is applied. The constructor
 * blocks in ShowDialog, so the entered line and _cwin.OKClicked can be read once it returns. The
 * RMA button opens a BarcodeGenerationUC dialog to gather serial entries, copies them into the
 * line's RMADataSource and joins their serial numbers into LineInfo.
 */
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor.Constants;
using PrivoLia;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System.Windows.Controls;
using TalleTor.DataModel;
using ZendaVan;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SalesReturnAddProductsWindowUC.xaml
    /// </summary>
    public partial class SalesReturnAddProductsWindowUC : System.Windows.Controls.UserControl
    {
        #region Object Initialization

        /// <summary>
        /// Dialog hosting this control; OKClicked is set only when btnOk_Click accepts the entry.
        /// </summary>
        public CustomWindow _cwin;
        SalesInvoicesViewModel _viewModel;
        public SalesInvoicesBodyData _headerdata;
        ListHelper lh;
        ConfigurationHelper ch;
        /// <summary>
        /// uc and cwin are the RMA dialog and its window, created again on each RMAUCLoadingProcess
        /// call.
        /// </summary>
        BarcodeGenerationUC uc;
        CustomWindow cwin;
        MSGHelper msh;
        /// <summary>
        /// These initial empty lists are replaced in AssigningItemsSourcestoComboBoxes; the
        /// replacement ProductList is the same instance handed to the product combo's key handlers.
        /// </summary>
        public List<CommonMstData> ProductList=new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();
        public List<CommonMstData> TypeList = new List<CommonMstData>();
        public List<CommonMstData> SubTypeList = new List<CommonMstData>();
        public List<CommonMstData> StyleList = new List<CommonMstData>();
        public List<CommonMstData> VariantList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        Dictionary<string, string> userRequiredBodyDict;

        #endregion Object Initialization

        #region Main Constructor
        public SalesReturnAddProductsWindowUC(SalesInvoicesViewModel viewModel)
        {
            // Helpers are created before anything else because the setup methods below call lh, ch
            // and msh.
            InitializeComponent();
            lh = new ListHelper();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            _viewModel = viewModel;

            userRequiredBodyDict = new Dictionary<string, string>();

            _headerdata = new SalesInvoicesBodyData(_viewModel);
            // The product panel binds to _headerdata, so the values set on it below are the ones
            // the form edits.
            wpProductDetails.DataContext = _headerdata;

            EnableFieldsBasedOnOptions();
            AssigningItemsSourcestoComboBoxes();

            // Defaults: company currency at an exchange rate of 1, set after the combo sources are
            // loaded.
            _headerdata.Currency = ch.GetCompanyCurrency();
            _headerdata.ExchangeRate = 1;
            LostFocusEvents();

            // Configuration is applied after the defaults above are set.
            ApplyingConfiguration();

            _cwin = new CustomWindow(this, "Add", "Close", "Add Products To Body");
            _cwin.Width = 900; _cwin.Height = 400;
            // The flag is set and btnOk_Click is attached, so this control's product check runs
            // when Add is pressed.
            _cwin.isOkClickEventDisabled = true;
            _cwin.btnOk.Click += btnOk_Click;
            // Blocks until the window closes; the constructor does not return before then.
            _cwin.ShowDialog();
        }
        #endregion Main Constructor

        #region Button Events
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Only a positive product Id closes the window as accepted; otherwise a message is
            // shown and the dialog stays open.
            if (_headerdata.Product.Id > 0)
            {
                _cwin.OKClicked = true;
                _cwin.Close();
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Exclamation, "Prdoduct should not be empty.");
                return;
            }
        }
        #endregion Button Events

        #region Off On Options
        /// <summary>
        /// Three cases. Without RMA, all fourteen panels are hidden, including IsUnique, MB and
        /// RMA. With RMA but neither garments nor footwear, type, style, variant, margin and
        /// discount are hidden, and the attribute panels are also hidden unless transaction-level
        /// attributes are enabled. With RMA and garments or footwear, nothing is hidden.
        /// </summary>
        void EnableFieldsBasedOnOptions()
        {
            if (LoginUserOptions.EnableRMA)
            {
                if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                {
                    spType.Visibility = Visibility.Collapsed;
                    spSubType.Visibility = Visibility.Collapsed;
                    spStyle.Visibility = Visibility.Collapsed;
                    spVariant.Visibility = Visibility.Collapsed;
                    spMarginPercentage.Visibility = Visibility.Collapsed;
                    spSaleDiscPercentage.Visibility = Visibility.Collapsed;
                    if (!LoginUserOptions.EnableTransactionLevelProductAttributes)
                    {
                        spColor.Visibility = Visibility.Collapsed;
                        spSize.Visibility = Visibility.Collapsed;
                        spBrand.Visibility = Visibility.Collapsed;
                        spCategory.Visibility = Visibility.Collapsed;
                        spSubCategory.Visibility = Visibility.Collapsed;
                    }
                }
                
            }
            else
            {
                spType.Visibility = Visibility.Collapsed;
                spSubType.Visibility = Visibility.Collapsed;
                spStyle.Visibility = Visibility.Collapsed;
                spVariant.Visibility = Visibility.Collapsed;
                spMarginPercentage.Visibility = Visibility.Collapsed;
                spSaleDiscPercentage.Visibility = Visibility.Collapsed;
                spColor.Visibility = Visibility.Collapsed;
                spSize.Visibility = Visibility.Collapsed;
                spBrand.Visibility = Visibility.Collapsed;
                spCategory.Visibility = Visibility.Collapsed;
                spSubCategory.Visibility = Visibility.Collapsed;
                spIsUnique.Visibility = Visibility.Collapsed;
                spMB.Visibility = Visibility.Collapsed;
                spRMA.Visibility = Visibility.Collapsed;
            }
        }

        

        #endregion Off On Options

        #region Configuration
        void ApplyingConfiguration()
        {
            // Looks up the configuration stored under this window's title; a null result leaves
            // the form unchanged.
            XElement elem = ch.GetApplyingConfiguraionXElementForCustomWindows("Add Products to Body Window");
            if (elem != null)
            {
                List<XElement> xElemChildList;
                foreach (XElement ele in elem.Elements())
                {
                    //Header Config
                    if (ele.Name.ToString().Equals(TransactionMainDataType.Header.ToString()))
                    {
                        xElemChildList = ele.Elements().ToList<XElement>();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xElemChildList, _headerdata, wpProductDetails);
                    }
                }
            }
        }

        /// <summary>
        /// Builds only the visual tree: lh, ch, msh, _headerdata and _cwin stay null, no lists are
        /// loaded and no window is shown.
        /// </summary>
        public SalesReturnAddProductsWindowUC(bool forConfiguration)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Attaches one GotFocus handler to seven numeric text boxes, including the exchange rate;
        /// no LostFocus handlers are added here.
        /// </summary>
        void LostFocusEvents()
        {
            // Right Usage Keydown is Handled at Design Level
            txtExchangeRate.GotFocus += new RoutedEventHandler(txtPRate_GotFocus);
            txtPRate.GotFocus += new RoutedEventHandler(txtPRate_GotFocus);
            txtSRate.GotFocus += new RoutedEventHandler(txtPRate_GotFocus);
            txtRWOutVAT.GotFocus += new RoutedEventHandler(txtPRate_GotFocus);
            txtRWVAT.GotFocus += new RoutedEventHandler(txtPRate_GotFocus);
            txtMarginPercentage.GotFocus += new RoutedEventHandler(txtPRate_GotFocus);
            txtSaleDiscPercentage.GotFocus += new RoutedEventHandler(txtPRate_GotFocus);
        }
        #endregion Configuration

        #region Grid LostFocus Events
        /// <summary>
        /// Selecting all text on focus lets typing replace the whole value; a sender that is not a
        /// TextBox is ignored.
        /// </summary>
        void txtPRate_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                tb.SelectAll();
            }
        }
        #endregion Grid LostFocus Events

        #region ComboBox & ItemssSource

        /// <summary>
        /// Ten master types come from GetCommonMstDataList by type id, while products come from
        /// GetTop50MastersFromDataBase. Each combo gets the list stored in its field.
        /// </summary>
        void AssigningItemsSourcestoComboBoxes()
        {
            BrandList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Brand);
            CategoryList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Category);
            SubCategoryList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.SubCategory);
            TypeList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Type);
            SubTypeList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.SubType);
            StyleList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Style);
            VariantList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Variant);
            ColorList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Color);
            SizeList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Size);

            ProductList = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Product, LandevelEnums.MasterType.Products);
            CurrencyList = lh.GetCommonMstDataList((int)LandevelEnums.MstTypeId.Currency);
            comboProduct.ItemsSource = ProductList;
            comboBrand.ItemsSource = BrandList;
            comboCategory.ItemsSource = CategoryList;
            comboSubCategory.ItemsSource = SubCategoryList;
            comboType.ItemsSource = TypeList;
            comboSubType.ItemsSource = SubTypeList;
            comboStyle.ItemsSource = StyleList;
            comboVariant.ItemsSource = VariantList;
            comboCurrency.ItemsSource = CurrencyList;
            comboColor.ItemsSource = ColorList;
            comboSize.ItemsSource = SizeList;
        }

        private void comboProduct_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The same ProductList bound to comboProduct is passed, so the helper works against
            // the combo's current source.
            ch.ComboMastersPreviewKeyDown(LandevelEnums.MstTypeId.Product, sender as ComboBox, e, ProductList, MasterType.Products);
        }

        private void comboProduct_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(LandevelEnums.MstTypeId.Product, sender as ComboBox, e, ProductList, MasterType.Products);
        }
        #endregion ComboBox & ItemssSource

        private void txtRate_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            RMAButtonClickProcess();
        }

        /// <summary>
        /// The product's base unit data is read first, using _headerdata.Product.Id.
        /// </summary>
        public void RMAButtonClickProcess()
        {
            MasterPropertiesHelper mph = new MasterPropertiesHelper();
            MstBaseUnitData mbd = mph.GetMstBaseUnitDataByGivenId(_headerdata.Product.Id);
            // The RMA dialog path requires ManualBarcode 1 and a barcode type of Both or Serial,
            // or Normal/Weighing with IsUnique 0. Example: a Serial product with ManualBarcode 1
            // passes, while a Normal product with IsUnique 1 goes to the else branch.
            if (_headerdata != null && _headerdata.Product != null && (mbd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Both)) || (mbd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Serial)) || ((mbd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Normal))
                || mbd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Weighing))) && _headerdata.IsUnique.Equals(0)))) && _headerdata.ManualBarcode.Equals(1))
            {
                // Needs a positive product Id and a quantity of at least one. The branches below
                // report a zero Id, a quantity below one, or both together.
                if (_headerdata.Product != null && _headerdata.Product.Id > 0 && _headerdata.Qty >= 1)
                {
                    RMAUCLoadingProcess(_headerdata);
                }
                else if (_headerdata.Product.Id == 0 && _headerdata.Qty < 1)
                {
                    msh.MessageBox(MessageType.Exclamation, "Product should not be Empty and Qty should not be less than One.");
                    return;
                }
                else if (_headerdata.Product.Id == 0)
                {
                    msh.MessageBox(MessageType.Exclamation, "Product should not be Empty.");
                    return;
                }
                else if (_headerdata.Qty < 1)
                {
                    msh.MessageBox(MessageType.Exclamation, "Qty should not be less than One.");
                    return;
                }
            }
            else
            {
                // Reached when the type or manual-barcode condition fails. This message appears
                // only for a positive product Id whose type is none of the four checked types and
                // whose ManualBarcode is not 1.
                if (_headerdata != null && _headerdata.Product != null && _headerdata.Product.Id > 0 && !mbd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Both))
                    && !mbd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Serial)) && !mbd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Weighing))
                    && !mbd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Normal)) && !_headerdata.ManualBarcode.Equals(1))
                {
                    msh.MessageBox(MessageType.Exclamation, "This product is not a manual barcode item.");
                    return;
                }
                else
                {
                    // Covers every other failure. For example, a Normal product with IsUnique 1
                    // and ManualBarcode 1 gets this message.
                    msh.MessageBox(MessageType.Exclamation, "Please select manual barcode.");
                    return;
                }

            }
        }

        public void RMAUCLoadingProcess(SalesInvoicesBodyData data)
        {
            // The dialog receives the line's product, quantity, current RMA entries, the view
            // model's body rows and IsUnique.
            uc = new BarcodeGenerationUC(data.Product, data.Qty, data.RMADataSource, _viewModel._bodyDataSource, data.IsUnique,false);
            cwin = new CustomWindow(uc, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500; cwin.Height = 400;
            cwin.ShowDialog();
            if (cwin.OKClicked)
            {
                // Accepted when the entry count equals Qty. The line's entries are replaced by
                // field-by-field copies, which are also appended to uc._tempDataSource, and
                // uc._tempRowRMADataSource is then cleared.
                if (data.Qty == uc._dataSource.Count)
                {
                    data.RMADataSource.Clear();
                    foreach (RMAData item in uc._dataSource)
                    {
                        RMAData Temp = new RMAData();
                        Temp.SerialNo = item.SerialNo;
                        Temp.VoucherNo = item.VoucherNo;
                        Temp.Date = item.Date;
                        Temp.Details = item.Details;
                        Temp.AgainstTransId = item.AgainstTransId;
                        data.RMADataSource.Add(Temp);
                        uc._tempDataSource.Add(Temp);
                    }
                    uc._tempRowRMADataSource.Clear();

                    cwin.Close();
                }
                else
                {
                    // A non-unique product also accepts a single entry whatever the quantity. For
                    // example, Qty 5 with IsUnique 0 and one serial entry is accepted.
                    if (data.IsUnique.Equals(0) && uc._dataSource.Count == 1)
                    {
                        data.RMADataSource.Clear();

                        foreach (RMAData item in uc._dataSource)
                        {
                            RMAData Temp = new RMAData();
                            Temp.SerialNo = item.SerialNo;
                            Temp.VoucherNo = item.VoucherNo;
                            Temp.Date = item.Date;
                            Temp.Details = item.Details;
                            Temp.AgainstTransId = item.AgainstTransId;
                            data.RMADataSource.Add(Temp);
                            uc._tempDataSource.Add(Temp);
                        }
                        uc._tempRowRMADataSource.Clear();

                        cwin.Close();
                    }
                    else
                    {
                        // Any other count, such as Qty 5 with three entries, is rejected. The
                        // items in uc._tempRowRMADataSource are appended back to the line, and
                        // cwin is not closed here.
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Exclamation, "Qty doesn't Match.");
                        foreach (RMAData Item in uc._tempRowRMADataSource)
                        {
                            data.RMADataSource.Add(Item);
                        }

                    }

                }

            }
            else
            {
                // On cancel, the same items from uc._tempRowRMADataSource are appended to the
                // line.
                foreach (RMAData Item in uc._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(Item);
                }
            }

            // Rebuilds LineInfo from the serial numbers, for example A1, B2 and C3 become "A1, B2,
            // C3". With no entries, LineInfo keeps its previous value.
            if (data.RMADataSource.Count > 0)
            {
                int count = 0;
                data.LineInfo = string.Empty;
                foreach (RMAData Item in data.RMADataSource)
                {
                    count = count + 1;
                    // Every entry except the last is followed by a comma and space, so the text
                    // has no trailing separator.
                    if (count < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo +Item.SerialNo+", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + Item.SerialNo;
                    }
                }
            }
            
        }
    }
}
