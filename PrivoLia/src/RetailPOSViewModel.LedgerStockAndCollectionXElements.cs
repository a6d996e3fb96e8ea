/*
 * Turns the point-of-sale bill held in the view model's shared state into XElement fragments. That
 * state is _headerData, _summaryData and the body, exchange, card, coupon, charge and gift-voucher
 * collections. Each public method returns one fresh root element: Ledger, StockLedger,
 * StockValuation, Summary, Collection, ExchangeProducts, BodyTaxAccounts or LoyalityPoints. None
 * of the methods here assigns a field, so once the bill data is filled in they can be called in
 * any order and more than once. Ledger, stock-ledger and stock-valuation rows are built through
 * VoucherDataHelper; the other fragments are written directly as attributes. Sale rows are
 * numbered from 1 in the order of _bodyDataSource in the ledger, stock and body-tax fragments
 * alike, so their RNo values line up row for row.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class RetailPOSViewModel
    {

        #region Ledger
        /// <summary>
        /// Builds every accounting posting for the bill under one Ledger element, each added by
        /// VoucherDataHelper.AddLedgerDataXElement. Gross, row taxes and refund put their amount in
        /// the first amount argument and its local value in the first local-value argument. Bill
        /// discount, cash, card, redemption, coupons, gift vouchers and exchange rows use the
        /// second pair. Round-off picks a side by its sign. Per-row postings carry their row
        /// number; bill-level postings use 0 unless they loop over their own collection.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement ledgers = new XElement("Ledger");
            // RNo is the 1-based sale row number and is raised before the row's first posting, so
            // the gross and tax postings of the third body row all carry RNo 3.
            int RNo = 0;
            foreach (RetailPOSBodyData data in _bodyDataSource)
            {
                if (RNo < _bodyDataSource.Count)
                {
                    RNo++;
                    // The gross posting that follows sends the row's AssVal to the header sales
                    // account and takes its local value from AssValInCC rather than multiplying by
                    // the exchange rate. AmountInLC is reused by the ST, Cess and tax branches,
                    // and each branch sets it before use.
                    decimal AmountInLC = 0m;

                    //Gross
                    new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id, data.AssVal, 0, "", 0, data.AssValInCC, 0);

                    //ST
                    if (data.ST != 0)
                    {
                        // The row's own ST account is used when it is positive. Otherwise the
                        // posting falls back to the row's sales account, not the header one.
                        long STAccountId = 0;
                        if (data.STAccountId > 0) { STAccountId = data.STAccountId; } else { STAccountId = data.SalesAccount.Id; }
                        // Local value is the amount times the header exchange rate. For example,
                        // ST 18 at rate 1.5 gives 27.
                        AmountInLC = (data.ST * _headerData.ExchangeRate);
                        new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, STAccountId, data.ST, 0, data.LineInfo, 0, AmountInLC, 0);
                    }
                    //Cess
                    if (data.Cess != 0)
                    {
                        long CessAccountId = 0;
                        // Same account rule as ST: the row's cess account if positive, else the
                        // row's sales account.
                        if (data.CessAccountId > 0) { CessAccountId = data.CessAccountId; } else { CessAccountId = data.SalesAccount.Id; }
                        AmountInLC = (data.Cess * _headerData.ExchangeRate);
                        new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, CessAccountId, data.Cess, 0, data.LineInfo, 0, AmountInLC, 0);
                    }
                    //Tax & Duties
                    if (data.VAT != 0 || data.CST != 0)
                    {
                        // VAT wins over CST. A row with non-zero VAT posts only VAT, CST is posted
                        // only when VAT is zero, and so each row yields at most one tax posting
                        // here. The fallback account in this block is the header sales account.
                        decimal Amount = 0m;
                        long TaxAccountId = 0;
                        if (data.VAT != 0)
                        {
                            if (data.VATAccountId > 0) { TaxAccountId = data.VATAccountId; } else { TaxAccountId = _headerData.SalesAccount.Id; }
                            Amount = data.VAT;
                            AmountInLC = (data.VAT * _headerData.ExchangeRate);
                        }
                        else
                        {
                            if (data.CSTAccountId > 0) { TaxAccountId = data.CSTAccountId; } else { TaxAccountId = _headerData.SalesAccount.Id; }
                            Amount = data.CST;
                            AmountInLC = (data.CST * _headerData.ExchangeRate);
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, TaxAccountId, Amount, 0, "", 0, AmountInLC, 0);
                    }
                }
            }

            //BillDisc Rate & Amount
            if (_summaryData.BillDisc != 0)
            {
                // The bill discount is posted once, with row number 0, against the header sales
                // account in the second amount slot.
                decimal AmountInLC = (_summaryData.BillDisc * _headerData.ExchangeRate);
                new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id, 0, _summaryData.BillDisc, "", 0, 0, AmountInLC);
            }

            //Cash
            if (_summaryData.Cash > 0)
            {
                // Cash received goes to the header cash account in the second slot, subject to the
                // party-type check below.
                decimal AmountInLC = (_summaryData.Cash * _headerData.ExchangeRate);
                //parties of these types get no separate ledger posting
                if (_headerData.Party.TypeId != (int)TalleTor.LandevelEnums.MstTypeId.MstPartyBuyerTypes && _headerData.Party.TypeId != (int)TalleTor.LandevelEnums.MstTypeId.MstPartySundryCreditorTypes && _headerData.Party.TypeId != (int)TalleTor.LandevelEnums.MstTypeId.MstPartySundryDebtorTypes)
                    new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, 0, _summaryData.Cash, "", 0, 0, AmountInLC);
            }
            //Card
            if (_summaryData.Card > 0)
            {
                // When card detail rows exist, each row posts its own amount to its own
                // CardAccount, numbered 0, with no party-type check. Otherwise the summary card
                // total is posted once to the header card account, and only for parties outside
                // the listed types.
                if (_cardsDataSource != null && _cardsDataSource.Count > 0)
                {
                    int i = 0;
                    foreach (RetailPOSCardWindowData cardData in _cardsDataSource)
                    {
                        if (i < _cardsDataSource.Count)
                        {
                            i++;
                            new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, cardData.CardAccount.Id, 0, cardData.Card, "", 0, 0, cardData.Card * _headerData.ExchangeRate);
                        }
                    }
                }
                else
                {
                    // Local value of the single card posting, for example card 300 at rate 1 gives
                    // 300.
                    decimal AmountInLC = (_summaryData.Card * _headerData.ExchangeRate);
                    //parties of these types get no separate ledger posting
                    if (_headerData.Party.TypeId != (int)TalleTor.LandevelEnums.MstTypeId.MstPartyBuyerTypes && _headerData.Party.TypeId != (int)TalleTor.LandevelEnums.MstTypeId.MstPartySundryCreditorTypes && _headerData.Party.TypeId != (int)TalleTor.LandevelEnums.MstTypeId.MstPartySundryDebtorTypes)
                        new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CardAccount.Id, 0, _summaryData.Card, "", 0, 0, AmountInLC);
                }
            }
            //Refund
            if (_summaryData.Refund > 0)
            {
                // A refund is posted to the cash account in the first amount slot, the opposite
                // side from cash received.
                decimal AmountInLC = (_summaryData.Refund * _headerData.ExchangeRate);
                new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, _summaryData.Refund, 0, "", 0, AmountInLC, 0);
            }

            //Redem
            if (_summaryData.RedimValue > 0)
            {
                // Redeemed loyalty value is posted to the header loyalty account in the second
                // slot.
                decimal AmountInLC = (_summaryData.RedimValue * _headerData.ExchangeRate);
                new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.LoyalityAccount.Id, 0, _summaryData.RedimValue, "", 0, 0, AmountInLC);
            }

            //Coupons
            if (_summaryData.CouponsAmount > 0)
            {
                // i is the coupon's 1-based position and is used as the row number of its posting.
                int i = 0;
                if (_couponsDataSource != null && _couponsDataSource.Count > 0)
                {
                    foreach (CouponsBodyData coupon in this._couponsDataSource)
                    {
                        i++;
                        if (i < _couponsDataSource.Count)
                        {
                            // Each coupon posts its Total to its own CouponAccount, with the local
                            // value being Total times the exchange rate.
                            decimal AmountInLC = (coupon.Total * _headerData.ExchangeRate);
                            new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, i, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, coupon.CouponAccount.Id, 0, coupon.Total, "", 0, 0, AmountInLC);
                        }
                    }
                }
            }

            //Insert Rounding
            if (_summaryData.Roundoff != 0)
            {
                // Only one side of the round-off posting is non-zero, chosen by sign. Roundoff
                // -0.30 at rate 1 puts 0.30 in the second amount slot and its second local value.
                // Roundoff +0.20 puts 0.20 in the first amount slot and its first local value.
                decimal _roundoff = 0m;
                decimal _roundoff2 = 0m;
                decimal _roundoffInLC = 0m;
                decimal _roundoff2InLC = 0m;

                //Netting to get postings for final line 
                if (_summaryData.Roundoff < 0)
                {
                    _roundoff = Math.Abs(_summaryData.Roundoff);
                    // Math.Abs keeps both local values non-negative, matching the absolute amounts
                    // placed beside them.
                    _roundoff2InLC = Math.Abs(_roundoff * _headerData.ExchangeRate);
                }
                else
                {
                    _roundoff2 = _summaryData.Roundoff;
                    _roundoffInLC = Math.Abs(_roundoff2 * _headerData.ExchangeRate);
                }

                long RoundoffPostedAccount = 0;
                // Round-off settings come from the logged-in session.
                GeneralSettingsRoundoffSettingsData RoundOffSettingsData = LoginUserSession._getGeneralSettingsData;
                // With DoNotPostToSaleAccount set to 1, round-off goes to the configured sales
                // round-off account. Any other value sends it to the header sales account.
                if (RoundOffSettingsData.DoNotPostToSaleAccount == 1)
                {
                    RoundoffPostedAccount = RoundOffSettingsData.SalesRoundoffAccount.BaseData.Id;
                }
                else
                {
                    RoundoffPostedAccount = _headerData.SalesAccount.Id;
                }

                new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, RoundoffPostedAccount, _roundoff2, _roundoff, "", 0, _roundoffInLC, _roundoff2InLC);
            }

            //Insert Charges & Deductions
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                // i is the 1-based position of the charge or deduction row. Each posting carries
                // Charges in the first slot and Deductions in the second, with type argument 1,
                // and takes its local values from the row's ChargesInCC and DeductionsInCC instead
                // of using the exchange rate.
                int i = 0;
                foreach (ChargesDeductionData chargesDeductionData in this._chargesDeductionDataSource)
                {
                    i++;
                    if (i < _chargesDeductionDataSource.Count)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, i, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, chargesDeductionData.Account.Id, chargesDeductionData.Charges, chargesDeductionData.Deductions, "", 1, chargesDeductionData.ChargesInCC, chargesDeductionData.DeductionsInCC);
                    }
                }
            }

            #region Exchange
            // j numbers exchange rows from 1, independently of the sale RNo. All exchange postings
            // use type argument 3 and put the amount in the second slot, with the same figure as
            // the local value and no exchange-rate multiplication. The first posting per row sends
            // AssVal to the header exchange sales account.
            int j = 0;

            foreach (AccountingExchangeData exchangeData in _exchangebodyDataSource)
            {
                if (j < _exchangebodyDataSource.Count)
                {
                    j++;
                    //AssVal
                    new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, j, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.ExSalesAccount.Id, 0, exchangeData.AssVal, "", 3, 0, exchangeData.AssVal);

                    //Tax & Duties
                    if (exchangeData.VAT != 0 || exchangeData.CST != 0)
                    {
                        // As for sale rows, VAT is preferred over CST, giving one tax posting per
                        // exchange row. Here the fallback account is the header exchange sales
                        // account.
                        decimal Amount = 0m;
                        long TaxAccountId = 0;
                        if (exchangeData.VAT != 0)
                        {
                            if (exchangeData.VATAccountId > 0) { TaxAccountId = exchangeData.VATAccountId; } else { TaxAccountId = _headerData.ExSalesAccount.Id; }
                            Amount = exchangeData.VAT;
                        }
                        else
                        {
                            if (exchangeData.CSTAccountId > 0) { TaxAccountId = exchangeData.CSTAccountId; } else { TaxAccountId = _headerData.ExSalesAccount.Id; }
                            Amount = exchangeData.CST;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, j, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, TaxAccountId, 0, Amount, "", 3, 0, Amount);
                    }
                    //ST
                    if (exchangeData.ST != 0)
                    {
                        // The row's ST account is used when positive, else the header exchange
                        // sales account.
                        decimal Amount = 0m;
                        long STAccountId = 0;
                        if (exchangeData.ST != 0)
                        {
                            if (exchangeData.STAccountId > 0) { STAccountId = exchangeData.STAccountId; } else { STAccountId = _headerData.ExSalesAccount.Id; }
                        }
                        Amount = exchangeData.ST;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, j, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, STAccountId, 0, Amount, "", 3, 0, Amount);
                    }
                    //Cess
                    if (exchangeData.Cess != 0)
                    {
                        decimal Amount = 0m;
                        long CessAccountId = 0;
                        // Exchange cess always goes to the header exchange sales account. The
                        // row's own accounts are not consulted.
                        CessAccountId = _headerData.ExSalesAccount.Id;
                        Amount = exchangeData.Cess;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, j, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, CessAccountId, 0, Amount, "", 3, 0, Amount);
                    }
                }
            }
            #endregion

            #region Gift Voucher Ledger Data
            // Each gift voucher is posted by its 1-based position to the header cash account in
            // the second slot. Its local value is VoucherValue times the exchange rate.
            if (_summaryData.GiftVoucherAmount > 0)
            {
                int i = 0;
                if (_giftVouchersDataSource != null && _giftVouchersDataSource.Count > 0)
                {
                    foreach (GiftVouchersIssueHeaderData coupon in this._giftVouchersDataSource)
                    {
                        i++;
                        decimal AmountInLC = (coupon.VoucherValue * _headerData.ExchangeRate);
                        new VoucherDataHelper().AddLedgerDataXElement(ledgers, _menuItemId, _transId, i, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, 0, coupon.VoucherValue, "", 0, 0, AmountInLC);

                    }
                }
            }

            #endregion

            // The Ledger element is returned even when no posting was added.
            return ledgers;
        }
        #endregion

        #region Stock Ledger
        /// <summary>
        /// Builds one StockLedger child per sale row and one per exchange row that has a product.
        /// Sale rows and exchange rows fill opposite quantity/value pairs of
        /// GetStockLedgerDataXElement and pass a different final flag.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            XElement stockLedgers = new XElement("StockLedger");
            int j = 0;
            foreach (RetailPOSBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count)
                {
                    j++;
                    // A sale row passes zeros for the first quantity/value pair, then QtyInBase
                    // and AssVal, with final flag 0. Branch, location and storage bin come from
                    // the header; size and colour come from the row.
                    var stockLedgerXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, j, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, 0, 0, data.QtyInBase, data.AssVal, data.Size.Id, data.Color.Id, _headerData.StorageBin.Id, 0, "", 0);
                    stockLedgers.Add(stockLedgerXEle);

                }
            }


            #region Exchange
            int i = 0;
            // i numbers exchange rows from 1 separately from the sale rows, so a sale row and an
            // exchange row can share a row number.
            foreach (AccountingExchangeData data in _exchangebodyDataSource)
            {
                if (i < _exchangebodyDataSource.Count)
                {
                    i++;
                    // Rows without a product (Id 0 or less) add no element but still consume a row
                    // number. If the second exchange row is skipped, the third keeps number 3.
                    if (data.Product.Id > 0)
                    {
                        // Exchange rows put Qty and AssVal in the first pair, zeros in the second,
                        // and pass final flag 1.
                        var stockLedgerXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty, data.AssVal, 0, 0, data.Size.Id, data.Color.Id, _headerData.StorageBin.Id, 0, "", 1);
                        stockLedgers.Add(stockLedgerXEle);
                    }
                }
            }
            #endregion
            return stockLedgers;
        }
        #endregion

        #region Stock Valuation
        /// <summary>
        /// Builds StockValuation children the same way as the stock ledger: one per sale row and
        /// one per exchange row with a product. Each carries the storage bin, currency and exchange
        /// rate from the header.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWise()
        {
            XElement stockValuation = new XElement("StockValuation");
            int j = 0;
            foreach (RetailPOSBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count)
                {
                    j++;
                    // For sale rows the first three value arguments are zero, followed by
                    // QtyInBase, AssVal and AssVal times the exchange rate. For example, AssVal
                    // 1000 at rate 1.2 gives 1200.
                    var stockValuationXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, j, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, 0, 0, 0, data.QtyInBase, data.AssVal, (data.AssVal * _headerData.ExchangeRate), _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    stockValuation.Add(stockValuationXEle);

                }
            }

            #region Exchange
            int i = 0;
            foreach (AccountingExchangeData data in _exchangebodyDataSource)
            {
                if (i < _exchangebodyDataSource.Count)
                {
                    i++;
                    if (data.Product.Id > 0)
                    {
                        // For exchange rows the quantity, value and local value fill the first
                        // three arguments and the next three are zero, mirroring the sale rows.
                        var stockValuationXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, i, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, data.Qty, data.AssVal, (data.AssVal * _headerData.ExchangeRate), 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        stockValuation.Add(stockValuationXEle);
                    }
                }
            }
            #endregion
            return stockValuation;
        }
        #endregion

        /// <summary>
        /// Wraps the bill totals in a single SummaryData element under Summary. Several attributes
        /// are written as fixed zeros.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement summarys = new XElement("Summary");
            // Payment is the sum of seven tenders: cash, credit voucher, exchange, redemption,
            // coupons, gift vouchers and card. Cash 500 plus card 300 with the rest zero gives
            // 800. Balance is copied from BalanceTotal and is not derived here. XAttribute throws
            // on a null value, so every source property must be non-null.
            XElement summaryxEle = new XElement("SummaryData",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("Qty", this._summaryData.Qty),
            new XAttribute("QtyInBase", this._summaryData.Qty),
            new XAttribute("Gross", this._summaryData.Gross),
            new XAttribute("Disc", this._summaryData.Disc),
            new XAttribute("AddlDisc", 0),
            new XAttribute("GrossMinusDisc", 0),
            new XAttribute("AssVal", this._summaryData.AssVal),
            new XAttribute("ServiceTax", _summaryData.ST),
            new XAttribute("BED", 0),
            new XAttribute("EdCess", _summaryData.Cess),
            new XAttribute("SHEdCess", 0),
            new XAttribute("CST", _summaryData.CST),
            new XAttribute("VAT", _summaryData.VAT),
            new XAttribute("AddlVAT", 0),
            new XAttribute("Net", this._summaryData.Net),
            new XAttribute("Charges", this._summaryData.Charges),
            new XAttribute("Deductions", this._summaryData.Deductions),
            new XAttribute("RoundoffTypeId", this._summaryData.RoundoffType.Id),
            new XAttribute("Roundoff", this._summaryData.Roundoff),
            new XAttribute("BillValue", this._summaryData.BillValue),
            new XAttribute("Adjusted", 0),
            new XAttribute("Payment", this._summaryData.Cash + this._summaryData.CreditVoucherAmount + this._summaryData.ExchangeAmount + this._summaryData.RedimValue + this._summaryData.CouponsAmount + this._summaryData.GiftVoucherAmount + this._summaryData.Card),
            new XAttribute("Balance", this._summaryData.BalanceTotal),
            new XAttribute("BillDiscRate", this._summaryData.BillDiscRate),
            new XAttribute("BillDisc", this._summaryData.BillDisc),
            new XAttribute("TDS", 0),
            new XAttribute("OtherCosts", 0));

            summarys.Add(summaryxEle);
            return summarys;
        }

        #region Collection
        /// <summary>
        /// Wraps the tender totals, header accounts and customer details in a single CollectionData
        /// element under Collection.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement collection = new XElement("Collection");
            // Customer, MobileNo, Email, DOBAsString and Remarks go straight into XAttribute,
            // which throws on null, so they must be non-null, empty strings at least. VATAccountId
            // is always 0, and BillNo, InstrumentNo and InstrumentDetails are always empty
            // strings.
            XElement collections = new XElement("CollectionData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                                    new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                                    new XAttribute("VATAccountId", 0),
                                    new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                                    new XAttribute("Cash", _summaryData.Cash),
                                    new XAttribute("Card", _summaryData.Card),
                                    new XAttribute("Roundoff", _summaryData.Roundoff),
                                    new XAttribute("AfterRoundoff", _summaryData.AfterRoundoff),
                                    new XAttribute("BillDiscount", this._summaryData.BillDisc),
                                    new XAttribute("BillValue", this._summaryData.BillValue),
                                    new XAttribute("Refund", this._summaryData.Refund),
                                    new XAttribute("Customer", this._headerData.Customer),
                                    new XAttribute("MobileNo", this._headerData.MobileNo),
                                    new XAttribute("Email", _headerData.Email),
                                    new XAttribute("DOB", _headerData.DOBAsString),
                                    new XAttribute("Remarks", this._headerData.Remarks),
                                    new XAttribute("BillNo", ""),
                                    new XAttribute("InstrumentNo", ""),
                                    new XAttribute("InstrumentDetails", ""),
                                    new XAttribute("CreditVoucherAmount", this._summaryData.CreditVoucherAmount),
                                    new XAttribute("LoyalityAccId", this._headerData.LoyalityAccount.Id),
                                    new XAttribute("RedimValue", this._summaryData.RedimValue),
                                    new XAttribute("ExchangeAmount", this._summaryData.ExchangeAmount),
                                    new XAttribute("CouponsAmount", this._summaryData.CouponsAmount),
                                    new XAttribute("CouponAccId", this._headerData.CouponAccount.Id));

            collection.Add(collections);

            return collection;
        }
        #endregion

        #region Exchange
        /// <summary>
        /// Writes the exchange rows as ExchangeProductsData elements under ExchangeProducts, with
        /// product attributes, tax figures and the header location.
        /// </summary>
        public XElement GetExchangeXElementData()
        {
            XElement exchangeProducts = new XElement("ExchangeProducts");
            int rowNo = 0;
            foreach (AccountingExchangeData data in _exchangebodyDataSource)
            {
                // Only rows with a positive quantity are written, and rowNo counts only those
                // rows. With quantities 0 and 2, the second row gets RNo 1 here, while the ledger
                // and stock methods number it 2.
                if (data.Qty > 0)
                {
                    rowNo++;
                    // CF is always "1". LineInfo and Barcode both take the row's Barcode,
                    // GrossMinusDisc takes BillDiscAfterNet, SalesRate and SDiscRate repeat Rate
                    // and DiscRate, and VoucherNo takes the row's own TransId.
                    var exchangeProducts1 = new XElement("ExchangeProductsData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rowNo),
                                                new XAttribute("ProductId", data.Product.Id),
                                                new XAttribute("UnitId", data.Unit.Id),
                                                new XAttribute("CF", "1"),
                                                new XAttribute("Qty", data.Qty),
                                                new XAttribute("Rate", data.Rate),
                                                new XAttribute("Gross", data.Gross),
                                                new XAttribute("DiscRate", data.DiscRate),
                                                new XAttribute("Disc", data.Disc),
                                                new XAttribute("GrossMinusDisc", data.BillDiscAfterNet),
                                                new XAttribute("AssVal", data.AssVal),
                                                new XAttribute("CSTRate", data.CSTRate),
                                                new XAttribute("CST", data.CST),
                                                new XAttribute("VATRate", data.VATRate),
                                                new XAttribute("VAT", data.VAT),
                                                new XAttribute("Net", data.Net),
                                                new XAttribute("ExecutiveId", data.Executive.Id),
                                                new XAttribute("LineInfo", data.Barcode),
                                                new XAttribute("Barcode", data.Barcode),
                                                new XAttribute("SizeId", data.Size.Id),
                                                new XAttribute("ColorId", data.Color.Id),
                                                new XAttribute("BrandId", data.Brand.Id),
                                                new XAttribute("CategoryId", data.Category.Id),
                                                new XAttribute("SubCategoryId", data.SubCategory.Id),
                                                new XAttribute("TypeId", data.Type.Id),
                                                new XAttribute("SubTypeId", data.SubType.Id),
                                                new XAttribute("StyleId", data.Style.Id),
                                                new XAttribute("VariantId", data.Variant.Id),
                                                new XAttribute("StyleNo", data.StyleNo),
                                                new XAttribute("SalesRate", data.Rate),
                                                new XAttribute("Margin", data.Margin),
                                                new XAttribute("SDiscRate", data.DiscRate),
                                                new XAttribute("LocationId", _headerData.Location.Id),
                                                new XAttribute("VoucherNo", data.TransId),
                                                new XAttribute("ServiceTaxRate", data.STRate),
                                                new XAttribute("ServiceTax", data.ST),
                                                new XAttribute("CessRate", data.CessRate),
                                                new XAttribute("Cess", data.Cess));

                    exchangeProducts.Add(exchangeProducts1);
                }
            }

            return exchangeProducts;
        }
        #endregion

        #region Tax Accounting
        /// <summary>
        /// Writes one BodyTaxAccountsData element for every sale row, with the row's VAT, CST, ST
        /// and cess account ids; BED and SH cess ids are fixed at 0.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement bodyTaxAccounts = new XElement("BodyTaxAccounts");
            int rowNo = 0;
            foreach (RetailPOSBodyData data in _bodyDataSource)
            {
                // rowNo counts every body row with no skipping, so it matches the RNo the ledger
                // gives the same row's postings.
                rowNo++;
                var bodyTaxAccounts1 = new XElement("BodyTaxAccountsData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", rowNo),
                                            new XAttribute("VATAccountId", data.VATAccountId),
                                            new XAttribute("CSTAccountId", data.CSTAccountId),
                                            new XAttribute("STAccountId", data.STAccountId),
                                            new XAttribute("BEDAccountId", 0),
                                            new XAttribute("EdCessAccountId", data.CessAccountId),
                                            new XAttribute("SHEdCessAccountId", 0));

                // The raw row account ids are written here, including 0 or negative values. The
                // ledger instead substitutes a sales account when an id is not positive.
                bodyTaxAccounts.Add(bodyTaxAccounts1);
            }
            return bodyTaxAccounts;
        }
        #endregion

        /// <summary>
        /// Returns a LoyalityPoints element with at most one LoyalityPointsData child. The child is
        /// added only when the header has a card number and the points definition has a positive
        /// AmountValue. Otherwise the element is returned empty.
        /// </summary>
        public XElement GetLoyalityPointsXElement()
        {
            decimal Points = 0m;
            XElement loyalityPoints = new XElement("LoyalityPoints");
            // Requiring AmountValue above zero also keeps the division below from dividing by
            // zero.
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _loyalityPointsDefData.AmountValue > 0)
            {
                // Points are BillValue times Points per AmountValue, kept as an unrounded decimal.
                // BillValue 1250 with 1 point per 100 gives 12.5.
                Points = (_summaryData.BillValue * _loyalityPointsDefData.Points) / _loyalityPointsDefData.AmountValue;

                var loyalityPoints1 = new XElement("LoyalityPointsData",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("TransId", _transId),
                                        new XAttribute("CustomerId", _headerData.Party.Id),
                                        new XAttribute("CardNo", _headerData.CardNo),
                                        new XAttribute("Points", Points),
                                        new XAttribute("Value", _summaryData.BillValue));

                loyalityPoints.Add(loyalityPoints1);
            }
            return loyalityPoints;
        }
    }

}
