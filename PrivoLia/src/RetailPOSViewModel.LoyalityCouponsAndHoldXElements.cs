/*
 * Serializes the point-of-sale view model's in-memory state into XML fragments that the existing
 * comments describe as SQL Server input. Each method builds one root element, adds one child per
 * qualifying row and returns the root even when it has no children. All of them read shared
 * fields: _menuItemId, _transId, _headerData, _summaryData and the various row collections. No
 * method calls another. The one order dependency is that the hold-products method renumbers each
 * body row's RNo, and the product-barcode method reads RNo straight from those rows.
 */
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using TalleTor.DataModel;
using System.Linq;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using static TalleTor.Constants.LoginUserSession;

namespace PrivoLia
{
    public partial class RetailPOSViewModel
    {











        /// <summary>  
        /// Get RedemptionLoyalityPointsXElement Data To XML For SQl Server..
        /// </summary>
        /// <returns>XElement data</returns>
        public XElement GetRedemptionLoyalityPointsXElement()
        {
            // The root is returned whether or not a child is added, so callers always get a
            // "LoyalityRedemptionPoints" element.
            XElement loyalityPointsXml = new XElement("LoyalityRedemptionPoints");

            // A redemption row is written only when a card number is present and a positive number
            // of points is being redeemed. A blank card or zero or negative points gives the empty
            // root.
            if (!string.IsNullOrEmpty(this._headerData.CardNo) && this._summaryData.RedimLoyalityPoints > 0)
            {
                // Points carries the available balance and RedimPoints carries the amount redeemed
                // now. CustomerId comes from the header party's Id.
                XElement lrXml = new XElement("LoyalityRedemptionPointsData", new XAttribute("MenuItemId", this._menuItemId), new XAttribute("TransId", this._transId), new XAttribute("CustomerId", this._headerData.Party.Id), new XAttribute("CardNo", this._headerData.CardNo), new XAttribute("Points", this._summaryData.AvailableLoyalityPoints), new XAttribute("RedimPoints", this._summaryData.RedimLoyalityPoints));
                loyalityPointsXml.Add(lrXml);
            }

            return loyalityPointsXml;
        }

        /// <summary>  
        /// Get Coupons Data To XML For SQl Server..
        /// </summary>
        /// <returns>XElement data</returns>
        public XElement GetCouponsDataXElement()
        {
            XElement couponsXml = new XElement("Coupons");

            // rNo serves both as the 1-based row number and as the guard below.
            int rNo = 0;
            // A null or empty coupon collection yields the empty "Coupons" root.
            if (_couponsDataSource != null && _couponsDataSource.Count > 0)
            {
                foreach (var item in _couponsDataSource)
                {
                    // This guard lets rNo reach at most Count - 1, so the last entry in the
                    // collection is never written. With three coupons, the first two are emitted
                    // as rows 1 and 2 and the third is passed over.
                    if (rNo < _couponsDataSource.Count - 1)
                    {
                        rNo++;
                        // A new VoucherDataHelper is created for each coupon, and it builds the
                        // row element from the coupon's id, quantity, denomination, total and
                        // narration.
                        XElement couponsItemXml = new VoucherDataHelper().GetCouponsDataXElement(this._menuItemId, this._transId, rNo, item.Coupons.Id, item.Qty, item.Denomination, item.Total, item.Narration);
                        couponsXml.Add(couponsItemXml);
                    }
                }
            }

            return couponsXml;
        }

        /// <summary>
        /// Get Copy VNo Data To XML For SQl Server..
        /// </summary>
        /// <returns>XElement data</returns>
        public XElement GetCopyVNoDataXElement()
        {
            XElement copyVNoXml = new XElement("CopyVNo");


            // Row numbers start at 1 and follow the collection's order.
            int rNo = 0;
            foreach (var item in _copyVNoDataSource)
            {
                rNo++;

                // Only the date, the copy-voucher text (as ChitName) and the row's TransId (as
                // ChitNameId) vary per row. Every other attribute is a fixed zero or empty string.
                XElement copyVNoItemXml = new XElement("CopyVNoData", new XAttribute("MenuItemId", this._menuItemId), new XAttribute("TransId", this._transId), new XAttribute("Date", item.VoucherDateAsString), new XAttribute("BranchId", 0), new XAttribute("ChitName", item.CopyVoucher), new XAttribute("ChitNo", 0), new XAttribute("Raised", 0), new XAttribute("RNo", rNo), new XAttribute("MemberName", string.Empty), new XAttribute("MemberRec", 0), new XAttribute("Remarks", string.Empty), new XAttribute("ProcessingFee", 0), new XAttribute("ChitNameId", item.TransId), new XAttribute("MstId", 0));

                copyVNoXml.Add(copyVNoItemXml);
            }

            return copyVNoXml;
        }

