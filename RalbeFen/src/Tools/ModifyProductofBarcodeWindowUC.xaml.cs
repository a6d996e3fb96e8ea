/*
 * Lets the user edit the product details attached to one barcode: a data object from the view
 * model is bound to the wpModifyBarcode panel and filled from whichever source the constructor
 * receives. Each constructor first loads the master lists, then copies the source values in, and
 * the report-based constructors then apply any saved header layout for "Barcode Modification
 * Window". The combo boxes for brand, category, subcategory, color, size and rack pass their
 * typing, key presses and loading to shared helpers, together with this control's cached master
 * list for that type. The class keeps no further state.
 */
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using MasterType = TalleTor.LandevelEnums.MasterType;
using System.Xml.Linq;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for ModifyProductofBarcodeWindowUC.xaml
    /// </summary>
    public partial class ModifyProductofBarcodeWindowUC : UserControl
    {
        #region Fields

        /// <summary>
        /// Its _modifyBarcodeData is the one object that the panel is bound to, that the Filling
        /// methods write into and that the configuration step receives, so replacing it after
        /// construction would separate the panel from what the Filling methods wrote.
        /// </summary>
        public BarcodeModificationViewModel viewModel;

        /// <summary>
        /// Used by ApplyingConfiguration and by every combo event handler for configuration lookups
        /// and combo behaviour.
        /// </summary>
        ConfigurationHelper ch;
        /// <summary>
        /// Loads the master lists, both in full at construction and as the top-50 fetch in the
        /// Loaded handlers.
        /// </summary>
        ListHelper lh;
        DataConnHelper dch;

        /// <summary>
        /// Cached master lists, one per master type, filled when the control is built and passed to
        /// the helper calls in the combo handlers of the matching type.
        /// </summary>
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> TypeList = new List<CommonMstData>();
        public List<CommonMstData> VariantList = new List<CommonMstData>();
        public List<CommonMstData> StyleList = new List<CommonMstData>();
        public List<CommonMstData> SubcategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubTypeList = new List<CommonMstData>();
        public List<CommonMstData> RacksList = new List<CommonMstData>();

        #endregion

        #region Contructors

        /// <summary>
        /// Reuses a view model the caller already owns, so changes to _modifyBarcodeData are
        /// visible to the caller; unlike the report-based constructors, it does not apply the saved
        /// window configuration.
        /// </summary>
        public ModifyProductofBarcodeWindowUC(BarcodeModificationViewModel _viewModel, BarcodeModificationWindowData data)
        {
            InitializeComponent();
            dch = new DataConnHelper();
            lh = new ListHelper();
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            viewModel = _viewModel;
            // The data context is set before the values are copied in, so the panel is bound to
            // the same object that FillingBarcodeData then writes into.
            wpModifyBarcode.DataContext = viewModel._modifyBarcodeData;
            // Lists are loaded before any combo box raises Loaded, because the Loaded handlers
            // pass these lists to the helper.
            AssigningItemsSourcestoComboBoxes();
            FillingBarcodeData(data);
        }
        /// <summary>
        /// Builds its own view model and fills it from a purchase-voucher report row, then applies
        /// the saved header layout.
        /// </summary>
        public ModifyProductofBarcodeWindowUC(DynamicRetailPurchaseVouchersReportData data)
        {
            InitializeComponent();
            dch = new DataConnHelper();
            lh = new ListHelper();
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            viewModel = new BarcodeModificationViewModel();
            wpModifyBarcode.DataContext = viewModel._modifyBarcodeData;
            AssigningItemsSourcestoComboBoxes();
            FillingBarcodeData(data);
            // Runs last so that the configuration helper gets the data object with its values
            // already filled.
            ApplyingConfiguration();
        }
        /// <summary>
        /// Same steps as the report constructor above, but takes its values through
        /// FillingSMBarcodeData, which uses the EAN and PLU codes and fills fewer fields.
        /// </summary>
        public ModifyProductofBarcodeWindowUC(DynamicRetailPurchaseVouchersReportData data, int menuItemId)
        {
            InitializeComponent();
            dch = new DataConnHelper();
            lh = new ListHelper();
            dch = new DataConnHelper();
            ch = new ConfigurationHelper();
            viewModel = new BarcodeModificationViewModel();
            wpModifyBarcode.DataContext = viewModel._modifyBarcodeData;
            AssigningItemsSourcestoComboBoxes();
            FillingSMBarcodeData(data);
            ApplyingConfiguration();
        }
        /// <summary>
        /// Looks up the saved layout for this window and acts only on a top-level element named
        /// "Header"; its child elements, the bound data object and the panel go to the
        /// configuration helper together.
        /// </summary>
        private void ApplyingConfiguration()
        {
            XElement XEle = ch.GetApplyingConfiguraionXElementForCustomWindows("Barcode Modification Window");
            // With no saved configuration for this window, the default layout from the XAML is
            // left as it is.
            if (XEle != null)
            {
                foreach (XElement UE in XEle.Elements())
                {
                    if (UE.Name.ToString().Equals("Header"))
                    {
                        List<XElement> headerItems = new List<XElement>();
                        headerItems = UE.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(headerItems, viewModel._modifyBarcodeData, wpModifyBarcode);
                    }
                    else if (UE.Name.ToString().Equals("Body"))
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Only builds the visual tree: no helpers, view model, lists or data context are created,
        /// so none of the methods that use them can run on an instance made this way.
        /// </summary>
        public ModifyProductofBarcodeWindowUC(bool forConfiguration)
        {
            this.InitializeComponent();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Method to Assing List of Masters To The ComboBox ItemSource
        /// </summary>
        private void AssigningItemsSourcestoComboBoxes()
        {
            // Each master type enum value is converted to int to choose which list is loaded; the
            // lists replace the empty ones that the field initializers created.
            BrandList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.BrandMstTypeId));
            CategoryList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.CategoryMstTypeId));
            TypeList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.TypeMstTypeId));
            VariantList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.VariantMstTypeId));
            StyleList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.StyleMstTypeId));
            ColorList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.ColorMstTypeId));
            SizeList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.SizeMstTypeId));
            SubcategoryList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.SubCategoryMstTypeId));
            SubTypeList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.SubTypeMstTypeId));
        }

        /// <summary>
        /// Method To Fill Values of the Passed Barcode
        /// </summary>
        /// <param name="data"></param>
        private void FillingBarcodeData(BarcodeModificationWindowData data)
        {
            // Copies the editable fields one by one from the caller's data; expiry date, rack,
            // consignment number and PartNo2 are not set on this path.
            viewModel._modifyBarcodeData.Barcode = data.Barcode;
            viewModel._modifyBarcodeData.Product = data.Product;
            viewModel._modifyBarcodeData.Brand = data.Brand;
            viewModel._modifyBarcodeData.Category = data.Category;
            viewModel._modifyBarcodeData.SubCategory = data.SubCategory;
            viewModel._modifyBarcodeData.Type = data.Type;
            viewModel._modifyBarcodeData.SubType = data.SubType;
            viewModel._modifyBarcodeData.Style = data.Style;
            viewModel._modifyBarcodeData.Variant = data.Variant;
            viewModel._modifyBarcodeData.StyleNo = data.StyleNo;
            viewModel._modifyBarcodeData.Color = data.Color;
            viewModel._modifyBarcodeData.Size = data.Size;
            viewModel._modifyBarcodeData.MRP = data.MRP;
            viewModel._modifyBarcodeData.Rate = data.Rate;
            viewModel._modifyBarcodeData.SDiscRate = data.SDiscRate;
        }
        private void FillingBarcodeData(DynamicRetailPurchaseVouchersReportData data)
        {
            // The report keeps the barcode in BarcodeNumber, and master fields come from its
            // TR-prefixed properties.
            viewModel._modifyBarcodeData.Barcode = data.BarcodeNumber;
            // Writes the name into the Product already on the new data object instead of assigning
            // a Product, so that object and its BaseData must already exist or this line throws.
            viewModel._modifyBarcodeData.Product.BaseData.Name = data.Product;
            viewModel._modifyBarcodeData.Brand = data.TRBrand;
            viewModel._modifyBarcodeData.Category = data.TRCategory;
            viewModel._modifyBarcodeData.SubCategory = data.TRSubCategory;
            viewModel._modifyBarcodeData.ConsignmentNo = data.ConsignmentNo;
            viewModel._modifyBarcodeData.PartNo2 = data.PartNo2;
            
            viewModel._modifyBarcodeData.Color = data.TRColor;
            viewModel._modifyBarcodeData.Size = data.TRSize;
            viewModel._modifyBarcodeData.Rack = data.TRRack;
            // The report's StyleNo goes to AccStyleNo, not to StyleNo.
            viewModel._modifyBarcodeData.AccStyleNo = data.StyleNo;
            viewModel._modifyBarcodeData.Type = data.TRType;
            // Starts from the session default date so that a missing expiry still gets a defined
            // value.
            DateTime ExpiryDate = LoginUserSession._defaultDate;
            // Empty or null text keeps the session default; text that cannot be parsed makes
            // TryParse set ExpiryDate to DateTime.MinValue instead of keeping the default.
            if(!string.IsNullOrEmpty(data.ExpiryDate))
            DateTime.TryParse(data.ExpiryDate, out ExpiryDate);

            viewModel._modifyBarcodeData.ExpiryDate = ExpiryDate;
        }
        private void FillingSMBarcodeData(DynamicRetailPurchaseVouchersReportData data)
        {
            // In this variant the barcode comes from the EAN code and PartNo2 from the PLU code;
            // rack, style, type and expiry are not filled.
            viewModel._modifyBarcodeData.Barcode = data.EANCode;
            viewModel._modifyBarcodeData.Product.BaseData.Name = data.Product;
            viewModel._modifyBarcodeData.Brand = data.TRBrand;
            viewModel._modifyBarcodeData.Category = data.TRCategory;
            viewModel._modifyBarcodeData.SubCategory = data.TRSubCategory;
            viewModel._modifyBarcodeData.PartNo2 = data.PLUCode;

            viewModel._modifyBarcodeData.Color = data.TRColor;
            viewModel._modifyBarcodeData.Size = data.TRSize;
        }
        #endregion

        #region Events

        #region Brand PreviewTextInput,PreviewKeyDown,Loaded

        /// <summary>
        /// Typed text is handled by the configuration helper, which gets the brand master type, the
        /// combo, the event, the cached BrandList, MasterType.Masters and 0.
        /// </summary>
        private void comboBrand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.BrandMstTypeId, sender as ComboBox, e, BrandList, MasterType.Masters, 0);
        }

        private void comboBrand_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key presses go to the same helper with the same arguments, so typing and keyboard
            // behaviour use the same list.
            ch.ComboProduct_PreviewKeyDown(MstTypeId.BrandMstTypeId, sender as ComboBox, e, BrandList, MasterType.Masters, 0);
        }

        /// <summary>
        /// Runs only when the sender is a ComboBox, the static ProductComboBox.accoountWindowOpened
        /// flag is false and the combo's data context is the barcode data object; otherwise it does
        /// nothing.
        /// </summary>
        private void comboBrand_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox _combo = sender as ComboBox;
            if (_combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    BarcodeModificationWindowData _cumtData = _combo.DataContext as BarcodeModificationWindowData;
                    if (_cumtData != null)
                    {
                        List<CommonMstData> lstmasters = new List<CommonMstData>();
                        // The database is queried only when no brand is set (Id 0); for a set
                        // brand, for example Id 12, an empty list is passed and the helper gets
                        // just the current brand and BrandList.
                        if (_cumtData.Brand.Id == 0)
                        {
                            lstmasters = lh.GetTop50MastersFromDataBase(MstTypeId.BrandMstTypeId, MasterType.Masters);
                        }
                        // The combo, the currently bound brand, the cached list and any fetched
                        // masters are passed to the helper, which fills the combo from them.
                        ch.GetMastersListInMasterLoadedEventForAllTypes(_combo, _cumtData.Brand, BrandList, lstmasters);
                    }
                }
            }
        }
        #endregion

        #region Category PreviewTextInput,PreviewKeyDown,Loaded

        private void comboCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Same text handling as brand, using the category master type and CategoryList.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.CategoryMstTypeId, sender as ComboBox, e, CategoryList, MasterType.Masters, 0);
        }

        private void comboCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.CategoryMstTypeId, sender as ComboBox, e, CategoryList, MasterType.Masters, 0);
        }

        /// <summary>
        /// Follows the brand Loaded steps, using Category, CategoryList and the category master
        /// type.
        /// </summary>
        private void comboCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox _combo = sender as ComboBox;
            if (_combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    BarcodeModificationWindowData _cumtData = _combo.DataContext as BarcodeModificationWindowData;
                    if (_cumtData != null)
                    {
                        List<CommonMstData> lstmasters = new List<CommonMstData>();
                        // Fetches masters from the database only when the bound category Id is 0.
                        if (_cumtData.Category.Id == 0)
                        {
                            lstmasters = lh.GetTop50MastersFromDataBase(MstTypeId.CategoryMstTypeId, MasterType.Masters);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(_combo, _cumtData.Category, CategoryList, lstmasters);
                    }
                }
            }
        }
        #endregion

        #region SubCategory PreviewTextInput,PreviewKeyDown,Loaded

        private void comboSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Subcategory input uses SubcategoryList with the subcategory master type.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SubCategoryMstTypeId, sender as ComboBox, e, SubcategoryList, MasterType.Masters, 0);
        }

        private void comboSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SubCategoryMstTypeId, sender as ComboBox, e, SubcategoryList, MasterType.Masters, 0);
        }

        private void comboSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox _combo = sender as ComboBox;
            if (_combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    BarcodeModificationWindowData _cumtData = _combo.DataContext as BarcodeModificationWindowData;
                    if (_cumtData != null)
                    {
                        List<CommonMstData> lstmasters = new List<CommonMstData>();
                        // Fetches masters from the database only when no subcategory is set.
                        if (_cumtData.SubCategory.Id == 0)
                        {
                            lstmasters = lh.GetTop50MastersFromDataBase(MstTypeId.SubCategoryMstTypeId, MasterType.Masters);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(_combo, _cumtData.SubCategory, SubcategoryList, lstmasters);
                    }
                }
            }
        }
        #endregion

        #region Color PreviewTextInput,PreviewKeyDown,Loaded

        private void comboColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Color input uses ColorList with the color master type.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.ColorMstTypeId, sender as ComboBox, e, ColorList, MasterType.Masters, 0);
        }

        private void comboColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.ColorMstTypeId, sender as ComboBox, e, ColorList, MasterType.Masters, 0);
        }

        private void comboColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox _combo = sender as ComboBox;
            if (_combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    BarcodeModificationWindowData _cumtData = _combo.DataContext as BarcodeModificationWindowData;
                    if (_cumtData != null)
                    {
                        List<CommonMstData> lstmasters = new List<CommonMstData>();
                        // A color with Id 0 counts as unset, which triggers the database fetch.
                        if (_cumtData.Color.Id == 0)
                        {
                            lstmasters = lh.GetTop50MastersFromDataBase(MstTypeId.ColorMstTypeId, MasterType.Masters);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(_combo, _cumtData.Color, ColorList, lstmasters);
                    }
                }
            }
        }
        #endregion

        #region Size PreviewTextInput,PreviewKeyDown,Loaded

        private void comboSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Size input uses SizeList with the size master type.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SizeMstTypeId, sender as ComboBox, e, SizeList, MasterType.Masters, 0);
        }

        private void comboSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SizeMstTypeId, sender as ComboBox, e, SizeList, MasterType.Masters, 0);
        }

        private void comboSize_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox _combo = sender as ComboBox;
            if (_combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    BarcodeModificationWindowData _cumtData = _combo.DataContext as BarcodeModificationWindowData;
                    if (_cumtData != null)
                    {
                        List<CommonMstData> lstmasters = new List<CommonMstData>();
                        // A size with Id 0 counts as unset, which triggers the database fetch.
                        if (_cumtData.Size.Id == 0)
                        {
                            lstmasters = lh.GetTop50MastersFromDataBase(MstTypeId.SizeMstTypeId, MasterType.Masters);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(_combo, _cumtData.Size, SizeList, lstmasters);
                    }
                }
            }
        }
        #endregion
        #region Rack PreviewTextInput,PreviewKeyDown,Loaded

        private void comboRack_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rack input passes RacksList, which AssigningItemsSourcestoComboBoxes does not load.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.RackMstTypeId, sender as ComboBox, e, RacksList, MasterType.Masters, 0);
        }

        private void comboRack_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.RackMstTypeId, sender as ComboBox, e, RacksList, MasterType.Masters, 0);
        }

        private void comboRack_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox _combo = sender as ComboBox;
            if (_combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    BarcodeModificationWindowData _cumtData = _combo.DataContext as BarcodeModificationWindowData;
                    if (_cumtData != null)
                    {
                        List<CommonMstData> lstmasters = new List<CommonMstData>();
                        // Rack is filled only by the report constructor's FillingBarcodeData, so
                        // on the other paths its Id is whatever the data object starts with.
                        if (_cumtData.Rack.Id == 0)
                        {
                            lstmasters = lh.GetTop50MastersFromDataBase(MstTypeId.RackMstTypeId, MasterType.Masters);
                        }
                        // Same helper call as for the other masters, with the bound Rack and
                        // RacksList.
                        ch.GetMastersListInMasterLoadedEventForAllTypes(_combo, _cumtData.Rack, RacksList, lstmasters);
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
