/*
 * Builds the XML fragments that describe a retail sale or a POS return, each method reading the
 * partial class's shared fields (_headerData, _summaryData, _bodyDataSource,
 * _exchangebodyDataSource, _chargesDeductionDataSource, _loyalityPointsDefData) and returning one
 * root element. Ledger, stock ledger, barcode and body tax account fragments walk the body rows in
 * order and number them by position, so one body row gets the same RNo in each fragment. Summary,
 * loyalty and pending fragments read only the header and summary totals. When a method has nothing
 * to write, it still returns its root element, just empty. Only the pending-balance method changes
 * state, by advancing _pendingId each time it writes a row.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Helpers;
using TalleTor.DataModel;

namespace PrivoLia
{
    public partial class RetailSalesInvoicesViewModel
    {
        /// <summary>
        /// Posts the ledger rows for a POS return. Each body row with positive quantity posts its
        /// assessable value to the sales account, plus one row each for service tax and for VAT or
        /// CST, if present. After the body rows come a round-off row, the charge and deduction
        /// rows, and a cash row for the refunded amount. Every row goes through
        /// VoucherDataHelper.AddLedgerDataXElement, which appends to the Ledger element.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForPOSReturns()
        {
            var Ledger = new XElement("Ledger");

            // ledgerRNo is the 1-based position of the body row and is shared by all ledger rows
            // that row produces, so its value, tax and service tax entries carry the same RNo.
            int ledgerRNo = 0;
            foreach (RetailSalesInvoicesBodyData bodyData in _bodyDataSource)
            {
                if (ledgerRNo < _bodyDataSource.Count)
                {
                    // The counter moves before the quantity test, so a skipped row still uses up
                    // its number. Rows 1 and 3 keep RNo 1 and 3 even when row 2 has zero quantity,
                    // matching the numbering in GetStockLedgerDataXElementRowWiseForPOSReturns and
                    // GetBodyTaxAccountsDataXElement.
                    ledgerRNo++;

                    // Rows with zero or negative quantity post nothing, so a return line must
                    // carry a positive quantity to reach the ledger.
                    if (bodyData.Qty > 0)
                    {

                        // The assessable value goes in the same argument slot that the round-off
                        // entry below fills with ledgerCredit. The slot the round-off uses for
                        // ledgerDebit gets zero.
                        new VoucherDataHelper().AddLedgerDataXElement(Ledger, _menuItemId, _transId, ledgerRNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.SalesAccount.BaseData.Id, 0, bodyData.AssVal, string.Empty, 0, 0, bodyData.AssVal);

                        if (bodyData.ST != 0)
                        {
                            // Falls back to the header's sales account when the row has no service
                            // tax account, that is when STAccountId is zero or negative. This way
                            // the tax amount is never posted without an account.
                            long STAccountId = 0;
                            if (bodyData.STAccountId > 0)
                            {
                                STAccountId = bodyData.STAccountId;
                            }
                            else
                            {
                                STAccountId = _headerData.SalesAccount.BaseData.Id;
                            }

                            new VoucherDataHelper().AddLedgerDataXElement(Ledger, _menuItemId, _transId, ledgerRNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, STAccountId, 0, bodyData.ST, string.Empty, 0, 0, bodyData.ST);
                        }

                        // Only one of VAT and CST is posted per row. VAT wins when both are
                        // non-zero, so a row with VAT 18 and CST 5 posts a single 18 row and drops
                        // the CST.
                        if (bodyData.VAT != 0 || bodyData.CST != 0) //1/12/2016  Modify
                        {
                            // TaxAmount and TaxAccountId are filled by whichever branch runs, so
                            // the single AddLedgerDataXElement call below serves both tax kinds.
                            decimal TaxAmount = 0;
                            long TaxAccountId = 0;
                            if (bodyData.VAT != 0)
                            {
                                // As with service tax, a VAT account id of zero or less falls back
                                // to the sales account.
                                if (bodyData.VATAccountId > 0)
                                {
                                    TaxAccountId = bodyData.VATAccountId;
                                }
                                else
                                {
                                    TaxAccountId = _headerData.SalesAccount.BaseData.Id;
                                }
                                TaxAmount = bodyData.VAT;
                            }
                            else
                            {
                                // A CST account id of zero or less also falls back to the sales
                                // account.
                                if (bodyData.CSTAccountId > 0)
                                {
                                    TaxAccountId = bodyData.CSTAccountId;
                                }
                                else
                                {
                                    TaxAccountId = _headerData.SalesAccount.BaseData.Id;
                                }
                                TaxAmount = bodyData.CST;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(Ledger, _menuItemId, _transId, ledgerRNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, TaxAccountId, 0, TaxAmount, string.Empty, 0, 0, TaxAmount);
                        }

                    }
                }
            }

            // Round-off is posted once per document with RNo 0, apart from the numbered body rows.
            // The sign of Roundoff picks the slot: -0.40 gives debit 0.40 and credit 0, while
            // +0.40 gives debit 0 and credit 0.40.
            if (_summaryData.Roundoff != 0)
            {
                decimal ledgerDebit = 0, ledgerCredit = 0;
                if (_summaryData.Roundoff < 0)
                {
                    ledgerDebit = Math.Abs(_summaryData.Roundoff);
                }
                else
                {
                    ledgerCredit = _summaryData.Roundoff;
                }
                new VoucherDataHelper().AddLedgerDataXElement(Ledger, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.RoundoffAccount.BaseData.Id, ledgerDebit, ledgerCredit, string.Empty, 0, ledgerDebit, ledgerCredit);
            }

            // The charge and deduction rows are only looked at when the summary shows a non-zero
            // charge or deduction total. If both totals are zero, the list is not read at all.
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                int chargesRNo = 0;
                foreach (ChargesDeductionData chargesDeductionData in _chargesDeductionDataSource)
                {
                    chargesRNo++;
                    if (chargesRNo < _chargesDeductionDataSource.Count)
                    {
                        // Each charge row puts its Deductions in the slot the round-off row uses
                        // for debit and its Charges in the credit slot. It posts to the row's own
                        // account with its own running RNo, counted apart from the body rows.
                        new VoucherDataHelper().AddLedgerDataXElement(Ledger, _menuItemId, _transId, chargesRNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, chargesDeductionData.Account.Id, chargesDeductionData.Deductions, chargesDeductionData.Charges, string.Empty, 1, chargesDeductionData.Deductions, chargesDeductionData.Charges);
                    }
                }
            }

            // AmountReturn equal to 1 marks that cash was refunded. Then ReturnAmount goes to the
            // header's cash account with RNo 0, in the debit slot.
            if (_summaryData.AmountReturn == 1)
            {
                //25/11/2019  Start
                new VoucherDataHelper().AddLedgerDataXElement(Ledger, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.CashAccount.Id, _summaryData.ReturnAmount, 0, string.Empty, 1, _summaryData.ReturnAmount, 0);
                //25/11/2019  End
            }

            return Ledger;
        }

        /// <summary>
        /// Builds the stock movements for a sale that may include exchange items. Body rows come
        /// first, numbered from 1, and then exchange rows, numbered again from 1. So RNo alone does
        /// not tell the two groups apart within one StockLedger element; the last argument is 0 for
        /// body rows and 1 for exchange rows.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            var StockLedger = new XElement("StockLedger");

            int sLedgerRNo = 0;
            foreach (RetailSalesInvoicesBodyData bodyData in _bodyDataSource)
            {
                if (sLedgerRNo < _bodyDataSource.Count)
                {
                    sLedgerRNo++;
                    // For sold body rows, Qty and Net go in the later pair of quantity and value
                    // slots, and the earlier pair is zero. The exchange rows below do the reverse.
                    XElement stockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, sLedgerRNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id, bodyData.Product.BaseData.Id, 0, 0, bodyData.Qty, bodyData.Net, bodyData.Size.Id, bodyData.Color.Id, _headerData.StorageBin.Id, 0, bodyData.Barcode, 0);
                    StockLedger.Add(stockLedgerData);
                }
            }

            int exchangeRNo = 0;
            foreach (RetailExchangeData exchangeData in _exchangebodyDataSource)
            {
                if (exchangeRNo < _exchangebodyDataSource.Count)
                {
                    exchangeRNo++;
                    // Exchange rows are written for every entry whatever its quantity, unlike
                    // GetExchangeXElementData, which skips quantities of zero or less.
                    XElement stockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, exchangeRNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id, exchangeData.Product.BaseData.Id, exchangeData.Qty, exchangeData.Net, 0, 0, exchangeData.Size.Id, exchangeData.Color.Id, _headerData.StorageBin.Id, 0, exchangeData.Barcode, 1);
                    StockLedger.Add(stockLedgerData);
                }
            }


            return StockLedger;
        }

        /// <summary>
        /// Stock movements for a POS return. It lists only body rows with positive quantity and
        /// keeps each row's position as its RNo.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForPOSReturns()
        {
            var StockLedger = new XElement("StockLedger");

            int sLedgerRNo = 0;
            foreach (RetailSalesInvoicesBodyData bodyData in _bodyDataSource)
            {
                if (sLedgerRNo < _bodyDataSource.Count)
                {
                    sLedgerRNo++;
                    if (bodyData.Qty > 0)
                    {
                        // Returned goods put Qty and Net in the earlier quantity and value slots,
                        // the same ones the exchange rows use in
                        // GetStockLedgerDataXElementRowWise. The later pair is zero, so the
                        // movement runs opposite to a sale line.
                        XElement stockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, sLedgerRNo, _headerData.DateAsString, _headerData.Branch.BaseData.Id, _headerData.Location.Id, bodyData.Product.BaseData.Id, bodyData.Qty, bodyData.Net, 0, 0, bodyData.Size.Id, bodyData.Color.Id, _headerData.StorageBin.Id, 0, bodyData.Barcode, 0);
                        StockLedger.Add(stockLedgerData);
                    }
                }
            }
            return StockLedger;
        }

        /// <summary>
        /// Lists barcode and product attributes for each body row with positive quantity. Rows
        /// carry product, colour, size, brand, category, type, style and variant ids, plus rate,
        /// discount rate and MRP.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWise()
        {
            var ProductsBarcode = new XElement("ProductsBarcode");

            int pBarcodeRNo = 0;
            foreach (RetailSalesInvoicesBodyData bodyData in _bodyDataSource)
            {
                // The row number advances for every body row, including skipped ones, so a barcode
                // row's RNo is the body row's position and lines up with the ledger and tax
                // account rows.
                pBarcodeRNo++;
                if (bodyData.Qty > 0)
                {
                    // RefRowNo, PendingId, Margin, SalesRate and SDiscRate are always written as
                    // zero here. Only the values read from the body row vary.
                    var data = new XElement("ProductsBarcodeData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", pBarcodeRNo),
                        new XAttribute("RefRowNo", 0),
                        new XAttribute("Barcode", bodyData.Barcode),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", bodyData.Product.BaseData.Id),
                        new XAttribute("BatchId", bodyData.BatchId),
                        new XAttribute("ColorId", bodyData.Color.Id),
                        new XAttribute("SizeId", bodyData.Size.Id),
                        new XAttribute("BrandId", bodyData.ProductBrand.Id),
                        new XAttribute("CategoryId", bodyData.ProductCategory.Id),
                        new XAttribute("SubCategoryId", bodyData.ProductSubCategory.Id),
                        new XAttribute("TypeId", bodyData.ProductType.Id),
                        new XAttribute("SubTypeId", bodyData.ProductSubType.Id),
                        new XAttribute("StyleId", bodyData.ProductStyle.Id),
                        new XAttribute("VariantId", bodyData.ProductVariant.Id),
                        new XAttribute("Qty", bodyData.Qty),
                        new XAttribute("Rate", bodyData.Rate),
                        new XAttribute("DiscRate", bodyData.DiscRate), //07/08/2019  Add
                        new XAttribute("Margin", 0),
                        new XAttribute("StyleNo", bodyData.StyleNo),
                        new XAttribute("SalesRate", 0),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("AddlCommissionRate", bodyData.AddlCommissionRate),
                        new XAttribute("PartNo2", bodyData.PartNo2),
                        new XAttribute("MRP", bodyData.MRP)
                        );

                    ProductsBarcode.Add(data);
                }
            }

            return ProductsBarcode;
        }

        //********************** Summary Xml Data Code Start **********************//
        public XElement GetSummaryDataXElement()
        {
            // Sale summary with a single SummaryData row. QtyInBase repeats Qty, and the duty,
            // additional VAT, TDS and adjusted fields are always zero.
            var SummaryData = new XElement("Summary");

            // Balance is the bill value minus everything paid or set off. With BillValue 1000,
            // Cash 500, Card 300, ExchangeAmount 100, CreditVoucherAmount 0 and RedimValue 50, it
            // gives 1000 - 950 = 50. Payment counts only cash plus card, here 800.
            var data = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", _summaryData.Qty),
                new XAttribute("QtyInBase", _summaryData.Qty),  //23/06/2019  //01/09/2017  Modify _summaryData.Nos
                new XAttribute("Gross", _summaryData.Gross),
                new XAttribute("Disc", _summaryData.Disc),
                new XAttribute("AddlDisc", 0),
                new XAttribute("GrossMinusDisc", _summaryData.GMD),
                new XAttribute("AssVal", _summaryData.AssVal),
                new XAttribute("ServiceTax", _summaryData.ST),
                new XAttribute("BED", 0),
                new XAttribute("EdCess", 0),
                new XAttribute("SHEdCess", 0),
                new XAttribute("CST", _summaryData.CST),
                new XAttribute("VAT", _summaryData.VAT),
                new XAttribute("AddlVAT", 0),//28/05/2019
                new XAttribute("Net", _summaryData.Net),
                new XAttribute("Charges", _summaryData.Charges),
                new XAttribute("Deductions", _summaryData.Deductions),
                new XAttribute("RoundoffTypeId", _summaryData.RoundoffType.Id),
                new XAttribute("Roundoff", _summaryData.Roundoff),
                new XAttribute("BillValue", _summaryData.BillValue),
                new XAttribute("Adjusted", 0),
                new XAttribute("Payment", _summaryData.Cash + _summaryData.Card),
                new XAttribute("Balance", _summaryData.BillValue - (_summaryData.Cash + _summaryData.Card + _summaryData.ExchangeAmount + _summaryData.CreditVoucherAmount + _summaryData.RedimValue)),  //13/07/2019
                new XAttribute("BillDiscRate", _summaryData.BillDiscRate),
                new XAttribute("BillDisc", _summaryData.BillDisc),
                new XAttribute("TDS", 0),
                new XAttribute("OtherCosts", _headerData.MarginPercentage)
                );

            SummaryData.Add(data);

            return SummaryData;
        }

        /// <summary>
        /// Summary for a POS return. Unlike the sale summary, service tax, bill discount and other
        /// costs are written as zero, and the refund takes the place of cash and card.
        /// </summary>
        public XElement GetSummaryDataXElementForPOSReturns()
        {
            var SummaryData = new XElement("Summary");

            // Payment is the returned amount, and Balance is what is left of the bill value after
            // it. With BillValue 1200 and ReturnAmount 1000, Payment is 1000 and Balance is 200.
            var data = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", _summaryData.Qty),
                new XAttribute("QtyInBase", _summaryData.Qty),  //23/06/2019 //01/09/2017  Modify _summaryData.Nos
                new XAttribute("Gross", _summaryData.Gross),
                new XAttribute("Disc", _summaryData.Disc),
                new XAttribute("AddlDisc", 0),
                new XAttribute("GrossMinusDisc", _summaryData.GMD),
                new XAttribute("AssVal", _summaryData.AssVal),
                new XAttribute("ServiceTax", 0),
                new XAttribute("BED", 0),
                new XAttribute("EdCess", 0),
                new XAttribute("SHEdCess", 0),
                new XAttribute("CST", _summaryData.CST),
                new XAttribute("VAT", _summaryData.VAT),
                new XAttribute("AddlVAT", 0),
                new XAttribute("Net", _summaryData.Net),
                new XAttribute("Charges", _summaryData.Charges),
                new XAttribute("Deductions", _summaryData.Deductions),
                new XAttribute("RoundoffTypeId", _summaryData.RoundoffType.Id),
                new XAttribute("Roundoff", _summaryData.Roundoff),
                new XAttribute("BillValue", _summaryData.BillValue),
                new XAttribute("Adjusted", 0),
                new XAttribute("Payment", _summaryData.ReturnAmount),
                new XAttribute("Balance", _summaryData.BillValue - _summaryData.ReturnAmount),
                new XAttribute("BillDiscRate", 0),
                new XAttribute("BillDisc",0),
                new XAttribute("TDS", 0),
                new XAttribute("OtherCosts", 0)
                );

            SummaryData.Add(data);

            return SummaryData;
        }
        //********************** Summary Xml Data Code End **********************//

        public XElement GetExchangeXElementData()
        {
            // RNo counts only exchange rows with positive quantity, so numbering has no gaps:
            // entries with quantities 2, 0 and 1 get RNo 1 and 2. sNo always equals RNo at the
            // moment it is written.
            var ExchangeProducts = new XElement("ExchangeProducts");
            int RNo = 0, sNo = 0;
            foreach (RetailExchangeData i in _exchangebodyDataSource)
            {
                if (i.Qty > 0)
                {
                    RNo = RNo + 1;

                    sNo = RNo;

                    // Qty is written negated, so an exchanged quantity of 2 is stored as -2, while
                    // Gross, Net and the tax amounts keep the row's sign. CF is fixed at 1 and
                    // UnitId is the product's base unit. SalesRate repeats Rate, and SDiscRate
                    // repeats the BillDiscAfterNet value written as GrossMinusDisc.
                    var data = new XElement("ExchangeProductsData",
                        new XAttribute("MenuItemId", _menuItemId),//0
                        new XAttribute("TransId", _transId),//0
                        new XAttribute("RNo", sNo),//1
                        new XAttribute("ProductId", i.Product.BaseData.Id),//2
                        new XAttribute("UnitId", i.Product.BaseUnit.Id),//3,  //23/06/2019  //01/09/2017  Modify (int)RetailEnums..
                        new XAttribute("CF", 1),
                        new XAttribute("Qty", -i.Qty),
                        new XAttribute("Rate", i.Rate),
                        new XAttribute("MRP", i.MRP),	//01/09/2017  Add
                        new XAttribute("PartNo2", i.PartNo2),//01/09/2017  Add
                        new XAttribute("Gross", i.Gross),
                        new XAttribute("DiscRate", i.DiscRate),
                        new XAttribute("Disc", i.Disc),
                        new XAttribute("GrossMinusDisc", i.BillDiscAfterNet),
                        new XAttribute("AssVal", i.AssVal),
                        new XAttribute("CSTRate", i.CSTRate),
                        new XAttribute("CST", i.CST),
                        new XAttribute("VATRate", i.VATRate),
                        new XAttribute("VAT", i.VAT),
                        new XAttribute("Net", i.Net),
                        new XAttribute("ExecutiveId", i.Executive.Id),

                        new XAttribute("LineInfo", i.Barcode),//19
                        new XAttribute("Barcode", i.Barcode),

                        new XAttribute("SizeId", i.Size.Id),
                        new XAttribute("ColorId", i.Color.Id),
                        new XAttribute("BrandId", i.Brand.Id),
                        new XAttribute("CategoryId", i.Category.Id),
                        new XAttribute("SubCategoryId", i.SubCategory.Id),
                        new XAttribute("TypeId", i.Type.Id),

                        new XAttribute("SubTypeId", i.SubType.Id),
                        new XAttribute("StyleId", i.Style.Id),		//22
                        new XAttribute("VariantId", i.Variant.Id),
                        new XAttribute("StyleNo", i.StyleNo),
                        new XAttribute("SalesRate", i.Rate),	//25
                        new XAttribute("Margin", i.Margin),
                        new XAttribute("SDiscRate", i.BillDiscAfterNet),

                        new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                        new XAttribute("LocationId", _headerData.Location.Id),	//29
                        new XAttribute("BinId", _headerData.StorageBin.Id),

                        new XAttribute("VoucherNo", i.VoucherNo),

                        new XAttribute("ServiceTaxRate", i.STRate),		// 01/06/2018 ADD
                        new XAttribute("ServiceTax", i.ST),				// 01/06/2018 ADD
                        new XAttribute("CessRate", 0),			// 01/06/2018 ADD
                        new XAttribute("Cess", 0)			// 01/06/2018 ADD
						
                        );

                    ExchangeProducts.Add(data);
                }
            }

            return ExchangeProducts;
        }

        //********************** BodyTaxAccounts Xml Data Code Start **********************//
        public XElement GetBodyTaxAccountsDataXElement()
        {
            // Records the tax account ids chosen on each body row with positive quantity. It
            // writes the row's own VAT, CST and service tax account ids as stored, including zero.
            // The sales account fallback used by the ledger rows is not applied here.
            var BodyTaxAccounts = new XElement("BodyTaxAccounts");
            int RNo = 0;
            foreach (RetailSalesInvoicesBodyData i in _bodyDataSource)
            {
                // Incremented before the quantity check, so RNo is the body row's position and
                // matches the RNo of that row's ledger entries.
                RNo++;
                if (i.Qty > 0)
                {
                    var data = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", RNo),
                        new XAttribute("VATAccountId", i.VATAccountId),
                        new XAttribute("CSTAccountId", i.CSTAccountId),
                        new XAttribute("STAccountId", i.STAccountId),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0)
                        );

                    BodyTaxAccounts.Add(data);
                }
            }
            return BodyTaxAccounts;
        }
        //********************** BodyTaxAccounts Xml Data Code End **********************//

        public XElement GetLoyalityPointsXElement()
        {
            // Earns points only when the header has a card number and the points definition has a
            // positive AmountValue. That check also keeps the division below from dividing by
            // zero.
            decimal LoyalityPoints = 0;
            var LoyalityPointsData = new XElement("LoyalityPoints");
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _loyalityPointsDefData.AmountValue > 0)
            {
                // Points are pro-rated on the bill value and not rounded. With BillValue 1250,
                // Points 1 and AmountValue 100, the customer earns 12.5 points.
                LoyalityPoints = (_summaryData.BillValue * _loyalityPointsDefData.Points) / _loyalityPointsDefData.AmountValue;

                var data = new XElement("LoyalityPointsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("CustomerId", _headerData.Party.BaseData.Id),
                    new XAttribute("CardNo", _headerData.CardNo),
                    new XAttribute("Points", LoyalityPoints),
                    new XAttribute("Value", _summaryData.BillValue));

                LoyalityPointsData.Add(data);
            }

            return LoyalityPointsData;
        }

        public XElement GetRedemptionLoyalityPointsXElement()
        {
            // Writes a redemption row only when some points are being redeemed. Points holds the
            // balance that was available and RedimPoints the amount used, so the stored points are
            // not reduced here.
            var RedemptionLoyalityPointsData = new XElement("LoyalityRedemptionPoints");
            if (_summaryData.RedimLoyalityPoints > 0)
            {
                var data = new XElement("LoyalityRedemptionPointsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("CustomerId", _headerData.Party.BaseData.Id),
                    new XAttribute("CardNo", _headerData.CardNo),
                    new XAttribute("Points", _summaryData.AvailableLoyalityPoints),
                    new XAttribute("RedimPoints", _summaryData.RedimLoyalityPoints));

                RedemptionLoyalityPointsData.Add(data);
            }

            return RedemptionLoyalityPointsData;
        }

        /// <summary>
        /// The caller decides through newCard whether the header's card number is registered to the
        /// party. With false, an empty LoyalityCard element is returned.
        /// </summary>
        public XElement GetNewLoyalityCardXElement(bool newCard)
        {
            var LoyalityCardData = new XElement("LoyalityCard");
            if (newCard)
            {
                var data = new XElement("LoyalityCardData",
                    new XAttribute("MstId", _headerData.Party.BaseData.Id),
                    new XAttribute("CardNo", _headerData.CardNo));

                LoyalityCardData.Add(data);
            }

            return LoyalityCardData;
        }

        //********************** Pending Balance Data XElement Code Start **********************//
        //26/11/2019  Start
        public XElement GetPendingBalanceDataXElementForRetailPOSReturns()
        {
            // A pending balance is raised only for a positive bill value. When cash was refunded
            // (AmountReturn 1), the open amount is TotalBalance; otherwise it is the whole bill
            // value.
            var PendingData = new XElement("Pending");
            if (_summaryData.BillValue > 0)
            {
                decimal pendingBillValue = 0;

                if (_summaryData.AmountReturn == 1)
                    pendingBillValue = _summaryData.TotalBalance;
                else
                    pendingBillValue = _summaryData.BillValue;
                   

                // A zero or negative open amount writes no row and leaves _pendingId unchanged.
                if (pendingBillValue > 0)
                {
                    // _pendingId is a field, so each call that writes a row takes the next id.
                    // Calling this twice for the same document gives two different PendingId
                    // values.
                    _pendingId++;
                    var data = new XElement("PendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.SalesBill)),
                        new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                        new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", pendingBillValue),
                        new XAttribute("PendingToBranchId", 0));
                    PendingData.Add(data);
                }
            }
            return PendingData;
        }
        //26/11/2019  End
        
    }
}
