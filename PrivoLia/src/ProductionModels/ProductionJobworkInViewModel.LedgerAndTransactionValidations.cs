/*
 * Turns the jobwork-in voucher held by this view model into XML fragments, and checks that its
 * header and body are filled in. The voucher comes from _headerData, _bodyDataSource,
 * _summaryData, _chargesDeductionDataSource and _paymentsDataSource. Most builders walk one of
 * these grids, leave out its final row, and stamp every element with _menuItemId and _transId. The
 * fragments cover pending quantities and balances, attachment paths, tax account ids, ledger
 * lines, stock movements and a full product row set. The pending builders share the _pendingId
 * counter, so the order in which they are called decides the ids. Summary totals decide which
 * ledger and pending rows appear.
 */
#region UsingDirectives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

using PrivoLia.TransactionsModel;
using BrivaVio;
using System.Windows;

#endregion

namespace PrivoLia.ProductionModels
{
    public partial class ProductionJobworkInViewModel
    {
        /// <summary>
        /// Builds one PendingData element per body row, except the grid's final row, under a
        /// "Pending" root, using the caller's pending type. Each row's entered Qty goes into
        /// PendingValue. The method also writes the running row number back onto each row's RNo, so
        /// later readers of the rows see the same numbering as the XML.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForJobworkPlanning(PendingType pendingType)
        {
            XElement pendingDataXElement = new XElement("Pending");
            int rNo = 0;
            foreach (ProductionJobworkInBodyData pData in this._bodyDataSource)
            {
                // The test runs before the increment, so rNo counts the rows already emitted, and
                // the loop stops once Count - 1 rows are done. With 3 rows, rows 1 and 2 are
                // emitted (rNo 0 and 1 pass the test) and row 3 fails at rNo 2. An empty or
                // one-row grid yields an empty root.
                if (rNo < this._bodyDataSource.Count-1)
                {
                    rNo += 1;
                    pData.RNo = rNo;
                    // _pendingId is state shared with the other pending builders in this class and
                    // is never reset here. Each emitted row takes the next value, so calling two
                    // builders one after the other gives them consecutive, non-overlapping ids.
                    this._pendingId += 1;
                    // PendingToBranchId is always written as 0. Branch and party come from the
                    // header, so every row of one voucher shares them.
                    XElement xElement = new XElement("PendingData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                         new XAttribute("PendingId", this._pendingId),
                        new XAttribute("RNo", rNo),                        
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                        new XAttribute("PendingBaseId", this._headerData.Party.Id),
                        new XAttribute("PendingItemId", pData.Product.Id),
                        new XAttribute("PendingValue", pData.Qty),
                        new XAttribute("PendingToBranchId", 0));
                    pendingDataXElement.Add(xElement);
                }
            }
            return pendingDataXElement;
        }

        /// <summary>
        /// Returns a "VoucherDocuments" root holding at most one VoucherDocumentsData element,
        /// which carries the three attachment paths made relative to the application folder. If all
        /// three paths are null or empty, the root stays empty.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement documentAttachmentsDataXElement = new XElement("VoucherDocuments");

