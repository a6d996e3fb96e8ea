/*
 * Turns the state of a retail point-of-sale transaction into three LINQ to XML fragments: a Header
 * element with one HeaderData child, a Products element with one ProductsData child per body row,
 * and a PendingSetoff element listing entries that settle earlier pending documents. Each builder
 * reads the view model's fields directly and stamps _menuItemId and _transId on the elements it
 * creates, so every fragment identifies the same transaction. Only the products builder changes
 * state: it rewrites each body row's RNo to its one-based position. None of the builders reads
 * what another writes, so they can be called in any order, and each call builds new elements.
 */
namespace PrivoLia
{
    using TalleTor;
    using TalleTor.Constants;
    using System;
    using System.Xml.Linq;

    public partial class RetailPOSViewModel
    {
        /// <summary>
        /// Every attribute is read from _headerData and _summaryData at call time, and some are
        /// fixed to 0 or an empty string. Each navigation object read here, such as Branch,
        /// Location, Party and SalesAccount, must be non-null, because reading Id from a null
        /// reference throws NullReferenceException. String values must also be non-null, because
        /// the XAttribute constructor throws ArgumentNullException for a null value.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // The outer Header element only wraps the HeaderData child, and the caller receives
            // the wrapper.
            XElement xElement = new XElement("Header");
            // Several attributes carry values whose property names differ from the attribute name,
            // such as AreaId taking CopyVNoTransId, RouteId taking HoldedAgainstTransId and
            // OrderVNoId taking Inclusive converted to an integer. A reader keyed on attribute
            // names sees those values, so renaming either side changes what it receives. DueDate
            // is the local date at build time formatted yyyy-MM-dd rather than a header value.
            // Decimal amounts such as Cash and BillValue are written through XmlConvert, so they
            // use a period as the decimal separator in any culture.
            XElement xElementSub = new XElement("HeaderData",
                               new XAttribute("MenuItemId", this._menuItemId),
                               new XAttribute("TransId", this._transId),
                               new XAttribute("Date", this._headerData.DateAsString),
                               new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                               new XAttribute("BranchId", this._headerData.Branch.Id),
                               new XAttribute("LocationId", this._headerData.Location.Id),
                               new XAttribute("WarehouseId", 0),
                               new XAttribute("AccountId", this._headerData.Party.Id),
                               new XAttribute("ContraAccountId", this._headerData.SalesAccount.Id),
                               new XAttribute("VATAccountId", 0),
                               new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.Id),
                               new XAttribute("CashAccountId", this._headerData.CashAccount.Id),
                               new XAttribute("CardAccountId", this._headerData.CardAccount.Id),
                               new XAttribute("Cash", this._summaryData.Cash),
                               new XAttribute("Card", this._summaryData.Card),
                               new XAttribute("Roundoff", this._summaryData.Roundoff),
                               new XAttribute("AfterRoundoff", this._summaryData.AfterRoundoff),
                               new XAttribute("BillDiscount", this._summaryData.BillDisc),
                               new XAttribute("BillValue", this._summaryData.BillValue),
                               new XAttribute("Refund", this._summaryData.Refund),
                               new XAttribute("TaxTypeId", 0),
                               new XAttribute("PriceListId", this._headerData.PriceList.Id),
                               new XAttribute("AgentId", this._headerData.Agent.Id),
                               new XAttribute("TransporterId", this._headerData.Transporter.Id),
                               new XAttribute("VoucherTypeId", this._headerData.VoucherType.Id),
                               new XAttribute("ExecutiveId", this._headerData.Executive.Id),
                               new XAttribute("DepartmentId", 0),
                               new XAttribute("DivisionId", this._headerData.Division.Id),
                               new XAttribute("ProjectId", 0),
                               new XAttribute("ProfitCentreId", 0),
                               new XAttribute("CostCentreId", 0),
                               new XAttribute("AreaId", this._headerData.CopyVNoTransId),
                               new XAttribute("BeatId", 0),
                               new XAttribute("RouteId", this._headerData.HoldedAgainstTransId),
                               new XAttribute("OrderVNoId", Convert.ToInt32(this._summaryData.Inclusive)),
                               new XAttribute("MRVNoId", 0),
                               new XAttribute("RefBillNo", this._headerData.RefBillNo),
                               new XAttribute("RefBillDate", this._headerData.RefBillDateAsString),
                               new XAttribute("LRNo", this._headerData.LRNo),
                               new XAttribute("LRDate", this._headerData.LRDateAsString),
                               new XAttribute("Customer", this._headerData.Customer),
                               new XAttribute("MobileNo", this._headerData.MobileNo),
                               new XAttribute("Email", this._headerData.Email),
                               new XAttribute("DOB", this._headerData.DOBAsString),
                               new XAttribute("Remarks", this._headerData.Remarks),
                               new XAttribute("BillNo", string.Empty),
                               new XAttribute("CSTAccountId", 0),
                               new XAttribute("TaxClassId", this._headerData.TaxClass.Id),
                               new XAttribute("ServiceTaxAccountId", 0),
                               new XAttribute("BEDAccountId", this._headerData.ExSalesAccount.Id),
                               new XAttribute("EdCessAccountId", 0),
                               new XAttribute("SHEdCessAccountId", 0),
                               new XAttribute("Broker", this._headerData.Address1),
                               new XAttribute("Waybill", this._headerData.Address2),
                               new XAttribute("Vehicle", this._headerData.Address3),
                               new XAttribute("Driver", this._headerData.Email),
                               new XAttribute("CreditVoucherAmount", this._summaryData.CreditVoucherAmount),
                               new XAttribute("RedimValue", this._summaryData.RedimValue),
                               new XAttribute("LoyalityAccId", this._headerData.LoyalityAccount.Id),
                               new XAttribute("ExchangeAmount", this._summaryData.ExchangeAmount),
                               new XAttribute("CurrencyId", this._headerData.Currency.Id),
                               new XAttribute("ExchangeRateTypeId", this._headerData.ExchangeRateType.Id),
                               new XAttribute("ExchangeRate", this._headerData.ExchangeRate),
                               new XAttribute("BinId", this._headerData.StorageBin.Id),
                               new XAttribute("BRSStatus", string.Empty),
                               new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                      );
            // HeaderData is the only child added, so the returned tree holds exactly one data row.
            xElement.Add(xElementSub);
            return xElement;
        }


        /// <summary>
        /// Emits one ProductsData child per entry of _bodyDataSource, in list order. Each body
        /// row's RNo is overwritten with its one-based position, so RNo and RefRowNo agree in the
        /// output and any earlier numbering on the items is lost. An empty source yields an empty
        /// Products element, and a null source makes the foreach throw.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement xElement = new XElement("Products");
            // rowNo counts rows already emitted and is incremented before use, so the first row
            // gets 1.
            int rowNo = 0;
            foreach (RetailPOSBodyData item in this._bodyDataSource)
            {
                // rowNo rises once per item, so it is below Count on every pass: with three rows
                // it is 0, 1 and 2 here, and the rows get RNo 1, 2 and 3.
                if (rowNo < this._bodyDataSource.Count)
                {
                    rowNo++;
                    // Writing back to the item keeps the list in step with the emitted RNo, so
                    // later reads of item.RNo see the renumbered value.
                    item.RNo = rowNo;

                    // cess and cessRate hold whichever pair the row's tax type sends to the EdCess
                    // attributes.
                    decimal cess = 0;
                    decimal cessRate = 0;
                    // Rows whose taxTypeId is CessRate or CessAmount send CessRate and Cess; every
                    // other tax type sends EdCessRate and EdCess. For example, a CessAmount row
                    // with Cess 12 and EdCess 3 writes EdCess 12. SHEdCessRate and SHEdCess always
                    // carry CessRate and Cess, so a cess-type row reports the same pair in both
                    // places.
                    if (item.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.CessRate)) || item.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.CessAmount)))
                    {
                        cessRate = item.CessRate;
                        cess = item.Cess;
                    }
                    else
                    {
                        cessRate = item.EdCessRate;
                        cess = item.EdCess;
                    }
                    // The item's navigation objects, such as Product, Unit, SalesAccount,
                    // ByProduct, Executive, Size, Color and Brand, must be non-null, and string
                    // values such as Barcode and the narrations must be non-null for XAttribute.
                    // LocationId and BinId come from the header, so every row shares them.
                    // DueDate, Date2 and Date3 are the local date at build time, while Date1
                    // carries the item's expiry date string. Free-quantity and additional-discount
                    // attributes are fixed at zero.
                    XElement xElementSubDoc2 = new XElement("ProductsData",
                                         new XAttribute("MenuItemId", this._menuItemId),
                                         new XAttribute("TransId", this._transId),
                                         new XAttribute("RNo", rowNo),
                                         new XAttribute("PendingId", item.PendingId),
                                         new XAttribute("ProductId", item.Product.Id),
                                         new XAttribute("ContraAccountId", item.SalesAccount.Id),
                                         new XAttribute("UnitId", item.Unit.Id),
                                         new XAttribute("CF", item.CF),
                                         new XAttribute("Qty", item.Qty),
                                         new XAttribute("FreeUnitId", 0),
                                         new XAttribute("FreeCF", 0),
                                         new XAttribute("FreeQty", 0),
                                         new XAttribute("MRP", item.MRP),
                                         new XAttribute("MRPAmount", item.MRPAmount),
                                         new XAttribute("Rate", item.Rate),
                                         new XAttribute("Gross", item.Gross),
                                         new XAttribute("DiscRate", item.DiscRate),
                                         new XAttribute("Disc", item.Disc),
                                         new XAttribute("AddlDiscRate", decimal.Zero),
                                         new XAttribute("AddlDisc", decimal.Zero),
                                         new XAttribute("GrossMinusDisc", item.GrossMinusDisc),
                                         new XAttribute("AssVal", item.AssVal),
                                         new XAttribute("ServiceTaxRate", item.STRate),
                                         new XAttribute("ServiceTax", item.ST),
                                         new XAttribute("BEDRate", item.MinRate),
                                         new XAttribute("BED", item.BillDisc),
                                         new XAttribute("EdCessRate", cessRate),
                                         new XAttribute("EdCess", cess),
                                         new XAttribute("SHEdCessRate", item.CessRate),
                                         new XAttribute("SHEdCess", item.Cess),
                                         new XAttribute("CSTRate", item.CSTRate),
                                         new XAttribute("CST", item.CST),
                                         new XAttribute("VATRate", item.VATRate),
                                         new XAttribute("VAT", item.VAT),
                                         new XAttribute("Net", item.Net),
                                         new XAttribute("LocationId", this._headerData.Location.Id),
                                         new XAttribute("WarehouseId", item.ByProduct.Id),
                                         new XAttribute("AgentId", 0),
                                         new XAttribute("TransporterId", 0),
                                         new XAttribute("ExecutiveId", item.Executive.Id),
                                         new XAttribute("DepartmentId", Convert.ToInt32(item.FreeQtyGiven)),
                                         new XAttribute("DivisionId", 0),
                                         new XAttribute("ProjectId", 0),
                                         new XAttribute("ProfitCentreId", 0),
                                         new XAttribute("CostCentreId", 0),
                                         new XAttribute("BinId", this._headerData.StorageBin.Id),
                                         new XAttribute("AreaId", item.Brand.Id),
                                         new XAttribute("BeatId", item.Category.Id),
                                         new XAttribute("RouteId", item.SubCategory.Id),
                                         new XAttribute("LineInfo", item.Barcode),
                                         new XAttribute("Barcode", item.Barcode),
                                         new XAttribute("BatchId", 0),
                                         new XAttribute("SizeId", item.Size.Id),
                                         new XAttribute("ColorId", item.Color.Id),
                                         new XAttribute("BrandId", item.Brand.Id),
                                         new XAttribute("CategoryId", item.Category.Id),
                                         new XAttribute("SubCategoryId", item.SubCategory.Id),
                                         new XAttribute("RefRowNo", item.RNo),
                                         new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                         new XAttribute("Narration1", item.Narration1),
                                         new XAttribute("Narration2", item.PartNo2),
                                         new XAttribute("Narration3", item.ConsignmentNo),
                                         new XAttribute("Narration4", item.Narration4),
                                         new XAttribute("Narration5", item.Narration5),
                                         new XAttribute("Date1", item.ExpiryDateAsString),
                                         new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                         new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                         new XAttribute("CustomsDutyRate", item.MaxRate),
                                         new XAttribute("CustomsDuty", item.NLC),
                                         new XAttribute("AddlDutyRate", decimal.Zero),
                                         new XAttribute("AddlDuty", item.BillDiscAfterNet),
                                         new XAttribute("TypeId", item.Type.Id),
                                         new XAttribute("SubTypeId", item.SubType.Id),
                                         new XAttribute("StyleId", item.Style.Id),
                                         new XAttribute("VariantId", item.Variant.Id),
                                         new XAttribute("MarginRate", item.MarginPercentage),
                                         new XAttribute("SDiscRate", item.SaleDiscPercentage),
                                         new XAttribute("RackId", item.Rack.Id),
                                         new XAttribute("StyleNo", item.StyleNo),
                                         new XAttribute("UPLUG", item.UPLUG)
                                     );
                    // Children are appended in source order, so RNo rises by one per ProductsData
                    // child.
                    xElement.Add(xElementSubDoc2);
                }
            }

            return xElement;
        }

        /// <summary>
        /// Lists credit vouchers with a positive PendingId first, then qualifying body rows. The
        /// root always carries MenuItemId and TransId, so with nothing to settle it is returned
        /// with no children.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement xElementProd = new XElement("PendingSetoff",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId)
                );

            // rowNo numbers only voucher children, and skipped vouchers do not use up a number.
            int rowNo = 0;
            //-------------------------------------For Credit Voucher---------------------------------------
            if (this._creditVoucherDataSource != null && this._creditVoucherDataSource.Count > 0)
            {
                foreach (TransactionsModel.AccountingCreditVoucherData item in this._creditVoucherDataSource)
                {
                    // A PendingId of zero or less leaves the voucher out. For example, vouchers
                    // with PendingId 7, 0 and 9 produce two children with RNo 1 and 2.
                    if (item.PendingId > 0)
                    {
                        rowNo++;
                        // For a voucher, the settled value is its CreditVoucherAmount.
                        XElement xElementProdSub2 = new XElement("PendingSetoffData",
                                new XAttribute("PendingId", item.PendingId),
                                new XAttribute("MenuItemId", this._menuItemId),
                                new XAttribute("TransId", this._transId),
                                new XAttribute("RNo", rowNo),
                                new XAttribute("PendingSetoffValue", item.CreditVoucherAmount)
                        );
                        xElementProd.Add(xElementProdSub2);
                    }
                }
            }
            // Body rows use a separate counter that starts again at 1, so a voucher child and a
            // body-row child can carry the same RNo in one PendingSetoff element.
            int rowNo2 = 0;
            // _bodyDataSource must be non-null here, because foreach over a null reference throws.
            foreach (RetailPOSBodyData item in this._bodyDataSource)
            {
                // A body row qualifies only when it has a positive pending type other than
                // RestroDineIn or RestroTakeAway and a positive base-unit quantity. For example, a
                // row with another pending type and QtyInBase 2.5 is emitted, while the same row
                // with QtyInBase 0, or with the dine-in type, is skipped.
                if (item.PendingTypeId > 0 && !item.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.RestroDineIn)) && !item.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.RestroTakeAway)) && item.QtyInBase > decimal.Zero)
                {
                    rowNo2++;
                    // For body rows, PendingSetoffValue is QtyInBase, a quantity, whereas voucher
                    // children carry an amount in the same attribute.
                    XElement xElementProdSub2 = new XElement("PendingSetoffData",
                            new XAttribute("PendingId", item.PendingId),
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("RNo", rowNo2),
                            new XAttribute("PendingSetoffValue", item.QtyInBase)
                    );
                    xElementProd.Add(xElementProdSub2);
                }
            }

            // Voucher children always come before body-row children in the returned element.
            return xElementProd;

        }
    }
}
