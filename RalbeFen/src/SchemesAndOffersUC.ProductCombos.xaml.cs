/*
 * Connects this control's combo boxes to shared master-lookup calls on ch and lh, with one group
 * of handlers per combo box. Each Loaded handler asks for focus and reads the SchemesAndOffersData
 * row set as the DataContext. When the row's master still has Id 0, it first gets a starter list
 * from lh. It then passes the combo box, that master, a list owned by _viewModel and the starter
 * list to ch. The text-input and key-down handlers pass each event to ch with the same list.
 * Except for the CS box, the master type is read from
 * _viewModel._normalSchemesData.SchemePropertyType each time an event fires.
 */
using PrivoLia.SchemesAndOffers;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using MasterType = TalleTor.LandevelEnums.MasterType;
using SchemeOffersPropertyTypes = TalleTor.LandevelEnums.SchemeOffersPropertyTypes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SchemesAndOffersUC.xaml
    /// </summary>
    public partial class SchemesAndOffersUC : UserControl
    {
        /// <summary>
        /// Requests keyboard focus for the button as soon as it has loaded.
        /// </summary>
        private void btnProductButton_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as Button).Focus();
        }
        /// <summary>
        /// Prepares the NS product combo box when it loads. The list handed to ch is empty unless
        /// the row has no product yet (Product.Id == 0). In that case it is what lh returns for the
        /// type chosen from the scheme property type. Example: with SchemePropertyType set to the
        /// Offer value and Product.Id 0, lh is called with MstTypeId.Offer. With Product.Id 12, no
        /// lookup runs and ch receives an empty list along with ss.Product.
        /// </summary>
        private void comboNSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            // The pattern match makes the handler do nothing for any sender that is not a
            // ComboBox.
            if (sender is ComboBox cmb)
            {
                // Focus is requested before the DataContext check, so the box asks for focus even
                // when it is not bound to a SchemesAndOffersData row.
                cmb.Focus();
                if (cmb.DataContext is SchemesAndOffersData ss)
                {
                    // Starts as an empty list so the ch call below gets a non-null list even when
                    // a product is already chosen and no lookup runs.
                    List<CommonMstData> topProducts = new List<CommonMstData>();
                    if (ss.Product.Id == 0)
                    {
                        // Three-way choice used in most handlers here. A null SchemePropertyType
                        // fails both tests and falls through to MstTypeId.Product. The Id is
                        // compared with the enum value converted to int, so the stored
                        // property-type ids must equal those enum values.
                        if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Scheme, MasterType.Auto);
                        else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Offer, MasterType.Auto);
                        else
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Auto);
                    }
                    // Passes the row's current Product and _viewModel.NSQtyProductList. This box's
                    // text-input and key-down handlers pass that same view-model list, so all
                    // three work on one list.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, ss.Product, _viewModel.NSQtyProductList, topProducts);
                }
            }
        }
        /// <summary>
        /// Prepares the check-box product combo box. Only when the row already has a product
        /// (Product.Id &gt; 0) does it reset the row's ChkProduct and point the box at
        /// ss.ComboCheckBoxProductList. Otherwise both ItemsSource and ChkProduct are left
        /// unchanged.
        /// </summary>
        private void comboChkProduct_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ComboBox cmb)
            {
                cmb.Focus();
                if (cmb.DataContext is SchemesAndOffersData ss)
                {
                    if (ss.Product.Id > 0)
                    {
                        // ChkProduct is replaced before ItemsSource is set, so an earlier
                        // check-box choice is dropped each time this box loads for a row with a
                        // product.
                        ss.ChkProduct = new CommonMstData();
                        cmb.ItemsSource = ss.ComboCheckBoxProductList;
                    }
                }
            }
        }
        /// <summary>
        /// Reacts to a new choice in the NS product combo box. Only a row whose Product is non-null
        /// and has a positive Id is passed to _viewModel.GetBranchAndCategoryWiselist. A cleared
        /// selection or an Id of 0 makes no call.
        /// </summary>
        private void comboNSProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox cmb)
            {
                // Focus is requested again after the change, so it stays on this box.
                cmb.Focus();
                // The nested checks run in order, so Product is tested for null before its Id is
                // read.
                if (cmb.DataContext is SchemesAndOffersData ss)
                    if (ss.Product != null)
                        if (ss.Product.Id > 0)
                            _viewModel.GetBranchAndCategoryWiselist(ss);
            }
        }

        /// <summary>
        /// Passes each typed character in the NS product box to ch, together with NSQtyProductList,
        /// MasterType.Auto and 0. The master type is chosen again on every keystroke, so a change
        /// of scheme property type applies from the next character.
        /// </summary>
        private void comboNSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Scheme, sender as ComboBox, e, _viewModel.NSQtyProductList, MasterType.Auto, 0);
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Offer, sender as ComboBox, e, _viewModel.NSQtyProductList, MasterType.Auto, 0);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.NSQtyProductList, MasterType.Auto, 0);
        }

        /// <summary>
        /// Key-down counterpart of the text-input handler above. It uses the same type choice, the
        /// same NSQtyProductList and the same trailing arguments, so key and text events for this
        /// box reach ch with matching inputs.
        /// </summary>
        private void comboNSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Scheme, sender as ComboBox, e, _viewModel.NSQtyProductList, MasterType.Auto, 0);
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Offer, sender as ComboBox, e, _viewModel.NSQtyProductList, MasterType.Auto, 0);
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.NSQtyProductList, MasterType.Auto, 0);
        }

        /// <summary>
        /// Works like comboNSProduct_Loaded but is keyed on the row's FreeProduct. The lookup runs
        /// only when FreeProduct.Id is 0, and FreeProduct, not Product, is handed to ch.
        /// </summary>
        private void comboNSFreeProduct_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ComboBox cmb)
            {
                cmb.Focus();
                if (cmb.DataContext is SchemesAndOffersData ss)
                {
                    List<CommonMstData> topProducts = new List<CommonMstData>();
                    // Only FreeProduct is tested here, so a row with a chosen Product but no free
                    // product still gets a starter list.
                    if (ss.FreeProduct.Id == 0)
                    {
                        if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Scheme, MasterType.Auto);
                        else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Offer, MasterType.Auto);
                        else
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Auto);
                    }
                    // Pairs FreeProduct with NSQtyFreeProductList. The free-product text and key
                    // handlers below pass that same list.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, ss.FreeProduct, _viewModel.NSQtyFreeProductList, topProducts);
                }
            }
        }

        /// <summary>
        /// Text input for the free-product box. It uses the same Scheme, Offer or Product choice as
        /// the other NS handlers, with NSQtyFreeProductList as the list.
        /// </summary>
        private void comboNSFreeProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Scheme, sender as ComboBox, e, _viewModel.NSQtyFreeProductList, MasterType.Auto, 0);
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Offer, sender as ComboBox, e, _viewModel.NSQtyFreeProductList, MasterType.Auto, 0);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.NSQtyFreeProductList, MasterType.Auto, 0);
        }

        /// <summary>
        /// Key-down for the free-product box. It mirrors the text-input handler above, with the
        /// same type choice and the same NSQtyFreeProductList.
        /// </summary>
        private void comboNSFreeProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Scheme, sender as ComboBox, e, _viewModel.NSQtyFreeProductList, MasterType.Auto, 0);
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Offer, sender as ComboBox, e, _viewModel.NSQtyFreeProductList, MasterType.Auto, 0);
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.NSQtyFreeProductList, MasterType.Auto, 0);
        }

        /// <summary>
        /// Loads the discount product combo box. Both the lookup test and the master handed to ch
        /// use ss.Product, as in comboNSProduct_Loaded. Only the view-model list differs:
        /// NSDiscountProductList.
        /// </summary>
        private void comboNSDiscountProduct_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ComboBox cmb)
            {
                cmb.Focus();
                if (cmb.DataContext is SchemesAndOffersData ss)
                {
                    List<CommonMstData> topProducts = new List<CommonMstData>();
                    // Tests Product, so when the row already has a product, this box receives an
                    // empty starter list.
                    if (ss.Product.Id == 0)
                    {
                        if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Scheme, MasterType.Auto);
                        else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Offer, MasterType.Auto);
                        else
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Auto);
                    }
                    // NSDiscountProductList is also the list the discount text and key handlers
                    // below pass to ch.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, ss.Product, _viewModel.NSDiscountProductList, topProducts);
                }
            }
        }
        /// <summary>
        /// Text input for the discount box. It uses the standard three-way type choice with
        /// NSDiscountProductList.
        /// </summary>
        private void comboNSDiscountProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Scheme, sender as ComboBox, e, _viewModel.NSDiscountProductList, MasterType.Auto, 0);
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Offer, sender as ComboBox, e, _viewModel.NSDiscountProductList, MasterType.Auto, 0);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.NSDiscountProductList, MasterType.Auto, 0);
        }

        /// <summary>
        /// Key-down for the discount box. It pairs with the text-input handler above through the
        /// same NSDiscountProductList.
        /// </summary>
        private void comboNSDiscountProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Scheme, sender as ComboBox, e, _viewModel.NSDiscountProductList, MasterType.Auto, 0);
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Offer, sender as ComboBox, e, _viewModel.NSDiscountProductList, MasterType.Auto, 0);
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.NSDiscountProductList, MasterType.Auto, 0);
        }
        /// <summary>
        /// Loads the NS quantity-base product box. The logic matches the discount box: it tests
        /// ss.Product.Id and hands ss.Product to ch, but with NSQtyBaseProductList.
        /// </summary>
        private void comboNSQtyBaseProduct_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ComboBox cmb)
            {
                cmb.Focus();
                if (cmb.DataContext is SchemesAndOffersData ss)
                {
                    List<CommonMstData> topProducts = new List<CommonMstData>();
                    if (ss.Product.Id == 0)
                    {
                        if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Scheme, MasterType.Auto);
                        else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Offer, MasterType.Auto);
                        else
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Auto);
                    }
                    // Both the NS quantity-base box and the NS product box hand ss.Product to ch,
                    // but each passes its own view-model list.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, ss.Product, _viewModel.NSQtyBaseProductList, topProducts);
                }
            }
        }

        /// <summary>
        /// Text input for the quantity-base box. It uses the same type choice with
        /// NSQtyBaseProductList.
        /// </summary>
        private void comboNSQtyBaseProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Scheme, sender as ComboBox, e, _viewModel.NSQtyBaseProductList, MasterType.Auto, 0);
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Offer, sender as ComboBox, e, _viewModel.NSQtyBaseProductList, MasterType.Auto, 0);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.NSQtyBaseProductList, MasterType.Auto, 0);
        }

        /// <summary>
        /// Key-down for the quantity-base box. It passes the same list and arguments as the
        /// text-input handler above.
        /// </summary>
        private void comboNSQtyBaseProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Scheme, sender as ComboBox, e, _viewModel.NSQtyBaseProductList, MasterType.Auto, 0);
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Offer, sender as ComboBox, e, _viewModel.NSQtyBaseProductList, MasterType.Auto, 0);
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.NSQtyBaseProductList, MasterType.Auto, 0);
        }

        /// <summary>
        /// Loads the CS product combo box. Unlike the NS boxes, it ignores the scheme property type
        /// and always uses MstTypeId.Product. The lookup still runs only when Product.Id is 0.
        /// </summary>
        private void comboCSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ComboBox cmb)
            {
                cmb.Focus();
                if (cmb.DataContext is SchemesAndOffersData ss)
                {
                    List<CommonMstData> topProducts = new List<CommonMstData>();
                    // Without braces, only the lookup is conditional; the ch call on the next line
                    // always runs.
                    if (ss.Product.Id == 0)
                        topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Auto);
                    // CSProductList is the list shared with this box's text and key handlers
                    // below.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, ss.Product, _viewModel.CSProductList, topProducts);
                }
            }
        }
        /// <summary>
        /// Text input for the CS box. It always passes MstTypeId.Product, whatever the scheme
        /// property type is.
        /// </summary>
        private void comboCSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.CSProductList, MasterType.Auto, 0);
        }

        /// <summary>
        /// Key-down for the CS box. It is fixed to MstTypeId.Product like its text-input handler.
        /// </summary>
        private void comboCSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.CSProductList, MasterType.Auto, 0);
        }
        /// <summary>
        /// Loads the NS LMRPD product box. It follows the NS pattern: a lookup by scheme property
        /// type only when Product.Id is 0, then ss.Product and NSLMRPDProductList go to ch.
        /// </summary>
        private void comboNSLMRPDProduct_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ComboBox cmb)
            {
                cmb.Focus();
                if (cmb.DataContext is SchemesAndOffersData ss)
                {
                    List<CommonMstData> topProducts = new List<CommonMstData>();
                    if (ss.Product.Id == 0)
                    {
                        if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Scheme, MasterType.Auto);
                        else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Offer, MasterType.Auto);
                        else
                            topProducts = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Auto);
                    }
                    // NSLMRPDProductList is shared with the LMRPD text and key handlers below.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(cmb, ss.Product, _viewModel.NSLMRPDProductList, topProducts);
                }
            }
        }
        /// <summary>
        /// Text input for the LMRPD box. It uses the standard three-way type choice with
        /// NSLMRPDProductList.
        /// </summary>
        private void comboNSLMRPDProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Scheme, sender as ComboBox, e, _viewModel.NSLMRPDProductList, MasterType.Auto, 0);
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Offer, sender as ComboBox, e, _viewModel.NSLMRPDProductList, MasterType.Auto, 0);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.NSLMRPDProductList, MasterType.Auto, 0);
        }

        /// <summary>
        /// Key-down for the LMRPD box, the last of the paired handlers here. It passes the same
        /// type choice and list as the text-input handler above.
        /// </summary>
        private void comboNSLMRPDProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Scheme)))
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Scheme, sender as ComboBox, e, _viewModel.NSLMRPDProductList, MasterType.Auto, 0);
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Offer)))
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Offer, sender as ComboBox, e, _viewModel.NSLMRPDProductList, MasterType.Auto, 0);
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.NSLMRPDProductList, MasterType.Auto, 0);
        }
    }
}