            // By De Morgan's law, this condition is true when at least one of the three paths is
            // non-empty. Paths 1 and 2 are grouped differently from path 3, but the result is the
            // same as "any path set".
            if (!(string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath1) && string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath2)) ||
                !string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath3))
            {
                // Each non-empty path loses as many leading characters as this base directory has.
                // For example, with a base of C:\App\ (7 characters), C:\App\Docs\a.pdf becomes
                // Docs\a.pdf.
                string basePath = AppDomain.CurrentDomain.BaseDirectory;

                string docPath1 = string.Empty;
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath1))
                {
                    // Remove counts characters and does not compare text, so a path is expected to
                    // start with the base directory. A path shorter than the base directory makes
                    // Remove throw ArgumentOutOfRangeException.
                    docPath1 = (this._documentAttachmentsData.DocumentPath1.Remove(0, basePath.Length));
                }

                string docPath2 = string.Empty;
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath2))
                {
                    docPath2 = this._documentAttachmentsData.DocumentPath2.Remove(0, basePath.Length);
                }

                string docPath3 = string.Empty;
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath3))
                {
                    docPath3 = this._documentAttachmentsData.DocumentPath3.Remove(0, basePath.Length);
                }

                // Empty paths are written as empty-string attributes, so the element always has
                // all three path slots. The photo attributes are always empty strings.
                XElement xElement = new XElement("VoucherDocumentsData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("DocumentPath1", docPath1),
                    new XAttribute("DocumentPhoto1", ""),
                    new XAttribute("DocumentPath2", docPath2),
                    new XAttribute("DocumentPhoto2", ""),
                    new XAttribute("DocumentPath3", docPath3),
                    new XAttribute("DocumentPhoto3", ""));

                documentAttachmentsDataXElement.Add(xElement);
            }
            return documentAttachmentsDataXElement;
        }

        /// <summary>
        /// Same pattern as GetPendingBalanceDataXElementForJobworkPlanning: the final body row is
        /// skipped and _pendingId advances once per emitted row. Two things differ: PendingValue is
        /// the row's QtyInBase rather than Qty, and the rows' RNo property is not updated.
        /// </summary>
        public XElement GetPendingDataXElementForMaterialReceipts(PendingType pendingType)
        {
            XElement pendingDataXElement = new XElement("Pending");
            int rNo = 0;
            foreach (ProductionJobworkInBodyData pData in this._bodyDataSource)
            {
                if (rNo < this._bodyDataSource.Count - 1)
                {
                    rNo += 1;
                    this._pendingId += 1;
                    XElement xElement = new XElement("PendingData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("PendingId", this._pendingId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                        new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                        new XAttribute("PendingBaseId", this._headerData.Party.Id),
                        new XAttribute("PendingItemId", pData.Product.Id),
                        new XAttribute("PendingValue", pData.QtyInBase),
                        new XAttribute("PendingToBranchId", 0));
                    pendingDataXElement.Add(xElement);
                }
            }
            return pendingDataXElement;
        }
        /// <summary>
        /// Sums Amount over every payments row, including the grid's final row, which the ledger
        /// loop below does not post. GetLedgerDataXElementRowWise reads this total to decide
        /// whether to post payments at all.
        /// </summary>
        public void UpdatePaymentsSummary()
        {
            this._summaryData.Payments = this._paymentsDataSource.Sum(x => x.Amount);
        }

        /// <summary>
        /// Refreshes the three summary figures in a fixed order. UpdateBillsAdjustmentsSummary has
        /// an empty body.
        /// </summary>
        public void UpdateSummaryValues()
        {
            this.UpdateBillsAdjustmentsSummary();
            this.UpdateChargedDeductionsSummary();
            this.UpdatePaymentsSummary();
        }

        public void UpdateBillsAdjustmentsSummary()
        {
        }

        /// <summary>
        /// Emits one BodyTaxAccountsData element per body row, except the final row, holding that
        /// row's tax account ids keyed by row number.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement bodyTaxAccountsData = new XElement("BodyTaxAccounts");
            int rNo = 0;
            foreach (ProductionJobworkInBodyData product in this._bodyDataSource)
            {
                // The counter is incremented before the test here, yet the effect matches the
                // other loops: with Count 3, rNo 1 and 2 pass, and rNo 3 fails the test, so the
                // final row is left out.
                rNo += 1;
                if (rNo < this._bodyDataSource.Count)
                {
                    XElement xElement = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("VATAccountId", product.VATAccountId),
                        new XAttribute("CSTAccountId", product.CSTAccountId),
                        new XAttribute("STAccountId", product.AddlDutyAccountId),
                        new XAttribute("BEDAccountId", product.BEDAccountId),
                        new XAttribute("EdCessAccountId", product.EdCessAccountId),
                        new XAttribute("SHEdCessAccountId", product.SHEdCessAccountId));

                    bodyTaxAccountsData.Add(xElement);
                }
            }
            return bodyTaxAccountsData;
        }

        /// <summary>
        /// Emits at most one PendingData element holding the voucher's outstanding balance against
        /// the party. Nothing is emitted when the party's master type is one of the two excluded
        /// types, or when the balance is exactly zero.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement pendingDataXElement = new XElement("Pending");
            // Loads the party master record for the header party. The header's Party must be set
            // before this call, because its Id is read directly.
            PartyMstData partyMstData = this.lh.GetPartyMstData(this._headerData.Party.Id);

            if (!partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId._1005)) && !partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId._1006)))
            {
                if (this._summaryData.Balance != 0)
                {
                    int pendingTypeId = 0;
                    // The sign of the balance picks the pending type, and its size goes into
                    // PendingValue. For example, a balance of -250 gives type _2012011 with
                    // PendingValue 250, and a balance of 250 gives _2012012 with PendingValue 250.
                    if (this._summaryData.Balance > 0)
                    {
                        pendingTypeId = Convert.ToInt32(PendingType._2012012);
                    }
                    else
                    {
                        pendingTypeId = Convert.ToInt32(PendingType._2012011);
                    }

                    // This builder uses the same _pendingId counter as the row-wise pending
                    // builders.
                    this._pendingId += 1;

                    // The balance is a voucher-level figure, so the row number is fixed at 1 and
                    // PendingItemId is 0.
                    XElement xElement = new XElement("PendingData",
                        new XAttribute("PendingId", this._pendingId),
                       new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", pendingTypeId),
                        new XAttribute("PendingBranchId", this._headerData.Branch.Id),
                        new XAttribute("PendingBaseId", this._headerData.Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", Math.Abs(this._summaryData.Balance)),
                        new XAttribute("PendingToBranchId", 0));

                    pendingDataXElement.Add(xElement);
                }
            }
            return pendingDataXElement;
        }
        /// <summary>
        /// Builds the "Ledger" element for the voucher in four passes. First come the entries for
        /// each body row (except the final row); then the round-off; then the charges and
        /// deductions rows; then the payments rows. Each line is added through
        /// VoucherDataHelper.AddLedgerDataXElement. Within a row, the call passes account, debit,
        /// credit, line info, a section flag, and the debit and credit in CC. Body and round-off
        /// lines pass flag 0, charge lines pass 1, and payment lines pass 2.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement ledgerData = new XElement("Ledger");
            int rNo = 0;
            foreach (ProductionJobworkInBodyData product in this._bodyDataSource)
            {
                // The final body row is skipped in the same way as in the pending builders, so
                // ledger row numbers line up with the RNo values written by
                // GetPendingBalanceDataXElementForJobworkPlanning.
                if (rNo < this._bodyDataSource.Count - 1)
                {
                    rNo += 1;
                    // A new helper is created for each row. The same ledgerData root is passed to
                    // every call, so all lines accumulate in one element.
                    VoucherDataHelper voucherDataHelper = new VoucherDataHelper();

                    // The assessable value is debited to the row's contra account. The CC column
                    // takes it times the header exchange rate, like the duty and tax rows below.
                    if (product.AssVal != decimal.Zero)
                    {
                        voucherDataHelper.AddLedgerDataXElement(ledgerData,
                            this._menuItemId,
                            this._transId,
                            rNo,
                            this._headerData.DateAsyyyyMMdd,
                            this._headerData.Branch.Id,
                            this._headerData.Party.Id,
                            product.ContraAccount.Id,
                            product.AssVal,
                            decimal.Zero,
                            product.LineInfo,
                            0,
                            product.AssVal * this._headerData.ExchangeRate,
                            decimal.Zero);
                    }

                    // The bill discount is a summary figure, not a row figure. It is credited once,
                    // on the first body row, with the full summary amount, against that row's
                    // contra account.
                    if (this._summaryData.BillDisc != decimal.Zero && rNo == 1)
                    {
                        decimal debitInCC = this._summaryData.BillDisc * this._headerData.ExchangeRate;

                        voucherDataHelper.AddLedgerDataXElement(ledgerData,
                            this._menuItemId,
                            this._transId,
                            rNo,
                            this._headerData.DateAsyyyyMMdd,
                            this._headerData.Branch.Id,
                            this._headerData.Party.Id,
                            product.ContraAccount.Id,
                            decimal.Zero, this._summaryData.BillDisc,
                            product.LineInfo,
                            0,
                            decimal.Zero,
                            debitInCC);
                    }

                    // Customs duty is debited to the row's own duty account when that id is
                    // positive; otherwise it falls back to the row's contra account. The BED,
                    // EdCess, SHEdCess and AddlDuty blocks below repeat this rule: each is skipped
                    // when its amount is zero, and each converts to CC by multiplying by the
                    // header exchange rate.
                    if (product.CustomsDuty != decimal.Zero)
                    {
                        long accountId = 0;
                        if (product.CustomsDutyAccountId > 0)
                        {
                            accountId = product.CustomsDutyAccountId;
                        }
                        else
                        {
                            accountId = product.ContraAccount.Id;
                        }
                        decimal debitInCC = product.CustomsDuty * this._headerData.ExchangeRate;

                        voucherDataHelper.AddLedgerDataXElement(ledgerData,
                            this._menuItemId,
                            this._transId,
                            rNo,
                            this._headerData.DateAsyyyyMMdd,
                            this._headerData.Branch.Id,
                            this._headerData.Party.Id,
                            accountId, product.CustomsDuty,
                            decimal.Zero,
                            product.LineInfo,
                            0,
                            debitInCC,
                            decimal.Zero);
                    }
                    // For example, BED of 50 with BEDAccountId 0 and an exchange rate of 1.5
                    // debits 50 to the contra account, with 75 in CC.
                    if (product.BED != decimal.Zero)
                    {
                        long accountId = 0;
                        if (product.BEDAccountId > 0)
                        {
                            accountId = product.BEDAccountId;
                        }
                        else
                        {
                            accountId = product.ContraAccount.Id;
                        }
                        decimal debitInCC = product.BED * this._headerData.ExchangeRate;

                        voucherDataHelper.AddLedgerDataXElement(ledgerData,
                            this._menuItemId,
                            this._transId,
                            rNo,
                            this._headerData.DateAsyyyyMMdd,
                            this._headerData.Branch.Id,
                            this._headerData.Party.Id,
                            accountId, product.BED,
                            decimal.Zero,
                            product.LineInfo,
                            0,
                            debitInCC,
                            decimal.Zero);
                    }
                    if (product.EdCess != decimal.Zero)
                    {
                        long accountId = 0;
                        if (product.EdCessAccountId > 0)
                        {
                            accountId = product.EdCessAccountId;
                        }
                        else
                        {
                            accountId = product.ContraAccount.Id;
                        }
                        decimal debitInCC = product.EdCess * this._headerData.ExchangeRate;

                        voucherDataHelper.AddLedgerDataXElement(ledgerData,
                            this._menuItemId,
                            this._transId,
                            rNo,
                            this._headerData.DateAsyyyyMMdd,
                            this._headerData.Branch.Id,
                            this._headerData.Party.Id,
                            accountId, product.EdCess,
                            decimal.Zero,
                            product.LineInfo,
                            0,
                            debitInCC,
                            decimal.Zero);
                    }
                    if (product.SHEdCess != decimal.Zero)
                    {
                        long accountId = 0;
                        if (product.SHEdCessAccountId > 0)
                        {
                            accountId = product.SHEdCessAccountId;
                        }
                        else
                        {
                            accountId = product.ContraAccount.Id;
                        }
                        decimal debitInCC = product.SHEdCess * this._headerData.ExchangeRate;

                        voucherDataHelper.AddLedgerDataXElement(ledgerData,
                            this._menuItemId,
                            this._transId,
                            rNo,
                            this._headerData.DateAsyyyyMMdd,
                            this._headerData.Branch.Id,
                            this._headerData.Party.Id,
                            accountId, product.SHEdCess,
                            decimal.Zero,
                            product.LineInfo,
                            0,
                            debitInCC,
                            decimal.Zero);
                    }
                    if (product.AddlDuty != decimal.Zero)
                    {
                        long accountId = 0;
                        if (product.AddlDutyAccountId > 0)
                        {
                            accountId = product.AddlDutyAccountId;
                        }
                        else
                        {
                            accountId = product.ContraAccount.Id;
                        }
                        decimal debitInCC = product.AddlDuty * this._headerData.ExchangeRate;

                        voucherDataHelper.AddLedgerDataXElement(ledgerData,
                            this._menuItemId,
                            this._transId,
                            rNo,
                            this._headerData.DateAsyyyyMMdd,
                            this._headerData.Branch.Id,
                            this._headerData.Party.Id,
                            accountId, product.AddlDuty,
                            decimal.Zero,
                            product.LineInfo,
                            0,
                            debitInCC,
                            decimal.Zero);
                    }
                    // VAT and CST share one ledger line, and VAT takes precedence. If a row
                    // carries VAT 18 and CST 5, only the 18 is posted, to the VAT account or the
                    // contra account. CST is posted only when VAT is zero.
                    if (product.VAT != decimal.Zero || product.CST != decimal.Zero)
                    {
                        decimal debitInBase = 0;
                        decimal debitInCC = 0;

                        long accountId = 0;
                        if (product.VAT != decimal.Zero)
                        {
                            if (product.VATAccountId > 0)
                            {
                                accountId = product.VATAccountId;
                            }
                            else
                            {
                                accountId = product.ContraAccount.Id;
                            }
                            debitInBase = product.VAT;
                            debitInCC = product.VAT * this._headerData.ExchangeRate;
                        }
                        else
                        {
                            if (product.CSTAccountId > 0)
                            {
                                accountId = product.CSTAccountId;
                            }
                            else
                            {
                                accountId = product.ContraAccount.Id;
                            }
                            debitInBase = product.CST;
                            debitInCC = product.CST * this._headerData.ExchangeRate;
                        }

                        voucherDataHelper.AddLedgerDataXElement(ledgerData,
                            this._menuItemId,
                            this._transId,
                            rNo,
                            this._headerData.DateAsyyyyMMdd,
                            this._headerData.Branch.Id,
                            this._headerData.Party.Id,
                            accountId, debitInBase,
                            decimal.Zero,
                            product.LineInfo,
                            0,
                            debitInCC,
                            decimal.Zero);
                    }
                }
            }

            // The round-off is posted once for the whole voucher, after all body rows. It uses row
            // number 0 and empty line info, because it belongs to no row.
            if (this._summaryData.Roundoff != decimal.Zero)
            {
                long accountId = 0;
                // A setting flag of 1 sends the round-off to the configured purchase round-off
                // account. Any other value sends it to the header contra account.
                GeneralSettingsRoundoffSettingsData generalSettingsRoundoffSettingsData = LoginUserSession._getGeneralSettingsData;
                if (generalSettingsRoundoffSettingsData.DoNotPostToPurchaseAccount == 1)
                {
                    accountId = generalSettingsRoundoffSettingsData.PurchaseRoundoffAccount.BaseData.Id;
                }
                else
                {
                    accountId = this._headerData.ContraAccount.Id;
                }
                decimal debitInBase = 0, creditInBase = 0, creditInCC = 0, debitInCC = 0;

                // A negative round-off becomes a credit of its absolute value, and a positive one
                // becomes a debit. For example, -0.40 at an exchange rate of 2 credits 0.40 with
                // 0.80 in CC. The opposite side of the line stays zero.
                if (this._summaryData.Roundoff < decimal.Zero)
                {
                    creditInBase = Math.Abs(this._summaryData.Roundoff);
                    creditInCC = Math.Abs(creditInBase * this._headerData.ExchangeRate);
                }
                else
                {
                    debitInBase = this._summaryData.Roundoff;
                    debitInCC = Math.Abs(debitInBase * this._headerData.ExchangeRate);
                }

                VoucherDataHelper voucherDataHelper = new VoucherDataHelper();
                voucherDataHelper.AddLedgerDataXElement(ledgerData,
                    this._menuItemId,
                    this._transId,
                    0,
                    this._headerData.DateAsyyyyMMdd,
                    this._headerData.Branch.Id,
                    this._headerData.Party.Id,
                    accountId, debitInBase,
                    creditInBase,
                    string.Empty,
                    0,
                    debitInCC,
                    creditInCC);
            }

            // The gate reads the summary totals, not the rows. When both Charges and Deductions
            // are zero, no line from this grid is posted, including any VAT or CST that a charge
            // row carries.
            if (this._summaryData.Charges != decimal.Zero || this._summaryData.Deductions != decimal.Zero)
            {
                int rNoForCD = 0;
                foreach (ChargesDeductionData chargesDeductionData in this._chargesDeductionDataSource)
                {
                    rNoForCD += 1;
                    // The counter is incremented before the test, so the final charges row is
                    // skipped, as in the body loop. Row numbers restart at 1 for this grid.
                    if (rNoForCD < this._chargesDeductionDataSource.Count)
                    {
                        // Unlike the body rows, a charge row may post both VAT and CST as separate
                        // debit lines. Each falls back to the row's own Account when its tax
                        // account id is not positive. The CC amount passed here is the same as the
                        // base amount, with no exchange-rate multiplication.
                        if (chargesDeductionData.VAT != decimal.Zero)
                        {
                            long accountId = 0;
                            if (chargesDeductionData.VATAccountId > 0)
                            {
                                accountId = chargesDeductionData.VATAccountId;
                            }
                            else
                            {
                                accountId = chargesDeductionData.Account.Id;
                            }

                            new VoucherDataHelper().AddLedgerDataXElement(ledgerData,
                                this._menuItemId,
                                this._transId,
                                rNoForCD,
                                this._headerData.DateAsyyyyMMdd,
                                this._headerData.Branch.Id,
                                this._headerData.Party.Id,
                                accountId,
                                chargesDeductionData.VAT,
                                decimal.Zero,
                                chargesDeductionData.LineInfo,
                                1,
                                chargesDeductionData.VAT,
                                decimal.Zero);
                        }

                        if (chargesDeductionData.CST != decimal.Zero)
                        {
                            long accountId = 0;
                            if (chargesDeductionData.CSTAccountId > 0)
                            {
                                accountId = chargesDeductionData.CSTAccountId;
                            }
                            else
                            {
                                accountId = chargesDeductionData.Account.Id;
                            }

                            new VoucherDataHelper().AddLedgerDataXElement(ledgerData,
                                this._menuItemId,
                                this._transId,
                                rNoForCD,
                                this._headerData.DateAsyyyyMMdd,
                                this._headerData.Branch.Id,
                                this._headerData.Party.Id,
                                accountId,
                                chargesDeductionData.CST,
                                decimal.Zero,
                                chargesDeductionData.LineInfo,
                                1,
                                chargesDeductionData.CST,
                                decimal.Zero);
                        }

                        // Every non-final charges row posts this line, even when both its amounts
                        // are zero. Charges go on the debit side and Deductions on the credit
                        // side, with their CC figures taken as already stored on the row.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerData,
                            this._menuItemId,
                            this._transId,
                            rNoForCD,
                            this._headerData.DateAsyyyyMMdd,
                            this._headerData.Branch.Id,
                            this._headerData.Party.Id,
                            chargesDeductionData.Account.Id,
                            chargesDeductionData.Charges,
                            chargesDeductionData.Deductions,
                            chargesDeductionData.LineInfo,
                            1,
                            chargesDeductionData.ChargesInCC,
                            chargesDeductionData.DeductionsInCC);
                    }
                }
            }
            // Payments are posted only when the summary total computed by UpdatePaymentsSummary is
            // non-zero. That total has to be refreshed before this call, or the payment rows are
            // left out.
            if (this._summaryData.Payments != decimal.Zero)
            {
                int rNoForPM = 0;
                foreach (PaymentsData pmHeaderData in this._paymentsDataSource)
                {
                    rNoForPM += 1;
                    if (rNoForPM < this._paymentsDataSource.Count)
                    {
                        // Each payment is a credit of its Amount to the payment account, with the
                        // row's own AmountInCC. Rows are numbered from 1, and the final payments
                        // row is skipped.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerData,
                            this._menuItemId,
                            this._transId,
                            rNoForPM,
                            this._headerData.DateAsyyyyMMdd,
                            this._headerData.Branch.Id,
                            this._headerData.Party.Id,
                            pmHeaderData.Account.Id,
                            0,
                            pmHeaderData.Amount,
                            pmHeaderData.LineInfo,
                            2,
                            0,
                            pmHeaderData.AmountInCC);
                    }
                }
            }
            return ledgerData;
        }
        /// <summary>
        /// Empties the body grid, then calls AddNewRowToTheDataGridWithHeaderMstValues. The body
        /// grid is left with one row, which is the final row that the builders above leave out. The
        /// payments grid is emptied too. The charges and deductions grid is not touched.
        /// </summary>
        public void ClearingAccountsBodyValues()
        {
            this._bodyDataSource.Clear();
            this.AddNewRowToTheDataGridWithHeaderMstValues();
            this._paymentsDataSource.Clear();
        }
        /// <summary>
        /// Builds the "StockLedger" element with one production stock entry per body row, except
        /// the final row. Rows of pending type _2032032 are also skipped.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            XElement stockLedgerData = new XElement("StockLedger");
            int rNo = 0;

            foreach (ProductionJobworkInBodyData iData in this._bodyDataSource)
            {
                if (rNo < this._bodyDataSource.Count - 1)
                {
                    rNo += 1;

                    // rNo has already been advanced when a row is skipped here, so the emitted row
                    // numbers can have gaps. For example, rows A, B (type _2032032) and C,
                    // followed by the final row, produce entries numbered 1 and 3.
                    if (!(iData.PendingTypeId == Convert.ToInt32(PendingType._2032032)))
                    {
                        // This call passes DateAsString, whereas the ledger builder passes
                        // DateAsyyyyMMdd. Quantity is passed in base units, with the row's Gross
                        // as the value, and the header's location and storage bin. Grade and Color
                        // must be non-null on every emitted row.
                        XElement stockLedgerDataRowWise = new VoucherDataHelper().GetStockLedgerDataXElementForProduction(
                        this._menuItemId,
                        this._transId,
                        rNo,
                        this._headerData.DateAsString,
                        this._headerData.Branch.Id,
                        this._headerData.Location.Id,
                        iData.Product.Id,
                        iData.QtyInBase,
                        iData.Gross,
                        decimal.Zero,
                        decimal.Zero,
                        iData.Grade.Id,
                        iData.Color.Id,
                        this._headerData.StorageBin.Id, 0, string.Empty,0);

                        stockLedgerData.Add(stockLedgerDataRowWise);
                    }
                }
            }
            return stockLedgerData;
        }
        /// <summary>
        /// Returns true only when the date string is non-empty and Branch, Party, ContraAccount,
        /// Location and StorageBin are all set with positive ids. A missing item and an id of zero
        /// or less give the same false result.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            // The null checks come first, and && short-circuits. This way the Id reads in the
            // inner test never run against a null reference.
            if (!string.IsNullOrEmpty(this._headerData.DateAsString) &&
                this._headerData.Branch != null && this._headerData.Party != null &&
                this._headerData.ContraAccount != null &&
                this._headerData.Location != null &&
                this._headerData.StorageBin != null)
            {
                if (this._headerData.Branch.Id > 0 && this._headerData.Party.Id > 0 &&
                    this._headerData.ContraAccount.Id > 0 && this._headerData.Location.Id > 0 &&
                    this._headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the body rows other than the final row. A row whose Product or ContraAccount is
        /// null is passed over without counting either way. A row with both set must have positive
        /// ids and a non-zero Qty, or the method returns false at once.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool isBodyRowValue = false;
            if (this._bodyDataSource.Count > 0)
            {
                int i = 0;
                foreach (ProductionJobworkInBodyData p in this._bodyDataSource)
                {
                    i += 1;
                    if (i < this._bodyDataSource.Count)
                    {
                        if (p.Product != null && p.ContraAccount != null)
                        {
                            if (p.Product.Id > 0 && p.ContraAccount.Id > 0 && p.Qty != decimal.Zero)
                            {
                                isBodyRowValue = true;
                            }
                            else
                            {
                                // A single bad row fails the whole body, even if earlier rows
                                // passed.
                                return false; 
                            }
                        }
                    }
                }
            }
            // This is true only if at least one row passed. An empty grid, a grid holding only its
            // final row, or one whose rows all have null references returns false.
            return isBodyRowValue;
        }
        /// <summary>
        /// The bill value must be strictly positive; zero and negative values both fail.
        /// </summary>
        public bool BillValueValidation()
        {
            if (this._summaryData.BillValue > decimal.Zero)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A lighter header check than DoHeaderTransactionValidation. Only the date, Branch, Party
        /// and ContraAccount are required; Location and StorageBin are not checked.
        /// </summary>
        public bool DoHeaderTransactionValidationForPurchaseVouchersAgainstMR()
        {
            if (!string.IsNullOrEmpty(this._headerData.DateAsString) &&
                this._headerData.Branch != null && this._headerData.Party != null &&
                this._headerData.ContraAccount != null)
            {
                if (this._headerData.Branch.Id > 0 && this._headerData.Party.Id > 0 &&
                    this._headerData.ContraAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a "Products" element with one ProductsData element per body row, except the final
        /// row. The row number is written back to each row's RNo. Many attributes are fixed at zero
        /// or empty, so the element always carries the full attribute set.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPVAMR()
        {
            XElement productsDataXElement = new XElement("Products");
            int rNo = 0;
            foreach (ProductionJobworkInBodyData product in this._bodyDataSource)
            {
                if (rNo < this._bodyDataSource.Count - 1)
                {
                    rNo += 1;
                    product.RNo = rNo;

                    // Several references are read without null checks. These are the header's
                    // Agent, Transporter and StorageBin, and the row's Unit, TransferedLocation,
                    // Executive, Size and Color; any of them being null throws
                    // NullReferenceException. Neither header validation method checks Agent or
                    // Transporter. LocationId comes from the row's TransferedLocation, not the
                    // header location. DueDate is a DateTime, so XAttribute writes it in
                    // XmlConvert's round-trip form with a time part. Date1 to Date3 are written as
                    // today in yyyy-MM-dd form.
                    XElement xElement = new XElement("ProductsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", product.PendingId),
                        new XAttribute("ProductId", product.Product.Id),
                        new XAttribute("ContraAccountId", product.ContraAccount.Id),

                        new XAttribute("UnitId", product.Unit.Id),
                        new XAttribute("Qty", product.Qty),
                        new XAttribute("CF", product.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),

                        new XAttribute("MRP", product.MRP),
                        new XAttribute("MRPAmount", product.MRPAmount),
                        new XAttribute("Rate", product.Rate),
                        new XAttribute("Gross", product.Gross),

                        new XAttribute("DiscRate", product.DiscRate),
                        new XAttribute("Disc", product.Disc),

                        new XAttribute("AddlDiscRate", 0d),
                        new XAttribute("AddlDisc", 0d),

                        new XAttribute("GrossMinusDisc", product.GrossMinusDisc),

                        new XAttribute("AssVal", product.AssVal),

                        new XAttribute("ServiceTaxRate", product.STRate),
                        new XAttribute("ServiceTax", product.ST),

                        new XAttribute("BEDRate", 0d),
                        new XAttribute("BED", 0d),

                        new XAttribute("EdCessRate", product.EdCessRate),
                        new XAttribute("EdCess", product.EdCess),

                        new XAttribute("SHEdCessRate", product.SHEdCessRate),
                        new XAttribute("SHEdCess", product.SHEdCess),

                        new XAttribute("CSTRate", product.CSTRate),
                        new XAttribute("CST", product.CST),

                        new XAttribute("VATRate", product.VATRate),
                        new XAttribute("VAT", product.VAT),

                        new XAttribute("Net", product.Net),

                        new XAttribute("LocationId", product.TransferedLocation.Id),
                        new XAttribute("WarehouseId", 0),

                        new XAttribute("AgentId", this._headerData.Agent.Id),
                        new XAttribute("TransporterId", this._headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", product.Executive.Id),

                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", this._headerData.StorageBin.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),

                        new XAttribute("LineInfo", product.LineInfo),
                        new XAttribute("SizeId", product.Size.Id),
                        new XAttribute("DueDate", DateTime.Now),

                        new XAttribute("ColorId", product.Color.Id),
                        new XAttribute("Narration1", product.Narration1),
                        new XAttribute("Narration2", string.Empty),
                        new XAttribute("Narration3", string.Empty),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", string.Empty),

                        new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),

                        new XAttribute("CustomsDutyRate", decimal.Zero),
                        new XAttribute("CustomsDuty", decimal.Zero),

                        new XAttribute("AddlDutyRate", decimal.Zero),
                        new XAttribute("AddlDuty", decimal.Zero),

                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),

                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),

                        new XAttribute("MarginRate", decimal.Zero),
                        new XAttribute("SDiscRate", decimal.Zero),

                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),

                        new XAttribute("UPLUG",0));

                    productsDataXElement.Add(xElement);
                }
            }
            return productsDataXElement;
        }
    }
}