        /// <summary>  
        /// Get Gift Vouchers Barcodes Sales Data XElement RowWise For SQl Server..
        /// </summary>
        /// <returns>XElement data</returns>
        public XElement GetGiftVoucherBarcodesSalesDataXElementRowWise()
        {
            XElement giftVouchersXml = new XElement("GiftVoucherBarcodes");

            // rNo numbers gift vouchers 1, 2, 3… in collection order, and every voucher is
            // written.
            int rNo = 0;
            foreach (var item in _giftVouchersDataSource)
            {
                rNo++;

                // The branch comes from the header rather than the voucher row. The literal 0 and
                // 1 arguments are passed unchanged for every row.
                XElement giftVouchersItemXml = new VoucherDataHelper().GetGiftVoucherBarcodesXElement(this._menuItemId, this._transId, item.GiftVoucherNo, rNo, this._headerData.Branch.Id, item.GiftVoucher.Id, item.Validity, item.ExpiryDateAsString, 0, 1, item.VoucherValue, item.IssuedDateAsString, item.Remarks);
                giftVouchersXml.Add(giftVouchersItemXml);
            }

            return giftVouchersXml;
        }

        /// <summary>  
        /// Get Products Barcode Sales Data XElement RowWise For SQl Server..
        /// </summary>
        /// <returns>XElement data</returns>
        public XElement GetProductsBarcodeSalesDataXElementRowWise()
        {
            // A single helper instance is reused for every barcode row in this method.
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement barcodesXml = new XElement("AccountingBarcodes");

            foreach (var item in _bodyDataSource)
            {
                // Master base-unit data is looked up by product id for each body row, so a sale
                // with n rows does n lookups.
                MstBaseUnitData mbud = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                // A row is written only when bvh.ValidationForAllBarcodeTypes returns true for
                // that product's serial-number flag.
                if (bvh.ValidationForAllBarcodeTypes(mbud.IsSerialNoProduct) == true)
                {
                    // The row's existing RNo fills both row-number arguments, so output numbering
                    // follows whatever RNo the rows already hold; the hold-products method sets it
                    // to 1..n. Location, storage bin and exchange rate come from the header, while
                    // currency and the other fields come from the row.
                    XElement barcodeItemXml = vdh.GetAccountingBarcodesXelementData(this._menuItemId, this._transId, item.RNo, item.RNo, this._headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.Barcode, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0/*FreeUnitId*/, 0/*FreeQty*/, item.Qty, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.Currency.Id, _headerData.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, 0, 0);
                    barcodesXml.Add(barcodeItemXml);
                }
            }

            return barcodesXml;
        }

        /// <summary>  
        /// Get Exchange Products Barcodes Sales Data XElement RowWise For SQl Server..
        /// </summary>
        /// <returns>XElement data</returns>
        public XElement GetExchangeProductsBarcodeSalesDataXElementRowWise()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement barcodesXml = new XElement("AccountingExchangeBarcodes");

            // rNo counts every exchange row with a positive quantity, whether or not it passes
            // validation.
            int rNo = 0;
            // inRNo counts only rows that are actually written. For quantities 2, 0, 1, 3 where
            // the third row fails validation, the written pairs (inRNo, rNo) are (1, 1) and (2,
            // 3).
            int inRNo = 0;

