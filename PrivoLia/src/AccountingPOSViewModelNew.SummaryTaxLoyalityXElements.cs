/*
 * Builds the XML fragments that a point-of-sale voucher is saved with: the bill summary, exchange
 * products, per-row tax accounts, coupons, bill adjustments, loyalty earning and redemption, a new
 * loyalty card, barcode attributes of serial-numbered products and gift-voucher barcodes. Each
 * builder returns one root element holding zero or more data children, whose attributes come from
 * the view model's shared state (_menuItemId, _transId, _summaryData, _headerData and the row
 * collections) or, in the importing variants, from a list passed in. Row builders number their
 * children in an RNo attribute that starts at 1. When nothing qualifies, the result is an empty
 * root element, never null. The builders only read that shared state, so they should run once the
 * summary and rows hold their final values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BrivaVio;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Windows;
namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {
        /// <summary>
        /// Packs the current bill totals from _summaryData into a single SummaryData child under a
        /// Summary root. Several tax and discount columns are written as fixed zeros, and
        /// OtherCosts carries TotalBillDisc rather than a separate cost figure.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement summaryListRoot = new XElement("Summary");
            // Payment adds up every tender: cash, credit voucher, exchange, redeemed value,
            // coupons, adjusted amount, gift voucher and card. For example, 500 cash, 200 card and
            // 100 exchange with the rest at 0 give Payment 800. Balance is copied from
            // BalanceTotal as already computed and is not derived from Payment here.
            XElement summaryDataXEle = new XElement("SummaryData",
                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("Qty", _summaryData.Qty),
                   new XAttribute("QtyInBase", _summaryData.Qty),
                   new XAttribute("Gross", _summaryData.Gross),
                   new XAttribute("Disc", _summaryData.Disc),
                   new XAttribute("AddlDisc", 0.0),
                   new XAttribute("GrossMinusDisc", 0.0),
                   new XAttribute("AssVal", _summaryData.AssVal),
                   new XAttribute("ServiceTax", _summaryData.ST),
                   new XAttribute("BED", 0),
                   new XAttribute("EdCess", _summaryData.Cess),
                   new XAttribute("SHEdCess", 0.0),
                   new XAttribute("CST", _summaryData.CST),
                   new XAttribute("VAT", _summaryData.VAT),
                   new XAttribute("AddlVAT", 0),
                   new XAttribute("Net", _summaryData.Net),
                   new XAttribute("Charges", _summaryData.Charges),
                   new XAttribute("Deductions", _summaryData.Deductions),
                   new XAttribute("RoundoffTypeId", _summaryData.RoundoffType.Id),
                   new XAttribute("Roundoff", _summaryData.Roundoff),
                   new XAttribute("BillValue", _summaryData.BillValue),
                   new XAttribute("Adjusted", _summaryData.Adjusted),
                   new XAttribute("Payment", _summaryData.Cash + _summaryData.CreditVoucherAmount + _summaryData.ExchangeAmount + _summaryData.RedimValue + _summaryData.CouponsAmount + _summaryData.Adjusted + _summaryData.GiftVoucherAmount + _summaryData.Card),
                   new XAttribute("Balance", _summaryData.BalanceTotal),
                   new XAttribute("BillDiscRate", _summaryData.BillDiscRate),
                   new XAttribute("BillDisc", _summaryData.BillDisc),
                   new XAttribute("TDS", decimal.Zero),
                   new XAttribute("OtherCosts", _summaryData.TotalBillDisc));

            summaryListRoot.Add(summaryDataXEle);
            return summaryListRoot;
        }

        /// <summary>
        /// Builds the Summary element for an imported bill from the given rows instead of from
        /// _summaryData. Quantities, gross, discount and taxes are sums over filterList, but EdCess
        /// and RoundoffTypeId are still read from the current _summaryData, so that object must
        /// already be set up before this runs.
        /// </summary>
        public XElement GetSummaryDataXElementForImporting(List<AccountingPOSBodyDataNew> filterList)
        {
            decimal net;
            net = 0;
            // Net is the sum of the rows' Net values; for an empty list Sum returns 0, so every
            // total and the bill value come out as zero.
            net = filterList.Sum(x => x.Net);
            // Rounds to whole units with midpoints going away from zero, so 1234.50 becomes 1235
            // and -2.5 becomes -3. The default banker's rounding would give 1234 and -2 instead.
            var roundOff = decimal.Round(net, 0, MidpointRounding.AwayFromZero);
            // Roundoff holds the signed adjustment, so Net + Roundoff always equals BillValue. For
            // example, a net of 99.40 rounds to 99 and gives a Roundoff of -0.40.
            var roundOffDiff = roundOff - net;
            XElement summaryListRoot = new XElement("Summary");
            // An imported bill is written as fully settled: Payment equals the rounded BillValue,
            // and Balance, charges, deductions, adjustments and bill discounts are all zero.
            XElement summaryDataXEle = new XElement("SummaryData",
                   new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                   new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                   new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                   new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                   new XAttribute("AddlDisc", 0.0),
                   new XAttribute("GrossMinusDisc", 0.0),
                   new XAttribute("AssVal", 0.0),
                   new XAttribute("ServiceTax", filterList.Sum(x => x.ST)),
                   new XAttribute("BED", 0),
                   new XAttribute("EdCess", _summaryData.Cess),
                   new XAttribute("SHEdCess", 0.0),
                   new XAttribute("CST", filterList.Sum(x => x.CST)),
                   new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                   new XAttribute("AddlVAT", 0),
                   new XAttribute("Net", net),
                   new XAttribute("Charges", decimal.Zero),
                   new XAttribute("Deductions", decimal.Zero),
                   new XAttribute("RoundoffTypeId", _summaryData.RoundoffType.Id),
                   new XAttribute("Roundoff", roundOffDiff),
                   new XAttribute("BillValue", roundOff),
                   new XAttribute("Adjusted", decimal.Zero),
                   new XAttribute("Payment", roundOff),
                   new XAttribute("Balance", decimal.Zero),
                   new XAttribute("BillDiscRate", decimal.Zero),
                   new XAttribute("BillDisc", decimal.Zero),
                   new XAttribute("TDS", decimal.Zero),
                   new XAttribute("OtherCosts", decimal.Zero)
                   );
            summaryListRoot.Add(summaryDataXEle);
            return summaryListRoot;
        }

        /// <summary>
        /// Emits one ExchangeProductsData child per exchange row with a positive Qty. Rows with a
        /// zero or negative quantity are left out and do not use up a row number.
        /// </summary>
        public XElement GetExchangeXElementData()
        {
            XElement exchangeProductsListRoot = new XElement("ExchangeProducts");
            int rNo = 0;
            foreach (AccountingExchangeData item in _exchangebodyDataSource)
            {
                // The counter advances only inside this check, so RNo stays consecutive (1, 2, 3
                // and so on) over the rows actually written, even when rows in between are
                // skipped.
                if (item.Qty > decimal.Zero)
                {
                    rNo++;
                    // Each row carries CF 1 and the location from the header. LineInfo and Barcode
                    // both hold the row's barcode, SalesRate repeats Rate, and SDiscRate repeats
                    // DiscRate. GrossMinusDisc comes from BillDiscAfterNet here, while the
                    // importing variant uses GMD. Every navigation property (Product, Unit,
                    // Executive, Size, Color, Brand and so on) is read for its Id.
                    XElement exchangeProductsDataXEle = new XElement("ExchangeProductsData",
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
                        new XAttribute("GrossMinusDisc", item.BillDiscAfterNet),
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
                        new XAttribute("Cess", item.Cess)
                        );
                    exchangeProductsListRoot.Add(exchangeProductsDataXEle);
                }
            }
            return exchangeProductsListRoot;
        }

        /// <summary>
        /// Produces the same element shape for a supplied list, but filters on a positive
        /// Product.Id instead of a positive Qty.
        /// </summary>
        public XElement GetExchangeXElementDataForImporting(List<AccountingExchangeData> accountingExchangeList)
        {
            XElement exchangeProductsListRoot = new XElement("ExchangeProducts");
            int rNo = 0;
            foreach (AccountingExchangeData item in accountingExchangeList)
            {
                // The counter advances before the filter, so RNo follows each row's position in
                // the input list. With rows whose product ids are 5, 0 and 7, the two rows written
                // get RNo 1 and 3.
                rNo++;
                if (item.Product.Id > 0)
                {
                    XElement exchangeProductsDataXEle = new XElement("ExchangeProductsData",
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
                        new XAttribute("Cess", item.Cess)
                        );
                    exchangeProductsListRoot.Add(exchangeProductsDataXEle);
                }
            }
            return exchangeProductsListRoot;
        }

        /// <summary>
        /// Writes one BodyTaxAccountsData per body row with no filter, so the nth row gets RNo n.
        /// The BED and SHEdCess account ids are fixed at zero, while EdCessAccountId takes the
        /// row's CessAccountId.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement bodyTaxAccountsListRoot = new XElement("BodyTaxAccounts");
            int rNo = 0;
            foreach (AccountingPOSBodyDataNew item in _bodyDataSource)
            {
                rNo++;
                XElement bodyTaxAccountsDataXEle = new XElement("BodyTaxAccountsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("VATAccountId", item.VATAccountId),
                    new XAttribute("CSTAccountId", item.CSTAccountId),
                    new XAttribute("STAccountId", item.STAccountId),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", item.CessAccountId),
                    new XAttribute("SHEdCessAccountId", 0)
                    );
                bodyTaxAccountsListRoot.Add(bodyTaxAccountsDataXEle);
            }
            return bodyTaxAccountsListRoot;
        }

        /// <summary>
        /// Works like the method above but reads the supplied filterList instead of
        /// _bodyDataSource, numbering rows in list order.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForImporting(List<AccountingPOSBodyDataNew> filterList)
        {
            XElement bodyTaxAccountsListRoot = new XElement("BodyTaxAccounts");
            int rNo = 0;
            foreach (AccountingPOSBodyDataNew item in filterList)
            {
                rNo++;
                XElement bodyTaxAccountsDataXEle = new XElement("BodyTaxAccountsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("VATAccountId", item.VATAccountId),
                    new XAttribute("CSTAccountId", item.CSTAccountId),
                    new XAttribute("STAccountId", item.STAccountId),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", item.CessAccountId),
                    new XAttribute("SHEdCessAccountId", 0)
                    );
                bodyTaxAccountsListRoot.Add(bodyTaxAccountsDataXEle);
            }
            return bodyTaxAccountsListRoot;
        }

        /// <summary>
        /// Builds coupon rows through VoucherDataHelper. A null or empty coupon source gives an
        /// empty Coupons root without any looping.
        /// </summary>
        public XElement GetCouponsDataXElement()
        {
            XElement couponsListRoot = new XElement("Coupons");
            int rNo = 0;
            if (_couponsDataSource != null && _couponsDataSource.Count > 0)
            {
                foreach (CouponsBodyData item in _couponsDataSource)
                {
                    if (rNo < _couponsDataSource.Count - 1)
                    {
                        rNo++;
                        // A fresh VoucherDataHelper is created for each coupon. It receives the
                        // menu item, the transaction, the running RNo and the coupon's id,
                        // quantity, denomination, total and narration.
                        XElement couponsDataXEle = new VoucherDataHelper().GetCouponsDataXElement(_menuItemId, _transId, rNo,
                            item.Coupons.Id, item.Qty, item.Denomination, item.Total, item.Narration);
                        couponsListRoot.Add(couponsDataXEle);
                    }
                }
            }
            return couponsListRoot;
        }

        /// <summary>
        /// Writes only the bill rows whose Adjustments amount is positive, numbering them
        /// consecutively among themselves. The same amount fills both PendingSetoffValue and
        /// AmountAdjust, and TabId is always 0.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement billsAdjustmentsRoot = new XElement("BillsAdjusment");
            int rNo = 0;
            foreach (BillsAdjustmentsData item in _billsAdjustmentsDataSource)
            {
                if (item.Adjustments > 0)
                {
                    rNo++;
                    XElement billsAdjustmentsDataXEle = new XElement("BillsAdjusmentData",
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
                        new XAttribute("TabId", 0)
                        );
                    billsAdjustmentsRoot.Add(billsAdjustmentsDataXEle);
                }
            }
            return billsAdjustmentsRoot;
        }

        /// <summary>
        /// Earns points only when the header has a non-empty card number and the points definition
        /// has a positive AmountValue. That second check also keeps the division below from ever
        /// dividing by zero.
        /// </summary>
        public XElement GetLoyalityPointsXElement()
        {
            decimal loyalityPoints;
            loyalityPoints = 0;
            XElement loyalityPointsRoot = new XElement("LoyalityPoints");
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _loyalityPointsDefData.AmountValue > 0)
            {
                // Points scale linearly with the bill value and are not rounded to whole points.
                // For example, BillValue 1250, Points 1 and AmountValue 100 give 1250 * 1 / 100 =
                // 12.5 points.
                loyalityPoints = _summaryData.BillValue * _loyalityPointsDefData.Points / _loyalityPointsDefData.AmountValue;
                // The customer id comes from the header party, and Value records the bill value
                // the points were earned on.
                XElement loyalityPointsDataXEle = new XElement("LoyalityPointsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("CustomerId", _headerData.Party.Id),
                    new XAttribute("CardNo", _headerData.CardNo),
                    new XAttribute("Points", loyalityPoints),
                    new XAttribute("Value", _summaryData.BillValue)
                    );
                loyalityPointsRoot.Add(loyalityPointsDataXEle);
            }
            return loyalityPointsRoot;
        }

        /// <summary>
        /// Writes a redemption row only when a card number is present and RedimLoyalityPoints is
        /// above zero. Otherwise the LoyalityRedemptionPoints root comes back empty.
        /// </summary>
        public XElement GetRedemptionLoyalityPointsXElement()
        {
            XElement loyalityPointsRoot = new XElement("LoyalityRedemptionPoints");
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _summaryData.RedimLoyalityPoints > decimal.Zero)
            {
                // Points carries the AvailableLoyalityPoints figure, and RedimPoints carries the
                // amount redeemed on this bill.
                XElement loyalityRedemptionPointsDataXEle = new XElement("LoyalityRedemptionPointsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("CustomerId", _headerData.Party.Id),
                    new XAttribute("CardNo", _headerData.CardNo),
                    new XAttribute("Points", _summaryData.AvailableLoyalityPoints),
                    new XAttribute("RedimPoints", _summaryData.RedimLoyalityPoints)
                    );
                loyalityPointsRoot.Add(loyalityRedemptionPointsDataXEle);
            }
            return loyalityPointsRoot;
        }

        /// <summary>
        /// The caller decides whether the card is new. When it is, the header party id is written
        /// as MstId together with the card number; when it is not, the LoyalityCard root stays
        /// empty.
        /// </summary>
        public XElement GetNewLoyalityCardXElement(bool newCard)
        {
            XElement loyalityCardRoot = new XElement("LoyalityCard");
            if (newCard)
            {
                XElement loyalityCardDataXEle = new XElement("LoyalityCardData",
                    new XAttribute("MstId", _headerData.Party.Id),
                    new XAttribute("CardNo", _headerData.CardNo)
                    );
                loyalityCardRoot.Add(loyalityCardDataXEle);
            }
            return loyalityCardRoot;
        }

        /// <summary>
        /// Collects barcode attribute rows for body rows whose product passes the serial-number
        /// check. Each qualifying body row adds one element per RMA entry, keyed by that entry's
        /// serial number.
        /// </summary>
        public XElement GetProductsBarcodeAttributesDataXElement()
        {
            var voucherHelper = new VoucherDataHelper();
            XElement barcodeAttributesListRoot = new XElement("BarcodeAttribute");
            int rNo = 0;
            foreach (AccountingPOSBodyDataNew item in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count)
                {

                    rNo++;
                    // Looks up the base-unit master record for the row's product, once per body
                    // row. Its IsSerialNoProduct flag decides whether the row's RMA entries are
                    // written.
                    var baseunity = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(baseunity.IsSerialNoProduct))
                    {
                        foreach (RMAData rmaItem in item.RMADataSource)
                        {
                            // Party, brand, category, consignment, part number, VAT ratios,
                            // currency, exchange rate, expiry and MRP come from the body row and
                            // are the same for each of its serials. The four trailing 0L arguments
                            // are passed as zeros.
                            XElement barcodeAttributesDataXEle = voucherHelper.GetBarcodeAttributesXelementData(
                                rmaItem.SerialNo, _headerData.Party.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id,
                                item.ConsignmentNo, item.PartNo2, item.RatioWithVAT, item.RatioWithoutVAT, item.Currency.Id,
                                item.ExchangeRate, item.ExpiryDateAsString,item.MRP, 0L, 0L, 0L, 0L
                                );
                            barcodeAttributesListRoot.Add(barcodeAttributesDataXEle);
                        }
                    }
                }
            }
            return barcodeAttributesListRoot;
        }

        /// <summary>
        /// Writes one gift-voucher barcode element per issued voucher, with no filter, numbered
        /// from 1 and tagged with the header's branch.
        /// </summary>
        public XElement GetGiftVoucherBarcodesSalesDataXElementRowWise()
        {
            XElement GiftVoucherListRoot = new XElement("GiftVoucherBarcodes");
            int rNo = 0;
            foreach (GiftVouchersIssueHeaderData item in _giftVouchersDataSource)
            {
                rNo++;
                // Passes each voucher's number, id, validity, expiry, value, issue date and
                // remarks. The two fixed decimal arguments 0 and 1 are the same for every voucher.
                XElement GiftVoucherDataXEle = new VoucherDataHelper().GetGiftVoucherBarcodesXElement(_menuItemId, _transId, item.GiftVoucherNo, rNo,
                _headerData.Branch.Id, item.GiftVoucher.Id, item.Validity, item.ExpiryDateAsString, 0M, 1M, item.VoucherValue,
                item.IssuedDateAsString, item.Remarks
                );
                GiftVoucherListRoot.Add(GiftVoucherDataXEle);
            }
            return GiftVoucherListRoot;
        }

        /// <summary>
        /// Reloads the body of a copied voucher, including its barcode attributes, from the two
        /// elements, then refreshes the summary.
        /// </summary>
        public void FillValuesOfTheTransactionForTheCopyVNoOfBarcodeAttributes(XElement editedDataXEle, XElement xele)
        {
            BodyFillingValuesForBarcodeAttributes(editedDataXEle, xele);
            // Runs after the body fill, so any totals the summary update derives from the body
            // rows see the newly filled rows.
            UpdateSummaryData();
        }
    }
}
