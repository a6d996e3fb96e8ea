/*
 * Handles the per-row combo box events of an opening-stock grid and recalculates per-serial
 * quantities across its body rows. Each attribute column has three handlers. The Loaded handler
 * focuses the combo and, if the row has no value yet, fetches a starting list and passes it to the
 * shared helper `ch`. The text-input and key handlers forward the event to `ch` with that column's
 * master type id and view-model list. SetBarcodePreviousQty works directly on
 * `_viewModel._bodyDataSource`: it sums quantities over rows that share a serial number and,
 * unless it is told this is a first-time edit, moves the row totals by the change. The Loaded
 * handlers are gated by the static `accoountWindowOpened` flags on ControlFactory combo classes
 * and, for the supplier, by `constructorOpen`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using PrivoLia.HospitalManagementModel;
using DevExpress.Xpf.Grid;
using TalleTor.Rules;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.Data;
using BrivaVio;
using System.Windows.Input;
using ValdaVio;
using PrivoLia.Helpers;
using DevExpress.Xpf.Printing;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesOpeningStockUC.xaml
    /// </summary>
    public partial class HSPMedicinesOpeningStockUC : UserControl,ITransaction
    {
       
        /// <summary>
        /// For every serial entry of every body row, sets PreviousQty to the total quantity held
        /// under that serial across all body rows, including the row itself. Serial numbers are
        /// compared case-insensitively through ToLower. Which rows count depends on the login
        /// options. With the SM, garments or footwear option on, a row must match product, margin,
        /// MRP, purchase rate, sales rate, sale discount and expiry date. Otherwise only the
        /// product id must match. When fromFirstTimeEdit is false, the change in each serial's
        /// PreviousQty is also added to the available and previous quantities.
        /// </summary>
        private void SetBarcodePreviousQty(bool fromFirstTimeEdit)
        {
            foreach (MedicinesOpeningStockBodyData data in _viewModel._bodyDataSource)
            {
                // Stricter grouping: under these options, rows of one product that differ in any
                // price, discount or expiry date are kept apart, so a serial's total covers only
                // rows with an identical price set.
                if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                {
                    foreach (RMAData rData in data.RMADataSource)
                    {
                        decimal OldQty = 0;
                        // The value before recalculation is kept so that only the difference is
                        // applied to the running totals below, not the whole new total.
                        OldQty = rData.PreviousQty;

                        // Each matching row x contributes GetRMAQty(x.IsUnique, x.Qty, x.Product)
                        // once for every serial entry in x equal to this serial, because the inner
                        // Sum ignores y. Example: two matching rows each list serial "AB1" once
                        // and GetRMAQty gives 1 and 3, so PreviousQty becomes 4. Rows whose serial
                        // list lacks the serial are excluded by the Count > 0 test.
                        rData.PreviousQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)
&& x.MarginPercentage.Equals(data.MarginPercentage) && x.MRP.Equals(data.MRP) && x.PRate.Equals(data.PRate) && x.SalesRate.Equals(data.SalesRate) &&
                                    x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) && x.ExpiryDate.Date.Equals(data.ExpiryDate.Date) && (x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower()))) != null && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0).Sum(x => (x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty, x.Product))));

                        // On a first-time edit only PreviousQty is refreshed and the available
                        // quantities stay as they are; otherwise the delta is applied.
                        if (!fromFirstTimeEdit)
                        {
                            // Available quantity moves by new minus old previous quantity.
                            // Example: ValidAvailableQty 10, OldQty 2, new PreviousQty 3 gives 11.
                            // If the total is unchanged, nothing moves.
                            rData.ValidAvailableQty = (rData.ValidAvailableQty + rData.PreviousQty) - OldQty;
                            // The row-level available quantity takes the delta of every serial
                            // entry in the row, so a row with several serials accumulates all of
                            // their changes.
                            data.ValidAvailableQty = (data.ValidAvailableQty + rData.PreviousQty) - OldQty;

                            // The row's PreviousQty is likewise a running sum of the per-serial
                            // deltas, not a fresh total.
                            data.PreviousQty = (data.PreviousQty + rData.PreviousQty) - OldQty;
                        }
                    }
                }
                else
                {
                    // Without those options, rows are grouped by product id alone, so a serial's
                    // total covers all rows of that product regardless of rates or expiry.
                    foreach (RMAData rData in data.RMADataSource)
                    {
                        decimal OldQty = 0;
                        OldQty = rData.PreviousQty;

                        // Same per-row contribution as above, count of matching serial entries
                        // times GetRMAQty, but the filter checks only product id and serial
                        // presence.
                        rData.PreviousQty = _viewModel._bodyDataSource.Where(x =>
                            x.Product.Id.Equals(data.Product.Id) && (x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())) != null && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0)).Sum(x => (x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty, x.Product))));


                        // Same delta rule as the other branch: skipped on a first-time edit,
                        // otherwise applied to the serial entry, the row's available quantity and
                        // the row's previous quantity.
                        if (!fromFirstTimeEdit)
                        {
                            rData.ValidAvailableQty = (rData.ValidAvailableQty + rData.PreviousQty) - OldQty;
                            data.ValidAvailableQty = (data.ValidAvailableQty + rData.PreviousQty) - OldQty;

                            data.PreviousQty = (data.PreviousQty + rData.PreviousQty) - OldQty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loaded handler for the brand combo in a grid row. It does nothing while the product
        /// combo's account window flag is set, so it does not grab focus or reload lists then.
        /// </summary>
        void crBrand_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    // Focus is moved into the combo as soon as it loads, so typing in the cell
                    // goes straight to it.
                    cb.Focus();
                   

                    // The combo's DataContext is the grid row; if it is not a body row, nothing is
                    // loaded.
                    MedicinesOpeningStockBodyData item = cb.DataContext as MedicinesOpeningStockBodyData;
                    if (item != null)
                    {
                        // Stays empty when the row already has a brand, so the helper then gets no
                        // starting list.
                        List<CommonMstData> topMasterList = new List<CommonMstData>();
                        // Id 0 marks an unset brand; only then are the first 50 brand masters read
                        // from the database to fill the drop-down.
                        if (item.Brand.Id == 0)
                        {
                            topMasterList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCT_BRAND, MasterType.Both);
                        }
                        // The combo, the row's current brand, the full brand list and the starting
                        // list all go to the shared helper, which fills the combo.
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.Brand, _viewModel.BrandList, topMasterList);
                    }
                }
            }
        }
        /// <summary>
        /// Typed text is handled by the helper using the brand master type and BrandList; the
        /// trailing 0 is passed as is.
        /// </summary>
        void dgComboBrand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCT_BRAND, sender as ComboBox, e, _viewModel.BrandList, MasterType.Both, 0);
        }
        /// <summary>
        /// Key presses such as navigation keys are handled by the helper with the same brand type
        /// and list.
        /// </summary>
        void dgComboBrand_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.PRODUCT_BRAND, sender as ComboBox, e, _viewModel.BrandList, MasterType.Both, 0);
        }

        /// <summary>
        /// Same load pattern as the brand combo, using the category master type, the row's Category
        /// and CategoryList.
        /// </summary>
        void dgComboCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                  
                    MedicinesOpeningStockBodyData item = cb.DataContext as MedicinesOpeningStockBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> topMasterList = new List<CommonMstData>();
                        // An unset category (Id 0) triggers the top-50 fetch; an already chosen
                        // category skips the database call.
                        if (item.Category.Id == 0)
                        {
                            topMasterList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCT_CATEGORY, MasterType.Both);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.Category, _viewModel.CategoryList, topMasterList);
                    }
                }
            }
        }
        void dgComboCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCT_CATEGORY, sender as ComboBox, e, _viewModel.CategoryList, MasterType.Both, 0);
        }
        void dgComboCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.PRODUCT_CATEGORY, sender as ComboBox, e, _viewModel.CategoryList, MasterType.Both, 0);
        }

        /// <summary>
        /// Sub-category variant of the load pattern, using SUB_CATEGORY, SubCategory and
        /// SubCategoryList.
        /// </summary>
        void dgComboSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                  
                    MedicinesOpeningStockBodyData item = cb.DataContext as MedicinesOpeningStockBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> topMasterList = new List<CommonMstData>();
                        if (item.SubCategory.Id == 0)
                        {
                            topMasterList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.SUB_CATEGORY, MasterType.Both);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.SubCategory, _viewModel.SubCategoryList, topMasterList);
                    }
                }
            }
        }
        void dgComboSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SUB_CATEGORY, sender as ComboBox, e, _viewModel.SubCategoryList, MasterType.Both, 0);
        }
        void dgComboSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SUB_CATEGORY, sender as ComboBox, e, _viewModel.SubCategoryList, MasterType.Both, 0);
        }

        /// <summary>
        /// Product type variant of the load pattern, reading item.Type and TypeList.
        /// </summary>
        void dgComboType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                   
                    MedicinesOpeningStockBodyData item = cb.DataContext as MedicinesOpeningStockBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> topMasterList = new List<CommonMstData>();
                        if (item.Type.Id == 0)
                        {
                            topMasterList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCT_TYPE, MasterType.Both);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.Type, _viewModel.TypeList, topMasterList);
                    }
                }
            }
        }
        void dgComboType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCT_TYPE, sender as ComboBox, e, _viewModel.TypeList, MasterType.Both, 0);
        }
        void dgComboType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.PRODUCT_TYPE, sender as ComboBox, e, _viewModel.TypeList, MasterType.Both, 0);
        }

        /// <summary>
        /// Sub-type variant of the load pattern, using SUB_TYPE, SubType and SubTypeList.
        /// </summary>
        void dgComboSubType_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                 

                    MedicinesOpeningStockBodyData item = cb.DataContext as MedicinesOpeningStockBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> topMasterList = new List<CommonMstData>();
                        if (item.SubType.Id == 0)
                        {
                            topMasterList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.SUB_TYPE, MasterType.Both);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.SubType, _viewModel.SubTypeList, topMasterList);
                    }
                }
            }
        }
        void dgComboSubType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.SUB_TYPE, sender as ComboBox, e, _viewModel.SubTypeList, MasterType.Both, 0);
        }
        void dgComboSubType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.SUB_TYPE, sender as ComboBox, e, _viewModel.SubTypeList, MasterType.Both, 0);
        }

        /// <summary>
        /// Style variant of the load pattern, using PRODUCT_STYLE, Style and StyleList.
        /// </summary>
        void dgComboStyle_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    

                    MedicinesOpeningStockBodyData item = cb.DataContext as MedicinesOpeningStockBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> topMasterList = new List<CommonMstData>();
                        if (item.Style.Id == 0)
                        {
                            topMasterList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCT_STYLE, MasterType.Both);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.Style, _viewModel.StyleList, topMasterList);
                    }
                }
            }
        }
        void dgComboStyle_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCT_STYLE, sender as ComboBox, e, _viewModel.StyleList, MasterType.Both, 0);
        }
        void dgComboStyle_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.PRODUCT_STYLE, sender as ComboBox, e, _viewModel.StyleList, MasterType.Both, 0);
        }

        /// <summary>
        /// Variant column version of the load pattern, using PRODUCT_VARIANT, Variant and
        /// VariantList.
        /// </summary>
        void dgComboVariant_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                  

                    MedicinesOpeningStockBodyData item = cb.DataContext as MedicinesOpeningStockBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> topMasterList = new List<CommonMstData>();
                        if (item.Variant.Id == 0)
                        {
                            topMasterList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCT_VARIANT, MasterType.Both);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.Variant, _viewModel.VariantList, topMasterList);
                    }
                }
            }
        }
        void dgComboVariant_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCT_VARIANT, sender as ComboBox, e, _viewModel.VariantList, MasterType.Both, 0);
        }
        void dgComboVariant_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.PRODUCT_VARIANT, sender as ComboBox, e, _viewModel.VariantList, MasterType.Both, 0);
        }
        /// <summary>
        /// Color version of the load pattern, using COLOR, Color and ColorList.
        /// </summary>
        void dgComboColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                

                    MedicinesOpeningStockBodyData item = cb.DataContext as MedicinesOpeningStockBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> topMasterList = new List<CommonMstData>();
                        if (item.Color.Id == 0)
                        {
                            topMasterList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.COLOR, MasterType.Both);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.Color, _viewModel.ColorList, topMasterList);
                    }
                }
            }
        }
        void dgComboColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.COLOR, sender as ComboBox, e, _viewModel.ColorList, MasterType.Both, 0);
        }
        void dgComboColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.COLOR, sender as ComboBox, e, _viewModel.ColorList, MasterType.Both, 0);
        }
        /// <summary>
        /// Size version of the load pattern, using PRODUCT_SIZE, Size and SizeList.
        /// </summary>
        void dgComboSize_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
    

                    MedicinesOpeningStockBodyData item = cb.DataContext as MedicinesOpeningStockBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> topMasterList = new List<CommonMstData>();
                        if (item.Size.Id == 0)
                        {
                            topMasterList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.PRODUCT_SIZE, MasterType.Both);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.Size, _viewModel.SizeList, topMasterList);
                    }
                }
            }
        }
        void dgComboSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PRODUCT_SIZE, sender as ComboBox, e, _viewModel.SizeList, MasterType.Both, 0);
        }
        void dgComboSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.PRODUCT_SIZE, sender as ComboBox, e, _viewModel.SizeList, MasterType.Both, 0);
        }




        /// <summary>
        /// Rack version of the load pattern; the list it passes is the view model's RacksLIst.
        /// </summary>
        void dgComboRack_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (!ControlFactory.ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                   

                    MedicinesOpeningStockBodyData item = cb.DataContext as MedicinesOpeningStockBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> topMasterList = new List<CommonMstData>();
                        if (item.Rack.Id == 0)
                        {
                            topMasterList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.RACK, MasterType.Both);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.Rack, _viewModel.RacksLIst, topMasterList);
                    }
                }
            }
        }
        void dgComboRack_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.RACK, sender as ComboBox, e, _viewModel.RacksLIst, MasterType.Both, 0);
        }
        void dgComboRack_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.RACK, sender as ComboBox, e, _viewModel.RacksLIst, MasterType.Both, 0);
        }

        /// <summary>
        /// Supplier load differs from the attribute combos. It runs only while constructorOpen is
        /// true, and it checks the custom combo's account window flag, not the product combo's.
        /// </summary>
        void dgComboSupplier_Loaded(object sender, RoutedEventArgs e)
        {
            // Both conditions are tested before the sender is cast, so when either fails the
            // handler returns without touching the combo.
            if (constructorOpen == true && !ControlFactory.CustomComboBox.accoountWindowOpened)
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {

                    cb.Focus();
                   

                    MedicinesOpeningStockBodyData item = cb.DataContext as MedicinesOpeningStockBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> topMasterList = new List<CommonMstData>();
                        if (item.Supplier.Id == 0)
                        {
                            // An unset supplier gets the party list with cash and bank accounts
                            // for the header's branch instead of a top-50 fetch. The header branch
                            // must be set before rows load.
                            topMasterList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PARTY, MasterType.Both, _viewModel._headerData.Branch);
                        }
                        // The helper receives SupplierAccountList as the full list, so typed
                        // searches and the starting list draw on the same accounts.
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.Supplier, _viewModel.SupplierAccountList, topMasterList);
                    }
                }
            }
        }

        /// <summary>
        /// Typed supplier text uses the generic master handler with the PARTY type and
        /// SupplierAccountList.
        /// </summary>
        void dgComboSupplier_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.PARTY, sender as ComboBox, e, _viewModel.SupplierAccountList, MasterType.Both, 0);
        }

        void dgComboSupplier_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Supplier keys go through a different helper from the attribute combos. It receives
            // the header branch where the others pass 0, so key-driven lookups stay within that
            // branch.
            ch.comboCommonMstPreviewKeyDown(MstTypeId.PARTY, sender as ComboBox, e, _viewModel.SupplierAccountList, MasterType.Both, _viewModel._headerData.Branch);
        }

        /// <summary>
        /// All unit combo loading is left to the helper, which gets only the sender; no focus or
        /// account-window check is done here.
        /// </summary>
        void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcessForCommonMstData(sender);
        }




    }
}
