/*
 * Turns a scanned barcode's XML data into point-of-sale grid rows. It resolves the product and
 * unit from the element's attributes and looks for an existing body row with matching attributes.
 * It then either adds to that row's quantity or builds a new row with rates, classifications,
 * currency, expiry and scheme values, and refreshes the header product fields, grid selection,
 * focus and summary totals. GetBorderRowFocus and ShowingFocusOnRecentlyAddedProduct highlight the
 * affected row and send focus back to the barcode box. The items combo handlers load and filter
 * products, limited to the group IDs held by the first CustomLabel in spItems when one is present.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using PrivoLia;
using BrivaVio;
using FensaLia;
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using FenlaTra;
using System.Xml.Linq;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class AccRetailPOSUC : UserControl
    {
        /// <summary>
        /// dataXEle carries the scanned item's attributes. indexOfRow is written only when a row is
        /// updated or added, so on every other path the caller's value stays as it was. splitQty is
        /// used only when isSplit is true, and it replaces the usual increment of 1.
        /// </summary>
        void FillingValuesOfTheEnteredBarcodeByScan(XElement dataXEle, ref int indexOfRow, decimal splitQty, bool isSplit)
        {
            if (dataXEle != null)
            {
                // With EnableSM on, the header barcode comes from the element. Both the row
                // matching and new rows below use _headerData.Barcode, so when the option is off
                // they use whatever barcode the header already holds.
                if (LoginUserOptions.EnableSM == true)
                {
                    if (dataXEle.Attribute("Barcode") != null)
                    {
                        this._viewModel._headerData.Barcode = dataXEle.Attribute("Barcode").Value;
                    }
                }
                // The Id > 0 check further down decides whether anything is processed. If neither
                // product attribute gives a valid match, the method skips straight to clearing the
                // barcode box and shows no message.
                CommonMstData product = new CommonMstData();
                if (dataXEle.Attribute("ProductId") != null)
                {
                    CommonMstData p = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    product = lh.ValidateWithGivenIdAndList(p, this._viewModel.ProductList);
                }
                // When both ProductId and Product are present, the name lookup runs second and its
                // result replaces the one found by Id.
                if (dataXEle.Attribute("Product") != null)
                {
                    CommonMstData s = lh.GetMasterDataFromDataBaseUsingName(dataXEle.Attribute("Product").Value, Convert.ToInt32(MstTypeId.Products));
                    product = lh.ValidateWithGivenIdAndList(s, this._viewModel.ProductList);
                }
                // Both scheme values default to 0, and with a rate of 0 the scheme rate override
                // below never applies. For example, with SchemeQty 3 and SchemeDiscRate 90, a row
                // at Qty 2 keeps its rate, and the scan that brings it to Qty 3 sets Rate to 90.
                decimal schemeQty = 0;
                decimal schemeDisRate = 0;
                if (dataXEle.Attribute("SchemeQty") != null)
                    schemeQty = Convert.ToDecimal(dataXEle.Attribute("SchemeQty").Value);
                if (dataXEle.Attribute("SchemeDiscRate") != null)
                    schemeDisRate = Convert.ToDecimal(dataXEle.Attribute("SchemeDiscRate").Value);
                if (product != null && product.Id > 0)
                {

                    // When DoNotAllowExpiryStockNew returns false, the else branch shows the
                    // expired-product message and no row is touched.
                    if (this._viewModel.DoNotAllowExpiryStockNew(product.Id, dataXEle))
                    {
                        CommonMstData unit = new CommonMstData();
                        // The unit comes from UnitId first, and then from the Unit name, which
                        // wins when both are present. If neither resolves to an Id, the product's
                        // base unit from GetMstBaseUnitDataByGivenId is used.
                        if (dataXEle.Attribute("UnitId") != null)
                            unit = lh.GetCommonMstData(dataXEle.Attribute("UnitId").Value);
                        if (dataXEle.Attribute("Unit") != null)
                            unit = lh.GetCommonMstDataByMstName(dataXEle.Attribute("Unit").Value);
                        MstBaseUnitData mstUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                        if (unit.Id == 0)
                        {
                            unit = mstUnitData.BaseUnit;
                        }
                        List<AccountingPOSBodyDataNew> tempData = new List<AccountingPOSBodyDataNew>();
                        // Chooses how an existing row is matched. The full attribute match is used
                        // only when the product's IsSerialNoProduct is neither InternalCode nor
                        // MultipleBarcodes and the call is not a split. Otherwise a row only has
                        // to agree on product, unit, barcode text, color and size.
                        if (!mstUnitData.IsSerialNoProduct.Equals((long)(BarcodeTypeId.InternalCode)) && !mstUnitData.IsSerialNoProduct.Equals((long)(BarcodeTypeId.MultipleBarcodes)) && !isSplit)
                        {
                            // Under the SM, garments or footwear options, a row must also agree on
                            // MRP, purchase and sales rates, expiry day (time ignored), margin,
                            // sale discount, rack, style number and UPLUG. Barcode and style
                            // number are compared case-insensitively.
                            if (LoginUserOptions.EnableSM == true || LoginUserOptions.EnableGarments == true || LoginUserOptions.EnableFootwear == true)
                            {
                                tempData = this._viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id)
                                    && x.Unit.Id.Equals(unit.Id)
                                    && x.Barcode.ToLower().Equals(this._viewModel._headerData.Barcode.ToLower())
                                    && x.Color.Id.Equals(Convert.ToInt64(dataXEle.Attribute("ColorId").Value))
                                    && x.Size.Id.Equals(Convert.ToInt64(dataXEle.Attribute("SizeId").Value))
                                    && x.MRP.Equals(Convert.ToDecimal(dataXEle.Attribute("MRP").Value))
                                    && x.PRate.Equals(Convert.ToDecimal(dataXEle.Attribute("PRate").Value))
                                    && x.SalesRate.Equals(Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value))
                                    && x.ExpiryDate.Date.Equals(Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value).Date)
                                    && x.MarginPercentage.Equals(Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value))
                                    && x.SaleDiscPercentage.Equals(Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value))
                                    && x.Rack.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RackId").Value))
                                    && x.StyleNo.ToLower().Equals(dataXEle.Attribute("StyleNo").Value.ToLower())
                                    && x.UPLUG.Equals(Convert.ToInt32(dataXEle.Attribute("UPLUG").Value))).ToList();
                            }
                            else
                            {
                                // Here the attributes are cast to string before conversion. A
                                // missing ColorId, SizeId, RackId or UPLUG converts to 0 and so
                                // matches rows whose Id or value is 0. A null style number on
                                // either side is treated as empty.
                                tempData = this._viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id)
                                    && x.Unit.Id.Equals(unit.Id)
                                    && x.Barcode.ToLower().Equals(this._viewModel._headerData.Barcode.ToLower())
                                    && x.Color.Id.Equals(Convert.ToInt64((string)dataXEle.Attribute("ColorId")))
                                    && x.Size.Id.Equals(Convert.ToInt64((string)dataXEle.Attribute("SizeId")))
                                    && x.Rack.Id.Equals(Convert.ToInt64((string)dataXEle.Attribute("RackId")))
                                    && (x.StyleNo ?? string.Empty).ToLower().Equals(((string)dataXEle.Attribute("StyleNo") ?? string.Empty).ToLower())
                                    && x.UPLUG.Equals(Convert.ToInt32((string)dataXEle.Attribute("UPLUG")))).ToList();
                            }
                        }
                        else
                        {
                            // This path compares against the text currently in txtBarcode rather
                            // than the header barcode.
                            tempData = this._viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(product.Id)
                                && x.Unit.Id.Equals(unit.Id)
                                && x.Barcode.ToLower().Equals(txtBarcode.Text.ToString().ToLower())
                                && x.Color.Id.Equals(Convert.ToInt64(dataXEle.Attribute("ColorId").Value))
                                && x.Size.Id.Equals(Convert.ToInt64(dataXEle.Attribute("SizeId").Value))).ToList();
                        }

                        // With schemes enabled, a non-serial-type product whose matched row
                        // already holds at least the element's Qty is rejected. For example, Qty
                        // attribute 5 with row Qty 5 is blocked. The return skips the barcode-box
                        // clearing at the end.
                        if (LoginUserOptions.EnableSchemes)
                        {
                            if (tempData != null && tempData.Count > 0)
                            {
                                if (dataXEle.Attribute("Qty") != null)
                                {
                                    if (!mstUnitData.IsSerialNoProduct.Equals((long)(BarcodeTypeId.InternalCode)) && !mstUnitData.IsSerialNoProduct.Equals((long)(BarcodeTypeId.MultipleBarcodes)) && tempData[0].Qty >= Convert.ToDecimal(dataXEle.Attribute("Qty").Value))
                                    {
                                        msh.MessageBox(MessageType.Normal, "Already Scanned or Qty exceeded.");
                                        return;
                                    }
                                }
                            }
                        }
                        // DoNotAppendQtyWhileScanning sends every scan to the new-row branch, even
                        // when a matching row exists, so each scan adds its own row.
                        if (tempData != null && tempData.Count > 0 && !LoginUserOptions.DoNotAppendQtyWhileScanning)
                        {
                            if (dataXEle.Attribute("Qty") != null)
                            {
                                // The available-quantity check applies only when IsSerialNoProduct
                                // is nonzero and not one of the two excluded barcode types. With
                                // row Qty 4, a Qty attribute of 4 blocks the scan (4 + 1 > 4),
                                // while 5 allows it. This return also leaves the barcode box
                                // unchanged.
                                if (!mstUnitData.IsSerialNoProduct.Equals(0) && !mstUnitData.IsSerialNoProduct.Equals((long)(BarcodeTypeId.InternalCode)) && !mstUnitData.IsSerialNoProduct.Equals((long)(BarcodeTypeId.MultipleBarcodes)) && tempData[0].Qty + 1 > Convert.ToDecimal(dataXEle.Attribute("Qty").Value))
                                {
                                    msh.MessageBox(MessageType.Normal, "Already Scanned or Qty exceeded.");
                                    return;
                                }
                            }
                            bool isFreeProductApplicable = false;
                            string schemeName = string.Empty;
                            // The scheme check is made for a quantity of 1. If it returns false,
                            // the row is not changed and the summary is not updated, but the
                            // barcode box is still cleared. The out values drive the free-product
                            // and scheme-name steps below.
                            if (ApplySchemesAndOffersForFreeProducts(tempData[0].Product.Id, 1, out isFreeProductApplicable, this._viewModel._headerData.Barcode, out schemeName))
                            {
                                if (isSplit)
                                    tempData[0].Qty = tempData[0].Qty + splitQty;
                                else
                                {
                                    tempData[0].Qty = tempData[0].Qty + 1;
                                }
                                // The balance is recomputed for the header's branch, location and
                                // storage bin. When that bin equals EditBinId, the row's
                                // PendingRaisedQty is added on top.
                                tempData[0].Balance = tempData[0].GetBarcodeProductBalanceByBranchAndLocation(this._viewModel._headerData.Branch.Id, this._viewModel._headerData.Location.Id, this._viewModel._headerData.StorageBin.Id, tempData[0].Product);
                                if (this._viewModel._headerData.StorageBin.Id.Equals(this._viewModel._headerData.EditBinId))
                                    tempData[0].Balance = tempData[0].Balance + tempData[0].PendingRaisedQty;
                                // This index is found after the quantity change and is used for
                                // both row selection and cell focus.
                                indexOfRow = this._viewModel._bodyDataSource.IndexOf(tempData[0]);
                                // The header mirrors the row's rate, net and product before the
                                // discount structure is recalculated, and that recalculation reads
                                // the header product just set.
                                this._viewModel._headerData.ProductRate = tempData[0].Rate;
                                this._viewModel._headerData.ProductNet = tempData[0].Net;
                                this._viewModel._headerData.Product = tempData[0].Product;
                                this._viewModel._headerData.GetDiscRateUsingDiscStructureProperties();
                                this.GetBorderRowFocus(indexOfRow);
                                this.ShowingFocusOnRecentlyAddedProduct(indexOfRow);
                                // Free goods are handled only when the scheme check flagged them
                                // and freePrUC holds gift rows. GivenFreeQty is increased by the
                                // gift quantity before the gift rows are written to the body.
                                if (isFreeProductApplicable && this.freePrUC != null && this.freePrUC._giftDataSource != null && this.freePrUC._giftDataSource.Count > 0)
                                {
                                    tempData[0].GivenFreeQty += freePrUC._giftData.Qty;
                                    this.FillingFreeProductsDataToBody();
                                }
                                if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(schemeName))
                                    tempData[0].Narration5 = schemeName;
                                // The scheme rate test uses the updated quantity. SchemeQty and
                                // BSchemeDiscRate are stored even when they are 0.
                                if (schemeDisRate > 0 && tempData[0].Qty >= schemeQty)
                                    tempData[0].Rate = schemeDisRate;
                                tempData[0].SchemeQty = schemeQty;
                                tempData[0].BSchemeDiscRate = schemeDisRate;
                                this.ApplyDiscSchemes(tempData[0]);
                                this.ApplyComboSchemes(tempData[0]);
                                // The summary is recalculated last, after the discount and combo
                                // scheme calls have adjusted the row.
                                this._viewModel.UpdateSummaryData();
                            }

                        }
                        else
                        {
                            bool isFreeProductApplicable = false;
                            string schemeName = string.Empty;
                            // The new-row branch runs the same scheme check, keyed on the resolved
                            // product instead of an existing row's product.
                            if (ApplySchemesAndOffersForFreeProducts(product.Id, 1, out isFreeProductApplicable, this._viewModel._headerData.Barcode, out schemeName))
                            {
                                // The new row is built against the view model, and its group name
                                // is taken from the product's group.
                                AccountingPOSBodyDataNew list = new AccountingPOSBodyDataNew(_viewModel);
                                list.Product = product;
                                list.ProductGroup = list.Product.Group.Name;
                                list.Unit = unit;
                                list.Barcode = this._viewModel._headerData.Barcode;
                                if (dataXEle.Attribute("ColorId") != null)
                                {
                                    // Color and size are resolved against the view model's own
                                    // lists, not by a separate lookup.
                                    list.Color = this.lh.GetCommonMstDataByGivenList(dataXEle.Attribute("ColorId").Value, this._viewModel.ColorList);
                                }
                                if (dataXEle.Attribute("SizeId") != null)
                                {
                                    list.Size = this.lh.GetCommonMstDataByGivenList(dataXEle.Attribute("SizeId").Value, this._viewModel.SizeList);
                                }
                                if (dataXEle.Attribute("CF") != null)
                                {
                                    list.CF = Convert.ToDecimal(dataXEle.Attribute("CF").Value);
                                }
                                // Quantity is chosen in this order: the split quantity, then the
                                // SplitQty attribute, then 1. Only in the last case is the Qty
                                // attribute kept as AvailableQty.
                                if (isSplit)
                                {
                                    list.Qty = splitQty;
                                }
                                else if (dataXEle.Attribute("SplitQty") != null)
                                {
                                    list.Qty = Convert.ToDecimal(dataXEle.Attribute("SplitQty").Value);
                                }
                                else
                                {
                                    if (dataXEle.Attribute("Qty") != null)
                                        list.AvailableQty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                                    list.Qty = 1;
                                    if (LoginUserOptions.FillProductWeightAsQtyOnBarcodeScanning == true)
                                    {
                                        if (mstUnitData.Weight > 0)
                                        {
                                            // The weight is rounded to two decimals through a
                                            // string round trip. For example, a weight of 1.256
                                            // becomes "1.26" and then a quantity of 1.26.
                                            list.Qty = Convert.ToDecimal(mstUnitData.Weight.ToString("0.00"));
                                        }
                                    }
                                }
                                // With barcode-wise rates on, the Rate attribute becomes the
                                // purchase rate. The selling rate is MRP when FMIR equals 1 and
                                // MRP is above 0, otherwise SalesRate, otherwise the purchase
                                // rate. For example, with MRP 120 and SalesRate 100, FMIR 1 gives
                                // 120 and any other FMIR gives 100.
                                if (LoginUserOptions.EnableBarcodeWiseRates == true)
                                {
                                    if (dataXEle.Attribute("Rate") != null)
                                        list.PurchaseRate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);

                                    decimal rate = 0;
                                    if (this._viewModel._summaryData.FMIR.Equals(1))
                                    {
                                        if (dataXEle.Attribute("MRP") != null)
                                            rate = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                                    }

                                    if (rate > 0)
                                        list.Rate = rate;
                                    else if (dataXEle.Attribute("SalesRate") != null)
                                    {
                                        list.Rate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                                    }
                                    else
                                    {
                                        list.Rate = list.PurchaseRate;
                                    }
                                    if (dataXEle.Attribute("MRP") != null)
                                    {
                                        list.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                                    }
                                    // Only a rate still at 0 falls back to
                                    // SetRateMRPAndDiscRateByChangeOfProductOrUnit. The SDiscRate
                                    // assignment after it takes precedence over any discount set
                                    // by that call.
                                    if (list.Rate == 0)
                                    {
                                        list.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                    }
                                    if (dataXEle.Attribute("SDiscRate") != null)
                                    {
                                        list.DiscRate = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                                    }
                                }

                                // Each classification is looked up by its Id only when the
                                // attribute is present, so absent attributes leave the new row's
                                // own values.
                                if (dataXEle.Attribute("BrandId") != null)
                                    list.Brand = lh.GetCommonMstData(dataXEle.Attribute("BrandId").Value);
                                if (dataXEle.Attribute("CategoryId") != null)
                                    list.Category = lh.GetCommonMstData(dataXEle.Attribute("CategoryId").Value);
                                if (dataXEle.Attribute("SubCategoryId") != null)
                                    list.SubCategory = lh.GetCommonMstData(dataXEle.Attribute("SubCategoryId").Value);
                                if (dataXEle.Attribute("TypeId") != null)
                                    list.Type = lh.GetCommonMstData(dataXEle.Attribute("TypeId").Value);
                                if (dataXEle.Attribute("SubTypeId") != null)
                                    list.SubType = lh.GetCommonMstData(dataXEle.Attribute("SubTypeId").Value);
                                if (dataXEle.Attribute("StyleId") != null)
                                    list.Style = lh.GetCommonMstData(dataXEle.Attribute("StyleId").Value);
                                if (dataXEle.Attribute("VariantId") != null)
                                    list.Variant = lh.GetCommonMstData(dataXEle.Attribute("VariantId").Value);
                                if (dataXEle.Attribute("ConsignmentNo") != null)
                                    list.ConsignmentNo = dataXEle.Attribute("ConsignmentNo").Value;
                                if (dataXEle.Attribute("PartNo2") != null)
                                    list.PartNo2 = dataXEle.Attribute("PartNo2").Value;
                                if (dataXEle.Attribute("RatioWithVAT") != null)
                                    list.RatioWithVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithVAT").Value);
                                if (dataXEle.Attribute("RatioWithoutVAT") != null)
                                    list.RatioWithoutVAT = Convert.ToDecimal(dataXEle.Attribute("RatioWithoutVAT").Value);
                                // These assignments run whatever the rate options are. They fill
                                // the same fields that the SM, garments and footwear matching
                                // compares against, so the next scan of the same item can find
                                // this row.
                                if (dataXEle.Attribute("SalesRate") != null)
                                {
                                    list.SalesRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                                    list.SRate = Convert.ToDecimal(dataXEle.Attribute("SalesRate").Value);
                                }
                                if (dataXEle.Attribute("MRP") != null)
                                    list.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                                if (dataXEle.Attribute("PRate") != null)
                                    list.PRate = Convert.ToDecimal(dataXEle.Attribute("PRate").Value);
                                if (dataXEle.Attribute("MarginRate") != null)
                                    list.MarginPercentage = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);
                                if (dataXEle.Attribute("SDiscRate") != null)
                                    list.SaleDiscPercentage = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);

                                if (dataXEle.Attribute("CurrencyId") != null)
                                {
                                    list.Currency = lh.GetCommonMstData(dataXEle.Attribute("CurrencyId").Value);
                                }
                                // A currency still at Id 0 takes the header currency only when
                                // negative stock is allowed and EnableSM is on. Otherwise it stays
                                // as it is.
                                if (list.Currency.Id == 0)
                                {
                                    if (!LoginUserOptions.DoNotAllowNegativeStock && LoginUserOptions.EnableSM)
                                    {
                                        list.Currency = this._viewModel._headerData.Currency;
                                    }
                                }
                                if (dataXEle.Attribute("ExchangeRate") != null)
                                {
                                    list.ExchangeRate = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);
                                }
                                if (dataXEle.Attribute("ExpiryDate") != null)
                                {
                                    // The expiry date is also kept as a yyyy-MM-dd string
                                    // alongside the DateTime value.
                                    list.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("ExpiryDate").Value);
                                    list.ExpiryDateString = list.ExpiryDate.ToString("yyyy-MM-dd");
                                }
                                if (dataXEle.Attribute("RackId") != null)
                                    list.Rack = lh.GetCommonMstData(dataXEle.Attribute("RackId").Value);
                                if (dataXEle.Attribute("StyleNo") != null)
                                    list.StyleNo = dataXEle.Attribute("StyleNo").Value;
                                if (dataXEle.Attribute("UPLUG") != null)
                                    list.UPLUG = Convert.ToInt32(dataXEle.Attribute("UPLUG").Value);
                                // A complementary bill forces a 100 percent discount, which
                                // overrides any SDiscRate set above.
                                if (this._viewModel._summaryData.IsComplementary == 1)
                                {
                                    list.DiscRate = 100;
                                }
                                if (this._viewModel._summaryData.FMIR == 1)
                                    list.RFM = 1;
                                // The executive defaults to the header's executive only when the
                                // row has none. The sales account is always taken from the header.
                                if (list.Executive.Id == 0)
                                    list.Executive = this._viewModel._headerData.Executive;
                                list.SalesAccount = this._viewModel._headerData.SalesAccount;
                                list.Balance = list.GetBarcodeProductBalanceByBranchAndLocation(this._viewModel._headerData.Branch.Id, this._viewModel._headerData.Location.Id, this._viewModel._headerData.StorageBin.Id, list.Product);
                                // With a new row at Qty 1, a SchemeQty of 0 or 1 applies the
                                // scheme rate at once. A SchemeQty of 2 waits until a later scan
                                // adds to this row.
                                if (schemeDisRate > 0 && list.Qty >= schemeQty)
                                    list.Rate = schemeDisRate;
                                list.SchemeQty = schemeQty;
                                list.BSchemeDiscRate = schemeDisRate;
                                // The header product fields are set before the row is added. The
                                // index is looked up only after the Add, because that is when the
                                // row has a position in the list.
                                this._viewModel._headerData.ProductRate = list.Rate;
                                this._viewModel._headerData.ProductNet = list.Net;
                                this._viewModel._headerData.Product = list.Product;
                                this._viewModel._bodyDataSource.Add(list);
                                this._viewModel._headerData.GetDiscRateUsingDiscStructureProperties();
                                indexOfRow = this._viewModel._bodyDataSource.IndexOf(list);
                                this.GetBorderRowFocus(indexOfRow);
                                this.ShowingFocusOnRecentlyAddedProduct(indexOfRow);
                                // As in the update branch, gift rows are written only when the
                                // scheme check flagged free products and freePrUC has gift data.
                                if (isFreeProductApplicable && this.freePrUC != null && this.freePrUC._giftDataSource != null && this.freePrUC._giftDataSource.Count > 0)
                                    this.FillingFreeProductsDataToBody();
                                if (LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(schemeName))
                                    list.Narration5 = schemeName;
                                this.ApplyDiscSchemes(list);
                                this.ApplyComboSchemes(list);
                                this._viewModel.UpdateSummaryData();
                            }
                        }
                    }
                    else
                    {
                        // After this message the method still goes on to clear the barcode box.
                        msh.MessageBox(MessageType.Normal, "Expired products should not be allowed.");
                    }
                }
            }
            // Reached on every path except the two "Already Scanned or Qty exceeded" returns,
            // which leave the scanned text in place.
            txtBarcode.Text = string.Empty;
        }
     

        /// <summary>
        /// Marks only the row at index as selected in dgBody and deselects every other row that
        /// DataGridHelper.GetRow returns. Rows for which it returns null are skipped. A negative
        /// index deselects all of those rows.
        /// </summary>
        void GetBorderRowFocus(int index)
        {
            #region Second Approach Code
            if (this._viewModel._bodyDataSource != null && this._viewModel._bodyDataSource.Count > 0)
            {
                int rowIndx = index;
                if (rowIndx >= 0 && this.dgBody.ItemsSource != null)
                {
                    DataGridRow nextRow = DataGridHelper.GetRow(this.dgBody, rowIndx);
                    if (nextRow != null)
                    {

                        nextRow.IsSelected = true;
                    }
                }

                foreach (AccountingPOSBodyDataNew item in this._viewModel._bodyDataSource)
                {
                    // Each row's position comes from IndexOf on the body list, so grid rows are
                    // matched to items by their list order.
                    if (!(this._viewModel._bodyDataSource.IndexOf(item) == rowIndx))
                    {
                        DataGridRow nextRow = DataGridHelper.GetRow(this.dgBody, this._viewModel._bodyDataSource.IndexOf(item));
                        if (nextRow != null)
                        {
                            nextRow.IsSelected = false;
                        }
                    }
                }
            }
            #endregion Second Approach Code

        }
        /// <summary>
        /// Moves keyboard focus to a cell of the row at index and scrolls it into view, then
        /// returns focus to the barcode box so the next scan lands there. Any exception is caught
        /// and ignored, so a focus failure never interrupts scan processing.
        /// </summary>
        void ShowingFocusOnRecentlyAddedProduct(int index)
        {
            try
            {
                if (this.dgBody != null)
                {
                    UserControl uc = new UserControl();
                    int columnIndx = 0;
                    DataGridColumn column = this.dgBody.Columns[0];
                    // Looks for the first visible read-only column. If none is found, the loop
                    // ends with columnIndx equal to the column count, and that index is passed to
                    // GetCell.
                    for (columnIndx = 0; columnIndx < this.dgBody.Columns.Count; columnIndx++)
                    {
                        column = this.dgBody.Columns[columnIndx];
                        if (column != null && column.Visibility.Equals(Visibility.Visible) && column.IsReadOnly)
                        {
                            break;
                        }
                    }
                    int rowIndx = index;
                    DataGridCell lastCell = DataGridHelper.GetCell(this.dgBody, rowIndx, columnIndx);
                    if (lastCell != null)
                    {
                        lastCell.Focus();
                        if (this.dgBody.CurrentItem != null)
                        {
                            if (this.dgBody.CurrentColumn != null)
                            {
                                // The outer scroll viewer is set to offset 1 before the grid
                                // scrolls its current item and column into view.
                                this.svDataGrid.ScrollToVerticalOffset(1);
                                this.dgBody.ScrollIntoView(this.dgBody.CurrentItem, this.dgBody.CurrentColumn);
                            }
                        }
                    }
                    // Focus returns to the barcode box whether or not a cell was found, as long as
                    // the grid exists.
                    this.txtBarcode.Focus();
                }
            }
            catch
            {
            }
        }

        #region Events
        /// <summary>
        /// Fills the items combo when it loads, using the same parent-group rule as the key
        /// handlers.
        /// </summary>
        private void comboItems_Loaded(object sender, RoutedEventArgs e)
        {
            this.LoadedForItemsComboBox();
        }
        /// <summary>
        /// When parent group IDs exist, products are fetched under those parents with the "%" name
        /// pattern. Otherwise the top 50 products are stored in ItemsList, which the key handlers
        /// below then reuse as their source list.
        /// </summary>
        private void LoadedForItemsComboBox()
        {
            List<CommonMstData> list = new List<CommonMstData>();
            List<long> ParentIds = this.GetParentIdListForItems();
            if (ParentIds != null && ParentIds.Count > 0)
            {
                List<int> mstIds = new List<int>();
                mstIds.Add(Convert.ToInt32(MstTypeId.Products));
                list = this.lh.GetCommonMasterListByParentIdInCommonMstDataFormat(mstIds, MasterType.Products, "%", ParentIds);
            }
            else
            {
                this._viewModel.ItemsList = this.lh.GetTop50MastersFromDataBase(MstTypeId.Products, MasterType.Normal);
                list = this._viewModel.ItemsList;
            }
            this.comboItems.ItemsSource = list;
        }
        /// <summary>
        /// Key-up handling is delegated with no group filter.
        /// </summary>
        private void comboItems_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            this.ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        /// <summary>
        /// Chooses the same source as the load step: the parent-group query when IDs exist,
        /// otherwise the cached ItemsList with parent 0.
        /// </summary>
        private void comboItems_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            List<long> ParentIds = this.GetParentIdListForItems();
            if (ParentIds != null && ParentIds.Count > 0)
            {
                this.ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Products, sender as ComboBox, e, MasterType.Products, ParentIds);
            }
            else
            {
                this.ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Products, sender as ComboBox, e, this._viewModel.ItemsList, MasterType.Normal, 0);
            }
        }
        /// <summary>
        /// Typed text is routed the same way as key-down, so filtering stays consistent with the
        /// list loaded into the combo.
        /// </summary>
        private void comboItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<long> ParentIds = this.GetParentIdListForItems();
            if (ParentIds != null && ParentIds.Count > 0)
            {
                this.ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Products, sender as ComboBox, e, MasterType.Products, ParentIds);
            }
            else
            {
                this.ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Products, sender as ComboBox, e, this._viewModel.ItemsList, MasterType.Normal, 0);
            }
        }
        /// <summary>
        /// Reads the comma-separated GroupId of the first CustomLabel in spItems and returns it as
        /// a list of longs, for example "12,15" gives [12, 15]. With no label, or an empty GroupId,
        /// it returns an empty list, which sends callers to the unfiltered path.
        /// </summary>
        private List<long> GetParentIdListForItems()
        {
            List<long> ParentIds = new List<long>();
            string GroupIdsfromLabels = string.Empty;
            List<CustomLabel> labelList = this.spItems.Children.OfType<CustomLabel>().ToList();
            if (labelList != null && labelList.Count > 0)
                GroupIdsfromLabels = labelList[0].GroupId;
            if (!string.IsNullOrEmpty(GroupIdsfromLabels))
            {
                string[] str = GroupIdsfromLabels.Split(',');
                if (str != null && str.Count() > 0)
                {
                    foreach (string s in str)
                    {
                        // Each piece must parse as an Int64. Convert.ToInt64 throws
                        // FormatException for text that does not.
                        ParentIds.Add(Convert.ToInt64(s));
                    }
                }
            }
            return ParentIds;
        }
        #endregion //End Of Events
              
    }
}
