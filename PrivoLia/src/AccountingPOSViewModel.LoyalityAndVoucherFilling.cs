/*
 * Loads a saved transaction's XML into the POS view model, filling its row collections (credit
 * vouchers, bill adjustments, coupons, barcode rows, exchange rows, copy vouchers, gift vouchers)
 * and fields on _summaryData and _headerData. Each method walks the child elements of the element
 * it is given, reads attributes with Convert or Decimal.Parse, and turns ids into master data
 * through lh lookups. FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo routes the named
 * sections to these fillers in document order. Some fillers clear their collection first, while
 * others only append, so calling an appending one twice duplicates rows. An attribute read without
 * a null check throws when it is absent.
 */
using TalleTor;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;

using System;
using System.Xml.Linq;
using System.Linq;
using System.Xml.XPath;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Adds one AccountingCreditVoucherData per child element to _creditVoucherDataSource
        /// without clearing it first, and rebuilds _summaryData.CreditVoucherNo as a comma-joined
        /// list of the voucher numbers. How the amounts are read depends on
        /// AllowCVPartialConsumption. When it is 0, PendingSetoffValue is both the amount and the
        /// balance. Any other value takes the total/consumed branch, but only a value of exactly 1
        /// then calls PreparingCreditVucherAdjustments after the loop.
        /// </summary>
        private void CreditVoucherDataFillingValues(XElement dataXEle) 
        {
            // One-based position of the current child, used to decide whether a separator comma
            // follows its voucher number.
            int i = 0;
            // Reset so the joined list holds only the vouchers from this element and not those of
            // an earlier call.
            _summaryData.CreditVoucherNo = string.Empty;
            foreach (XElement XEle in dataXEle.Elements())
            {
                i++;
                AccountingCreditVoucherData creditVoucherData = new AccountingCreditVoucherData();
                if (XEle.Attribute("CreditVoucher") != null)
                    creditVoucherData.CreditVoucher = XEle.Attribute("CreditVoucher").Value;
                if (XEle.Attribute("PendingId") != null)
                    creditVoucherData.PendingId = Convert.ToInt64(XEle.Attribute("PendingId").Value);
                // With partial consumption off, the whole pending set-off is treated as the
                // voucher's value, so the amount and the balance end up equal.
                if (_summaryData.AllowCVPartialConsumption == 0)
                {
                    if (XEle.Attribute("PendingSetoffValue") != null)
                        creditVoucherData.CreditVoucherAmount = Convert.ToDecimal(XEle.Attribute("PendingSetoffValue").Value);
                    if (XEle.Attribute("PendingSetoffValue") != null)
                        creditVoucherData.PendingBalance = Convert.ToDecimal(XEle.Attribute("PendingSetoffValue").Value);
                }
                else
                {
                    // With partial consumption allowed, the amount is the voucher's full value,
                    // PendingSetOffValue holds what was already consumed, and CurrentConsuming
                    // holds this bill's set-off.
                    if (XEle.Attribute("TotalValue") != null)
                        creditVoucherData.CreditVoucherAmount = Convert.ToDecimal(XEle.Attribute("TotalValue").Value);
                    if (XEle.Attribute("ConsumedValue") != null)
                        creditVoucherData.PendingSetOffValue = Convert.ToDecimal(XEle.Attribute("ConsumedValue").Value);
                    if (XEle.Attribute("PendingSetoffValue") != null)
                        creditVoucherData.CurrentConsuming = Convert.ToDecimal(XEle.Attribute("PendingSetoffValue").Value);
                    // The remaining balance is the total minus what was already consumed; for
                    // example TotalValue 500 and ConsumedValue 200 give PendingBalance 300. A
                    // missing attribute counts as the property's default in this subtraction.
                    creditVoucherData.PendingBalance = creditVoucherData.CreditVoucherAmount - creditVoucherData.PendingSetOffValue;
                }
                // Every voucher except the last gets a trailing comma, so three children A, B and
                // C give "A,B,C". Count() enumerates the children again on each pass.
                if (i < dataXEle.Elements().Count())
                    _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + creditVoucherData.CreditVoucher + ",";
                else
                    _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + creditVoucherData.CreditVoucher;
                _creditVoucherDataSource.Add(creditVoucherData);
            }

            // This runs once, after every row has been added, so the adjustments are prepared over
            // the complete voucher list.
            if (_summaryData.AllowCVPartialConsumption == 1)
            {
                _summaryData.PreparingCreditVucherAdjustments();
            }
        }
        /// <summary>
        /// Clears _billsAdjustmentsDataSource and rebuilds it. Only children named exactly
        /// "BillsAdjusmentData" (spelled as in the code) are read, and all others are skipped.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            _billsAdjustmentsDataSource.Clear();
            foreach (XElement XEle in billsAdjustmentsXEle.Elements())
            {
                if (XEle.Name.ToString() == "BillsAdjusmentData")
                {
                        // Each row is created with its own new BillsAdjustmentsViewModel.
                        BillsAdjustmentsData billsAdjustmentsData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                        // PendingId, Date, VoucherNo, AgainstTransId, PendingRaised, Balance and
                        // AmountAdjust are read without a null check, so a missing one throws.
                        // Only RefBillDate and RefBillNo are optional.
                        billsAdjustmentsData.PendingId = Convert.ToInt64(XEle.Attribute("PendingId").Value);
                        billsAdjustmentsData.Date = XEle.Attribute("Date").Value;
                        billsAdjustmentsData.VoucherNo = XEle.Attribute("VoucherNo").Value;
                        billsAdjustmentsData.AgainstTransId = Convert.ToInt64(XEle.Attribute("AgainstTransId").Value);
                        if (XEle.Attribute("RefBillDate") != null)
                            billsAdjustmentsData.RefBillDate = XEle.Attribute("RefBillDate").Value;
                        if (XEle.Attribute("RefBillNo") != null)
                            billsAdjustmentsData.RefBillNo = XEle.Attribute("RefBillNo").Value;
                        billsAdjustmentsData.PendingRaised = Convert.ToDecimal(XEle.Attribute("PendingRaised").Value);
                        billsAdjustmentsData.Balance = Convert.ToDecimal(XEle.Attribute("Balance").Value);
                        billsAdjustmentsData.Adjustments = Convert.ToDecimal(XEle.Attribute("AmountAdjust").Value);
                        _billsAdjustmentsDataSource.Add(billsAdjustmentsData);
                }
            }
        }

        /// <summary>
        /// Adds one coupon row per child to _couponsDataSource without clearing it, and every
        /// attribute is optional. The coupon itself is resolved from CouponId through the
        /// master-data lookup.
        /// </summary>
        private void CouponsDataSourceFilling(XElement XEle)
        {
            foreach (XElement BodyDataXEle in XEle.Elements())
            {

                CouponsBodyData row = new CouponsBodyData();

                if (BodyDataXEle.Attribute("CouponId") != null)
                    row.Coupons = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("CouponId").Value);
                if (BodyDataXEle.Attribute("Qty") != null)
                    row.Qty = Convert.ToDecimal(BodyDataXEle.Attribute("Qty").Value);
                if (BodyDataXEle.Attribute("Denomination") != null)
                    row.Denomination = Convert.ToDecimal(BodyDataXEle.Attribute("Denomination").Value);
                if (BodyDataXEle.Attribute("Total") != null)
                    row.Total = Convert.ToDecimal(BodyDataXEle.Attribute("Total").Value);
                if (BodyDataXEle.Attribute("Narration") != null)
                    row.Narration = BodyDataXEle.Attribute("Narration").Value;
                _couponsDataSource.Add(row);
            }
            // After the loop one default CouponsBodyData is always added, even when XEle has no
            // children, so the collection ends with a blank row.
            _couponsDataSource.Add(new CouponsBodyData());
        }

        /// <summary>
        /// Walks two levels below editedDataXEle and calls a filler for each grandchild, chosen by
        /// its exact element name. Names that match no branch are ignored. Sections are handled in
        /// document order, so a filler that reads summary state sees only what earlier sections
        /// have set. editMode is passed only to the header filler.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement dataXEle in editedDataXEle.Elements())
            {
                foreach (XElement XEle in dataXEle.Elements())
                {
                    if (XEle.Name.ToString() == "Header")
                    {
                        // The header is filled only while firstRow is 1 or less. Any larger value
                        // skips it.
                        if (!(firstRow > 1))
                        {
                            HeaderFillingValuesForCopyVNo(XEle, editMode);
                        }
                    }
                    else if (XEle.Name.ToString() == "Products")
                    {
                        // When EnableCopyVNoBasedOnAvailableStock is on, the saved product rows
                        // are not loaded at all. The summary is recalculated only when rows are
                        // loaded.
                        if (!TalleTor.Constants.LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                        {
                            BodyFillingValues(XEle, false);
                            UpdateSummaryData();
                        }
                    }
                    else if (XEle.Name.ToString() == "ProductBarcodes")
                    {
                        // Barcode rows are added to the same body collection as products, and the
                        // summary is then recalculated to include them.
                        ProductBarcodesFillingValues(XEle);
                        UpdateSummaryData();
                    }
                    else if (XEle.Name.ToString() == "Collections")
                    {
                        CollectionValuesFillingProcessForCustomerDetails(XEle);
                    }
                    else if (XEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(XEle);
                    }

                    else if (XEle.Name.ToString() == "Summary")
                    {
                        ChargesDeductionsCollectionFillingProcess(XEle);
                    }
                    else if (XEle.Name.ToString() == "PendingSetoff")
                    {
                        // This acts only if _summaryData.CreditVoucherAmount is already positive
                        // when the PendingSetoff section is reached.
                        SetCreditVoucherPendingId(XEle);
                    }
                    else if (XEle.Name.ToString() == "Exchange")
                    {
                        // The exchange collection is rebuilt from scratch, and then its own
                        // summary is recalculated.
                        ExchangeProductsDataFilling(XEle);
                        UpdateExchangeSummaryData();
                    }
                    else if (XEle.Name.ToString() == "Loyality")
                    {
                        LoyalityPointsFilling(XEle);
                    }
                }
            }
        }

        /// <summary>
        /// Takes CardNo from the first child only and stops. If there are no children, CardNo is
        /// left unchanged. If that first child has no CardNo attribute, the read throws.
        /// </summary>
        public void LoyalitypointsfillingforAgInv(XElement XEle)
        {
            foreach (XElement loyalityXEle in XEle.Elements())
            {
                _headerData.CardNo = loyalityXEle.Attribute("CardNo").Value;
                break;

            }
        }

        /// <summary>
        /// Stores the absolute RedeemPoints of the first child that carries the attribute in
        /// RevRedeemLoyalityPoints, so -25 becomes 25. Decimal.Parse follows the current culture,
        /// and a child without the attribute is skipped.
        /// </summary>
        private void LoyalityRedeemPointsFilling(XElement XEle)
        {

            foreach (XElement loyalityXEle in XEle.Elements())
            {
                if (loyalityXEle.Attribute("RedeemPoints") != null)
                {
                    _summaryData.RevRedeemLoyalityPoints = Math.Abs(Decimal.Parse(loyalityXEle.Attribute("RedeemPoints").Value));
                    break;
                }
            }
        }

        /// <summary>
        /// Same first-match pattern as the methods around it, reading RedimValue as an absolute
        /// value into _summaryData.RedimValue.
        /// </summary>
        private void InvLoyalityRedeemValueFilling(XElement XEle)
        {

            foreach (XElement loyalityXEle in XEle.Elements())
            {
                if (loyalityXEle.Attribute("RedimValue") != null)
                {
                    _summaryData.RedimValue = Math.Abs(Decimal.Parse(loyalityXEle.Attribute("RedimValue").Value));
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the same RedeemPoints attribute as LoyalityRedeemPointsFilling but writes
        /// RedimLoyalityPoints instead of the Rev field, again as an absolute value from the first
        /// child that has it.
        /// </summary>
        private void InvLoyalityRedeemPointsFilling(XElement XEle)
        {

            foreach (XElement loyalityXEle in XEle.Elements())
            {
                if (loyalityXEle.Attribute("RedeemPoints") != null)
                {
                    _summaryData.RedimLoyalityPoints = Math.Abs(Decimal.Parse(loyalityXEle.Attribute("RedeemPoints").Value));
                    break;
                }
            }

        }

        /// <summary>
        /// Takes the absolute value of the first Value attribute found among the children and
        /// stores it in RevRedeemValue.
        /// </summary>
        private void LoyalityRedeemValueFilling(XElement XEle)
        {
            foreach (XElement loyalityXEle in XEle.Elements())
                if (loyalityXEle.Attribute("Value") != null)
                {
                    _summaryData.RevRedeemValue = Math.Abs(Decimal.Parse(loyalityXEle.Attribute("Value").Value));
                    break;
                }
        }

        /// <summary>
        /// Reads LCardNo, RedimPoints and AvailablePoints from every child without null checks, so
        /// a missing attribute throws. Each child overwrites the last one, so the last child wins.
        /// Unlike the redeem fillers, signs are kept as they are.
        /// </summary>
        public void LoyalityPointsFilling(XElement XEle)
        {
            foreach (XElement loyalityXEle in XEle.Elements())
            {
                _headerData.CardNo = loyalityXEle.Attribute("LCardNo").Value;
                _summaryData.RedimLoyalityPoints = Convert.ToDecimal(loyalityXEle.Attribute("RedimPoints").Value);
                _summaryData.AvailableLoyalityPoints = Convert.ToDecimal(loyalityXEle.Attribute("AvailablePoints").Value);
            }
        }
        /// <summary>
        /// Same targets as LoyalityPointsFilling but reads CardNo and Points, and every attribute
        /// is optional. For each field, the last child that carries the attribute wins, and an
        /// absent attribute leaves the field unchanged.
        /// </summary>
        public void LoyalityPointsFillingForDeletedView(XElement XEle)
        {
            foreach (XElement loyalityXEle in XEle.Elements())
            {
                if (loyalityXEle.Attribute("CardNo") != null)
                    _headerData.CardNo = loyalityXEle.Attribute("CardNo").Value;
                if (loyalityXEle.Attribute("RedimPoints") != null)
                    _summaryData.RedimLoyalityPoints = Convert.ToDecimal(loyalityXEle.Attribute("RedimPoints").Value);
                if (loyalityXEle.Attribute("Points") != null)
                    _summaryData.AvailableLoyalityPoints = Convert.ToDecimal(loyalityXEle.Attribute("Points").Value);
            }
        }

        /// <summary>
        /// Adds one AccountingPOSBodyData row, owned by this view model, to _bodyDataSource for
        /// each child named ProductsBarcodesData. The collection is not cleared, so rows add to any
        /// already loaded. ProductId, Barcode, ColorId, SizeId, Qty and Rate are required, and the
        /// rest are optional.
        /// </summary>
        private void ProductBarcodesFillingValues(XElement headerXEle)
        {
            foreach (XElement BodyDataXEle in headerXEle.Elements())
            {
                if (BodyDataXEle.Name.ToString() == "ProductsBarcodesData")
                {
                    AccountingPOSBodyData row = new AccountingPOSBodyData(this);

                    // isSchemeApply stays false while the row's values are assigned and is set to
                    // true only after all of them are set.
                    row.isSchemeApply = false;
                    row.Product = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("ProductId").Value);
                    row.Barcode = BodyDataXEle.Attribute("Barcode").Value;
                    row.Color = lh.GetCommonMstData(BodyDataXEle.Attribute("ColorId").Value);
                    row.Size = lh.GetCommonMstData(BodyDataXEle.Attribute("SizeId").Value);
                    if (BodyDataXEle.Attribute("StyleNo") != null)
                    {
                        row.StyleNo = BodyDataXEle.Attribute("StyleNo").Value;
                    }
                    row.Qty = Convert.ToDecimal(BodyDataXEle.Attribute("Qty").Value);
                    row.Rate = Convert.ToDecimal(BodyDataXEle.Attribute("Rate").Value);
                    if (BodyDataXEle.Attribute("PRate") != null)
                    {
                        row.PRate = Convert.ToDecimal(BodyDataXEle.Attribute("PRate").Value);
                    }
                    if (BodyDataXEle.Attribute("SalesRate") != null)
                    {
                        row.SalesRate = Convert.ToDecimal(BodyDataXEle.Attribute("SalesRate").Value);
                        // A single SalesRate attribute sets both SalesRate and SRate.
                        row.SRate = Convert.ToDecimal(BodyDataXEle.Attribute("SalesRate").Value);
                    }
                    if (BodyDataXEle.Attribute("RatioWithVAT") != null)
                    {
                        row.RatioWithVAT = Convert.ToDecimal(BodyDataXEle.Attribute("RatioWithVAT").Value);
                    }
                    if (BodyDataXEle.Attribute("RatioWithoutVAT") != null)
                    {
                        row.RatioWithoutVAT = Convert.ToDecimal(BodyDataXEle.Attribute("RatioWithoutVAT").Value);
                    }
                    // Searches the grandchildren for ProductsData elements to get the unit and the
                    // amount fields. If there are several, the last one wins. If there are none,
                    // those fields keep their defaults. Inside a match, all seven attributes are
                    // required.
                    foreach (XElement prdctXEle in BodyDataXEle.Elements().Elements())
                    {
                        if (prdctXEle.Name.ToString() == "ProductsData")
                        {
                            row.Unit = lh.GetCommonMstData(prdctXEle.Attribute("UnitId").Value);
                            row.Gross = Convert.ToDecimal(prdctXEle.Attribute("Gross").Value);
                            row.DiscRate = Convert.ToDecimal(prdctXEle.Attribute("DiscRate").Value);
                            row.Disc = Convert.ToDecimal(prdctXEle.Attribute("Disc").Value);
                            row.VATRate = Convert.ToDecimal(prdctXEle.Attribute("VATRate").Value);
                            row.VAT = Convert.ToDecimal(prdctXEle.Attribute("VAT").Value);
                            row.Net = Convert.ToDecimal(prdctXEle.Attribute("Net").Value);
                        }
                    }

                    row.isSchemeApply = true;

                    _bodyDataSource.Add(row);
                }
            }
        }
        /// <summary>
        /// Clears _exchangebodyDataSource and rebuilds it from the children, with one
        /// AccountingExchangeData per element. Most attributes are required, and the optional ones
        /// are checked one by one. Quantities are stored as positive values, and a per-unit
        /// discounted amount is derived from them.
        /// </summary>
        private void ExchangeProductsDataFilling(XElement XEle)
        {
            _exchangebodyDataSource.Clear();

            foreach (XElement BodyDataXEle in XEle.Elements())
            {
                AccountingExchangeData row = new AccountingExchangeData();

                // Each row copies the current Inclusive setting from the summary, converted to an
                // int, so that setting must be in place before this runs.
                row.Inclusive = Convert.ToInt32(_summaryData.Inclusive);
                if (BodyDataXEle.Attribute("BillDate") != null)
                    row.BillDate = BodyDataXEle.Attribute("BillDate").Value;
                // The displayed voucher number comes from ExchangeVoucherNo. The VoucherNo
                // attribute is used only as a numeric TransId.
                if (BodyDataXEle.Attribute("ExchangeVoucherNo") != null)
                    row.VoucherNo = BodyDataXEle.Attribute("ExchangeVoucherNo").Value;
                if (BodyDataXEle.Attribute("VoucherNo") != null)
                {
                    long result = 0;
                    // If VoucherNo is not a valid long, TransId is not assigned and keeps its
                    // default, with no exception.
                    if (Int64.TryParse(BodyDataXEle.Attribute("VoucherNo").Value, out result))
                    {
                        row.TransId = result;
                    }
                }
                row.Barcode = BodyDataXEle.Attribute("Barcode").Value;
                row.Product = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("ProductId").Value);
                // The description is copied from the resolved product and is not read from the
                // XML.
                row.Description = row.Product.Description;
                row.Executive = lh.GetCommonMstData(BodyDataXEle.Attribute("ExecutiveId").Value);
                row.Color = lh.GetCommonMstData(BodyDataXEle.Attribute("ColorId").Value);
                row.Size = lh.GetCommonMstData(BodyDataXEle.Attribute("SizeId").Value);
                if (BodyDataXEle.Attribute("IssuedQty") != null)
                    row.IssuedQty = Convert.ToDecimal(BodyDataXEle.Attribute("IssuedQty").Value);
                if (BodyDataXEle.Attribute("ReturnedQty") != null)
                    row.ReturnedQty = Convert.ToDecimal(BodyDataXEle.Attribute("ReturnedQty").Value);
                row.Qty = Convert.ToDecimal(BodyDataXEle.Attribute("Qty").Value);
                // A stored negative quantity is flipped to positive, so -2 becomes 2.
                if (row.Qty < decimal.Zero)
                {
                    row.Qty = -row.Qty;
                }
                row.CF = Convert.ToDecimal(BodyDataXEle.Attribute("CF").Value);
                row.Rate = Convert.ToDecimal(BodyDataXEle.Attribute("Rate").Value);
                // PreviousQty records the quantity after the sign change, so it is positive too.
                row.PreviousQty = row.Qty;
                row.PRate = Convert.ToDecimal(BodyDataXEle.Attribute("PRate").Value);
                row.SRate = Convert.ToDecimal(BodyDataXEle.Attribute("SalesRate").Value);
                row.MRP = Convert.ToDecimal(BodyDataXEle.Attribute("MRP").Value);
                row.ExpiryDate = Convert.ToDateTime(BodyDataXEle.Attribute("ExpiryDate").Value);
                row.CurrencyId = Convert.ToInt64(BodyDataXEle.Attribute("CurrencyId").Value);
                row.ExchangeRate = Convert.ToDecimal(BodyDataXEle.Attribute("ExchangeRate").Value);
                row.Brand = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("BrandId").Value);
                row.Category = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("CategoryId").Value);
                row.SubCategory = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("SubCategoryId").Value);
                if (BodyDataXEle.Attribute("TypeId") != null)
                    row.Type = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("TypeId").Value);
                if (BodyDataXEle.Attribute("SubTypeId") != null)
                    row.SubType = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("SubTypeId").Value);
                if (BodyDataXEle.Attribute("StyleId") != null)
                    row.Style = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("StyleId").Value);
                if (BodyDataXEle.Attribute("VariantId") != null)
                    row.Variant = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("VariantId").Value);
                if (BodyDataXEle.Attribute("MarginRate") != null)
                    row.MarginPercentage = Convert.ToDecimal(BodyDataXEle.Attribute("MarginRate").Value);
                if (BodyDataXEle.Attribute("SDiscRate") != null)
                    row.SaleDiscPercentage = Convert.ToDecimal(BodyDataXEle.Attribute("SDiscRate").Value);
                row.ConsignmentNo = BodyDataXEle.Attribute("ConsignmentNo").Value;
                row.PartNo2 = BodyDataXEle.Attribute("PartNo2").Value;
                row.RatioWithVAT = Convert.ToDecimal(BodyDataXEle.Attribute("RatioWithVAT").Value);
                row.RatioWithoutVAT = Convert.ToDecimal(BodyDataXEle.Attribute("RatioWithoutVAT").Value);
                row.Gross = Convert.ToDecimal(BodyDataXEle.Attribute("Gross").Value);
                row.DiscRate = Convert.ToDecimal(BodyDataXEle.Attribute("DiscRate").Value);
                row.Disc = Convert.ToDecimal(BodyDataXEle.Attribute("Disc").Value);
                row.VATRate = Convert.ToDecimal(BodyDataXEle.Attribute("VATRate").Value);
                row.CSTRate = Convert.ToDecimal(BodyDataXEle.Attribute("CSTRate").Value);
                if (BodyDataXEle.Attribute("CessRate") != null)
                    row.CessRate = Convert.ToDecimal(BodyDataXEle.Attribute("CessRate").Value);
                if (BodyDataXEle.Attribute("ServiceTaxRate") != null)
                    row.STRate = Convert.ToDecimal(BodyDataXEle.Attribute("ServiceTaxRate").Value);
                if (BodyDataXEle.Attribute("RackId") != null)
                    row.Rack = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("RackId").Value);
                if (BodyDataXEle.Attribute("StyleNo") != null)
                    row.StyleNo = BodyDataXEle.Attribute("StyleNo").Value;
                if (BodyDataXEle.Attribute("UPLUG") != null)
                    row.UPLUG = Convert.ToInt32(BodyDataXEle.Attribute("UPLUG").Value);
                // Guards the division below. With Qty 0 the per-unit value is not set. With
                // GrossMinusDisc 90 and Qty 3 it becomes 30.
                if (row.Qty > decimal.Zero)
                {
                    if (BodyDataXEle.Attribute("GrossMinusDisc") != null)
                        row.BillDiscAfterNetPerQty = Convert.ToDecimal(BodyDataXEle.Attribute("GrossMinusDisc").Value) / row.Qty;
                }
                row.AssVal = Convert.ToDecimal(BodyDataXEle.Attribute("AssVal").Value);
                _exchangebodyDataSource.Add(row);
            }
        }
        /// <summary>
        /// Replaces beforeEditingExchangeList with a new list built from the children. Unlike
        /// ExchangeProductsDataFilling, it reads VoucherNo directly as text and keeps Qty's sign.
        /// It also reads VAT, CST, Net and GrossMinusDisc (stored in GMD), and every attribute is
        /// required.
        /// </summary>
        private void BeforeEditingExchangeProductsDataList(XElement XEle)
        {
            beforeEditingExchangeList = new List<AccountingExchangeData>();
            foreach (XElement BodyDataXEle in XEle.Elements())
            {
                AccountingExchangeData row = new AccountingExchangeData();
                row.VoucherNo = BodyDataXEle.Attribute("VoucherNo").Value;
                row.Barcode = BodyDataXEle.Attribute("Barcode").Value;
                row.Product = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("ProductId").Value);
                row.Description = row.Product.Description;
                row.Executive = lh.GetCommonMstData(BodyDataXEle.Attribute("ExecutiveId").Value);
                row.Color = lh.GetCommonMstData(BodyDataXEle.Attribute("ColorId").Value);
                row.Size = lh.GetCommonMstData(BodyDataXEle.Attribute("SizeId").Value);
                row.Qty = Convert.ToDecimal(BodyDataXEle.Attribute("Qty").Value);
                row.CF = Convert.ToDecimal(BodyDataXEle.Attribute("CF").Value);
                row.Rate = Convert.ToDecimal(BodyDataXEle.Attribute("Rate").Value);
                row.Gross = Convert.ToDecimal(BodyDataXEle.Attribute("Gross").Value);
                row.DiscRate = Convert.ToDecimal(BodyDataXEle.Attribute("DiscRate").Value);
                row.Disc = Convert.ToDecimal(BodyDataXEle.Attribute("Disc").Value);
                row.VATRate = Convert.ToDecimal(BodyDataXEle.Attribute("VATRate").Value);
                row.VAT = Convert.ToDecimal(BodyDataXEle.Attribute("VAT").Value);
                row.CSTRate = Convert.ToDecimal(BodyDataXEle.Attribute("CSTRate").Value);
                row.CST = Convert.ToDecimal(BodyDataXEle.Attribute("CST").Value);
                row.Net = Convert.ToDecimal(BodyDataXEle.Attribute("Net").Value);
                row.GMD = Convert.ToDecimal(BodyDataXEle.Attribute("GrossMinusDisc").Value);
                row.AssVal = Convert.ToDecimal(BodyDataXEle.Attribute("AssVal").Value);
                beforeEditingExchangeList.Add(row);
            }
        }
        /// <summary>
        /// Only when the summary already has a positive CreditVoucherAmount, it copies PendingId
        /// from each child into _summaryData.PendingId, so the last child's id remains. PendingId
        /// is read without a null check.
        /// </summary>
        private void SetCreditVoucherPendingId(XElement XEle)
        {
            if (_summaryData.CreditVoucherAmount > decimal.Zero)
            {
                foreach (XElement dataXEle in XEle.Elements())
                {
                    _summaryData.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                }
            }
        }
        /// <summary>
        /// Always clears _creditVoucherDataSource, so the list is left empty when
        /// CreditVoucherAmount is zero or negative. Otherwise it adds one row per child with its
        /// PendingId and with PendingSetoffValue as the amount. No balance is set on these rows.
        /// </summary>
        private void SetCreditVoucherPendingIdForPOS(XElement XEle)
        {
            _creditVoucherDataSource.Clear();
            if (_summaryData.CreditVoucherAmount > decimal.Zero)
            {
                foreach (XElement dataXEle in XEle.Elements())
                {
                    AccountingCreditVoucherData creditVoucherData = new AccountingCreditVoucherData();
                    if (dataXEle.Attribute("PendingId") != null)
                        creditVoucherData.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    if (dataXEle.Attribute("PendingSetoffValue") != null)
                        creditVoucherData.CreditVoucherAmount = Convert.ToDecimal(dataXEle.Attribute("PendingSetoffValue").Value);
                    _creditVoucherDataSource.Add(creditVoucherData);
                }
            }
        }

        /// <summary>
        /// Adds one MultipleCopyVNoBodyData per child to _copyVNoDataSource without clearing it.
        /// ChitName becomes the copy voucher, ChitNameId the TransId and Date the voucher date, and
        /// each of these attributes is optional.
        /// </summary>
        private void CopyVNoFillingValues(XElement dataXEle)
        {
            foreach (XElement xEle in dataXEle.Elements())
            {
                MultipleCopyVNoBodyData copyVNoData = new MultipleCopyVNoBodyData();
                if (xEle.Attribute("ChitName") != null)
                    copyVNoData.CopyVoucher = xEle.Attribute("ChitName").Value;
                if (xEle.Attribute("ChitNameId") != null)
                    copyVNoData.TransId = Convert.ToInt64(xEle.Attribute("ChitNameId").Value);
                if (xEle.Attribute("Date") != null)
                {
                    copyVNoData.VoucherDate = Convert.ToDateTime(xEle.Attribute("Date").Value);
                }
                _copyVNoDataSource.Add(copyVNoData);
            }
        }
        /// <summary>
        /// Adds one GiftVouchersIssueHeaderData per child to _giftVouchersDataSource without
        /// clearing it, and every attribute is optional. The voucher type goes through the
        /// common-master lookup, while the branch goes through the master-data lookup.
        /// </summary>
        private void GiftVoucherBarcodesFillingValues(XElement dataXEle)
        {
            foreach (XElement BodyDataXEle in dataXEle.Elements())
            {
                GiftVouchersIssueHeaderData row = new GiftVouchersIssueHeaderData();
                if (BodyDataXEle.Attribute("GiftVoucherNo") != null)
                    row.GiftVoucherNo = BodyDataXEle.Attribute("GiftVoucherNo").Value;
                if (BodyDataXEle.Attribute("GiftVoucherId") != null)
                    row.GiftVoucher = lh.GetCommonMstData(BodyDataXEle.Attribute("GiftVoucherId").Value);
                if (BodyDataXEle.Attribute("BranchId") != null)
                    row.Branch = lh.GetMasterDataFromDataBaseUsingMstId(BodyDataXEle.Attribute("BranchId").Value);
                if (BodyDataXEle.Attribute("ExpiryDate") != null)
                    row.ExpiryDate = Convert.ToDateTime(BodyDataXEle.Attribute("ExpiryDate").Value);
                if (BodyDataXEle.Attribute("Validity") != null)
                    row.Validity = Convert.ToInt32(BodyDataXEle.Attribute("Validity").Value);
                if (BodyDataXEle.Attribute("Value") != null)
                    row.VoucherValue = Convert.ToDecimal(BodyDataXEle.Attribute("Value").Value);
                if (BodyDataXEle.Attribute("IssuedDate") != null)
                    row.IssuedDate = Convert.ToDateTime(BodyDataXEle.Attribute("IssuedDate").Value);
                if (BodyDataXEle.Attribute("Remarks") != null)
                    row.Remarks = BodyDataXEle.Attribute("Remarks").Value;
                _giftVouchersDataSource.Add(row);
            }
        }
    }
}
