/*
 * Builds the XML fragments used to import a point-of-sale sale: product rows, ledger postings,
 * stock ledger and stock valuation movements, one summary record and one cash collection record.
 * Each method takes the filtered body rows and stamps every element with the shared _menuItemId
 * and _transId. Header values such as branch, location, storage bin, accounts and exchange rate
 * come from _headerData. Body rows are numbered from 1 in list order, and exchange rows are
 * numbered again from 1. The ledger, summary and collection methods round the summed Net the same
 * way, so their round-off and bill value agree.
 */
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccPOSNewViewModel
    {
        #region xml for importing

        /// <summary>
        /// Returns a Products element with one ProductsData child per body row, in list order. Many
        /// attributes are fixed at 0 or empty; the rest map straight from the row or the header.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImporting(List<AccPOSNewBodyData> filterList)
        {
            var productsXML = new XElement("Products");

            // mer and pNo both start at 0 and rise together, so row N of the list gets RNo N, from
            // 1 upward.
            int mer = 0;
            int pNo = 0;
            foreach (var x in filterList)
            {
                // mer counts the rows already visited, so this check holds for every row in the
                // list.
                if (mer < filterList.Count)
                {
                    mer += 1;
                    pNo += 1;
                    // Writes the row number back onto the caller's body object, so RefRowNo below
                    // equals RNo and the caller's list carries the same numbering afterwards.
                    x.RNo = pNo;

                    // Unit comes from the product's base unit found by product id, and CF is fixed
                    // at 1, so Qty is written against the base unit with no conversion.
                    var mstBaseUnitData = _mph.GetMstBaseUnitDataByGivenId(x.Product.Id);

                    // DueDate and Date1 to Date3 are today's date as yyyy-MM-dd, not the voucher
                    // date. LineInfo and Barcode both take x.Barcode. SHEdCess, CustomsDuty,
                    // CustomsDutyRate, BEDRate and AddlDuty are filled from AddlComm, NLC,
                    // MaxRate, MinRate and BillDiscAfterNet.
                    var productsXXML = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                          new XAttribute("TransId", _transId),
                            new XAttribute("RNo", mer),
                            new XAttribute("PendingId", 0),
                            new XAttribute("ProductId", x.Product.Id),
                            new XAttribute("ContraAccountId", x.SalesAccount.Id),
                            new XAttribute("UnitId", mstBaseUnitData.BaseUnit.Id),
                            new XAttribute("CF", 1),
                            new XAttribute("Qty", x.Qty),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("MRP", x.MRP),
                            new XAttribute("MRPAmount", x.MRPAmount),
                            new XAttribute("Rate", x.Rate),
                            new XAttribute("Gross", x.Gross),
                            new XAttribute("DiscRate", x.DiscRate),
                            new XAttribute("Disc", x.Disc),
                            new XAttribute("AddlDiscRate", 0),
                            new XAttribute("AddlDisc", 0),
                            new XAttribute("GrossMinusDisc", x.GrossMinusDisc),
                            new XAttribute("AssVal", x.AssVal),
                            new XAttribute("ServiceTaxRate", x.STRate),
                            new XAttribute("ServiceTax", x.ST),
                            new XAttribute("BEDRate", x.MinRate),
                            new XAttribute("BED", 0),
                            new XAttribute("EdCessRate", x.CessRate),
                            new XAttribute("EdCess", x.Cess),
                            new XAttribute("SHEdCessRate", 0),
                            new XAttribute("SHEdCess", x.AddlComm),
                            new XAttribute("CSTRate", x.CSTRate),
                            new XAttribute("CST", x.CST),
                            new XAttribute("VATRate", x.VATRate),
                            new XAttribute("VAT", x.VAT),
                            new XAttribute("Net", x.Net),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("ExecutiveId", x.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("LineInfo", x.Barcode),
                            new XAttribute("Barcode", x.Barcode),
                            new XAttribute("BatchId", 0),
                            new XAttribute("SizeId", x.Size.Id),
                            new XAttribute("ColorId", x.Color.Id),
                            new XAttribute("BrandId", 0),
                            new XAttribute("CategoryId", 0),
                            new XAttribute("SubCategoryId", 0),
                            new XAttribute("RefRowNo", x.RNo),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Narration1", x.Narration1),
                            new XAttribute("Narration2", string.Empty),
                            new XAttribute("Narration3", string.Empty),
                            new XAttribute("Narration4", x.Narration4),
                            new XAttribute("Narration5", x.Narration5),
                            new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", x.MaxRate),
                            new XAttribute("CustomsDuty", x.NLC),
                            new XAttribute("AddlDutyRate", 0.000),
                            new XAttribute("AddlDuty", x.BillDiscAfterNet),
                            new XAttribute("PartNo2", string.Empty),
                            new XAttribute("TypeId", 0),
                            new XAttribute("SubTypeId", 0),
                            new XAttribute("StyleId", 0),
                            new XAttribute("VariantId", 0),
                            new XAttribute("MarginRate", 0),
                            new XAttribute("SDiscRate", 0),
                            new XAttribute("RackId", 0),
                            new XAttribute("StyleNo", string.Empty),
                            new XAttribute("UPLUG", 0)
                             );
                    productsXML.Add(productsXXML);
                }
            }

            return productsXML;
        }

        /// <summary>
        /// Builds the Ledger element through a fixed sequence of VoucherDataHelper calls, each
        /// given ledgerXML as the target. The sequence is per-row sales and tax lines, then a cash
        /// line, a round-off line, charge and deduction lines, and finally exchange lines. In every
        /// call the two amounts after the account id are followed by a text, a flag, and two CC
        /// amounts in the same two slots.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForImporting(List<AccPOSNewBodyData> filterList, List<ChargesDeductionData> chargesDeductionsValidList, List<AccountingExchangeData> accountingExchangeList)
        {
            var ledgerXML = new XElement("Ledger");

            int mer = 0;
            foreach (var x in filterList)
            {
                if (mer < filterList.Count)
                {
                    mer += 1;
                    // One line per row posts AssVal in the first amount slot against the header
                    // sales account, with the row's own CC value AssValInCC.
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXML, _menuItemId, _transId, mer, x.DateAsString, _headerData.Branch.Id, x.Party.Id, _headerData.SalesAccount.Id, x.AssVal, 0, string.Empty, 0, x.AssValInCC, 0);
                    // Service tax and cess lines appear only when non-zero. They post to the row's
                    // own account when its id is positive and otherwise fall back to the header
                    // sales account. The CC amount is the tax times the header ExchangeRate.
                    if (x.ST != 0)
                    {
                        long accountId = 0;
                        if (x.STAccountId > 0)
                            accountId = x.STAccountId;
                        else
                            accountId = _headerData.SalesAccount.Id;

                        decimal amtCC = x.ST * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXML, _menuItemId, _transId, mer, x.DateAsString, _headerData.Branch.Id, x.Party.Id, accountId, x.ST, 0, x.LineInfo, 0, amtCC, 0);
                    }

                    if (x.Cess != 0)
                    {
                        long accountId = 0;
                        if (x.CessAccountId > 0)
                            accountId = x.CessAccountId;
                        else
                            accountId = _headerData.SalesAccount.Id;

                        decimal amtCC = x.Cess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXML, _menuItemId, _transId, mer, x.DateAsString, _headerData.Branch.Id, x.Party.Id, accountId, x.Cess, 0, x.LineInfo, 0, amtCC, 0);
                    }

                    // VAT and CST share one line, and VAT wins when both are set. For example, VAT
                    // 18 and CST 5 give a single line of 18 on the VAT account, and the CST is not
                    // posted.
                    if (x.VAT != 0 || x.CST != 0)
                    {
                        decimal amt = 0;
                        decimal amtCC = 0;
                        long accountId = 0;
                        if (x.VAT != 0)
                        {
                            if (x.VATAccountId > 0)
                                accountId = x.VATAccountId;
                            else
                                accountId = _headerData.SalesAccount.Id;

                            amt = x.VAT;
                            amtCC = x.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (x.CSTAccountId > 0)
                                accountId = x.CSTAccountId;
                            else
                                accountId = _headerData.SalesAccount.Id;

                            amt = x.CST;
                            amtCC = x.CST * _headerData.ExchangeRate;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXML, _menuItemId, _transId, mer, x.DateAsString, _headerData.Branch.Id, x.Party.Id, accountId, amt, 0, string.Empty, 0, amtCC, 0);

                    }
                }
            }

            // Net is summed over all rows and rounded to whole units, with halves going away from
            // zero. For example, 1234.50 gives 1235 with roundoff +0.50, and 1234.40 gives 1234
            // with roundoff -0.40.
            decimal nett = default(decimal);
            nett = filterList.Sum(x => x.Net);
            var nettRoundoff = decimal.Round(nett, 0, MidpointRounding.AwayFromZero);
            var roundoff = nettRoundoff - nett;

            // The rounded total goes to the header cash account in the second amount slot, with
            // its CC value as nettRoundoff times ExchangeRate. This happens only when the total is
            // positive and the header party's type is not Customers, CashCustomers or Debtors.
            if (nettRoundoff > 0)
            {
                decimal nettCC = nettRoundoff * _headerData.ExchangeRate;
                if (_headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.Customers)
                    && _headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.CashCustomers)
                    && _headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.Debtors))
                {
                    // Row number 0 marks these bill-level lines. Date and party come from the
                    // first body row, so this path needs a non-empty list, although an empty list
                    // never reaches it because its total is 0.
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXML, _menuItemId, _transId, 0, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.CashAccount.Id, 0, nettRoundoff, string.Empty, 0, 0, nettCC);
                }
            }

            // The round-off line posts the rounding difference to the header round-off account. A
            // zero difference writes nothing.
            if (roundoff != 0)
            {
                decimal debitAmount = 0;
                decimal creditAmount = 0;
                decimal debitAmountCC = 0;
                decimal creditAmountCC = 0;
                // A negative difference goes as its magnitude into debitAmount, the second amount
                // slot, and a positive one into creditAmount, the first slot. With roundoff -0.40
                // the call passes 0 and 0.40, and with +0.50 it passes 0.50 and 0.
                if (roundoff < 0)
                {
                    debitAmount = Math.Abs(roundoff);
                    debitAmountCC = Math.Abs(debitAmount * _headerData.ExchangeRate);
                }
                else
                {
                    creditAmount = roundoff;
                    creditAmountCC = Math.Abs(creditAmount * _headerData.ExchangeRate);
                }

                new VoucherDataHelper().AddLedgerDataXElement(ledgerXML, _menuItemId, _transId, 0, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.RoundoffAccount.Id, creditAmount, debitAmount, string.Empty, 0, creditAmountCC, debitAmountCC);
            }

            // Charge and deduction lines are written only when the summary shows a non-zero charge
            // or deduction total. Each line carries the row's own charges and deductions, their CC
            // values, its LineInfo and a flag of 1.
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                int mer1 = 0;
                foreach (var x in chargesDeductionsValidList)
                {
                    // The counter rises before the account check, so a skipped row leaves a gap.
                    // In a list of three where the second has no account, the lines are numbered 1
                    // and 3.
                    mer1 += 1;
                    if (x.Account.Id > 0)
                    {
                        // These lines and the exchange lines below read filterList[0] for the date
                        // (yyyy-MM-dd form) and party, so filterList must hold at least one row
                        // whenever they run.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerXML, _menuItemId, _transId, mer1, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, x.Account.Id, x.Charges, x.Deductions, x.LineInfo, 1, x.ChargesInCC, x.DeductionsInCC);
                    }
                }
            }

            // Each exchange item is numbered from 1. Every amount goes in the second slot, and the
            // same figure is repeated as the CC amount with no exchange-rate conversion.
            int exchangeRowNo = 0;
            foreach (var xx in accountingExchangeList)
            {
                exchangeRowNo += 1;

                // The exchange item's AssVal posts against the header ExSalesAccount.
                new VoucherDataHelper().AddLedgerDataXElement(ledgerXML, _menuItemId, _transId, exchangeRowNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.ExSalesAccount.Id, 0, xx.AssVal, string.Empty, 0, 0, xx.AssVal);

                // VAT takes precedence over CST here too. The row's tax account is used when its
                // id is positive, with ExSalesAccount as the fallback.
                if (xx.VAT != 0 || xx.CST != 0)
                {
                    decimal amt = 0;
                    long accountId = 0;
                    if (xx.VAT != 0)
                    {
                        if (xx.VATAccountId > 0)
                            accountId = xx.VATAccountId;
                        else
                            accountId = _headerData.ExSalesAccount.Id;

                        amt = xx.VAT;
                    }
                    else
                    {
                        if (xx.CSTAccountId > 0)
                            accountId = xx.CSTAccountId;
                        else
                            accountId = _headerData.ExSalesAccount.Id;

                        amt = xx.CST;
                    }

                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXML, _menuItemId, _transId, exchangeRowNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, accountId, 0, amt, string.Empty, 0, 0, amt);
                }

                // Service tax and cess on exchange items always post to ExSalesAccount, and only
                // when non-zero.
                if (xx.ST != 0)
                {
                    decimal amt = 0;
                    long accountId = 0;
                    accountId = _headerData.ExSalesAccount.Id;

                    amt = xx.ST;

                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXML, _menuItemId, _transId, exchangeRowNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, accountId, 0, amt, string.Empty, 0, 0, amt);
                }

                if (xx.Cess != 0)
                {
                    decimal amt = 0;
                    long accountId = 0;
                    accountId = _headerData.ExSalesAccount.Id;

                    amt = xx.Cess;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXML, _menuItemId, _transId, exchangeRowNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, accountId, 0, amt, string.Empty, 0, 0, amt);
                }
            }

            return ledgerXML;
        }

        /// <summary>
        /// Builds the StockLedger element in two passes: sold body rows first, then the exchange
        /// rows from the _exchangebodyDataSource field. Both passes use the header date, location
        /// and storage bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForImporting(List<AccPOSNewBodyData> filterList)
        {
            var pricingXML = new XElement("StockLedger");

            int mer = 0;

            foreach (var x in filterList)
            {
                if (mer < filterList.Count)
                {
                    mer += 1;

                    // Rows whose PendingTypeId is WithOutRef, and rows with no product (id not
                    // positive), write no stock movement, although they still use up a row number.
                    if (x.PendingTypeId != Convert.ToInt32(LandevelEnums.PendingType.WithOutRef))
                    {
                        if (x.Product.Id > 0)
                        {
                            // A sold row's Qty and AssVal go in the later quantity/value pair of
                            // the helper call, while the earlier pair is 0.
                            var _pricingXML = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, mer, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, x.Product.Id, 0, 0, x.Qty, x.AssVal, x.Size.Id, x.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                            pricingXML.Add(_pricingXML);
                        }
                    }
                }
            }

            // The row counter restarts, so exchange movements are numbered from 1 independently of
            // the sales rows.
            mer = 0;
            foreach (var x in _exchangebodyDataSource)
            {
                if (mer < _exchangebodyDataSource.Count)
                {
                    mer += 1;

                    if (x.Product.Id > 0)
                    {
                        // An exchange row puts its Qty and AssVal in the earlier pair and zeros in
                        // the later pair, the reverse of sold rows.
                        var oldItemProductXml = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, mer, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, x.Product.Id, x.Qty, x.AssVal, 0, 0, x.Size.Id, x.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        pricingXML.Add(oldItemProductXml);
                    }
                }
            }

            return pricingXML;
        }

        /// <summary>
        /// Builds the StockValuation element with the same two passes and the same skip rules as
        /// the stock ledger. Each entry also carries the header currency and exchange rate.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWise(List<AccPOSNewBodyData> filterList)
        {
            var pricingXML = new XElement("StockValuation");

            int mer = 0;
            foreach (var x in filterList)
            {
                if (mer < filterList.Count)
                {
                    mer += 1;

                    if (x.PendingTypeId != Convert.ToInt32(LandevelEnums.PendingType.WithOutRef))
                    {
                        if (x.Product.Id > 0)
                        {
                            // The converted value is AssVal times ExchangeRate. For example, 500
                            // at rate 1.2 gives 600.
                            decimal amt = x.AssVal * _headerData.ExchangeRate;
                            // Sold rows use QtyInBase in the later quantity slot, with the earlier
                            // quantity, value and converted-value slots left at 0.
                            var oldItemProductXml = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, mer, _headerData.DateAsString, _headerData.StorageBin.Id, x.Product.Id, 0, 0, 0, x.QtyInBase, x.AssVal, amt, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                            pricingXML.Add(oldItemProductXml);
                        }
                    }
                }
            }

            // Numbering restarts at 1 for the exchange rows.
            mer = 0;
            foreach (var x in _exchangebodyDataSource)
            {
                if (mer < _exchangebodyDataSource.Count)
                {
                    mer += 1;

                    if (x.Product.Id > 0)
                    {
                        // Exchange rows use their plain Qty, AssVal and converted value in the
                        // earlier slots, with the later slots at 0.
                        var oldItemProductXml = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, mer, _headerData.DateAsString, _headerData.StorageBin.Id, x.Product.Id, x.Qty, x.AssVal, x.AssVal * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        pricingXML.Add(oldItemProductXml);
                    }
                }
            }

            return pricingXML;
        }

        /// <summary>
        /// Returns a Summary element holding one SummaryData record of column totals over the body
        /// rows.
        /// </summary>
        public XElement GetSummaryDataXElementForImporting(List<AccPOSNewBodyData> filterList)
        {
            #region Calculation

            var netAmt = default(decimal);
            netAmt = filterList.Sum(x => x.Net);
            // The rounding matches the ledger method, so Roundoff and BillValue here agree with
            // the ledger's round-off and cash lines.
            var nettRoundoff = decimal.Round(netAmt, 0, MidpointRounding.AwayFromZero);
            var roundoff = nettRoundoff - netAmt;

            #endregion Calculation

            var summaryDataXML = new XElement("Summary");
            // Qty, QtyInBase, Gross, Disc, ServiceTax, CST and VAT are sums over the rows, but
            // EdCess comes from _summaryData.Cess. Charges and Deductions are written as 0, and
            // Payment equals BillValue, leaving Balance 0.
            var summaryDataXXML = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                    new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                    new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                    new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                    new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                    new XAttribute("AddlDisc", 0),
                    new XAttribute("GrossMinusDisc", 0),
                    new XAttribute("AssVal", 0),
                    new XAttribute("ServiceTax", filterList.Sum(x => x.ST)),
                    new XAttribute("BED", 0),
                    new XAttribute("EdCess", _summaryData.Cess),
                    new XAttribute("SHEdCess", 0),
                    new XAttribute("CST", filterList.Sum(x => x.CST)),
                    new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                    new XAttribute("AddlVAT", 0),
                    new XAttribute("Net", netAmt),
                    new XAttribute("Charges", 0.00d), new XAttribute("Deductions", 0.00d),
                    new XAttribute("RoundoffTypeId", _summaryData.RoundoffType.Id),
                    new XAttribute("Roundoff", roundoff),
                    new XAttribute("BillValue", nettRoundoff),
                    new XAttribute("Adjusted", 0),
                    new XAttribute("Payment", nettRoundoff),
                    new XAttribute("Balance", 0),
                    new XAttribute("BillDiscRate", 0),
                    new XAttribute("BillDisc", 0),
                    new XAttribute("TDS", 0),
                    new XAttribute("OtherCosts", 0)
                     );
            summaryDataXML.Add(summaryDataXXML);

            return summaryDataXML;
        }

        /// <summary>
        /// Returns a Collection element whose one CollectionData record shows the whole rounded
        /// bill as paid in cash.
        /// </summary>
        public XElement GetCollectionDataXElement(List<AccPOSNewBodyData> filterList)
        {
            #region Calculation

            var netAmt = default(decimal);
            netAmt = filterList.Sum(x => x.Net);
            // The bill total is rounded to whole units with halves away from zero, the same rule
            // the ledger and summary use.
            var nettRoundoff = decimal.Round(netAmt, 0, MidpointRounding.AwayFromZero);
            var roundoff = nettRoundoff - netAmt;

            #endregion Calculation

            var collectionDataXML = new XElement("Collection");
            // Cash, AfterRoundoff and BillValue all hold the rounded total, and Card is 0. The
            // customer's name, mobile number, email, birth date and remarks are copied from the
            // header.
            var collectionDataXXML = new XElement("CollectionData",
                  new XAttribute("MenuItemId", _menuItemId),
                  new XAttribute("TransId", _transId),
                  new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                  new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                  new XAttribute("VATAccountId", 0),
                  new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                  new XAttribute("Cash", nettRoundoff),
                  new XAttribute("Card", 0),
                  new XAttribute("Roundoff", roundoff),
                  new XAttribute("AfterRoundoff", nettRoundoff),
                  new XAttribute("BillDiscount", 0),
                  new XAttribute("BillValue", nettRoundoff),
                  new XAttribute("Refund", 0),
                  new XAttribute("Customer", _headerData.Customer),
                  new XAttribute("MobileNo", _headerData.MobileNo),
                  new XAttribute("Email", _headerData.Email),
                  new XAttribute("DOB", _headerData.DOBAsString),
                  new XAttribute("Remarks", _headerData.Remarks),
                  new XAttribute("BillNo", string.Empty),
                  new XAttribute("InstrumentNo", string.Empty),
                  new XAttribute("InstrumentDetails", string.Empty),
                  new XAttribute("CreditVoucherAmount", 0),
                  new XAttribute("ExchangeAmount", 0),
                  new XAttribute("RedimValue", 0),
                  new XAttribute("LoyalityAccId", 0),
                  new XAttribute("CouponsAmount", 0),
                  new XAttribute("CouponAccId", 0)
                     );
            collectionDataXML.Add(collectionDataXXML);

            return collectionDataXML;
        }

        #endregion xml for importing
    }
}
