/*
 * Turns the point-of-sale voucher held in this view model into a set of XML fragments, one method
 * per section: ledger lines, stock ledger and stock valuation rows, bill summary, collection
 * details, exchange products and their barcodes, per-row tax accounts, LoyalityPoints earn,
 * redemption and card records, and coupons. Every method reads the same shared fields (header,
 * summary, sale rows, exchange rows, charges, coupons and points definition) without changing
 * them, so the methods can be called in any order and each call builds a fresh element. Sale rows
 * are numbered 1..n, and exchange rows are numbered only when their quantity is positive, so row
 * numbers line up across the sections built from the same list. Each method returns its root
 * element even when nothing is added, giving an empty container rather than null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public partial class AccountingPOSAdvancedViewModel
    {

        /// <summary>
        /// Builds the "Ledger" section in three passes. First, for each sale row, a line for its
        /// assessable value plus lines for service tax, VAT or CST, and cess. Next come bill-level
        /// lines for cash, card, refund, redemption, coupons, round-off and charges or deductions.
        /// Last, mirror lines for each exchange row with a positive quantity. Sale and tax amounts
        /// fill the first amount slot of AddLedgerDataXElement and its matching converted slot.
        /// Cash, card, redemption, coupon and exchange amounts fill the second pair. Cash, card,
        /// refund, redemption, coupon and round-off lines carry row number 0.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement xElementLedger = new XElement("Ledger");

            // Numbers sale rows 1..n for ledger lines; the tax and cess lines of a row reuse the
            // number of that row's sales line.
            int addCounter = 0;
            int addCounter1;

            foreach (var v in _bodyDataSource)
            {
                // The counter is compared before it is raised, so this test passes for each row in
                // turn as long as the list does not change during the loop.
                if (addCounter < _bodyDataSource.Count)
                {
                    addCounter = addCounter + 1;

                    // Sales line for the row: the header sales account takes the row's AssVal, and
                    // AssValInCC comes from the row itself rather than being converted here with
                    // ExchangeRate.
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, addCounter, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id, v.AssVal, 0, string.Empty, 0, v.AssValInCC, 0);

                    #region TaxLedgerData

                    // Service tax goes to the row's own STAccountId when that id is positive and
                    // otherwise falls back to the header sales account. Its converted amount is ST
                    // times the header ExchangeRate, so ST 18 at rate 1.5 gives 27.
                    if (v.ST != 0)
                    {
                        decimal txAmt = 0;
                        decimal txAmtinCC = 0;
                        long txAccountId = 0;

                        if (v.STAccountId > 0)
                        {
                            txAccountId = v.STAccountId;
                        }
                        else
                        {
                            txAccountId = _headerData.SalesAccount.Id;
                        }

                        txAmt = v.ST;
                        txAmtinCC = v.ST * _headerData.ExchangeRate;

                        new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, addCounter, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, txAccountId, txAmt, 0, string.Empty, 0, txAmtinCC, 0);
                    }

                    // VAT and CST share one line. When VAT is non-zero it wins and CST is ignored,
                    // so a row with VAT 5 and CST 2 posts a single line of 5 to VATAccountId, or
                    // to the sales account if that id is not positive. CST is posted only when VAT
                    // is zero.
                    if (v.VAT != 0 || v.CST != 0)
                    {
                        decimal txAmt = 0;
                        decimal txAmtinCC = 0;
                        long txAccountId = 0;

                        if (v.VAT != 0)
                        {
                            if (v.VATAccountId > 0)
                            {
                                txAccountId = v.VATAccountId;
                            }
                            else
                            {
                                txAccountId = _headerData.SalesAccount.Id;
                            }

                            txAmt = v.VAT;
                            txAmtinCC = v.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (v.CSTAccountId > 0)
                            {
                                txAccountId = v.CSTAccountId;
                            }
                            else
                            {
                                txAccountId = _headerData.SalesAccount.Id;
                            }

                            txAmt = v.CST;
                            txAmtinCC = v.CST * _headerData.ExchangeRate;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, addCounter, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, txAccountId, txAmt, 0, string.Empty, 0, txAmtinCC, 0);
                    }
                    
                    #endregion
                }

                // Cess sits outside the counter test but still uses addCounter, which already
                // holds this row's number, so the cess line is numbered with the row it belongs
                // to. Its account falls back to the sales account the same way as the other taxes.
                if (v.Cess != 0)
                {
                    decimal txAmt = 0;
                    decimal txAmtinCC = 0;
                    long txAccountId = 0;

                    if (v.CessAccountId > 0)
                    {
                        txAccountId = v.CessAccountId;
                    }
                    else
                    {
                        txAccountId = _headerData.SalesAccount.Id;
                    }

                    txAmt = v.Cess;
                    txAmtinCC = v.Cess * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, addCounter, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, txAccountId, txAmt, 0, string.Empty, 0, txAmtinCC, 0);
                }
            }

            // Cash is posted to the cash account only when it is positive and the party type is
            // none of EMPLOYEE, REFCUSTOMER or LOYCUSTOMER. The converted amount is Cash times
            // ExchangeRate.
            if (_summaryData.Cash > 0)
            {
                decimal cashAmt = _summaryData.Cash * _headerData.ExchangeRate;

                if ((_headerData.Party.TypeId != (Convert.ToInt32(MstTypeId.EMPLOYEE))) && 
                    (_headerData.Party.TypeId != (Convert.ToInt32(MstTypeId.REFCUSTOMER))) && 
                    (_headerData.Party.TypeId != (Convert.ToInt32(MstTypeId.LOYCUSTOMER))))
                {
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, 0, _summaryData.Cash, string.Empty, 0, 0, cashAmt);
                }

            }

            // Card is skipped for EMPLOYEE and LOYCUSTOMER parties but, unlike cash, is still
            // posted for REFCUSTOMER.
            if (_summaryData.Card > 0)
            {
                decimal cardAmt = _summaryData.Card * _headerData.ExchangeRate;

                if ((_headerData.Party.TypeId != (Convert.ToInt32(MstTypeId.EMPLOYEE))) && (_headerData.Party.TypeId != (Convert.ToInt32(MstTypeId.LOYCUSTOMER))))
                {
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CardAccount.Id, 0, _summaryData.Card, string.Empty, 0, 0, cardAmt);
                }
            }

            // A refund goes to the cash account in the first amount slot, the one sales amounts
            // use, which is the opposite slot from a cash receipt. It has no party-type check.
            if (_summaryData.Refund > 0)
            {
                decimal refundAmt = _summaryData.Refund * _headerData.ExchangeRate;
                new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, _summaryData.Refund, 0, string.Empty, 0, refundAmt, 0);
            }

            // Redeemed value, and coupon amounts below, are posted like payments in the second
            // amount slot, to the loyalty and coupon accounts taken from the header.
            if (_summaryData.RedimValue > 0)
            {
                decimal redimAmt = _summaryData.RedimValue * _headerData.ExchangeRate;
                new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.LoyalityAccount.Id, 0, _summaryData.RedimValue, string.Empty, 0, 0, redimAmt);
            }

            if (_summaryData.CouponsAmount > 0)
            {
                decimal squaredAmt = _summaryData.CouponsAmount * _headerData.ExchangeRate;
                new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CouponAccount.Id, 0, _summaryData.CouponsAmount, string.Empty, 0, 0, squaredAmt);
            }

            // The sign of Roundoff picks the slot. For example, -0.40 becomes 0.40 in the Dr
            // variables, while +0.25 stays 0.25 in the Cr variables; at exchange rate 2 their
            // converted values are 0.80 and 0.50. Math.Abs keeps both converted values
            // non-negative.
            if (_summaryData.Roundoff != 0)
            {
                decimal roundOffAmtDr = 0;
                decimal roundOffAmtCr = 0;
                decimal roundOffAmtDrinCC = 0;
                decimal roundOffAmtCrinCC = 0;

                if (_summaryData.Roundoff < 0)
                {
                    roundOffAmtDr = Math.Abs(_summaryData.Roundoff);
                    roundOffAmtDrinCC = Math.Abs(roundOffAmtDr * _headerData.ExchangeRate);
                }
                else
                {
                    roundOffAmtCr = _summaryData.Roundoff;
                    roundOffAmtCrinCC = Math.Abs(roundOffAmtCr * _headerData.ExchangeRate);
                }

                long roundOffAccountId = 0;

                // A round-off account id of zero or less falls back to the sales account.
                if (_headerData.RoundoffAccount.Id > 0)
                    roundOffAccountId = _headerData.RoundoffAccount.Id;
                else
                    roundOffAccountId = _headerData.SalesAccount.Id;

                // Cr amounts go in the first pair and Dr amounts in the second. These are the only
                // variable names in the method that say which side each pair of
                // AddLedgerDataXElement is.
                new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, roundOffAccountId, roundOffAmtCr, roundOffAmtDr, string.Empty, 0, roundOffAmtCrinCC, roundOffAmtDrinCC);
            }

            // Charge and deduction rows are written only when the summary shows a non-zero total
            // of either. Each row carries its own account, both amounts and their converted
            // values, and passes 1 where every other ledger line passes 0.
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                int addCounter2 = 0;
                foreach (var w in _chargesDeductionDataSource)
                {
                    addCounter2 = addCounter2 + 1;
                    if (addCounter2 < _chargesDeductionDataSource.Count)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, addCounter2, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, w.Account.Id, w.Charges, w.Deductions, string.Empty, 1, w.ChargesInCC, w.DeductionsInCC);
                    }
                }
            }

            addCounter1 = 0;
            // Exchange rows with a positive quantity are numbered 1..m among themselves; rows with
            // zero or negative quantity are skipped without using up a number.
            foreach (var v in _exchangebodyDataSource)
            {
                if (addCounter1 < _exchangebodyDataSource.Count)
                {
                    if (v.Qty > 0)
                    {
                        addCounter1 = addCounter1 + 1;

                        // Exchange lines go in the second amount slot, and the same AssVal is
                        // passed as the converted amount instead of being multiplied by
                        // ExchangeRate.
                        new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, addCounter1, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id, 0, v.AssVal, string.Empty, 0, 0, v.AssVal);

                        #region TaxLedgerData

                        // For exchange rows every tax line (service tax, VAT or CST, and cess)
                        // goes to the header sales account, and the row's own tax account ids are
                        // not used.
                        if (v.ST != 0)
                        {
                            decimal txAmt = 0;

                            long txAccountId = 0;

                            txAccountId = _headerData.SalesAccount.Id;

                            txAmt = v.ST;

                            new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, addCounter1, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, txAccountId, 0, txAmt, string.Empty, 0, 0, txAmt);
                        }

                        if (v.VAT != 0 || v.CST != 0)
                        {
                            decimal txAmt = 0;
                            long txAccountId = 0;

                            // As for sale rows, VAT is used when non-zero and CST only when VAT is
                            // zero.
                            if (v.VAT != 0)
                            {
                                txAccountId = _headerData.SalesAccount.Id;
                                txAmt = v.VAT;
                            }
                            else
                            {
                                txAccountId = _headerData.SalesAccount.Id;
                                txAmt = v.CST;
                            }

                            new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, addCounter1, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, txAccountId, 0, txAmt, string.Empty, 0, 0, txAmt);
                        }
                        
                        #endregion

                        if (v.Cess != 0)
                        {
                            decimal txAmt = 0;
                            long txAccountId = 0;
                            
                            txAccountId = _headerData.SalesAccount.Id;
                            
                            txAmt = v.Cess;

                            new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, addCounter1, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, txAccountId, 0, txAmt, string.Empty, 0, 0, txAmt);
                        }
                    }
                }
            }
            return xElementLedger;
        }

        /// <summary>
        /// Builds the "StockLedger" section with one entry per sale row and one per exchange row of
        /// positive quantity, all at the header branch, location and storage bin. Sale rows fill
        /// the later quantity and value slots with QtyInBase and AssVal, while exchange rows fill
        /// the earlier pair with Qty and AssVal, so the two kinds of movement land in opposite
        /// columns of the same layout.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            XElement xElementStockLedger = new XElement("StockLedger");

            int addCounter = 0;
            
            foreach (var w in _bodyDataSource)
            {
                if (addCounter < _bodyDataSource.Count)
                {
                    addCounter = addCounter + 1;

                    XElement xEleStockLedger = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, addCounter, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, w.Product.Id, 0, 0, w.QtyInBase, w.AssVal, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);

                    xElementStockLedger.Add(xEleStockLedger);
                }

            }

            // Exchange numbering restarts at 1 and counts only rows with positive quantity,
            // matching the exchange numbering in the ledger, valuation, product and barcode
            // sections.
            int addCounter1 = 0;
            
            foreach (var v in _exchangebodyDataSource)
            {
                if (addCounter1 < _exchangebodyDataSource.Count)
                {
                    if (v.Qty > 0)
                    {
                        addCounter1 = addCounter1 + 1;

                        XElement xEleStockLedger1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, addCounter1, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, v.Product.Id, v.Qty, v.AssVal, 0, 0, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);

                        xElementStockLedger.Add(xEleStockLedger1);
                    }
                }
            }

            return xElementStockLedger;
        }

        /// <summary>
        /// Builds the "StockValuation" section in the same shape as the stock ledger: sale rows
        /// fill the second quantity, value and converted-value triple, and exchange rows fill the
        /// first. The converted value is AssVal times the header ExchangeRate, so AssVal 100 at
        /// rate 1.5 gives 150. Each entry also records the header currency and rate.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWise()
        {
            XElement xElementStockInValuation = new XElement("StockValuation");

            int addCounter = 0;
            
            foreach (var w in _bodyDataSource)
            {
                if (addCounter < _bodyDataSource.Count)
                {
                    addCounter = addCounter + 1;

                    XElement xEleStockValuation = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, addCounter, _headerData.DateAsString, _headerData.StorageBin.Id, w.Product.Id, 0, 0, 0, w.QtyInBase, w.AssVal, w.AssVal * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                    xElementStockInValuation.Add(xEleStockValuation);
                }
            }

            int addCounter1 = 0;
            
            foreach (var v in _exchangebodyDataSource)
            {
                if (addCounter1 < _exchangebodyDataSource.Count)
                {
                    if (v.Qty > 0)
                    {
                        addCounter1 = addCounter1 + 1;
                        XElement xEleStockValuation = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, addCounter1, _headerData.DateAsString, _headerData.StorageBin.Id, v.Product.Id, v.Qty, v.AssVal, v.AssVal * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                        xElementStockInValuation.Add(xEleStockValuation);
                    }
                }
            }

            return xElementStockInValuation;
        }

        /// <summary>
        /// Builds a single "SummaryData" element from the summary totals. QtyInBase repeats Qty,
        /// and GrossMinusDisc is Gross minus Disc, so 500 and 50 give 450. Payment is Cash plus
        /// Card, so 300 and 200 give 500, and EdCess carries the summary Cess. AddlDisc, BED,
        /// SHEdCess, AddlVAT, Adjusted, TDS and OtherCosts are written as 0.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement xElementSummary = new XElement("Summary");

            XElement xEleSummaryData = new XElement("SummaryData", 
                new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), 
                new XAttribute("Qty", _summaryData.Qty),
                new XAttribute("QtyInBase", _summaryData.Qty), new XAttribute("Gross", _summaryData.Gross), 
                new XAttribute("Disc", _summaryData.Disc), new XAttribute("AddlDisc", 0), 
                new XAttribute("GrossMinusDisc", _summaryData.Gross - _summaryData.Disc), new XAttribute("AssVal", _summaryData.AssVal),
                new XAttribute("ServiceTax", _summaryData.ST), new XAttribute("BED", 0), new XAttribute("EdCess", _summaryData.Cess), 
                new XAttribute("SHEdCess", 0), new XAttribute("CST", _summaryData.CST), new XAttribute("VAT", _summaryData.VAT), 
                new XAttribute("AddlVAT", 0), new XAttribute("Net", _summaryData.Net), new XAttribute("Charges", _summaryData.Charges),
                new XAttribute("Deductions", _summaryData.Deductions), new XAttribute("RoundoffTypeId", _summaryData.RoundoffType.Id), 
                new XAttribute("Roundoff", _summaryData.Roundoff), new XAttribute("BillValue", _summaryData.BillValue), new XAttribute("Adjusted", 0),
                new XAttribute("Payment", _summaryData.Cash + _summaryData.Card), new XAttribute("Balance", _summaryData.BalanceTotal),
                new XAttribute("BillDiscRate", _summaryData.BillDiscRate), new XAttribute("BillDisc", _summaryData.BillDisc), new XAttribute("TDS", 0), new XAttribute("OtherCosts", 0)
            );
            xElementSummary.Add(xEleSummaryData);

            return xElementSummary;
        }

        /// <summary>
        /// Builds a single "CollectionData" element holding the payment accounts and amounts,
        /// customer contact details, and the loyalty and coupon accounts. DOB is set to the current
        /// date at the time of the call, in yyyy-MM-dd form, not read from the header. InstrumentNo
        /// carries the header CardNo, the same value the loyalty methods use as the card number.
        /// BillNo and InstrumentDetails are empty strings.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement xElementCollection = new XElement("Collection");
            
            XElement xEleCollection = new XElement("CollectionData",
                new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), 
                new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                new XAttribute("CardAccountId", _headerData.CardAccount.Id), new XAttribute("VATAccountId", _headerData.VATAccount.Id), 
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id), new XAttribute("Cash", _summaryData.Cash), 
                new XAttribute("Card", _summaryData.Card), new XAttribute("Roundoff", _summaryData.Roundoff), 
                new XAttribute("AfterRoundoff", _summaryData.AfterRoundoff), new XAttribute("BillDiscount", _summaryData.BillDisc),
                new XAttribute("BillValue", _summaryData.BillValue), new XAttribute("Refund", _summaryData.Refund), 
                new XAttribute("Customer", _headerData.Customer), new XAttribute("MobileNo", _headerData.MobileNo), 
                new XAttribute("Email", _headerData.Email), new XAttribute("DOB", DateTime.Now.ToString("yyyy-MM-dd")), 
                new XAttribute("Remarks", _headerData.Remarks), new XAttribute("BillNo", string.Empty), 
                new XAttribute("InstrumentNo", _headerData.CardNo), new XAttribute("InstrumentDetails", string.Empty),
                new XAttribute("CreditVoucherAmount", _summaryData.CreditVoucherAmount), 
                new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id), 
                new XAttribute("RedimValue", _summaryData.RedimValue), new XAttribute("ExchangeAmount", _summaryData.ExchangeAmount),
                new XAttribute("CouponsAmount", _summaryData.CouponsAmount), new XAttribute("CouponAccId", _headerData.CouponAccount.Id)
            );

            xElementCollection.Add(xEleCollection);
            return xElementCollection;
        }

        /// <summary>
        /// Lists each exchange row with a positive quantity as "ExchangeProductsData", with RNo
        /// 1..m in the same order as the exchange ledger and stock entries. Barcode comes from
        /// ENCode, VoucherNo from the row's own TransId rather than the current _transId, and
        /// LineInfo from PLUCode. CF is fixed at 1.
        /// </summary>
        public XElement GetExchangeXElementData()
        {
            XElement xElementList = new XElement("ExchangeProducts");

            int addCounter = 0;
            foreach (var v in _exchangebodyDataSource)
            {
                if (v.Qty > 0)
                {
                    addCounter = addCounter + 1;

                    XElement xEleSales = new XElement("ExchangeProductsData",
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", addCounter),
                        new XAttribute("Barcode", v.ENCode), new XAttribute("VoucherNo", v.TransId), new XAttribute("ProductId", v.Product.Id),
                        new XAttribute("UnitId", v.Unit.Id), new XAttribute("SizeId", v.Size.Id), new XAttribute("ColorId", v.Color.Id),
                        new XAttribute("CF", 1), new XAttribute("Qty", v.Qty), new XAttribute("Rate", v.Rate), new XAttribute("Gross", v.Gross),
                        new XAttribute("DiscRate", v.DiscRate), new XAttribute("Disc", v.Disc), new XAttribute("GrossMinusDisc", v.GMD),
                        new XAttribute("AssVal", v.AssVal), new XAttribute("CSTRate", 0), new XAttribute("CST", v.MRP),
                        new XAttribute("VATRate", v.VATRate), new XAttribute("VAT", v.VAT), new XAttribute("Net", v.Net), new XAttribute("ExecutiveId", 0),
                        new XAttribute("LineInfo", v.PLUCode), new XAttribute("ServiceTaxRate", v.STRate), new XAttribute("ServiceTax", v.ST),
                        new XAttribute("CessRate", v.CessRate), new XAttribute("Cess", v.Cess)
                    );

                    xElementList.Add(xEleSales);
                }
            }

            return xElementList;
        }

        /// <summary>
        /// Writes one "BodyTaxAccountsData" per sale row with no filter, so RNo runs 1..n exactly
        /// like the sale-row numbers in the ledger, stock ledger and stock valuation sections. Each
        /// entry holds the row's own tax account ids as they are, including values of zero or less
        /// that the ledger method replaces with the sales account. BED and SHEdCess account ids are
        /// written as 0.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement xElementList = new XElement("BodyTaxAccounts");

            int addCounter = 0;
            foreach (var v in _bodyDataSource)
            {
                addCounter = addCounter + 1;

                XElement xEleSales = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", addCounter),
                        new XAttribute("VATAccountId", v.VATAccountId), new XAttribute("CSTAccountId", v.CSTAccountId), new XAttribute("STAccountId", v.STAccountId),
                        new XAttribute("BEDAccountId", 0), new XAttribute("EdCessAccountId", v.CessAccountId), new XAttribute("SHEdCessAccountId", 0)
                    );

                    xElementList.Add(xEleSales);
            }

            return xElementList;
        }

        /// <summary>
        /// Adds an earn record only when the header has a card number and the points definition has
        /// a positive AmountValue. That test also keeps the division below from dividing by zero;
        /// otherwise the "LoyalityPoints" element comes back empty.
        /// </summary>
        public XElement GetLoyalityPointsXElement()
        {
            decimal LoyalityPoints = 0;

            XElement xElementList = new XElement("LoyalityPoints");
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _loyalityPointsDefData.AmountValue > 0)
            {
                // Points scale with the bill value and are not rounded: BillValue 1250 with Points
                // 1 per AmountValue 100 gives 12.5.
                LoyalityPoints = (_summaryData.BillValue * _loyalityPointsDefData.Points) / _loyalityPointsDefData.AmountValue;

                XElement xEleSales = new XElement("LoyalityPointsData",
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                        new XAttribute("CustomerId", _headerData.Party.Id), new XAttribute("CardNo", _headerData.CardNo),
                        new XAttribute("Points", LoyalityPoints), new XAttribute("Value", _summaryData.BillValue)
                    );

                    xElementList.Add(xEleSales);
            }
            return xElementList;
        }

        /// <summary>
        /// Adds a redemption record only when RedimLoyalityPoints is positive. Points carries
        /// AvailableLoyalityPoints and RedimPoints the redeemed count, both from the summary,
        /// alongside the header party and card number.
        /// </summary>
        public XElement GetRedemptionLoyalityPointsXElement()
        {
            XElement xElementList = new XElement("LoyalityRedemptionPoints");
            if (_summaryData.RedimLoyalityPoints > 0)
            {
                XElement xEleSales = new XElement("LoyalityRedemptionPointsData",
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                        new XAttribute("CustomerId", _headerData.Party.Id), new XAttribute("CardNo", _headerData.CardNo),
                        new XAttribute("Points", _summaryData.AvailableLoyalityPoints), new XAttribute("RedimPoints", _summaryData.RedimLoyalityPoints)
                    );

                    xElementList.Add(xEleSales);
            }
            return xElementList;
        }

        /// <summary>
        /// Returns a "LoyalityCard" element holding the party id as MstId and the header card
        /// number when newCard is true, and an empty element otherwise.
        /// </summary>
        public XElement GetNewLoyalityCardXElement(bool newCard)
        {
            XElement xElementList = new XElement("LoyalityCard");
            if (newCard == true)
            {
                XElement xEleSales = new XElement("LoyalityCardData",
                        new XAttribute("MstId", _headerData.Party.Id), new XAttribute("CardNo", _headerData.CardNo)
                    );

                xElementList.Add(xEleSales);
            }
            return xElementList;
        }

        /// <summary>
        /// Numbers coupon rows 1..k in list order and builds each one through VoucherDataHelper; a
        /// null or empty coupon list gives an empty "Coupons" element.
        /// </summary>
        public XElement GetCouponsDataXElement()
        {
            XElement xElement = new XElement("Coupons");

            int addCounter = 0;

            if (_couponsDataSource != null && _couponsDataSource.Count > 0)
            {
                foreach (var v in _couponsDataSource)
                {
                    addCounter = addCounter + 1;

                    XElement xEle = new VoucherDataHelper().GetCouponsDataXElement(_menuItemId, _transId, addCounter, v.Coupons.Id, v.Qty, v.Denomination, v.Total, v.Narration);

                    xElement.Add(xEle);
                }
            }

            return xElement;
        }
        
        /// <summary>
        /// Builds "SMExchangeBarcodes" with one entry per exchange row of positive quantity. Each
        /// entry passes the row number twice and copies the row's product attributes, prices,
        /// discounts, expiry and margin, together with the header branch, location, bin, currency
        /// and rate. The numbering matches GetExchangeXElementData, so an entry here and a product
        /// there with the same number describe the same row.
        /// </summary>
        public XElement GetExchangeProductsBarcodeSalesDataXElementRowWise()
        {
            // One helper instance serves every row here, whereas the other methods create a new
            // VoucherDataHelper for each call.
            VoucherDataHelper voucherDataHelper = new VoucherDataHelper();

            XElement xElementBarcode = new XElement("SMExchangeBarcodes");

            int addCounter = 0;
            foreach (var v in _exchangebodyDataSource)
            {
                if (v.Qty > 0)
                {
                    addCounter = addCounter + 1;

                    XElement xEleBarcode = voucherDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, addCounter, addCounter,
                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                        v.ENCode, v.Product.Id, v.Color.Id, v.Size.Id, v.Brand.Id, v.Category.Id, v.SubCategory.Id,
                        0, v.Qty,
                        0, v.Rate,
                        v.ConsignmentNo, v.PLUCode, v.PRate,
                        v.Disc1Percentage,
                        v.Disc2Percentage, v.SRate,
                        _headerData.Currency.Id, _headerData.ExchangeRate, v.ExpiryDateAsString, v.MRP,
                        v.Type.Id, v.SubType.Id, v.Style.Id, v.Variant.Id,
                        v.MarginPercentage, v.DiscRate,0,string.Empty,0,0,0
                    );

                    xElementBarcode.Add(xEleBarcode);
                }
            }

            return xElementBarcode;
        }
    }
}
