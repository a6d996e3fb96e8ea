/*
 * Builds the XML fragments saved with a production purchase voucher: ledger postings for purchases
 * and purchase returns, stock ledger rows for inputs, material receipts and outputs, body tax
 * account ids, exchange rows, attachment paths and user-defined header values. Each method reads
 * the view model's header, footer, body, charges, payments and attachment fields, creates a new
 * root element, and appends one child per qualifying row, mostly through VoucherDataHelper. Every
 * list loop leaves out the final item of its list, and row numbers start at 1. Currency-converted
 * ("InCC") figures are either read from the row or computed as the amount times the header
 * ExchangeRate. The returns method mirrors the purchase method, with the two amount arguments
 * swapped.
 */
using PrivoLia.TransactionsModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionPurchaseViewModel
    {
        /// <summary>
        /// Builds the purchase ledger. For each body row except the last, it posts the assessable
        /// value and each nonzero duty or tax, then adds one roundoff entry, the charge rows with
        /// their taxes, and the payment rows. The argument after LineInfo groups the postings: 0
        /// for body, tax and roundoff rows, 1 for charges, 2 for payments. Most amounts go in the
        /// second of the two amount arguments. The bill discount, a negative roundoff, charge
        /// deductions and payments go in the first.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement ledgerDataXElement = new XElement("Ledger");

            // rNo is incremented before use, so the first posted row is 1. The guard compares the
            // count so far with Count - 1. With 3 rows, the first two get rNo 1 and 2, and the
            // third is skipped because 2 < 2 is false. With one row or none, no body row is
            // posted.
            int rNo = 0;
            foreach (var listItem in this._bodyDataSource)
            {
                if (rNo < this._bodyDataSource.Count - 1)
                {
                    rNo++;
                    // The assessable value uses the row's stored AssValInCC instead of a product
                    // with ExchangeRate. A zero AssVal skips only this posting, not the duty and
                    // tax postings below.
                    if (listItem.AssVal != 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, listItem.ContraAccount.Id, 0, listItem.AssVal, listItem.LineInfo, 0, 0, listItem.AssValInCC);
                    }
                    // The footer bill discount is posted once as a single total, on the first body
                    // row, with that row's contra account.
                    if (rNo == 1 && this._footerData.BillDisc != 0)
                    {
                        // For example, BillDisc 50 at ExchangeRate 2 gives 100. The discount sits
                        // in the first amount argument, opposite the AssVal posting. When the body
                        // list has a single item, the loop posts nothing, so the bill discount is
                        // not posted either.
                        decimal billDiscInCC = (this._footerData.BillDisc * this._headerData.ExchangeRate);
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, listItem.ContraAccount.Id, this._footerData.BillDisc, 0, listItem.LineInfo, 0, billDiscInCC, 0);
                    }

                    // Customs duty is posted only by this method; the returns method has no
                    // counterpart for it.
                    if (listItem.CustomsDuty != 0)
                    {
                        //Add Debit Entries
                        long partyId = 0;
                        // A duty account id greater than 0 receives the posting; 0 or a negative
                        // id falls back to the row's contra account. The excise, cess, additional
                        // duty and VAT/CST blocks below follow the same rule with their own id
                        // fields.
                        if (listItem.CustomsDutyAccountId > 0)
                        {
                            partyId = listItem.CustomsDutyAccountId;
                        }
                        else
                        {
                            partyId = listItem.ContraAccount.Id;
                        }

                        // Worked example: CustomsDuty 120 at ExchangeRate 1.5 posts 180 as the
                        // converted amount. Each duty and tax below converts its amount the same
                        // way, since rows carry no stored converted figure for them.
                        decimal customsDutyInCC = (listItem.CustomsDuty * this._headerData.ExchangeRate);
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, 0, listItem.CustomsDuty, listItem.LineInfo, 0, 0, customsDutyInCC);
                    }

                    if (listItem.BED != 0)
                    {
                        //Add Debit Entries
                        long partyId = 0;
                        if (listItem.BEDAccountId > 0)
                        {
                            partyId = listItem.BEDAccountId;
                        }
                        else
                        {
                            partyId = listItem.ContraAccount.Id;
                        }

                        decimal bedInCC = (listItem.BED * this._headerData.ExchangeRate);
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, 0, listItem.BED, listItem.LineInfo, 0, 0, bedInCC);
                    }

                    if (listItem.EdCess != 0)
                    {
                        //Add Debit Entries
                        long partyId = 0;
                        if (listItem.EdCessAccountId > 0)
                        {
                            partyId = listItem.EdCessAccountId;
                        }
                        else
                        {
                            partyId = listItem.ContraAccount.Id;
                        }

                        decimal edCessInCC = (listItem.EdCess * this._headerData.ExchangeRate);
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, 0, listItem.EdCess, listItem.LineInfo, 0, 0, edCessInCC);
                    }

                    if (listItem.SHEdCess != 0)
                    {
                        //Add Debit Entries
                        long partyId = 0;
                        if (listItem.SHEdCessAccountId > 0)
                        {
                            partyId = listItem.SHEdCessAccountId;
                        }
                        else
                        {
                            partyId = listItem.ContraAccount.Id;
                        }

                        decimal shEdCessInCC = (listItem.SHEdCess * this._headerData.ExchangeRate);
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, 0, listItem.SHEdCess, listItem.LineInfo, 0, 0, shEdCessInCC);
                    }

                    // Additional duty, like customs duty, is posted only for purchases.
                    if (listItem.AddlDuty != 0)
                    {
                        //Add Debit Entries
                        long partyId = 0;
                        if (listItem.AddlDutyAccountId > 0)
                        {
                            partyId = listItem.AddlDutyAccountId;
                        }
                        else
                        {
                            partyId = listItem.ContraAccount.Id;
                        }

                        decimal addlDutyInCC = (listItem.AddlDuty * this._headerData.ExchangeRate);
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, 0, listItem.AddlDuty, listItem.LineInfo, 0, 0, addlDutyInCC);
                    }

                    // VAT and CST produce at most one posting per row, and VAT takes precedence. A
                    // row with VAT 18 and CST 4 posts only 18, to the VAT account, and its CST is
                    // not posted.
                    if ((listItem.VAT != 0) || (listItem.CST != 0))
                    {
                        // Despite the name, taxRate carries the row's tax amount. That amount is
                        // what gets posted.
                        decimal taxRate = 0;
                        decimal taxRateInCC = 0;
                        long partyId = 0;
                        if (listItem.VAT != 0)
                        {
                            if (listItem.VATAccountId > 0)
                            {
                                partyId = listItem.VATAccountId;
                            }
                            else
                            {
                                partyId = listItem.ContraAccount.Id;
                            }

                            taxRate = listItem.VAT;
                            taxRateInCC = (listItem.VAT * this._headerData.ExchangeRate);
                        }
                        else
                        {
                            if (listItem.CSTAccountId > 0)
                            {
                                partyId = listItem.CSTAccountId;
                            }
                            else
                            {
                                partyId = listItem.ContraAccount.Id;
                            }

                            taxRate = listItem.CST;
                            taxRateInCC = (listItem.CST * this._headerData.ExchangeRate);
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, 0, taxRate, listItem.LineInfo, 0, 0, taxRateInCC);
                    }
                }
            }

            // The roundoff is posted once, after the body rows, with row number 0 and an empty
            // LineInfo. It is posted even when no body row was.
            if (this._footerData.Roundoff != 0)
            {
                long partyId = 0;
                // When the settings flag DoNotPostToPurchaseAccount equals 1, the roundoff goes to
                // the configured PurchaseRoundoffAccount. Any other value sends it to the header's
                // contra account.
                GeneralSettingsRoundoffSettingsData currentSettings = LoginUserSession._getGeneralSettingsData;
                
                if (currentSettings.DoNotPostToPurchaseAccount == 1)
                {
                   partyId = currentSettings.PurchaseRoundoffAccount.BaseData.Id;
                }
                else 
                {
                    partyId = this._headerData.ContraAccount.Id;
                }
                decimal credit = 0;
                decimal debit = 0;
                decimal creditInCC = 0;
                decimal debitInCC = 0;

                // The sign picks the argument. A roundoff of -0.40 at rate 2 becomes credit 0.40
                // and creditInCC 0.80. A roundoff of +0.40 becomes debit 0.40 and debitInCC 0.80.
                // Math.Abs keeps each converted figure non-negative.
                if (this._footerData.Roundoff < 0)
                {
                    credit = Math.Abs(this._footerData.Roundoff);
                    creditInCC = Math.Abs(credit * this._headerData.ExchangeRate);
                }
                else
                {
                    debit = this._footerData.Roundoff;
                    debitInCC = Math.Abs(debit * this._headerData.ExchangeRate);
                }
                new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, 0, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, credit, debit, string.Empty, 0, creditInCC, debitInCC);
            }
            // Charge rows are gated on the footer totals. If both the footer Charges and
            // Deductions are zero, no charge row or charge tax is posted, even when individual
            // rows carry tax values. chargesRNo is incremented before the < Count test, so the
            // last charge row is left out.
            if (this._footerData.Charges != 0 || this._footerData.Deductions != 0)
            {
                int chargesRNo = 0;
                foreach (var listItem in this._taxableChargesDataSource)
                {
                    chargesRNo++;
                    if (chargesRNo < this._taxableChargesDataSource.Count)
                    {
                        if (listItem.ST != 0)
                        {
                            long partyId = 0;
                            // Taxes on a charge row fall back to that row's own Account when their
                            // specific account id is 0 or less.
                            if (listItem.STAccountId > 0)
                            {
                                partyId = listItem.STAccountId;
                            }
                            else
                            {
                                partyId = listItem.Account.Id;
                            }

                            decimal cessRateInCC = (listItem.ST * this._headerData.ExchangeRate);
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, chargesRNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, 0, listItem.ST, listItem.LineInfo, 1, 0, cessRateInCC);
                        }

                        if (listItem.EdCess != 0)
                        {
                            long partyId = 0;
                            if (listItem.EdCessAccountId > 0)
                            {
                                partyId = listItem.EdCessAccountId;
                            }
                            else
                            {
                                partyId = listItem.Account.Id;
                            }

                            decimal cessRateInCC = (listItem.EdCess * this._headerData.ExchangeRate);
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, chargesRNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, 0, listItem.EdCess, listItem.LineInfo, 1, 0, cessRateInCC);
                        }

                        if (listItem.SHEdCess != 0)
                        {
                            long partyId = 0;
                            if (listItem.SHEdCessAccountId > 0)
                            {
                                partyId = listItem.SHEdCessAccountId;
                            }
                            else
                            {
                                partyId = listItem.Account.Id;
                            }

                            decimal cessRateInCC = (listItem.SHEdCess * this._headerData.ExchangeRate);
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, chargesRNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, 0, listItem.SHEdCess, listItem.LineInfo, 1, 0, cessRateInCC);
                        }

                        if (listItem.VAT != 0)
                        {
                            long partyId = 0;
                            if (listItem.VATAccountId > 0)
                            {
                                partyId = listItem.VATAccountId;
                            }
                            else
                            {
                                partyId = listItem.Account.Id;
                            }

                            decimal vatRateInCC = (listItem.VAT * this._headerData.ExchangeRate);
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, chargesRNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, 0, listItem.VAT, listItem.LineInfo, 1, 0, vatRateInCC);
                        }

                        // Each charge row's own entry follows its tax entries and is posted even
                        // when that row's Charges and Deductions are zero. Deductions go in the
                        // first amount argument and Charges in the second, with their stored
                        // converted figures.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, chargesRNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, listItem.Account.Id, listItem.Deductions, listItem.Charges, listItem.LineInfo, 1, listItem.DeductionsInCC, listItem.ChargesInCC);
                    }
                }
            }

            // Payment rows are posted only when the footer Payments total is nonzero. Each row
            // except the last posts its Amount in the first amount argument, with group 2, whether
            // or not that Amount is zero.
            if (this._footerData.Payments != 0)
            {
                int paymentsRNo = 0;
                foreach (var listItem in this._paymentsDataSource)
                {
                    paymentsRNo++;
                    if (paymentsRNo < this._paymentsDataSource.Count)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, paymentsRNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, listItem.Account.Id, listItem.Amount, 0, listItem.LineInfo, 2, listItem.AmountInCC, 0);
                    }
                }
            }

            return ledgerDataXElement;
        }

        /// <summary>
        /// Builds the ledger for a purchase return by mirroring the purchase postings: each amount
        /// moves to the other amount argument. It has no bill discount, customs duty or additional
        /// duty postings. Its charge rows post without their taxes.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForPurchaseReturns()
        {
            XElement ledgerDataXElement = new XElement("Ledger");

            int rNo = 0;
            foreach (var listItem in this._bodyDataSource)
            {
                if (rNo < this._bodyDataSource.Count - 1)
                {
                    rNo++;
                    if (listItem.AssVal != 0)
                    {
                        // Here AssVal goes in the first amount argument with its stored
                        // AssValInCC. This is the reverse of the purchase posting.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, listItem.ContraAccount.Id, listItem.AssVal, 0, listItem.LineInfo, 0, listItem.AssValInCC, 0);
                    }


                    if (listItem.BED != 0)
                    {
                        //Add Credit Entries
                        long partyId = 0;
                        if (listItem.BEDAccountId > 0)
                        {
                            partyId = listItem.BEDAccountId;
                        }
                        else
                        {
                            partyId = listItem.ContraAccount.Id;
                        }

                        // Converted as in purchases, amount times ExchangeRate; only the argument
                        // position differs.
                        decimal bedInCC = (listItem.BED * this._headerData.ExchangeRate);
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, listItem.BED, 0, listItem.LineInfo, 0, bedInCC, 0);
                    }

                    if (listItem.EdCess != 0)
                    {
                        //Add Credit Entries
                        long partyId = 0;
                        if (listItem.EdCessAccountId > 0)
                        {
                            partyId = listItem.EdCessAccountId;
                        }
                        else
                        {
                            partyId = listItem.ContraAccount.Id;
                        }

                        decimal edCessInCC = (listItem.EdCess * this._headerData.ExchangeRate);
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, listItem.EdCess, 0, listItem.LineInfo, 0, edCessInCC, 0);
                    }

                    if (listItem.SHEdCess != 0)
                    {
                        //Add Credit Entries
                        long partyId = 0;
                        if (listItem.SHEdCessAccountId > 0)
                        {
                            partyId = listItem.SHEdCessAccountId;
                        }
                        else
                        {
                            partyId = listItem.ContraAccount.Id;
                        }

                        decimal shEdCessInCC = (listItem.SHEdCess * this._headerData.ExchangeRate);
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, listItem.SHEdCess, 0, listItem.LineInfo, 0, shEdCessInCC, 0);
                    }

                    // VAT still takes precedence over CST, so a row with both posts only its VAT.
                    if ((listItem.VAT != 0) || (listItem.CST != 0))
                    {
                        decimal taxRate = 0;
                        decimal taxRateInCC = 0;
                        long partyId = 0;
                        if (listItem.VAT != 0)
                        {
                            if (listItem.VATAccountId > 0)
                            {
                                partyId = listItem.VATAccountId;
                            }
                            else
                            {
                                partyId = listItem.ContraAccount.Id;
                            }

                            taxRate = listItem.VAT;
                            taxRateInCC = (listItem.VAT * this._headerData.ExchangeRate);
                        }
                        else
                        {
                            if (listItem.CSTAccountId > 0)
                            {
                                partyId = listItem.CSTAccountId;
                            }
                            else
                            {
                                partyId = listItem.ContraAccount.Id;
                            }

                            taxRate = listItem.CST;
                            taxRateInCC = (listItem.CST * this._headerData.ExchangeRate);
                        }
                        // The tax amount and its converted value go in the first amount arguments,
                        // opposite the purchase method.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, rNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, taxRate, 0, listItem.LineInfo, 0, taxRateInCC, 0);
                    }
                }
            }

            // Unlike the purchase method, this roundoff uses row number 1.
            if (this._footerData.Roundoff != 0)
            {
                long partyId = 0;
                GeneralSettingsRoundoffSettingsData currentSettings = LoginUserSession._getGeneralSettingsData;
                if (currentSettings.DoNotPostToPurchaseAccount == 1)
                {
                    partyId = currentSettings.PurchaseRoundoffAccount.BaseData.Id;
                }
                else
                {
                    partyId = this._headerData.ContraAccount.Id;
                }
                decimal credit = 0;
                decimal debit = 0;
                decimal creditInCC = 0;
                decimal debitInCC = 0;

                if (this._footerData.Roundoff < 0)
                {
                    credit = Math.Abs(this._footerData.Roundoff);
                    creditInCC = Math.Abs(credit * this._headerData.ExchangeRate);
                }
                else
                {
                    debit = this._footerData.Roundoff;
                    debitInCC = Math.Abs(debit * this._headerData.ExchangeRate);
                }
                // debit and credit are passed in swapped positions compared with the purchase
                // call. A negative roundoff, for example -0.40, therefore lands in the second
                // amount argument.
                new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, 1, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, partyId, debit, credit, string.Empty, 0, debitInCC, creditInCC);
            }
            if (this._footerData.Charges != 0 || this._footerData.Deductions != 0)
            {
                int chargesRNo = 0;
                // Same gate and last-row exclusion as in purchases. Each row posts a single entry,
                // with Charges first and Deductions second, which is swapped relative to
                // purchases.
                foreach (var listItem in this._taxableChargesDataSource)
                {
                    chargesRNo++;
                    if (chargesRNo < this._taxableChargesDataSource.Count)
                    {
                        // This posting passes DateAsyyyyMMdd, like the other ledger rows.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, chargesRNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, listItem.Account.Id, listItem.Charges, listItem.Deductions, listItem.LineInfo, 1, listItem.ChargesInCC, listItem.DeductionsInCC);
                    }
                }
            }

            if (this._footerData.Payments != 0)
            {
                int paymentsRNo = 0;
                foreach (var listItem in this._paymentsDataSource)
                {
                    paymentsRNo++;
                    if (paymentsRNo < this._paymentsDataSource.Count)
                    {
                        // Payment amounts go in the second amount argument, with group 2,
                        // mirroring the purchase posting.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerDataXElement, this._menuItemId, this._transId, paymentsRNo, this._headerData.DateAsyyyyMMdd, this._headerData.Branch.Id, this._headerData.Party.Id, listItem.Account.Id, 0, listItem.Amount, listItem.LineInfo, 2, 0, listItem.AmountInCC);
                    }
                }
            }

            return ledgerDataXElement;
        }

        /// <summary>
        /// Emits one BodyTaxAccountsData row per body row except the last. The tax account ids are
        /// written as stored, including zeros, whether or not the row has any tax. Counting from 1
        /// and skipping only the last row gives the same RNo values the ledger methods use.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement bodyTaxAccounts = new XElement("BodyTaxAccounts");

            int rNo = 0;
            foreach (var listItem in this._bodyDataSource)
            {
                // The counter is incremented before the < Count test. With 3 rows, RNo 1 and 2 are
                // written and the third row is dropped.
                rNo++;
                if (rNo < this._bodyDataSource.Count)
                {
                    XElement storageDataRow = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("VATAccountId", listItem.VATAccountId),
                        new XAttribute("CSTAccountId", listItem.CSTAccountId),
                        new XAttribute("STAccountId", listItem.AddlDutyAccountId),
                        new XAttribute("BEDAccountId", listItem.BEDAccountId),
                        new XAttribute("EdCessAccountId", listItem.EdCessAccountId),
                        new XAttribute("SHEdCessAccountId", listItem.SHEdCessAccountId));

                    bodyTaxAccounts.Add(storageDataRow);
                }
            }
            return bodyTaxAccounts;
        }

        /// <summary>
        /// Walks the taxable charges list, not the body list. Every quantity, rate, tax and amount
        /// attribute is a constant 0, CF is 1 and the text attributes are empty. Only RNo and the
        /// four id attributes vary per charge row.
        /// </summary>
        public XElement GetExchangeXElementData()
        {
            XElement conversionProductsDataXElement = new XElement("ExchangeProducts");

            int rNo = 0;
            foreach (var listItem in this._taxableChargesDataSource)
            {
                rNo++;
                if (rNo < this._taxableChargesDataSource.Count)
                {
                    XElement conversionProductDataRow = new XElement("ExchangeProductsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("Barcode", string.Empty),
                        new XAttribute("VoucherNo", string.Empty),
                        new XAttribute("ProductId", listItem.VATAccountId),
                        new XAttribute("UnitId", listItem.STAccountId),
                        new XAttribute("SizeId", listItem.EdCessAccountId),
                        new XAttribute("ColorId", listItem.SHEdCessAccountId),
                        new XAttribute("CF", 1),
                        new XAttribute("Qty", 0),
                        new XAttribute("Rate", 0),
                        new XAttribute("Gross", 0),
                        new XAttribute("DiscRate", 0),
                        new XAttribute("Disc", 0),
                        new XAttribute("GrossMinusDisc", 0),
                        new XAttribute("AssVal", 0),
                        new XAttribute("CSTRate", 0),
                        new XAttribute("CST", 0),
                        new XAttribute("VATRate", 0),
                        new XAttribute("VAT", 0),
                        new XAttribute("Net", 0),
                        new XAttribute("ExecutiveId", 0),
                        new XAttribute("LineInfo", string.Empty),
                        new XAttribute("ServiceTaxRate", 0),
                        new XAttribute("ServiceTax", 0),
                        new XAttribute("CessRate", 0),
                        new XAttribute("Cess", 0));

                    conversionProductsDataXElement.Add(conversionProductDataRow);
                }
            }
            return conversionProductsDataXElement;
        }

        /// <summary>
        /// Returns a VoucherDocuments element with at most one child, holding the three attachment
        /// paths relative to the application base directory.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement voucherDocuments = new XElement("VoucherDocuments");

            // If all three paths are null or empty, the root is returned with no child.
            if (!(String.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath1) && String.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath2) && String.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath3)))
            {
                // Remove(0, str.Length) drops as many leading characters as the base directory
                // has, without checking that the path actually starts with it. With base "C:\App\"
                // (7 characters), "C:\App\Docs\a.pdf" becomes "Docs\a.pdf". A path shorter than
                // the base directory makes Remove throw ArgumentOutOfRangeException.
                string str = AppDomain.CurrentDomain.BaseDirectory;
                string str_path1 = string.Empty;
                string str_path2 = string.Empty;
                string str_path3 = string.Empty;

                if (!String.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath1))
                {
                    str_path1 = this._documentAttachmentsData.DocumentPath1.Remove(0, str.Length);
                }
                if (!String.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath2))
                {
                    str_path2 = this._documentAttachmentsData.DocumentPath2.Remove(0, str.Length);
                }
                if (!String.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath3))
                {
                    str_path3 = this._documentAttachmentsData.DocumentPath3.Remove(0, str.Length);
                }


                // Empty paths stay string.Empty, and the three photo attributes are always empty
                // strings.
                XElement voucherDocumentData = new XElement("VoucherDocumentsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("DocumentPath1", str_path1),
                        new XAttribute("DocumentPhoto1", ""),
                        new XAttribute("DocumentPath2", str_path2),
                        new XAttribute("DocumentPhoto2", ""),
                        new XAttribute("DocumentPath3", str_path3),
                        new XAttribute("DocumentPhoto3", ""));

                voucherDocuments.Add(voucherDocumentData);
            }

            return voucherDocuments;
        }

        /// <summary>
        /// Writes one inward stock row per body row except the last. Rows whose pending type is
        /// Products are excluded. Quantity and value come from QtyInBase and Gross, and the header
        /// StorageBin is used. The date is DateAsString, whereas the ledger methods use
        /// DateAsyyyyMMdd.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement stockLedgerDataXElement = new XElement("StockLedger");

            int rNo = 0;
            foreach (var listItem in this._bodyDataSource)
            {
                if (rNo < this._bodyDataSource.Count - 1)
                {
                    rNo++;
                    // Excluded rows still consume a row number, so RNo stays aligned with the body
                    // rows and the ledger. With rows A (Products) and B, followed by the last row,
                    // only B is written, with RNo 2.
                    if (!(listItem.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.Products)))
                    {
                        // Quantity and value fill the first quantity/value pair and the second
                        // pair is 0. The output method uses the reverse arrangement.
                        XElement stockLedgerDataRow = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(this._menuItemId, this._transId, rNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Location.Id, listItem.Product.Id, listItem.QtyInBase, listItem.Gross, 0, 0, listItem.Grade.Id, listItem.Color.Id, this._headerData.StorageBin.Id, 0, string.Empty, 0);
                        stockLedgerDataXElement.Add(stockLedgerDataRow);
                    }
                }
            }
            return stockLedgerDataXElement;
        }

         /// <summary>
         /// Writes inward stock for material receipts, splitting each qualifying row between the
         /// accepted and rejected bins. It uses the same last-row and pending-type exclusions as
         /// the plain input method.
         /// </summary>
         public XElement GetStockLedgerDataXElementRowWiseForInputForMaterialReceipts()
        {
            XElement stockLedgerDataXElement = new XElement("StockLedger");

            int rNo = 0;
            foreach (var listItem in this._bodyDataSource)
            {
                if (rNo < this._bodyDataSource.Count - 1)
                {
                    rNo++;
                    if (!(listItem.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.Products)))
                    {
                        // Accepted Only
                        XElement stockLedgerDataRow = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(this._menuItemId, this._transId, rNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Location.Id, listItem.Product.Id, listItem.AcceptedQty, listItem.Gross, 0, 0, listItem.Grade.Id, listItem.Color.Id, this._headerData.AcceptedBin.Id, 0, string.Empty, 0);
                        // The accepted row is written even when AcceptedQty is 0. A rejected row
                        // is added only when RejectedQty is above 0. Both rows share the same RNo
                        // and pass the full Gross. For example, AcceptedQty 8, RejectedQty 2 and
                        // Gross 1000 give two rows with RNo 1, each carrying 1000.
                        stockLedgerDataXElement.Add(stockLedgerDataRow);


                        // Rejected Only
                        if (listItem.RejectedQty > 0)
                        {
                            XElement stockLedgerDataRowOne = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(this._menuItemId, this._transId, rNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Location.Id, listItem.Product.Id, listItem.RejectedQty, listItem.Gross, 0, 0, listItem.Grade.Id, listItem.Color.Id, this._headerData.RejectedBin.Id, 0, string.Empty, 0);
                            stockLedgerDataXElement.Add(stockLedgerDataRowOne);
                        }
                    }
                }
            }
            return stockLedgerDataXElement;
        }

        /// <summary>
        /// Writes outward stock for every body row except the last, with no pending-type filter.
        /// QtyInBase and Gross fill the second quantity/value pair, while the first pair is 0.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            XElement stockLedgerDataXElement = new XElement("StockLedger");

            int rNo = 0;
            foreach (var listItem in this._bodyDataSource)
            {
                if (rNo < this._bodyDataSource.Count - 1)
                {
                    rNo++;
                    XElement stockLedgerDataRow = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(this._menuItemId, this._transId, rNo, this._headerData.DateAsString, this._headerData.Branch.Id, this._headerData.Location.Id, listItem.Product.Id, 0, 0, listItem.QtyInBase, listItem.Gross, listItem.Grade.Id, listItem.Color.Id, this._headerData.StorageBin.Id, 0, string.Empty, 0);
                    stockLedgerDataXElement.Add(stockLedgerDataRow);
                }
            }
            return stockLedgerDataXElement;
        }

        /// <summary>
        /// Always returns exactly one UserDefinedColumnHeaderData row carrying UDC1 to UDC10. A
        /// null UDC value would make the XAttribute constructor throw ArgumentNullException.
        /// </summary>
        public XElement GetUserDefinedHeaderDataXElement()
        {
            XElement userDefinedHeaderDataXElement = new XElement("UserDefinedColumnHeader");

            XElement userDefinedHeaderData = new XElement("UserDefinedColumnHeaderData",
                new XAttribute("MenuItemId", this._menuItemId),
                new XAttribute("TransId", this._transId),
                new XAttribute("UDC1", this._headerData.UDC1),
                new XAttribute("UDC2", this._headerData.UDC2),
                new XAttribute("UDC3", this._headerData.UDC3),
                new XAttribute("UDC4", this._headerData.UDC4),
                new XAttribute("UDC5", this._headerData.UDC5),
                new XAttribute("UDC6", this._headerData.UDC6),
                new XAttribute("UDC7", this._headerData.UDC7),
                new XAttribute("UDC8", this._headerData.UDC8),
                new XAttribute("UDC9", this._headerData.UDC9),
                new XAttribute("UDC10", this._headerData.UDC10));

            userDefinedHeaderDataXElement.Add(userDefinedHeaderData);

            return userDefinedHeaderDataXElement;
        }

    }
}
