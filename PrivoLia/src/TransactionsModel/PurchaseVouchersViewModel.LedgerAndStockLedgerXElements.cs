/*
 * Builds the XML fragments for a purchase voucher and a purchase return: ledger postings, the tax
 * accounts chosen on each body row, stock ledger movements and stock valuation entries. Every
 * method reads the shared view-model state (_bodyDataSource, _headerData, _footerData and the
 * charges, import cost and payment collections) and returns a new root XElement. Ledger rows are
 * built through VoucherDataHelper.AddLedgerDataXElement, and amounts in the company currency are
 * the voucher amount times the header exchange rate. Most loops leave out the last item of their
 * collection. The purchase-return ledger method also rewrites _headerData.RoundoffAccount, so
 * calling it changes what the purchase ledger method reads afterwards.
 */
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {


        /// <summary>
        /// Builds the "Ledger" element for a purchase. Each body row posts its assessable value and
        /// each nonzero tax, then the footer adds bill discount, TCS and round-off, followed by the
        /// charges, import cost and payment lines. The root is passed as the first argument of
        /// every AddLedgerDataXElement call and is returned at the end. The tab argument is 0 for
        /// body and footer entries, 1 for charges and import costs, and 2 for payments.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement documentElement_FusilTransaction = new XElement("Ledger");

            // i counts only rows that passed the guard, so the Count - 1 test admits the first
            // Count - 1 rows. With three rows, rows 0 and 1 are posted (i becomes 1, then 2) and
            // row 2 fails 2 < 2.
            int i = 0;

            foreach (PurchaseVouchersBodyData _bodyData in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;
                    // A zero assessable value posts nothing, but the row's taxes below are still
                    // checked. Body amounts go in the second amount argument, with their converted
                    // value in the last argument. The footer discount, TCS and payment entries use
                    // the first amount argument, so the two groups land on opposite sides.
                    if (_bodyData.AssVal != 0)
                    {
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, _bodyData.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _bodyData.ContraAccount.Id, 0, _bodyData.AssVal, _bodyData.LineInfo, 0, 0, _bodyData.AssValInCC);
                    }

                    //Taxes
                    
                    //ST
                    if (_bodyData.ST != 0)
                    {
                        // Each tax posts to its own account when the row carries a positive id for
                        // it. A zero or negative id falls back to the row's contra account, so the
                        // tax is then booked to the same account as the assessable value.
                        long STAccountId = 0;
                        if (_bodyData.STAccountId > 0)
                        {
                            STAccountId = _bodyData.STAccountId;
                        }
                        else
                        {
                            STAccountId = _bodyData.ContraAccount.Id;
                        }

                        // The company-currency amount is the tax times the header rate: ST of 18
                        // at an ExchangeRate of 2 gives 36. A rate of 0 makes every converted
                        // amount 0 while the voucher amount is still posted.
                        decimal STInCC = _bodyData.ST * _headerData.ExchangeRate;

                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, _bodyData.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, STAccountId, 0, _bodyData.ST, _bodyData.LineInfo, 0, 0, STInCC);
                    }
                    
                    //Excise
                    if (_bodyData.BED != 0)
                    {
                        // Excise follows the same fallback and conversion as ST, with BEDAccountId
                        // as its own account.
                        long BEDAccountId = 0;
                        if (_bodyData.BEDAccountId > 0)
                        {
                            BEDAccountId = _bodyData.BEDAccountId;
                        }
                        else
                        {
                            BEDAccountId = _bodyData.ContraAccount.Id;
                        }

                        decimal BEDInCC = _bodyData.BED * _headerData.ExchangeRate;
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, _bodyData.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, BEDAccountId, 0, _bodyData.BED, _bodyData.LineInfo, 0, 0, BEDInCC);
                    }

                    // Cess, EdCess and SHEdCess each repeat this pattern with their own account
                    // id, and each falls back to the contra account.
                    if (_bodyData.Cess != 0)
                    {
                        long CessAccountId = 0;
                        if (_bodyData.CessAccountId > 0)
                        {
                            CessAccountId = _bodyData.CessAccountId;
                        }
                        else
                        {
                            CessAccountId = _bodyData.ContraAccount.Id;
                        }

                        decimal CessInCC = _bodyData.Cess * _headerData.ExchangeRate;
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, _bodyData.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, CessAccountId, 0, _bodyData.Cess, _bodyData.LineInfo, 0, 0, CessInCC);
                    }

                    //Cess
                    if (_bodyData.EdCess != 0)
                    {
                        long EdCessAccountId = 0;
                        if (_bodyData.EdCessAccountId > 0)
                        {
                            EdCessAccountId = _bodyData.EdCessAccountId;
                        }
                        else
                        {
                            EdCessAccountId = _bodyData.ContraAccount.Id;
                        }

                        decimal EdCessInCC = _bodyData.EdCess * _headerData.ExchangeRate;
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, _bodyData.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, EdCessAccountId, 0, _bodyData.EdCess, _bodyData.LineInfo, 0, 0, EdCessInCC);
                    }

                    //Excise
                    if (_bodyData.SHEdCess != 0)
                    {
                        long SHEdCessAccountId = 0;
                        if (_bodyData.SHEdCessAccountId > 0)
                        {
                            SHEdCessAccountId = _bodyData.SHEdCessAccountId;
                        }
                        else
                        {
                            SHEdCessAccountId = _bodyData.ContraAccount.Id;
                        }

                        decimal SHEdCessInCC = _bodyData.SHEdCess * _headerData.ExchangeRate;
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, _bodyData.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, SHEdCessAccountId, 0, _bodyData.SHEdCess, _bodyData.LineInfo, 0, 0, SHEdCessInCC);
                    }

                    // VAT and CST share one ledger entry. When VAT is nonzero only VAT is posted,
                    // and CST is posted only when VAT is zero. A row with VAT 5 and CST 3
                    // therefore yields a single entry of 5 on the VAT account.
                    if (_bodyData.VAT != 0 || _bodyData.CST != 0)
                    {
                        decimal TaxValue = 0;
                        decimal TaxValueInCC = 0;

                        // The outer condition guarantees that one of the two branches runs, so
                        // TaxAccountId is always assigned before the call.
                        long TaxAccountId = 0;

                        if (_bodyData.VAT != 0)
                        {
                            if (_bodyData.VATAccountId > 0)
                                TaxAccountId = _bodyData.VATAccountId;
                            else
                                TaxAccountId = _bodyData.ContraAccount.Id;

                            TaxValue = _bodyData.VAT;
                            TaxValueInCC = _bodyData.VAT * this._headerData.ExchangeRate;
                        }

                        else if (_bodyData.CST != 0)
                        {
                            if (_bodyData.CSTAccountId > 0)
                                TaxAccountId = _bodyData.CSTAccountId;
                            else
                                TaxAccountId = _bodyData.ContraAccount.Id;

                            TaxValue = _bodyData.CST;
                            TaxValueInCC = _bodyData.CST * _headerData.ExchangeRate;
                        }

                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, _bodyData.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, TaxAccountId, 0, TaxValue, _bodyData.LineInfo, 0, 0, TaxValueInCC);
                    }                    
                }
            }

            // Footer entries carry row number 0 and an empty line info, and they use the header's
            // accounts. Each is posted at most once per voucher, after all body rows.
            if (_footerData.BillDisc != 0)
            {
                // A BillDisc of 10 at a rate of 2 posts 10 in the first amount argument and 20 as
                // its converted amount, on the opposite side to the body amounts.
                decimal BillDiscInCC = _footerData.BillDisc * _headerData.ExchangeRate;

                (new VoucherDataHelper()).AddLedgerDataXElement(
                        documentElement_FusilTransaction, this._menuItemId, this._transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.ContraAccount.Id, _footerData.BillDisc, 0, string.Empty, 0, BillDiscInCC, 0);
            }

            // TCS posts to the header's TCS account, on the same side as the bill discount.
            if (_footerData.TCSAmount != 0)
            {
                decimal TCSAmountInCC = _footerData.TCSAmount * _headerData.ExchangeRate;

                (new VoucherDataHelper()).AddLedgerDataXElement(
                        documentElement_FusilTransaction, this._menuItemId, this._transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.TCSAccount.Id, _footerData.TCSAmount, 0, string.Empty, 0, TCSAmountInCC, 0);
            }

            // The round-off side follows its sign. A negative value such as -0.40 is made positive
            // and passed in the first amount argument (Credit). A positive value such as 0.30 goes
            // in the second argument (Debit). The other side stays 0 in both cases.
            if (_footerData.Roundoff != 0)
            {
                decimal Credit = 0;
                decimal Debit = 0;

                decimal CreditInCC = 0;
                decimal DebitInCC = 0;

                if (_footerData.Roundoff < 0)               //Debit
                {
                    Credit = Math.Abs(_footerData.Roundoff);
                    // Math.Abs keeps the converted amount non-negative whatever the sign of the
                    // product.
                    CreditInCC = Math.Abs((Credit * _headerData.ExchangeRate));
                }
                else                                        //Credit
                {
                    Debit = _footerData.Roundoff;
                    DebitInCC = Math.Abs((Debit * _headerData.ExchangeRate));
                }


                (new VoucherDataHelper()).AddLedgerDataXElement(
                        documentElement_FusilTransaction, this._menuItemId, this._transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id, Credit, Debit, string.Empty, 0, CreditInCC, DebitInCC);
            }

            // The charges loop runs only when the footer total for charges or for deductions is
            // nonzero. Rows are not otherwise filtered, so a row whose amounts are all zero still
            // gets its account entry at the end.
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                // i1 is incremented before the test, so it is a 1-based position used as the row
                // number, and the item where i1 equals Count is skipped. With four items, items 1
                // to 3 are posted.
                int i1 = 0;
                foreach (ChargesDeductionData _chargesDataCDdata in this._chargesDeductionDataSource)
                {
                    i1++;
                    if (i1 < this._chargesDeductionDataSource.Count)
                    {
                        //GST
                        #region GST
                        //ST
                        if (_chargesDataCDdata.VAT != 0)
                        {
                            long VATAccountID = 0;
                            if (_chargesDataCDdata.VATAccountId > 0)
                            {
                                VATAccountID = _chargesDataCDdata.VATAccountId;
                            }
                            else
                            {
                                VATAccountID = _chargesDataCDdata.Account.Id;
                            }

                            (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, VATAccountID, 0, _chargesDataCDdata.VAT, _chargesDataCDdata.LineInfo, 1, 0, _chargesDataCDdata.VAT * _headerData.ExchangeRate);
                        }

                        // ST, Cess and CST below repeat the VAT pattern. Each is posted
                        // independently, so a charge can carry all four taxes at once.
                        if (_chargesDataCDdata.ST != 0)
                        {
                            long STAccountId = 0;
                            if (_chargesDataCDdata.STAccountId > 0)
                            {
                                STAccountId = _chargesDataCDdata.STAccountId;
                            }
                            else
                            {
                                STAccountId = _chargesDataCDdata.Account.Id;
                            }

                            (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, STAccountId, 0, _chargesDataCDdata.ST, _chargesDataCDdata.LineInfo, 1, 0, _chargesDataCDdata.ST * _headerData.ExchangeRate);
                        }
                        #endregion

                        //cess igst sgst
                        #region Cess_IGST_SGST

                        if (_chargesDataCDdata.Cess != 0)
                        {
                            long CessAccountID = 0;

                            if (_chargesDataCDdata.CessAccountId > 0)
                            {
                                CessAccountID = _chargesDataCDdata.CessAccountId;
                            }
                            else
                            {
                                CessAccountID = _chargesDataCDdata.Account.Id;
                            }

                            (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, CessAccountID, 0, _chargesDataCDdata.Cess, _chargesDataCDdata.LineInfo, 1, 0, _chargesDataCDdata.Cess * _headerData.ExchangeRate);
                        }

                        if (_chargesDataCDdata.CST != 0)
                        {
                            long CSTAccountID = 0;

                            if (_chargesDataCDdata.CSTAccountId > 0)
                            {
                                CSTAccountID = _chargesDataCDdata.CSTAccountId;
                            }
                            else
                            {
                                CSTAccountID = _chargesDataCDdata.Account.Id;
                            }

                            (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, CSTAccountID, 0, _chargesDataCDdata.CST, _chargesDataCDdata.LineInfo, 1, 0, _chargesDataCDdata.CST * _headerData.ExchangeRate);
                        }


                        #endregion

                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _chargesDataCDdata.Account.Id, _chargesDataCDdata.Deductions, _chargesDataCDdata.Charges, _chargesDataCDdata.LineInfo, 1, _chargesDataCDdata.DeductionsInCC, _chargesDataCDdata.ChargesInCC);
                    }

                }
            }

            // Each import cost row passes its own Account in the party position and its
            // ContraAccount as the ledger account, instead of the voucher's party. The Amount goes
            // in the second argument with the stored AmountInCC and tab 1.
            if (_footerData.ICValue != 0)
            {
                // As with charges, i2 is a 1-based row number, and the last import cost item is
                // not posted.
                int i2 = 0;
                foreach (ImportCostData _importCostData in this._importCostsDataSource)
                {
                    i2++;
                    if (i2 < this._importCostsDataSource.Count)
                    {
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i2, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _importCostData.Account.Id, _importCostData.ContraAccount.Id, 0, _importCostData.Amount, string.Empty, 1, 0, _importCostData.AmountInCC);
                    }

                }
            }

            // Payments post their amount in the first argument with tab 2 and the stored
            // AmountInCC. The final item in the collection is left out, as in the other footer
            // loops.
            if (_footerData.Payments != 0)
            {
                int i3 = 0;
                foreach (PaymentsData _paymentsData in this._paymentsDataSource)
                {
                    i3++;
                    if (i3 < this._paymentsDataSource.Count)
                    {
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i3, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _paymentsData.Account.Id, _paymentsData.Amount, 0, _paymentsData.LineInfo, 2, _paymentsData.AmountInCC, 0);
                    }
                }
            }                        

            return documentElement_FusilTransaction;
        }

        /// <summary>
        /// Builds the "Ledger" element for a purchase return. It posts the body assessable value
        /// and ST, EdCess, SHEdCess, Cess and VAT or CST, then round-off, charges and payments.
        /// Amounts are moved to the first amount argument, the reverse of the purchase method.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForPurchaseReturns()
        {
            XElement documentElement_FusilTransaction = new XElement("Ledger");

            int i = 0;

            foreach (PurchaseVouchersBodyData _bodyData in _bodyDataSource)
            {
                // Rows with a Qty of 0 or less are skipped without counting, so the Count - 1 cap
                // applies to posted rows, not to positions. With three rows of Qty 0, 5 and 5, the
                // first row is skipped and both others are posted, including the last row.
                if (i < _bodyDataSource.Count - 1 && _bodyData.Qty > 0)
                {
                    // i is both the counter and the row number passed to the helper. Posted rows
                    // are numbered 1, 2, 3 with no gaps for skipped rows, rather than using the
                    // row's RNo.
                    i++;

                    // Return amounts and their converted values sit in the first amount argument
                    // and the first converted argument.
                    if (_bodyData.AssVal != 0)
                    {
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, this._headerData.Party.Id, _bodyData.ContraAccount.Id, _bodyData.AssVal, 0, _bodyData.LineInfo, 0, _bodyData.AssValInCC, 0);
                    }

                    //Taxes

                    //ST
                    if (_bodyData.ST != 0)
                    {
                        // The tax account choice matches the purchase method: a positive
                        // tax-specific id, otherwise the row's contra account.
                        long STAccountId = 0;
                        if (_bodyData.STAccountId > 0)
                        {
                            STAccountId = _bodyData.STAccountId;
                        }
                        else
                        {
                            STAccountId = _bodyData.ContraAccount.Id;
                        }

                        decimal STInCC = _bodyData.ST * _headerData.ExchangeRate;

                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, STAccountId, _bodyData.ST, 0, _bodyData.LineInfo, 0, STInCC, 0);
                    }

                    //Cess
                    if (_bodyData.EdCess != 0)
                    {
                        long EdCessAccountId = 0;
                        if (_bodyData.EdCessAccountId > 0)
                        {
                            EdCessAccountId = _bodyData.EdCessAccountId;
                        }
                        else
                        {
                            EdCessAccountId = _bodyData.ContraAccount.Id;
                        }

                        decimal EdCessInCC = _bodyData.EdCess * _headerData.ExchangeRate;
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, EdCessAccountId, _bodyData.EdCess, 0, _bodyData.LineInfo, 0, EdCessInCC, 0);
                    }

                    //SHEdCess
                    if (_bodyData.SHEdCess != 0)
                    {
                        long SHEdCessAccountId = 0;
                        if (_bodyData.SHEdCessAccountId > 0)
                        {
                            SHEdCessAccountId = _bodyData.SHEdCessAccountId;
                        }
                        else
                        {
                            SHEdCessAccountId = _bodyData.ContraAccount.Id;
                        }

                        decimal SHEdCessInCC = _bodyData.SHEdCess * _headerData.ExchangeRate;
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, SHEdCessAccountId, _bodyData.SHEdCess, 0, _bodyData.LineInfo, 0, SHEdCessInCC, 0);
                    }

                    if (_bodyData.Cess != 0)
                    {
                        long CessAccountId = 0;
                        if (_bodyData.CessAccountId > 0)
                        {
                            CessAccountId = _bodyData.CessAccountId;
                        }
                        else
                        {
                            CessAccountId = _bodyData.ContraAccount.Id;
                        }

                        decimal CessInCC = _bodyData.Cess * _headerData.ExchangeRate;
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, CessAccountId, _bodyData.Cess, 0, _bodyData.LineInfo, 0, CessInCC, 0);
                    }

                    //VAT
                    if (_bodyData.VAT != 0 || _bodyData.CST != 0)
                    {
                        decimal TaxValue = 0;
                        decimal TaxValueInCC = 0;

                        long TaxAccountId = 0;
                        // As in the purchase method, VAT takes precedence and CST is posted only
                        // when VAT is zero.
                        if (_bodyData.VAT != 0)
                        {
                            if (_bodyData.VATAccountId > 0)
                                TaxAccountId = _bodyData.VATAccountId;
                            else
                                TaxAccountId = _bodyData.ContraAccount.Id;

                            TaxValue = _bodyData.VAT;
                            TaxValueInCC = _bodyData.VAT * this._headerData.ExchangeRate;
                        }

                        else if (_bodyData.CST != 0)
                        {
                            if (_bodyData.CSTAccountId > 0)
                                TaxAccountId = _bodyData.CSTAccountId;
                            else
                                TaxAccountId = _bodyData.ContraAccount.Id;

                            TaxValue = _bodyData.CST;
                            TaxValueInCC = _bodyData.CST * _headerData.ExchangeRate;
                        }

                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, TaxAccountId, TaxValue, 0, _bodyData.LineInfo, 0, TaxValueInCC, 0);
                    }
                }
            }

            // The sign handling matches the purchase method, but Debit is passed first and Credit
            // second, so each sign lands on the opposite side. A Roundoff of 0.30 goes in the
            // first amount argument, and -0.40 goes in the second as 0.40. This entry uses row
            // number 1.
            if (_footerData.Roundoff != 0)
            {
                decimal Credit = 0;
                decimal Debit = 0;

                decimal CreditInCC = 0;
                decimal DebitInCC = 0;

                if (_footerData.Roundoff < 0)
                {
                    Credit = Math.Abs(_footerData.Roundoff);
                    CreditInCC = Math.Abs((Credit * _headerData.ExchangeRate));
                }
                else
                {
                    Debit = _footerData.Roundoff;
                    DebitInCC = Math.Abs((Debit * _headerData.ExchangeRate));
                }

                // The round-off account comes from the logged-in session's general settings and is
                // written back into _headerData.RoundoffAccount. That choice therefore stays on
                // the header after this method returns. A DoNotPostToPurchaseAccount value of 1
                // selects the configured purchase round-off account, and any other value uses the
                // header's contra account.
                GeneralSettingsRoundoffSettingsData generalSettingsData = LoginUserSession._getGeneralSettingsData;
                if (generalSettingsData.DoNotPostToPurchaseAccount == 1)
                    _headerData.RoundoffAccount = generalSettingsData.PurchaseRoundoffAccount.BaseData;
                else
                    _headerData.RoundoffAccount = _headerData.ContraAccount;

                (new VoucherDataHelper()).AddLedgerDataXElement(
                        documentElement_FusilTransaction, this._menuItemId, this._transId, 1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id, Debit, Credit, string.Empty, 0, DebitInCC, CreditInCC);
            }

            // The charges loop keeps the purchase structure: 1-based i1, the last item skipped and
            // the fallback to the charge's Account. The amounts move to the first argument, and
            // the final line passes Charges first and Deductions second.
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                int i1 = 0;
                foreach (ChargesDeductionData _chargesDataCDdata in this._chargesDeductionDataSource)
                {
                    i1++;
                    if (i1 < this._chargesDeductionDataSource.Count)
                    {
                        #region GST
                        //GST
                        //ST
                        if (_chargesDataCDdata.VAT != 0)
                        {
                            long VATAccountID = 0;
                            if (_chargesDataCDdata.VATAccountId > 0)
                            {
                                VATAccountID = _chargesDataCDdata.VATAccountId;
                            }
                            else
                            {
                                VATAccountID = _chargesDataCDdata.Account.Id;
                            }

                            (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, VATAccountID, _chargesDataCDdata.VAT, 0, _chargesDataCDdata.LineInfo, 1, _chargesDataCDdata.VAT * _headerData.ExchangeRate, 0);
                        }

                        if (_chargesDataCDdata.ST != 0)
                        {
                            long STAccountId = 0;
                            if (_chargesDataCDdata.STAccountId > 0)
                            {
                                STAccountId = _chargesDataCDdata.STAccountId;
                            }
                            else
                            {
                                STAccountId = _chargesDataCDdata.Account.Id;
                            }

                            (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, STAccountId, _chargesDataCDdata.ST, 0, _chargesDataCDdata.LineInfo, 1, _chargesDataCDdata.ST * _headerData.ExchangeRate, 0);
                        }
                        #endregion

                        #region Cess_IGST_SGST

                        if (_chargesDataCDdata.Cess != 0)
                        {
                            long CessAccountID = 0;

                            if (_chargesDataCDdata.CessAccountId > 0)
                            {
                                CessAccountID = _chargesDataCDdata.CessAccountId;
                            }
                            else
                            {
                                CessAccountID = _chargesDataCDdata.Account.Id;
                            }

                            (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, CessAccountID, _chargesDataCDdata.Cess, 0, _chargesDataCDdata.LineInfo, 1, _chargesDataCDdata.Cess * _headerData.ExchangeRate, 0);
                        }

                        if (_chargesDataCDdata.CST != 0)
                        {
                            long CSTAccountID = 0;

                            if (_chargesDataCDdata.CSTAccountId > 0)
                            {
                                CSTAccountID = _chargesDataCDdata.CSTAccountId;
                            }
                            else
                            {
                                CSTAccountID = _chargesDataCDdata.Account.Id;
                            }

                            (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, CSTAccountID, _chargesDataCDdata.CST, 0, _chargesDataCDdata.LineInfo, 1, _chargesDataCDdata.CST * _headerData.ExchangeRate, 0);
                        }


                        #endregion
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i1, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, _chargesDataCDdata.Account.Id, _chargesDataCDdata.Charges, _chargesDataCDdata.Deductions, _chargesDataCDdata.LineInfo, 1, _chargesDataCDdata.ChargesInCC, _chargesDataCDdata.DeductionsInCC);
                    }
                }
            }

            // Payments here post their amount in the second argument, with AmountInCC last. This
            // is opposite to the purchase method, and the last item is still skipped.
            if (_footerData.Payments != 0)
            {
                int i3 = 0;
                foreach (PaymentsData _paymentsData in this._paymentsDataSource)
                {
                    i3++;
                    if (i3 < this._paymentsDataSource.Count)
                    {
                        (new VoucherDataHelper()).AddLedgerDataXElement(documentElement_FusilTransaction, this._menuItemId, this._transId, i3, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _paymentsData.Account.Id, 0, _paymentsData.Amount, _paymentsData.LineInfo, 2, 0, _paymentsData.AmountInCC);
                    }
                }
            }

            return documentElement_FusilTransaction;
        }

        /// <summary>
        /// Builds one "BodyTaxAccountsData" element per body row, recording the tax account ids
        /// held on the row. There is no contra-account fallback here, so ids of 0 are written as
        /// they are.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            //Tax Account Purpose
            XElement bTax_FusilTransaction = new XElement("BodyTaxAccounts");

            int i = 0;

            foreach (PurchaseVouchersBodyData _bodyData in _bodyDataSource)
            {
                // i is incremented before the check, so the first Count - 1 rows are written.
                // Unlike the return ledger, RNo comes from the row itself.
                i++;
                if (i < _bodyDataSource.Count)
                {
                    long CessAccount = 0;
                    // The attribute named EdCessAccountId takes the row's CessAccountId when its
                    // tax type equals TaxCreditForSales or TaxCreditForSalesRt, and
                    // EdCessAccountId otherwise. taxTypeId is compared with the enum's int value
                    // through Equals.
                    if (_bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.TaxCreditForSales)) || _bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.TaxCreditForSalesRt)))
                        CessAccount = _bodyData.CessAccountId;
                    else
                        CessAccount = _bodyData.EdCessAccountId;
                    

                    XElement documentElement_FusilTransaction = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", _bodyData.RNo),
                        new XAttribute("VATAccountId", _bodyData.VATAccountId),                        
                        new XAttribute("CSTAccountId", _bodyData.CSTAccountId),                        
                        new XAttribute("STAccountId", _bodyData.STAccountId),   
                        new XAttribute("BEDAccountId", _bodyData.BEDAccountId),
                        new XAttribute("EdCessAccountId", CessAccount),     
                        new XAttribute("SHEdCessAccountId", _bodyData.SHEdCessAccountId)
                    );

                    bTax_FusilTransaction.Add(documentElement_FusilTransaction);
                }
            }

            return bTax_FusilTransaction;
        }

        /// <summary>
        /// Builds "StockLedger" for an incoming purchase through the local
        /// GetStockLedgerDataXElement, so non-inventory products add an empty placeholder element.
        /// The quantity is QtyInBase plus FreeQty, so 10 + 2 = 12, valued at AssVal.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput(bool editMode)
        {
            XElement documentElement_FusilTransaction = new XElement("StockLedger");

            int i = 0;

            foreach (PurchaseVouchersBodyData _bodyData in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;

                    #region OrderCancelled
                    // A row linked to an order with a positive PendingId first gets an output
                    // movement of its full quantity and AssVal from the header's transit bin. Both
                    // that entry and the input below carry the row's RNo.
                    if (_bodyData.PendingTypeId == (int)PendingType.Order && _bodyData.PendingId>0)
                    {
                        XElement nn_FusilStockLedger = GetStockLedgerDataXElement(_menuItemId, _transId, _bodyData.RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, _bodyData.Product.Id, 0, 0, _bodyData.QtyInBase + _bodyData.FreeQty, _bodyData.AssVal, _bodyData.Size.Id, _bodyData.Color.Id, _headerData.TransitBin.Id, 0, string.Empty, 0);
                        documentElement_FusilTransaction.Add(nn_FusilStockLedger);
                    }
                    #endregion OrderCancelled

                    // GateEntryNV rows get no movement here. An order row gets an output from
                    // transit plus this input into the storage bin.
                    if (_bodyData.PendingTypeId != (int)PendingType.GateEntryNV)
                    {
                        XElement nn_FusilStockLedger = GetStockLedgerDataXElement(_menuItemId, _transId, _bodyData.RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, _bodyData.Product.Id, _bodyData.QtyInBase + _bodyData.FreeQty, _bodyData.AssVal, 0, 0, _bodyData.Size.Id, _bodyData.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        documentElement_FusilTransaction.Add(nn_FusilStockLedger);
                    }
                }
            }

            return documentElement_FusilTransaction;

        }

        /// <summary>
        /// Creates one stock ledger entry. ListHelper classifies the product once per call, and
        /// only a result of 0 produces a full "StockLedgerData" element. Any other result returns
        /// an empty "NonInventoryData" element, which callers add to their root like any other
        /// entry.
        /// </summary>
        public XElement GetStockLedgerDataXElement(int menuItemId, long transId, int rno, string dateAsString, long branchId, long locationId, long productId, decimal inputQty, decimal inputValue, decimal outputQty, decimal outputValue, long sizeId, long colorId, long bindId, long batchId, string serialNo, int TabId)
        {
            int IsInventoryOrNonInventory = (new ListHelper()).CheckProductIsInventoryOrNonInventory(productId);

            if (IsInventoryOrNonInventory == 0)
            {
                // The BatchId attribute is filled from the header's cost centre id, BinId from the
                // bindId argument, and TabId is written as given.
                XElement documentElement_FusilTransaction = new XElement("StockLedgerData",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", transId),
                    new XAttribute("RNo", rno),
                    new XAttribute("Date", dateAsString),
                    new XAttribute("BranchId", branchId),
                    new XAttribute("LocationId", locationId),
                    new XAttribute("ProductId", productId),
                    new XAttribute("InputQty", inputQty),
                    new XAttribute("InputValue", inputValue),
                    new XAttribute("OutputQty", outputQty),
                    new XAttribute("OutputValue", outputValue),
                    new XAttribute("SizeId", sizeId),
                    new XAttribute("ColorId", colorId),
                    new XAttribute("BinId", bindId),
                    new XAttribute("BatchId", this._headerData.CostCentre.Id),
                    new XAttribute("SerialNo", serialNo),
                    //For GateEntry
                    new XAttribute("TabId", TabId)
                );

                return documentElement_FusilTransaction;
            }
            else
            {
                XElement documentElement_FusilTransaction = new XElement("NonInventoryData");
                return documentElement_FusilTransaction;
            }
        }

        /// <summary>
        /// Builds "StockValuation" entries for each body row except the last. Each value is given
        /// both in the voucher currency and multiplied by the header exchange rate, together with
        /// the currency id and the rate.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            XElement documentElement_FusilTransaction = new XElement("StockValuation");

            int i = 0;

            decimal expensesAmount = 0;
            // Import costs are summed only when the collection exists and has more than one item.
            // With one item or none the total stays 0, so NLC is not used.
            if (_importCostsDataSource != null && _importCostsDataSource.Count > 1)
            {
                expensesAmount = this._importCostsDataSource.Sum(x => x.Amount);
            }

            foreach (PurchaseVouchersBodyData _bodyData in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i++;

                    decimal _value = 0;
                    // A positive import cost total switches the row value from AssVal to NLC, and
                    // a zero or negative total keeps AssVal.
                    if (expensesAmount > 0)
                    {
                        _value = _bodyData.NLC;
                    }
                    else
                    {
                        _value = _bodyData.AssVal;
                    }

                    #region OrderCancelled
                    // Order rows first get an entry from the transit bin for their full quantity
                    // at the row value. It is placed in the second group of quantity, value and
                    // converted-value arguments, while the first group is zero.
                    if (_bodyData.PendingTypeId == (int)PendingType.Order && _bodyData.PendingId>0)
                    {
                        XElement StockValuationDataXElement = (new VoucherDataHelper()).GetStockValuationDataXElement(this._menuItemId, this._transId, _bodyData.RNo, _headerData.DateAsString, this._headerData.TransitBin.Id, _bodyData.Product.Id, 0, 0, 0, _bodyData.QtyInBase + _bodyData.FreeQty, _value, _value * this._headerData.ExchangeRate, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                        documentElement_FusilTransaction.Add(StockValuationDataXElement);
                    }
                    #endregion OrderCancelled

                    // GateEntryNV rows value only the difference between AssValPerQty and PAVPQty
                    // across Qty, and pass FreeQty alone as the quantity. An AssValPerQty of 50, a
                    // PAVPQty of 40 and a Qty of 3 give 30. NLC replaces that value when import
                    // costs are present.
                    if (_bodyData.PendingTypeId == (int)PendingType.GateEntryNV)
                    {
                        decimal _value2 = (_bodyData.AssValPerQty - _bodyData.PAVPQty) * _bodyData.Qty;
                        if (expensesAmount > 0)
                        {
                            _value2 = _bodyData.NLC;
                        }

                        XElement StockValuationDataXElement = (new VoucherDataHelper()).GetStockValuationDataXElement(this._menuItemId, this._transId, _bodyData.RNo, _headerData.DateAsString, this._headerData.StorageBin.Id, _bodyData.Product.Id, _bodyData.FreeQty, _value2, _value2 * this._headerData.ExchangeRate, 0, 0, 0, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                        documentElement_FusilTransaction.Add(StockValuationDataXElement);
                    }
                    else
                    {
                        // All other rows get an entry in the first argument group: QtyInBase +
                        // FreeQty at the row value, into the storage bin.
                        XElement StockValuationDataXElement = (new VoucherDataHelper()).GetStockValuationDataXElement(this._menuItemId, this._transId, _bodyData.RNo, _headerData.DateAsString, this._headerData.StorageBin.Id, _bodyData.Product.Id, _bodyData.QtyInBase + _bodyData.FreeQty, _value, _value * this._headerData.ExchangeRate, 0, 0, 0, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                        documentElement_FusilTransaction.Add(StockValuationDataXElement);

                        // When LWC is positive, the first entry is replaced by an input entry
                        // with the value raised by LWC.
                        if (_bodyData.LWC > 0)
                        {
                            // Remove detaches the entry just added from the root, so only the
                            // raised entry remains. A value of 100 with an LWC of 5 at a rate of 2
                            // becomes 105 and 210.
                            StockValuationDataXElement.Remove();
                            StockValuationDataXElement = (new VoucherDataHelper()).GetStockValuationDataXElement(this._menuItemId, this._transId, _bodyData.RNo, _headerData.DateAsString, this._headerData.StorageBin.Id, _bodyData.Product.Id, _bodyData.QtyInBase + _bodyData.FreeQty, (_value + _bodyData.LWC), (_value + _bodyData.LWC) * this._headerData.ExchangeRate, 0, 0, 0, this._headerData.Currency.Id, this._headerData.ExchangeRate, 0);
                            documentElement_FusilTransaction.Add(StockValuationDataXElement);
                        }
                    }
                }
            }
            return documentElement_FusilTransaction;
        }

        /// <summary>
        /// This parameterless overload builds "StockLedger" through
        /// VoucherDataHelper.GetStockLedgerDataXElement rather than the local method. It values
        /// rows at Gross instead of AssVal and numbers them by position i. It writes no order
        /// output movement, and GateEntryNV rows are still left out.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement documentElement_FusilTransaction = new XElement("StockLedger");

            int i = 0;

            foreach (PurchaseVouchersBodyData _bodyData in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    // i runs 1 to Count - 1 over the admitted rows and doubles as the row number
                    // passed to the helper.
                    i++;

                    if (_bodyData.PendingTypeId != (int)PendingType.GateEntryNV)
                    {
                        XElement nn_FusilStockLedger = (new VoucherDataHelper()).GetStockLedgerDataXElement(this._menuItemId, this._transId, i, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Location.Id, _bodyData.Product.Id, _bodyData.QtyInBase + _bodyData.FreeQty, _bodyData.Gross, 0, 0, _bodyData.Size.Id, _bodyData.Color.Id, this._headerData.StorageBin.Id, 0, string.Empty, 0);
                        documentElement_FusilTransaction.Add(nn_FusilStockLedger);
                    }
                }
            }

            return documentElement_FusilTransaction;
        }
    }
}
