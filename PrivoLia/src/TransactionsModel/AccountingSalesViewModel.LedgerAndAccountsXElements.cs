/*
 * Turns the sales voucher held in this view model into the XML fragments it is saved with: ledger
 * postings, pending and setoff records, stock ledger and stock valuation rows, a totals summary,
 * collection details, payment accounts, bill adjustments, per-row tax accounts and attachment
 * paths. Every method reads the same shared state: _headerData, _footerData, the body, charges,
 * payments and bills-adjustment collections, and the _menuItemId and _transId values stamped on
 * each record. Each method returns its own root element, which can be empty when nothing
 * qualifies. Of these methods, only GetPendingDataXElementForAuthorization changes a field
 * (_pendingId), so the others can be called in any order.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class AccountingSalesViewModel
    {
        /// <summary>
        /// Builds the "Ledger" element by appending one record per nonzero amount through
        /// VoucherDataHelper.AddLedgerDataXElement. Body rows come first, then footer bill
        /// discount, TCS, round-off and redeem value, then charges/deductions rows and payment
        /// rows. Each call passes two amount slots and two matching converted-amount slots; which
        /// slot an amount goes into is the only thing separating the two sides of a posting here.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForAT()
        {
            XElement _Xele = new XElement("Ledger");

            #region Code To Post Ledger

            // _rNo is the row number written into each body posting, counting from 1.
            int _rNo = 0;
            // Posting happens when LoginUserOptions.EnableAT is off, or when it is on and isAT is
            // true; otherwise the method returns an empty "Ledger" element.
            bool doLedger = false;
            if (!LoginUserOptions.EnableAT)
            {
                doLedger = true;
            }
            else
            {
                if (isAT)
                {
                    doLedger = true;
                }
            }

            if (doLedger)
            {
                foreach (AccountingSalesBodyData bodyData in _bodyDataSource)
                {
                    // The counter only advances while it is below Count - 1, so the final entry of
                    // the body collection is never posted. With three rows, rows 1 and 2 are
                    // posted as RNo 1 and 2 and the third is skipped.
                    if (_rNo < _bodyDataSource.Count - 1)
                    {
                        _rNo++;
                        // The assessable value goes to the row's contra account in the first
                        // amount slot, with the row's own AssValInCC as its converted value
                        // instead of one computed from the exchange rate.
                        if (bodyData.AssVal != 0)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, bodyData.ContraAccount.Id, bodyData.AssVal, default(decimal), bodyData.LineInfo, 0, bodyData.AssValInCC, 0);
                        }
                        // Each tax amount posts to its own tax account when that id is greater
                        // than zero and falls back to the row's contra account when it is zero or
                        // negative. The same pattern repeats for Cess, EdCess and SHEdCess below.
                        if (bodyData.ST != 0)
                        {
                            long _accountId = 0;
                            if (bodyData.STAccountId > 0)
                            {
                                _accountId = bodyData.STAccountId;
                            }
                            else
                            {
                                _accountId = bodyData.ContraAccount.Id;
                            }
                            // The converted value is the tax times the header exchange rate, so ST
                            // 18 at rate 1.5 posts 27 in the first converted slot.
                            decimal _cc = bodyData.ST * _headerData.ExchangeRate;
                            new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _accountId, bodyData.ST, default(decimal), bodyData.LineInfo, 0, _cc, 0);
                        }
                        if (bodyData.Cess != 0)
                        {
                            long _accountId = 0;
                            if (bodyData.CessAccountId > 0)
                            {
                                _accountId = bodyData.CessAccountId;
                            }
                            else
                            {
                                _accountId = bodyData.ContraAccount.Id;
                            }
                            decimal _cc = bodyData.Cess * _headerData.ExchangeRate;
                            new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _accountId, bodyData.Cess, default(decimal), bodyData.LineInfo, 0, _cc, 0);
                        }
                        if (bodyData.EdCess != 0)
                        {
                            long _accountId = 0;
                            if (bodyData.EdCessAccountId > 0)
                            {
                                _accountId = bodyData.EdCessAccountId;
                            }
                            else
                            {
                                _accountId = bodyData.ContraAccount.Id;
                            }
                            decimal _cc = bodyData.EdCess * _headerData.ExchangeRate;
                            new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _accountId, bodyData.EdCess, default(decimal), bodyData.LineInfo, 0, _cc, 0);
                        }
                        if (bodyData.SHEdCess != 0)
                        {
                            long _accountId = 0;
                            if (bodyData.SHEdCessAccountId > 0)
                            {
                                _accountId = bodyData.SHEdCessAccountId;
                            }
                            else
                            {
                                _accountId = bodyData.ContraAccount.Id;
                            }
                            decimal _cc = bodyData.SHEdCess * _headerData.ExchangeRate;
                            new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _accountId, bodyData.SHEdCess, default(decimal), bodyData.LineInfo, 0, _cc, 0);
                        }
                        // At most one of VAT and CST is posted per row: when both are nonzero,
                        // only VAT is used and CST is ignored.
                        if (bodyData.VAT != 0 || bodyData.CST != 0)
                        {
                            decimal _amount = 0;
                            decimal _cc = 0;
                            long _accountId = 0;
                            if (bodyData.VAT != 0)
                            {
                                if (bodyData.VATAccountId > 0)
                                {
                                    _accountId = bodyData.VATAccountId;
                                }
                                else
                                {
                                    _accountId = bodyData.ContraAccount.Id;
                                }
                                _amount = bodyData.VAT;
                                _cc = bodyData.VAT * _headerData.ExchangeRate;
                            }
                            else
                            {
                                if (bodyData.CSTAccountId > 0)
                                {
                                    _accountId = bodyData.CSTAccountId;
                                }
                                else
                                {
                                    _accountId = bodyData.ContraAccount.Id;
                                }
                                _amount = bodyData.CST;
                                _cc = bodyData.CST * _headerData.ExchangeRate;
                            }

                            new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _accountId, _amount, default(decimal), bodyData.LineInfo, 0, _cc, 0);
                        }
                        // WHT is posted in the second amount slot, the side opposite the row's
                        // other amounts, and uses the row's stored WHTInCC rather than a value
                        // computed here.
                        if (bodyData.WHT != 0)
                        {
                            long _accountId = 0;
                            if (bodyData.SHEdCessAccountId > 0)
                            {
                                _accountId = bodyData.SHEdCessAccountId;
                            }
                            else
                            {
                                _accountId = bodyData.ContraAccount.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _accountId, default(decimal), bodyData.WHT, bodyData.LineInfo, 0, default(decimal), bodyData.WHTInCC);
                        }
                    }
                }

                // Footer amounts are posted with row number 0 and an empty line-info string, which
                // sets them apart from body rows. Bill discount goes to the header contra account
                // in the second amount slot.
                if (_footerData.BillDisc != 0)
                {
                    decimal _cc = _footerData.BillDisc * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.ContraAccount.Id, default(decimal), _footerData.BillDisc, string.Empty, 0, default(decimal), _cc);
                }

                // TCS posts to the header's TCS account in the first amount slot, with its value
                // converted at the header exchange rate.
                if (_footerData.TCSAmount != 0)
                {
                    decimal _cc = _footerData.TCSAmount * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.TCSAccount.Id, _footerData.TCSAmount, default(decimal), string.Empty, 0, _cc, 0);
                }

                // A negative round-off goes into the second slot as its absolute value, and a
                // positive one goes into the first slot. For example, Roundoff -0.40 at rate 2
                // posts 0.40 in the second slot with a converted value of 0.80.
                if (_footerData.Roundoff != 0)
                {
                    decimal _rndOffDr = 0;
                    decimal _rndOffCr = 0;
                    decimal _rndOffDrCC = 0;
                    decimal _rndOffCrCc = 0;
                    if (_footerData.Roundoff < 0)
                    {
                        _rndOffDr = Math.Abs(_footerData.Roundoff);
                        _rndOffDrCC = Math.Abs(_rndOffDr * _headerData.ExchangeRate);
                    }
                    else
                    {
                        _rndOffCr = _footerData.Roundoff;
                        _rndOffCrCc = Math.Abs(_rndOffCr * _headerData.ExchangeRate);
                    }
                    // The round-off account comes from the session's general settings: when
                    // DoNotPostToSaleAccount is 1, it is the configured sales round-off account;
                    // otherwise it is the header contra account.
                    long _roundoffAccountId = 0;
                    GeneralSettingsRoundoffSettingsData roundoffdata = TalleTor.Constants.LoginUserSession._getGeneralSettingsData;
                    if (roundoffdata.DoNotPostToSaleAccount == 1)
                    {
                        _roundoffAccountId = roundoffdata.SalesRoundoffAccount.BaseData.Id;
                    }
                    else
                    {
                        _roundoffAccountId = _headerData.ContraAccount.Id;
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _roundoffAccountId, _rndOffCr, _rndOffDr, string.Empty, 0, _rndOffCrCc, _rndOffDrCC);
                }

                // Redeem value is posted only when it is positive, not merely nonzero, against the
                // header loyalty account in the second slot.
                if (_footerData.RedimValue > 0)
                {
                    decimal _cc = _footerData.RedimValue * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.LoyalityAccount.Id, default(decimal), _footerData.RedimValue, string.Empty, 0, default(decimal), _cc);
                }

                // The charges grid is walked when either footer total is nonzero. The row number
                // is incremented before the check, so the last grid entry is skipped in the same
                // way as body rows.
                if (_footerData.Charges != 0 || _footerData.Deductions != 0)
                {
                    int _rn = 0;
                    foreach (ChargesDeductionData chData in _chargesDeductionDataSource)
                    {
                        _rn++;
                        if (_rn < _chargesDeductionDataSource.Count)
                        {
                            // Each nonzero tax on a charge row posts to its own tax account, or to
                            // the charge row's account when that tax account id is not greater
                            // than zero.
                            if (chData.VAT != 0)
                            {
                                long _taxAcc = 0;
                                if (chData.VATAccountId > 0)
                                {
                                    _taxAcc = chData.VATAccountId;
                                }
                                else
                                {
                                    _taxAcc = chData.Account.Id;
                                }
                                // The trailing 1 marks the record as coming from the
                                // charges/deductions grid, as opposed to 0 for body lines and 2
                                // for payments. The tax amount times the header exchange rate is
                                // its company-currency value.
                                new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rn, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _taxAcc, chData.VAT, default(decimal), chData.LineInfo, 1, chData.VAT * _headerData.ExchangeRate, default(decimal));
                            }
                            if (chData.ST != 0)
                            {
                                long _taxAcc = 0;
                                if (chData.STAccountId > 0)
                                {
                                    _taxAcc = chData.STAccountId;
                                }
                                else
                                {
                                    _taxAcc = chData.Account.Id;
                                }
                                new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rn, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _taxAcc, chData.ST, default(decimal), chData.LineInfo, 1, chData.ST * _headerData.ExchangeRate, default(decimal));
                            }
                            if (chData.Cess != 0)
                            {
                                long _taxAcc = 0;
                                if (chData.CessAccountId > 0)
                                {
                                    _taxAcc = chData.CessAccountId;
                                }
                                else
                                {
                                    _taxAcc = chData.Account.Id;
                                }
                                new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rn, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _taxAcc, chData.Cess, default(decimal), chData.LineInfo, 1, chData.Cess * _headerData.ExchangeRate, default(decimal));
                            }
                            if (chData.CST != 0)
                            {
                                long _taxAcc = 0;
                                if (chData.CSTAccountId > 0)
                                {
                                    _taxAcc = chData.CSTAccountId;
                                }
                                else
                                {
                                    _taxAcc = chData.Account.Id;
                                }
                                new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rn, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _taxAcc, chData.CST, default(decimal), chData.LineInfo, 1, chData.CST * _headerData.ExchangeRate, default(decimal));
                            }
                            // The charge row itself is always posted for every included row, even
                            // if both its charges and deductions are zero. Charges go in the first
                            // slot and deductions in the second, each with its stored converted
                            // value.
                            new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rn, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, chData.Account.Id, chData.Charges, chData.Deductions, chData.LineInfo, 1, chData.ChargesInCC, chData.DeductionsInCC);
                        }
                    }
                }
                // Payment rows post their account in the second amount slot with source marker 2,
                // numbered from 1 and skipping the last collection entry.
                if (_footerData.Payments != 0)
                {
                    int _rn = 0;
                    foreach (PaymentsData payData in _paymentsDataSource)
                    {
                        _rn++;
                        if (_rn < _paymentsDataSource.Count)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(_Xele, _menuItemId, _transId, _rn, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, payData.Account.Id, default(decimal), payData.Amount, payData.LineInfo, 2, default(decimal), payData.AmountInCC);
                        }
                    }
                }
            }

            #endregion

            return _Xele;
        }

        /// <summary>
        /// Builds a single "PendingData" record carrying the footer bill value, so the bill can be
        /// tracked as pending under the given pending type. The row number is always 1, and the
        /// item and to-branch ids are always 0.
        /// </summary>
        public XElement GetPendingDataXElementForAuthorization(LandevelEnums.PendingType pendingType)
        {
            XElement _Xele = new XElement("Pending");

            long _pendingIdForAuth = 0;

            // When the footer has no pending id yet (0), the shared _pendingId field is
            // incremented and used, so each such call consumes a new id. Otherwise the footer's
            // existing id is reused and the field is left unchanged.
            if (_footerData.FooterPendingIdForAuth == 0)
            {
                _pendingId++;
                _pendingIdForAuth = _pendingId;
            }
            else
            {
                _pendingIdForAuth = _footerData.FooterPendingIdForAuth;
            }

            XElement _XeleChild = new XElement("PendingData",
            new XAttribute("PendingId", _pendingIdForAuth),
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("RNo", 1),
            new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
            new XAttribute("PendingBranchId", _headerData.Branch.Id),
            new XAttribute("PendingBaseId", _headerData.Party.Id),
            new XAttribute("PendingItemId", 0),
            new XAttribute("PendingValue", _footerData.BillValue),
            new XAttribute("PendingToBranchId", 0)
            );
            _Xele.Add(_XeleChild);

            return _Xele;
        }

        /// <summary>
        /// Wraps one setoff of the given amount against pendingId under the supplied transId, which
        /// may differ from this voucher's _transId.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForAuthorization(long transId, long pendingId, decimal amount)
        {
            XElement _Xele = new XElement("PendingSetoff");

            // Zero or negative amounts produce an empty "PendingSetoff" element with no child.
            if (amount > 0)
            {
                XElement _XeleChild = new XElement("PendingSetoffData",
                new XAttribute("PendingId", pendingId),
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", transId),
                new XAttribute("RNo", 1),
                new XAttribute("PendingSetoffValue", amount)
                );
                _Xele.Add(_XeleChild);
            }

            return _Xele;
        }

        /// <summary>
        /// Emits a stock-ledger record per body row, keyed by the header branch, location and
        /// storage bin. The quantity is QtyInBase plus FreeQty, so free units also move stock, and
        /// the value is the row's assessable value.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement _Xele = new XElement("StockLedger");

            int _rNo = 0;
            foreach (AccountingSalesBodyData bodyData in _bodyDataSource)
            {
                // The last body entry is skipped, as in the ledger method.
                if (_rNo < _bodyDataSource.Count - 1)
                {
                    _rNo++;
                    // Rows whose PendingTypeId is Order produce no stock-ledger record, but they
                    // still use up a row number. With rows [Order, normal], only RNo 2 is emitted.
                    if (bodyData.PendingTypeId != Convert.ToInt32(LandevelEnums.PendingType.Order))
                    {
                        XElement _XeleStkLedger = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, bodyData.Product.Id, 0, 0, (bodyData.QtyInBase + bodyData.FreeQty), bodyData.AssVal, bodyData.Size.Id, bodyData.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        _Xele.Add(_XeleStkLedger);
                    }
                }
            }
            return _Xele;
        }

        /// <summary>
        /// Emits a stock-valuation record for every body row except the last, choosing the value
        /// formula by whether the row's PendingTypeId is Order. Values are converted at the header
        /// exchange rate, and the header currency and rate are recorded with them.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForOutput()
        {
            XElement _Xele = new XElement("StockValuation");

            int _rNo = 0;
            foreach (AccountingSalesBodyData bodyData in _bodyDataSource)
            {
                if (_rNo < _bodyDataSource.Count - 1)
                {
                    _rNo++;
                    if (bodyData.PendingTypeId == Convert.ToInt32(LandevelEnums.PendingType.Order))
                    {
                        // For Order rows, the valued amount is the per-quantity difference times
                        // Qty, not QtyInBase, and the quantity slot stays 0. For example,
                        // AssValPerQty 10, PAVPQty 7 and Qty 4 give 12, which is 18 at rate 1.5.
                        decimal avgPerQty = bodyData.AssValPerQty - bodyData.PAVPQty;
                        decimal _avgVal = avgPerQty * bodyData.Qty;

                        XElement _XeleStkValuation = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsString, _headerData.StorageBin.Id, bodyData.Product.Id, 0, 0, 0, 0, _avgVal, (_avgVal * _headerData.ExchangeRate), _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        _Xele.Add(_XeleStkValuation);
                    }
                    else
                    {
                        // Other rows record QtyInBase plus FreeQty as the quantity with AssVal as
                        // the value, so 5 base units, 1 free unit and AssVal 100 at rate 2 give
                        // quantity 6, value 100 and converted value 200.
                        XElement _XeleStkValuation = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsString, _headerData.StorageBin.Id, bodyData.Product.Id, 0, 0, 0, (bodyData.QtyInBase + bodyData.FreeQty), bodyData.AssVal, (bodyData.AssVal * _headerData.ExchangeRate), _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        _Xele.Add(_XeleStkValuation);
                    }
                }
            }

            return _Xele;
        }

        /// <summary>
        /// Copies the footer totals into one "SummaryData" record. BED, AddlVAT and TDS are always
        /// 0.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement _Xele = new XElement("Summary");

            // The EdCess attribute holds EdCess plus Cess, the SHEdCess attribute carries the
            // footer WHT total, and OtherCosts carries TotalBillDisc.
            XElement _XeleChild = new XElement("SummaryData",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("Qty", _footerData.Qty),
            new XAttribute("QtyInBase", _footerData.QtyInBase),
            new XAttribute("Gross", _footerData.Gross),
            new XAttribute("Disc", _footerData.Disc),
            new XAttribute("AddlDisc", _footerData.AddlDisc),
            new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
            new XAttribute("AssVal", _footerData.AssVal),
            new XAttribute("ServiceTax", _footerData.ST),
            new XAttribute("BED", 0),
            new XAttribute("EdCess", _footerData.EdCess + _footerData.Cess),
            new XAttribute("SHEdCess", _footerData.WHT),
            new XAttribute("CST", _footerData.CST),
            new XAttribute("VAT", _footerData.VAT),
            new XAttribute("AddlVAT", 0),
            new XAttribute("Net", _footerData.Net),
            new XAttribute("Charges", _footerData.Charges),
            new XAttribute("Deductions", _footerData.Deductions),
            new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
            new XAttribute("Roundoff", _footerData.Roundoff),
            new XAttribute("BillValue", _footerData.BillValue),
            new XAttribute("Adjusted", _footerData.Adjusted),
            new XAttribute("Payment", _footerData.Payments),
            new XAttribute("Balance", _footerData.Balance),
            new XAttribute("BillDiscRate", _footerData.BillDiscRate),
            new XAttribute("BillDisc", _footerData.BillDisc),
            new XAttribute("TDS", 0),
            new XAttribute("OtherCosts", _footerData.TotalBillDisc)
            );
            _Xele.Add(_XeleChild);

            return _Xele;
        }

        /// <summary>
        /// Produces one "CollectionData" record in which only the customer name, mobile number,
        /// loyalty account and redeem value come from the voucher. Every account id and amount is
        /// 0, every text field is empty, and the date of birth is the session default date.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement _Xele = new XElement("Collection");

            XElement _XeleChild = new XElement("CollectionData",
            new XAttribute("MenuItemId", _menuItemId),
            new XAttribute("TransId", _transId),
            new XAttribute("CashAccountId", 0),
            new XAttribute("CardAccountId", 0),
            new XAttribute("VATAccountId", 0),
            new XAttribute("RoundoffAccountId", 0),
            new XAttribute("Cash", 0),
            new XAttribute("Card", 0),
            new XAttribute("Roundoff", 0),
            new XAttribute("AfterRoundoff", 0),
            new XAttribute("BillDiscount", 0),
            new XAttribute("BillValue", 0),
            new XAttribute("Refund", 0),
            new XAttribute("Customer", _headerData.Customer),
            new XAttribute("MobileNo", _headerData.MobileNo),
            new XAttribute("Email", string.Empty),
            new XAttribute("DOB", LoginUserSession._defaultDate),
            new XAttribute("Remarks", string.Empty),
            new XAttribute("BillNo", string.Empty),
            new XAttribute("InstrumentNo", string.Empty),
            new XAttribute("InstrumentDetails", string.Empty),
            new XAttribute("CreditVoucherAmount", 0),
            new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
            new XAttribute("RedimValue", _footerData.RedimValue),
            new XAttribute("ExchangeAmount", 0),
            new XAttribute("CouponsAmount", 0),
            new XAttribute("CouponAccId", 0)
            );
            _Xele.Add(_XeleChild);

            return _Xele;
        }

        /// <summary>
        /// Builds the "Accounts" element with one record per payment row, each against the header
        /// party and division and using the payment's executive and instrument details. It uses the
        /// shared vdh helper rather than a new VoucherDataHelper.
        /// </summary>
        public XElement GetPaymentsDataXElement()
        {
            XElement _Xele = new XElement("Accounts");
            int _rNo = 0;

            foreach (PaymentsData payData in _paymentsDataSource)
            {
                // The final entry of the payments collection is skipped, and rows are numbered
                // from 1.
                if (_rNo < _paymentsDataSource.Count - 1)
                {
                    _rNo++;

                    // The payment amount is passed twice, both as the first amount and in the
                    // later total position, with every other amount set to zero and AmountInCC as
                    // the converted value.
                    XElement _XeleChild = vdh.GetAccountsDataXElement(_menuItemId, _transId, _rNo,
                        _headerData.Party.Id, payData.Account.Id, payData.Amount, decimal.Zero,
                        decimal.Zero, decimal.Zero, decimal.Zero, payData.Amount, payData.Executive.Id,
                        0, _headerData.Division.Id, 0, 0, 0, 0, 0, 0, 0, 0,
                        payData.LineInfo, string.Empty, decimal.Zero, payData.InstrumentType,
                        payData.InstrumentNo, payData.InstrumentDate, payData.InstrumentDetails,
                        0, 0, payData.AmountInCC, 0, decimal.Zero);

                    _Xele.Add(_XeleChild);
                }
            }

            return _Xele;
        }

        /// <summary>
        /// Lists the bills this voucher adjusts, one "BillsAdjusmentData" record per
        /// bills-adjustment row that carries an adjustment.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement _Xele = new XElement("BillsAdjusment");
            int _rNo = 0;

            foreach (BillsAdjustmentsData payData in _billsAdjustmentsDataSource)
            {
                // Only rows with a positive Adjustments value are written. Unlike the body-based
                // methods, the last entry is not skipped here.
                if (payData.Adjustments > 0)
                {
                    // The row number counts only written rows, so numbering has no gaps: with
                    // adjustments [0, 50, 20], the written rows get RNo 1 and 2.
                    _rNo++;

                    XElement _XeleChild =
                        new XElement("BillsAdjusmentData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", _rNo),
                            new XAttribute("PendingSetoffValue", payData.Adjustments),
                            new XAttribute("PendingId", payData.PendingId),
                            new XAttribute("Date", payData.Date),
                            new XAttribute("VoucherNo", payData.VoucherNo),
                            new XAttribute("AgainstTransId", payData.AgainstTransId),
                            new XAttribute("PendingRaised", payData.PendingRaised),
                            new XAttribute("Balance", payData.Balance),
                            new XAttribute("AmountAdjust", payData.Adjustments),
                            new XAttribute("TabId", 0));
                    _Xele.Add(_XeleChild);
                }
            }

            return _Xele;
        }

        /// <summary>
        /// Records each body row's tax account ids so they can be stored alongside the row,
        /// skipping the last body entry.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement _Xele = new XElement("BodyTaxAccounts");

            int _rNo = 0;
            foreach (AccountingSalesBodyData bodyData in _bodyDataSource)
            {
                _rNo++;
                if (_rNo < _bodyDataSource.Count)
                {
                    long _EdCessAccountId = 0;
                    // For Service Tax and VAT rows, the EdCessAccountId attribute takes the row's
                    // CessAccountId; for every other tax type, it takes EdCessAccountId.
                    if (bodyData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.ServiceTax)) || bodyData.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.Vat)))
                        _EdCessAccountId = bodyData.CessAccountId;
                    else
                        _EdCessAccountId = bodyData.EdCessAccountId;

                    XElement _XeleChild = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", _rNo),
                        new XAttribute("VATAccountId", bodyData.VATAccountId),
                        new XAttribute("CSTAccountId", bodyData.CSTAccountId),
                        new XAttribute("STAccountId", bodyData.STAccountId),
                        new XAttribute("BEDAccountId", bodyData.BEDAccountId),
                        new XAttribute("EdCessAccountId", _EdCessAccountId),
                        new XAttribute("SHEdCessAccountId", bodyData.SHEdCessAccountId));
                    _Xele.Add(_XeleChild);
                }
            }

            return _Xele;
        }

        /// <summary>
        /// Stores up to three attachment paths as paths relative to the application folder; the
        /// photo attributes are always written empty.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement _Xele = new XElement("VoucherDocuments");
            // When all three paths are null or empty, the method returns an empty
            // "VoucherDocuments" element with no child.
            if (!(string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) && string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2) && string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3)))
            {
                // Each nonempty path is cut by the length of
                // AppDomain.CurrentDomain.BaseDirectory, which assumes the path starts with that
                // folder. For example, base "C:\App\" (7 characters) and path "C:\App\Docs\a.pdf"
                // give "Docs\a.pdf".
                string currentFolderPath = AppDomain.CurrentDomain.BaseDirectory;
                string _path1 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    // string.Remove throws ArgumentOutOfRangeException when the path is shorter
                    // than the base directory. A path outside the folder but long enough is cut
                    // blindly by character count.
                    _path1 = _documentAttachmentsData.DocumentPath1.Remove(0, currentFolderPath.Length);
                }
                string _path2 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    _path2 = _documentAttachmentsData.DocumentPath2.Remove(0, currentFolderPath.Length);
                }
                string _path3 = string.Empty;
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    _path3 = _documentAttachmentsData.DocumentPath3.Remove(0, currentFolderPath.Length);
                }
                XElement _XeleChild = new XElement("VoucherDocumentsData",
                                    new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),
                                    new XAttribute("DocumentPath1", _path1),
                                    new XAttribute("DocumentPhoto1", string.Empty),
                                    new XAttribute("DocumentPath2", _path2),
                                    new XAttribute("DocumentPhoto2", string.Empty),
                                    new XAttribute("DocumentPath3", _path3),
                                    new XAttribute("DocumentPhoto3", string.Empty));
                _Xele.Add(_XeleChild);

            }
            return _Xele;
        }
    }
}
