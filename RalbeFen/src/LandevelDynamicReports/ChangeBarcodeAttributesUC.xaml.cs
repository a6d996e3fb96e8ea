/*
 * Lets a user look up stored barcodes by product attributes, edit the attributes of chosen rows in
 * a grid, and send the changes back through the data helper. The constructor binds the search
 * panel to _searchPanelData, then loads body column settings for this menu item and the user's
 * role, followed by the search-panel header settings. The search-panel and grid combo boxes fill
 * from shared master caches (brand, category, size and so on) through ConfigurationHelper, and on
 * Loaded they fetch the first 50 entries when nothing is selected. Find sends the search values as
 * one XML element, turns each reply element into a row of _searchPanelList and shows the rows in
 * dgBody. Update sends one XML element for each ticked row, and of the IReport members only
 * SaveConfigSettings does any work.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using PrivoLia.TransactionsModel;
using TalleTor.LandevelEnums;

namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Interaction logic for ChangeBarcodeAttributesUC.xaml
    /// </summary>
    public partial class ChangeBarcodeAttributesUC : UserControl, IReport
    {
        #region DataObjects
        /// <summary>
        /// Menu entry this control was opened for. Its MenuItemId keys the body configuration
        /// request, and SaveConfigSettings passes it to the configuration helper. It is null on an
        /// instance built by the configuration-only constructor.
        /// </summary>
        private LandevelMenuItemData _fmData = null;
        /// <summary>
        /// Holds the search panel's current selections. It is the DataContext of wpSearchPanel, so
        /// the search combo handlers reach it through combo.DataContext, and FindButtonClickProcess
        /// reads every filter value from it.
        /// </summary>
        public AccountingPOSSearchPanelData _searchPanelData = null;
        /// <summary>
        /// Rows from the last search, one for each reply element. Find replaces the whole list, and
        /// Update walks it and sends only the rows whose Select is 1. After a search it is also the
        /// grid's ItemsSource.
        /// </summary>
        public List<AccountingPOSSearchPanelBodyData> _searchPanelList = null;

        #endregion

        #region Global Declarations

        private TrailVersionHelper tvh = null;
        /// <summary>
        /// Applies column and header settings and drives every master combo box through its
        /// text-input, key and loaded methods.
        /// </summary>
        private ConfigurationHelper ch = null;
        /// <summary>
        /// Sends an XML element to a named stored procedure with a transaction-type string and
        /// returns the reply as a string. It is used here for configuration, search and update.
        /// </summary>
        private DataConnHelper dch = null;
        /// <summary>
        /// Fetches master records, either the top 50 of a type for combo boxes or single records by
        /// id when result rows are built.
        /// </summary>
        private ListHelper lh = null;
        private MSGHelper msh = default(MSGHelper);

        /// <summary>
        /// Passed by ref to the body-configuration helper, which can fill it or assign a new
        /// dictionary.
        /// </summary>
        private Dictionary<string, string> userRequiredBodyDict = null;
        /// <summary>
        /// Master caches, one for each kind of combo. Each is handed to the helper along with a
        /// combo, so typed text and key navigation work over entries already fetched. The
        /// search-panel combo and the grid combo of the same kind share one list.
        /// </summary>
        List<CommonMstData> productList = null;
        List<CommonMstData> productGroupList = null;
        List<CommonMstData> brandList = null;
        List<CommonMstData> categoryList = null;
        List<CommonMstData> subcategoryList = null;
        List<CommonMstData> sizeList = null;
        List<CommonMstData> colorList = null;
        List<string> keysList = null;
        List<string> valuesList = null;
        List<CommonMstData> typeList = null;
        #endregion

        #region Loading Events
        /// <summary>
        /// Order matters here. InitializeComponent must run first so that named elements such as
        /// wpSearchPanel and dgBody exist, and the helpers and lists must be created before the two
        /// configuration calls, which use ch and dch.
        /// </summary>
        public ChangeBarcodeAttributesUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            tvh = new TrailVersionHelper();
            lh = new ListHelper();
            msh = new MSGHelper();

            keysList = new List<string>();
            valuesList = new List<string>();

            productList = new List<CommonMstData>();
            productGroupList = new List<CommonMstData>();
            brandList = new List<CommonMstData>();
            categoryList = new List<CommonMstData>();
            subcategoryList = new List<CommonMstData>();
            sizeList = new List<CommonMstData>();
            colorList = new List<CommonMstData>();
            typeList = new List<CommonMstData>();

            _searchPanelData = new AccountingPOSSearchPanelData();
            _searchPanelList = new List<AccountingPOSSearchPanelBodyData>();
            userRequiredBodyDict = new Dictionary<string, string>();

            // Binding the panel to _searchPanelData lets each search combo find the selection
            // object through its DataContext. The handlers below cast to
            // AccountingPOSSearchPanelData and rely on this binding.
            wpSearchPanel.DataContext = _searchPanelData;

            // Numbers each grid row as it loads; see dgBody_LoadingRow.
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);

            // Body columns are configured before the search-panel header.
            ApplyingConfiguration();
            ApplyingConfigurationForHeader();
        }
        /// <summary>
        /// Builds only the visual tree. The helpers, lists, _fmData and the panel's DataContext all
        /// stay unset, so only members that use none of them can be called on an instance built
        /// this way.
        /// </summary>
        public ChangeBarcodeAttributesUC(bool forConfiguration)
        {
            InitializeComponent();
        }
        /// <summary>
        /// Reads the stored "Search Panel" configuration and passes the children of each "Header"
        /// element to the helper, together with _searchPanelData and wpSearchPanel. With no stored
        /// configuration nothing changes, and the panel keeps its XAML layout.
        /// </summary>
        private void ApplyingConfigurationForHeader()
        {
            XElement searchPanelConfigData = ch.GetApplyingConfiguraionXElementForCustomWindows("Search Panel");
            if (searchPanelConfigData != null)
            {
                foreach (XElement element in searchPanelConfigData.Elements())
                {
                    // Other child elements are ignored. If there are several Header elements, each
                    // is applied in document order.
                    if (element.Name.ToString().Equals("Header"))
                    {
                        List<XElement> headerList = element.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(headerList, _searchPanelData, wpSearchPanel);
                    }
                }
            }
        }
        /// <summary>
        /// Asks the database for the body settings of this menu item and the logged-in user's role,
        /// then applies every "Body" child to dgBody. An empty reply leaves the grid as declared in
        /// XAML.
        /// </summary>
        private void ApplyingConfiguration()
        {
            // The request is TransactionConfiguration containing TransactionConfigurationData with
            // two attributes. For example, menu item 42 and role 3 become MenuItemId="42"
            // UserRoleId="3".
            XElement transConfigEle = new XElement("TransactionConfiguration",
                    new XElement("TransactionConfigurationData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            string configResult = dch.GetResultFromDataBase(SPName.FGSP_ACF_CONFIG.ToString(), transConfigEle, TransType.TT_PRINTING_CONFIG_VALUES.ToString());
            if (!string.IsNullOrEmpty(configResult))
            {
                // XElement.Parse throws on a reply that is not well-formed XML. Nothing here
                // catches that, so the constructor would fail.
                XElement configDataEle = XElement.Parse(configResult);
                foreach (XElement element in configDataEle.Elements())
                {
                    if (element.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, null, null, element, ref userRequiredBodyDict);
                    }
                }
            }
            if (keysList.Count > 0 || valuesList.Count > 0)
            {
                List<string> list = new List<string>();
                list.AddRange(keysList);
                list.AddRange(valuesList);
            }
        }

        /// <summary>
        /// Applies one column setting. RNo is the zero-based index into dgBody.Columns, and a
        /// non-empty Caption replaces the header. Width is applied only when it is above 1, so "0"
        /// or "1" keeps the current width while "120" sets 120. All three attributes must be
        /// present, because .Value on a missing attribute throws NullReferenceException, and an RNo
        /// past the last column throws ArgumentOutOfRangeException.
        /// </summary>
        private void ApplyingReportConfiguration(XElement element)
        {
            if (!string.IsNullOrEmpty(element.Attribute("Caption").Value))
            {
                dgBody.Columns[Convert.ToInt32(element.Attribute("RNo").Value)].Header = element.Attribute("Caption").Value;
            }
            if (Convert.ToDouble(element.Attribute("Width").Value) > 1)
            {
                dgBody.Columns[Convert.ToInt32(element.Attribute("RNo").Value)].Width = Convert.ToDouble(element.Attribute("Width").Value);
            }
        }
        /// <summary>
        /// Shows a 1-based row number in the row header, so index 0 shows "1" and index 9 shows
        /// "10". It runs on every LoadingRow, including when the grid reuses a row container, so
        /// the number follows the row's current index.
        /// </summary>
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region SearchPanel
        /// <summary>
        /// Handles typing in the search product combo. When a product group is chosen, the search
        /// is limited to that group, and a fresh empty list is passed instead of productList, so
        /// those matches stay out of the shared cache. Otherwise the auto variant searches all
        /// products and works over productList.
        /// </summary>
        private void comboSPProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                // There is no null check on sData. The combo's DataContext must be the search
                // panel data, as set in the constructor, or the property read throws.
                AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                if (sData.ProductGroup != null && sData.ProductGroup.Id > 0)
                {
                    List<CommonMstData> lstObj = new List<CommonMstData>();
                    ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCT_MST_ID, sender as ComboBox, e, lstObj, MasterType.PRODUCT_MASTER, sData.ProductGroup.Id);
                }
                else
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.PRODUCT_MST_ID, sender as ComboBox, e, productList, MasterType.PRODUCTS, 0);
                }
            }
        }

        /// <summary>
        /// Both branches use productList. The group id is passed with PRODUCT_MASTER only when a
        /// group is chosen; otherwise 0 is passed with PRODUCTS.
        /// </summary>
        private void comboSPProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                if (sData.ProductGroup != null && sData.ProductGroup.Id > 0)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.PRODUCT_MST_ID, sender as ComboBox, e, productList, MasterType.PRODUCT_MASTER, sData.ProductGroup.Id);
                }
                else
                {
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.PRODUCT_MST_ID, sender as ComboBox, e, productList, MasterType.PRODUCTS, 0);
                }
            }
        }

        /// <summary>
        /// Seeds the product combo when it loads. With a group chosen, it fetches that group's
        /// first 50 products. With no group and no product, it fetches the first 50 of all
        /// products. With a product already chosen, it passes an empty result, and the helper works
        /// from the current selection and productList.
        /// </summary>
        private void comboSPProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                // ProductComboBox.accoountWindowOpened is a static flag. While it is set, this
                // handler and the other Loaded, GotFocus and SelectionChanged handlers here do
                // nothing.
                if (!ProductComboBox.accoountWindowOpened)
                {
                    AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        // ProductGroup.Id is read here without a null check, so ProductGroup must
                        // already hold an object, even one with Id 0.
                        if (sData.ProductGroup.Id > 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBaseBasedOnParentId(MstTypeId.PRODUCT_MST_ID, MasterType.PRODUCT_MASTER, sData.ProductGroup.Id.ToString());
                        }
                        else
                        {
                            if (sData.Product.Id == 0)
                            {
                                lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCT_MST_ID, MasterType.PRODUCTS);
                            }
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.Product, productList, lstRes);
                    }
                }
            }
        }

        /// <summary>
        /// Key-up is forwarded unchanged, and the same helper serves both the product and
        /// product-group combos.
        /// </summary>
        private void comboSPProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        /// <summary>
        /// For the product-group combo, text input and key-down go to the helper with
        /// productGroupList, PRODUCT_GROUP and no parent id.
        /// </summary>
        private void comboSPProductGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCT_MST_ID, sender as ComboBox, e, productGroupList, MasterType.PRODUCT_GROUP, 0);
        }
        private void comboSPProductGroup_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.PRODUCT_MST_ID, sender as ComboBox, e, productGroupList, MasterType.PRODUCT_GROUP, 0);
        }
        private void comboSPProductGroup_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Keeps the chosen product consistent with a newly chosen group. The product is cleared
        /// only when its ParentId differs from the group id. For example, group 7 keeps a product
        /// whose ParentId is 7 but clears one whose ParentId is 3. Choosing no group (null or Id 0)
        /// leaves the product alone.
        /// </summary>
        private void comboSPProductGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                    if (sData != null)
                    {
                        if (sData.ProductGroup != null && sData.ProductGroup.Id > 0)
                        {
                            if (sData.ProductGroup.Id != sData.Product.ParentId)
                            {
                                // A fresh CommonMstData replaces the selection, so Find later
                                // sends that object's Id rather than the old product's.
                                sData.Product = new CommonMstData();
                                // ItemsSource is set to null first and then back to the same
                                // productList. Assigning the same instance again would not change
                                // the property, so the intermediate null forces the combo to
                                // rebuild its items.
                                comboSPProduct.ItemsSource = null;
                                comboSPProduct.ItemsSource = productList;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// On focus, the product list is filtered by the chosen Type rather than by the product
        /// group. With a Type selected, it fetches the first 50 products under that type id. With
        /// no type and no product chosen, it fetches the first 50 of all products. productList is
        /// the cache in both cases.
        /// </summary>
        private void comboSPProduct_GotFocus(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.Type.Id > 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBaseBasedOnParentId(MstTypeId.PRODUCT_MST_ID, MasterType.TYPE_MASTER, sData.Type.Id.ToString());
                        }
                        else
                        {
                            if (sData.Product.Id == 0)
                            {
                                lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCT_MST_ID, MasterType.PRODUCTS);
                            }
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.Product, productList, lstRes);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the group combo. It takes keyboard focus, then fetches the first 50 groups only if
        /// no group is chosen. If a group is already set, the helper gets an empty result along
        /// with the current selection.
        /// </summary>
        private void comboSPProductGroup_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    // Several Loaded handlers here call Focus, so whichever of those controls
                    // loads last keeps keyboard focus.
                    combo.Focus();
                    AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.ProductGroup.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCT_MST_ID, MasterType.PRODUCT_GROUP);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.ProductGroup, productGroupList, lstRes);
                    }
                }
            }
        }

        /// <summary>
        /// The type combo uses the type master id with the general PRODUCTS master type, and
        /// typeList as its cache.
        /// </summary>
        private void comboSPType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.TYPE_MASTER_ID, sender as ComboBox, e, typeList, MasterType.PRODUCTS, 0);
        }

        private void comboSPType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.TYPE_MASTER_ID, sender as ComboBox, e, typeList, MasterType.PRODUCTS, 0);
        }

        /// <summary>
        /// Follows the group combo's load pattern: it takes focus, then fetches the first 50 types
        /// only when none is chosen.
        /// </summary>
        private void comboSPType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.Type.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.TYPE_MASTER_ID, MasterType.PRODUCTS);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.Type, typeList, lstRes);
                    }
                }
            }
        }
        /// <summary>
        /// Any chosen type with an Id above 0 clears the chosen product and refreshes the product
        /// combo, without checking the product's parent. The next GotFocus on the product combo
        /// then fetches products under the new type.
        /// </summary>
        private void comboSPType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                    if (sData != null)
                    {
                        if (sData.Type != null && sData.Type.Id > 0)
                        {
                            sData.Product = new CommonMstData();
                            comboSPProduct.ItemsSource = null;
                            comboSPProduct.ItemsSource = productList;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The brand, category, subcategory, color and size combos in the search panel follow one
        /// pattern. Text input and key-down go to the helper with that kind's master id, PRODUCTS
        /// and the shared cache, and Loaded fetches the first 50 entries only when nothing is
        /// chosen. Unlike the group and type combos, these Loaded handlers do not take focus.
        /// </summary>
        private void comboSPBrand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.BRAND_MASTER_ID, sender as ComboBox, e, brandList, MasterType.PRODUCTS, 0);
        }
        private void comboSPBrand_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.BRAND_MASTER_ID, sender as ComboBox, e, brandList, MasterType.PRODUCTS, 0);
        }
        /// <summary>
        /// When a brand is already chosen, lstRes stays empty, and the helper receives only the
        /// selection and brandList.
        /// </summary>
        private void comboSPBrand_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.Brand.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.BRAND_MASTER_ID, MasterType.PRODUCTS);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.Brand, brandList, lstRes);
                    }
                }
            }
        }
        /// <summary>
        /// categoryList is shared with the grid's category cell, so entries fetched here are also
        /// available while editing rows.
        /// </summary>
        private void comboSPCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.CATEGORY_MASTER_ID, sender as ComboBox, e, categoryList, MasterType.PRODUCTS, 0);
        }
        private void comboSPCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.CATEGORY_MASTER_ID, sender as ComboBox, e, categoryList, MasterType.PRODUCTS, 0);
        }
        private void comboSPCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.Category.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.CATEGORY_MASTER_ID, MasterType.PRODUCTS);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.Category, categoryList, lstRes);
                    }
                }
            }
        }
        /// <summary>
        /// subcategoryList is shared with the grid's subcategory cell in the same way.
        /// </summary>
        private void comboSPSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SUBCATEGORY_MASTER_ID, sender as ComboBox, e, subcategoryList, MasterType.PRODUCTS, 0);
        }
        private void comboSPSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SUBCATEGORY_MASTER_ID, sender as ComboBox, e, subcategoryList, MasterType.PRODUCTS, 0);
        }
        private void comboSPSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.SubCategory.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.SUBCATEGORY_MASTER_ID, MasterType.PRODUCTS);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.SubCategory, subcategoryList, lstRes);
                    }
                }
            }
        }
        /// <summary>
        /// colorList is shared with the grid's color cell.
        /// </summary>
        private void comboSPColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.COLOR_MASTER_ID, sender as ComboBox, e, colorList, MasterType.PRODUCTS, 0);
        }
        private void comboSPColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.COLOR_MASTER_ID, sender as ComboBox, e, colorList, MasterType.PRODUCTS, 0);
        }
        private void comboSPColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.Color.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.COLOR_MASTER_ID, MasterType.PRODUCTS);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.Color, colorList, lstRes);
                    }
                }
            }
        }
        /// <summary>
        /// sizeList is shared with the grid's size cell, and the size master id comes from
        /// SIZE_MST_ID.
        /// </summary>
        private void comboSPSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SIZE_MST_ID, sender as ComboBox, e, sizeList, MasterType.PRODUCTS, 0);
        }
        private void comboSPSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SIZE_MST_ID, sender as ComboBox, e, sizeList, MasterType.PRODUCTS, 0);
        }
        private void comboSPSize_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    AccountingPOSSearchPanelData sData = combo.DataContext as AccountingPOSSearchPanelData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.Size.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.SIZE_MST_ID, MasterType.PRODUCTS);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.Size, sizeList, lstRes);
                    }
                }
            }
        }

        /// <summary>
        /// Enter in the consignment-number box moves focus to the first visible field in this
        /// order: brand, category, subcategory, part no. 2, size, color, barcode. For example, with
        /// the brand and category panels hidden, focus goes to subcategory. If none of them is
        /// visible, focus stays where it is.
        /// </summary>
        private void txtSPCnsgmtNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (spSPBrand.Visibility == Visibility.Visible)
                {
                    comboSPBrand.Focus();
                }
                else if (spSPCategory.Visibility == Visibility.Visible)
                {
                    comboSPCategory.Focus();
                }
                else if (spSPSubCategory.Visibility == Visibility.Visible)
                {
                    comboSPSubCategory.Focus();
                }
                else if (spSPPartNo2.Visibility == Visibility.Visible)
                {
                    txtSPPartNo2.Focus();
                }
                else if (spSPSize.Visibility == Visibility.Visible)
                {
                    comboSPSize.Focus();
                }
                else if (spSPColor.Visibility == Visibility.Visible)
                {
                    comboSPColor.Focus();
                }
                else if (spSPBarcode.Visibility == Visibility.Visible)
                {
                    txtSPBarcode.Focus();
                }
            }
        }
        /// <summary>
        /// Enter in the second part-number box continues the same chain from size, moving to size,
        /// then color, then barcode, whichever is visible first.
        /// </summary>
        private void txtSPPartNo2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (spSPSize.Visibility == Visibility.Visible)
                {
                    comboSPSize.Focus();
                }
                else if (spSPColor.Visibility == Visibility.Visible)
                {
                    comboSPColor.Focus();
                }
                else if (spSPBarcode.Visibility == Visibility.Visible)
                {
                    txtSPBarcode.Focus();
                }
            }
        }

        private void btnSPFind_Click(object sender, RoutedEventArgs e)
        {
            FindButtonClickProcess();
        }


        /// <summary>
        /// Runs the barcode search and refreshes the grid. It builds one Data element from
        /// _searchPanelData, sends it with the search transaction type, turns each child of the
        /// reply into a row, and then shows either the grid or a warning.
        /// </summary>
        private void FindButtonClickProcess()
        {
            // A new list is made before the request, so rows from an earlier search never mix in,
            // and an empty reply leaves an empty grid.
            _searchPanelList = new List<AccountingPOSSearchPanelBodyData>();

            XElement searchParentEle = new XElement("SearchData");
            // Masters that are not selected are sent as their object's Id, which is 0 for an empty
            // selection. Text filters get % wildcards: consignment number and barcode on both
            // sides, part no. 2 only at the end. So "AB" becomes "%AB%" and "X1" becomes "X1%",
            // and a null or empty text value becomes "%%" or "%". Every master property read here
            // (Bin, Type, Product and so on) must hold an object, or reading its Id throws.
            XElement searchEle = new XElement("Data",
                                         new XAttribute("BinId", _searchPanelData.Bin.Id),
                                         new XAttribute("TypeId", _searchPanelData.Type.Id),
                                         new XAttribute("ProductId", _searchPanelData.Product.Id),
                                         new XAttribute("ConsignmentNo", "%" + _searchPanelData.ConsignmentNo + "%"),
                                         new XAttribute("BrandId", _searchPanelData.Brand.Id),
                                         new XAttribute("CategoryId", _searchPanelData.Category.Id),
                                         new XAttribute("SubCategoryId", _searchPanelData.SubCategory.Id),
                                         new XAttribute("PartNo2", _searchPanelData.PartNo2 + "%"),
                                         new XAttribute("SizeId", _searchPanelData.Size.Id),
                                         new XAttribute("ColorId", _searchPanelData.Color.Id),
                                         new XAttribute("Barcode", "%" + _searchPanelData.Barcode + "%"));
            searchParentEle.Add(searchEle);
            // Any non-empty reply must be XML whose child elements each describe one barcode row.
            // The root element's name is not checked.
            string result = dch.GetResultFromDataBase(SPName.FGSP_ACC_POS.ToString(), searchParentEle, TransType.TT_BARCODE_SEARCH_PANEL.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement dataEle = XElement.Parse(result);
                foreach (XElement element in dataEle.Elements())
                {
                    // Attributes tested for null are optional and keep the row's defaults when
                    // absent. ProductId, ConsignmentNo, BrandId, CategoryId, SubCategoryId,
                    // SizeId, ColorId, Barcode and PartNo2 are read without a test. A reply
                    // element lacking any of them throws NullReferenceException and ends the
                    // search with no rows shown.
                    AccountingPOSSearchPanelBodyData  itemDetail = new AccountingPOSSearchPanelBodyData();
                    if (element.Attribute("TransId") != null) itemDetail.TransId = Convert.ToInt64(element.Attribute("TransId").Value);
                    if (element.Attribute("Barcode") != null) itemDetail.Barcode = element.Attribute("Barcode").Value;
                    if (element.Attribute("ExchangeRate") != null) itemDetail.ExchangeRate = Convert.ToDecimal(element.Attribute("ExchangeRate").Value);
                    if (element.Attribute("Branch") != null) itemDetail.BranchStr = element.Attribute("Branch").Value;
                    if (element.Attribute("Location") != null) itemDetail.LocationStr = element.Attribute("Location").Value;
                    if (element.Attribute("Bin") != null) itemDetail.BinStr = element.Attribute("Bin").Value;
                    // The product is looked up through lh for each row, and its group's name is
                    // copied into ProductGroup. The returned product must carry a Group, or the
                    // next line throws.
                    itemDetail.Product = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ProductId").Value);
                    if (element.Attribute("ProductHSN") != null) itemDetail.ProductHSN = element.Attribute("ProductHSN").Value;
                    itemDetail.ProductGroup = itemDetail.Product.Group.Name;
                    itemDetail.ConsignmentNo = element.Attribute("ConsignmentNo").Value;
                    // The brand, category, subcategory, type, size and color ids are each turned
                    // into a CommonMstData through lh, with one call per attribute per row.
                    itemDetail.Brand = lh.GetCommonMstData(element.Attribute("BrandId").Value);
                    itemDetail.Category = lh.GetCommonMstData(element.Attribute("CategoryId").Value);
                    itemDetail.SubCategory = lh.GetCommonMstData(element.Attribute("SubCategoryId").Value);
                    if (element.Attribute("TypeId") != null) itemDetail.Type = lh.GetCommonMstData(element.Attribute("TypeId").Value);
                    itemDetail.Size = lh.GetCommonMstData(element.Attribute("SizeId").Value);
                    // LineInfo gets the same barcode text as Barcode.
                    itemDetail.LineInfo = element.Attribute("Barcode").Value;
                    itemDetail.Color = lh.GetCommonMstData(element.Attribute("ColorId").Value);
                    itemDetail.PartNo2 = element.Attribute("PartNo2").Value;
                    // Convert.ToDecimal, Convert.ToInt64 and Convert.ToDateTime parse with the
                    // current culture, so the reply's number and date text must follow it. Text
                    // that does not parse throws FormatException.
                    if (element.Attribute("Qty") != null) itemDetail.AvailableQty = Convert.ToDecimal(element.Attribute("Qty").Value);

                    if (element.Attribute("PRate") != null)
                    {
                        itemDetail.PRate = Convert.ToDecimal(element.Attribute("PRate").Value);
                    }
                    if (element.Attribute("Rate") != null)
                    {
                        itemDetail.Rate = Convert.ToDecimal(element.Attribute("Rate").Value);
                    }
                    if (element.Attribute("SalesRate") != null)
                    {
                        // A single SalesRate value fills both SalesRate and SRate.
                        itemDetail.SalesRate = Convert.ToDecimal(element.Attribute("SalesRate").Value);
                        itemDetail.SRate = Convert.ToDecimal(element.Attribute("SalesRate").Value);
                    }
                    if (element.Attribute("RatioWithVAT") != null)
                    {
                        itemDetail.RatioWithVAT = Convert.ToDecimal(element.Attribute("RatioWithVAT").Value);
                    }
                    if (element.Attribute("RatioWithoutVAT") != null)
                    {
                        itemDetail.RatioWithoutVAT = Convert.ToDecimal(element.Attribute("RatioWithoutVAT").Value);
                    }
                    if (element.Attribute("CurrencyId") != null)
                    {
                        itemDetail.CurrencyId = Convert.ToInt64(element.Attribute("CurrencyId").Value);
                    }
                    if (element.Attribute("ExchangeRate") != null)
                    {
                        itemDetail.ExchangeRate = Convert.ToDecimal(element.Attribute("ExchangeRate").Value);
                    }
                    if (element.Attribute("ExpiryDate") != null)
                    {
                        itemDetail.ExpiryDate = Convert.ToDateTime(element.Attribute("ExpiryDate").Value);
                    }
                    // TransId, RefRowNo and ExchangeRate are later sent back unchanged by
                    // btnSPUpdate_Click, together with the edited attributes.
                    if (element.Attribute("RefRowNo") != null) itemDetail.RefRowNo = Convert.ToInt32(element.Attribute("RefRowNo").Value);

                    _searchPanelList.Add(itemDetail);
                }
            }

            // When there are no rows, the grid is set to Hidden rather than Collapsed, so it keeps
            // its space in the layout, and a warning reports the empty result.
            if (_searchPanelList.Count > 0)
            {
                dgBody.Visibility = Visibility.Visible;
            }
            else
            {
                dgBody.Visibility = Visibility.Hidden;
                msh.MessageBox(MessageType.Warning, "There are no barcodes for selected attributes.");
            }

            // List<T> raises no change notifications, so the grid shows what the list holds at
            // this point. Rows added later would not appear without another reassignment.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _searchPanelList;
        }

        /// <summary>
        /// Enter on the Find button sends focus back to the product combo when it is visible. It
        /// does not run the search.
        /// </summary>
        private void btnSPFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (spSPProduct.Visibility == Visibility.Visible)
                {
                    comboSPProduct.Focus();
                }
            }
        }

        /// <summary>
        /// Empties only the grid. _searchPanelList and _searchPanelData keep their contents, so the
        /// filters stay filled in and btnSPUpdate_Click still walks the rows of the last search.
        /// </summary>
        private void btnClearFindProducts_Click(object sender, RoutedEventArgs e)
        {
            dgBody.ItemsSource = null;
        }
        #endregion

        #region Body
        /// <summary>
        /// Grid cell combos bind to an AccountingPOSSearchPanelBodyData row, not to the search
        /// panel data, so a selection edits that row's attribute, which Update later sends. Each
        /// Loaded handler in this region focuses its combo and fetches the first 50 entries only
        /// when the row's value has Id 0.
        /// </summary>
        private void crBrand_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    // A null DataContext, or one of another type, skips the fetch. The row's Brand
                    // must be non-null, because its Id is read directly.
                    AccountingPOSSearchPanelBodyData sData = combo.DataContext as AccountingPOSSearchPanelBodyData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.Brand.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.BRAND_MASTER_ID, MasterType.PRODUCTS);
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.Brand, brandList, lstRes);
                    }
                }
            }
        }

        /// <summary>
        /// The grid brand cell uses the same helper calls and brandList cache as the search-panel
        /// brand combo.
        /// </summary>
        private void dgComboBrand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.BRAND_MASTER_ID, sender as ComboBox, e, brandList, MasterType.PRODUCTS, 0);
        }

        private void dgComboBrand_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.BRAND_MASTER_ID, sender as ComboBox, e, brandList, MasterType.PRODUCTS, 0);
        }
        /// <summary>
        /// The category, subcategory, color, size and type cells repeat the brand cell's pattern,
        /// each with its own master id and shared cache.
        /// </summary>
        private void dgComboCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    AccountingPOSSearchPanelBodyData sData = combo.DataContext as AccountingPOSSearchPanelBodyData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.Category.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.CATEGORY_MASTER_ID, MasterType.PRODUCTS);
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.Category, categoryList, lstRes);
                    }
                }
            }
        }

        private void dgComboCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.CATEGORY_MASTER_ID, sender as ComboBox, e, categoryList, MasterType.PRODUCTS, 0);
        }

        private void dgComboCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.CATEGORY_MASTER_ID, sender as ComboBox, e, categoryList, MasterType.PRODUCTS, 0);
        }
        private void dgComboSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    AccountingPOSSearchPanelBodyData sData = combo.DataContext as AccountingPOSSearchPanelBodyData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.SubCategory.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.SUBCATEGORY_MASTER_ID, MasterType.PRODUCTS);
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.SubCategory, subcategoryList, lstRes);
                    }
                }
            }
        }

        private void dgComboSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SUBCATEGORY_MASTER_ID, sender as ComboBox, e, subcategoryList, MasterType.PRODUCTS, 0);
        }

        private void dgComboSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SUBCATEGORY_MASTER_ID, sender as ComboBox, e, subcategoryList, MasterType.PRODUCTS, 0);
        }
        private void dgComboColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    AccountingPOSSearchPanelBodyData sData = combo.DataContext as AccountingPOSSearchPanelBodyData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.Color.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.COLOR_MASTER_ID, MasterType.PRODUCTS);
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.Color, colorList, lstRes);
                    }
                }
            }
        }
        private void dgComboColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.COLOR_MASTER_ID, sender as ComboBox, e, colorList, MasterType.PRODUCTS, 0);
        }

        private void dgComboColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.COLOR_MASTER_ID, sender as ComboBox, e, colorList, MasterType.PRODUCTS, 0);
        }
        private void dgComboSize_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    AccountingPOSSearchPanelBodyData sData = combo.DataContext as AccountingPOSSearchPanelBodyData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.Size.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.SIZE_MST_ID, MasterType.PRODUCTS);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.Size, sizeList, lstRes);
                    }
                }
            }
        }

        private void dgComboSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SIZE_MST_ID, sender as ComboBox, e, sizeList, MasterType.PRODUCTS, 0);
        }
        private void dgComboSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SIZE_MST_ID, sender as ComboBox, e, sizeList, MasterType.PRODUCTS, 0);
        }

        /// <summary>
        /// The grid type cell uses TYPE_MASTER_ID and typeList, like the search-panel type combo.
        /// Changing a row's type here does not reset that row's product.
        /// </summary>
        private void dgComboType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    AccountingPOSSearchPanelBodyData sData = combo.DataContext as AccountingPOSSearchPanelBodyData;
                    if (sData != null)
                    {
                        List<CommonMstData> lstRes = new List<CommonMstData>();
                        if (sData.Type.Id == 0)
                        {
                            lstRes = lh.GetTop50MastersFromDataBase(MstTypeId.TYPE_MASTER_ID, MasterType.PRODUCTS);
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, sData.Type, typeList, lstRes);
                    }
                }
            }
        }

        private void dgComboType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.TYPE_MASTER_ID, sender as ComboBox, e, typeList, MasterType.PRODUCTS, 0);
        }

        private void dgComboType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.TYPE_MASTER_ID, sender as ComboBox, e, typeList, MasterType.PRODUCTS, 0);
        }

        /// <summary>
        /// Writes edited attributes back. Each row with Select equal to 1 becomes one Barcode
        /// element carrying its ids and rates, and each element is sent in its own call. So three
        /// ticked rows mean three calls, made in list order. Rows with any other Select value are
        /// skipped.
        /// </summary>
        private void btnSPUpdate_Click(object sender, RoutedEventArgs e)
        {
            string result = string.Empty;
            int count = 0;
            // If no search has run yet, or the last search returned no rows, the handler returns
            // without a message.
            if (_searchPanelList != null && _searchPanelList.Count > 0)
            {
                foreach (AccountingPOSSearchPanelBodyData element in _searchPanelList)
                {
                    if (element.Select == 1)
                    {
                        // count is raised before the call, so it counts ticked rows sent, whatever
                        // each call replies.
                        count++;
                        // Master attributes are sent as the Id of the row's current object, so
                        // Product, Brand, Category, SubCategory, Type, Color and Size must each be
                        // non-null. XAttribute writes the decimal rates in invariant form, for
                        // example 12.5 as "12.5" in any culture.
                        XElement searchEle = new XElement("Barcode",
                                             new XAttribute("TransId", element.TransId),
                                             new XAttribute("ExchangeRate", element.ExchangeRate),
                                             new XAttribute("RefRowNo", element.RefRowNo),
                                             new XAttribute("ProductId", element.Product.Id),
                                             new XAttribute("Barcode", element.Barcode),
                                             new XAttribute("BrandId", element.Brand.Id),
                                             new XAttribute("CategoryId", element.Category.Id),
                                             new XAttribute("SubCategoryId", element.SubCategory.Id),
                                             new XAttribute("TypeId", element.Type.Id),
                                             new XAttribute("ConsignmentNo", element.ConsignmentNo),
                                             new XAttribute("PartNo2", element.PartNo2),
                                             new XAttribute("ColorId", element.Color.Id),
                                             new XAttribute("SizeId", element.Size.Id),
                                             new XAttribute("PRate", element.PRate),
                                             new XAttribute("Rate", element.Rate),
                                             new XAttribute("SalesRate", element.SalesRate),
                                             new XAttribute("RatioWithVAT", element.RatioWithVAT),
                                             new XAttribute("RatioWithoutVAT", element.RatioWithoutVAT));
                        // result keeps the last non-empty reply, so an error on any ticked row
                        // is still seen after the loop.
                        string rowResult = dch.GetResultFromDataBase(SPName.FGSP_ACC_POS.ToString(), searchEle, TransType.TT_BARCODE_UPDATION.ToString());
                        if (!string.IsNullOrEmpty(rowResult)) result = rowResult;
                    }
                }

                // The success message is shown only when at least one row was ticked and no call
                // returned anything. With no ticked rows, nothing is sent and nothing is shown.
                if (string.IsNullOrEmpty(result) && count > 0)
                {
                    // Success also clears the grid, but _searchPanelList still holds the rows
                    // until the next Find.
                    msh.MessageBox(MessageType.Warning, "Barcodes Updated Sucessfully.");
                    dgBody.ItemsSource = null;
                }
                else if (count > 0)
                {
                    // After this message the grid keeps its rows and ticks. A second click resends
                    // every ticked row, including those whose call returned nothing.
                    msh.MessageBox(MessageType.Warning, "Some barcodes were not updated.");
                }
            }
        }
        #endregion

        #region Report Code

        public int ReportID { get; set; }
        /// <summary>
        /// Reports the single option this control offers, the email flag cast to int.
        /// </summary>
        public int ReportOptions()
        {
            return (int)ACFParameters.AO_EMAIL_REPORT;
        }
        /// <summary>
        /// ViewReport, PrintReport, EmailReport and AdvPrintReport return true without doing any
        /// work. ExportReport returns an empty string, and PrintDesign, RefreshReport and
        /// ClearReport have empty bodies.
        /// </summary>
        public bool ViewReport()
        {
            return true;
        }
        public void PrintDesign()
        {
        }
        public bool PrintReport()
        {
            return true;
        }

        public string ExportReport()
        {
            return string.Empty;
        }
        public bool EmailReport(XElement xele)
        {
            return true;
        }
        /// <summary>
        /// Hands this control and _fmData to ConfigurationHelper.ConfigurationInTransactions with
        /// the accounts-transaction report type, then returns true. It needs an instance built by
        /// the fmData constructor, since ch is only created there.
        /// </summary>
        public bool SaveConfigSettings()
        {
            ch.ConfigurationInTransactions(_fmData, this, (int)ACFReportTypes.AccountsTransReports);
            return true;
        }
        public void RefreshReport()
        {
        }
        public void ClearReport()
        {
        }
        #endregion

        /// <summary>
        /// Returns true without doing any work.
        /// </summary>
        public bool AdvPrintReport()
        {
            return true;
        }
    }
}
