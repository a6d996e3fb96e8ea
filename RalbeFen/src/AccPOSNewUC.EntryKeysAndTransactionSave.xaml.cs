/*
 * Handles the item-entry, keyboard-navigation and save side of a point-of-sale screen, all through
 * the shared `_viewModel`. A scanned barcode's XML attributes are copied into the article line
 * being entered (`_articlesData`). Pressing Return walks focus forward through whichever entry
 * fields are visible and enabled. Combo typing is handed to the `ch` helper, and the
 * `ITransaction` members pass each call on to private methods. Saving runs `SaveTransaction` →
 * `TransactionSave`, which updates when `editMode` is set and otherwise inserts either one voucher
 * or, for imports, one voucher per date-and-party group, then clears the form on success.
 */
#region Namespace
using DevExpress.Xpf.Core;
using PrivoLia;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;
#endregion

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccPOSNewUC.xaml
    /// </summary>
    public partial class AccPOSNewUC : UserControl, ITransaction
	{
        /// <summary>
        /// Filling Values Of The Entered Barcode
        /// </summary>
        /// <param name="dataXEle"></param>
        private void FillingValuesOfTheEnteredBarcode(XElement dataXEle)
        {
            // A null element leaves the current article line untouched; otherwise each attribute
            // that is present overwrites one field of `_articlesData`.
            if (dataXEle != null)
            {
                // When neither product attribute is present, `product` stays this fresh instance,
                // and the Id check below decides whether it replaces the product already chosen.
                CommonMstData product = new CommonMstData();
                if (dataXEle.Attribute("ProductId") != null)
                {
                    CommonMstData CommonMstDataForProductId = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    product = lh.ValidateWithGivenIdAndList(CommonMstDataForProductId, _viewModel.ProductList);
                }
                // Save With MstName
                if (dataXEle.Attribute("Product") != null)
                {
                    // When both `ProductId` and `Product` are present, this name lookup runs
                    // second, so its result wins over the Id lookup.
                    CommonMstData CommonMstDataForProduct = lh.GetMasterDataFromDataBaseUsingName(dataXEle.Attribute("Product").Value, Convert.ToInt32(MstTypeId.Product));
                    product = lh.ValidateWithGivenIdAndList(CommonMstDataForProduct, _viewModel.ProductList);
                }

                // Only a positive Id replaces the article's product; a failed lookup keeps
                // whatever product was selected before.
                if (product.Id > 0)
                    _viewModel._articlesData.Product = product;

                // Same precedence as for products: a `Unit` name attribute overrides a `UnitId`
                // attribute when both exist.
                CommonMstData unit = new CommonMstData();
                if (dataXEle.Attribute("UnitId") != null)
                    unit = lh.GetCommonMstData(dataXEle.Attribute("UnitId").Value);
                // Save With MstName
                if (dataXEle.Attribute("Unit") != null)
                    unit = lh.GetCommonMstDataByMstName(dataXEle.Attribute("Unit").Value);

                // The unit combo is narrowed to a single entry in both branches, so after a scan
                // the user can only keep that one unit.
                if (unit != null && unit.Id > 0)
                {
                    // The combo's `ItemsSource` is set to null and then back to the same list
                    // object, which forces it to rebind to the changed contents.
                    _viewModel.UnitList.Clear();
                    _viewModel.UnitList.Add(unit);
                    comboUnit.ItemsSource = null;
                    comboUnit.ItemsSource = _viewModel.UnitList;
                    _viewModel._articlesData.Unit = unit;
                }
                else
                {
                    // No usable unit came from the barcode, so the article's current unit is kept
                    // and becomes the only choice in the combo.
                    unit = _viewModel._articlesData.Unit;
                    _viewModel.UnitList.Clear();
                    _viewModel.UnitList.Add(unit);
                    comboUnit.ItemsSource = null;
                    comboUnit.ItemsSource = _viewModel.UnitList;
                    _viewModel._articlesData.Unit = unit;
                }

                if (dataXEle.Attribute("ColorId") != null)
                {
                    // Color and size are resolved against the lists already loaded in the view
                    // model rather than by a separate master lookup.
                    _viewModel._articlesData.Color = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ColorId").Value, _viewModel.ColorList);
                }

                if (dataXEle.Attribute("SizeId") != null)
                {
                    _viewModel._articlesData.Size = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("SizeId").Value, _viewModel.SizeList);
                }

                // `Convert.ToDecimal` throws on text that is not numeric, and nothing in this
                // method catches it.
                if (dataXEle.Attribute("CF") != null)
                {
                    _viewModel._articlesData.CF = Convert.ToDecimal(dataXEle.Attribute("CF").Value);
                }

                // A barcode may carry its own quantity: `SplitQty="2.5"` enters 2.5.
                if (dataXEle.Attribute("SplitQty") != null)
                {
                    _viewModel._articlesData.Qty = Convert.ToDecimal(dataXEle.Attribute("SplitQty").Value);
                }
                else
                {
                    // Without `SplitQty`, each scan enters a quantity of 1.
                    _viewModel._articlesData.Qty = 1;
                }
                // Each product attribute is assigned only when present, so a missing attribute
                // leaves the value from an earlier scan in place.
                if (dataXEle.Attribute("BrandId") != null)
                    _viewModel._articlesData.ProductBrand = lh.GetCommonMstData(dataXEle.Attribute("BrandId").Value);
                if (dataXEle.Attribute("CategoryId") != null)
                    _viewModel._articlesData.ProductCategory = lh.GetCommonMstData(dataXEle.Attribute("CategoryId").Value);
                if (dataXEle.Attribute("SubCategoryId") != null)
                    _viewModel._articlesData.ProductSubCategory = lh.GetCommonMstData(dataXEle.Attribute("SubCategoryId").Value);
                if (dataXEle.Attribute("TypeId") != null)
                    _viewModel._articlesData.ProductType = lh.GetCommonMstData(dataXEle.Attribute("TypeId").Value);
                if (dataXEle.Attribute("SubTypeId") != null)
                    _viewModel._articlesData.ProductSubType = lh.GetCommonMstData(dataXEle.Attribute("SubTypeId").Value);
                if (dataXEle.Attribute("StyleId") != null)
                    _viewModel._articlesData.ProductStyle = lh.GetCommonMstData(dataXEle.Attribute("StyleId").Value);
                if (dataXEle.Attribute("VariantId") != null)
                    _viewModel._articlesData.ProductVariant = lh.GetCommonMstData(dataXEle.Attribute("VariantId").Value);
                if (dataXEle.Attribute("MRP") != null)
                {
                    // The barcode's MRP replaces the article's MRP; without the attribute, the
                    // previous MRP stays.
                    _viewModel._articlesData.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                }
                 
                if (dataXEle.Attribute("CurrencyId") != null)
                {
                    // The currency Id is parsed as a 64-bit integer and the exchange rate as a
                    // decimal, both straight from attribute text.
                    _viewModel._articlesData.CurrencyId = Convert.ToInt64(dataXEle.Attribute("CurrencyId").Value);
                }
                if (dataXEle.Attribute("ExchangeRate") != null)
                {
                    _viewModel._articlesData.ExchangeRate = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);
                }
            }
        }

        #region Events

        #region comboArticle

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboArticle_KeyDown(object sender, KeyEventArgs e)
        {
            // On Return, focus jumps to the first field in the fixed order color, size, quantity,
            // rate, discount rate, discount that is both enabled and in a visible panel, and falls
            // back to the Add button.
            if (e.Key == Key.Return)
            {
                // Both checks are needed: a field can be enabled while its panel is hidden, and
                // focusing it would send the user to an invisible control.
                if (comboColor.IsEnabled && spColor.Visibility == Visibility.Visible)
                {
                    comboColor.Focus();
                }
                else if (comboSize.IsEnabled && spSize.Visibility == Visibility.Visible)
                {
                    comboSize.Focus();
                }
                else if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    // Text boxes also get `SelectAll`, so typing replaces the old value instead of
                    // appending to it.
                    txtQty.Focus(); txtQty.SelectAll();
                }
                else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus(); txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus(); txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus(); txtDisc.SelectAll();
                }
                else
                    btnAdd.Focus();
            }
        }

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtRemarks_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab from remarks wraps back to the start of line entry: the barcode box when its
            // panel is shown, else the article combo.
            if (e.Key == Key.Tab)
            {
                if (spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                else
                {
                    comboArticle.Focus();
                }
            }
        }

        #endregion comboArticle

        #region comboSalesManAccount

        private void comboExSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text searches customer masters of the header's branch and fills
            // `SalesAccountList`.
            ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.Customer, sender as ComboBox, e, _viewModel.SalesAccountList, MasterType.Party, _viewModel._headerData.Branch);
        }

        private void comboExSalesAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The key-down search passes the sales-accounts group, while the text-input search
            // passes `MstTypeId.Customer`.
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e, _viewModel.SalesAccountList, MasterType.Party, _viewModel._headerData.Branch);
        }

        private void comboExSalesAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #endregion comboSalesManAccount

        #region comboArticle Events

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboArticle_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // When `GetParentIdList` returns any Ids, search uses those parent Ids with
            // `MasterProductWithKitInnerAmount`; otherwise it searches `WSProductList` with
            // `MasterProduct` and a zero argument.
            List<long> WorkstationProductParentIdList = GetParentIdList();

            if (WorkstationProductParentIdList != null && WorkstationProductParentIdList.Count > 0)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.MasterProductWithKitInnerAmount, WorkstationProductParentIdList);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.WSProductList, MasterType.MasterProduct, 0);
        }

        private void comboArticle_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The same Id-list check as in `comboArticle_PreviewTextInput` chooses between the two
            // key-down search overloads.
            List<long> WorkstationProductParentIdList = GetParentIdList();

            if (WorkstationProductParentIdList != null && WorkstationProductParentIdList.Count > 0)
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.MasterProductWithKitInnerAmount, WorkstationProductParentIdList);
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.WSProductList, MasterType.MasterProduct, 0);

            // selling unit
            if (e.Key.Equals(Key.Return) || e.Key.Equals(Key.Tab))
            {
                // After the helper has handled Return or Tab, the units of the chosen product are
                // loaded so the unit combo matches the selection.
                GetProductUnits(true);
            }
        }

        private void comboArticle_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #endregion comboArticle Events

        #region comboUnit

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboUnit_KeyDown(object sender, KeyEventArgs e)
        {
            // Same forward focus chain as `comboArticle_KeyDown`, starting at color.
            if (e.Key == Key.Return)
            {
                if (comboColor.IsEnabled && spColor.Visibility == Visibility.Visible)
                {
                    comboColor.Focus();
                }
                else if (comboSize.IsEnabled && spSize.Visibility == Visibility.Visible)
                {
                    comboSize.Focus();
                }
                else if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus(); txtQty.SelectAll();
                }
                else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus(); txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus(); txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus(); txtDisc.SelectAll();
                }
                else
                    btnAdd.Focus();
            }
        }

        #endregion comboUnit

        #region comboColor

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboColor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Color's chain starts at size, the next field after color.
                if (comboSize.IsEnabled && spSize.Visibility == Visibility.Visible)
                {
                    comboSize.Focus();
                }
                else if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus(); txtQty.SelectAll();
                }
                else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus(); txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus(); txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus(); txtDisc.SelectAll();
                }
                else
                    btnAdd.Focus();
            }
        }

        #endregion comboColor

        #region comboSize

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Size's chain starts at quantity.
                if (txtQty.IsEnabled && spQty.Visibility == Visibility.Visible)
                {
                    txtQty.Focus(); txtQty.SelectAll();
                }
                else if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus(); txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus(); txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus(); txtDisc.SelectAll();
                }
                else
                    btnAdd.Focus();
            }
        }

        #endregion comboSize

        #region txtQty

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Quantity's chain starts at rate.
                if (txtRate.IsEnabled && spRate.Visibility == Visibility.Visible)
                {
                    txtRate.Focus(); txtRate.SelectAll();
                }
                else if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus(); txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus(); txtDisc.SelectAll();
                }
                else
                    btnAdd.Focus();
            }
        }

        #endregion txtQty

        #region txtRate

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtRate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Rate's chain starts at discount rate.
                if (txtDiscRate.IsEnabled && spDiscRate.Visibility == Visibility.Visible)
                {
                    txtDiscRate.Focus(); txtDiscRate.SelectAll();
                }
                else if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus(); txtDisc.SelectAll();
                }
                else
                    btnAdd.Focus();
            }
        }

        #endregion txtRate

        #region txtDiscRate

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDiscRate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Discount rate goes to discount if shown, else to the Add button.
                if (txtDisc.IsEnabled && spDisc.Visibility == Visibility.Visible)
                {
                    txtDisc.Focus(); txtDisc.SelectAll();
                }
                else
                    btnAdd.Focus();
            }
        }

        #endregion txtDiscRate

        #region txtDisc

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDisc_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Discount is the last entry field, so Return always goes to the Add button.
                btnAdd.Focus();
            }
        }

        #endregion txtDisc

        #region txtCash

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCash_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Return in cash moves to card with its text selected.
                txtCard.Focus();
                txtCard.SelectAll();
            }
        }

        #endregion txtCash

        #region txtCard

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCard_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // After card, focus starts a new line: the executive combo if shown, then the
                // barcode box, then the article combo.
                if (spExecutive.Visibility == Visibility.Visible)
                {
                    comboExecutive.Focus();
                }
                else if (spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                else
                {
                    comboArticle.Focus();
                }
            }
        }

        #endregion txtCard

        #region dpDate

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Header fields share one helper that moves focus within the header panel and
                // onward to the body grid.
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }

        #endregion dpDate

        #region txtDiscPercentage

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDiscPercentage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Only a discount percentage that passes `IsValidDiscRate` is copied to the body
                // rows; a rejected value has already been reset to 0 there.
                if (IsValidDiscRate())
                {
                    // Rows whose product Id is not positive, such as empty rows, keep their own
                    // discount rate.
                    var bodylist = _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).
                       Select(x =>
                       {
                           // The assignment happens inside a lazy `Select`, so the `ToList` call
                           // is what makes it run; `bodylist` itself is not used afterwards.
                           x.DiscRate = _viewModel._headerData.DiscPercentage;
                           return x;
                       }
                       ).ToList();
                }
            }
        }

        /// <summary>
        /// Admin users are checked by `PercentageHelper.DiscPercValidation`, and other users
        /// against their session maximum. Any rejection sets the header percentage to 0 as a side
        /// effect before returning false.
        /// </summary>
        private bool IsValidDiscRate()
        {
            if (UserValidationHelper.ValidationForAdminUser())
            {
                if (PercentageHelper.DiscPercValidation(_viewModel._headerData.DiscPercentage))
                {
                    return true;
                }
                else
                    _viewModel._headerData.DiscPercentage = 0;
            }
            else
            {
                // The limit is inclusive: with a maximum of 10, entering 10 passes, while 12 is
                // reset to 0 and rejected.
                if (_viewModel._headerData.DiscPercentage <= TalleTor.Constants.LoginUserSession._userMaxDiscRate)
                {
                    return true;
                }
                else
                    _viewModel._headerData.DiscPercentage = 0;
            }
            return false;
        }

        #endregion txtDiscPercentage

        #region txtDiscAmount

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDiscAmount_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Return in the discount-amount box runs the amount fill process directly, with no
                // validation step here.
                DiscAmountFillProcess();
            }
        }

        #endregion txtDiscAmount

        #region txtNarration

        /// <summary>
        /// key down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNarration_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Pressing either Ctrl key in the narration box sets `IsShortCtrlKeyDown`; nothing
                // in this handler clears it.
                if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                {
                    IsShortCtrlKeyDown = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown to the user as an error message instead of propagating.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        #endregion txtNarration

        #endregion Events

        #region Interface

        #region Transaction Events

        /// <summary>
        /// gets TransID
        /// </summary>
        /// <returns></returns>
        public int TransID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets TransName
        /// </summary>
        /// <returns></returns>
        public string TransName
        {
            get;
            set;
        }

        /// <summary>
        /// Save TransactionForMenuItemId
        /// </summary>
        /// <returns></returns>
        public int SaveTransaction()
        {
            // Save returns the count from `TransactionSave`, where 0 means nothing was saved.
            return TransactionSave();
        }

        /// <summary>
        /// Edit Transaction
        /// </summary>
        public void EditTransaction()
        {
            TransactionEdit();
        }

        /// <summary>
        /// Print Designer For TransactionForMenuItemId
        /// </summary>
        public void PrintDesignTransaction()
        {
            TransactionPrintDesingn();
        }

        /// <summary>
        /// Print TransactionForMenuItemId
        /// </summary>
        /// <returns></returns>
        public bool PrintTransaction()
        {
            return TransactionPrint();
        }

        /// <summary>
        /// Reprint TransactionForMenuItemId
        /// </summary>
        public bool ReprintTransaction()
        {
            return TransactionReprint();
        }

        /// <summary>
        /// Configure TransactionForMenuItemId
        /// </summary>
        /// <returns></returns>
        public bool ConfigureTransaction()
        {
            return TransactionConfigure();
        }

        /// <summary>
        /// Validate The TransactionForMenuItemId
        /// </summary>
        /// <returns></returns>
        public bool ValidTransaction()
        {
            return TransactionValidation();
        }

        /// <summary>
        /// Refresh TransactionForMenuItemId
        /// </summary>
        public void RefreshTransaction()
        {
            // Refresh reopens the menu through the helper using the screen's form data instead of
            // clearing fields locally.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// Clear TransactionForMenuItemId
        /// </summary>
        public void ClearTransaction()
        {
            ClearingTheTransactionValues();
        }

        /// <summary>
        /// Cancel TransactionForMenuItemId
        /// </summary>
        /// <returns></returns>
        public int CancelTransaction()
        {
            // Cancel, delete and import return 1 whatever their mechanisms do, so callers cannot
            // tell success from failure by this value.
            CancelMechanism();
            return 1;
        }

        /// <summary>
        /// Delete TransactionForMenuItemId
        /// </summary>
        /// <returns></returns>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        /// <summary>
        /// Import Transaction From Excel
        /// </summary>
        /// <returns></returns>
        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        /// <summary>
        /// Statement Of TransactionForMenuItemId
        /// </summary>
        /// <returns></returns>
        public int GenerateStatementOfTransaction()
        {
            // The statement is generated for the `SalesWithItems` menu item using this screen's
            // form data.
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.SalesWithItems, _fmData);
            return 1;
        }

        /// <summary>
        /// To View Form
        /// </summary>
        public void ViewTransaction()
        {
            TransactionView();
        }

        /// <summary>
        /// Manual voucher Transaction
        /// </summary>
        /// <returns></returns>
        public int ManualVoucherTransaction()
        {
            return TransactionManualVoucher();
        }

        /// <summary>
        /// TransactionDate
        /// </summary>
        /// <param name="lockDays"></param>
        /// <returns></returns>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            // Callers get the form's lock-day count together with the header date so they can
            // check the date against the lock period.
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion Transaction Events

        #region Transaction Save

        private int TransactionSave()
        {
            // The pending Id for the header branch is refreshed before both the insert and the
            // update paths.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            int transaction = 0;
            // `editMode` decides between insert and update; the update path is called with
            // `false`.
            if (editMode == false)
            {
                transaction = TransSaveProcess();
            }
            else
            {
                transaction = TransUpdateProcess(false);
                if (transaction > 0)
                {
                    // `editMode` is cleared only after a successful update, so a failed update
                    // leaves the screen in edit mode for another try.
                    editMode = false;
                }
            }

            // Any positive result clears the form, refreshes the last-voucher display and summary,
            // and returns focus to where a new line starts.
            if (transaction > 0)
            {
                ClearTransaction();
                SetColorToTheLastVoucherNo();
                _viewModel.UpdateSummaryData();
                if (txtBarcode.IsEnabled && spBarcode.Visibility == Visibility.Visible)
                {
                    txtBarcode.Focus();
                    txtBarcode.SelectAll();
                }
                else
                {
                    comboArticle.Focus();
                }
                // Cash is zeroed last, after `UpdateSummaryData` has run.
                _viewModel._summaryData.Cash = 0;
            }

            return transaction;
        }

        private
           int TransSaveProcess()
        {
            int transaction = 0;
            // `Import` 0 means one normal voucher and 1 means an import; any other value saves
            // nothing and returns 0.
            if (_viewModel._summaryData.Import == 0)
            {
                // The bool result becomes 1 on success and 0 on failure.
                transaction = Convert.ToInt32(SaveMechanism());
            }
            else if (_viewModel._summaryData.Import == 1)
            {
                // An import is saved only when `ImportValidation` passes.
                if (ImportValidation())
                {
                    transaction = Convert.ToInt32(ImportSaveProcess(false));
                    if (transaction > 0)
                    {
                        // After an import, the voucher-series display shows `LastVno` together
                        // with a single success message for all groups.
                        vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
                        msh.MessageBox(MessageType.Message, "Transactions saved successfully.");
                    }
                }
            }
            return transaction;
        }

        /// <summary>
        /// Save Mechanism
        /// </summary>
        /// <returns></returns>
        public bool SaveMechanism()
        {
            bool result = false;
            // Order matters: validation first, then the pending check, and only then a new trans
            // Id, which is the branch's last one plus 1.
            if (ValidTransaction())
            {
                if (OnSaveValidationForPendings())
                {
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                    XElement XEleForSave = GetXElementForSave();
                    // The XML built from the screen is sent to the `USP_SAVE` procedure, and the
                    // returned text is parsed into the `voucherNo` field.
                    string saveResult = dch.GetResultFromDataBase(SPName.USP_SAVE.ToString(), XEleForSave, TransType.Transactions.ToString());
                    bool Validation = int.TryParse(saveResult, out voucherNo);

                    // Only a numeric reply above zero counts as saved: text such as an error
                    // message fails `TryParse`, and 0 or less fails the check, leaving `result`
                    // false.
                    if (Validation && voucherNo > 0)
                    {
                        result = Validation;

                        // The displayed voucher number combines the current series with the
                        // returned number.
                        _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);

                        msh.MessageBox(MessageType.Message, "Transaction saved successfully with VoucherNo " + _viewModel._summaryData.LastVno);
                        vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);

                        // The form data remembers the series and number just saved for later use
                        // as the last voucher.
                        _fmData.LastVoucherSeries = _voucherSeries;
                        _fmData.LastVoucherNo = voucherNo;

                        // An SMS is sent only after a successful save and only when `sendSMS` is
                        // set.
                        if (sendSMS)
                        {
                            SMSHelper shp = new SMSHelper();
                            shp.SMSProcess(_fmData, _viewModel._headerData, _viewModel._summaryData);
                        }
                    }
                }
            }
            return result;
        }

        private bool ImportSaveProcess(bool printMode)
        {
            bool save = false;

            // Import rows are grouped by date text and party Id, and each group becomes one new
            // header-like record with a parsed date and the party reloaded from the database. For
            // example, rows (d1,P5), (d1,P5), (d2,P5) give two groups.
            var groups = _viewModel._bodyDataSource.
             GroupBy(t => new { t.DateAsString, t.Party.Id }).
             Select(grp =>
             new AccPOSNewBodyData(_viewModel)
             {
                 Date = Convert.ToDateTime(grp.Key.DateAsString),
                 Party = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.Id.ToString())
             });

            List<AccPOSNewBodyData> ImportDataList = groups.ToList();

            // With no body rows there are no groups, and the method returns false.
            if (ImportDataList != null && ImportDataList.Count > 0)
            {
                foreach (var data in ImportDataList)
                {
                    // Rows are picked again for each group by comparing calendar dates and party
                    // Ids, so the group's rows become one transaction.
                    List<AccPOSNewBodyData> dataSource = _viewModel._bodyDataSource.
                        Where(x => Convert.ToDateTime(x.Date).Date.Equals(Convert.ToDateTime(data.Date).Date) && x.Party.Id.Equals(data.Party.Id)).
                        ToList();

                    if (dataSource != null && dataSource.Count > 0)
                    {
                        // The first group that fails to save ends the loop and returns false;
                        // groups saved before it are not revisited.
                        save = SavingTransactionsProcess(dataSource);
                        if (!save)
                            return save;
                    }
                }
            }
            return save;
        }

        #endregion Transaction Save

        #endregion Interface
    }
}