            foreach (var item in this._exchangebodyDataSource)
            {
                // Rows with zero or negative quantity are skipped entirely and do not advance
                // either counter.
                if (item.Qty > 0)
                {
                    rNo++;
                    MstBaseUnitData mbud = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(mbud.IsSerialNoProduct) == true)
                    {
                        inRNo++;
                        // Unlike the sales-barcode call, this passes the row quantity in the
                        // argument after FreeUnitId and 0 in the Qty position. It also takes
                        // SRate, currency and exchange rate from the row instead of SalesRate and
                        // the header.
                        XElement barcodeItemXml = vdh.GetAccountingBarcodesXelementData(this._menuItemId, this._transId, inRNo, rNo, this._headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.Barcode, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, item.Qty, 0/*Qty*/, item.Rate, item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, 0, 0);

                        barcodesXml.Add(barcodeItemXml);
                    }
                }
            }

            return barcodesXml;
        }

        /// <summary>  
        /// Hold Header DataXML.
        /// </summary>
        /// <returns>XElement data</returns>
        public XElement GetHeaderDataXElementForHoldTransaction()
        {
            XElement headerDataXml = new XElement("Header");

            // MenuItemId is fixed to AccountingSalesP instead of using _menuItemId, and DueDate is
            // today's local date as yyyy-MM-dd. Cash, card, round-off and bill totals are all
            // written as 0. Several columns carry other values: AreaId holds CopyVNoTransId, and
            // OrderVNoId holds the Inclusive flag converted to 1 or 0. BEDAccountId holds
            // ExSalesAccount, Broker holds Address1, Waybill and Vehicle both hold Address2, and
            // Driver holds Email.
            XElement headerXml = new XElement("HeaderData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingSalesP)), new XAttribute("TransId", this._transId), new XAttribute("Date", this._headerData.DateAsString), new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("BranchId", this._headerData.Branch.Id), new XAttribute("LocationId", this._headerData.Location.Id), new XAttribute("WarehouseId", 0), new XAttribute("AccountId", this._headerData.Party.Id), new XAttribute("ContraAccountId", this._headerData.SalesAccount.Id), new XAttribute("VATAccountId", 0), new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.Id), new XAttribute("CashAccountId", this._headerData.CashAccount.Id), new XAttribute("CardAccountId", this._headerData.CardAccount.Id), new XAttribute("Cash", 0), new XAttribute("Card", 0), new XAttribute("Roundoff", 0), new XAttribute("AfterRoundoff", 0), new XAttribute("BillDiscount", 0), new XAttribute("BillValue", 0), new XAttribute("Refund", 0), new XAttribute("TaxTypeId", 0), new XAttribute("PriceListId", this._headerData.PriceList.Id), new XAttribute("AgentId", this._headerData.Agent.Id), new XAttribute("TransporterId", this._headerData.Transporter.Id), new XAttribute("VoucherTypeId", this._headerData.VoucherType.Id), new XAttribute("ExecutiveId", this._headerData.Executive.Id), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", this._headerData.Division.Id), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("AreaId", this._headerData.CopyVNoTransId), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0), new XAttribute("OrderVNoId", Convert.ToInt32(this._summaryData.Inclusive)), new XAttribute("MRVNoId", 0), new XAttribute("RefBillNo", this._headerData.RefBillNo), new XAttribute("RefBillDate", this._headerData.RefBillDateAsString), new XAttribute("LRNo", this._headerData.LRNo), new XAttribute("LRDate", this._headerData.LRDateAsString), new XAttribute("Customer", this._headerData.Customer), new XAttribute("MobileNo", this._headerData.MobileNo), new XAttribute("Email", this._headerData.Email), new XAttribute("DOB", this._headerData.DOBAsString), new XAttribute("Remarks", this._headerData.Remarks), new XAttribute("BillNo", string.Empty), new XAttribute("CSTAccountId", 0), new XAttribute("TaxClassId", this._headerData.TaxClass.Id), new XAttribute("ServiceTaxAccountId", 0), new XAttribute("BEDAccountId", this._headerData.ExSalesAccount.Id), new XAttribute("EdCessAccountId", 0), new XAttribute("SHEdCessAccountId", 0), new XAttribute("Broker", this._headerData.Address1), new XAttribute("Waybill", this._headerData.Address2), new XAttribute("Vehicle", this._headerData.Address2), new XAttribute("Driver", this._headerData.Email), new XAttribute("LoyalityAccId", this._headerData.LoyalityAccount.Id), new XAttribute("CurrencyId", this._headerData.Currency.Id), new XAttribute("ExchangeRateTypeId", this._headerData.ExchangeRateType.Id), new XAttribute("ExchangeRate", this._headerData.ExchangeRate), new XAttribute("BinId", this._headerData.StorageBin.Id), new XAttribute("BRSStatus", string.Empty), new XAttribute("BRSClearDate", _defaultDate));
            // The header fragment always has exactly one HeaderData child.
            headerDataXml.Add(headerXml);

            return headerDataXml;
        }

        /// <summary>  
        /// Hold Body DataXML.
        /// </summary>  
        /// <returns>XElement data</returns>  
        public XElement GetProductsDataXElementRowWiseForHoldTransaction()
        {
            XElement productsValuesXml = new XElement("Products");

            {
                // rNo starts at 0 and becomes the new 1-based row number for each body row.
                int rNo = 0;
                foreach (var item in _bodyDataSource)
                {
                    // Inside a foreach over the same collection, rNo is at most Count - 1 when
                    // tested, so every body row passes and is written.
                    if (rNo < _bodyDataSource.Count)
                    {
                        rNo++;
                        // Writing rNo back into the row renumbers the body as 1..n in collection
                        // order. RefRowNo below therefore equals RNo, and later readers of
                        // item.RNo, such as the product-barcode method, see this numbering.
                        item.RNo = rNo;
                      
                        // Many columns carry other row values. BEDRate/BED hold MinRate/BillDisc,
                        // and WarehouseId holds ByProduct. DepartmentId holds FreeQtyGiven as 1 or
                        // 0. AreaId, BeatId and RouteId hold brand, category and subcategory.
                        // LineInfo and Barcode both hold the barcode, and Narration2 and
                        // Narration3 hold PartNo2 and ConsignmentNo. CustomsDutyRate, CustomsDuty
                        // and AddlDuty hold MaxRate, NLC and BillDiscAfterNet. DueDate, Date2 and
                        // Date3 are today's date.
                        XElement productsItemXml = new XElement("ProductsData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.AccountingSalesP)), new XAttribute("TransId", this._transId), new XAttribute("RNo", rNo), new XAttribute("PendingId", 0), new XAttribute("ProductId", item.Product.Id), new XAttribute("ContraAccountId", item.SalesAccount.Id), new XAttribute("UnitId", item.Unit.Id), new XAttribute("CF", item.CF), new XAttribute("Qty", item.Qty), new XAttribute("FreeUnitId", 0), new XAttribute("FreeCF", 0), new XAttribute("FreeQty", 0), new XAttribute("MRP", item.MRP), new XAttribute("MRPAmount", item.MRPAmount), new XAttribute("Rate", item.Rate), new XAttribute("Gross", item.Gross), new XAttribute("DiscRate", item.DiscRate), new XAttribute("Disc", item.Disc), new XAttribute("AddlDiscRate", 0), new XAttribute("AddlDisc", 0), new XAttribute("GrossMinusDisc", item.GrossMinusDisc), new XAttribute("AssVal", item.AssVal), new XAttribute("ServiceTaxRate", item.STRate), new XAttribute("ServiceTax", item.ST), new XAttribute("BEDRate", item.MinRate), new XAttribute("BED", item.BillDisc), new XAttribute("EdCessRate", item.CessRate), new XAttribute("EdCess", item.Cess), new XAttribute("SHEdCessRate", 0d), new XAttribute("SHEdCess", 0d), new XAttribute("CSTRate", item.CSTRate), new XAttribute("CST", item.CST), new XAttribute("VATRate", item.VATRate), new XAttribute("VAT", item.VAT), new XAttribute("Net", item.Net), new XAttribute("LocationId", this._headerData.Location.Id), new XAttribute("WarehouseId", item.ByProduct.Id), new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0), new XAttribute("ExecutiveId", item.Executive.Id), new XAttribute("DepartmentId", Convert.ToInt32(item.FreeQtyGiven)), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("BinId", this._headerData.StorageBin.Id), new XAttribute("AreaId", item.Brand.Id), new XAttribute("BeatId", item.Category.Id), new XAttribute("RouteId", item.SubCategory.Id), new XAttribute("LineInfo", item.Barcode), new XAttribute("Barcode", item.Barcode), new XAttribute("BatchId", 0), new XAttribute("SizeId", item.Size.Id), new XAttribute("ColorId", item.Color.Id), new XAttribute("BrandId", item.Brand.Id), new XAttribute("CategoryId", item.Category.Id), new XAttribute("SubCategoryId", item.SubCategory.Id), new XAttribute("RefRowNo", item.RNo), new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Narration1", item.Narration1), new XAttribute("Narration2", item.PartNo2), new XAttribute("Narration3", item.ConsignmentNo), new XAttribute("Narration4", item.Narration4), new XAttribute("Narration5", item.Narration5), new XAttribute("Date1", item.ExpiryDateAsString), new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("CustomsDutyRate", item.MaxRate), new XAttribute("CustomsDuty", item.NLC), new XAttribute("AddlDutyRate", 0), new XAttribute("AddlDuty", item.BillDiscAfterNet), new XAttribute("PartNo2", string.Empty), new XAttribute("TypeId", item.Type.Id), new XAttribute("SubTypeId", item.SubType.Id), new XAttribute("StyleId", item.Style.Id), new XAttribute("VariantId", item.Variant.Id), new XAttribute("MarginRate", item.MarginPercentage), new XAttribute("SDiscRate", item.SaleDiscPercentage), new XAttribute("RackId", item.Rack.Id), new XAttribute("StyleNo", item.StyleNo), new XAttribute("UPLUG", item.UPLUG));

                        productsValuesXml.Add(productsItemXml);
                    }
                }
            }

            // An empty body collection produces a "Products" root with no children.
            return productsValuesXml;
        }

        /// <summary>  
        /// Card Data To XML For SQl Server For KOT,BillCOll Transactions..
        /// </summary> 
        /// <returns>XElement data</returns> 
        public XElement GetCardDataXElementRowWiseForKOTBillCollForTender()
        {
            // The root is returned even when no card payment exists.
            XElement cardValuesXml = new XElement("Card");

            // Card rows are written only when the summary's card total is positive. With a zero
            // total, the card collection is ignored even if it has entries.
            if (this._summaryData.Card > 0)
            {
                int rNo = 0;
                foreach (var item in _cardsDataSource)
                {
                    // As in the hold-products method, this check is always true inside the loop,
                    // so every card row is written and numbered 1..n.
                    if (rNo < _cardsDataSource.Count)
                    {
                        rNo++;
                        // Amount and AmountInCC both carry the row's card value, with the card
                        // account as AccountId and the header party as ContraAccountId.
                        // FinanceTypeId is the literal 2 and InstrumentDate is today. Unlike the
                        // hold methods, MenuItemId here is _menuItemId.
                        XElement cardItemXml = new XElement("CardData", new XAttribute("MenuItemId", this._menuItemId), new XAttribute("TransId", this._transId), new XAttribute("RNo", rNo), new XAttribute("AccountId", item.CardAccount.Id), new XAttribute("ContraAccountId", this._headerData.Party.Id), new XAttribute("Amount", item.Card), new XAttribute("DiscRate", 0), new XAttribute("Disc", 0), new XAttribute("VATRate", 0), new XAttribute("VAT", 0), new XAttribute("Net", 0), new XAttribute("ExecutiveId", 0), new XAttribute("DepartmentId", 0), new XAttribute("DivisionId", 0), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0), new XAttribute("BinId", 0), new XAttribute("WarehouseId", 0), new XAttribute("AreaId", 0), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0), new XAttribute("LineInfo", string.Empty), new XAttribute("TowardsVNo", string.Empty), new XAttribute("TVNoAmount", 0), new XAttribute("InstrumentType", string.Empty), new XAttribute("InstrumentNo", string.Empty), new XAttribute("InstrumentDate", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("InstrumentDetails", string.Empty), new XAttribute("FinanceTypeId", 2), new XAttribute("BRSId", 0), new XAttribute("AmountInCC", item.Card), new XAttribute("ChargesAccountId", 0), new XAttribute("Charges", 0));
                        cardValuesXml.Add(cardItemXml);
                    }
                }
            }

            // Callers get a "Card" element with zero or more CardData children.
            return cardValuesXml;
        }
    }
}
