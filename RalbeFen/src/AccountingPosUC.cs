/*
 * Adds one scanned barcode to the body grid of the point-of-sale control. The barcode arrives as
 * an XML element whose attributes carry stock details. It either raises the quantity of a matching
 * line or builds a new line. Then it runs the view model's discount, combo and free-product
 * schemes and refreshes the summary. The barcode held in `_viewModel._articlesData` is shared
 * state: it is read while lines are matched and cleared at the end. The free-product controls
 * `freePrUC` and `freePrBrandUC` are read only after `ApplySchemesAndOffersForFreeProducts` has
 * run for the scan.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.ControlFactory.CustomControls;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using SchemeOffersPropertyTypes = TalleTor.LandevelEnums.SchemeOffersPropertyTypes;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for AccountingPosUC.xaml
    /// </summary>


    public partial class AccountingPosUC : UserControl, ITransaction
    {
         /// <summary>
         /// `indexOfRow` receives the grid index of the line that was merged or added. It is left
         /// as passed when nothing is added. `splitQty` is used only when `isSplit` is true. In
         /// that case it replaces the scanned quantity, and line matching is narrowed to product,
         /// unit, barcode, colour and size.
         /// </summary>
         private void FillingValuesOfTheEnteredBarcodeByScan(XElement dataXEle, ref int indexOfRow, decimal splitQty, bool isSplit)
        {
            if (dataXEle != null)
            {

                // Under the SM option the element's own Barcode attribute overwrites the barcode
                // in `_articlesData`. Otherwise the barcode already held there is used for
                // matching and stored on new lines.
                if (LoginUserOptions.EnableSM)
                {
                    if (dataXEle.Attribute("Barcode") != null)
                    {
                        _viewModel._articlesData.Barcode = dataXEle.Attribute("Barcode").Value;

                    }
                }
                // If neither ProductId nor Product is present, `product` stays this fresh object
                // and passes the Id check below only if its Id is above 0.
                CommonMstData product = new CommonMstData();
                if (dataXEle.Attribute("ProductId") != null)
                {
                    CommonMstData p = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    product = lh.ValidateWithGivenIdAndList(p, _viewModel.ProductList);
                }
                // This runs after the ProductId lookup. When both attributes are present, the
                // match by name decides the product.
                if (dataXEle.Attribute("Product") != null)
                {
                    CommonMstData s = lh.GetMasterDataFromDataBaseUsingName(dataXEle.Attribute("Product").Value, Convert.ToInt32(MstTypeId.ProductsForMst));
                    product = lh.ValidateWithGivenIdAndList(s, _viewModel.ProductList);
                }
                // Both scheme values default to 0. A SchemeDiscRate of 0 leaves the rate untouched
                // further down, whatever SchemeQty is.
                decimal schemeQty, SchemeRate;
                schemeQty = 0;
                SchemeRate = 0;
                if (dataXEle.Attribute("SchemeQty") != null)
                    schemeQty = Convert.ToDecimal(dataXEle.Attribute("SchemeQty").Value);
                if (dataXEle.Attribute("SchemeDiscRate") != null)
                    SchemeRate = Convert.ToDecimal(dataXEle.Attribute("SchemeDiscRate").Value);
                // Everything below needs a resolved product with a positive Id. Otherwise the
                // method falls through to the final reset without a message.
                if (product != null && product.Id > 0)
                {
                    if (_viewModel.DoArticleUserDefinedRequiredValidationNew(dataXEle))
                    {
                        if (_viewModel.DoNotAllowExpiryStockNew(product.Id, dataXEle))
                        {
                            // The unit name lookup runs after the UnitId lookup, so the name wins
                            // when both are given.
                            CommonMstData unit = new CommonMstData();
                            if (dataXEle.Attribute("UnitId") != null)
                                unit = lh.GetCommonMstData(dataXEle.Attribute("UnitId").Value);
                            if (dataXEle.Attribute("Unit") != null)
                                unit = lh.GetCommonMstDataByMstName(dataXEle.Attribute("Unit").Value);
                            MstBaseUnitData mstBase = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                            // With no usable unit on the element, the product's base unit from
                            // master properties is used instead.
                            if (unit.Id == 0)
                            {
                                unit = mstBase.BaseUnit;
                            }
                            decimal qty, qtyNew;
                            qty = 0;
                            qtyNew = 0;
                            // The element's Qty is not added to the line directly. It serves as
                            // the available quantity that limits the popup and the exceed checks
                            // below.
                            if (dataXEle.Attribute("Qty") != null)
                                qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                            // Only garment setups with ton-type barcodes ask the user for a
                            // quantity, passing the element's Qty as the balance. Every other scan
                            // adds exactly 1. For example, Qty 12.5 opens the popup with 12.5 as
                            // the limit.
                            if (LoginUserOptions.EnableGarments && mstBase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeTypeForTonProd)))
                                qtyNew = QtyWindowForTonBarcodes(qty, 1);
                            else
                                qtyNew = 1;
                            // A cancelled popup returns 0 and ends the scan here. This return,
                            // like the ones for exceeded quantity below, skips the barcode and
                            // combo reset at the end of the method.
                            if (qtyNew == 0) return;
                            List<AccountingPOSBodyData> data = new List<AccountingPOSBodyData>();
                            // Ordinary barcodes are matched on every stored attribute (rates,
                            // expiry, rack, style and so on), so a scan with any differing value
                            // starts a new line. Serial-number style products (SM and size) and
                            // split scans match only on product, unit, barcode, colour and size.
                            // The first and last lambdas read ColorId, SizeId and the other
                            // attributes without null checks, so each must be present on the
                            // element whenever the body already has lines. The plain-setup lambda
                            // treats a missing one as 0 or empty.
                            if (!mstBase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeTypeForSMProd)) && !mstBase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeTypeForSizeProd)) && !isSplit)
                            {
                                // Under any of the SM, garments or footwear options, the strict
                                // match on every stored attribute is used. In this branch every
                                // attribute is read with `.Value`, so a missing one throws while
                                // the lambda runs.
                                if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments) || LoginUserOptions.EnableFootwear)
                                {
                                    data = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id)
                                    && x.Barcode.ToLower().Equals(_viewModel._articlesData.Barcode.ToLower()) && x.Color.Id.Equals(Convert.ToInt64(dataXEle.Attribute("ColorId").Value))
                                     && x.Size.Id.Equals(Convert.ToInt64(dataXEle.Attribute("SizeId").Value))
                                     && x.MRP.Equals(Convert.ToDecimal(dataXEle.Attribute("MRP").Value)) && x.PRate.Equals(Convert.ToDecimal(dataXEle.Attribute("PRate").Value)) && x.SalesRate.Equals(Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value))
                                      && x.ExpiryDate.Date.Equals(Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value).Date) && x.MarginPercentage.Equals(Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value)) && x.SaleDiscPercentage.Equals(Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value))
                                      && x.Rack.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RackId").Value)) && x.StyleNo.ToLower().Equals(dataXEle.Attribute("StyleNo").Value.ToLower()) && x.UPLUG.Equals(Convert.ToInt32(dataXEle.Attribute("UPLUG").Value))).ToList();

                                }
                                else
                                {
                                    // The casts to string give null for a missing attribute.
                                    // `Convert.ToInt64` and `ToInt32` turn null into 0, and the
                                    // null coalescing turns a missing StyleNo into an empty string
                                    // on both sides.
                                    data = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.Barcode.ToLower().Equals(_viewModel._articlesData.Barcode.ToLower())
                                     && x.Color.Id.Equals(Convert.ToInt64((string)dataXEle.Attribute("ColorId")))
                                     && x.Size.Id.Equals(Convert.ToInt64((string)dataXEle.Attribute("SizeId")))
                                      && x.Rack.Id.Equals(Convert.ToInt64((string)dataXEle.Attribute("RackId"))) && (x.StyleNo ?? string.Empty).ToLower().Equals(((string)dataXEle.Attribute("StyleNo") ?? string.Empty).ToLower()) && x.UPLUG.Equals(Convert.ToInt32((string)dataXEle.Attribute("UPLUG")))).ToList();
                                }
                            }
                            else
                            {
                                data = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id) && x.Unit.Id.Equals(unit.Id) && x.Barcode.ToLower().Equals(_viewModel._articlesData.Barcode.ToLower())
                                     && x.Color.Id.Equals(Convert.ToInt64(dataXEle.Attribute("ColorId").Value))
                                     && x.Size.Id.Equals(Convert.ToInt64(dataXEle.Attribute("SizeId").Value))).ToList();

                            }
                            // With schemes enabled and negative stock forbidden, a non-SM,
                            // non-size barcode is refused once its first matching line already
                            // holds at least the element's Qty. For example, Qty attribute 5 and
                            // line Qty 5 shows the message and stops.
                            if (LoginUserOptions.EnableSchemes)
                            {
                                if (data != null&&data.Count>0&& !mstBase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeTypeForSMProd)) && !mstBase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeTypeForSizeProd))
                                    && dataXEle.Attribute("Qty") != null && data[0].Qty >= Convert.ToDecimal(dataXEle.Attribute("Qty").Value)  && LoginUserOptions.DoNotAllowNegativeStock)
                                {
                                    msh.MessageBox(MessageType.Error, "Already Scanned or Qty exceeded.");
                                    return;
                                }
                            }
                            // Only the first match is updated. When DoNotAppendQtyWhileScanning is
                            // on, every scan goes to the new-line branch even if a matching line
                            // exists.
                            if (data != null && data.Count > 0 && !LoginUserOptions.DoNotAppendQtyWhileScanning)
                            {

                                if (dataXEle.Attribute("Qty") != null)
                                {
                                    // In edit mode the line's PendingRaisedQty is added to the
                                    // limit. For example, Qty 3 and pending 2 give a limit of 5. A
                                    // line at 5 plus `qtyNew` 1 makes 6, which is over 5, so the
                                    // scan is refused.
                                    decimal Qty= Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                                    if (editMode)
                                        Qty = Qty + data[0].PendingRaisedQty;
                                    // This exceed check applies only to serial-type products whose
                                    // type is neither 0, SM nor size, and only when negative stock
                                    // is forbidden.
                                    if ((!mstBase.IsSerialNoProduct.Equals(0)) && (!mstBase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeTypeForSMProd)))
                                       && (!mstBase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BarcodeTypeForSizeProd))) && data[0].Qty + qtyNew > Qty
                                           && LoginUserOptions.DoNotAllowNegativeStock)
                                    {
                                        msh.MessageBox(MessageType.Error, "Already Scanned or Qty exceeded.");
                                        return;
                                    }
                                }
                                if (LoginUserOptions.AllowSchemesAndIncentives)
                                {
                                    ApplySchemesAndIncentivesOnDiscNew(data[0]);
                                }
                                bool isPromoApply = false;
                                int promotype;
                                string productCode = string.Empty;
                                // The existing line is changed only when this call returns true.
                                // It also reports whether a promotion applied, its type and a
                                // product code. The free-product controls read below depend on it
                                // having run.
                                if (ApplySchemesAndOffersForFreeProducts(data[0].Product.Id, qtyNew, out isPromoApply, _viewModel._articlesData.Barcode, out productCode, data[0].Brand.Id, data[0].Category.Id, out promotype))
                                {
                                    // `isSchemeApply` is cleared before Qty and Balance change and
                                    // set to true again once they are updated.
                                    data[0].isSchemeApply = false;
                                    // A split scan adds `splitQty` rather than the single unit or
                                    // popup quantity.
                                    if (isSplit)
                                        data[0].Qty = data[0].Qty + splitQty;
                                    else
                                        data[0].Qty = data[0].Qty + qtyNew;
                                    // Balance is recomputed from the header's branch, location and
                                    // storage bin for this line's product.
                                    data[0].Balance = data[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id
                                     , _viewModel._headerData.StorageBin.Id, data[0].Product);
                                    // When the header bin is the edit bin, the line's
                                    // PendingRaisedQty is added to the balance. For example, a
                                    // stock balance of 4 with pending 2 shows 6.
                                    if (_viewModel._headerData.StorageBin.Id.Equals(_viewModel._headerData.EditBinId))
                                        data[0].Balance = data[0].Balance + data[0].PendingRaisedQty;
                                    data[0].isSchemeApply = true;
                                    // The index is taken after the update and passed back through
                                    // `indexOfRow`. It is also used to highlight and focus the
                                    // row.
                                    indexOfRow = _viewModel._bodyDataSource.IndexOf(data[0]);
                                    _viewModel._headerData.GetDiscRateUsingDiscStructureProperties();
                                    GetBorderRowFocus(indexOfRow);
                                    ShowingFocusOnRecentlyAddedProduct(indexOfRow);
                                    // Product-wise offers read the gift list from `freePrUC`.
                                    // Brand-wise and category-wise offers both read it from
                                    // `freePrBrandUC`. On this merge path every type adds the gift
                                    // quantity to GivenFreeQty.
                                    if (promotype == Convert.ToInt32(SchemeOffersPropertyTypes.ProductWise))
                                    {
                                        if (isPromoApply && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                        {
                                            data[0].GivenFreeQty += freePrUC._giftData.Qty;
                                            data[0].IsQtyProductWiseApply = true;
                                            FillingFreeProductsDataToBody(freePrUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.ProductWise));
                                        }
                                    }
                                    else if (promotype == Convert.ToInt32(SchemeOffersPropertyTypes.BrandWise))
                                    {
                                        if (isPromoApply && freePrBrandUC != null && freePrBrandUC._giftDataSource != null && freePrBrandUC._giftDataSource.Count > 0)
                                        {
                                            data[0].GivenFreeQty += freePrBrandUC._giftData.Qty;
                                            data[0].IsQtyBrandWiseApply = true;
                                            FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.BrandWise));
                                        }
                                    }
                                    else if (promotype == Convert.ToInt32(SchemeOffersPropertyTypes.CategoryWise))
                                    {
                                        if (isPromoApply && freePrBrandUC != null && freePrBrandUC._giftDataSource != null && freePrBrandUC._giftDataSource.Count > 0)
                                        {
                                            data[0].GivenFreeQty += freePrBrandUC._giftData.Qty;
                                            data[0].IsQtyCatgoryWiseApply = true;
                                            FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.CategoryWise));
                                        }
                                    }
                                    // The product code from the offer call is written to
                                    // Narration5 only when product-wise schemes are enabled and a
                                    // code came back.
                                    if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(productCode))
                                        data[0].Narration5 = productCode;

                                    // The scheme rate replaces the line rate once the accumulated
                                    // quantity reaches SchemeQty. For example, SchemeQty 3 and
                                    // SchemeDiscRate 90 leave the rate alone on the first two
                                    // scans and set it to 90 on the third. A SchemeQty of 0
                                    // applies it at once.
                                    if (SchemeRate > 0)
                                    {
                                        if (data[0].Qty >= schemeQty)
                                            data[0].Rate = SchemeRate;
                                    }
                                    data[0].SchemeQty = schemeQty;
                                    data[0].BSchemeDiscRate = SchemeRate;
                                    // The five scheme passes run in this fixed order on the
                                    // updated line. After them, `UpdateSummaryData` recomputes the
                                    // totals.
                                    _viewModel.ApplyDiscSchemes(data[0]);
                                    _viewModel.ApplyQtyBaseDiscSchemes(data[0]);
                                    _viewModel.ApplyComboSchemes(data[0]);
                                    _viewModel.ApplyLeastMRPDiscSchemes(data[0]);
                                    _viewModel.ApplyFixedRateDiscSchemes(data[0]);
                                    _viewModel.UpdateSummaryData();
                                }

                            }
                            else
                            {
                                // No line exists yet here, so the brand and category for the offer
                                // check come from the element. Each defaults to 0 when absent.
                                bool isPromoApply = false;
                                string productCode = string.Empty;
                                int promotype = 0;
                                long brandId=0, categoryId = 0; 
                                if(dataXEle.Attribute("BrandId") != null)
                                    brandId = Convert.ToInt64(dataXEle.Attribute("BrandId").Value);
                                if (dataXEle.Attribute("CategoryId") != null)
                                    categoryId = Convert.ToInt64(dataXEle.Attribute("CategoryId").Value);
                                if (ApplySchemesAndOffersForFreeProducts(product.Id, qtyNew, out isPromoApply, _viewModel._articlesData.Barcode, out productCode,brandId, categoryId, out  promotype))
                                {
                                    // The new line is built only when the offer call returns true.
                                    // Otherwise no line is added, but the free-quantity incentive
                                    // pass at the end still runs.
                                    AccountingPOSBodyData b = new AccountingPOSBodyData(_viewModel);
                                    b.isSchemeApply = false;
                                    b.Product = product;
                                    // `ProductGroup` stores the group name as text and reads
                                    // `Product.Group` without a null check.
                                    b.ProductGroup = b.Product.Group.Name;
                                    b.Unit = unit;
                                    b.Barcode = _viewModel._articlesData.Barcode;

                                    if (dataXEle.Attribute("ColorId") != null)
                                    {
                                        b.Color = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ColorId").Value, _viewModel.ColorList);
                                    }
                                    if (dataXEle.Attribute("SizeId") != null)
                                    {
                                        b.Size = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("SizeId").Value, _viewModel.SizeList);
                                    }
                                    if (dataXEle.Attribute("CF") != null)
                                    {
                                        b.CF = Convert.ToDecimal(dataXEle.Attribute("CF").Value);
                                    }

                                    // Quantity precedence is `splitQty` for a split scan, then a
                                    // SplitQty attribute, then the popup or single-unit quantity.
                                    if (isSplit)
                                    {
                                        b.Qty = splitQty;
                                    }
                                    else
                                    {
                                        if (dataXEle.Attribute("SplitQty") != null)
                                        {
                                            b.Qty = Convert.ToDecimal(dataXEle.Attribute("SplitQty").Value);
                                        }
                                        else
                                        {
                                            b.Qty = qtyNew;
                                            // With this option a product weight above 0 replaces
                                            // the scanned quantity, rounded to two places. For
                                            // example, a weight of 1.237 gives Qty 1.24.
                                            if(LoginUserOptions.FillProductWeightAsQtyOnBarcodeScanning)
                                            {
                                                if(mstBase.Weight>0)
                                                {
                                                    b.Qty = Convert.ToDecimal(mstBase.Weight.ToString("0.00"));
                                                }
                                            }
                                        }
                                    }
                                    // Barcode-wise rates take the Rate attribute as the purchase
                                    // rate. The selling rate is the MRP when FMIR is 1 and MRP is
                                    // above 0, otherwise SalesRate, otherwise the purchase rate.
                                    // For example, MRP 120 and SalesRate 100 give 120 under FMIR 1
                                    // and 100 otherwise.
                                    if (LoginUserOptions.EnableBarcodeWiseRates)
                                    {
                                        if (dataXEle.Attribute("Rate") != null)
                                            b.PurchaseRate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);

                                        decimal mrp = 0;
                                        if (_viewModel._summaryData.FMIR.Equals(1))
                                        { if (dataXEle.Attribute("MRP") != null)mrp = Convert.ToDecimal(dataXEle.Attribute("MRP").Value); }
                                       
                                        if(mrp>0)
                                            b.Rate = mrp;
                                        else
                                        {
                                            if (dataXEle.Attribute("SalesRate") != null)
                                            {
                                                b.Rate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                                            }
                                            else
                                            {
                                                b.Rate = b.PurchaseRate;
                                            }
                                        }


                                        if (dataXEle.Attribute("MRP") != null)
                                        {
                                            b.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                                        }
                                        // A rate still at 0 after those sources falls back to the
                                        // line's own rate, MRP and discount derivation for its
                                        // product and unit.
                                        if (b.Rate == 0)
                                        {
                                            b.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                        }
                                        if (dataXEle.Attribute("SDiscRate") != null)
                                        {
                                            b.DiscRate = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                                        }
                                    }
                                    // The remaining attributes are copied only when present, so
                                    // absent ones keep whatever the AccountingPOSBodyData
                                    // constructor set.
                                    if (dataXEle.Attribute("BrandId") != null)
                                        b.Brand = lh.GetCommonMstData(dataXEle.Attribute("BrandId").Value);
                                    if (dataXEle.Attribute("CategoryId") != null)
                                        b.Category = lh.GetCommonMstData(dataXEle.Attribute("CategoryId").Value);
                                    if (dataXEle.Attribute("SubCategoryId") != null)
                                        b.SubCategory = lh.GetCommonMstData(dataXEle.Attribute("SubCategoryId").Value);
                                    if (dataXEle.Attribute("TypeId") != null)
                                        b.Type = lh.GetCommonMstData(dataXEle.Attribute("TypeId").Value);
                                    if (dataXEle.Attribute("SubTypeId") != null)
                                        b.SubType = lh.GetCommonMstData(dataXEle.Attribute("SubTypeId").Value);
                                    if (dataXEle.Attribute("StyleId") != null)
                                        b.Style = lh.GetCommonMstData(dataXEle.Attribute("StyleId").Value);
                                    if (dataXEle.Attribute("VariantId") != null)
                                        b.Variant = lh.GetCommonMstData(dataXEle.Attribute("VariantId").Value);
                                    if (dataXEle.Attribute("ConsignmentNo") != null)
                                        b.ConsignmentNo = dataXEle.Attribute("ConsignmentNo").Value;
                                    if (dataXEle.Attribute("PartNo2") != null)
                                        b.PartNo2 = dataXEle.Attribute("PartNo2").Value;
                                    if (dataXEle.Attribute("RatioWithVAT") != null)
                                        b.RatioWithVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithVAT").Value);
                                    if (dataXEle.Attribute("RatioWithoutVAT") != null)
                                        b.RatioWithoutVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithoutVAT").Value);
                                    if (dataXEle.Attribute("SalesRate") != null)
                                    {
                                        b.SalesRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                                        b.SRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                                    }
                                    if (dataXEle.Attribute("MRP") != null)
                                        b.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                                    if (dataXEle.Attribute("PRate") != null)
                                        b.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);
                                    if (dataXEle.Attribute("MarginRate") != null)
                                        b.MarginPercentage = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);
                                    if (dataXEle.Attribute("SDiscRate") != null)
                                        b.SaleDiscPercentage = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                                    if (dataXEle.Attribute("CurrencyId") != null)
                                    {
                                        b.Currency = lh.GetCommonMstData(dataXEle.Attribute("CurrencyId").Value);
                                    }
                                    // A line without a currency takes the header currency, but
                                    // only when negative stock is allowed and SM is enabled.
                                    if (b.Currency.Id == 0 && !LoginUserOptions.DoNotAllowNegativeStock && LoginUserOptions.EnableSM)
                                    {
                                        b.Currency = _viewModel._headerData.Currency;
                                    }
                                    if (dataXEle.Attribute("ExchangeRate") != null)
                                    {
                                        b.ExchangeRate = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);
                                    }
                                    if (dataXEle.Attribute("ExpiryDate") != null)
                                    {
                                        b.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value);
                                        b.ExpiryDateString = b.ExpiryDate.ToString("yyyy-MM-dd");
                                    }
                                    if (dataXEle.Attribute("RackId") != null)
                                        b.Rack = lh.GetCommonMstData(dataXEle.Attribute("RackId").Value);
                                    if (dataXEle.Attribute("StyleNo") != null)
                                        b.StyleNo = dataXEle.Attribute("StyleNo").Value;
                                    if (dataXEle.Attribute("UPLUG") != null)
                                        b.UPLUG = Convert.ToInt32(dataXEle.Attribute("UPLUG").Value);
                                    // A complementary bill forces a 100 percent discount and
                                    // overrides any SDiscRate already set on the line.
                                    if (_viewModel._summaryData.IsComplementary == 1)
                                    {
                                        b.DiscRate = 100;
                                    }
                                    if (_viewModel._summaryData.FMIR == 1) b.RFM = 1;
                                    // The executive chosen in the articles area wins. The header
                                    // executive is used when neither that nor the line has one
                                    // with a positive Id.
                                    if (_viewModel._articlesData.Executive != null && _viewModel._articlesData.Executive.Id > 0)
                                        b.Executive = _viewModel._articlesData.Executive;
                                    if (b.Executive.Id == 0)
                                        b.Executive = _viewModel._headerData.Executive;
                                    b.SalesAccount = _viewModel._headerData.SalesAccount;
                                    if (LoginUserOptions.AllowSchemesAndIncentives)
                                    {
                                        ApplySchemesAndIncentivesOnDiscNew(b);
                                    }
                                    // The balance is computed after the incentive pass, from the
                                    // header's branch, location and storage bin.
                                    b.Balance = b.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id
                                        , _viewModel._headerData.StorageBin.Id, b.Product);
                                    if (SchemeRate > 0)
                                    {
                                        if (b.Qty >= schemeQty)
                                            b.Rate = SchemeRate;
                                    }
                                    b.SchemeQty = schemeQty;
                                    b.BSchemeDiscRate = SchemeRate;
                                    b.isSchemeApply = true;
                                    // The line is added to the grid before its index is read and
                                    // the header discount structure is applied. Free-product lines
                                    // and scheme passes come after it exists in the grid.
                                    _viewModel._bodyDataSource.Add(b);
                                    _viewModel._headerData.GetDiscRateUsingDiscStructureProperties();
                                    indexOfRow = _viewModel._bodyDataSource.IndexOf(b);

                                    GetBorderRowFocus(indexOfRow);
                                    ShowingFocusOnRecentlyAddedProduct(indexOfRow);
                                    // On a new line the product-wise gift quantity is assigned,
                                    // while brand-wise and category-wise gifts are added to the
                                    // constructor's GivenFreeQty.
                                    if (promotype == Convert.ToInt32(SchemeOffersPropertyTypes.ProductWise))
                                    {
                                        if (isPromoApply && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                        {
                                            b.GivenFreeQty = freePrUC._giftData.Qty;
                                            b.IsQtyProductWiseApply = true;
                                            FillingFreeProductsDataToBody(freePrUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.ProductWise));
                                        }
                                    }
                                    else if (promotype == Convert.ToInt32(SchemeOffersPropertyTypes.BrandWise))
                                    {
                                        if (isPromoApply && freePrBrandUC != null && freePrBrandUC._giftDataSource != null && freePrBrandUC._giftDataSource.Count > 0)
                                        {
                                            b.GivenFreeQty += freePrBrandUC._giftData.Qty;
                                            b.IsQtyBrandWiseApply = true;
                                            FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.BrandWise));
                                        }
                                    }
                                    else if (promotype == Convert.ToInt32(SchemeOffersPropertyTypes.CategoryWise))
                                    {
                                        if (isPromoApply && freePrBrandUC != null && freePrBrandUC._giftDataSource != null && freePrBrandUC._giftDataSource.Count > 0)
                                        {
                                            b.GivenFreeQty += freePrBrandUC._giftData.Qty;
                                            b.IsQtyCatgoryWiseApply = true;
                                            FillingFreeProductsDataToBody(freePrBrandUC._giftDataSource, Convert.ToInt32(SchemeOffersPropertyTypes.CategoryWise));
                                        }
                                    }
                                    if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(productCode))
                                        b.Narration5 = productCode;

                                    // These are the same scheme passes, in the same order, as on
                                    // the merge path. They are applied to the new line before the
                                    // summary totals are recomputed.
                                    _viewModel.ApplyDiscSchemes(b);
                                    _viewModel.ApplyQtyBaseDiscSchemes(b);
                                    _viewModel.ApplyComboSchemes(b);
                                    _viewModel.ApplyLeastMRPDiscSchemes(b);
                                    _viewModel.ApplyFixedRateDiscSchemes(b);
                                    _viewModel.UpdateSummaryData();
                                }
                                // The free-quantity incentive pass runs for the product whether or
                                // not the offer call let a line be added.
                                if (LoginUserOptions.AllowSchemesAndIncentives)
                                {
                                    ApplySchemesAndIncentivesOnFreeQtyNew(product);
                                }
                            }
                        }
                        else
                        {
                            // Reached when the expiry check for the product rejects the element's
                            // stock. No line is added or changed.
                            msh.MessageBox(MessageType.Error, "Expired products should not be allowed.");
                        }
                    }
                    else
                    {
                        // Reached when the articles area lacks values its user-defined rules
                        // require. The scan is dropped and only the reset below runs.
                        msh.MessageBox(MessageType.Error, "Please enter the required fields in Articles.");
                       
                    }


                }
            }
            // The barcode and combo selection are cleared after normal completion and after every
            // message path, so the next scan starts empty.
            _viewModel._articlesData.Barcode = string.Empty;
            comboItems.SelectedIndex = -1;
        }


       
        /// <summary>
        /// Shows the quantity popup until it gets a value above 0 that is within balance, or any
        /// value above 0 when negative stock is allowed. Each invalid entry reopens the popup
        /// recursively. Cancel returns 0, which callers treat as abort. A non-numeric entry also
        /// reopens the popup.
        /// </summary>
        private decimal QtyWindowForTonBarcodes(decimal balance, decimal qty)
        {
            // `balance` limits the accepted entry, and `qty` is passed to the window unchanged on
            // every retry. The window's OKClicked flag is read right after construction.
            CustomUpdationWindow _q = new CustomUpdationWindow(balance, qty, 1);
            if (_q._cwin.OKClicked)
            {

                decimal enteredQty;
                // For example, with balance 5, an entry of 6 is refused when negative stock is
                // forbidden and accepted when it is allowed. Entries of 0 or below are always
                // refused.
                if (decimal.TryParse(_q.txtQty.Text, out enteredQty) && enteredQty > 0 && (enteredQty <= balance || LoginUserOptions.DoNotAllowNegativeStock == false))
                {
                    // The text is converted a second time here, giving the same value that
                    // TryParse produced above.
                    return Convert.ToDecimal(_q.txtQty.Text);
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Qty should be greater than zero and should be less than or equal to Avail Qty.");
                    // Each retry adds a call frame, and the value of the last successful or
                    // cancelled popup is what returns through every level.
                    return QtyWindowForTonBarcodes(balance, qty);
                }
            }
            return 0;
        }
    }
}
