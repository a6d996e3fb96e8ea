/*
 * Builds the XML fragments that describe a point-of-sale accounting voucher. Each fragment comes
 * from this view model's header, summary, body, coupon, bill-adjustment and gift-voucher state, or
 * from a list passed in. Every public method returns a named root element, which stays empty when
 * nothing qualifies, so callers always get an element to attach. Almost every row element carries
 * _menuItemId and _transId, so those must be set before any method is called. The two pending
 * methods share and advance the _pendingId counter. GetRMAQty supplies the per-serial quantity
 * that the return barcode builder writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor.Constants;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using TalleTor.DataModel;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {        
        /// <summary>
        /// Shared master lookup, used only by GetRMAQty; the barcode methods create a fresh
        /// MasterPropertiesHelper for each body row instead.
        /// </summary>
        MasterPropertiesHelper _mph = new MasterPropertiesHelper();
        /// <summary>
        /// Barcode-type checks that decide whether a product's rows go into the barcode and
        /// attribute fragments; it is applied to the product's IsSerialNoProduct flag.
        /// </summary>
        public BarcodesValidationHelper bvh = new BarcodesValidationHelper();


        /// <summary>
        /// Writes one ExchangeProductsData row for each exchanged item that has a real product,
        /// with LocationId taken from the voucher header rather than the item.
        /// </summary>
        public XElement GetExchangeXElementDataForImporting(List<AccountingExchangeData> accountingExchangeList)
        {
            XElement productsExchDataXEle = new XElement("ExchangeProducts");
            // rNo advances for every list entry, including skipped ones, so RNo values can have
            // gaps. For example, items with product ids 5, 0 and 7 produce rows numbered 1 and 3.
            int rNo = 0;
            foreach (var item in accountingExchangeList)
            {
                rNo++;

                // Entries whose product id is zero or negative are left out, but they still use up
                // a row number.
                if (item.Product.Id > 0)
                {
                    // CF is always 1. Barcode is written to both LineInfo and Barcode, Rate to
                    // both Rate and SalesRate, and DiscRate to both DiscRate and SDiscRate.
                    // VoucherNo carries the item's own TransId, not _transId.
                    XElement productsExchDataXE = new XElement("ExchangeProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("ProductId", item.Product.Id),
                    new XAttribute("UnitId", item.Unit.Id),
                    new XAttribute("CF", 1),
                    new XAttribute("Qty", item.Qty),
                    new XAttribute("Rate", item.Rate),
                    new XAttribute("Gross", item.Gross),
                    new XAttribute("DiscRate", item.DiscRate),
                    new XAttribute("Disc", item.Disc),
                    new XAttribute("GrossMinusDisc", item.GMD),
                    new XAttribute("AssVal", item.AssVal),
                    new XAttribute("CSTRate", item.CSTRate),
                    new XAttribute("CST", item.CST),
                    new XAttribute("VATRate", item.VATRate),
                    new XAttribute("VAT", item.VAT),
                    new XAttribute("Net", item.Net),
                    new XAttribute("ExecutiveId", item.Executive.Id),
                    new XAttribute("LineInfo", item.Barcode),
                    new XAttribute("Barcode", item.Barcode),
                    new XAttribute("SizeId", item.Size.Id),
                    new XAttribute("ColorId", item.Color.Id),
                    new XAttribute("BrandId", item.Brand.Id),
                    new XAttribute("CategoryId", item.Category.Id),
                    new XAttribute("SubCategoryId", item.SubCategory.Id),
                    new XAttribute("TypeId", item.Type.Id),
                    new XAttribute("SubTypeId", item.SubType.Id),
                    new XAttribute("StyleId", item.Style.Id),
                    new XAttribute("VariantId", item.Variant.Id),
                    new XAttribute("StyleNo", item.StyleNo),
                    new XAttribute("SalesRate", item.Rate),
                    new XAttribute("Margin", item.Margin),
                    new XAttribute("SDiscRate", item.DiscRate),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("VoucherNo", item.TransId),
                    new XAttribute("ServiceTaxRate", item.STRate),
                    new XAttribute("ServiceTax", item.ST),
                    new XAttribute("CessRate", item.CessRate),
                    new XAttribute("Cess", item.Cess));

                    productsExchDataXEle.Add(productsExchDataXE);
                }
            }

            return productsExchDataXEle;
        }

        /// <summary>
        /// Writes one BodyTaxAccountsData row for every body row with no filtering, so RNo runs
        /// 1..n in body order. The BED and SHEdCess account ids are always 0, and the cess account
        /// goes under EdCessAccountId.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement taxAccountsDataXEle = new XElement("BodyTaxAccounts");
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                rNo++;

                XElement taxAccountsXE = new XElement("BodyTaxAccountsData",
                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("RNo", rNo),
                   new XAttribute("VATAccountId", item.VATAccountId),
                   new XAttribute("CSTAccountId", item.CSTAccountId),
                   new XAttribute("STAccountId", item.STAccountId),
                   new XAttribute("BEDAccountId", 0),
                   new XAttribute("EdCessAccountId", item.CessAccountId),
                   new XAttribute("SHEdCessAccountId", 0));
                taxAccountsDataXEle.Add(taxAccountsXE);
            }
            return taxAccountsDataXEle;
        }

        /// <summary>
        /// Same layout as GetBodyTaxAccountsDataXElement, but reads the caller's filtered list
        /// instead of _bodyDataSource. RNo therefore follows the position in that list, not in the
        /// body grid.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForImporting(List<AccountingPOSBodyData> filterList)
        {
            XElement taxAccountsDataXEle = new XElement("BodyTaxAccounts");
            int rNo = 0;
            foreach (var item in filterList)
            {
                rNo++;

                XElement taxAccountsXE = new XElement("BodyTaxAccountsData",
                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("RNo", rNo),
                   new XAttribute("VATAccountId", item.VATAccountId),
                   new XAttribute("CSTAccountId", item.CSTAccountId),
                   new XAttribute("STAccountId", item.STAccountId),
                   new XAttribute("BEDAccountId", 0),
                   new XAttribute("EdCessAccountId", item.CessAccountId),
                   new XAttribute("SHEdCessAccountId", 0));
                taxAccountsDataXEle.Add(taxAccountsXE);
            }
            return taxAccountsDataXEle;
        }

        /// <summary>
        /// Emits coupon rows through VoucherDataHelper and returns an empty Coupons element when
        /// the source is null or empty.
        /// </summary>
        public XElement GetCouponsDataXElement()
        {
            XElement couponsDataXEle = new XElement("Coupons");
            int rNo = 0;           

                if (_couponsDataSource != null && _couponsDataSource.Count > 0)  
                {
                    foreach (var item in _couponsDataSource) 
                    {
                        // Only the first Count - 1 entries produce rows. With three coupons, rows
                        // 1 and 2 are written and the third is not. With a single coupon, 0 < 0
                        // fails and nothing is written.
                        if (rNo < _couponsDataSource.Count - 1) 
                        {
                            rNo++;
                            VoucherDataHelper vdh = new VoucherDataHelper();
                            XElement giftVouchersDataXE = vdh.GetCouponsDataXElement(_menuItemId, _transId, rNo, item.Coupons.Id, item.Qty, item.Denomination, item.Total, item.Narration);
                            couponsDataXEle.Add(giftVouchersDataXE);

                        }
                    }
            }

            return couponsDataXEle;
        }


        /// <summary>
        /// Writes only bill adjustments with a positive Adjustments amount. Zero or negative rows
        /// are skipped.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {            
            XElement billsAdjustmentDataXEle = new XElement("BillsAdjusment");
            int rNo = 0;
            foreach (var item in _billsAdjustmentsDataSource)
            {
                if (item.Adjustments > 0)
                {
                    // rNo advances only for rows that are written, so RNo stays contiguous even
                    // when rows are skipped.
                    rNo++;

                    // The adjusted amount is written twice, as PendingSetoffValue and as
                    // AmountAdjust. TabId is always 0.
                    XElement billsAdjustmentDataXE = new XElement("BillsAdjusmentData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("PendingSetoffValue", item.Adjustments),
                    new XAttribute("PendingId", item.PendingId),
                    new XAttribute("Date", item.Date),
                    new XAttribute("VoucherNo", item.VoucherNo),
                    new XAttribute("AgainstTransId", item.AgainstTransId),
                    new XAttribute("PendingRaised", item.PendingRaised),
                    new XAttribute("Balance", item.Balance),
                    new XAttribute("AmountAdjust", item.Adjustments),
                    new XAttribute("TabId", 0));

                    billsAdjustmentDataXEle.Add(billsAdjustmentDataXE);
                }
            }
            return billsAdjustmentDataXEle;
        }

        /// <summary>
        /// Always writes exactly one PendingData row for the whole bill value, tagged with the
        /// given pendingType and the header's branch and party.
        /// </summary>
        public XElement GetPendingDataXElementForAuthorization(PendingType pendingType)
        {

            XElement pendingDataXEle = new XElement("Pending");

            long pendingId = 0;
            // A zero FooterPendingIdForAuth means no pending id is assigned yet, so the shared
            // _pendingId counter is advanced and used. Each such call consumes a new id, even when
            // the element is later discarded.
            if (_summaryData.FooterPendingIdForAuth == 0)
            {
                _pendingId++;
                pendingId = _pendingId;
            }
            else
            {
                // A nonzero id already on the footer is reused, so rebuilding the fragment does
                // not allocate a second id.
                pendingId = _summaryData.FooterPendingIdForAuth;
            }

            XElement pendingDataXE = new XElement("PendingData",
                new XAttribute("PendingId", pendingId),
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 1),
                new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                new XAttribute("PendingBaseId", _headerData.Party.Id),
                new XAttribute("PendingItemId", Convert.ToInt32(ProductPendingItemYesOrNo.PendingItemYes)),
                new XAttribute("PendingValue", _summaryData.BillValue),
                new XAttribute("PendingToBranchId", 0));
            pendingDataXEle.Add(pendingDataXE);

            return pendingDataXEle;
        }

        /// <summary>
        /// Adds a POS-return pending row only when there is a bill value and no amount was paid
        /// back. Otherwise the Pending element is returned empty.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForRetailPOSReturns()
        {

            XElement pendingDataXEle = new XElement("Pending");

            // For example, BillValue 500 with AmountReturn 0 writes a row. BillValue 500 with
            // AmountReturn 500, or BillValue 0, writes none.
            if (_summaryData.BillValue != 0 && _summaryData.AmountReturn == 0)
            {
                long pendingId = 0;
                // Uses FooterPendingId, not the authorization id. A zero value draws the next id
                // from the same _pendingId counter as GetPendingDataXElementForAuthorization.
                if (_summaryData.FooterPendingId == 0)
                {
                    _pendingId++;
                    pendingId = _pendingId;
                }
                else
                {
                    pendingId = _summaryData.FooterPendingId;
                }

                XElement pendingDataXE = new XElement("PendingData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 1),
                new XAttribute("PendingId", pendingId),
                new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.POSRetInPendingNo)),
                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                new XAttribute("PendingBaseId", _headerData.Party.Id),
                new XAttribute("PendingItemId", 0),
                new XAttribute("PendingValue", _summaryData.BillValue),
                new XAttribute("PendingToBranchId", 0));
                pendingDataXEle.Add(pendingDataXE);

            }
            return pendingDataXEle;
        }

        /// <summary>
        /// Earns loyalty points for a sale, but only when a card number is present and the points
        /// definition has a positive AmountValue. That check also keeps the division below from
        /// dividing by zero.
        /// </summary>
        public XElement GetLoyalityPointsXElement()
        {
            decimal loyalityPointsPending = default(decimal);
            
            XElement loyalityPointsXE = new XElement("LoyalityPoints");
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _loyalityPointsDefData.AmountValue > 0)
            {
                // Points are earned on the bill net of exchange and credit-voucher amounts, as a
                // decimal that is not rounded. For example, bill 1200, exchange 150 and credit
                // voucher 50 give 1000; at 1 point per AmountValue 100, that is 10 points.
                loyalityPointsPending = (_summaryData.BillValue - _summaryData.ExchangeAmount - _summaryData.CreditVoucherAmount) * _loyalityPointsDefData.Points / _loyalityPointsDefData.AmountValue;

                XElement loyalityPointsDataXE = new XElement("LoyalityPointsData",
             new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CustomerId", _headerData.Party.Id),
                new XAttribute("CardNo", _headerData.CardNo),
                new XAttribute("Points", loyalityPointsPending),
                new XAttribute("Value", _summaryData.BillValue));
                loyalityPointsXE.Add(loyalityPointsDataXE);


            }
            return loyalityPointsXE;
        }

        /// <summary>
        /// Writes one redemption row when a card number is present and a positive number of points
        /// is being redeemed. It records the available balance next to the redeemed amount.
        /// </summary>
        public XElement GetRedemptionLoyalityPointsXElement()
        {
            XElement loyalityPointsXE = new XElement("LoyalityRedemptionPoints");
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _summaryData.RedimLoyalityPoints > 0)
            {
                XElement loyalityPointsDataXE = new XElement("LoyalityRedemptionPointsData",
             new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CustomerId", _headerData.Party.Id),
                new XAttribute("CardNo", _headerData.CardNo),
                new XAttribute("Points", _summaryData.AvailableLoyalityPoints),
                new XAttribute("RedimPoints", _summaryData.RedimLoyalityPoints)
                );
                loyalityPointsXE.Add(loyalityPointsDataXE);
            }
            return loyalityPointsXE;

        }

        /// <summary>
        /// Reverses earned points for a return against an invoice. Points are computed on the full
        /// BillValue, with no exchange or credit-voucher deduction.
        /// </summary>
        public XElement GetLoyalityPointsXElementForPOSRtAgainstInvoice()
        {
            decimal loyalityPointsPending = default(decimal);
            
            XElement loyalityPointsXE = new XElement("LoyalityPoints");
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _loyalityPointsDefData.AmountValue > 0)
            {
                // For example, BillValue 1000 at 1 point per 100 gives 10, which is written as
                // Points -10 and Value -1000, so downstream totals are reduced.
                loyalityPointsPending = (_summaryData.BillValue) * _loyalityPointsDefData.Points / _loyalityPointsDefData.AmountValue;

                XElement loyalityPointsDataXE = new XElement("LoyalityPointsData",
             new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CustomerId", _headerData.Party.Id),
                new XAttribute("CardNo", _headerData.CardNo),
                new XAttribute("Points", -loyalityPointsPending),
                new XAttribute("Value", -_summaryData.BillValue));
                loyalityPointsXE.Add(loyalityPointsDataXE);
            }
            return loyalityPointsXE;
        }

        /// <summary>
        /// Reverses a redemption for a return against an invoice. The row appears only when
        /// RevRedeemLoyalityPoints is positive, and it is written negated, while Points keeps the
        /// positive available balance.
        /// </summary>
        public XElement GetRedemptionLoyalityPointsXElementForPOSRtAgainstInvoice()
        {
            XElement loyalityPointsXE = new XElement("LoyalityRedemptionPoints");
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _summaryData.RevRedeemLoyalityPoints > 0)
            {
                XElement loyalityPointsDataXE = new XElement("LoyalityRedemptionPointsData",
             new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CustomerId", _headerData.Party.Id),
                new XAttribute("CardNo", _headerData.CardNo),
                new XAttribute("Points", _summaryData.AvailableLoyalityPoints),
                new XAttribute("RedimPoints", -_summaryData.RevRedeemLoyalityPoints));
                loyalityPointsXE.Add(loyalityPointsDataXE);
            }
            return loyalityPointsXE;
        }

        /// <summary>
        /// Registers the header's card number against the party only when newCard is true.
        /// Otherwise the LoyalityCard element is returned empty.
        /// </summary>
        public XElement GetNewLoyalityCardXElement(bool newCard)
        {
            XElement loyalityCardXE = new XElement("LoyalityCard");
            if (newCard)
            {
                XElement loyalityCardDataXE = new XElement("LoyalityCardData",
                    new XAttribute("MstId", _headerData.Party.Id),
                    new XAttribute("CardNo", _headerData.CardNo));
                loyalityCardXE.Add(loyalityCardDataXE);
            }
            return loyalityCardXE;
        }

        /// <summary>
        /// Builds barcode rows for POS return lines with positive quantity, but only for products
        /// that pass ValidationForAllBarcodeTypes. Rows with zero or negative Qty produce nothing.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForPOSReturns()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement productsDataXEle = new XElement("AccountingBarcodes");
            int rNo = 0;
            // count advances once for each positive-quantity body row that is processed, and rNo
            // advances once for each barcode row written. Both values are passed to the helper.
            int count = 0;
            foreach (var item in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count)
                {
                    if (item.Qty > 0)
                    {
                        if (!item.FromExcessAdvWindow)
                        {
                            // count advances before validation, so a product that fails the check
                            // still uses up a count value even though no row is written.
                            count++;

                            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                            if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                            {
                                rNo++;

                                // A normal line writes a single row keyed by the line's Barcode,
                                // with its full Qty and UPLUG.
                                XElement productsDataXE = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, count, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                item.Barcode, item.Product.Id, item.Color.Id, item.Size.Id,
                                item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0,
                                item.Qty, 0, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT,
                                item.SalesRate, item.Currency.Id, item.ExchangeRate, item.ExpiryDateAsString,
                                item.MRP, item.Type.Id, item.SubType.Id,
                                item.Style.Id, item.Variant.Id, item.MarginPercentage,
                                item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, item.SchemeQty, item.BSchemeDiscRate);

                                productsDataXEle.Add(productsDataXE);
                            }
                        }
                        else
                        {
                            count++;

                            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                            if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                            {
                                // Lines from the excess/advance window write one row per RMA
                                // entry, keyed by its SerialNo, with UPLUG 0. For example, a line
                                // with three serials gives rows rNo 1..3 that all share the same
                                // count.
                                foreach (RMAData rmaData in item.RMADataSource)
                                {
                                    rNo++;

                                    XElement productsDataXE = vdh.GetAccountingBarcodesXelementData(
                                    _menuItemId, _transId, rNo, count, _headerData.Branch.Id,
                                    _headerData.Location.Id, _headerData.StorageBin.Id,
                                    rmaData.SerialNo, item.Product.Id, item.Color.Id, item.Size.Id,
                                    item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0,
                                    GetRMAQty(item.IsUnique, item.Qty, item.Product),
                                    0, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT,
                                    item.SalesRate, item.Currency.Id, item.ExchangeRate, item.ExpiryDateAsString,
                                    item.MRP, item.Type.Id, item.SubType.Id,
                                    item.Style.Id, item.Variant.Id, item.MarginPercentage,
                                    item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, 0, item.SchemeQty, item.BSchemeDiscRate);

                                    productsDataXEle.Add(productsDataXE);
                                }
                            }
                        }
                    }
                }
            }            
            return productsDataXEle;
        }

        /// <summary>
        /// Simplified barcode rows for POS returns. Only non-excess lines with positive quantity
        /// are written, and no barcode-type validation is done.
        /// </summary>
        public XElement GetSMProductsBarcodeDataXElementRowWiseForPOSReturns()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement productsDataXEle = new XElement("AccountingBarcodes");
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count)
                {
                    if (item.Qty > 0)
                    {
                        if (!item.FromExcessAdvWindow)
                        {
                            // rNo is passed as both row numbers, so the two match on every row.
                            rNo++;

                            // ConsignmentNo fills the barcode position and PartNo2 a later slot.
                            // Most product attributes are zeroed, and currency and exchange rate
                            // come from the header rather than the line.
                            XElement productsDataXE = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, rNo, _headerData.Branch.Id,
                            _headerData.Location.Id, _headerData.StorageBin.Id,
                            item.ConsignmentNo, item.Product.Id, 0, 0,
                            0, 0, 0, 0,
                            item.Qty, 0, 0, string.Empty, item.PartNo2, 0, 0, 0,
                            item.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsString,
                            item.MRP, 0, 0,
                            0, 0, 0,
                            item.SaleDiscPercentage, 0, string.Empty, 0, 0, 0);

                            productsDataXEle.Add(productsDataXE);
                        }
                    }
                }
            }
            return productsDataXEle;
        }

        /// <summary>
        /// Same row selection as GetSMProductsBarcodeDataXElementRowWiseForPOSReturns, used for
        /// returns against an invoice.
        /// </summary>
        public XElement GetSMProductsBarcodeDataXElementRowWiseForPOSReturnsAgainstInVoice()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement productsDataXEle = new XElement("AccountingBarcodes");
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count)
                {
                    if (item.Qty > 0)
                    {
                        if (!item.FromExcessAdvWindow)
                        {
                            rNo++;

                            // PartNo2 and ConsignmentNo trade places here: PartNo2 fills the
                            // barcode position and ConsignmentNo the later slot.
                            XElement productsDataXE = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, rNo, _headerData.Branch.Id,
                            _headerData.Location.Id, _headerData.StorageBin.Id,
                            item.PartNo2, item.Product.Id, 0, 0,
                            0, 0, 0, 0,
                            item.Qty, 0, 0, string.Empty, item.ConsignmentNo, 0, 0, 0,
                       
                               item.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsString,
                            item.MRP, 0, 0,
                            0, 0, 0,
                            item.SaleDiscPercentage, 0, string.Empty, 0, 0, 0);


                            productsDataXEle.Add(productsDataXE);
                        }
                    }
                }
            }
            return productsDataXEle;
        }

        /// <summary>
        /// Writes barcode attribute rows for every body row whose product passes
        /// ValidationForAllBarcodeTypes, with no quantity or excess-window filter. There is one row
        /// per RMA entry.
        /// </summary>
        public XElement GetProductsBarcodeAttributesDataXElement()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeAttributeXEle = new XElement("BarcodeAttribute");
            int rNo = 0;
            foreach (var item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count)
                {
                    rNo++;

                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        foreach (var rmaData in item.RMADataSource)
                        {
                            // Each attribute row is keyed by the RMA serial and tied to the header
                            // party. A body row with an empty RMADataSource adds nothing.
                            XElement barcodeAttributesXE = vdh.GetBarcodeAttributesXelementData(
                                rmaData.SerialNo, _headerData.Party.Id, item.Brand.Id, item.Category.Id,
                                item.SubCategory.Id, item.ConsignmentNo, item.PartNo2, item.RatioWithVAT, item.RatioWithoutVAT, item.Currency.Id,
                                item.ExchangeRate, item.ExpiryDateAsString, item.MRP, 0, 0, 0,
                                0);

                            barcodeAttributeXEle.Add(barcodeAttributesXE);
                        }
                    }
                }
            }
            return barcodeAttributeXEle;
        }

        /// <summary>
        /// Writes one barcode row per gift voucher in grid order, numbering them 1..n with the
        /// header branch.
        /// </summary>
        public XElement GetGiftVoucherBarcodesSalesDataXElementRowWise()
        {
            XElement giftVoucherBarcodeXEle = new XElement("GiftVoucherBarcodes");
            int rNo = 0;
            foreach (var item in _giftVouchersDataSource)
            {
                rNo++;

                VoucherDataHelper vdh = new VoucherDataHelper();
                XElement giftVouchersDataXE = vdh.GetGiftVoucherBarcodesXElement(_menuItemId, _transId, item.GiftVoucherNo, rNo, _headerData.Branch.Id, item.GiftVoucher.Id,
                    item.Validity, item.ExpiryDateAsString, 0, 1, item.VoucherValue, item.IssuedDateAsString, item.Remarks);

                giftVoucherBarcodeXEle.Add(giftVouchersDataXE);
            }

            return giftVoucherBarcodeXEle;
        }

        /// <summary>
        /// Returns the quantity to record on each serial row. It returns qty unless IsUnique is 1
        /// and the product fails ValidationForBatchBarcodeTypes, in which case it returns 1.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, CommonMstData product)
        {
            // Only IsUnique equal to 1 triggers the master lookup. Any other value, including 0,
            // returns qty unchanged.
            if (isUnique.Equals(1))
            {
                MstBaseUnitData mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(product.Id);
                if (bvh.ValidationForBatchBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                {
                    return qty;
                }
                else
                {
                    // A unique product that is not a batch barcode type counts 1 per serial. For
                    // example, three serial rows then total 3 instead of three times the line
                    // quantity.
                    return 1;
                }
            }
            else
            {
                return qty;
            }
        }


    }
}
