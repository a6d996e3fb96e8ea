/*
 * Builds the XML fragments a medicines purchase voucher hands on for posting: ledger lines for a
 * purchase or a purchase return, per-row tax account ids, stock ledger movements and stock
 * valuation rows. Every method reads the view model's shared state (_bodyDataSource, _headerData,
 * _footerData, the charges, import cost and payment lists, _menuItemId and _transId) and returns a
 * new root element. Ledger lines go through VoucherDataHelper.AddLedgerDataXElement, and stock
 * rows come from VoucherDataHelper's stock element builders. The row loops leave out the last item
 * of each list, except the purchase-return body loop, which counts only the rows it emits. Only
 * the purchase-return ledger method changes shared state: it overwrites
 * _headerData.RoundoffAccount.
 */
#region Using Directives
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

#endregion

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        #region Main Data Sources

        #endregion

        #region Function To Get LedgerData XML & XElement

        #region Function to Get LedgerData XElement Row Wise

        /// <summary>
        /// Builds the purchase ledger in a fixed order: body rows (assessable value, then each
        /// nonzero tax), bill discount, round-off, charges and deductions with their taxes, import
        /// costs, and payments. Body rows pass data.RNo as the row number, while footer-list rows
        /// pass their 1-based position. The integer before the converted amounts is 0 for body and
        /// round-off lines, 1 for charge and import cost lines, and 2 for payment lines. Body
        /// amounts go in the second amount slot, mirrored by the purchase-return method.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement ledgerDataXElement = new XElement("Ledger");
            // j counts the rows processed so far and is compared before it is incremented. This
            // keeps the final entry of _bodyDataSource out of the ledger.
            int j = 0;
            //Purchase
            foreach (MedicinesPurchaseVouchersBodyData data in _bodyDataSource)
            {
                // With 4 body rows, j is 0, 1 and 2 at the first three rows and passes the test;
                // at the fourth row j is 3, which is not less than 3, so that row is skipped.
                if (j < _bodyDataSource.Count - 1)
                {
                    j = j + 1;

                    // The assessable value uses the row's stored AssValInCC for the converted
                    // amount, whereas the tax lines below compute theirs from the header exchange
                    // rate.
                    if (data.AssVal != 0m)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            data.ContraAccount.Id, 0m, data.AssVal, data.LineInfo, 0, 0m, data.AssValInCC);
                    }
                    // Each tax posts to its own account when that account id is positive and falls
                    // back to the row's contra account otherwise. A zero tax adds no line at all.
                    if (data.ST != 0m)
                    {
                        long accountId = 0;
                        if (data.STAccountId > 0)
                        {
                            accountId = data.STAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        // For example, ST of 100 at an exchange rate of 1.5 gives a converted
                        // amount of 150.
                        decimal stInCC = data.ST * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0m,
                            data.ST, data.LineInfo, 0, 0m, stInCC);
                    }
                    // BED follows the same account fallback and conversion as ST.
                    if (data.BED != 0m)
                    {
                        long accountId = 0;
                        if (data.BEDAccountId > 0)
                        {
                            accountId = data.BEDAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal bedInCC = data.BED * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0m,
                            data.BED, data.LineInfo, 0, 0m, bedInCC);
                    }
                    // Cess, EdCess and SHEdCess each post a separate line, so one body row can
                    // produce up to seven ledger lines.
                    if (data.Cess != 0m)
                    {
                        long accountId = 0;
                        if (data.CessAccountId > 0)
                        {
                            accountId = data.CessAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal cessInCC = data.Cess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0m,
                            data.Cess, data.LineInfo, 0, 0m, cessInCC);
                    }
                    if (data.EdCess != 0m)
                    {
                        long accountId = 0;
                        if (data.EdCessAccountId > 0)
                        {
                            accountId = data.EdCessAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal edCessInCC = data.EdCess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0m,
                            data.EdCess, data.LineInfo, 0, 0m, edCessInCC);
                    }
                    if (data.SHEdCess != 0m)
                    {
                        long accountId = 0;
                        if (data.SHEdCessAccountId > 0)
                        {
                            accountId = data.SHEdCessAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal shEdCessInCC = data.SHEdCess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0m,
                            data.SHEdCess, data.LineInfo, 0, 0m, shEdCessInCC);
                    }
                    // VAT and CST share a single line. If both are nonzero, only VAT is posted.
                    // For example, VAT 18 and CST 5 give one line of 18 on the VAT account, and
                    // the CST amount is not posted from this row.
                    if (data.VAT != 0m || data.CST != 0m)
                    {
                        decimal taxFig = 0;
                        decimal taxFigInCC = 0;
                        long accountId = 0;
                        if (data.VAT != 0m)
                        {
                            if (data.VATAccountId > 0)
                            {
                                accountId = data.VATAccountId;
                            }
                            else
                            {
                                accountId = data.ContraAccount.Id;
                            }

                            taxFig = data.VAT;
                            taxFigInCC = data.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (data.CSTAccountId > 0)
                            {
                                accountId = data.CSTAccountId;
                            }
                            else
                            {
                                accountId = data.ContraAccount.Id;
                            }
                            taxFig = data.CST;
                            taxFigInCC = data.CST * _headerData.ExchangeRate;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, accountId, 0m,
                            taxFig, data.LineInfo, 0, 0m, taxFigInCC);
                    }
                }
            }
            // The bill discount is posted once against the header's contra account, in the first
            // amount slot, with row number 0 and no line info.
            if (_footerData.BillDisc != 0m)
            {
                decimal billDiscInCC = _footerData.BillDisc * _headerData.ExchangeRate;
                new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _headerData.ContraAccount.Id,
                    _footerData.BillDisc, 0m, string.Empty, 0, billDiscInCC, 0m);
            }
            // Round-off is split by sign into the two amount slots, so only one slot is nonzero.
            // Both converted values are passed through Math.Abs so they stay non-negative.
            if (_footerData.Roundoff != 0m)
            {
                decimal negativeRoundoff = 0m;
                decimal positiveRoundoff = 0m;

                decimal negativeRoundoffInCC = 0m;
                decimal positiveRoundoffInCC = 0m;

                // A round-off of -0.40 at rate 2 becomes 0.40 in the first slot with 0.80
                // converted, while +0.40 lands in the second slot.
                if (_footerData.Roundoff < 0m)
                {
                    negativeRoundoff = System.Math.Abs(_footerData.Roundoff);
                    negativeRoundoffInCC = System.Math.Abs(negativeRoundoff * _headerData.ExchangeRate);
                }
                else
                {
                    positiveRoundoff = _footerData.Roundoff;
                    positiveRoundoffInCC = System.Math.Abs(positiveRoundoff * _headerData.ExchangeRate);
                }
                // The round-off line posts to _headerData.RoundoffAccount as it currently stands.
                // Calling the purchase-return method first would have replaced that account.
                new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                    _headerData.RoundoffAccount.Id, negativeRoundoff, positiveRoundoff, string.Empty, 0, negativeRoundoffInCC, positiveRoundoffInCC);
            }
            // The loop runs only when the footer's Charges or Deductions total is nonzero. If both
            // totals are zero, no charge rows are posted even if the list has entries.
            if (_footerData.Charges != 0m || _footerData.Deductions != 0m)
            {

                // c is incremented before the test and doubles as the 1-based row number. With 3
                // entries, c reaches 1 and 2 for the first two and 3 for the last, and 3 fails the
                // test.
                int c = 0;
                foreach (ChargesDeductionData ch in _chargesDeductionDataSource)
                {
                    c = c + 1;
                    if (c < _chargesDeductionDataSource.Count)
                    {
                        if (ch.VAT != 0m)
                        {
                            long accountId = 0;
                            if (ch.VATAccountId > 0)
                            {
                                accountId = ch.VATAccountId;
                            }
                            else
                            {
                                // Charge taxes fall back to the charge's own account rather than a
                                // contra account.
                                accountId = ch.Account.Id;
                            }
                            // Charge taxes pass the amount in the amount slot and the amount times
                            // the header exchange rate in the converted slot.
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, c, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                                accountId, 0m, ch.VAT, ch.LineInfo, 1, 0m, ch.VAT * _headerData.ExchangeRate);
                        }
                        if (ch.ST != 0m)
                        {
                            long accountId = 0;
                            if (ch.STAccountId > 0)
                            {
                                accountId = ch.STAccountId;
                            }
                            else
                            {
                                accountId = ch.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, c, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                                accountId, 0m, ch.ST, ch.LineInfo, 1, 0m, ch.ST * _headerData.ExchangeRate);
                        }
                        if (ch.Cess != 0m)
                        {
                            long accountId = 0;
                            if (ch.CessAccountId > 0)
                            {
                                accountId = ch.CessAccountId;
                            }
                            else
                            {
                                accountId = ch.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, c, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                                accountId, 0m, ch.Cess, ch.LineInfo, 1, 0m, ch.Cess * _headerData.ExchangeRate);
                        }
                        if (ch.CST != 0m)
                        {
                            long accountId = 0;
                            if (ch.CSTAccountId > 0)
                            {
                                accountId = ch.CSTAccountId;
                            }
                            else
                            {
                                accountId = ch.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, c, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                                accountId, 0m, ch.CST, ch.LineInfo, 1, 0m, ch.CST * _headerData.ExchangeRate);
                        }

                        // After the charge's taxes, the charge or deduction itself posts to the
                        // charge account: Deductions go in the first slot and Charges in the
                        // second, each with its stored converted value.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, c, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, ch.Account.Id,
                            ch.Deductions, ch.Charges, ch.LineInfo, 1, ch.DeductionsInCC, ch.ChargesInCC);
                    }
                }
            }
            // Import costs are gated by the footer's ICValue total and skip the last list entry in
            // the same way as the charges.
            if (_footerData.ICValue != 0m)
            {
                int c = 0;
                foreach (ImportCostData ch in _importCostsDataSource)
                {
                    c = c + 1;
                    if (c < _importCostsDataSource.Count)
                    {
                        // Import cost lines pass the cost's own Account in the slot the other
                        // lines fill with the header party, and its ContraAccount as the posting
                        // account. The amount goes in the second slot with no line info.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, c, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, ch.Account.Id, ch.ContraAccount.Id,
                            0m, ch.Amount, string.Empty, 1, 0m, ch.AmountInCC);
                    }
                }
            }
            // Payments are gated by the footer total. Each one puts its Amount and stored
            // AmountInCC in the first slot, under line type 2.
            if (_footerData.Payments != 0m)
            {
                int p = 0;
                foreach (PaymentsData pay in _paymentsDataSource)
                {
                    p = p + 1;
                    if (p < _paymentsDataSource.Count)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, p, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, pay.Account.Id,
                            pay.Amount, 0m, pay.LineInfo, 2, pay.AmountInCC, 0m);
                    }
                }
            }
            return ledgerDataXElement;
        }
        #endregion

        #region Function to Get LedgerData XElement Row Wise For Purchase Returns
        /// <summary>
        /// Builds the purchase-return ledger with the same shape as the purchase ledger but with
        /// each amount in the opposite slot. Body rows pass the counter j as the row number instead
        /// of RNo. Bill discount and import cost lines are not produced here. Round-off uses row
        /// number 1 and an account chosen from the general settings, which is written back into
        /// _headerData.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForPurchaseReturns()
        {
            XElement ledgerDataXElement = new XElement("Ledger");
            // j counts only rows that pass the test, not rows seen, so it also serves as a
            // gap-free row number.
            int j = 0;
            foreach (MedicinesPurchaseVouchersBodyData data in _bodyDataSource)
            {
                // Rows with Qty of 0 or less are skipped without advancing j, which changes how
                // far the loop reaches. With 4 rows of Qty 5, 0, 3 and 2, j is 0, 1 and 2 at the
                // rows that qualify, so the fourth row is still posted.
                if (j < _bodyDataSource.Count - 1 && data.Qty > 0)
                {
                    j = j + 1;
                    if (data.AssVal != 0m)
                    {
                        // Body amounts go in the first slot here, the reverse of the purchase
                        // ledger. The converted assessable value again comes from the stored
                        // AssValInCC.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            data.ContraAccount.Id, data.AssVal, 0, data.LineInfo, 0, data.AssValInCC, 0m);
                    }
                    if (data.ST != 0m)
                    {
                        long accountId = 0;
                        if (data.STAccountId > 0)
                        {
                            accountId = data.STAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal stInCC = data.ST * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            accountId, data.ST, 0m, data.LineInfo, 0, stInCC, 0m);
                    }
                    if (data.EdCess != 0m)
                    {
                        long accountId = 0;
                        if (data.EdCessAccountId > 0)
                        {
                            accountId = data.EdCessAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal edCessInCC = data.EdCess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            accountId, data.EdCess, 0m, data.LineInfo, 0, edCessInCC, 0m);
                    }
                    if (data.SHEdCess != 0m)
                    {
                        long accountId = 0;
                        if (data.SHEdCessAccountId > 0)
                        {
                            accountId = data.SHEdCessAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal shEdCessInCC = data.SHEdCess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            accountId, data.SHEdCess, 0m, data.LineInfo, 0, shEdCessInCC, 0m);
                    }
                    if (data.Cess != 0m)
                    {
                        long accountId = 0;
                        if (data.CessAccountId > 0)
                        {
                            accountId = data.CessAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal cessInCC = data.Cess * _headerData.ExchangeRate;
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            accountId, data.Cess, 0m, data.LineInfo, 0, cessInCC, 0m);
                    }
                    // As in the purchase ledger, VAT takes precedence and CST is posted only when
                    // VAT is zero.
                    if (data.VAT != 0m || data.CST != 0m)
                    {
                        decimal taxFig = 0;
                        decimal taxFigInCC = 0;
                        long accountId = 0;
                        if (data.VAT != 0m)
                        {
                            if (data.VATAccountId > 0)
                            {
                                accountId = data.VATAccountId;
                            }
                            else
                            {
                                accountId = data.ContraAccount.Id;
                            }
                            taxFig = data.VAT;
                            taxFigInCC = data.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (data.CSTAccountId > 0)
                            {
                                accountId = data.CSTAccountId;
                            }
                            else
                            {
                                accountId = data.ContraAccount.Id;
                            }
                            taxFig = data.CST;
                            taxFigInCC = data.CST * _headerData.ExchangeRate;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            accountId, taxFig, 0m, data.LineInfo, 0, taxFigInCC, 0m);
                    }
                }
            }
            // Round-off uses the same sign split as the purchase ledger, but the slot order is
            // reversed when posting.
            if (_footerData.Roundoff != 0m)
            {
                decimal negativeRoundoff = 0m;
                decimal positiveRoundoff = 0m;

                decimal negativeRoundoffInCC = 0m;
                decimal positiveRoundoffInCC = 0m;

                if (_footerData.Roundoff < 0m)
                {
                    negativeRoundoff = System.Math.Abs(_footerData.Roundoff);
                    negativeRoundoffInCC = System.Math.Abs(negativeRoundoff * _headerData.ExchangeRate);
                }
                else
                {
                    positiveRoundoff = _footerData.Roundoff;
                    positiveRoundoffInCC = System.Math.Abs(positiveRoundoff * _headerData.ExchangeRate);
                }
                // The round-off account comes from the session's general settings when
                // DoNotPostToPurchaseAccount is 1, and from the header's contra account otherwise.
                // The choice is stored on _headerData, so it persists after this method returns.
                GeneralSettingsRoundoffSettingsData gsrs = LoginUserSession._getGeneralSettingsData;
                if (gsrs.DoNotPostToPurchaseAccount == 1)
                {
                    _headerData.RoundoffAccount = gsrs.PurchaseRoundoffAccount.BaseData;
                }
                else
                {
                    _headerData.RoundoffAccount = _headerData.ContraAccount;
                }
                // For the return, a positive round-off goes in the first slot and a negative one,
                // made positive, in the second. For example, +0.25 posts 0.25 first and 0 second.
                new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, 1, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                    _headerData.RoundoffAccount.Id, positiveRoundoff, negativeRoundoff, string.Empty, 0, positiveRoundoffInCC, negativeRoundoffInCC);
            }
            // Charge taxes on a return put the amount and its converted value in the first slot.
            if (_footerData.Charges != 0m || _footerData.Deductions != 0m)
            {
                int c = 0;
                foreach (ChargesDeductionData ch in _chargesDeductionDataSource)
                {
                    c = c + 1;
                    if (c < _chargesDeductionDataSource.Count)
                    {
                        if (ch.VAT != 0m)
                        {
                            long accountId = 0;
                            if (ch.VATAccountId > 0)
                            {
                                accountId = ch.VATAccountId;
                            }
                            else
                            {
                                accountId = ch.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, c, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                                accountId, ch.VAT, 0m, ch.LineInfo, 1, ch.VAT * _headerData.ExchangeRate, 0m);
                        }
                        if (ch.ST != 0m)
                        {
                            long accountId = 0;
                            if (ch.STAccountId > 0)
                            {
                                accountId = ch.STAccountId;
                            }
                            else
                            {
                                accountId = ch.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, c, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                                accountId, ch.ST, 0m, ch.LineInfo, 1, ch.ST * _headerData.ExchangeRate, 0m);
                        }
                        if (ch.Cess != 0m)
                        {
                            long accountId = 0;
                            if (ch.CessAccountId > 0)
                            {
                                accountId = ch.CessAccountId;
                            }
                            else
                            {
                                accountId = ch.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, c, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                                accountId, ch.Cess, 0m, ch.LineInfo, 1, ch.Cess * _headerData.ExchangeRate, 0m);
                        }
                        if (ch.CST != 0m)
                        {
                            long accountId = 0;
                            if (ch.CSTAccountId > 0)
                            {
                                accountId = ch.CSTAccountId;
                            }
                            else
                            {
                                accountId = ch.Account.Id;
                            }
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, c, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                                accountId, ch.CST, 0m, ch.LineInfo, 1, ch.CST * _headerData.ExchangeRate, 0m);
                        }
                        // The charge line itself puts Charges first and Deductions second, the
                        // reverse of the purchase ledger.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, c, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Party.Id, ch.Account.Id,
                            ch.Charges, ch.Deductions, ch.LineInfo, 1, ch.ChargesInCC, ch.DeductionsInCC);
                    }
                }
            }
            // Payments on a return move the amount and its stored converted value into the second
            // slot.
            if (_footerData.Payments != 0m)
            {
                int p = 0;
                foreach (PaymentsData pay in _paymentsDataSource)
                {
                    p = p + 1;
                    if (p < _paymentsDataSource.Count)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, _menuItemId, _transId, p, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, pay.Account.Id,
                            0m, pay.Amount, pay.LineInfo, 2, 0m, pay.AmountInCC);
                    }
                }
            }
            return ledgerDataXElement;
        }

        #endregion

        #region Function to Get BodyWiseTaccount XElement
        /// <summary>
        /// Builds one BodyTaxAccountsData element per body row, except the last, carrying the row's
        /// tax account ids. Rows are written whatever their tax amounts, so a row with no taxes
        /// still gets an element with its stored ids.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement bodyTaxAccountsDataXElement = new XElement("BodyTaxAccounts");
            int j = 0;
            foreach (MedicinesPurchaseVouchersBodyData data in _bodyDataSource)
            {
                j = j + 1;
                // j is incremented before the test, which, like the ledger loops, excludes the
                // last body row. With 3 rows, j is 1 and 2 for the first two and 3 for the third,
                // which fails.
                if (j < _bodyDataSource.Count)
                {
                    long cessAccountId = 0;
                    // The attribute named EdCessAccountId carries CessAccountId when the row's tax
                    // type is Cess or VATCessOnVAT, and EdCessAccountId for every other tax type.
                    if (data.taxTypeId.Equals(Convert.ToInt32(TaxType.Cess)) || data.taxTypeId.Equals(Convert.ToInt32(TaxType.VATCessOnVAT)))
                        cessAccountId = data.CessAccountId;
                    else
                        cessAccountId = data.EdCessAccountId;
                    // MenuItemId and TransId tie each element to the voucher, and RNo ties it to
                    // its body row.
                    XElement tempbodyTaxAccountsDataXElement = new XElement("BodyTaxAccountsData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", data.RNo),
                            new XAttribute("VATAccountId", data.VATAccountId),
                            new XAttribute("CSTAccountId", data.CSTAccountId),
                            new XAttribute("STAccountId", data.STAccountId),
                            new XAttribute("BEDAccountId", data.BEDAccountId),
                            new XAttribute("EdCessAccountId", cessAccountId),
                            new XAttribute("SHEdCessAccountId", data.SHEdCessAccountId)
                            );
                    bodyTaxAccountsDataXElement.Add(tempbodyTaxAccountsDataXElement);
                }
            }
            return bodyTaxAccountsDataXElement;
        }
        #endregion
        #endregion

        #region Function to Get StockLedger DataXElement for input in row wise
        /// <summary>
        /// Produces stock ledger rows for received items, keyed by RNo, with quantity QtyInBase +
        /// FreeQty and value AssVal. A row of 10 base units with 2 free gives 12.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput(bool editMode)
        {
            XElement stockLedgerDataXElement = new XElement("StockLedger");
            int j = 0;
            //Receipts
            foreach (MedicinesPurchaseVouchersBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count - 1)
                {
                    j = j + 1;
                    // Rows linked to a purchase order (pending id above 0) also get a row in the
                    // transit bin, with quantity and value in the later pair of slots. The main
                    // row below uses the earlier pair and the storage bin.
                    if (data.PendingTypeId == System.Convert.ToInt32(PendingType.PurchaseOrder) && data.PendingId > 0)
                    {
                        XElement pendingChildData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                        data.Product.Id, 0, 0, data.QtyInBase + data.FreeQty, data.AssVal, data.Size.Id, data.Color.Id, _headerData.TransitBin.Id, 0, string.Empty, 0);
                        stockLedgerDataXElement.Add(pendingChildData);
                    }
                    // Rows from a purchase indent get no stock ledger row here. Purchase-order and
                    // unlinked rows get the storage bin row.
                    if (data.PendingTypeId != System.Convert.ToInt32(PendingType.PurchaseIndent))
                    {
                        // This row is written in addition to the transit row above, so a
                        // purchase-order line produces two stock ledger rows.
                        XElement childData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                            data.Product.Id, data.QtyInBase + data.FreeQty, data.AssVal, 0, 0, data.Size.Id, data.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        stockLedgerDataXElement.Add(childData);
                    }
                }
            }
            return stockLedgerDataXElement;
        }
        #endregion

        #region Function to Get StockValuation TableData
        /// <summary>
        /// Produces stock valuation rows that follow the same per-row rules as the stock ledger
        /// above. Indent rows also get a row here, valued from the per-quantity difference. When
        /// import costs are present, each row is valued at its NLC instead of its assessable value.
        /// Converted values are the value times the header exchange rate, and the currency and rate
        /// are written on every row.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            XElement stockValuationDataXElement = new XElement("StockValuation");
            int j = 0;
            decimal sumOfImportCosts = 0;
            // The sum is taken only when the list has more than one entry, and it covers every
            // entry including the last. The ledger loop, by contrast, skips the last entry.
            if (_importCostsDataSource != null && _importCostsDataSource.Count > 1)
            {
                sumOfImportCosts = _importCostsDataSource.Sum(x => x.Amount);
            }
            //Receipts
            foreach (MedicinesPurchaseVouchersBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count - 1)
                {
                    j = j + 1;
                    decimal assVal = 0m;
                    // A positive import cost total switches every row to NLC. A total of zero or
                    // less keeps AssVal.
                    if (sumOfImportCosts > 0)
                    {
                        assVal = data.NLC;
                    }
                    else
                    {
                        assVal = data.AssVal;
                    }
                    // A purchase-order row adds a transit bin row whose quantity and value sit in
                    // the second group of slots. Its converted value is assVal times the exchange
                    // rate.
                    if (data.PendingTypeId == System.Convert.ToInt32(PendingType.PurchaseOrder) && data.PendingId > 0)
                    {
                        XElement pendingChildData = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.TransitBin.Id,
                        data.Product.Id, 0, 0, 0, data.QtyInBase + data.FreeQty, assVal, (assVal * _headerData.ExchangeRate), _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        stockValuationDataXElement.Add(pendingChildData);
                    }
                    // Indent and non-indent rows are exclusive here, so each body row adds exactly
                    // one storage bin row besides any transit row.
                    if (data.PendingTypeId == System.Convert.ToInt32(PendingType.PurchaseIndent))
                    {

                        decimal indentAssVal = 0;
                        // The indent value per unit is AssValPerQty minus PAVPQty. For example, 50
                        // minus 20 is 30, and with a Qty of 4 the total is 120. This total is
                        // replaced by NLC when import costs are present. The quantity posted for
                        // an indent row is FreeQty alone.
                        decimal indentAssValPerQty = data.AssValPerQty - data.PAVPQty;
                        decimal indentTotal = indentAssValPerQty * data.Qty;
                        if (sumOfImportCosts > 0)
                        {
                            indentAssVal = data.NLC;
                        }
                        else
                        {
                            indentAssVal = indentTotal;
                        }
                        XElement indentChildData = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.StorageBin.Id,
                        data.Product.Id, data.FreeQty, indentAssVal, (indentAssVal * _headerData.ExchangeRate), 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        stockValuationDataXElement.Add(indentChildData);
                    }
                    else
                    {
                        // Non-indent rows post QtyInBase + FreeQty in the first slot group at the
                        // chosen value.
                        XElement childData = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.StorageBin.Id,
                            data.Product.Id, data.QtyInBase + data.FreeQty, assVal, (assVal * _headerData.ExchangeRate), 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        stockValuationDataXElement.Add(childData);
                    }
                }
            }
            return stockValuationDataXElement;
        }
        #endregion

        #region Function to Get Stock Ledger Data XElement for Input
        /// <summary>
        /// This overload takes no edit flag and adds no transit row. It numbers rows with the
        /// counter j instead of RNo and values each row at Gross rather than AssVal. Indent rows
        /// are still left out, as is the last body row.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement stockLedgerDataXElement = new XElement("StockLedger");
            int j = 0;
            //Receipts
            foreach (MedicinesPurchaseVouchersBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count - 1)
                {
                    j = j + 1;
                    if (data.PendingTypeId != System.Convert.ToInt32(PendingType.PurchaseIndent))
                    {
                        XElement childData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, j, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                            data.Product.Id, data.QtyInBase + data.FreeQty, data.Gross, 0, 0, data.Size.Id, data.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        stockLedgerDataXElement.Add(childData);
                    }
                }
            }
            return stockLedgerDataXElement;
        }
        #endregion

        #region Function to Get Stock Ledger Data XElement for qcinput
        /// <summary>
        /// Splits each non-indent row, except the last, into an accepted part and an optional
        /// rejected part, placed in the header's accepted and rejected bins.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForMaterialReceipts(bool editMode)
        {
            XElement stockLedgerDataXElement = new XElement("StockLedger");
            int j = 0;
            //Receipts
            foreach (MedicinesPurchaseVouchersBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count - 1)
                {
                    j = j + 1;
                    if (data.PendingTypeId != System.Convert.ToInt32(PendingType.PurchaseIndent))
                    {
                        // The accepted quantity carries the row's full AssVal. The quantity is
                        // AcceptedQty only, not QtyInBase + FreeQty.
                        XElement childDataAccepted = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                        data.Product.Id, data.AcceptedQty, data.AssVal, 0, 0, data.Size.Id, data.Color.Id, _headerData.AcceptedBin.Id, 0, string.Empty, 0);
                        stockLedgerDataXElement.Add(childDataAccepted);
                        // A rejected row is added only when RejectedQty is positive, and it
                        // carries no value.
                        if (data.RejectedQty > 0)
                        {
                            XElement childDataRejected = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id,
                            data.Product.Id, data.RejectedQty, 0, 0, 0, data.Size.Id, data.Color.Id, _headerData.RejectedBin.Id, 0, string.Empty, 0);
                            stockLedgerDataXElement.Add(childDataRejected);
                        }
                    }
                }
            }
            return stockLedgerDataXElement;
        }
        #endregion

        #region Function to Get StockValuation TableData for MR
        /// <summary>
        /// Valuation counterpart of the material-receipt stock ledger. It numbers rows with the
        /// counter j rather than RNo and writes accepted and rejected quantities to their bins.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForMR()
        {
            XElement stockValuationDataXElement = new XElement("StockValuation");
            int j = 0;
            //Receipts
            foreach (MedicinesPurchaseVouchersBodyData data in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count - 1)
                {
                    j = j + 1;
                    if (data.PendingTypeId != System.Convert.ToInt32(PendingType.PurchaseIndent))
                    {
                        // The accepted row holds AcceptedQty with AssVal and AssVal times the
                        // exchange rate in the first slot group.
                        XElement childDataAccepted = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, j, _headerData.DateAsString, _headerData.AcceptedBin.Id,
                            data.Product.Id, data.AcceptedQty, data.AssVal, (data.AssVal * _headerData.ExchangeRate), 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        stockValuationDataXElement.Add(childDataAccepted);

                        // A rejected quantity is valued at zero in every slot, so all of the row's
                        // value stays with the accepted quantity.
                        if (data.RejectedQty > 0)
                        {
                            XElement childDataRejected = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, j, _headerData.DateAsString, _headerData.RejectedBin.Id,
                                data.Product.Id, data.RejectedQty, 0, 0, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                            stockValuationDataXElement.Add(childDataRejected);
                        }
                    }
                }
            }
            return stockValuationDataXElement;
        }
        #endregion
    }
}
