/*
 * Adds the product chosen in the article entry panel to the sales body grid, undoing the add when
 * stock or scheme checks fail, and loads pending sales orders or delivery notes into the body.
 * Adding an article runs discount schemes, adds or merges the row through the view model, applies
 * free-product and price schemes to that row, then clears the entry fields and moves focus back to
 * the barcode box. The pendings flow checks branch, party and currency, shows a modal voucher
 * picker and fills header and body from the chosen vouchers. The flags ordersDataFilled,
 * deliveriesDataFilled and editMode are shared between pendings loads. The GotFocus/LostFocus
 * handlers select text, restore cash after an unchanged card amount, default the exchange rate and
 * look up loyalty points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using System.Data;
using System.Windows.Input;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using RalbeFen.Transactions;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using SchemeOffersPropertyTypes = TalleTor.LandevelEnums.SchemeOffersPropertyTypes;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>
    public partial class AccountingPosUC : UserControl, ITransaction
    {

        #region Methods

        /// <summary>
        /// Validates the article panel, adds its product to the body through the view model, then
        /// either keeps the row and applies schemes or rolls the add back. fromAdd is passed
        /// straight to AddingProductsToBody. Every validation failure shows a message and leaves
        /// the body unchanged. The duplicate-product check at the end runs on every path.
        /// </summary>
        private void AddingProductsDataToBody(bool fromAdd)
        {
            CommonMstData commonMstData = new CommonMstData();
            // Becomes true only when the free-product scheme check succeeds. It is then passed to
            // ApplySchemesAndIncentivesOnFreeQty so the free-quantity incentive knows whether gift
            // rows were filled.
            Boolean GiftFill = false;

            if (_viewModel._articlesData.Product != null && _viewModel._articlesData.Product.Id > 0)
            {
                if (_viewModel._articlesData.Qty != 0)
                {
                    if (_viewModel.DoArticleUserDefinedRequiredValidation())
                    {
                        if (_viewModel.DoNotAllowExpiryStock())
                        {
                            // Discount incentives run before the row is added, so the values they
                            // set on the article data are copied into the new body row.
                            if (LoginUserOptions.AllowSchemesAndIncentives)
                            {
                                ApplySchemesAndIncentivesOnDisc();
                            }
                          
                            // Keeps a reference to the product because _articlesData.Product is
                            // replaced with an empty instance further down, and
                            // ApplySchemesAndIncentivesOnFreeQty still needs it at the end.
                            commonMstData = _viewModel._articlesData.Product;
                            Int32 iconnt = 0;
                            decimal GivenDQty = 0;
                            // AddingProductsToBody returns isExists and sets, by ref, the quantity
                            // it gave (GivenDQty, later shown as LastQty) and the body index of
                            // the affected row (iconnt). Every later step reads the row at that
                            // index.
                            Boolean isExists = _viewModel.AddingProductsToBody(wpArticle.DataContext as AccountingPOSArticlesData, fromAdd, ref GivenDQty, ref iconnt);
                         

                            // Sets the read-only state of the discount columns before any row
                            // edits, based on whether the bill is complementary.
                            SettingNonEditMode();

                            // When this check fails, the row just added or merged is rolled back
                            // in the else branch below and a message is shown.
                            if (_viewModel.CheckNegativeStockValidation())
                            {
                                Boolean chkQty;
                                string Barcode;
                                Int32 IsScheme;
                                // Passes the product id, a zero, the scanned barcode and the brand
                                // and category of the affected row. It returns whether a scheme
                                // applies, with chkQty, the scheme barcode and the scheme type
                                // (IsScheme) as outputs. A false result takes the same rollback as
                                // a negative-stock failure.
                                if (ApplySchemesAndOffersForFreeProducts(commonMstData.Id, 0, out chkQty, _viewModel._articlesData.Barcode, out Barcode, _viewModel._bodyDataSource[iconnt].Brand.Id,_viewModel._bodyDataSource[iconnt].Category.Id, out IsScheme))
                                {
                                    // IsScheme picks which gift control supplies the free
                                    // products. Quantity schemes read freePrUC. Brand and category
                                    // schemes both read freePrBrandUC and differ only in the flag
                                    // they set on the row.
                                    if (IsScheme == Convert.ToInt32(SchemeOffersPropertyTypes.Quantity))
                                    {
                                        if (chkQty && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                        {
                                            // Records the free quantity on the paid row and marks
                                            // it product-wise before the gift rows are appended,
                                            // so the body row and the gift rows stay linked by
                                            // these values.
                                            _viewModel._bodyDataSource[iconnt].GivenFreeQty = freePrUC._giftData.Qty;
                                            _viewModel._bodyDataSource[iconnt].IsQtyProductWiseApply = true;
                                            FillingFreeProductsDataToBody(freePrUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.Quantity));
                                        }
                                    }
                                    else if (IsScheme == Convert.ToInt32(SchemeOffersPropertyTypes.Brand))
                                    {
                                        if (chkQty && freePrBrandUC != null && freePrBrandUC._giftDataSource != null && freePrBrandUC._giftDataSource.Count > 0)
                                        {
                                            _viewModel._bodyDataSource[iconnt].GivenFreeQty = freePrBrandUC._giftData.Qty;
                                            _viewModel._bodyDataSource[iconnt].IsQtyBrandWiseApply = true;
                                            FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.Brand));
                                        }
                                    }
                                    else if (IsScheme == Convert.ToInt32(SchemeOffersPropertyTypes.Category))
                                    {
                                        if (chkQty && freePrBrandUC != null && freePrBrandUC._giftDataSource != null && freePrBrandUC._giftDataSource.Count > 0)
                                        {
                                            _viewModel._bodyDataSource[iconnt].GivenFreeQty = freePrBrandUC._giftData.Qty;
                                            _viewModel._bodyDataSource[iconnt].IsQtyCatgoryWiseApply = true;
                                            FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.Category));
                                        }
                                    }

                                    // The summary is recalculated after any free rows are added,
                                    // so totals include them.
                                    _viewModel.UpdateSummaryData();
                                   

                                    // LastProduct must be read here because the next group of
                                    // assignments replaces Product. Qty is reset to 1 rather than
                                    // 0, so the next scan defaults to one unit and passes the Qty
                                    // != 0 check.
                                    _viewModel._articlesData.LastProduct = _viewModel._articlesData.Product.Name;
                                    _viewModel._articlesData.LastQty = GivenDQty;
                                    _viewModel._articlesData.Qty = 1;
                                    _viewModel._articlesData.AvailableQty = 0;
                                    _viewModel._articlesData.Barcode = string.Empty;
                                    _viewModel._articlesData.Product = new CommonMstData();
                                    _viewModel._articlesData.Unit = null;
                                    _viewModel._articlesData.Color = null;
                                    _viewModel._articlesData.Size = null;
                                    _viewModel._articlesData.Rate = 0;
                                    _viewModel._articlesData.DiscRate = 0;
                                    _viewModel._articlesData.VATRate = 0;
                                    _viewModel._articlesData.ExchangeRate = 0;
                                    _viewModel._articlesData.CurrencyId = 0;

                                    _viewModel._articlesData.PurchaseRate = 0;
                                    _viewModel._articlesData.PRate = 0;
                                    _viewModel._articlesData.RatioWithVAT = 0;
                                    _viewModel._articlesData.RatioWithoutVAT = 0;
                                    _viewModel._articlesData.SalesRate = 0;
                                    _viewModel._articlesData.SRate = 0;

                                    _viewModel._articlesData.PartNo2 = string.Empty;
                                    _viewModel._articlesData.ConsignmentNo = string.Empty;
                                    _viewModel._articlesData.StyleNo = string.Empty;
                                    _viewModel._articlesData.MRP = 0;
                                    _viewModel._articlesData.Balance = 0;
                                    _viewModel._articlesData.MarginPercentage = 0;
                                    _viewModel._articlesData.SaleDiscPercentage = 0;
                                    _viewModel._articlesData.Rack = new CommonMstData();
                                    _viewModel._articlesData.UPLUG = 0;

                                    // Rebinding the grid makes it show rows added or removed
                                    // through the view model. The focus helpers then scroll to and
                                    // highlight row iconnt.
                                    dgBody.ItemsSource = _viewModel._bodyDataSource;
                                    GetBorderRowFocus(iconnt);
                                   
                                    ShowingFocusOnRecentlyAddedProduct(iconnt);
                                  
                                    // Focus returns to the barcode box so the next item can be
                                    // scanned straight away. Setting SelectedIndex to -1 clears
                                    // the article and item combos.
                                    txtBarcode.Focus();
                                    txtCash.SelectAll();

                                    comboArticle.SelectedIndex = -1;
                                    comboItems.SelectedIndex = -1;

                                    GiftFill = true;

                                    // Discount, quantity-based, combo, least-MRP and fixed-rate
                                    // schemes are applied in this fixed order to the affected row
                                    // only. Each may change values that the next one reads.
                                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                                    {
                                        _viewModel.ApplyDiscSchemes(_viewModel._bodyDataSource[iconnt]);
                                        _viewModel.ApplyQtyBaseDiscSchemes(_viewModel._bodyDataSource[iconnt]);
                                        _viewModel.ApplyComboSchemes(_viewModel._bodyDataSource[iconnt]);
                                        _viewModel.ApplyLeastMRPDiscSchemes(_viewModel._bodyDataSource[iconnt]);
                                        _viewModel.ApplyFixedRateDiscSchemes(_viewModel._bodyDataSource[iconnt]);
                                    }
                                    // The barcode returned by the scheme check is stored on the
                                    // row in Narration5 only when product-wise schemes are enabled
                                    // and the barcode is non-empty.
                                    if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(Barcode))
                                        _viewModel._bodyDataSource[iconnt].Narration5 = Barcode;
                                }
                                else
                                {
                                    // Rollback after a failed scheme check. When the view model
                                    // reported isExists, the last body row is removed. Otherwise a
                                    // matching existing row has its quantity lowered by one.
                                    if (isExists)
                                    {
                                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                                            _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                                    }
                                    else
                                    {
                                        List<AccountingPOSBodyData> sameData = new List<AccountingPOSBodyData>();
                                        // The base unit data shows whether the product is serial-
                                        // or IMEI-tracked, and the decrement rule below depends on
                                        // that.
                                        MstBaseUnitData mstBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._articlesData.Product.Id);

                                        // Supermarket, garments and footwear modes match on more
                                        // fields: MRP, purchase and sales rates, expiry date, sale
                                        // discount and margin. Otherwise only product, unit,
                                        // barcode, rate, rack, style and UPLUG are compared.
                                        // Barcode and StyleNo are compared case-insensitively
                                        // through ToLower.
                                        if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                                        {
                                            sameData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_viewModel._articlesData.Product.Id) &&
                                                x.Unit.Id.Equals(_viewModel._articlesData.Unit.Id) && x.Barcode.ToLower().Equals(_viewModel._articlesData.Barcode.ToLower()) &&
                                                x.Rate.Equals(_viewModel._articlesData.Rate) && x.MRP.Equals(_viewModel._articlesData.MRP) &&
                                                x.PRate.Equals(_viewModel._articlesData.PRate) && x.SalesRate.Equals(_viewModel._articlesData.SalesRate) &&
                                                x.ExpiryDate.Date.Equals(_viewModel._articlesData.ExpiryDate.Date) && x.SaleDiscPercentage.Equals(_viewModel._articlesData.SaleDiscPercentage) &&
                                                x.MarginPercentage.Equals(_viewModel._articlesData.MarginPercentage) && x.Rack.Id.Equals(_viewModel._articlesData.Rack.Id) &&
                                                x.StyleNo.ToLower().Equals(_viewModel._articlesData.StyleNo.ToLower()) && x.UPLUG.Equals(_viewModel._articlesData.UPLUG)
                                                ).ToList();
                                        }
                                        else
                                        {
                                            sameData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_viewModel._articlesData.Product.Id) &&
                                               x.Unit.Id.Equals(_viewModel._articlesData.Unit.Id) && x.Barcode.ToLower().Equals(_viewModel._articlesData.Barcode.ToLower()) &&
                                               x.Rate.Equals(_viewModel._articlesData.Rate) && x.Rack.Id.Equals(_viewModel._articlesData.Rack.Id) &&
                                               x.StyleNo.ToLower().Equals(_viewModel._articlesData.StyleNo.ToLower()) && x.UPLUG.Equals(_viewModel._articlesData.UPLUG)
                                               ).ToList();
                                        }

                                        if (sameData != null && sameData.Count > 0)
                                        {
                                            // The first match is reduced by one for serial or IMEI
                                            // products, or when its Qty is below AvailableQty.
                                            // Example: a non-serial product with row Qty 5 and
                                            // AvailableQty 5 is left at 5, while row Qty 4 with
                                            // AvailableQty 5 drops to 3.
                                            if (!((!mstBaseUnit.IsSerialNoProduct.Equals(Convert.ToInt64(BarcodeTypeId.Serial)) && !mstBaseUnit.IsSerialNoProduct.Equals(Convert.ToInt64(BarcodeTypeId.IMEI))) && sameData[0].Qty >= _viewModel._articlesData.AvailableQty))
                                            {
                                                sameData[0].Qty = sameData[0].Qty - 1;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Same rollback as the failed-scheme branch, applied because the
                                // negative-stock check rejected the row.
                                if (isExists)
                                {
                                    if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                                        _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                                }
                                else
                                {
                                    List<AccountingPOSBodyData> sameData = new List<AccountingPOSBodyData>();
                                    MstBaseUnitData mstBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._articlesData.Product.Id);

                                    if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                                    {
                                        sameData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_viewModel._articlesData.Product.Id) &&
                                                   x.Unit.Id.Equals(_viewModel._articlesData.Unit.Id) && x.Barcode.ToLower().Equals(_viewModel._articlesData.Barcode.ToLower()) &&
                                                   x.Rate.Equals(_viewModel._articlesData.Rate) && x.MRP.Equals(_viewModel._articlesData.MRP) &&
                                                   x.PRate.Equals(_viewModel._articlesData.PRate) && x.SalesRate.Equals(_viewModel._articlesData.SalesRate) &&
                                                   x.ExpiryDate.Date.Equals(_viewModel._articlesData.ExpiryDate.Date) && x.SaleDiscPercentage.Equals(_viewModel._articlesData.SaleDiscPercentage) &&
                                                   x.MarginPercentage.Equals(_viewModel._articlesData.MarginPercentage) && x.Rack.Id.Equals(_viewModel._articlesData.Rack.Id) &&
                                                   x.StyleNo.ToLower().Equals(_viewModel._articlesData.StyleNo.ToLower()) && x.UPLUG.Equals(_viewModel._articlesData.UPLUG)
                                                   ).ToList();
                                    }
                                    else
                                    {
                                        sameData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(_viewModel._articlesData.Product.Id) &&
                                           x.Unit.Id.Equals(_viewModel._articlesData.Unit.Id) && x.Barcode.ToLower().Equals(_viewModel._articlesData.Barcode.ToLower()) &&
                                           x.Rate.Equals(_viewModel._articlesData.Rate) && x.Rack.Id.Equals(_viewModel._articlesData.Rack.Id) &&
                                           x.StyleNo.ToLower().Equals(_viewModel._articlesData.StyleNo.ToLower()) && x.UPLUG.Equals(_viewModel._articlesData.UPLUG)
                                           ).ToList();
                                    }

                                    if (sameData != null && sameData.Count > 0)
                                    {
                                        // Same decrement rule as above. A serial or IMEI product
                                        // always loses one unit from the first matching row.
                                        if (!((!mstBaseUnit.IsSerialNoProduct.Equals(Convert.ToInt64(BarcodeTypeId.Serial)) && !mstBaseUnit.IsSerialNoProduct.Equals(Convert.ToInt64(BarcodeTypeId.IMEI))) && sameData[0].Qty >= _viewModel._articlesData.AvailableQty))
                                        {
                                            sameData[0].Qty = sameData[0].Qty - 1;
                                        }
                                    }
                                }

                                // The message is shown only after the body is rolled back. Focus
                                // then moves to quantity so the user can enter a smaller amount.
                                msh.MessageBox(MessageType.Information, "Negative stock not allowed.");
                                txtQty.Focus();
                            }

                            // Runs whenever the expiry check passed, including after a rollback.
                            // In that case GiftFill is still false.
                            if (LoginUserOptions.AllowSchemesAndIncentives)
                            {
                                ApplySchemesAndIncentivesOnFreeQty(commonMstData, GiftFill);
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Expired products should not be allowed.");
                        }
                    }
                    else
                    {
                        // A failed user-defined field check leaves focus where it is, while a zero
                        // quantity below moves focus to the article combo.
                        msh.MessageBox(MessageType.Information, "Please enter the required fields in Articles.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in Articles.");
                    comboArticle.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Product.");
                comboArticle.Focus();
            }

            // Runs after success and every failure, so the body is checked for duplicate products
            // even when nothing was added.
            _viewModel.DoNotAllowDuplicateProductsInSales();
        }

        /// <summary>
        /// Shorter add path for supermarket barcode products. It checks only product, quantity and
        /// expiry, then adds through AddingSMProductsToBody. It has no user-defined field check, no
        /// negative-stock rollback and no scheme application.
        /// </summary>
        private void AddingSMBarcodeProductsDataToBody()
        {
            if (_viewModel._articlesData.Product != null && _viewModel._articlesData.Product.Id > 0)
            {
                if (_viewModel._articlesData.Qty != 0)
                {
                    if (_viewModel.DoNotAllowExpiryStockForSMProducts())
                    {
                        Int32 iconnt = 0;
                        // iconnt receives the index of the added or updated row, which is used for
                        // focusing the grid. isExists is not read afterwards.
                        Boolean isExists = _viewModel.AddingSMProductsToBody(wpArticle.DataContext as AccountingPOSArticlesData, ref iconnt);

                        _viewModel.UpdateSummaryData();

                        // Only LastProduct is recorded here. LastQty keeps its previous value on
                        // this path.
                        _viewModel._articlesData.LastProduct = _viewModel._articlesData.Product.Name;

                        _viewModel._articlesData.Qty = 1;
                        _viewModel._articlesData.AvailableQty = 0;
                        _viewModel._articlesData.Barcode = string.Empty;
                        _viewModel._articlesData.Product = new CommonMstData();
                        _viewModel._articlesData.Unit = null;
                        _viewModel._articlesData.Rate = 0;
                        _viewModel._articlesData.DiscRate = 0;
                        _viewModel._articlesData.VATRate = 0;
                        _viewModel._articlesData.ExchangeRate = 0;
                        _viewModel._articlesData.CurrencyId = 0;
                        _viewModel._articlesData.SalesRate = 0;
                        _viewModel._articlesData.StyleNo = string.Empty;
                        _viewModel._articlesData.MRP = 0;
                        _viewModel._articlesData.Balance = 0;
                        _viewModel._articlesData.SaleDiscPercentage = 0;

                        // The SKU, EAN and PLU codes are cleared along with the other fields so
                        // the next barcode lookup starts empty.
                        _viewModel._articlesData.SKUCode = string.Empty;
                        _viewModel._articlesData.EANCode = string.Empty;
                        _viewModel._articlesData.PLUCode = string.Empty;

                        dgBody.ItemsSource = _viewModel._bodyDataSource;
                        GetBorderRowFocus(iconnt);
                        ShowingFocusOnRecentlyAddedProduct(iconnt);
                        txtBarcode.Focus();
                        txtCash.SelectAll();
                        comboArticle.SelectedIndex = -1;
                        comboItems.SelectedIndex = -1;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Expired products should not be allowed.");

                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter the required fields in Articles.");
                    comboArticle.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Select Product.");
                comboArticle.Focus();
            }

            _viewModel.DoNotAllowDuplicateProductsInSales();
        }

        /// <summary>
        /// Sets the discount-rate and discount columns read-only when the bill is complementary
        /// (IsComplementary == 1) and editable otherwise. The result depends only on that flag.
        /// With an empty body the loop never runs, so the columns keep their earlier state.
        /// </summary>
        private void SettingNonEditMode()
        {
            int i = 0;
            foreach (AccountingPOSBodyData listItems in _viewModel._bodyDataSource)
            {
                // i counts rows up to Count, so the block runs once per row and each pass writes
                // the same column states.
                if (i < _viewModel._bodyDataSource.Count)
                {
                    i++;
                    if (_viewModel._summaryData.IsComplementary == 1)
                    {
                        dgtcDiscRate.IsReadOnly = true;
                        dgtcDisc.IsReadOnly = true;
                    }
                    else
                    {
                        dgtcDiscRate.IsReadOnly = false;
                        dgtcDisc.IsReadOnly = false;
                    }
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Selecting the whole text on focus lets typing replace the old value. The address,
        /// customer, quantity and barcode handlers below follow the same pattern.
        /// </summary>
        private void txtEmail_GotFocus(object sender, RoutedEventArgs e)
        {
            txtEmail.SelectAll();
        }

        private void txtAddress3_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAddress3.SelectAll();
        }

        private void txtAddress2_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAddress2.SelectAll();
        }

        private void txtAddress1_GotFocus(object sender, RoutedEventArgs e)
        {
            txtAddress1.SelectAll();
        }

        private void txtCustomer_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCustomer.SelectAll();
        }

        /// <summary>
        /// Uses the values saved when the card box got focus. If the card amount did not change,
        /// cash is put back to its earlier value, undoing any cash change made while the box had
        /// focus.
        /// </summary>
        private void txtCard_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._summaryData.Card == previousCard)
            {
                _viewModel._summaryData.Cash = previousCash;
            }
        }

        /// <summary>
        /// Saves cash and card on entry so the LostFocus handler can compare and restore them.
        /// </summary>
        private void txtCard_GotFocus(object sender, RoutedEventArgs e)
        {
            previousCash = _viewModel._summaryData.Cash;
            previousCard = _viewModel._summaryData.Card;
        }

        /// <summary>
        /// Leaving the loyalty card box always reloads points and customer info for the card number
        /// now in the header.
        /// </summary>
        private void txtLCardNo_LostFocus(object sender, RoutedEventArgs e)
        {
            GetCustomerLoyalityPointsAndCustomerInfoNew();
        }

        /// <summary>
        /// Loads loyalty data for the header card number. Earlier loyalty values are cleared first,
        /// so an empty card number just leaves them cleared.
        /// </summary>
        private void GetCustomerLoyalityPointsAndCustomerInfoNew()
        {
            ClearValuesOfLoyalityPoints(true);

            if (!string.IsNullOrEmpty(_viewModel._headerData.CardNo))
            {
                // Builds the request as LoyalityPoints with a single LoyalityPointsData child
                // carrying the card number in the LCardNo attribute.
                XElement xEle = new XElement("LoyalityPoints",
                    new XElement("LoyalityPointsData", new XAttribute("LCardNo", _viewModel._headerData.CardNo)));

                string Result = dch.GetResultFromDataBase(SPName.CMD_LOYALITY_SELECT_POINTS_BY_L_CARD_NO.ToString(), xEle, TransType.GETBYID.ToString());
                if (!string.IsNullOrEmpty(Result))
                {
                    XElement xmlData = XElement.Parse(Result);
                    // Each child element of the returned XML is passed to LoyaltyPoints with
                    // false.
                    foreach (XElement xe in xmlData.Elements())
                    {
                        LoyaltyPoints(xe, false);
                    }

                    // The party combo is disabled once a card's data is found.
                    comboParty.IsEnabled = false;
                }
                else
                {
                    // With no data for the card, the user is asked whether to create one. Only a
                    // true answer starts the card issue process.
                    if (msh.MessageBox(MessageType.Information, "Ther is no data for given card.\n You want to create a new card ?", "OK", "Cancel"))
                        LoyalityCardIssueBtnClickProcess(true);
                }
            }
        }

        /// <summary>
        /// A cleared or zero exchange rate is replaced with 1 when the box loses focus, so the
        /// header never keeps a zero rate from this box.
        /// </summary>
        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
            {
                _viewModel._headerData.ExchangeRate = 1;
            }
        }

        private void txtQty_GotFocus(object sender, RoutedEventArgs e)
        {
            txtQty.SelectAll();
        }

        private void txtBarcode_GotFocus(object sender, RoutedEventArgs e)
        {
            txtBarcode.SelectAll();
        }

        /// <summary>
        /// A non-null Tag sends the typed text to the account-master search with the configured
        /// group list built from the combo. Otherwise the common-master search runs over the view
        /// model's sales account list for the header branch.
        /// </summary>
        private void comboExSalesAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboBox cbo = sender as ComboBox;

            if (cbo != null)
            {
                if (cbo.Tag != null)
                {
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.SalesAccountLedgerMstTypeId, cbo, e,
                        MasterType.Account, tch.PrepareConfiguredGroupList(cbo));
                }
                else
                {
                    ch.comboCommonMstPreviewTextInputForAuto(MstTypeId.SalesAccountLedgerMstTypeId, sender as ComboBox, e,
                        _viewModel.SalesAccountList, MasterType.Common, _viewModel._headerData.Branch);
                }
            }
        }

        /// <summary>
        /// Key handling follows the same Tag rule as text input, using the sales accounts group for
        /// lookup.
        /// </summary>
        private void comboExSalesAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cbo = sender as ComboBox;

            if (cbo != null)
            {
                if (cbo.Tag != null)
                {
                    ch.ComboMastersPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, cbo, e,
                        MasterType.Account, tch.PrepareConfiguredGroupList(cbo));
                }
                else
                {
                    ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().SalesAccountsGroup, sender as ComboBox, e,
                        _viewModel.SalesAccountList, MasterType.Common, _viewModel._headerData.Branch);
                }
            }
        }




        /// <summary>
        /// Loads pending vouchers of the given type into the body. Branch, party and currency must
        /// be set, checked in that order. Each missing one shows a message and moves focus to its
        /// combo. menuItemId selects which pendings are fetched and is sent with the voucher list.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        // With sales order value adjustment enabled, the bill adjustment runs
                        // before pendings are fetched.
                        if (LoginUserOptions.AdjustSalesOrderValue)
                        {
                            DoSalesOrderBillsAdjustmentProcess();
                        }

                        PendingsHelper pendingsHelper = new PendingsHelper();
                        // Pendings are filtered by party, branch, menu item, currency and the
                        // header date in yyyyMMdd form.
                        ObservableCollection<PendingsData> pendingsDataSource = pendingsHelper.GetPendingsDataForDeliveries(
                           _viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id,
                           _viewModel._headerData.DateAsyyyyMMdd);

                        if (pendingsDataSource.Count > 0)
                        {
                            PendingsWindow pendingsWindow = new PendingsWindow(pendingType.ToString(), pendingsDataSource);
                            // ShowDialog blocks until the picker closes, so SelectedVouchersList
                            // is read only after the user has finished choosing.
                            pendingsWindow.cwin.ShowDialog();

                            if (pendingsWindow.SelectedVouchersList.Count > 0)
                            {
                                // Builds PendingVouchersData with a MenuItemId attribute and one
                                // VoucherData child per chosen voucher number. The body rows of
                                // those vouchers are then read from it.
                                XElement xePendingData = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
                                foreach (string eachVoucher in pendingsWindow.SelectedVouchersList)
                                {
                                    XElement xeData = new XElement("VoucherData",
                                        new XAttribute("VoucherNo", eachVoucher));

                                    xePendingData.Add(xeData);
                                }

                                XElement xeProductsData = pendingsHelper.GetProductsXElementByGivenPendingsXElement(xePendingData, SPName.CMD_TRN_SELECT_ALL_BODY_DATA_BY_VOUCHERNO, TransType.GETALLDATABYGIVENVOUCHERS);
                                if (xeProductsData != null && xeProductsData.HasElements)
                                {
                                    Boolean isOkay = true;
                                    // The clear prompt is considered only when the body has more
                                    // than one row and the screen is not in edit mode. In edit
                                    // mode the prompt is skipped once and editMode is switched
                                    // off, so later loads do prompt.
                                    if (_viewModel._bodyDataSource.Count > 1)
                                    {
                                        if (!editMode)
                                        {
                                            // Prompts only when mixing types: loading orders after
                                            // deliveries were filled, or deliveries after orders.
                                            // Because && binds tighter than ||, both halves are
                                            // grouped alike.
                                            if ((pendingType == PendingType.SalesOrders && deliveriesDataFilled) ||
                                                pendingType == PendingType.SalesDeliveryNote && ordersDataFilled)
                                            {
                                                // When the prompt returns false, isOkay becomes
                                                // false and the filled pending data of this type is
                                                // cleared before the body is filled.
                                                if (!msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No"))
                                                {
                                                    isOkay = false;
                                                    ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            editMode = false;
                                        }
                                    }

                                    XElement xeRateContainer = new XElement("Data");

                                    // Header values are taken from the pending vouchers only when
                                    // FPH is 1. The number of chosen vouchers is passed along.
                                    if (_viewModel._summaryData.FPH == 1)
                                    {
                                        _viewModel.HeaderFillingProcessForPendings(xeProductsData, pendingsWindow.SelectedVouchersList.Count);
                                    }
                                    // Clearing the multiple-deliveries list first means it holds
                                    // only the vouchers from this load.
                                    _viewModel._multipleDeliveriesDataSource.Clear();
                                    // The pending type is converted to the PrivoLia enum through
                                    // its underlying integer, so the two enums must keep matching
                                    // values. isOkay is passed in to control how the rows are
                                    // filled.
                                    _viewModel.BodyFillingValuesForPendingSalesOrders(xeProductsData, xeRateContainer, isOkay, (PrivoLia.PendingType)pendingType);

                                    // The grid is rebound and the summary recalculated after the
                                    // body is filled, so totals reflect the loaded rows.
                                    dgBody.ItemsSource = _viewModel._bodyDataSource;

                                    _viewModel.UpdateSummaryData();

                                    // The filled flag for this type is set after loading, and the
                                    // mixing prompt above reads it on the next load.
                                    if (pendingType == PendingType.SalesOrders)
                                    {
                                        ordersDataFilled = true;
                                        // Voucher-wise order adjustment runs only when the body
                                        // has at most two rows after loading.
                                        if (LoginUserOptions.AdjustSalesOrderValue && !(_viewModel._bodyDataSource.Count > 2))
                                        {
                                            _viewModel.DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess();
                                        }
                                    }
                                    else if (pendingType == PendingType.SalesDeliveryNote)
                                    {
                                        deliveriesDataFilled = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Shown when no pendings of this type exist for the selected party.
                            // The party name is part of the message.
                            msh.MessageBox(MessageType.Information, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please select the Currency.");
                        comboCurrency.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        #endregion

    

        /// <summary>
        /// Key-up on the sales account combo is passed to the shared auto-complete key-up handling.
        /// </summary>
        private void comboExSalesAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Each pendings button passes its pending type and the matching menu item id, so orders
        /// and delivery notes share one flow.
        /// </summary>
        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.SalesOrders, Convert.ToInt32(MenuItemId.PendingSalesOrdersDetails));
        }

        private void btnPendingDeliveries_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.SalesDeliveryNote, Convert.ToInt32(MenuItemId.PendingSalesDeliveryNoteDetails));
        }
    }
}
