/*
 * Builds the ledger postings for a point-of-sale voucher as a "Ledger" XElement, adding one child
 * per posting through VoucherDataHelper.AddLedgerDataXElement. There are three builders: a live
 * sale, a sale imported from a filtered list of body rows, and a sales return. Each walks the body
 * lines first, adding sales, service-tax, cess and VAT-or-CST rows. It then adds bill-level rows
 * for discount, payment modes, roundoff, charges and deductions, exchanged goods, gift vouchers or
 * cash refunds. All three read the shared _headerData, _summaryData and _menuItemId/_transId
 * state, so those must be filled before any builder is called.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Returns a fresh Ledger element for the current sale, built only from the view model's
        /// data sources and summary. Each body line posts its assessable value to the header sales
        /// account, plus a separate row for each non-zero tax. Bill-level rows follow in a fixed
        /// order: discount, cash, card, UPI, refund, loyalty redemption, coupons, roundoff, charges
        /// and deductions, exchange lines, and gift vouchers.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            // Every posting is appended to this single root, so the order of the calls below is
            // the order of the rows in the output.
            XElement element = new XElement("Ledger");

            int i = 0;
            // i numbers the body rows from 1 upward. Every tax row of a line shares the line's
            // number, while bill-level rows further down pass 0.
            foreach (var item in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count)
                {
                    i++;
                    // In the sale methods the amount goes in the argument pair that the roundoff
                    // block fills with _debit, and the converted figure comes from the line's own
                    // AssValInCC.
                    new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id, item.AssVal, 0, string.Empty, 0, item.AssValInCC, 0);

                    // Service tax falls back to the line's own SalesAccount when no ST account is
                    // set, unlike VAT and CST below, which fall back to the header's sales
                    // account.
                    if (item.ST != 0)
                    {
                        long _stAccountId = 0;
                        // An id of 0 or less counts as "no account chosen", so the fallback is
                        // taken.
                        if (item.STAccountId > 0)
                        {
                            _stAccountId = item.STAccountId;
                        }
                        else
                        {
                            _stAccountId = item.SalesAccount.Id;
                        }
                        // The converted amount is the tax multiplied by the header exchange rate,
                        // e.g. ST 18 at rate 1.5 gives 27.
                        var _stTemp = item.ST * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _stAccountId, item.ST, 0, item.LineInfo, 0, _stTemp, 0);
                    }
                    if (item.Cess != 0)
                    {
                        long _cessAccountId = 0;
                        if (item.CessAccountId > 0)
                        {
                            _cessAccountId = item.CessAccountId;
                        }
                        else
                        {
                            _cessAccountId = item.SalesAccount.Id;
                        }
                        var _cessTemp = item.Cess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _cessAccountId, item.Cess, 0, item.LineInfo, 0, _cessTemp, 0);
                    }

                    // VAT and CST share one posting. When both are non-zero only VAT is written,
                    // because the VAT branch is tested first and CST is ignored for that line.
                    if (item.VAT != 0 || item.CST != 0)
                    {
                        decimal _debit = 0;
                        decimal _debitInCC = 0;
                        long _vatOrCst = 0;
                        if (item.VAT != 0)
                        {
                            if (item.VATAccountId > 0)
                            {
                                _vatOrCst = item.VATAccountId;
                            }
                            else
                            {
                                // The fallback here is the header SalesAccount, not
                                // item.SalesAccount as in the ST and cess branches above.
                                _vatOrCst = _headerData.SalesAccount.Id;
                            }
                            _debit = item.VAT;
                            _debitInCC = item.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (item.CSTAccountId > 0)
                            {
                                _vatOrCst = item.CSTAccountId;
                            }
                            else
                            {
                                _vatOrCst = _headerData.SalesAccount.Id;
                            }
                            _debit = item.CST;
                            _debitInCC = item.CST * _headerData.ExchangeRate;
                        }

                        // This row passes string.Empty as line info, whereas the ST and cess rows
                        // pass item.LineInfo.
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _vatOrCst, _debit, 0, string.Empty, 0, _debitInCC, 0);
                    }
                }
            }

            // The bill discount goes in the opposite argument slot from the body amounts and uses
            // row number 0. It also passes the header's DateAsyyyyMMdd rather than DateAsString.
            if (_summaryData.BillDisc != 0)
            {
                decimal _debitInCC = _summaryData.BillDisc * _headerData.ExchangeRate;
                // With BillDisc 10 and ExchangeRate 2, the call gets 10 in the credit slot and 20
                // as its converted value.
                new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id, 0, _summaryData.BillDisc, string.Empty, 0, 0, _debitInCC);
            }



            // Each payment mode is written only when its summary amount is strictly positive, so
            // zero or negative tenders add no row.
            if (_summaryData.Cash > 0)
            {
                decimal _creditInCC = _summaryData.Cash * _headerData.ExchangeRate;
                // Payment rows are suppressed when the party's TypeId equals any of the three
                // account types: loyalty, gift voucher or return. The same three-way test repeats
                // for card and UPI.
                if (_headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account_Loyalty) && _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account_GiftVoucher) && _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account_Return))
                {
                    new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, 0, _summaryData.Cash, string.Empty, 0, 0, _creditInCC);
                }
            }
            // Card is posted against the header CardAccount in the same slot as cash.
            if (_summaryData.Card > 0)
            {
                decimal _debitInCC = _summaryData.Card * _headerData.ExchangeRate;
                if (_headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account_Loyalty) && _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account_GiftVoucher) && _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account_Return))
                {
                    new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CardAccount.Id, 0, _summaryData.Card, string.Empty, 0, 0, _debitInCC);
                }
            }
            // UPI follows the same pattern against the header UPIAccount.
            if (_summaryData.UPI > 0)
            {
                decimal _debitInCC = _summaryData.UPI * _headerData.ExchangeRate;
                if (_headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account_Loyalty) && _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account_GiftVoucher) && _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account_Return))
                {
                    new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.UPIAccount.Id, 0, _summaryData.UPI, string.Empty, 0, 0, _debitInCC);
                }
            }

            // A refund goes against the cash account but in the debit slot, the reverse side from
            // cash received.
            if (_summaryData.Refund > 0)
            {
                decimal _creditInCC = _summaryData.Refund * _headerData.ExchangeRate;
                // The variable is named _creditInCC, but it is passed in the converted slot paired
                // with the debit amount.
                new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, _summaryData.Refund, 0, string.Empty, 0, _creditInCC, 0);
            }
            // A loyalty redemption value is posted against the header LoyalityAccount in the
            // credit slot.
            if (_summaryData.RedimValue > 0)
            {
                decimal _debitInCC = _summaryData.RedimValue * _headerData.ExchangeRate;
                new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.LoyalityAccount.Id, 0, _summaryData.RedimValue, string.Empty, 0, 0, _debitInCC);
            }
            // Coupons are posted one row per entry in _couponsDataSource, numbered by l. The
            // summary total only gates the block, and a null or empty coupon list adds nothing.
            if (_summaryData.CouponsAmount > 0)
            {
                int l = 0;
                if (_couponsDataSource != null && _couponsDataSource.Count > 0)
                {
                    foreach (var item in _couponsDataSource)
                    {
                        l++;
                        if (l < _couponsDataSource.Count)
                        {
                            decimal _debitInCC = item.Total * _headerData.ExchangeRate;
                            new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, l, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, item.CouponAccount.Id, 0, item.Total, string.Empty, 0, 0, _debitInCC);
                        }
                    }
                }
            }

            // The sign of Roundoff picks the side. -0.40 at rate 2 gives credit 0.40 and converted
            // credit 0.80, while +0.40 gives debit 0.40 and converted debit 0.80.
            if (_summaryData.Roundoff != 0)
            {
                decimal _credit = 0, _debit = 0, _creditInCC = 0, _debitInCC = 0;
                // Math.Abs on the converted values keeps them non-negative even if ExchangeRate
                // were negative.
                if (_summaryData.Roundoff < 0)
                {
                    _credit = Math.Abs(_summaryData.Roundoff);
                    _creditInCC = Math.Abs(_credit * _headerData.ExchangeRate);
                }
                else
                {
                    _debit = _summaryData.Roundoff;
                    _debitInCC = Math.Abs(_debit * _headerData.ExchangeRate);
                }

                // The roundoff account comes from the logged-in session's general settings.
                // DoNotPostToSaleAccount == 1 redirects it to the configured SalesRoundoffAccount,
                // and any other value uses the header sales account.
                long _userAccount = 0;
                // This reads session state, so a user session with loaded general settings is a
                // precondition whenever Roundoff is non-zero.
                var _genSettings = LoginUserSession._getGeneralSettingsData;
                if (_genSettings.DoNotPostToSaleAccount == 1)
                {
                    _userAccount = _genSettings.SalesRoundoffAccount.BaseData.Id;
                }
                else
                {
                    _userAccount = _headerData.SalesAccount.Id;
                }

                new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _userAccount, _debit, _credit, string.Empty, 0, _debitInCC, _creditInCC);
            }

            // Either summary total being non-zero enables the loop. Each row then carries both its
            // Charges and Deductions, with their own converted values, and passes 1 in the flag
            // argument.
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                int j = 0;
                foreach (var item in _chargesDeductionDataSource)
                {
                    j++;
                    if (j < _chargesDeductionDataSource.Count)
                    {
                        // Charges go in the debit slot and deductions in the credit slot. The
                        // return builder swaps these two.
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, j, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, item.Account.Id, item.Charges, item.Deductions, string.Empty, 1, item.ChargesInCC, item.DeductionsInCC);
                    }
                }

            }

            // Exchanged goods are posted from _exchangebodyDataSource with their own counter k,
            // starting again at 1. Each of their rows passes 3 in the flag argument.
            int k = 0;
            foreach (var item in _exchangebodyDataSource)
            {
                if (k < _exchangebodyDataSource.Count)
                {
                    k++;

                    // Exchange rows post to the header ExSalesAccount in the credit slot. The
                    // converted slot takes item.AssVal as is, with no ExchangeRate multiplication.
                    new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, k, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.ExSalesAccount.Id, 0, item.AssVal, string.Empty, 3, 0, item.AssVal);

                    // As in the body loop, VAT wins over CST when both are set, and the fallback
                    // account is ExSalesAccount.
                    if (item.VAT != 0 || item.CST != 0)
                    {
                        decimal _debitCredit = 0;
                        long _vatOrCst = 0;
                        if (item.VAT != 0)
                        {
                            if (item.VATAccountId > 0)
                            {
                                _vatOrCst = item.VATAccountId;
                            }
                            else
                            {
                                _vatOrCst = _headerData.ExSalesAccount.Id;
                            }
                            _debitCredit = item.VAT;
                        }
                        else
                        {
                            if (item.CSTAccountId > 0)
                            {
                                _vatOrCst = item.CSTAccountId;
                            }
                            else
                            {
                                _vatOrCst = _headerData.ExSalesAccount.Id;
                            }
                            _debitCredit = item.CST;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, k, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _vatOrCst, 0, _debitCredit, string.Empty, 3, 0, _debitCredit);
                    }

                    // The fallback for service tax on exchange lines is ExSalesAccount.
                    if (item.ST != 0)
                    {
                        decimal _sth = 0;
                        long _stAccountId = 0;
                        if (item.ST != 0)
                        {
                            if (item.STAccountId > 0)
                            {
                                _stAccountId = item.STAccountId;
                            }
                            else
                            {
                                _stAccountId = _headerData.ExSalesAccount.Id;
                            }
                        }
                        _sth = item.ST;
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, k, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _stAccountId, 0, _sth, string.Empty, 3, 0, _sth);
                    }

                    // Exchange cess always posts to ExSalesAccount, because no per-line cess
                    // account is consulted here.
                    if (item.Cess != 0)
                    {
                        decimal _cessh = 0;
                        long _cessAccountId = 0;
                        _cessAccountId = _headerData.ExSalesAccount.Id;
                        _cessh = item.Cess;
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, k, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _cessAccountId, 0, _cessh, string.Empty, 3, 0, _cessh);
                    }
                }
            }

            #region GiftVoucher Ledger
            // Gift vouchers are posted only when the summary amount is positive and the list is
            // non-null and non-empty. Each voucher adds its own row, numbered from 1.
            if (_summaryData.GiftVoucherAmount > 0)
            {
                int l = 0;
                if (_giftVouchersDataSource != null && _giftVouchersDataSource.Count > 0)
                {
                    foreach (var item in _giftVouchersDataSource)
                    {
                        l++;
                        decimal _debitInCC = item.VoucherValue * _headerData.ExchangeRate;
                        // Each voucher value goes against the header CashAccount in the credit
                        // slot, converted at the header exchange rate.
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, l, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, 0, item.VoucherValue, string.Empty, 0, 0, _debitInCC);
                    }
                }
            }
            #endregion GiftVoucher Ledger

            // The caller receives the element with all rows. No totals or balance check is done
            // here.
            return element;
        }



        /// <summary>
        /// Builds the ledger for imported sales from the three lists passed in rather than the view
        /// model's collections. The date and party come from each body row, or from filterList[0]
        /// for bill-level rows. Branch, accounts and the exchange rate still come from _headerData.
        /// The cash amount and roundoff are computed here from the lines' Net values instead of
        /// read from _summaryData.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForImporting(List<AccountingPOSBodyData> filterList, List<PrivoLia.TransactionsModel.ChargesDeductionData> chargesDeductionsValidList, List<AccountingExchangeData> accountingExchangeList)
        {
            XElement element = new XElement("Ledger");

            #region Body
            // Body rows mirror the live-sale loop, except that ST and cess fall back to the header
            // SalesAccount and each row uses its own DateAsString and Party.
            int i = 0;
            foreach (var item in filterList)
            {
                if (i < filterList.Count)
                {
                    i++;
                    // The converted amount is the row's own AssValInCC, while the tax rows below
                    // multiply by the header exchange rate.
                    new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, item.DateAsString, _headerData.Branch.Id, item.Party.Id, _headerData.SalesAccount.Id, item.AssVal, 0, string.Empty, 0, item.AssValInCC, 0);
                    if (item.ST != 0)
                    {
                        long _stAccountId = 0;
                        if (item.STAccountId > 0)
                        {
                            _stAccountId = item.STAccountId;
                        }
                        else
                        {
                            // Unlike the live-sale builder, a missing ST account falls back to the
                            // header's SalesAccount rather than the line's.
                            _stAccountId = _headerData.SalesAccount.Id;
                        }
                        var _stTemp = item.ST * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, item.DateAsString, _headerData.Branch.Id, item.Party.Id, _stAccountId, item.ST, 0, item.LineInfo, 0, _stTemp, 0);
                    }
                    if (item.Cess != 0)
                    {
                        long _cessAccountId = 0;
                        if (item.CessAccountId > 0)
                        {
                            _cessAccountId = item.CessAccountId;
                        }
                        else
                        {
                            _cessAccountId = _headerData.SalesAccount.Id;
                        }
                        var _cessTemp = item.Cess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, item.DateAsString, _headerData.Branch.Id, item.Party.Id, _cessAccountId, item.Cess, 0, item.LineInfo, 0, _cessTemp, 0);
                    }
                    if (item.VAT != 0 || item.CST != 0)
                    {
                        decimal _debit = 0;
                        decimal _debitInCC = 0;
                        long _vatOrCst = 0;
                        if (item.VAT != 0)
                        {
                            if (item.VATAccountId > 0)
                            {
                                _vatOrCst = item.VATAccountId;
                            }
                            else
                            {
                                _vatOrCst = _headerData.SalesAccount.Id;
                            }
                            _debit = item.VAT;
                            _debitInCC = item.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (item.CSTAccountId > 0)
                            {
                                _vatOrCst = item.CSTAccountId;
                            }
                            else
                            {
                                _vatOrCst = _headerData.SalesAccount.Id;
                            }
                            _debit = item.CST;
                            _debitInCC = item.CST * _headerData.ExchangeRate;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, item.DateAsString, _headerData.Branch.Id, item.Party.Id, _vatOrCst, _debit, 0, string.Empty, 0, _debitInCC, 0);
                    }
                }
            }

            // The bill value is the sum of Net over all filtered rows. An empty list sums to 0, so
            // no cash or roundoff row follows.
            decimal _billValue = filterList.Sum(x => x.Net);
            // AwayFromZero rounds half-rupee values up in size: 100.50 becomes 101 and -100.50
            // becomes -101, while 101.40 becomes 101.
            decimal _credit = decimal.Round(_billValue, 0, MidpointRounding.AwayFromZero);
            // The difference between the rounded and actual totals becomes the roundoff. 101.60
            // rounds to 102, giving +0.40, and 101.40 rounds to 101, giving -0.40.
            decimal _roundoffDiff = _credit - _billValue;

            if (_credit > 0)
            {
                decimal _creditInCC = _credit * _headerData.ExchangeRate;
                // The full rounded bill is credited to cash as one row, unless the header party is
                // a loyalty, gift-voucher or return account.
                if (_headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account_Loyalty) && _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account_GiftVoucher) && _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Account_Return))
                {
                    long _cashAccount = _headerData.CashAccount.Id;

                    // Bill-level rows take the date and party from the first filtered row. An
                    // empty filterList would throw here, but this point is only reached when the
                    // sum is positive.
                    new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, 0, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, _cashAccount, 0, _credit, string.Empty, 0, 0, _creditInCC);
                }
            }

            // A positive difference goes to the debit slot and a negative one to the credit slot,
            // as its absolute value. Diff -0.40 at rate 2 gives credit 0.40 and converted credit
            // 0.80.
            if (_roundoffDiff != 0)
            {
                decimal _roundoffCredit = 0, _roundoffDebit = 0, _debitInCC = 0, _creditInCC = 0;

                if (_roundoffDiff < 0)
                {
                    _roundoffCredit = Math.Abs(_roundoffDiff);
                    _creditInCC = Math.Abs(_roundoffCredit * _headerData.ExchangeRate);
                }
                else
                {
                    _roundoffDebit = _roundoffDiff;
                    _debitInCC = Math.Abs(_roundoffDebit * _headerData.ExchangeRate);
                }

                // This builder posts roundoff to the header RoundoffAccount and does not consult
                // the session's general settings.
                new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, 0, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.RoundoffAccount.Id, _roundoffDebit, _roundoffCredit, string.Empty, 0, _debitInCC, _creditInCC);
            }

            // Whether charges are posted still depends on _summaryData, but the rows come from the
            // chargesDeductionsValidList parameter.
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                int j = 0;
                foreach (var item in chargesDeductionsValidList)
                {
                    j++;
                    // Entries with no account (Id of 0 or less) are skipped, but j still advances,
                    // so row numbers keep their list positions.
                    if (item.Account.Id > 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, j, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, item.Account.Id, item.Charges, item.Deductions, item.LineInfo, 1, item.ChargesInCC, item.DeductionsInCC);
                    }
                }

            }

            // k runs over every exchange item, with no count guard. The charges, exchange and
            // gift-voucher rows index filterList[0], so filterList must be non-empty whenever any
            // of them is present.
            int k = 0;
            foreach (var item in accountingExchangeList)
            {
                k++;

                // As in the live-sale builder, the converted slot carries the raw AssVal and the
                // flag argument is 3.
                new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, k, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.ExSalesAccount.Id, 0, item.AssVal, string.Empty, 3, 0, item.AssVal);

                if (item.VAT != 0 || item.CST != 0)
                {
                    decimal _debitCredit = 0;
                    long _vatOrCst = 0;
                    if (item.VAT != 0)
                    {
                        if (item.VATAccountId > 0)
                        {
                            _vatOrCst = item.VATAccountId;
                        }
                        else
                        {
                            _vatOrCst = _headerData.ExSalesAccount.Id;
                        }
                        _debitCredit = item.VAT;
                    }
                    else
                    {
                        if (item.CSTAccountId > 0)
                        {
                            _vatOrCst = item.CSTAccountId;
                        }
                        else
                        {
                            _vatOrCst = _headerData.ExSalesAccount.Id;
                        }
                        _debitCredit = item.CST;
                    }

                    new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, k, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _vatOrCst, 0, _debitCredit, string.Empty, 3, 0, _debitCredit);
                }

                if (item.ST != 0)
                {
                    decimal _sth = 0;
                    long _stAccountId = 0;
                    if (item.ST != 0)
                    {
                        if (item.STAccountId > 0)
                        {
                            _stAccountId = item.STAccountId;
                        }
                        else
                        {
                            _stAccountId = _headerData.ExSalesAccount.Id;
                        }
                    }
                    _sth = item.ST;
                    new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, k, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _stAccountId, 0, _sth, string.Empty, 3, 0, _sth);
                }

                if (item.Cess != 0)
                {
                    decimal _cessh = 0;
                    long _cessAccountId = 0;
                    _cessAccountId = _headerData.ExSalesAccount.Id;
                    _cessh = item.Cess;
                    new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, k, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _cessAccountId, 0, _cessh, string.Empty, 0, 0, _cessh);
                }
            }

            // Gift vouchers come from the view model's _giftVouchersDataSource, not from a
            // parameter, and the list is not null-checked here. It must therefore be set whenever
            // GiftVoucherAmount is positive.
            if (_summaryData.GiftVoucherAmount > 0)
            {
                int l = 0;
                foreach (var item in _giftVouchersDataSource)
                {
                    l++;
                    decimal _debitInCC = item.VoucherValue * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, l, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.CashAccount.Id, 0, item.VoucherValue, string.Empty, 0, 0, _debitInCC);
                }
            }
            #endregion Body
            return element;
        }

        /// <summary>
        /// Builds the ledger for a sales return. Each amount that a sale puts in the debit slot
        /// goes in the credit slot here, so the return reverses the sale's postings. Body rows use
        /// the header's DateAsyyyyMMdd and pass item.LineInfo. The tail adds roundoff, charges and
        /// deductions with their sides swapped, and an optional cash payout of the bill value.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForPOSReturns()
        {
            XElement element = new XElement("Ledger");
            int i = 0;
            foreach (var item in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count)
                {
                    i++;
                    // A zero assessable value adds no sales row, but the line's tax rows below are
                    // still checked one by one.
                    if (item.AssVal != 0)
                    {
                        // The return posts the line's value against the line's own SalesAccount,
                        // unlike the sale body, which uses the header account.
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, item.SalesAccount.Id, 0, item.AssVal, item.LineInfo, 0, 0, item.AssValInCC);
                    }

                    if (item.ST != 0)
                    {
                        long _stAccountId = 0;
                        if (item.STAccountId > 0)
                        {
                            _stAccountId = item.STAccountId;
                        }
                        else
                        {
                            _stAccountId = item.SalesAccount.Id;
                        }
                        var _stTemp = item.ST * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _stAccountId, 0, item.ST, item.LineInfo, 0, 0, _stTemp);
                    }
                    if (item.Cess != 0)
                    {
                        long _cessAccountId = 0;
                        if (item.CessAccountId > 0)
                        {
                            _cessAccountId = item.CessAccountId;
                        }
                        else
                        {
                            _cessAccountId = item.SalesAccount.Id;
                        }
                        var _cessTemp = item.Cess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _cessAccountId, 0, item.Cess, item.LineInfo, 0, 0, _cessTemp);
                    }
                    // Returns also post two further cess figures, EdCess and SHEdCess. Each uses
                    // its own account id when that id is positive, and otherwise the line's
                    // SalesAccount.
                    if (item.EdCess != 0)
                    {
                        long _cessAccountId = 0;
                        if (item.EdCessAccountId > 0)
                        {
                            _cessAccountId = item.EdCessAccountId;
                        }
                        else
                        {
                            _cessAccountId = item.SalesAccount.Id;
                        }
                        var _cessTemp = item.EdCess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _cessAccountId, 0, item.EdCess, item.LineInfo, 0, 0, _cessTemp);
                    }
                    // Same pattern as EdCess. Each non-zero cess kind adds its own row under the
                    // same line number i.
                    if (item.SHEdCess != 0)
                    {
                        long _cessAccountId = 0;
                        if (item.SHEdCessAccountId > 0)
                        {
                            _cessAccountId = item.SHEdCessAccountId;
                        }
                        else
                        {
                            _cessAccountId = item.SalesAccount.Id;
                        }
                        var _cessTemp = item.SHEdCess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _cessAccountId, 0, item.SHEdCess, item.LineInfo, 0, 0, _cessTemp);
                    }
                    // VAT again takes precedence over CST. The fallback account is the line's
                    // SalesAccount, and the amount lands in the credit slot despite the variable
                    // names.
                    if (item.VAT != 0 || item.CST != 0)
                    {
                        decimal _debit = 0;
                        decimal _debitInCC = 0;
                        long _vatOrCst = 0;
                        if (item.VAT != 0)
                        {
                            if (item.VATAccountId > 0)
                            {
                                _vatOrCst = item.VATAccountId;
                            }
                            else
                            {
                                _vatOrCst = item.SalesAccount.Id;
                            }
                            _debit = item.VAT;
                            _debitInCC = item.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (item.CSTAccountId > 0)
                            {
                                _vatOrCst = item.CSTAccountId;
                            }
                            else
                            {
                                _vatOrCst = item.SalesAccount.Id;
                            }
                            _debit = item.CST;
                            _debitInCC = item.CST * _headerData.ExchangeRate;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _vatOrCst, 0, _debit, item.LineInfo, 0, 0, _debitInCC);
                    }
                }
            }
            // The sign test matches the sale builder, but the results are passed in swapped
            // positions. Roundoff -0.40 yields credit 0.40 here, and that 0.40 is written in the
            // debit slot.
            if (_summaryData.Roundoff != 0)
            {
                decimal _credit = 0, _debit = 0, _creditInCC = 0, _debitInCC = 0;
                if (_summaryData.Roundoff < 0)
                {
                    _credit = Math.Abs(_summaryData.Roundoff);
                    _creditInCC = _credit * _headerData.ExchangeRate;
                }
                else
                {
                    _debit = _summaryData.Roundoff;
                    _debitInCC = _debit * _headerData.ExchangeRate;
                }
                // The return's roundoff row always carries row number 1 and the header
                // RoundoffAccount.
                new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, 1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id, _credit, _debit, string.Empty, 0, _creditInCC, _debitInCC);
            }
            // Deductions go in the debit slot and charges in the credit slot, the reverse of the
            // sale builder, each with its matching converted value.
            if (_summaryData.Charges != 0 || _summaryData.Deductions != 0)
            {
                int j = 0;
                foreach (var item in _chargesDeductionDataSource)
                {
                    j++;
                    if (j < _chargesDeductionDataSource.Count)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, item.Account.Id, item.Deductions, item.Charges, item.LineInfo, 1, item.DeductionsInCC, item.ChargesInCC);
                    }
                }
            }


            // Cash goes back only when AmountReturn is exactly 1. The full BillValue is then
            // debited to the cash account, with flag 1 and the header's DateAsString.
            if (_summaryData.AmountReturn == 1)
            {
                decimal _debitInCC = _summaryData.BillValue * _headerData.ExchangeRate;
                // The converted figure is BillValue times ExchangeRate, e.g. 250 at rate 2 gives
                // 500.
                new VoucherDataHelper().AddLedgerDataXElement(element, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, _summaryData.BillValue, 0, string.Empty, 1, _debitInCC, 0);
            }

            // The element holds the reversed body postings plus whichever tail rows applied. No
            // payment-mode rows are produced for returns.
            return element;
        }
    }
}
