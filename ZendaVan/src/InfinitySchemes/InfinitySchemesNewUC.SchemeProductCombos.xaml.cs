/*
 * Handles loading, typing and key presses for the product combo boxes of the scheme editor. Each
 * region covers one combo and its own product list on the view model. Every branching handler maps
 * the scheme's current property type to a MstTypeId: Qty gives NormalSchemeProduct, LMRP gives
 * NormalSchemeQtyProduct, and any other type or a null type gives NsCsProduct. The CS product
 * combo does not branch and always uses NsCsProduct. Loaded handlers focus the combo and read the
 * bound row as InfinitySchemesData; only when the row's product Id is 0 do they fetch a starting
 * list from lh, then they pass combo, product, list and starting list to ch. Text-input and
 * key-down handlers pass the same MstTypeId and view-model list to ch, so within a region all
 * three handlers must agree on both.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TalleTor.LandevelEnums;

namespace ZendaVan.InfinitySchemes
{
    /// <summary>
    /// Interaction logic for InfinitySchemesUC.xaml
    /// </summary>
    public partial class InfinitySchemesNewUC : UserControl
    {
        #region NS ProductId
        /// <summary>
        /// Sends typed text from the NS product combo to ch together with NSQtyProductList. The
        /// MstTypeId is chosen again on every keystroke from the scheme's property type at that
        /// moment, so a property type changed mid-edit changes what later keystrokes are sent with.
        /// </summary>
        private void comboNSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only SchemePropertyType is null-checked, so _normalSchemesData must already be set
            // or this line throws. Convert.ToInt32 turns the enum member into its underlying
            // integer so it can be compared with the Id of the selected property type.
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
            {
                // A Qty property type selects NormalSchemeProduct.
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NormalSchemeProduct, sender as ComboBox, e, _viewModel.NSQtyProductList, MasterType.Product);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
            {
                // LMRP pairs with NormalSchemeQtyProduct. The Loaded handlers use the same
                // pairing, so a change here has to be made there too, or the starting list and the
                // typed search would use different ids.
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NormalSchemeQtyProduct, sender as ComboBox, e, _viewModel.NSQtyProductList, MasterType.Product);
            }
            else
            {
                // Reached for every other property type and also when SchemePropertyType is null,
                // because both checks above require a non-null value.
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.NSQtyProductList, MasterType.Product);
            }
        }
        /// <summary>
        /// Key-down counterpart of the typing handler above, with the same three-way choice and the
        /// same list, so navigation keys and typed text reach ch with matching arguments.
        /// </summary>
        private void comboNSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The checks are evaluated in the same order as in the typing handler; a type that
            // matches neither Qty nor LMRP falls through to NsCsProduct.
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NormalSchemeProduct, sender as ComboBox, e, _viewModel.NSQtyProductList, MasterType.Product);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NormalSchemeQtyProduct, sender as ComboBox, e, _viewModel.NSQtyProductList, MasterType.Product);
            }
            else
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.NSQtyProductList, MasterType.Product);
            }
        }
        #endregion

        #region NS QtyFree Product
        /// <summary>
        /// Loaded handler for the free-product combo. It reads FreeProduct where the other Loaded
        /// handlers read Product, both for the new-row test and for the value handed to ch.
        /// </summary>
        private void comboNSFreeProduct_Loaded(object sender, RoutedEventArgs e)
        {
            // 'as' yields null when the sender is not a ComboBox, and in that case the handler
            // does nothing at all.
            var cmbProduct = sender as ComboBox;
            if (cmbProduct != null)
            {
                // Focus is set before the DataContext is checked, so the combo takes keyboard
                // focus even when no InfinitySchemesData row is bound to it.
                cmbProduct.Focus();
                // The bound row is expected to be InfinitySchemesData; a null or different
                // DataContext ends the handler right after the focus call.
                InfinitySchemesData tempDoc = cmbProduct.DataContext as InfinitySchemesData;
                if (tempDoc != null)
                {
                    // Starts as an empty list rather than null, so ch always receives a list. For
                    // example, a saved row whose FreeProduct.Id is 12 skips the fetch and passes
                    // this empty list.
                    List<CommonMstData> temp = new List<CommonMstData>();
                    // FreeProduct itself must be non-null here, otherwise reading Id throws before
                    // any list is built.
                    if (tempDoc.FreeProduct.Id == 0)//condition for new screen
                    {
                        // Uses the same property-type mapping as the typing and key handlers, so
                        // the starting list and later searches agree on the MstTypeId.
                        if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NormalSchemeProduct, MasterType.Product);
                        }
                        else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NormalSchemeQtyProduct, MasterType.Product);
                        }
                        else
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NsCsProduct, MasterType.Product);
                        }
                    }
                    // Passes the combo, the row's current free product, the view-model list shared
                    // with this region's typing and key handlers, and the starting list, which may
                    // be empty.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(
                        cmbProduct,
                        tempDoc.FreeProduct,
                        _viewModel.NSQtyFreeProductList,
                        temp
                        );
                }
            }
        }
        /// <summary>
        /// Typing handler for the free-product combo; same mapping as the NS product combo, but
        /// with NSQtyFreeProductList, the list this region's Loaded handler also passes.
        /// </summary>
        private void comboNSFreeProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NormalSchemeProduct, sender as ComboBox, e, _viewModel.NSQtyFreeProductList, MasterType.Product);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NormalSchemeQtyProduct, sender as ComboBox, e, _viewModel.NSQtyFreeProductList, MasterType.Product);
            }
            else
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.NSQtyFreeProductList, MasterType.Product);   
            }
        }
        /// <summary>
        /// Key-down handler for the free-product combo, keeping the same mapping and
        /// NSQtyFreeProductList as the typing handler.
        /// </summary>
        private void comboNSFreeProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NormalSchemeProduct, sender as ComboBox, e, _viewModel.NSQtyFreeProductList, MasterType.Product);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NormalSchemeQtyProduct, sender as ComboBox, e, _viewModel.NSQtyFreeProductList, MasterType.Product);
            }
            else
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.NSQtyFreeProductList, MasterType.Product);   
            }
        }
        #endregion

        #region NS Discount Product
        /// <summary>
        /// Loaded handler for the discount-product combo. It follows the free-product pattern but
        /// tests and passes the row's Product and uses NSDiscountProductList.
        /// </summary>
        private void comboNSDiscountProduct_Loaded(object sender, RoutedEventArgs e)
        {
            var cmbProduct = sender as ComboBox;
            if (cmbProduct != null)
            {
                // Focus comes first, as in the other Loaded handlers.
                cmbProduct.Focus();
                InfinitySchemesData tempDoc = cmbProduct.DataContext as InfinitySchemesData;
                if (tempDoc != null)
                {
                    // Stays empty unless the row's Product.Id is 0; for an existing row ch
                    // receives an empty starting list.
                    List<CommonMstData> temp = new List<CommonMstData>();
                    // Product must be non-null on the bound row, or reading Id throws.
                    if(tempDoc.Product.Id==0)//condition for new screen
                    {
                        if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NormalSchemeProduct, MasterType.Product);
                        }
                        else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NormalSchemeQtyProduct, MasterType.Product);
                        }
                        else
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NsCsProduct, MasterType.Product);
                        }
                    }
                    // NSDiscountProductList here must be the same list the discount typing and key
                    // handlers pass, since all three are paired with this combo.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(
                        cmbProduct,
                        tempDoc.Product,
                        _viewModel.NSDiscountProductList,
                        temp
                        );
                }
            }
        }
        /// <summary>
        /// Typing handler for the discount combo; same three-way choice, list
        /// NSDiscountProductList.
        /// </summary>
        private void comboNSDiscountProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NormalSchemeProduct, sender as ComboBox, e, _viewModel.NSDiscountProductList, MasterType.Product);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NormalSchemeQtyProduct, sender as ComboBox, e, _viewModel.NSDiscountProductList, MasterType.Product);
            }
            else
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.NSDiscountProductList, MasterType.Product);
            }
        }

        /// <summary>
        /// Key-down handler for the discount combo, matching the typing handler's id choice and
        /// list.
        /// </summary>
        private void comboNSDiscountProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NormalSchemeProduct, sender as ComboBox, e, _viewModel.NSDiscountProductList, MasterType.Product);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NormalSchemeQtyProduct, sender as ComboBox, e, _viewModel.NSDiscountProductList, MasterType.Product);
            }
            else
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.NSDiscountProductList, MasterType.Product);
            }
        }
        #endregion

        #region NS Qty Base Product
        /// <summary>
        /// Loaded handler for the quantity-base product combo; same flow as the discount combo but
        /// with NSQtyBaseProductList.
        /// </summary>
        private void comboNSQtyBaseProduct_Loaded(object sender, RoutedEventArgs e)
        {
            var cmbProduct = sender as ComboBox;
            if (cmbProduct != null)
            {
                cmbProduct.Focus();
                InfinitySchemesData tempDoc = cmbProduct.DataContext as InfinitySchemesData;
                if (tempDoc != null)
                {
                    List<CommonMstData> temp = new List<CommonMstData>();
                    // Example: with a new row (Product.Id 0) and a Qty property type, the fetch
                    // below runs with NormalSchemeProduct; with Id 5 nothing is fetched.
                    if (tempDoc.Product.Id == 0)//condition for new screen
                    {
                        if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NormalSchemeProduct, MasterType.Product);
                        }
                        else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NormalSchemeQtyProduct, MasterType.Product);
                        }
                        else
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NsCsProduct, MasterType.Product);
                        }
                    }
                    // The row's Product and NSQtyBaseProductList go to ch with the possibly empty
                    // starting list.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(
                        cmbProduct,
                        tempDoc.Product,
                        _viewModel.NSQtyBaseProductList,
                        temp
                        );
                }
            }
        }
        /// <summary>
        /// Typing handler for the quantity-base combo, using NSQtyBaseProductList.
        /// </summary>
        private void comboNSQtyBaseProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NormalSchemeProduct, sender as ComboBox, e, _viewModel.NSQtyBaseProductList, MasterType.Product);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NormalSchemeQtyProduct, sender as ComboBox, e, _viewModel.NSQtyBaseProductList, MasterType.Product);
            }
            else
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.NSQtyBaseProductList, MasterType.Product);
            }
        }
        /// <summary>
        /// Key-down handler for the quantity-base combo, using the same id choice and list as its
        /// typing handler.
        /// </summary>
        private void comboNSQtyBaseProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NormalSchemeProduct, sender as ComboBox, e, _viewModel.NSQtyBaseProductList, MasterType.Product);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NormalSchemeQtyProduct, sender as ComboBox, e, _viewModel.NSQtyBaseProductList, MasterType.Product);
            }
            else
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.NSQtyBaseProductList, MasterType.Product);
            }
        }
        #endregion

        #region CS Product
        /// <summary>
        /// Loaded handler for the CS product combo. Unlike the other regions it never reads
        /// SchemePropertyType, so its id is NsCsProduct whatever property type the scheme has.
        /// </summary>
        private void comboCSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            var cmbProduct = sender as ComboBox;
            if (cmbProduct != null)
            {
                // Focus is set before the bound row is checked, as in the other Loaded handlers.
                cmbProduct.Focus();
                InfinitySchemesData tempDoc = cmbProduct.DataContext as InfinitySchemesData;
                if (tempDoc != null)
                {
                    List<CommonMstData> temp = new List<CommonMstData>();
                    // A row with Product.Id 0 gets a starting list; any other Id leaves the empty
                    // list from the line above.
                    if (tempDoc.Product.Id == 0)//condition for new screen
                    {
                       // Single fixed id, the same one the CS typing and key handlers use.
                       temp=lh.GetTop50MastersFromDataBase(MstTypeId.NsCsProduct, MasterType.Product); 
                    }
                    // CSProductList is shared with the two CS handlers below.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(
                        cmbProduct,
                        tempDoc.Product,
                        _viewModel.CSProductList,
                        temp
                        );
                }
            }
        }
        /// <summary>
        /// No property-type branch: every keystroke goes to ch with NsCsProduct and CSProductList,
        /// and _normalSchemesData is never read here.
        /// </summary>
        private void comboCSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.CSProductList, MasterType.Product);
        }

        /// <summary>
        /// Key-down handler for the CS combo, fixed to NsCsProduct and CSProductList like the
        /// typing handler.
        /// </summary>
        private void comboCSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.CSProductList, MasterType.Product);
        }
        #endregion

        #region NS LMRPD Product
        /// <summary>
        /// Loaded handler for the LMRPD product combo, using NSLMRPDProductList. Here too an LMRP
        /// property type selects NormalSchemeQtyProduct.
        /// </summary>
        private void comboNSLMRPDProduct_Loaded(object sender, RoutedEventArgs e)
        {
            var cmbProduct = sender as ComboBox;
            if (cmbProduct != null)
            {
                cmbProduct.Focus();
                InfinitySchemesData tempDoc = cmbProduct.DataContext as InfinitySchemesData;
                if (tempDoc != null)
                {
                    List<CommonMstData> temp = new List<CommonMstData>();
                    // Only a row whose Product.Id is 0 triggers the fetch below.
                    if (tempDoc.Product.Id == 0)//condition for new screen
                    {
                        if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NormalSchemeProduct, MasterType.Product);
                        }
                        else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NormalSchemeQtyProduct, MasterType.Product);
                        }
                        else
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NsCsProduct, MasterType.Product);
                        }
                    }
                    // The row's Product and NSLMRPDProductList are handed to ch along with the
                    // starting list.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(
                        cmbProduct,
                        tempDoc.Product,
                        _viewModel.NSLMRPDProductList,
                        temp
                        );
                }
            }
        }
        /// <summary>
        /// Typing handler for the LMRPD combo with the shared three-way mapping and
        /// NSLMRPDProductList.
        /// </summary>
        private void comboNSLMRPDProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NormalSchemeProduct, sender as ComboBox, e, _viewModel.NSLMRPDProductList, MasterType.Product);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NormalSchemeQtyProduct, sender as ComboBox, e, _viewModel.NSLMRPDProductList, MasterType.Product);
            }
            else
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.NSLMRPDProductList, MasterType.Product);
            }
        }

        /// <summary>
        /// Key-down handler for the LMRPD combo, matching its typing handler.
        /// </summary>
        private void comboNSLMRPDProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NormalSchemeProduct, sender as ComboBox, e, _viewModel.NSLMRPDProductList, MasterType.Product);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NormalSchemeQtyProduct, sender as ComboBox, e, _viewModel.NSLMRPDProductList, MasterType.Product);
            }
            else
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.NSLMRPDProductList, MasterType.Product);
            }
        }
        #endregion

        #region NS FRDProduct
        /// <summary>
        /// Loaded handler for the FRD product combo; same flow as the other NS Loaded handlers,
        /// with NSFRDProductList.
        /// </summary>
        private void comboNSFRDProduct_Loaded(object sender, RoutedEventArgs e)
        {
            var cmbProduct = sender as ComboBox;
            if (cmbProduct != null)
            {
                cmbProduct.Focus();
                InfinitySchemesData tempDoc = cmbProduct.DataContext as InfinitySchemesData;
                if (tempDoc != null)
                {
                    List<CommonMstData> temp = new List<CommonMstData>();
                    // As elsewhere, Product must be non-null and only Id 0 leads to a fetch.
                    if (tempDoc.Product.Id == 0)//condition for new screen
                    {
                        if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NormalSchemeProduct, MasterType.Product);
                        }
                        else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NormalSchemeQtyProduct, MasterType.Product);
                        }
                         else
                        {
                            temp = lh.GetTop50MastersFromDataBase(MstTypeId.NsCsProduct, MasterType.Product);
                        }
                    }
                    // NSFRDProductList is the list the FRD key-down handler below also passes to
                    // ch.
                    ch.GetMastersListInMasterLoadedEventForAllTypes(
                        cmbProduct,
                        tempDoc.Product,
                        _viewModel.NSFRDProductList,
                        temp
                        );
                }
            }
        }
      /// <summary>
      /// Key-down handler for the FRD combo, using the shared property-type mapping and
      /// NSFRDProductList.
      /// </summary>
      private void comboNSFRDProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.Qty)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NormalSchemeProduct, sender as ComboBox, e, _viewModel.NSFRDProductList, MasterType.Product);
            }
            else if (_viewModel._normalSchemesData.SchemePropertyType != null && _viewModel._normalSchemesData.SchemePropertyType.Id.Equals(Convert.ToInt32(SchemeOffersPropertyTypes.LMRP)))
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NormalSchemeQtyProduct, sender as ComboBox, e, _viewModel.NSFRDProductList, MasterType.Product);
            }
            else
            {
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.NsCsProduct, sender as ComboBox, e, _viewModel.NSFRDProductList, MasterType.Product);
            }
        }
        #endregion
    }
}
