/*
 * Turns XML into the retail point-of-sale view model's state: each method walks the child elements
 * of the XElement it is given, builds one row object per child from that child's attributes, and
 * adds it to a view-model collection or copies the values into header and summary fields. Id
 * attributes are resolved to master records through the `lh` lookups, and amounts, quantities and
 * dates go through Convert, which uses the current culture. An attribute that is checked for null
 * is optional. One that is read directly must be present, or reading it throws. Only the pending
 * credit voucher and exchange fillers clear their collection first; the others append.
 */
using System;

using PrivoLia.TransactionsModel;
using System.ComponentModel.DataAnnotations;

using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Helpers;
using System.Windows.Media;
using BrivaVio;

namespace PrivoLia
{
    public partial class RetailPOSViewModel
    {
        /// <summary>
        /// Rebuilds the credit voucher list from XEle's children, but only while the summary's
        /// CreditVoucherAmount is above zero, so that amount must be set before this is called.
        /// Each child gives one row with PendingId and an amount taken from PendingSetoffValue; a
        /// missing attribute leaves the row's default.
        /// </summary>
        private void SetCreditVoucherPendingIdForPOS(XElement XEle)
        {
            // The clear runs before the amount check, so an amount of zero or less still leaves
            // the list empty.
            _creditVoucherDataSource.Clear();
                if (_summaryData.CreditVoucherAmount > 0)
                {
                    foreach (var item in XEle.Elements())
                    {
                        AccountingCreditVoucherData objDetailsData = new AccountingCreditVoucherData();

                        if (item.Attribute("PendingId") != null)
                            objDetailsData.PendingId = Convert.ToInt64(item.Attribute("PendingId").Value);

                        if (item.Attribute("PendingSetoffValue") != null)
                            objDetailsData.CreditVoucherAmount = Convert.ToDecimal(item.Attribute("PendingSetoffValue").Value);
                        _creditVoucherDataSource.Add(objDetailsData);

                    }
                }

        }

