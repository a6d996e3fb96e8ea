/*
 * Turns the body rows, footer totals, charges/deductions list and payments list of a medicine
 * returns voucher into XML posting fragments, using the fields this partial class shares:
 * _bodyDataSource, _headerData, _footerData, _chargesDeductionDataSource, _paymentsDataSource,
 * _menuItemId and _transId. Two ledger builders emit assessable value, tax, roundoff, charges,
 * payment and cash-return entries. The other methods emit per-row tax account ids, stock ledger
 * rows and stock valuation rows. Each method builds a fresh root, walks its collection, adds one
 * child per qualifying row through VoucherDataHelper or XAttribute and returns the root, so the
 * methods don't depend on call order. Every walk is bounded by its collection's Count, and most of
 * them skip rows whose Qty is not above zero.
 */
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        // FOR HOSPITAL MANAGEMENT
        #region GET LEDGER DATA FOR SALES RETURNS
        public XElement GetLedgerDataXElementRowWiseForSalesReturnsForAT()
        {
            // Builds a root named Ledger. When AT is enabled and isAT is false, the root comes
            // back empty. Otherwise the order is body entries, then roundoff, charges/deductions,
            // payments and the cash return, all added to this one root.
            XElement xmlLedger = new XElement(
                                   new XElement("Ledger"));
            // The row number is shared by every entry of one item row. It rises only for rows with
            // Qty above zero, so the third item row posted carries RNo 3 on all its tax lines,
            // however many zero-quantity rows came before it.
            int _rNo = 0;
            // ATValid is true when the user option turns AT off, or when AT is on and this
            // voucher's isAT flag is set. Only the case of AT on with isAT false leaves it false.
            bool ATValid = false;
            if (!LoginUserOptions.EnableAT)
                ATValid = true;
            else
            {
                if (isAT)
                    ATValid = true;
            }

            if (ATValid)
            {
                foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
                {
                    // The bound compares the number of rows already numbered with Count - 1, so at
                    // most Count - 1 item rows post. With four rows all having Qty above zero,
                    // rows 1 to 3 post and the fourth is passed over.
                    if (_rNo < _bodyDataSource.Count - 1)
                    {
                        // A row with zero or negative Qty adds no entries and does not use up a
                        // row number.
                        if (_itemrow.Qty > 0)
                        {
                            _rNo += 1;
                            //ASS VALUE
                            if (_itemrow.AssVal != 0)
                            {
                                // The assessable value uses the row's stored AssValInCC rather
                                // than a value recomputed from the exchange rate, unlike the tax
                                // amounts below. Every body entry leaves the first amount slot at
                                // 0 and puts its amount in the second slot, with the converted
                                // value in the last argument.
                                new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _itemrow.ContraAccount.Id, 0, _itemrow.AssVal, _itemrow.LineInfo, 0, 0, _itemrow.AssValInCC);
                            }

                            //ST AMOUNT
                            if (_itemrow.ST != 0)
                            {
                                long _stAccountId = 0;
                                // An account id of zero or less counts as no dedicated ST account,
                                // so the amount is posted against the row's contra account
                                // instead.
                                if (_itemrow.STAccountId > 0)
                                    _stAccountId = _itemrow.STAccountId;
                                else
                                    _stAccountId = _itemrow.ContraAccount.Id;
                                // The converted amount is the base amount times the header
                                // exchange rate. For example, ST 18.00 at rate 1.5 gives 27.00.
                                decimal _stAmountInCC = _itemrow.ST * _headerData.ExchangeRate;


                                // Each tax component becomes its own element under the same RNo as
                                // the assessable value. One item row can therefore yield up to six
                                // elements: AssVal, ST, Cess, EdCess, SHEdCess and VAT/CST.
                                new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _stAccountId, 0, _itemrow.ST, _itemrow.LineInfo, 0, 0, _stAmountInCC);
                            }


                            //CESS AMOUNT
                            if (_itemrow.Cess != 0)
                            {
                                // Cess, EdCess and SHEdCess repeat the ST pattern with their own
                                // account ids and the contra-account fallback. Each is skipped
                                // only when its amount is exactly zero, so negative amounts still
                                // post.
                                long _cessAccountId = 0;
                                if (_itemrow.CessAccountId > 0)
                                    _cessAccountId = _itemrow.CessAccountId;
                                else
                                    _cessAccountId = _itemrow.ContraAccount.Id;
                                decimal _cessAmountInCC = _itemrow.Cess * _headerData.ExchangeRate;

                                new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _cessAccountId, 0, _itemrow.Cess, _itemrow.LineInfo, 0, 0, _cessAmountInCC);

                            }


                            //ED CESS AMOUNT
                            if (_itemrow.EdCess != 0)
                            {
                                long _edCessAccountId = 0;
                                if (_itemrow.EdCessAccountId > 0)
                                    _edCessAccountId = _itemrow.EdCessAccountId;
                                else
                                    _edCessAccountId = _itemrow.ContraAccount.Id;
                                decimal _EdCessAmountInCC = _itemrow.EdCess * _headerData.ExchangeRate;

                                new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _edCessAccountId, 0, _itemrow.EdCess, _itemrow.LineInfo, 0, 0, _EdCessAmountInCC);


                            }


                            //SH ED CESS AMOUNT
                            if (_itemrow.SHEdCess != 0)
                            {
                                long _shEdCessAccountId = 0;
                                if (_itemrow.SHEdCessAccountId > 0)
                                    _shEdCessAccountId = _itemrow.SHEdCessAccountId;
                                else
                                    _shEdCessAccountId = _itemrow.ContraAccount.Id;
                                decimal _shEdCessAmountInCC = _itemrow.SHEdCess * _headerData.ExchangeRate;

                                new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _shEdCessAccountId, 0, _itemrow.SHEdCess, _itemrow.LineInfo, 0, 0, _shEdCessAmountInCC);

                            }




                            //TAX AMOUNT
                            if (_itemrow.VAT != 0 || _itemrow.CST != 0)
                            {
                                // VAT and CST share a single entry. When VAT is nonzero it wins
                                // and any CST on the same row is not posted. For example, VAT 5
                                // with CST 2 posts one entry of 5 against the VAT account. CST is
                                // used only when VAT is zero.
                                decimal _taxAmount = 0;
                                decimal _taxAmountInCC = 0;
                                long _taxaccountId = 0;
                                if (_itemrow.VAT != 0)
                                {
                                    if (_itemrow.VATAccountId > 0)
                                        _taxaccountId = _itemrow.VATAccountId;
                                    else
                                        _taxaccountId = _itemrow.ContraAccount.Id;
                                    _taxAmount = _itemrow.VAT;
                                    _taxAmountInCC = _itemrow.VAT * _headerData.ExchangeRate;
                                }
                                else
                                {
                                    if (_itemrow.CSTAccountId > 0)
                                        _taxaccountId = _itemrow.CSTAccountId;
                                    else
                                        _taxaccountId = _itemrow.ContraAccount.Id;
                                    _taxAmount = _itemrow.CST;
                                    _taxAmountInCC = _itemrow.CST * _headerData.ExchangeRate;

                                }

                                // The chosen tax amount, account and converted amount are posted
                                // with the same slot layout as the other body entries.
                                new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _taxaccountId, 0, _taxAmount, _itemrow.LineInfo, 0, 0, _taxAmountInCC);
                            }

                        }
                    }
                }

                //ROUNDOFF
                if (_footerData.Roundoff != 0)
                {
                    // Roundoff is split by sign, so in each base/converted pair only one side ends
                    // up nonzero.
                    decimal _debit = 0;
                    decimal _credit = 0;

                    decimal _debitInCC = 0;
                    decimal _creditInCC = 0;

                    // Trace: Roundoff -0.40 at rate 2 sets _credit to 0.40 and _debitInCC to 0.80,
                    // which go into the first amount slot and its converted slot. Roundoff +0.40
                    // sets _debit to 0.40 and _creditInCC to 0.80, which go into the second pair.
                    // The local names cross over, but each converted value travels in the slot
                    // paired with its base amount.
                    if (_footerData.Roundoff < 0)//DEDUCTIONS
                    {
                        _credit = Math.Abs(_footerData.Roundoff);
                        _debitInCC = Math.Abs(_credit * _headerData.ExchangeRate);

                    }
                    else//CHARGES
                    {
                        _debit = _footerData.Roundoff;
                        _creditInCC = Math.Abs(_debit * _headerData.ExchangeRate);
                    }

                    long _accountId = 0;
                    GeneralSettingsRoundoffSettingsData _objGeneralSettingsData = LoginUserSession._getGeneralSettingsData;
                    // Settings are read from LoginUserSession on every call. A
                    // DoNotPostToSaleAccount value of exactly 1 sends roundoff to
                    // SalesRoundoffAccount; any other value sends it to the header's contra
                    // account.
                    if (_objGeneralSettingsData.DoNotPostToSaleAccount == 1)
                        _accountId = _objGeneralSettingsData.SalesRoundoffAccount.BaseData.Id;
                    else
                        _accountId = _headerData.ContraAccount.Id;
                    // Roundoff always uses row number 1 and empty line info, independent of the
                    // body numbering.
                    new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, 1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _accountId, _credit, _debit, "", 0, _debitInCC, _creditInCC);
                }



                //CHARAGES,DEDUCTIONS
                if (_footerData.Charges != 0 || _footerData.Deductions != 0)
                {
                    // The block runs when either footer total is nonzero, but individual entries
                    // are not checked, so an entry with zero charges and zero deductions still
                    // posts. Numbering restarts at 1 and counts every entry by position.
                    int _chargesRNo = 0;
                    foreach (ChargesDeductionData _item in _chargesDeductionDataSource)
                    {
                        _chargesRNo += 1;
                        // Incremented before the test, so with three entries numbers 1 and 2 post
                        // and number 3 is left out.
                        if (_chargesRNo < _chargesDeductionDataSource.Count)//Subtracting None Obj
                        {
                            // Deductions go in the first amount slot and Charges in the second,
                            // each with its stored InCC value rather than a recomputed one. The
                            // unexplained type argument here is 1.
                            new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _chargesRNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _item.Account.Id, _item.Deductions, _item.Charges, _item.LineInfo, 1, _item.DeductionsInCC, _item.ChargesInCC);

                        }
                    }
                }

                //PAYMENTS
                if (_footerData.Payments != 0)
                {
                    // Payments use the same positional numbering and last-entry exclusion, guarded
                    // by the footer Payments total. Each payment puts its Amount in the first slot
                    // and leaves the second slot zero.
                    int _paymentsRNo = 0;
                    foreach (PaymentsData _item in _paymentsDataSource)
                    {
                        _paymentsRNo += 1;
                        if (_paymentsRNo < _paymentsDataSource.Count)//Subtracting None Obj
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _paymentsRNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _item.Account.Id,  _item.Amount, 0, _item.LineInfo, 2, _item.AmountInCC, 0);

                        }
                    }
                }


                //AMOUNT RETURN
                if (_footerData.AmountReturn == 1)
                {
                    // The cash return posts only when AmountReturn is exactly 1. It covers the
                    // whole BillValue against the header cash account, converted at the header
                    // rate; for example, BillValue 250 at rate 1.2 gives 300.
                    decimal _amountInCC = (_footerData.BillValue * _headerData.ExchangeRate);
                    // This entry uses RNo 0 and passes DateAsString, whereas the other ledger
                    // entries in this method pass DateAsyyyyMMdd.
                    new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, _footerData.BillValue, 0, "", 1, _amountInCC, 0);

                }
            }
            // The returned root can have no children, either when AT blocks posting or when every
            // amount and total is zero.
            return xmlLedger;
        }

        /// <summary>
        /// Posts the same entries as the previous builder, with three differences. The Qty and
        /// count tests are merged into one condition. EdCess is posted before Cess, so element
        /// order differs. The chosen roundoff account is stored on _headerData.RoundoffAccount,
        /// which stays changed after the call.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSalesReturnsAgainstInvoiceForAT()
        {
            XElement xmlLedger = new XElement(new XElement("Ledger"));
            int _rNo = 0;
            bool ATValid = false;
            if (!LoginUserOptions.EnableAT)
                ATValid = true;
            else
            {
                if (isAT)
                    ATValid = true;
            }

            if (ATValid)
            {
                foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
                {
                    // Both tests must hold before _rNo moves, so the same Count - 1 cap on posted
                    // rows applies as in the nested form of the first builder.
                    if (_rNo < _bodyDataSource.Count - 1 && _itemrow.Qty > 0)
                    {
                        _rNo += 1;
                        //ASS VALUE
                        if (_itemrow.AssVal != 0)
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _itemrow.ContraAccount.Id, 0, _itemrow.AssVal, _itemrow.LineInfo, 0, 0, _itemrow.AssValInCC);
                        }


                        //ST AMOUNT
                        if (_itemrow.ST != 0)
                        {
                            long _stAccountId = 0;
                            if (_itemrow.STAccountId > 0)
                                _stAccountId = _itemrow.STAccountId;
                            else
                                _stAccountId = _itemrow.ContraAccount.Id;
                            decimal _stAmountInCC = _itemrow.ST * _headerData.ExchangeRate;


                            new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _stAccountId, 0, _itemrow.ST, _itemrow.LineInfo, 0, 0, _stAmountInCC);
                        }


                        //ED CESS AMOUNT
                        if (_itemrow.EdCess != 0)
                        {
                            // The local names run opposite to their content here: _cessAccountId
                            // holds the EdCess account and, in the next block, _edCessAccountId
                            // holds the Cess account. Each amount is still posted with its own
                            // account id or the contra fallback.
                            long _cessAccountId = 0;
                            if (_itemrow.EdCessAccountId > 0)
                                _cessAccountId = _itemrow.EdCessAccountId;
                            else
                                _cessAccountId = _itemrow.ContraAccount.Id;
                            decimal _cessAmountInCC = _itemrow.EdCess * _headerData.ExchangeRate;

                            new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _cessAccountId, 0, _itemrow.EdCess, _itemrow.LineInfo, 0, 0, _cessAmountInCC);

                        }


                        //CESS AMOUNT
                        if (_itemrow.Cess != 0)
                        {
                            long _edCessAccountId = 0;
                            if (_itemrow.CessAccountId > 0)
                                _edCessAccountId = _itemrow.CessAccountId;
                            else
                                _edCessAccountId = _itemrow.ContraAccount.Id;
                            decimal _EdCessAmountInCC = _itemrow.Cess * _headerData.ExchangeRate;

                            new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _edCessAccountId, 0, _itemrow.Cess, _itemrow.LineInfo, 0, 0, _EdCessAmountInCC);


                        }


                        //SH ED CESS AMOUNT
                        if (_itemrow.SHEdCess != 0)
                        {
                            long _shEdCessAccountId = 0;
                            if (_itemrow.SHEdCessAccountId > 0)
                                _shEdCessAccountId = _itemrow.SHEdCessAccountId;
                            else
                                _shEdCessAccountId = _itemrow.ContraAccount.Id;
                            decimal _shEdCessAmountInCC = _itemrow.SHEdCess * _headerData.ExchangeRate;

                            new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _shEdCessAccountId, 0, _itemrow.SHEdCess, _itemrow.LineInfo, 0, 0, _shEdCessAmountInCC);

                        }


                        //TAX AMOUNT
                        if (_itemrow.VAT != 0 || _itemrow.CST != 0)
                        {
                            decimal _taxAmount = 0;
                            decimal _taxAmountInCC = 0;
                            long _taxaccountId = 0;
                            if (_itemrow.VAT != 0)
                            {
                                if (_itemrow.VATAccountId > 0)
                                    _taxaccountId = _itemrow.VATAccountId;
                                else
                                    _taxaccountId = _itemrow.ContraAccount.Id;
                                _taxAmount = _itemrow.VAT;
                                _taxAmountInCC = _itemrow.VAT * _headerData.ExchangeRate;
                            }
                            else
                            {
                                if (_itemrow.CSTAccountId > 0)
                                    _taxaccountId = _itemrow.CSTAccountId;
                                else
                                    _taxaccountId = _itemrow.ContraAccount.Id;
                                _taxAmount = _itemrow.CST;
                                _taxAmountInCC = _itemrow.CST * _headerData.ExchangeRate;

                            }

                            new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _taxaccountId, 0, _taxAmount, _itemrow.LineInfo, 0, 0, _taxAmountInCC);
                        }


                    }
                }

                //ROUNDOFF
                if (_footerData.Roundoff != 0)
                {
                    decimal _debit = 0;
                    decimal _credit = 0;

                    decimal _debitInCC = 0;
                    decimal _creditInCC = 0;

                    if (_footerData.Roundoff < 0)//DEDUCTIONS
                    {
                        _credit = Math.Abs(_footerData.Roundoff);
                        _debitInCC = Math.Abs(_credit * _headerData.ExchangeRate);

                    }
                    else//CHARGES
                    {
                        _debit = _footerData.Roundoff;
                        _creditInCC = Math.Abs(_debit * _headerData.ExchangeRate);
                    }

                    // The chosen account is written into the header and its Id is read back for
                    // the posting. Any later reader of _headerData.RoundoffAccount sees this
                    // account once a nonzero roundoff has gone through here.
                    GeneralSettingsRoundoffSettingsData _objGeneralSettingsData = LoginUserSession._getGeneralSettingsData;
                    if (_objGeneralSettingsData.DoNotPostToSaleAccount == 1)
                        _headerData.RoundoffAccount = _objGeneralSettingsData.SalesRoundoffAccount.BaseData;
                    else
                        _headerData.RoundoffAccount = _headerData.ContraAccount;

                    new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, 1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id, _credit, _debit, "", 0, _debitInCC, _creditInCC);
                }



                //CHARAGES,DEDUCTIONS
                if (_footerData.Charges != 0 || _footerData.Deductions != 0)
                {
                    // Charges/deductions and payments follow the first builder exactly: positional
                    // numbering from 1 with the final entry left out.
                    int _chargesRNo = 0;
                    foreach (ChargesDeductionData _item in _chargesDeductionDataSource)
                    {
                        _chargesRNo += 1;
                        if (_chargesRNo < _chargesDeductionDataSource.Count)//Subtracting None Obj
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _chargesRNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _item.Account.Id, _item.Deductions, _item.Charges, _item.LineInfo, 1, _item.DeductionsInCC, _item.ChargesInCC);

                        }
                    }
                }

                //PAYMENTS
                if (_footerData.Payments != 0)
                {
                    int _paymentsRNo = 0;
                    foreach (PaymentsData _item in _paymentsDataSource)
                    {
                        _paymentsRNo += 1;
                        if (_paymentsRNo < _paymentsDataSource.Count)//Subtracting None Obj
                        {
                            new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, _paymentsRNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _item.Account.Id, _item.Amount, 0, _item.LineInfo, 2, _item.AmountInCC, 0);
                        }
                    }
                }


                //AMOUNT RETURN
                if (_footerData.AmountReturn == 1)
                {
                    // The cash return matches the first builder: it uses the whole BillValue, the
                    // header cash account, RNo 0 and DateAsString.
                    decimal _amountInCC = (_footerData.BillValue * _headerData.ExchangeRate);
                    new VoucherDataHelper().AddLedgerDataXElement(xmlLedger, _menuItemId, _transId, 0, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, _footerData.BillValue, 0, "", 1, _amountInCC, 0);
                }
            }

            return xmlLedger;
        }
        #endregion


        #region GET BODY TAX ACCOUNTS
        /// <summary>
        /// Emits tax account ids for each body row except the last. Rows are numbered by position,
        /// with no Qty or AT test, so RNo runs from 1 to Count - 1.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement _xmlData = new XElement(new XElement("BodyTaxAccounts"));
            int _rNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
            {
                _rNo += 1;
                if (_rNo < _bodyDataSource.Count)
                {
                    long _edCessAccountId = 0;
                    // For IGST and IGSTWITHTAX rows, the EdCessAccountId attribute carries the
                    // row's CessAccountId; for every other tax type it carries EdCessAccountId.
                    // The enum values are converted to int so they can be compared with taxTypeId.
                    if (_itemrow.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.IGST)) || _itemrow.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.IGSTWITHTAX)))
                        _edCessAccountId = _itemrow.CessAccountId;
                    else
                        _edCessAccountId = _itemrow.EdCessAccountId;

                    // Each element has MenuItemId, TransId and RNo, then six account id
                    // attributes. Ids of zero are written unchanged.
                    XElement _xeData = new XElement("BodyTaxAccountsData",
                                         new XAttribute("MenuItemId", _menuItemId),
                                         new XAttribute("TransId", _transId),
                                         new XAttribute("RNo", _rNo),
                                         new XAttribute("VATAccountId", _itemrow.VATAccountId),
                                         new XAttribute("CSTAccountId", _itemrow.CSTAccountId),
                                         new XAttribute("STAccountId", _itemrow.STAccountId),
                                         new XAttribute("BEDAccountId", _itemrow.BEDAccountId),
                                         new XAttribute("EdCessAccountId", _edCessAccountId),
                                         new XAttribute("SHEdCessAccountId", _itemrow.SHEdCessAccountId)
                                );
                    _xmlData.Add(_xeData);
                }
            }
            return _xmlData;
        }

        /// <summary>
        /// Counts only rows with Qty above zero, so for the rows it emits, the RNo values match
        /// those GetLedgerDataXElementRowWiseForSalesReturnsAgainstInvoiceForAT gives the same
        /// rows.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForSRAgainstInvoice()
        {
            XElement _xmlData = new XElement(new XElement("BodyTaxAccounts"));
            int _rNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
            {
                if (_itemrow.Qty > 0)
                {
                    _rNo += 1;
                    // The test comes after the increment. With Count 4 and every Qty above zero,
                    // the fourth row gets _rNo 4 and is left out.
                    if (_rNo < _bodyDataSource.Count)
                    {
                        long _edCessAccountId = 0;
                        if (_itemrow.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.IGST)) || _itemrow.taxTypeId.Equals(Convert.ToInt32(LandevelEnums.TaxType.IGSTWITHTAX)))
                            _edCessAccountId = _itemrow.CessAccountId;
                        else
                            _edCessAccountId = _itemrow.EdCessAccountId;

                        XElement _xeData = new XElement("BodyTaxAccountsData",
                                             new XAttribute("MenuItemId", _menuItemId),
                                             new XAttribute("TransId", _transId),
                                             new XAttribute("RNo", _rNo),
                                             new XAttribute("VATAccountId", _itemrow.VATAccountId),
                                             new XAttribute("CSTAccountId", _itemrow.CSTAccountId),
                                             new XAttribute("STAccountId", _itemrow.STAccountId),
                                             new XAttribute("BEDAccountId", _itemrow.BEDAccountId),
                                             new XAttribute("EdCessAccountId", _edCessAccountId),
                                             new XAttribute("SHEdCessAccountId", _itemrow.SHEdCessAccountId)
                                    );
                        _xmlData.Add(_xeData);
                    }
                }
            }
            return _xmlData;
        }
        #endregion


        #region GET STOCK LEDGER
        /// <summary>
        /// Rows are numbered by position and the last is skipped. The quantity is QtyInBase plus
        /// FreeQty and goes in the second quantity/value pair, the pair the Input methods leave at
        /// zero, posted at the header storage bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement _xmlStockLedger = new XElement(new XElement("StockLedger"));
            int _rNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
            {
                if (_rNo < _bodyDataSource.Count - 1)
                {
                    _rNo += 1;
                    // _rNo has already advanced, so rows marked NOSTOCKPOSTING leave gaps. Rows A,
                    // B (NOSTOCKPOSTING), C and a trailing row give elements with RNo 1 and 3
                    // only.
                    if (_itemrow.PendingTypeId != Convert.ToInt32(LandevelEnums.PendingType.NOSTOCKPOSTING))
                    {
                        // The value passed is AssVal alone, while the quantity includes FreeQty.
                        // QtyInBase 10, FreeQty 2 and AssVal 100 give a quantity of 12 valued at
                        // 100.
                        XElement _xmlrow = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, _itemrow.Product.Id, 0, 0, (_itemrow.QtyInBase + _itemrow.FreeQty), _itemrow.AssVal, _itemrow.Size.Id, _itemrow.Color.Id, _headerData.StorageBin.Id, 0, "", 0);
                        _xmlStockLedger.Add(_xmlrow);
                    }
                }
            }
            return _xmlStockLedger;
        }


        //FOR DELIVERIES
        public XElement GetStockValuationDataXElementRowWiseForOutputForDeliveriesMul()
        {
            // Each element is keyed by the row's own RNo property; the local _rNo only enforces
            // the Count - 1 bound. The quantity is QtyInBase plus FreeQty, the value is AssVal and
            // the converted value is AssVal times the exchange rate. The currency id and rate are
            // passed alongside.
            XElement _xmlStockValuation = new XElement(new XElement("StockValuation"));
            int _rNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
            {
                if (_rNo < _bodyDataSource.Count - 1)
                {
                    _rNo += 1;
                    if (_itemrow.PendingTypeId != Convert.ToInt32(LandevelEnums.PendingType.NOSTOCKPOSTING))
                    {
                        XElement _xmlrow = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, _itemrow.RNo, _headerData.DateAsString, _headerData.StorageBin.Id, _itemrow.Product.Id, 0, 0, 0, (_itemrow.QtyInBase + _itemrow.FreeQty), _itemrow.AssVal, (_itemrow.AssVal * _headerData.ExchangeRate), _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        _xmlStockValuation.Add(_xmlrow);
                    }
                }
            }
            return _xmlStockValuation;
        }

        /// <summary>
        /// Splits each row between two bins under the same RNo. AcceptedQty always goes to the
        /// storage bin, even when it is zero. RejectedQty goes to the rejected bin only when it is
        /// above zero. Both elements are passed the row's full AssVal.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutputForDeliveries()
        {
            XElement _xmlStockLedger = new XElement(new XElement("StockLedger"));
            int _rNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
            {
                if (_rNo < _bodyDataSource.Count - 1)
                {
                    _rNo += 1;
                    if (_itemrow.PendingTypeId != Convert.ToInt32(LandevelEnums.PendingType.NOSTOCKPOSTING))
                    {
                        XElement _xmlrow = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, _itemrow.Product.Id, 0, 0, _itemrow.AcceptedQty, _itemrow.AssVal, _itemrow.Size.Id, _itemrow.Color.Id, _headerData.StorageBin.Id, 0, "", 0);
                        _xmlStockLedger.Add(_xmlrow);

                        // A row with RejectedQty 3 therefore yields two StockLedger children
                        // sharing one RNo; a row with RejectedQty 0 yields one.
                        if (_itemrow.RejectedQty > 0)
                        {
                            XElement _xmlrow1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, _itemrow.Product.Id, 0, 0, _itemrow.RejectedQty, _itemrow.AssVal, _itemrow.Size.Id, _itemrow.Color.Id, _headerData.RejectedBin.Id, 0, "", 0);
                            _xmlStockLedger.Add(_xmlrow1);
                        }
                    }
                }
            }
            return _xmlStockLedger;
        }
        #endregion


        #region GET STOCK VALUATION
        //FOR DELIVERIES
        public XElement GetStockValuationDataXElementRowWiseForOutput()
        {
            // Uses the same accepted/rejected split and bins as the deliveries stock ledger,
            // numbered by position rather than by the row's RNo property. The converted value is
            // AssVal times the rate; AssVal 200 at rate 0.5 gives 100.
            XElement _xmlStockValuation = new XElement(new XElement("StockValuation"));
            int _rNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
            {
                if (_rNo < _bodyDataSource.Count - 1)
                {
                    _rNo += 1;
                    if (_itemrow.PendingTypeId != Convert.ToInt32(LandevelEnums.PendingType.NOSTOCKPOSTING))
                    {
                        XElement _xmlrow = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsString, _headerData.StorageBin.Id, _itemrow.Product.Id, 0, 0, 0, (_itemrow.AcceptedQty), _itemrow.AssVal, (_itemrow.AssVal * _headerData.ExchangeRate), _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        _xmlStockValuation.Add(_xmlrow);

                        if (_itemrow.RejectedQty > 0)
                        {
                            XElement _xmlrow1 = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsString, _headerData.RejectedBin.Id, _itemrow.Product.Id, 0, 0, 0, (_itemrow.RejectedQty), _itemrow.AssVal, (_itemrow.AssVal * _headerData.ExchangeRate), _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                            _xmlStockValuation.Add(_xmlrow1);
                        }
                    }
                }
            }
            return _xmlStockValuation;
        }

        //FOR INPUT
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            // Only rows with Qty above zero are numbered. QtyInBase and AssVal go in the first
            // quantity/value pair and the second pair is zero. NOSTOCKPOSTING is not checked, and
            // FreeQty is not added.
            XElement _xmlStockLedger = new XElement(new XElement("StockLedger"));
            int _rNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
            {
                if (_rNo < _bodyDataSource.Count - 1)
                {
                    if (_itemrow.Qty > 0)
                    {
                        _rNo += 1;
                        XElement _xmlrow = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, _itemrow.Product.Id, _itemrow.QtyInBase, _itemrow.AssVal, 0, 0, _itemrow.Size.Id, _itemrow.Color.Id, _headerData.StorageBin.Id, 0, "", 0);
                        _xmlStockLedger.Add(_xmlrow);
                    }
                }
            }
            return _xmlStockLedger;
        }
        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            // QtyInBase, AssVal and AssVal times the rate fill the first quantity/value/converted
            // triple and the second triple is zero, mirroring the output valuation methods.
            XElement _xmlStockValuation = new XElement(new XElement("StockValuation"));
            int _rNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
            {
                if (_rNo < _bodyDataSource.Count - 1)
                {
                    if (_itemrow.Qty > 0)
                    {
                        _rNo += 1;
                        XElement _xmlrow = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsString, _headerData.StorageBin.Id, _itemrow.Product.Id, _itemrow.QtyInBase, _itemrow.AssVal, (_itemrow.AssVal * _headerData.ExchangeRate), 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        _xmlStockValuation.Add(_xmlrow);
                    }
                }
            }
            return _xmlStockValuation;
        }
        #endregion


        #region GET STOCK LEDGER AND STOCK VALUTION FOR PROFORMA AND SALES
        public XElement GetStockLedgerDataXElementRowWiseForProformaSales()
        {
            // Numbers only rows with Qty above zero. QtyInBase and AssVal go in the second pair at
            // the storage bin; FreeQty is not added and NOSTOCKPOSTING is not checked.
            XElement _xmlStockLedger = new XElement(new XElement("StockLedger"));
            int _rNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
            {
                if (_rNo < _bodyDataSource.Count - 1)
                {
                    if (_itemrow.Qty > 0)
                    {
                        _rNo += 1;
                        XElement _xmlrow = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, _itemrow.Product.Id, 0, 0, _itemrow.QtyInBase, _itemrow.AssVal, _itemrow.Size.Id, _itemrow.Color.Id, _headerData.StorageBin.Id, 0, "", 0);
                        _xmlStockLedger.Add(_xmlrow);
                    }
                }
            }
            return _xmlStockLedger;
        }
        public XElement GetStockLedgerDataXElementRowWiseForReserveBin()
        {
            // Uses the same rows and numbering as the proforma/sales stock ledger, but puts the
            // quantity in the first pair at the header ReserveBin. Building both gives matching
            // RNo values with opposite slot placement across two bins.
            XElement _xmlStockLedger = new XElement(new XElement("StockLedger"));
            int _rNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
            {
                if (_rNo < _bodyDataSource.Count - 1)
                {
                    if (_itemrow.Qty > 0)
                    {
                        _rNo += 1;
                        XElement _xmlrow = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, _itemrow.Product.Id, _itemrow.QtyInBase, _itemrow.AssVal, 0, 0, _itemrow.Size.Id, _itemrow.Color.Id, _headerData.ReserveBin.Id, 0, "", 0);
                        _xmlStockLedger.Add(_xmlrow);
                    }
                }
            }
            return _xmlStockLedger;
        }

        public XElement GetStockValuationDataXElementRowWiseForProformaSales()
        {
            // Zeros fill the first triple. QtyInBase, AssVal and the converted value fill the
            // second, at the storage bin.
            XElement _xmlStockValuation = new XElement(new XElement("StockValuation"));
            int _rNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
            {
                if (_rNo < _bodyDataSource.Count - 1)
                {
                    if (_itemrow.Qty > 0)
                    {
                        _rNo += 1;
                        XElement _xmlrow = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsString, _headerData.StorageBin.Id, _itemrow.Product.Id, 0, 0, 0, _itemrow.QtyInBase, _itemrow.AssVal, (_itemrow.AssVal * _headerData.ExchangeRate), _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        _xmlStockValuation.Add(_xmlrow);
                    }
                }
            }
            return _xmlStockValuation;
        }
        public XElement GetStockValuationDataXElementRowWiseForReserveBin()
        {
            // The reserve bin counterpart puts QtyInBase, AssVal and the converted value in the
            // first triple at ReserveBin. Its RNo values match the proforma/sales valuation for
            // the same rows.
            XElement _xmlStockValuation = new XElement(new XElement("StockValuation"));
            int _rNo = 0;
            foreach (HSPMedicinesReturnsNewBodyData _itemrow in _bodyDataSource)
            {
                if (_rNo < _bodyDataSource.Count - 1)
                {
                    if (_itemrow.Qty > 0)
                    {
                        _rNo += 1;
                        XElement _xmlrow = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, _rNo, _headerData.DateAsString, _headerData.ReserveBin.Id, _itemrow.Product.Id, _itemrow.QtyInBase, _itemrow.AssVal, (_itemrow.AssVal * _headerData.ExchangeRate), 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        _xmlStockValuation.Add(_xmlrow);
                    }
                }
            }
            return _xmlStockValuation;
        }
        #endregion
    }
}
