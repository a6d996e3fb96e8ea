/*
 * Builds the XML fragments that post an accounting POS voucher: a "Ledger" element of account
 * postings, and "StockLedger" and "StockValuation" elements of item movements. Each method creates
 * its own root XElement and walks the view model's shared state: _headerData, _summaryData, the
 * body, exchange, coupon, charge and gift-voucher collections. It hands each posting to a new
 * VoucherDataHelper. Ledger postings are written by the helper into the root it is given, while
 * stock postings come back as child elements that are added here. Amounts in voucher currency are
 * multiplied by _headerData.ExchangeRate for the converted column. The "ForImporting" variants
 * take caller-filtered lists and use each row's date and party, and the return variants post only
 * rows with a positive quantity. Every method only reads the shared fields, so these must be
 * filled before any call.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    #region Accounting POS ViewModel
    /// <summary>
    /// This class is used to store data for Accounting POS Handler Multiple Layout
    /// </summary>
    public partial class AccountingPOSViewModelNew
    {









        /// <summary>
        /// Get Ledger Instances with underlying structural data(Dynamic Ledger Instances)
        /// </summary>
        /// <returns></returns>
        public XElement GetLedgerDataXElementRowWise()
        {
            // Root handed to every AddLedgerDataXElement call below and returned unchanged. Its
            // content therefore follows the order the sections run: body rows, bill discount,
            // cash, card, refund, redeemed value, coupons, round-off, charges, exchange rows, then
            // gift vouchers.
            XElement xel = new XElement("Ledger");

            // 1-based row number written on each body row's postings; the tax lines of a row share
            // its number with the value line.
            int rNo = 0;
            //BODY: Qty, Accessible Value
            foreach (AccountingPOSBodyDataNew bodyData in _bodyDataSource)
            {
                // rNo starts at 0 and rises once per row, so this check holds for every row, and
                // rows are numbered 1 to Count in list order.
                if (rNo < _bodyDataSource.Count)
                {
                    rNo++;

                    // Argument layout used throughout: after the account id come two amounts, a
                    // line-info string, a flag, then the converted forms of those two amounts. The
                    // round-off section passes (cr, dr, …, crInCC, drInCC), so the first amount is
                    // the credit side and the second the debit side. Here the assessable value
                    // goes on the credit side of the header sales account.
                    new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id, bodyData.AssVal, 0, string.Empty, 0, bodyData.AssValInCC, 0);
                    // Service tax gets its own posting only when nonzero; a negative value is
                    // posted as it stands.
                    if (bodyData.ST != 0)
                    {
                        long staccountID = 0;
                        // A positive STAccountId wins; zero or negative falls back to the row's
                        // own SalesAccount. For example, STAccountId 0 with row sales account 17
                        // posts to 17.
                        if (bodyData.STAccountId > 0)
                        {
                            staccountID = bodyData.STAccountId;
                        }
                        else
                        {
                            staccountID = bodyData.SalesAccount.Id;
                        }

                        // Converted amount, e.g. ST 10 at rate 1.5 gives 15.
                        decimal st = bodyData.ST * _headerData.ExchangeRate;

                        // Unlike the value line, the tax line carries the row's LineInfo.
                        new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, staccountID, bodyData.ST, 0, bodyData.LineInfo, 0, st, 0);
                    }

                    if (bodyData.Cess != 0)
                    {
                        // Same account rule as service tax: a positive CessAccountId, else the
                        // row's SalesAccount.
                        long cvaccountId = 0;
                        if (bodyData.CessAccountId > 0)
                        {
                            cvaccountId = bodyData.CessAccountId;
                        }
                        else
                        {
                            cvaccountId = bodyData.SalesAccount.Id;
                        }

                        // Cess is converted at the header rate the same way as service tax.
                        decimal cess = bodyData.Cess * _headerData.ExchangeRate;

                        new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, cvaccountId, bodyData.Cess, 0, bodyData.LineInfo, 0, cess, 0);
                    }
                    //BODY: VAT/CST
                    if (bodyData.VAT != 0 || bodyData.CST != 0)
                    {
                        // VAT and CST share one posting. When VAT is nonzero it alone is posted
                        // and CST is ignored, so VAT 12 with CST 5 gives one line of 12 on the VAT
                        // account. CST is posted only when VAT is 0. Either tax falls back to the
                        // header sales account when its own account id is not positive.
                        decimal orgAmt = 0;
                        decimal inCC = 0;
                        long taxAccId = 0;
                        if (bodyData.VAT != 0)
                        {
                            if (bodyData.VATAccountId > 0)
                            {
                                taxAccId = bodyData.VATAccountId;
                            }
                            else { taxAccId = _headerData.SalesAccount.Id; }
                            orgAmt = bodyData.VAT;
                            inCC = bodyData.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (bodyData.CSTAccountId > 0)
                            {
                                taxAccId = bodyData.CSTAccountId;
                            }
                            else { taxAccId = _headerData.SalesAccount.Id; }
                            orgAmt = bodyData.CST;
                            inCC = bodyData.CST * _headerData.ExchangeRate;
                        }

                        // Single credit-side tax posting for the row, with the converted amount
                        // taken from the branch chosen above.
                        new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, taxAccId, orgAmt, 0, string.Empty, 0, inCC, 0);
                    }
                }
            }

            //If we have bill col discount then put ledger
            if (_summaryData.BillDisc != 0)
            {
                // Voucher-level lines use row number 0. The bill discount goes on the debit side
                // of the header sales account, with its converted amount at the header rate.
                decimal billcolCC = _summaryData.BillDisc * _headerData.ExchangeRate;

                new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id, 0, _summaryData.BillDisc, string.Empty, 0, 0, billcolCC);
            }

            //SUMMARY : Cash
            if (_summaryData.Cash > 0)
            {
                // Cash received is debited to the header cash account, e.g. Cash 500 at rate 1
                // gives 500 in both columns.
                decimal cashInCC = _summaryData.Cash * _headerData.ExchangeRate;
                // Posted only when the header party is none of the bank, card or cash master
                // types. For such parties no cash line is written, although the converted amount
                // was computed above.
                if (_headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.BankMaster) && _headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.CardMaster) && _headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.CashMaster))
                {
                    new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, 0, _summaryData.Cash, string.Empty, 0, 0, cashInCC);
                }
            }

            //SUMMARY : Card
            if (_summaryData.Card > 0)
            {
                // Card receipts follow the same party-type rule but debit the header card account.
                decimal cardInCC = _summaryData.Card * _headerData.ExchangeRate;
                if (_headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.BankMaster) && _headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.CardMaster) && _headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.CashMaster))
                {
                    new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CardAccount.Id, 0, _summaryData.Card, string.Empty, 0, 0, cardInCC);
                }
            }

            //SUMMARY : Refund
            if (_summaryData.Refund > 0)
            {
                // Refunds go the other way: they are credited to the cash account, for any party
                // type.
                decimal refundInCC = _summaryData.Refund * _headerData.ExchangeRate;

                new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, _summaryData.Refund, 0, string.Empty, 0, refundInCC, 0);
            }
            //SUMMARY : Redim Value
            if (_summaryData.RedimValue > 0)
            {
                // The redeemed value is debited to the header loyalty account at the header rate.
                decimal redimInCC = _summaryData.RedimValue * _headerData.ExchangeRate;

                new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.LoyalityAccount.Id, 0, _summaryData.RedimValue, string.Empty, 0, 0, redimInCC);
            }

            //SUMMARY : Coupons Value
            if (_summaryData.CouponsAmount > 0)
            {
                // Runs only when the summary coupon total is positive and the coupon list is
                // non-null and non-empty. Coupon lines are numbered from 1, independently of body
                // rows, and post on each coupon's own account on the debit side.
                int rNum = 0;
                if (_couponsDataSource != null && _couponsDataSource.Count > 0)
                {
                    foreach (CouponsBodyData item in _couponsDataSource)
                    {
                        rNum++;
                        if (rNum < _couponsDataSource.Count)
                        {
                            decimal couponsInCC = item.Total * _headerData.ExchangeRate;

                            new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNum, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, item.CouponAccount.Id, 0, item.Total, string.Empty, 0, 0, couponsInCC);
                        }
                    }
                }
            }

            //SUMMARY: ROUNDOFF
            if (_summaryData.Roundoff != 0)
            {
                // Exactly one side is set, chosen by sign. A round-off of -0.30 at rate 2 gives dr
                // 0.30 and roDrInCC 0.60. A round-off of +0.25 gives cr 0.25 and leaves the debit
                // side at 0.
                decimal dr = 0;
                decimal cr = 0;
                decimal roDrInCC = 0;
                decimal roCrInCC = 0;
                if (_summaryData.Roundoff < 0)
                {
                    dr = Math.Abs(_summaryData.Roundoff);
                    roDrInCC = Math.Abs(dr * _headerData.ExchangeRate);
                }
                else
                {
                    cr = _summaryData.Roundoff;
                    roCrInCC = Math.Abs(cr * _headerData.ExchangeRate);
                }
                //work item-6341
                long AccId = 0;
                // The account comes from the session's general settings, which must be present
                // because they are dereferenced. DoNotPostToSaleAccount equal to 1 routes to the
                // configured sales round-off account; any other value uses the header sales
                // account.
                GeneralSettingsRoundoffSettingsData _round = LoginUserSession._getGeneralSettingsData;
                if (_round.DoNotPostToSaleAccount == 1)
                {
                    AccId = _round.SalesRoundoffAccount.BaseData.Id;
                }
                else
                {
                    AccId = _headerData.SalesAccount.Id;
                }
                new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, AccId, cr, dr, string.Empty, 0, roCrInCC, roDrInCC);
            }

            //SUMMARY: Charges/deductions
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                // Runs when either summary total is nonzero. Each entry posts its Charges on the
                // credit side and its Deductions on the debit side, with its own converted values.
                // These are the only postings in this method that pass 1 as the flag.
                int rNum = 0;
                foreach (ChargesDeductionData chg in _chargesDeductionDataSource)
                {
                    rNum++;
                    if (rNum < _chargesDeductionDataSource.Count)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNum, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, chg.Account.Id, chg.Charges, chg.Deductions, string.Empty, 1, chg.ChargesInCC, chg.DeductionsInCC);
                    }
                }
            }

            //Exchange Bodies
            int exRNo = 0;
            // Exchange rows are numbered from 1 on their own, so their row numbers can repeat body
            // row numbers.
            foreach (AccountingExchangeData exBodyData in _exchangebodyDataSource)
            {
                // As with body rows, the counter trails the loop by one, so this check holds for
                // every exchange row.
                if (exRNo < _exchangebodyDataSource.Count)
                {
                    exRNo++;

                    // Exchange value is debited to the header exchange sales account, and the same
                    // AssVal is passed as the converted amount with no rate applied.
                    new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, exRNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.ExSalesAccount.Id, 0, exBodyData.AssVal, string.Empty, 0, 0, exBodyData.AssVal);
                    //BODY: VAT/CST
                    if (exBodyData.VAT != 0 || exBodyData.CST != 0)
                    {
                        // Same VAT-before-CST rule as body rows, falling back to the exchange
                        // sales account. The amount is debited and passed unconverted.
                        decimal orgAmt = 0;
                        long taxAccId = 0;
                        if (exBodyData.VAT != 0)
                        {
                            if (exBodyData.VATAccountId > 0)
                            {
                                taxAccId = exBodyData.VATAccountId;
                            }
                            else { taxAccId = _headerData.ExSalesAccount.Id; }
                            orgAmt = exBodyData.VAT;
                        }
                        else
                        {
                            if (exBodyData.CSTAccountId > 0)
                            {
                                taxAccId = exBodyData.CSTAccountId;
                            }
                            else { taxAccId = _headerData.ExSalesAccount.Id; }
                            orgAmt = exBodyData.CST;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, exRNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, taxAccId, 0, orgAmt, string.Empty, 0, 0, orgAmt);
                    }
                    // Service tax on exchange rows has no per-row account lookup: it always goes
                    // to the exchange sales account.
                    if (exBodyData.ST != 0)
                    {
                        decimal orgAmt = 0;
                        long taxAccId = 0;
                        taxAccId = _headerData.ExSalesAccount.Id;
                        orgAmt = exBodyData.ST;
                        new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, exRNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, taxAccId, 0, orgAmt, string.Empty, 0, 0, orgAmt);
                    }
                    // Cess on exchange rows likewise always posts to the exchange sales account.
                    if (exBodyData.Cess != 0)
                    {
                        decimal orgAmt = 0;
                        long taxAccId = 0;
                        taxAccId = _headerData.ExSalesAccount.Id;
                        orgAmt = exBodyData.Cess;
                        new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, exRNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, taxAccId, 0, orgAmt, string.Empty, 0, 0, orgAmt);
                    }
                }
            }
            //SUMMARY : Gift Voucher Issue
            if (_summaryData.GiftVoucherAmount > 0)
            {
                // Each issued gift voucher becomes one cash-account debit, numbered from 1 and
                // converted at the header rate. This runs only when the summary total is positive
                // and the list is non-null and non-empty.
                int rNum = 0;
                if (_giftVouchersDataSource != null && _giftVouchersDataSource.Count > 0)
                {
                    foreach (GiftVouchersIssueHeaderData item in _giftVouchersDataSource)
                    {
                        rNum++;
                        decimal vchrInCC = item.VoucherValue * _headerData.ExchangeRate;

                        new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNum, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, 0, item.VoucherValue, string.Empty, 0, 0, vchrInCC);
                    }
                }
            }

            // The helper has written every posting into xel, so it is returned as built.
            return xel;
        }

        /// <summary>
        /// Get Ledger Instances with underlying structural data(Dynamic Ledger Instances)Row Wise Inclusing Imported Bill Datas
        /// </summary>
        /// <param name="filterList"></param>
        /// <returns></returns>
        public XElement GetLedgerDataXElementRowWiseForImporting(List<AccountingPOSBodyDataNew> filterList, List<ChargesDeductionData> chargesDeductionsValidList, List<AccountingExchangeData> accountingExchangeList)
        {
            // Same sections as the non-import method, but body rows come from filterList and each
            // posting takes its date and party from the row. Branch and accounts still come from
            // the header.
            XElement xel = new XElement("Ledger");

            int rNo = 0;
            //BODY: Qty, Accessible Value
            foreach (AccountingPOSBodyDataNew bodyData in filterList)
            {
                // rNo trails the loop by one, so every filtered row is posted, numbered 1 to
                // Count.
                if (rNo < filterList.Count)
                {
                    rNo++;

                    // Assessable value is credited to the header sales account, dated and
                    // attributed to the row's own party.
                    new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNo, bodyData.DateAsString, _headerData.Branch.Id, bodyData.Party.Id, _headerData.SalesAccount.Id, bodyData.AssVal, 0, string.Empty, 0, bodyData.AssValInCC, 0);
                    if (bodyData.ST != 0)
                    {
                        long staccountID = 0;
                        if (bodyData.STAccountId > 0)
                        {
                            staccountID = bodyData.STAccountId;
                        }
                        else
                        {
                            // Here the fallback for service tax is the header sales account rather
                            // than the row's.
                            staccountID = _headerData.SalesAccount.Id;
                        }

                        decimal st = bodyData.ST * _headerData.ExchangeRate;

                        new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNo, bodyData.DateAsString, _headerData.Branch.Id, bodyData.Party.Id, staccountID, bodyData.ST, 0, bodyData.LineInfo, 0, st, 0);
                    }

                    if (bodyData.Cess != 0)
                    {
                        long cvaccountId = 0;
                        if (bodyData.CessAccountId > 0)
                        {
                            cvaccountId = bodyData.CessAccountId;
                        }
                        else
                        {
                            // Cess also falls back to the header sales account.
                            cvaccountId = _headerData.SalesAccount.Id;
                        }

                        decimal cess = bodyData.Cess * _headerData.ExchangeRate;

                        new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNo, bodyData.DateAsString, _headerData.Branch.Id, bodyData.Party.Id, cvaccountId, bodyData.Cess, 0, bodyData.LineInfo, 0, cess, 0);
                    }

                    //BODY: VAT/CST
                    if (bodyData.VAT != 0 || bodyData.CST != 0)
                    {
                        // VAT takes precedence over CST exactly as in the non-import method, with
                        // the header sales account as fallback.
                        decimal orgAmt = 0;
                        decimal inCC = 0;
                        long taxAccId = 0;
                        if (bodyData.VAT != 0)
                        {
                            if (bodyData.VATAccountId > 0)
                            {
                                taxAccId = bodyData.VATAccountId;
                            }
                            else { taxAccId = _headerData.SalesAccount.Id; }
                            orgAmt = bodyData.VAT;
                            inCC = bodyData.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (bodyData.CSTAccountId > 0)
                            {
                                taxAccId = bodyData.CSTAccountId;
                            }
                            else { taxAccId = _headerData.SalesAccount.Id; }
                            orgAmt = bodyData.CST;
                            inCC = bodyData.CST * _headerData.ExchangeRate;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNo, bodyData.DateAsString, _headerData.Branch.Id, bodyData.Party.Id, taxAccId, orgAmt, 0, string.Empty, 0, inCC, 0);
                    }
                }
            }

            // Settlement is derived from the rows instead of the summary. Sum Net, round to whole
            // units away from zero, and keep the difference as round-off. Nets 100.40 and 50.35
            // give 150.75, rounded to 151, difference +0.25. A sum of 150.40 gives 150 and -0.40.
            // Exactly 150.5 gives 151.
            decimal invOrgAmt = filterList.Sum(x => x.Net);
            decimal invOrgAmtRounded = Math.Round(invOrgAmt, MidpointRounding.AwayFromZero);
            decimal invOrgRou = invOrgAmtRounded - invOrgAmt;

            // The rounded total is debited to the cash account, using the first row's date and
            // party, subject to the same party-type rule as the non-import cash line. An empty
            // filterList sums to 0, so this and the round-off line are skipped.
            if (invOrgAmtRounded > 0)
            {
                decimal cashInCC = invOrgAmtRounded * _headerData.ExchangeRate;
                if (_headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.BankMaster) && _headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.CardMaster) && _headerData.Party.TypeId != Convert.ToInt32(LandevelEnums.MstTypeId.CashMaster))
                {

                    new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, 0, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.CashAccount.Id, 0, invOrgAmtRounded, string.Empty, 0, 0, cashInCC);
                }
            }
            // A positive difference (rounded up) is credited and a negative one debited, on the
            // header RoundoffAccount rather than the general-settings account.
            if (invOrgRou != 0)
            {
                decimal dr = 0;
                decimal cr = 0;
                decimal drInCC = 0;
                decimal crInCC = 0;
                if (invOrgRou < 0)
                {
                    dr = Math.Abs(invOrgRou);
                    drInCC = Math.Abs(dr * _headerData.ExchangeRate);
                }
                else
                {
                    cr = invOrgRou;
                    crInCC = Math.Abs(cr * _headerData.ExchangeRate);
                }
                new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, 0, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.RoundoffAccount.Id, cr, dr, string.Empty, 0, crInCC, drInCC);
            }

            // Gated on the summary totals but iterates the caller's list. Entries whose account id
            // is 0 or less are skipped while rNum still advances, so accounts 5, 0, 8 give row
            // numbers 1 and 3.
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                int rNum = 0;
                foreach (ChargesDeductionData chg in chargesDeductionsValidList)
                {
                    rNum++;
                    if (chg.Account.Id > 0)
                    {
                        // filterList[0] supplies date and party, so filterList must be non-empty
                        // whenever charges, exchange rows or gift vouchers are posted.
                        new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNum, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, chg.Account.Id, chg.Charges, chg.Deductions, chg.LineInfo, 1, chg.ChargesInCC, chg.DeductionsInCC);
                    }
                }
            }
            //Exchange Bodies
            int exRNo = 0;
            // Exchange rows come from the caller's list, numbered from 1, with no further guard.
            foreach (AccountingExchangeData exBodyData in accountingExchangeList)
            {
                exRNo++;
                // Exchange value is debited to the exchange sales account; the same unconverted
                // AssVal is passed as the converted amount.
                new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, exRNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.ExSalesAccount.Id, 0, exBodyData.AssVal, string.Empty, 0, 0, exBodyData.AssVal);
                //BODY: VAT/CST
                if (exBodyData.VAT != 0 || exBodyData.CST != 0)
                {
                    decimal orgAmt = 0;
                    long taxAccId = 0;
                    // VAT takes precedence over CST; the fallback is the exchange sales account.
                    if (exBodyData.VAT != 0)
                    {
                        if (exBodyData.VATAccountId > 0)
                        {
                            taxAccId = exBodyData.VATAccountId;
                        }
                        else { taxAccId = _headerData.ExSalesAccount.Id; }
                        orgAmt = exBodyData.VAT;
                    }
                    else
                    {
                        if (exBodyData.CSTAccountId > 0)
                        {
                            taxAccId = exBodyData.CSTAccountId;
                        }
                        else { taxAccId = _headerData.ExSalesAccount.Id; }
                        orgAmt = exBodyData.CST;
                    }

                    new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, exRNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, taxAccId, 0, orgAmt, string.Empty, 0, 0, orgAmt);
                }
                // Service tax and cess on exchange rows always post to the exchange sales account.
                if (exBodyData.ST != 0)
                {
                    decimal orgAmt = 0;
                    long taxAccId = 0;
                    taxAccId = _headerData.ExSalesAccount.Id;
                    orgAmt = exBodyData.ST;
                    new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, exRNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, taxAccId, 0, orgAmt, string.Empty, 0, 0, orgAmt);
                }
                if (exBodyData.Cess != 0)
                {
                    decimal orgAmt = 0;
                    long taxAccId = 0;
                    taxAccId = _headerData.ExSalesAccount.Id;
                    orgAmt = exBodyData.Cess;
                    new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, exRNo, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, taxAccId, 0, orgAmt, string.Empty, 0, 0, orgAmt);
                }
            }
            //SUMMARY : Gift Voucher Issue
            if (_summaryData.GiftVoucherAmount > 0)
            {
                // Unlike the non-import method, there is no null check here, so
                // _giftVouchersDataSource must be set whenever GiftVoucherAmount is positive.
                int rNum = 0;
                foreach (GiftVouchersIssueHeaderData item in _giftVouchersDataSource)
                {
                    rNum++;
                    decimal vchrInCC = item.VoucherValue * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(xel, _menuItemId, _transId, rNum, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.CashAccount.Id, 0, item.VoucherValue, string.Empty, 0, 0, vchrInCC);
                }
            }


            // Every posting from the sections above is now under xel.
            return xel;
        }

        /// <summary>
        /// Get StockLedger Instances with underlying structural data(Dynamic StockLedger Instances)
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            // Unlike the ledger methods, the helper returns one element per row and this method
            // adds it to the root.
            XElement xel = new XElement("StockLedger");

            // Body rows are numbered 1 to Count; the guard below holds for every row.
            int rNo = 0;
            foreach (AccountingPOSBodyDataNew bodyData in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count)
                {
                    rNo++;

                    // Stock-ledger argument layout: after the product id come two quantity/value
                    // pairs, then size, colour, storage bin, a zero, a barcode and a final flag.
                    // Sold rows fill the second pair with QtyInBase and AssVal and leave the first
                    // pair zero. Every body row is posted, whatever its product id.
                    XElement stockLedgerXEl = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, bodyData.Product.Id, 0, 0, bodyData.QtyInBase, bodyData.AssVal, bodyData.Size.Id, bodyData.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);

                    xel.Add(stockLedgerXEl);
                }
            }

            // Exchange rows are numbered separately. Rows with no product (id 0 or less) are
            // skipped but still counted, so numbers can have gaps.
            int exRNo = 0;
            foreach (AccountingExchangeData exBodyData in _exchangebodyDataSource)
            {
                if (exRNo < _exchangebodyDataSource.Count)
                {
                    exRNo++;
                    if (exBodyData.Product.Id > 0)
                    {
                        // Exchange rows fill the first pair with Qty and AssVal and pass 1 as the
                        // final argument.
                        XElement stockLedgerXEl = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, exRNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, exBodyData.Product.Id, exBodyData.Qty, exBodyData.AssVal, 0, 0, exBodyData.Size.Id, exBodyData.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 1);
                        xel.Add(stockLedgerXEl);
                    }
                }
            }

            // Holds one element per body row plus one per exchange row with a product.
            return xel;
        }

        /// <summary>
        /// Get StockValuation Instances with underlying structural data(Dynamic StockValuation Instances)
        /// </summary>
        /// <returns></returns>
        public XElement GetStockValuationDataXElementRowWise()
        {
            // Same row walk as the stock ledger, producing valuation elements instead.
            XElement xel = new XElement("StockValuation");

            int rNo = 0;
            foreach (AccountingPOSBodyDataNew bodyData in _bodyDataSource)
            {
                if (rNo < _bodyDataSource.Count)
                {
                    rNo++;

                    // Valuation argument layout: after the product id come two
                    // quantity/value/converted-value triplets, then currency, rate and a zero.
                    // Sold rows use the second triplet, e.g. AssVal 200 at rate 1.5 gives a
                    // converted value of 300.
                    XElement stockValuationXEl = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.StorageBin.Id, bodyData.Product.Id, 0, 0, 0, bodyData.QtyInBase, bodyData.AssVal, bodyData.AssVal * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                    xel.Add(stockValuationXEl);
                }
            }

            int exRNo = 0;
            foreach (AccountingExchangeData exBodyData in _exchangebodyDataSource)
            {
                if (exRNo < _exchangebodyDataSource.Count)
                {
                    exRNo++;
                    // Exchange rows without a product are skipped but still counted in exRNo.
                    if (exBodyData.Product.Id > 0)
                    {
                        // Exchange rows fill the first triplet with Qty, AssVal and AssVal times
                        // the rate.
                        XElement stockValuationXEl = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, exRNo, _headerData.DateAsString, _headerData.StorageBin.Id, exBodyData.Product.Id, exBodyData.Qty, exBodyData.AssVal, exBodyData.AssVal * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        xel.Add(stockValuationXEl);
                    }
                }
            }

            // Returns one valuation element per posted row.
            return xel;
        }

        /// <summary>
        /// Get StockLedger Instances with underlying structural data(Dynamic StockLedger Instances) Including Imported Bill Datas
        /// </summary>
        /// <param name="filterList"></param>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForImporting(List<AccountingPOSBodyDataNew> filterList)
        {
            // Body rows come from filterList, but date, branch, location and bin still come from
            // the header.
            XElement xel = new XElement("StockLedger");

            int rNo = 0;
            foreach (AccountingPOSBodyDataNew bodyData in filterList)
            {
                if (rNo < filterList.Count)
                {
                    rNo++;
                    // Rows with no product are skipped while rNo still advances, so row numbers
                    // keep the filtered list's positions.
                    if (bodyData.Product.Id > 0)
                    {
                        // Posts the row's Qty and AssVal in the second pair.
                        XElement stockLedgerXEl = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, bodyData.Product.Id, 0, 0, bodyData.Qty, bodyData.AssVal, bodyData.Size.Id, bodyData.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);

                        xel.Add(stockLedgerXEl);
                    }
                }
            }
            int exRNo = 0;
            // Exchange rows are read from the shared _exchangebodyDataSource, not from a
            // parameter.
            foreach (AccountingExchangeData exBodyData in _exchangebodyDataSource)
            {
                if (exRNo < _exchangebodyDataSource.Count)
                {
                    exRNo++;
                    if (exBodyData.Product.Id > 0)
                    {
                        // Exchange rows use the first pair, as in the non-import method, but pass
                        // 0 as the final argument.
                        XElement stockLedgerXEl = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, exRNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, exBodyData.Product.Id, exBodyData.Qty, exBodyData.AssVal, 0, 0, exBodyData.Size.Id, exBodyData.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        xel.Add(stockLedgerXEl);
                    }
                }
            }

            // Holds the filtered body rows and exchange rows that have a product.
            return xel;
        }

        /// <summary>
        /// Get StockValuation Instances with underlying structural data(Dynamic StockValuation Instances) Including Imported Bill Datas
        /// </summary>
        /// <param name="filterList"></param>
        /// <returns></returns>
        public XElement GetStockValuationDataXElementRowWise(List<AccountingPOSBodyDataNew> filterList)
        {
            // Overload of GetStockValuationDataXElementRowWise that values the caller's filtered
            // rows instead of the whole grid.
            XElement xel = new XElement("StockValuation");

            int rNo = 0;
            foreach (AccountingPOSBodyDataNew bodyData in filterList)
            {
                if (rNo < filterList.Count)
                {
                    rNo++;
                    // Rows without a product are skipped but counted.
                    if (bodyData.Product.Id > 0)
                    {
                        // Sold quantity in base units, value and converted value go in the second
                        // triplet.
                        XElement stockValuationXEl = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.StorageBin.Id, bodyData.Product.Id, 0, 0, 0, bodyData.QtyInBase, bodyData.AssVal, bodyData.AssVal * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                        xel.Add(stockValuationXEl);
                    }
                }
            }
            int exRNo = 0;
            // Exchange rows again come from the shared collection, numbered separately.
            foreach (AccountingExchangeData exBodyData in _exchangebodyDataSource)
            {
                if (exRNo < _exchangebodyDataSource.Count)
                {
                    exRNo++;
                    if (exBodyData.Product.Id > 0)
                    {
                        // Exchange rows use the first triplet with the converted value at the
                        // header rate.
                        XElement stockValuationXEl = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, exRNo, _headerData.DateAsString, _headerData.StorageBin.Id, exBodyData.Product.Id, exBodyData.Qty, exBodyData.AssVal, exBodyData.AssVal * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        xel.Add(stockValuationXEl);
                    }
                }
            }
            // Returns the valuation element with filtered body rows and exchange rows that have a
            // product.
            return xel;
        }

        #region Accounting POS Returns
        /// <summary>
        /// Get StockLedger Instances with underlying structural data(Dynamic StockLedger Instances)
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForPOSReturns()
        {
            // For returns, only rows with Qty above 0 are posted. rNo counts posted rows only, so
            // quantities 2, 0, 3 give row numbers 1 and 2 with no gap.
            XElement xel = new XElement("StockLedger");

            int rNo = 0;
            foreach (AccountingPOSBodyDataNew bodyData in _bodyDataSource)
            {
                if (bodyData.Qty > 0)
                {
                    rNo++;

                    // Returned goods fill the first quantity/value pair, the one exchange rows use
                    // in the sales methods, and carry the row's Barcode.
                    XElement stockLedgerXEl = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, bodyData.Product.Id, bodyData.QtyInBase, bodyData.AssVal, 0, 0, bodyData.Size.Id, bodyData.Color.Id, _headerData.StorageBin.Id, 0, bodyData.Barcode, 0);

                    xel.Add(stockLedgerXEl);
                }
            }

            return xel;
        }

        /// <summary>
        /// Get StockLedger Instances with underlying structural data(Dynamic StockLedger Instances)
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForPOSReturnsAgainstForInput()
        {
            // Same selection and numbering as the return method above.
            XElement xel = new XElement("StockLedger");

            int rNo = 0;
            foreach (AccountingPOSBodyDataNew bodyData in _bodyDataSource)
            {
                if (bodyData.Qty > 0)
                {
                    rNo++;

                    // Same first-pair posting as the return method above, but with an empty
                    // barcode.
                    XElement stockLedgerXEl = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, bodyData.Product.Id, bodyData.QtyInBase, bodyData.AssVal, 0, 0, bodyData.Size.Id, bodyData.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);

                    xel.Add(stockLedgerXEl);
                }
            }

            return xel;
        }

        /// <summary>
        /// Get StockValuation Instances with underlying structural data(Dynamic StockValuation Instances)
        /// </summary>
        /// <returns></returns>
        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            // Valuation for returns, again taking only rows with a positive Qty.
            XElement xel = new XElement("StockValuation");

            int rNo = 0;
            foreach (AccountingPOSBodyDataNew bodyData in _bodyDataSource)
            {
                if (bodyData.Qty > 0)
                {
                    rNo++;

                    // The row number written is the body row's own RNo rather than the local
                    // counter, so it matches the grid row even when zero-quantity rows are
                    // skipped. Values go in the first triplet, with the converted value at the
                    // header rate.
                    XElement stockValuationXEl = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, bodyData.RNo, _headerData.DateAsString, _headerData.StorageBin.Id, bodyData.Product.Id, bodyData.QtyInBase, bodyData.AssVal, bodyData.AssVal * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);

                    xel.Add(stockValuationXEl);
                }
            }

            // Holds one valuation element per row with a positive quantity.
            return xel;
        }
        #endregion

    }
    #endregion
}