        /// <summary>
        /// Replaces the exchange rows with one row per child element. Many attributes have no null
        /// check, among them Barcode, ProductId, Qty, CF, Rate, ExpiryDate and AssVal. A child
        /// lacking any of them throws partway through the loop, and the rows already added stay in
        /// the list.
        /// </summary>
        private void ExchangeProductsDataFilling(XElement XEle)
        {
            _exchangebodyDataSource.Clear();
            foreach (var item in XEle.Elements())
            {
                AccountingExchangeData objExchangeBodyData = new AccountingExchangeData();

                // Every row copies the summary's current Inclusive setting, so that setting must
                // be in place before the exchange data is filled.
                objExchangeBodyData.Inclusive = Convert.ToInt32(_summaryData.Inclusive);

                if (item.Attribute("BillDate") != null)
                    objExchangeBodyData.BillDate = item.Attribute("BillDate").Value;
                if (item.Attribute("ExchangeVoucherNo") != null)
                    objExchangeBodyData.VoucherNo = item.Attribute("ExchangeVoucherNo").Value;
                // VoucherNo goes through TryParse, unlike the other numeric fields. A non-numeric
                // value leaves TransId unchanged instead of throwing.
                if (item.Attribute("VoucherNo") != null)
                {
                    long val = 0;
                    if (long.TryParse(item.Attribute("VoucherNo").Value, out val))
                    {
                        objExchangeBodyData.TransId = val;
                    }
                }
                objExchangeBodyData.Barcode = item.Attribute("Barcode").Value;
                objExchangeBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ProductId").Value);
                // Description is copied from the product record that was just looked up, so it
                // depends on that lookup returning a record.
                objExchangeBodyData.Description = objExchangeBodyData.Product.Description;
                objExchangeBodyData.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                objExchangeBodyData.Color = lh.GetCommonMstData(item.Attribute("ColorId").Value);
                objExchangeBodyData.Size = lh.GetCommonMstData(item.Attribute("SizeId").Value);
                if (item.Attribute("IssuedQty") != null)
                    objExchangeBodyData.IssuedQty = Convert.ToDecimal(item.Attribute("IssuedQty").Value);
                if (item.Attribute("ReturnedQty") != null)
                    objExchangeBodyData.ReturnedQty = Convert.ToDecimal(item.Attribute("ReturnedQty").Value);
                objExchangeBodyData.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                // The sign is dropped, so Qty is never negative after this step; a Qty of "-2" is
                // stored as 2.
                if (objExchangeBodyData.Qty < 0)
                {
                    objExchangeBodyData.Qty = -objExchangeBodyData.Qty;
                }
                objExchangeBodyData.CF = Convert.ToDecimal(item.Attribute("CF").Value);
                objExchangeBodyData.Rate = Convert.ToDecimal(item.Attribute("Rate").Value);
                // PreviousQty is taken after the sign flip, so Qty="-3" leaves both Qty and
                // PreviousQty at 3.
                objExchangeBodyData.PreviousQty = objExchangeBodyData.Qty;
                objExchangeBodyData.PRate = Convert.ToDecimal(item.Attribute("PRate").Value);
                objExchangeBodyData.SRate = Convert.ToDecimal(item.Attribute("SalesRate").Value);
                objExchangeBodyData.MRP = Convert.ToDecimal(item.Attribute("MRP").Value);
                objExchangeBodyData.ExpiryDate = Convert.ToDateTime(item.Attribute("ExpiryDate").Value);
                objExchangeBodyData.CurrencyId = Convert.ToInt64(item.Attribute("CurrencyId").Value);
                objExchangeBodyData.ExchangeRate = Convert.ToDecimal(item.Attribute("ExchangeRate").Value);
                objExchangeBodyData.Brand = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BrandId").Value);
                objExchangeBodyData.Category = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CategoryId").Value);
                objExchangeBodyData.SubCategory = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("SubCategoryId").Value);
                if (item.Attribute("TypeId") != null)
                    objExchangeBodyData.Type = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("TypeId").Value);
                if (item.Attribute("SubTypeId") != null)
                    objExchangeBodyData.SubType = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("SubTypeId").Value);
                if (item.Attribute("StyleId") != null)
                    objExchangeBodyData.Style = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("StyleId").Value);
                if (item.Attribute("VariantId") != null)
                    objExchangeBodyData.Variant = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("VariantId").Value);
                if (item.Attribute("MarginRate") != null)
                    objExchangeBodyData.MarginPercentage = Convert.ToDecimal(item.Attribute("MarginRate").Value);
                if (item.Attribute("SDiscRate") != null)
                    objExchangeBodyData.SaleDiscPercentage = Convert.ToDecimal(item.Attribute("SDiscRate").Value);
                objExchangeBodyData.ConsignmentNo = item.Attribute("ConsignmentNo").Value;
                objExchangeBodyData.PartNo2 = item.Attribute("PartNo2").Value;
                objExchangeBodyData.RatioWithVAT = Convert.ToDecimal(item.Attribute("RatioWithVAT").Value);
                objExchangeBodyData.RatioWithoutVAT = Convert.ToDecimal(item.Attribute("RatioWithoutVAT").Value);
                objExchangeBodyData.Gross = Convert.ToDecimal(item.Attribute("Gross").Value);
                objExchangeBodyData.DiscRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                objExchangeBodyData.Disc = Convert.ToDecimal(item.Attribute("Disc").Value);
                objExchangeBodyData.VATRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                objExchangeBodyData.CSTRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                if (item.Attribute("CessRate") != null)
                    objExchangeBodyData.CessRate = Convert.ToDecimal(item.Attribute("CessRate").Value);
                if (item.Attribute("ServiceTaxRate") != null)
                    objExchangeBodyData.STRate = Convert.ToDecimal(item.Attribute("ServiceTaxRate").Value);
                if (item.Attribute("RackId") != null)
                    objExchangeBodyData.Rack = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("RackId").Value);
                if (item.Attribute("StyleNo") != null)
                    objExchangeBodyData.StyleNo = item.Attribute("StyleNo").Value;
                if (item.Attribute("UPLUG") != null)
                    objExchangeBodyData.UPLUG = Convert.ToInt32(item.Attribute("UPLUG").Value);
                // This guard keeps the division below from dividing by zero. The per-unit value is
                // GrossMinusDisc divided by Qty, so 450 over a Qty of 3 gives 150. With a Qty of
                // 0, BillDiscAfterNetPerQty keeps its default.
                if (objExchangeBodyData.Qty > 0)
                {
                    if (item.Attribute("GrossMinusDisc") != null)
                        objExchangeBodyData.BillDiscAfterNetPerQty = (Convert.ToDecimal(item.Attribute("GrossMinusDisc").Value)) / objExchangeBodyData.Qty;
                }
                // AssVal is required and read last, so a child without it throws only after every
                // other field has been read.
                objExchangeBodyData.AssVal = Convert.ToDecimal(item.Attribute("AssVal").Value);
                _exchangebodyDataSource.Add(objExchangeBodyData);

            }

        }

        #region Advance Filling Function

        /// <summary>
        /// Each child overwrites the same card number and point fields, so with several children
        /// only the last one's values remain. All three attributes are required.
        /// </summary>
        private void LoyalityPointsFilling(XElement XEle)
        {
            foreach (var item in XEle.Elements())
            {

                _headerData.CardNo = item.Attribute("LCardNo").Value;
                _summaryData.RedimLoyalityPoints = Convert.ToDecimal(item.Attribute("RedimPoints").Value);
                _summaryData.AvailableLoyalityPoints = Convert.ToDecimal(item.Attribute("AvailablePoints").Value);
            }
        }
        /// <summary>
        /// Appends one coupon row per child without clearing the list first, so a second call adds
        /// to the rows already there.
        /// </summary>
        private void CouponsDataSourceFilling(XElement XEle)
        {
            foreach (var item in XEle.Elements())
            {
                CouponsBodyData objCouponsBodyData = new CouponsBodyData();
                if (item.Attribute("CouponId") != null)
                    objCouponsBodyData.Coupons = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("CouponId").Value);
                if (item.Attribute("Qty") != null)
                    objCouponsBodyData.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                if (item.Attribute("Denomination") != null)
                    objCouponsBodyData.Denomination = Convert.ToDecimal(item.Attribute("Denomination").Value);
                if (item.Attribute("Total") != null)
                    objCouponsBodyData.Total = Convert.ToDecimal(item.Attribute("Total").Value);
                if (item.Attribute("Narration") != null)
                    objCouponsBodyData.Narration = item.Attribute("Narration").Value;
                _couponsDataSource.Add(objCouponsBodyData);
            }
            // A blank coupon row is appended after the loop even when XEle has no children, so
            // each call adds at least one row.
            _couponsDataSource.Add(new CouponsBodyData());
        }
        /// <summary>
        /// Appends one row per child: ChitName goes to CopyVoucher, ChitNameId to TransId and Date
        /// to VoucherDate. Missing attributes leave the defaults.
        /// </summary>
        private void CopyVNoFillingValues(XElement dataXEle)
        {
            foreach (var item in dataXEle.Elements())
            {
                MultipleCopyVNoBodyData objData = new MultipleCopyVNoBodyData();
                if (item.Attribute("ChitName") != null)
                    objData.CopyVoucher = item.Attribute("ChitName").Value;
                if (item.Attribute("ChitNameId") != null)
                    objData.TransId = Convert.ToInt64(item.Attribute("ChitNameId").Value);
                if (item.Attribute("Date") != null)
                {
                    objData.VoucherDate=Convert.ToDateTime(item.Attribute("Date").Value);
                    
                }
                _copyVNoDataSource.Add(objData);
            }
        }

        /// <summary>
        /// Appends a gift voucher row per child, then recomputes the summary's GiftVoucherAmount
        /// over the whole list.
        /// </summary>
        private void GiftVoucherBarcodesFillingValues(XElement dataXEle)
        {
            foreach (var item in dataXEle.Elements())
            {
                GiftVouchersIssueHeaderData objGift = new GiftVouchersIssueHeaderData();
                if (item.Attribute("GiftVoucherNo") != null)
                    objGift.GiftVoucherNo = item.Attribute("GiftVoucherNo").Value;
                if (item.Attribute("GiftVoucherId") != null)
                    objGift.GiftVoucher = lh.GetCommonMstData(item.Attribute("GiftVoucherId").Value);
                if (item.Attribute("BranchId") != null)
                    objGift.Branch = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("BranchId").Value);
                if (item.Attribute("ExpiryDate") != null)
                    objGift.ExpiryDate = Convert.ToDateTime(item.Attribute("ExpiryDate").Value);
                if (item.Attribute("Validity") != null)
                    objGift.Validity = Convert.ToInt32(item.Attribute("Validity").Value);
                if (item.Attribute("Value") != null)
                    objGift.VoucherValue = Convert.ToDecimal(item.Attribute("Value").Value);
                if (item.Attribute("IssuedDate") != null)
                    objGift.IssuedDate = Convert.ToDateTime(item.Attribute("IssuedDate").Value);
                if (item.Attribute("Remarks") != null)
                    objGift.Remarks = item.Attribute("Remarks").Value;
                _giftVouchersDataSource.Add(objGift);
            }
            // The sum covers every row in the list, including rows present before this call;
            // vouchers of 500 and 250 give 750.
            _summaryData.GiftVoucherAmount = _giftVouchersDataSource.Sum(x => x.VoucherValue); ;
        }

        /// <summary>
        /// Appends credit voucher rows and builds the summary's comma-separated CreditVoucherNo.
        /// The string is reset at the start, but the list is not cleared.
        /// </summary>
        private void CreditVoucherDataFillingValues(XElement dataXEle)
        {
            int creditCount = 0;
            _summaryData.CreditVoucherNo = string.Empty;
            foreach (var item in dataXEle.Elements())
            {
                // creditCount counts from 1, so it equals the child count only on the last child.
                creditCount++;
                AccountingCreditVoucherData objDetailsData = new AccountingCreditVoucherData();
                if (item.Attribute("CreditVoucher") != null)
                    objDetailsData.CreditVoucher = item.Attribute("CreditVoucher").Value;
                if (item.Attribute("PendingId") != null)
                    objDetailsData.PendingId = Convert.ToInt64(item.Attribute("PendingId").Value);

                if (item.Attribute("PendingSetoffValue") != null)
                    objDetailsData.CreditVoucherAmount = Convert.ToDecimal(item.Attribute("PendingSetoffValue").Value);

                // PendingSetoffValue is read a second time, so CreditVoucherAmount and
                // PendingBalance start out equal.
                if (item.Attribute("PendingSetoffValue") != null)
                    objDetailsData.PendingBalance = Convert.ToDecimal(item.Attribute("PendingSetoffValue").Value);
                // A comma follows every voucher except the last: children A, B and C give "A,B,C",
                // and a single child gives just "A". Elements().Count() enumerates the children
                // again on each pass.
                if (creditCount < dataXEle.Elements().Count())
                    _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + objDetailsData.CreditVoucher + ",";
                else
                    _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + objDetailsData.CreditVoucher;
                _creditVoucherDataSource.Add(objDetailsData);
            }           
        }


        /// <summary>
        /// Appends one card row per child. AccountId is resolved to the card account record and
        /// Amount is stored as the card amount; either one may be absent.
        /// </summary>
        private void CardDataSourceFilling(XElement XEle)
        {
            foreach (var item in XEle.Elements())
            {
                RetailPOSCardWindowData objCardData = new RetailPOSCardWindowData();
                if (item.Attribute("AccountId") != null)
                {
                    objCardData.CardAccount = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("AccountId").Value);
                }
                if (item.Attribute("Amount") != null)
                {
                    objCardData.Card = Convert.ToDecimal(item.Attribute("Amount").Value);
                }
                _cardsDataSource.Add(objCardData);
            }
        }

        #endregion
    }
}
