/*
 * Builds the XML fragments that save a point-of-sale sales voucher: product rows, an open balance,
 * pending set-offs, accounting ledger lines, stock ledger rows and stock valuation rows. Each
 * method reads the same instance state (_menuItemId, _transId, _headerData, _summaryData and the
 * body, exchange, credit-voucher, bills-adjustment and charges lists) and returns a fresh root
 * element that it alone fills. Body rows and exchange rows are numbered by separate counters that
 * restart in every method, so the same RNo can belong to a body row and to an exchange row. Two
 * methods change state: the product builder writes each body row's RNo, and the pending builder
 * may advance _pendingId, so that one should run once per save.
 */
namespace PrivoLia
{
    using TalleTor;
    using TalleTor.Helpers;
    using System;
    using System.Linq;
    using System.Xml.Linq;

    public partial class AccPOSNewViewModel
    {
        /// <summary>
        /// Returns a "Products" element with one "ProductsData" child per body row, in list order,
        /// with RNo running 1, 2, 3. Many attributes are written as fixed zeros or empty strings,
        /// and several take values from body properties under other names (BEDRate from MinRate,
        /// BED from BillDisc, SHEdCess from AddlComm, CustomsDutyRate from MaxRate, CustomsDuty
        /// from NLC, AddlDuty from BillDiscAfterNet), so the attribute name says nothing about
        /// which property feeds it. An empty body list gives an empty "Products" element.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement productXElement = new XElement("Products");

            // rNo and productRowIndex move in step; only rNo is written to the XML.
            int rNo = 0;
            int productRowIndex = 0;
            foreach (PrivoLia.AccPOSNewBodyData acctPosNewData in this._bodyDataSource)
            {
                // rNo counts the rows already handled, so it is below Count on every pass and
                // every body row is emitted.
                if (rNo < this._bodyDataSource.Count)
                {
                    ++rNo;
                    ++productRowIndex;
                    // Writes the row number back into the body item, which changes the shared
                    // list; the RefRowNo attribute below reads it back, so it always equals RNo in
                    // this method.
                    acctPosNewData.RNo = rNo;

                    decimal cess = 0m;
                    decimal cessRate = 0m;
                    // Picks which cess pair fills the EdCess attributes. GST or IGST rows use
                    // CessRate/Cess, and any other tax type uses EdCessRate/EdCess. For example, a
                    // GST row with CessRate 1 and Cess 12.50 writes EdCessRate="1" and
                    // EdCess="12.50", whatever its EdCess fields hold.
                    if (acctPosNewData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.GST))
                        || acctPosNewData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.IGST)))
                    {
                        cessRate = acctPosNewData.CessRate;
                        cess = acctPosNewData.Cess;
                    }
                    else
                    {
                        cessRate = acctPosNewData.EdCessRate;
                        cess = acctPosNewData.EdCess;
                    }

                    // Product, SalesAccount, Unit, Executive, Size and Color are dereferenced on
                    // every row, and Location and StorageBin on the header, so each must be
                    // non-null or the build throws partway through.
                    XElement productDataXElement = new XElement("ProductsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", acctPosNewData.PendingId),
                        new XAttribute("ProductId", acctPosNewData.Product.Id),
                        new XAttribute("ContraAccountId", acctPosNewData.SalesAccount.Id),
                        new XAttribute("UnitId", acctPosNewData.Unit.Id),
                        new XAttribute("CF", acctPosNewData.CF),
                        new XAttribute("Qty", acctPosNewData.Qty),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("MRP", acctPosNewData.MRP),
                        new XAttribute("MRPAmount", acctPosNewData.MRPAmount),
                        new XAttribute("Rate", acctPosNewData.Rate),
                        new XAttribute("Gross", acctPosNewData.Gross),
                        new XAttribute("DiscRate", acctPosNewData.DiscRate),
                        new XAttribute("Disc", acctPosNewData.Disc),
                        new XAttribute("AddlDiscRate", acctPosNewData.AddlDiscRate),
                        new XAttribute("AddlDisc", acctPosNewData.AddlDisc),
                        new XAttribute("GrossMinusDisc", acctPosNewData.GrossMinusDisc),
                        new XAttribute("AssVal", acctPosNewData.AssVal),
                        new XAttribute("ServiceTaxRate", acctPosNewData.STRate),
                        new XAttribute("ServiceTax", acctPosNewData.ST),
                        new XAttribute("BEDRate", acctPosNewData.MinRate),
                        new XAttribute("BED", acctPosNewData.BillDisc),
                        new XAttribute("EdCessRate", cessRate),
                        new XAttribute("EdCess", cess),
                        new XAttribute("SHEdCessRate", 0d),
                        new XAttribute("SHEdCess", acctPosNewData.AddlComm),
                        new XAttribute("CSTRate", acctPosNewData.CSTRate),
                        new XAttribute("CST", acctPosNewData.CST),
                        new XAttribute("VATRate", acctPosNewData.VATRate),
                        new XAttribute("VAT", acctPosNewData.VAT),
                        new XAttribute("Net", acctPosNewData.Net),
                        new XAttribute("LocationId", this._headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("ExecutiveId", acctPosNewData.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", this._headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LineInfo", acctPosNewData.Barcode),
                        new XAttribute("Barcode", acctPosNewData.Barcode),
                        new XAttribute("BatchId", 0),
                        new XAttribute("SizeId", acctPosNewData.Size.Id),
                        new XAttribute("ColorId", acctPosNewData.Color.Id),
                        new XAttribute("BrandId", 0),
                        new XAttribute("CategoryId", 0),
                        new XAttribute("SubCategoryId", 0),
                        new XAttribute("RefRowNo", acctPosNewData.RNo),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", acctPosNewData.Narration1),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", acctPosNewData.Narration4),
                        new XAttribute("Narration5", acctPosNewData.Narration5),
                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", acctPosNewData.MaxRate),
                        new XAttribute("CustomsDuty", acctPosNewData.NLC),
                        new XAttribute("AddlDutyRate", 0m),
                        new XAttribute("AddlDuty", acctPosNewData.BillDiscAfterNet),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0m),
                        new XAttribute("SDiscRate", 0m),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0));
                    // Each row is added right after it is built, so the children keep the body
                    // list order.
                    productXElement.Add(productDataXElement);
                }
            }

            return productXElement;
        }

        /// <summary>
        /// Returns a "Pending" element that holds a single "PendingData" child only for a credit
        /// bill (CreditBill == 1). For any other bill it returns the element empty. The child
        /// records the whole BalanceTotal against the header party and branch as a sales-bill
        /// pending entry, with RNo fixed at 1.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement pendingXElement = new XElement("Pending");

            if (this._summaryData.CreditBill == 1)
            {
                long pendingId = 0;
                // A zero FooterPendingId means the bill has no pending id yet, so the shared
                // counter is advanced and used. If _pendingId is 41 the entry gets 42 and the
                // field stays at 42. A second call would give 43, so calling this more than once
                // per save gives different ids. A non-zero footer id is reused and the counter is
                // left as it is.
                if (this._summaryData.FooterPendingId == 0)
                {
                    this._pendingId++;
                    pendingId = this._pendingId;
                }
                else
                {
                    pendingId = this._summaryData.FooterPendingId;
                }

                XElement pendingDataXElement = new XElement("PendingData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("PendingId", pendingId),
                    new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.SalesBill)),
                    new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                    new XAttribute("PendingBaseId", this._headerData.Party.Id),
                    new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", this._summaryData.BalanceTotal),
                    new XAttribute("PendingToBranchId", 0));
                pendingXElement.Add(pendingDataXElement);
            }

            return pendingXElement;
        }

        /// <summary>
        /// Returns a "PendingSetoff" element that carries MenuItemId and TransId itself, followed
        /// by "PendingSetoffData" children from three sources in a fixed order: credit vouchers,
        /// then body rows, then bills adjustments. Each source has its own RNo counter starting at
        /// 1. Two credit vouchers and one qualifying body row therefore give RNo 1, 2, 1. The value
        /// written is an amount for vouchers and adjustments but QtyInBase, a quantity, for body
        /// rows.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement pendingSetoffXElement = new XElement("PendingSetoff",
                new XAttribute("MenuItemId", this._menuItemId),
                new XAttribute("TransId", this._transId));

            int creditVoucherRowNo = 0;
            int bodyRowNo;
            int billsRowNo;

            // Only the credit-voucher list is checked for null or empty here. The body and
            // bills-adjustment lists are enumerated directly below, so they must be non-null.
            if (this._creditVoucherDataSource != null && this._creditVoucherDataSource.Count > 0)
            {
                foreach (PrivoLia.TransactionsModel.AccountingCreditVoucherData creditVoucher in this._creditVoucherDataSource)
                {
                    // Vouchers without a pending id (0 or less) are skipped and don't consume a
                    // row number.
                    if (creditVoucher.PendingId > 0)
                    {
                        creditVoucherRowNo++;
                        XElement setoffDataXElement = new XElement("PendingSetoffData",
                            new XAttribute("PendingId", creditVoucher.PendingId),
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("RNo", creditVoucherRowNo),
                            new XAttribute("PendingSetoffValue", creditVoucher.CreditVoucherAmount));
                        pendingSetoffXElement.Add(setoffDataXElement);
                    }
                }
            }

            bodyRowNo = 0;
            foreach (AccPOSNewBodyData bodyData in this._bodyDataSource)
            {
                // A body row sets off a pending document only when it has a pending type, that
                // type is neither a sales quotation nor a sales order, and its base quantity is
                // positive. Rows pulled from a quotation or order produce no set-off entry here.
                bool isSetoffRow = bodyData.PendingTypeId > 0
                    && !bodyData.PendingTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.PendingType.SalesQuotation))
                    && !bodyData.PendingTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.PendingType.SalesOrder))
                    && bodyData.QtyInBase > decimal.Zero;

                if (isSetoffRow)
                {
                    bodyRowNo++;
                    XElement setoffDataXElement = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", bodyData.PendingId),
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", bodyRowNo),
                        new XAttribute("PendingSetoffValue", bodyData.QtyInBase));
                    pendingSetoffXElement.Add(setoffDataXElement);
                }
            }

            billsRowNo = 0;
            foreach (BillsAdjustmentsData billsAdjustment in this._billsAdjustmentsDataSource)
            {
                // Only positive adjustments are written. Zero or negative amounts are skipped
                // without advancing billsRowNo.
                if (billsAdjustment.Adjustments > decimal.Zero)
                {
                    billsRowNo++;
                    XElement setoffDataXElement = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", billsAdjustment.PendingId),
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", billsRowNo),
                        new XAttribute("PendingSetoffValue", billsAdjustment.Adjustments));
                    pendingSetoffXElement.Add(setoffDataXElement);
                }
            }

            return pendingSetoffXElement;
        }

        /// <summary>
        /// Returns a "Ledger" element filled by VoucherDataHelper.AddLedgerDataXElement, which
        /// appends one child per call. Per-row lines come first: each body row's value and taxes,
        /// numbered by body position. Summary lines come next with RNo 0: bill discount, cash,
        /// card, refund and roundoff. After them come the charges and deductions lines, and last
        /// the exchange rows numbered from 1 again. Each call passes two amount slots, each with a
        /// matching converted-currency figure. Body value and tax lines use the first slot, while
        /// bill discount, cash, card and exchange lines use the second.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement ledgerXElement = new XElement("Ledger");

            int rNo = 0;
            int exchangeRowNo;

            foreach (AccPOSNewBodyData bodyData in this._bodyDataSource)
            {
                if (rNo < this._bodyDataSource.Count)
                {
                    rNo++;
                    // Posts the row's assessable value to the header sales account with no line
                    // info. The converted figure is the row's own AssValInCC, not recomputed from
                    // the exchange rate as the tax lines below are.
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.SalesAccount.Id, bodyData.AssVal, decimal.Zero, string.Empty, 0, bodyData.AssValInCC, decimal.Zero);

                    // Service tax is posted only when non-zero, to the row's own ST account, or to
                    // the row's sales account when that id is 0 or less. For example, ST 10 at
                    // ExchangeRate 1.5 posts 10 with a converted figure of 15, and the row's
                    // LineInfo goes with it.
                    if (bodyData.ST != decimal.Zero)
                    {
                        long serviceTaxAccountId = 0;
                        if (bodyData.STAccountId > 0)
                        {
                            serviceTaxAccountId = bodyData.STAccountId;
                        }
                        else
                        {
                            serviceTaxAccountId = bodyData.SalesAccount.Id;
                        }

                        decimal serviceTaxInCC = bodyData.ST * this._headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, serviceTaxAccountId, bodyData.ST, decimal.Zero, bodyData.LineInfo, 0, serviceTaxInCC, decimal.Zero);
                    }

                    // Cess follows the same pattern as service tax. It is skipped when zero, falls
                    // back to the row's sales account, and converts as Cess × ExchangeRate.
                    if (bodyData.Cess != decimal.Zero)
                    {
                        long cessAccountId = 0;
                        if (bodyData.CessAccountId > 0)
                        {
                            cessAccountId = bodyData.CessAccountId;
                        }
                        else
                        {
                            cessAccountId = bodyData.SalesAccount.Id;
                        }

                        decimal cessInCC = bodyData.Cess * this._headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, cessAccountId, bodyData.Cess, decimal.Zero, bodyData.LineInfo, 0, cessInCC, decimal.Zero);
                    }

                    // At most one tax line is posted per row, and VAT wins over CST: a row with
                    // VAT 5 and CST 3 posts only the 5 to the VAT account. Unlike service tax and
                    // cess, the fallback account here is the header sales account, not the row's.
                    if (bodyData.VAT != decimal.Zero || bodyData.CST != decimal.Zero)
                    {
                        decimal taxAmount = 0m;
                        decimal taxAmountInCC = 0m;
                        long taxAccountId = 0;
                        if (bodyData.VAT != decimal.Zero)
                        {
                            if (bodyData.VATAccountId > 0)
                            {
                                taxAccountId = bodyData.VATAccountId;
                            }
                            else
                            {
                                taxAccountId = this._headerData.SalesAccount.Id;
                            }

                            taxAmount = bodyData.VAT;
                            taxAmountInCC = bodyData.VAT * this._headerData.ExchangeRate;
                        }
                        else
                        {
                            if (bodyData.CSTAccountId > 0)
                            {
                                taxAccountId = bodyData.CSTAccountId;
                            }
                            else
                            {
                                taxAccountId = this._headerData.SalesAccount.Id;
                            }

                            taxAmount = bodyData.CST;
                            taxAmountInCC = bodyData.CST * this._headerData.ExchangeRate;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, taxAccountId, taxAmount, decimal.Zero, string.Empty, 0, taxAmountInCC, decimal.Zero);
                    }
                }
            }

            // The bill discount is written once per voucher with RNo 0, in the second amount slot.
            // It is the only line here dated with DateAsyyyyMMdd instead of DateAsString.
            if (this._summaryData.BillDisc != decimal.Zero)
            {
                decimal billDiscInCC = this._summaryData.BillDisc * this._headerData.ExchangeRate;
                new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, 0, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.SalesAccount.Id, decimal.Zero, this._summaryData.BillDisc, string.Empty, 0, decimal.Zero, billDiscInCC);
            }

            // Cash is posted to the header cash account only when the party is not itself a bank,
            // card or cash master. If the party is one of those types, nothing is written for cash
            // even when it is positive.
            if (this._summaryData.Cash > decimal.Zero)
            {
                decimal cashInCC = this._summaryData.Cash * this._headerData.ExchangeRate;
                if (this._headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Bank)
                    && this._headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Card)
                    && this._headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Cash))
                {
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, 0, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.CashAccount.Id, decimal.Zero, this._summaryData.Cash, string.Empty, 0, decimal.Zero, cashInCC);
                }
            }

            // Card takes the same party-type check as cash and posts to the header card account.
            if (this._summaryData.Card > decimal.Zero)
            {
                decimal cardInCC = this._summaryData.Card * this._headerData.ExchangeRate;
                if (this._headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Bank)
                    && this._headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Card)
                    && this._headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Cash))
                {
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, 0, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.CardAccount.Id, decimal.Zero, this._summaryData.Card, string.Empty, 0, decimal.Zero, cardInCC);
                }
            }

            // A positive refund is always posted to the cash account, whatever the party type. It
            // goes in the first amount slot, the opposite side from cash and card receipts.
            if (this._summaryData.Refund > decimal.Zero)
            {
                decimal refundInCC = this._summaryData.Refund * this._headerData.ExchangeRate;
                new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, 0, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.CashAccount.Id, this._summaryData.Refund, decimal.Zero, string.Empty, 0, refundInCC, decimal.Zero);
            }

            // The sign of the roundoff chooses the slot. For example, -0.40 gives roundoffDebit
            // 0.40 in the second slot, while +0.40 gives roundoffCredit 0.40 in the first.
            // Math.Abs keeps both converted figures non-negative.
            if (this._summaryData.Roundoff != decimal.Zero)
            {
                decimal roundoffDebit = 0m;
                decimal roundoffCredit = 0m;
                decimal roundoffDebitInCC = 0m;
                decimal roundoffCreditInCC = 0m;
                if (this._summaryData.Roundoff < decimal.Zero)
                {
                    roundoffDebit = Math.Abs(this._summaryData.Roundoff);
                    roundoffDebitInCC = Math.Abs(roundoffDebit * this._headerData.ExchangeRate);
                }
                else
                {
                    roundoffCredit = this._summaryData.Roundoff;
                    roundoffCreditInCC = Math.Abs(roundoffCredit * this._headerData.ExchangeRate);
                }

                long roundoffAccountId = 0;
                // The roundoff account comes from the login session's general settings.
                // DoNotPostToSaleAccount == 1 sends it to the configured sales roundoff account,
                // and any other value sends it to the header sales account. Both the settings
                // object and its SalesRoundoffAccount must be present when the flag is set.
                PrivoLia.GeneralSettingsRoundoffSettingsData roundoffSettings = TalleTor.Constants.LoginUserSession._getGeneralSettingsData;
                if (roundoffSettings.DoNotPostToSaleAccount == 1)
                {
                    roundoffAccountId = roundoffSettings.SalesRoundoffAccount.BaseData.Id;
                }
                else
                {
                    roundoffAccountId = this._headerData.SalesAccount.Id;
                }

                new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, 0, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, roundoffAccountId, roundoffCredit, roundoffDebit, string.Empty, 0, roundoffCreditInCC, roundoffDebitInCC);
            }

            // The charges list is read only when the summary shows a non-zero charges or
            // deductions total. Each line passes both the Charges and Deductions amounts together
            // with their stored converted figures, and uses 1 in the flag slot where every other
            // line uses 0.
            if (this._summaryData.Charges != decimal.Zero || this._summaryData.Deductions != decimal.Zero)
            {
                int chargesRowNo = 0;
                foreach (PrivoLia.TransactionsModel.ChargesDeductionData chargesDeduction in this._chargesDeductionDataSource)
                {
                    chargesRowNo++;
                    if (chargesRowNo < this._chargesDeductionDataSource.Count)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, chargesRowNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, chargesDeduction.Account.Id, chargesDeduction.Charges, chargesDeduction.Deductions, string.Empty, 1, chargesDeduction.ChargesInCC, chargesDeduction.DeductionsInCC);
                    }
                }
            }

            // Exchange rows go to the header exchange sales account and are numbered from 1 apart
            // from the body rows. Every exchange line puts its amount in the second slot and
            // passes that same figure as the converted amount, with no multiplication by
            // ExchangeRate.
            exchangeRowNo = 0;
            foreach (AccountingExchangeData exchangeData in this._exchangebodyDataSource)
            {
                if (exchangeRowNo < this._exchangebodyDataSource.Count)
                {
                    exchangeRowNo++;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, exchangeRowNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, this._headerData.ExSalesAccount.Id, decimal.Zero, exchangeData.AssVal, string.Empty, 0, decimal.Zero, exchangeData.AssVal);

                    // The same VAT-over-CST choice as for body rows applies, except that the
                    // fallback account is the exchange sales account.
                    if (exchangeData.VAT != decimal.Zero || exchangeData.CST != decimal.Zero)
                    {
                        decimal taxAmount = 0m;
                        long taxAccountId = 0;
                        if (exchangeData.VAT != decimal.Zero)
                        {
                            if (exchangeData.VATAccountId > 0)
                            {
                                taxAccountId = exchangeData.VATAccountId;
                            }
                            else
                            {
                                taxAccountId = this._headerData.ExSalesAccount.Id;
                            }

                            taxAmount = exchangeData.VAT;
                        }
                        else
                        {
                            if (exchangeData.CSTAccountId > 0)
                            {
                                taxAccountId = exchangeData.CSTAccountId;
                            }
                            else
                            {
                                taxAccountId = this._headerData.ExSalesAccount.Id;
                            }

                            taxAmount = exchangeData.CST;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, exchangeRowNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, taxAccountId, decimal.Zero, taxAmount, string.Empty, 0, decimal.Zero, taxAmount);
                    }

                    // Exchange service tax and cess always post to the exchange sales account.
                    // These rows have no per-row account ids in this code.
                    if (exchangeData.ST != decimal.Zero)
                    {
                        decimal serviceTax = 0m;
                        long serviceTaxAccountId = 0;
                        serviceTaxAccountId = this._headerData.ExSalesAccount.Id;
                        serviceTax = exchangeData.ST;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, exchangeRowNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, serviceTaxAccountId, decimal.Zero, serviceTax, string.Empty, 0, decimal.Zero, serviceTax);
                    }

                    if (exchangeData.Cess != decimal.Zero)
                    {
                        decimal cess = 0m;
                        long cessAccountId = 0;
                        cessAccountId = this._headerData.ExSalesAccount.Id;
                        cess = exchangeData.Cess;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXElement, this._menuItemId, this._transId, exchangeRowNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Party.Id, cessAccountId, decimal.Zero, cess, string.Empty, 0, decimal.Zero, cess);
                    }
                }
            }

            return ledgerXElement;
        }

        /// <summary>
        /// Returns a "StockLedger" element with one child per body row and per exchange row, each
        /// built by VoucherDataHelper.GetStockLedgerDataXElement. Body rows put QtyInBase and
        /// AssVal in the later pair of quantity/value slots and leave the earlier pair zero.
        /// Exchange rows do the reverse with Qty and AssVal and pass 1 as the final argument
        /// instead of 0.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            XElement stockLedgerXElement = new XElement("StockLedger");

            int rNo = 0;
            int exchangeRowNo;

            foreach (AccPOSNewBodyData bodyData in this._bodyDataSource)
            {
                if (rNo < this._bodyDataSource.Count)
                {
                    rNo++;
                    // Body rows pulled from a delivery note are skipped, but rNo has already
                    // advanced, so numbering keeps gaps. With three rows where the second comes
                    // from a delivery note, the rows written are RNo 1 and 3, which keeps each RNo
                    // matched to the body row's position.
                    if (bodyData.PendingTypeId != Convert.ToInt32(TalleTor.LandevelEnums.PendingType.DeliveryNote))
                    {
                        XElement stockLedgerDataXElement = new VoucherDataHelper().GetStockLedgerDataXElement(this._menuItemId, this._transId, rNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Location.Id, bodyData.Product.Id, decimal.Zero, decimal.Zero, bodyData.QtyInBase, bodyData.AssVal, bodyData.Size.Id, bodyData.Color.Id, this._headerData.StorageBin.Id, 0L, string.Empty, 0);
                        stockLedgerXElement.Add(stockLedgerDataXElement);
                    }
                }
            }

            exchangeRowNo = 0;
            foreach (AccountingExchangeData exchangeData in this._exchangebodyDataSource)
            {
                if (exchangeRowNo < this._exchangebodyDataSource.Count)
                {
                    exchangeRowNo++;
                    // Exchange rows without a product (Id 0 or less) add no stock row, and
                    // exchangeRowNo still advances past them, leaving a gap in the same way.
                    if (exchangeData.Product.Id > 0)
                    {
                        XElement stockLedgerDataXElement = new VoucherDataHelper().GetStockLedgerDataXElement(this._menuItemId, this._transId, exchangeRowNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Location.Id, exchangeData.Product.Id, exchangeData.Qty, exchangeData.AssVal, decimal.Zero, decimal.Zero, exchangeData.Size.Id, exchangeData.Color.Id, this._headerData.StorageBin.Id, 0L, string.Empty, 1);
                        stockLedgerXElement.Add(stockLedgerDataXElement);
                    }
                }
            }

            return stockLedgerXElement;
        }

        /// <summary>
        /// Returns a "StockValuation" element built like the stock ledger, with the same skips and
        /// numbering. Body rows fill the later quantity/value/converted slots, and exchange rows
        /// fill the earlier ones. Both pass the header currency and exchange rate and use 0 as the
        /// final argument.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWise()
        {
            XElement stockValuationXElement = new XElement("StockValuation");

            int rNo = 0;
            int exchangeRowNo;

            foreach (AccPOSNewBodyData bodyData in this._bodyDataSource)
            {
                if (rNo < this._bodyDataSource.Count)
                {
                    rNo++;
                    if (bodyData.PendingTypeId != Convert.ToInt32(TalleTor.LandevelEnums.PendingType.DeliveryNote))
                    {
                        // The converted value is AssVal × ExchangeRate. For example, AssVal 200 at
                        // rate 1.5 passes 300, while QtyInBase is passed as it is.
                        XElement stockValuationDataXElement = new VoucherDataHelper().GetStockValuationDataXElement(this._menuItemId, this._transId, rNo, this._headerData.DateAsString, this._headerData.StorageBin.Id, bodyData.Product.Id, decimal.Zero, decimal.Zero, decimal.Zero, bodyData.QtyInBase, bodyData.AssVal, bodyData.AssVal * this._headerData.ExchangeRate, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                        stockValuationXElement.Add(stockValuationDataXElement);
                    }
                }
            }

            exchangeRowNo = 0;
            foreach (AccountingExchangeData exchangeData in this._exchangebodyDataSource)
            {
                if (exchangeRowNo < this._exchangebodyDataSource.Count)
                {
                    exchangeRowNo++;
                    if (exchangeData.Product.Id > 0)
                    {
                        // Exchange rows use Qty rather than a base quantity and convert AssVal
                        // with the same header rate as body rows.
                        XElement stockValuationDataXElement = new VoucherDataHelper().GetStockValuationDataXElement(this._menuItemId, this._transId, exchangeRowNo, this._headerData.DateAsString, this._headerData.StorageBin.Id, exchangeData.Product.Id, exchangeData.Qty, exchangeData.AssVal, exchangeData.AssVal * this._headerData.ExchangeRate, decimal.Zero, decimal.Zero, decimal.Zero, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                        stockValuationXElement.Add(stockValuationDataXElement);
                    }
                }
            }

            return stockValuationXElement;
        }
    }
}
