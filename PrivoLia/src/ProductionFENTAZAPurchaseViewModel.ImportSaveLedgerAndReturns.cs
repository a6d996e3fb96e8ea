/*
 * Builds the XML fragments used to save an imported production purchase or purchase return: a
 * Summary of totals, a Pending balance row, Ledger postings, StockLedger movements and per-line
 * tax accounts. Every method takes the filtered body lines and reads shared header and footer
 * state together with _menuItemId and _transId. The pending methods advance the shared _pendingId
 * counter, so each call that writes a row uses up one id. The ledger methods overwrite
 * _headerData.RoundoffAccount whenever a roundoff is posted. Ledger rows go through
 * VoucherDataHelper.AddLedgerDataXElement, which is handed the Ledger element, while stock rows
 * come back from GetStockLedgerDataXElement and are added here.
 */
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {
        #region Xml Import

        /// <summary>
        /// Totals the lines into one SummaryData row. The only derived figures are the bill value
        /// and its roundoff, and every other column is either a plain sum over the lines or a fixed
        /// zero.
        /// </summary>
        public XElement GetSummaryDataXElementForImportSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            // The bill value is the net total rounded to whole units, with halves rounded away
            // from zero. A net total of 1234.50 gives 1235 and a roundoff of +0.50, and 1234.49
            // gives 1234 and a roundoff of -0.49. An empty list sums to 0, so both come out as 0.
            var billValue = Math.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            var roundOffValue = billValue - filterList.Sum(x => x.Net);

            var xElement = new XElement("Summary");
            // Balance is written as the full bill value because Adjusted and Payment are fixed at
            // 0 in this row.
            var xElement1 = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                new XAttribute("AddlDisc", 0),
                new XAttribute("GrossMinusDisc", filterList.Sum(x => x.GrossMinusDisc)),
                new XAttribute("AssVal", filterList.Sum(x => x.AssVal)),
                new XAttribute("ServiceTax", filterList.Sum(x => x.ST)),
                new XAttribute("BED", 0),
                new XAttribute("EdCess", filterList.Sum(x => x.EdCess)),
                new XAttribute("SHEdCess", filterList.Sum(x => x.SHEdCess)),
                new XAttribute("CST", filterList.Sum(x => x.CST)),
                new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                new XAttribute("AddlVAT", 0),
                new XAttribute("Net", filterList.Sum(x => x.Net)),
                new XAttribute("Charges", 0),
                new XAttribute("Deductions", 0),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", roundOffValue),
                new XAttribute("BillValue", billValue),
                new XAttribute("Adjusted", 0),
                new XAttribute("Payment", 0),
                new XAttribute("Balance", billValue),
                new XAttribute("BillDiscRate", 0),
                new XAttribute("BillDisc", 0),
                new XAttribute("TDS", 0),
                new XAttribute("OtherCosts", 0));
            xElement.Add(xElement1);
            return xElement;
        }

        /// <summary>
        /// Writes at most one pending row for the whole purchase, valued at the unrounded net total
        /// and keyed to the header party.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForImportSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            var xElementPendingBalance = new XElement("Pending");

            // Cash and bank payment gateway parties get no pending row, and the method then
            // returns an empty Pending element.
            if (_headerData.Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Cash)) == false && _headerData.Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BankPaymentGateWayAccount)) == false)
            {
                // _pendingId is a field shared with the returns method, and it is incremented
                // before use. Two calls that both write rows therefore get two different,
                // consecutive ids.
                this._pendingId = this._pendingId + 1;
                var xElementData = new XElement("PendingData",
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PurchaseInvoices)),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", filterList.Sum(x => x.Net)),
                        new XAttribute("PendingToBranchId", 0));
                xElementPendingBalance.Add(xElementData);
            }

            return xElementPendingBalance;
        }

        /// <summary>
        /// Builds the purchase ledger in a fixed order: per-line value and taxes, then one roundoff
        /// row, then charge and deduction rows, then payment rows. Amounts for the lines come from
        /// each body item, and their company currency amounts are either supplied by the item or
        /// computed with the header exchange rate.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForImportSave(List<ProductionFENTAZAPurchaseBodyData> filterList, List<ChargesDeductionData> chargesDeductionsValidList, List<PaymentsData> paymentsValidList)
        {
            var xElementLedger = new XElement("Ledger");
            // j goes up for every body line, including lines that post nothing, so a ledger row
            // number always matches the line's position in filterList.
            int j = 0;
            int k;
            foreach (var item in filterList)
            {
                j = j + 1;
                // The assessable value is posted to the line's contra account. Its company
                // currency amount comes from the item as AssValInCC and is not computed here.
                if (item.AssVal != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, j, item.DateAsString, _headerData.Branch.Id, item.Party.Id, item.ContraAccount.Id, 0, item.AssVal, item.LineInfo, 0, 0, item.AssValInCC);
                }
                // The footer bill discount is posted once per bill, on the first line, against
                // that line's contra account.
                if (_footerData.BillDisc != 0 && j == 1)
                {
                    // The discount in company currency is BillDisc times the header exchange rate.
                    var debitValueInCC = _footerData.BillDisc * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, j, item.DateAsString, _headerData.Branch.Id, item.Party.Id, item.ContraAccount.Id, _footerData.BillDisc, 0, item.LineInfo, 0, debitValueInCC, 0);
                }
                if (item.ST != 0)
                {
                    // A tax account is used only when its id is positive. Otherwise the tax is
                    // posted to the line's contra account, and the EdCess and SHEdCess blocks
                    // below follow the same fallback.
                    long stAccountId = 0;
                    if (item.STAccountId > 0)
                    {
                        stAccountId = item.STAccountId;
                    }
                    else
                    {
                        stAccountId = item.ContraAccount.Id;
                    }
                    // The tax in company currency is the amount times the header exchange rate.
                    // For example, an ST of 18 at a rate of 2.5 gives 45.
                    var debitValueInCC = item.ST * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, j, item.DateAsString, _headerData.Branch.Id, item.Party.Id, stAccountId, 0, item.ST, item.LineInfo, 0, 0, debitValueInCC);
                }
                if (item.EdCess != 0)
                {
                    long edCessAccountId = 0;
                    if (item.EdCessAccountId > 0)
                    {
                        edCessAccountId = item.EdCessAccountId;
                    }
                    else
                    {
                        edCessAccountId = item.ContraAccount.Id;
                    }
                    var debitValueInCC = item.EdCess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, j, item.DateAsString, _headerData.Branch.Id, item.Party.Id, edCessAccountId, 0, item.EdCess, item.LineInfo, 0, 0, debitValueInCC);
                }
                if (item.SHEdCess != 0)
                {
                    long shEdCessAccountId = 0;
                    if (item.SHEdCessAccountId > 0)
                    {
                        shEdCessAccountId = item.SHEdCessAccountId;
                    }
                    else
                    {
                        shEdCessAccountId = item.ContraAccount.Id;
                    }
                    var debitValueInCC = item.SHEdCess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, j, item.DateAsString, _headerData.Branch.Id, item.Party.Id, shEdCessAccountId, 0, item.SHEdCess, item.LineInfo, 0, 0, debitValueInCC);
                }
                // VAT takes precedence. CST is posted only when VAT is zero, so a line carrying
                // both produces a single VAT row.
                if (item.VAT != 0 || item.CST != 0)
                {
                    decimal debitValue = 0;
                    decimal debitValueInCC = 0;

                    long stAccountId = 0;
                    if (item.VAT != 0)
                    {
                        if (item.VATAccountId > 0)
                        {
                            stAccountId = item.VATAccountId;
                        }
                        else
                        {
                            stAccountId = item.ContraAccount.Id;
                        }
                        debitValue = item.VAT;
                        debitValueInCC = item.VAT * _headerData.ExchangeRate;
                    }
                    else
                    {
                        if (item.CSTAccountId > 0)
                        {
                            stAccountId = item.CSTAccountId;
                        }
                        else
                        {
                            stAccountId = item.ContraAccount.Id;
                        }
                        debitValue = item.CST;
                        debitValueInCC = item.CST * _headerData.ExchangeRate;
                    }

                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, j, item.DateAsString, _headerData.Branch.Id, item.Party.Id, stAccountId, 0, debitValue, item.LineInfo, 0, 0, debitValueInCC);
                }
            }

            // This recomputes the same rounding as the summary, so the posted roundoff equals the
            // Roundoff attribute written there.
            var billValue = Math.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            var roundOffValue = billValue - filterList.Sum(x => x.Net);

            if (roundOffValue != 0)
            {
                var objGeneralSettingsRoundoffSettingsData = LoginUserSession._getGeneralSettingsData;
                // When the setting equals 1, the roundoff goes to the purchase roundoff account
                // from the general settings. Any other value sends it to the first line's contra
                // account. Either way, the choice is stored in _headerData.RoundoffAccount and
                // stays there after the call.
                if (objGeneralSettingsRoundoffSettingsData.DoNotPostToPurchaseAccount == 1)
                {
                    _headerData.RoundoffAccount = objGeneralSettingsRoundoffSettingsData.PurchaseRoundoffAccount.BaseData;
                }
                else
                {
                    _headerData.RoundoffAccount = filterList[0].ContraAccount;
                }

                decimal creditValue = 0, debitValue = 0;
                decimal creditInCC = 0, debitInCC = 0;
                // The sign decides which pair of amount arguments is filled, and the amount is
                // always kept positive. For example, a roundoff of -0.49 becomes a credit value of
                // 0.49.
                if (roundOffValue < 0)
                {
                    creditValue = Math.Abs(roundOffValue);
                    creditInCC = Math.Abs(creditValue * _headerData.ExchangeRate);
                }
                else
                {
                    debitValue = roundOffValue;
                    debitInCC = Math.Abs(debitValue * _headerData.ExchangeRate);
                }
                // The roundoff row uses row number 0, an empty line info and the first line's date
                // and party. Indexing filterList[0] cannot fail here, because an empty list sums
                // to 0 and so never reaches this branch.
                new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, 0, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.RoundoffAccount.Id, creditValue, debitValue, string.Empty, 0, debitInCC, creditInCC);
            }

            // The footer totals only decide whether this section runs. The rows themselves come
            // from chargesDeductionsValidList, numbered by p from 1 and passed with 1 where body
            // rows pass 0. With an empty filterList, the reads of filterList[0] in this section
            // throw.
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                int p = 0;
                foreach (var item in chargesDeductionsValidList)
                {
                    p = p + 1;

                    // Each charge can post VAT and then CST, and either one falls back to the
                    // charge's own account when its tax account id is not positive. The account
                    // row then follows.
                    if (item.VAT != 0)
                    {
                        long vatAccountId = 0;
                        if (item.VATAccountId > 0)
                        {
                            vatAccountId = item.VATAccountId;
                        }
                        else
                        {
                            vatAccountId = item.Account.Id;
                        }
                        // The amount in company currency is the VAT times the exchange rate,
                        // as for the line taxes above.
                        new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, p, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, vatAccountId, 0, item.VAT, item.LineInfo, 1, 0, item.VAT * _headerData.ExchangeRate);
                    }
                    if (item.CST != 0)
                    {
                        long cstAccountId = 0;
                        if (item.CSTAccountId > 0)
                        {
                            cstAccountId = item.CSTAccountId;
                        }
                        else
                        {
                            cstAccountId = item.Account.Id;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, p, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, cstAccountId, 0, item.CST, item.LineInfo, 1, 0, item.CST * _headerData.ExchangeRate);
                    }

                    // Deductions and Charges go on one row with the company currency amounts
                    // supplied by the item, so a charge line with both values yields a single row.
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, p, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, item.Account.Id, item.Deductions, item.Charges, item.LineInfo, 1, item.DeductionsInCC, item.ChargesInCC);
                }
            }

            // Payment rows are numbered by k from 1 and passed with 2 in the argument where body
            // rows pass 0. The amounts in company currency come from each payment item.
            if (_footerData.Payments != 0)
            {
                k = 0;
                foreach (var item in paymentsValidList)
                {
                    k = k + 1;
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, k, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, item.Account.Id, item.Amount, 0, item.LineInfo, 2, item.AmountInCC, 0);
                }
            }
            return xElementLedger;
        }

        /// <summary>
        /// Records incoming stock, one row per line that is kept, plus an extra row for any free
        /// quantity. Location, branch and storage bin come from the header.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            var xElementStockLedger = new XElement("StockLedger");
            var i = 0;
            foreach (var item in filterList)
            {
                i = i + 1;
                // Lines whose pending type is RequirementDocumentPlan are skipped, but i has
                // already advanced. Row numbers therefore still match line positions and can have
                // gaps.
                if (!item.PendingTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.PendingType.RequirementDocumentPlan)))
                {
                    // The base quantity and gross value go in the first quantity and value pair,
                    // and the second pair is zero.
                    var xElementStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i, item.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, item.QtyInBase, item.Gross, 0,0,item.Size.Id,item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    xElementStockLedger.Add(xElementStockLedgerData);

                    // Free quantity gets its own row under the same row number with a zero value,
                    // so it adds stock without adding cost.
                    if (item.FreeQty > 0)
                    {
                        var xElementStockLedgerData1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i, item.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, item.FreeQty, 0, 0, 0, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        xElementStockLedger.Add(xElementStockLedgerData1);
                    }
                }
            }
            return xElementStockLedger;
        }

        /// <summary>
        /// Writes one row per body line with the raw tax account ids, zero or negative ones
        /// included. The ledger fallback to the contra account is not applied here.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForImportSave(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            var xElementBodyTaxAccounts = new XElement("BodyTaxAccounts");
            var i = 0;
            foreach (var item in filterList)
            {
                i = i + 1;
                var xElementBodyTaxAccountsData = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", i),
                        new XAttribute("VATAccountId", item.VATAccountId),
                        new XAttribute("CSTAccountId", item.CSTAccountId),
                        new XAttribute("STAccountId", item.STAccountId),
                        new XAttribute("BEDAccountId", item.BEDAccountId),
                        new XAttribute("EdCessAccountId", item.EdCessAccountId),
                        new XAttribute("SHEdCessAccountId", item.SHEdCessAccountId));
                xElementBodyTaxAccounts.Add(xElementBodyTaxAccountsData);
            }
            return xElementBodyTaxAccounts;
        }

        #endregion

        #region Xml Export For Purchase Return

        /// <summary>
        /// Like the purchase version, but the row has the PurchaseReturns type and is keyed to the
        /// first line's party instead of the header party. It shares the same _pendingId counter.
        /// For any party that is not cash or a bank payment gateway, an empty filterList throws
        /// when filterList[0] is read.
        /// </summary>
        public XElement GetPendingBalanceDataXElementPurchaseReturnsForImport(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            var xElementPendingBalance = new XElement("Pending");

            if (_headerData.Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Cash)) == false && _headerData.Party.TypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.BankPaymentGateWayAccount)) == false)
            {
                this._pendingId = this._pendingId + 1;
                var xElementData = new XElement("PendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.PurchaseReturns)),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", filterList[0].Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingToBranchId", 0),
                        new XAttribute("PendingValue", filterList.Sum(x => x.Net)));
                xElementPendingBalance.Add(xElementData);
            }
            return xElementPendingBalance;
        }

        /// <summary>
        /// Mirrors the purchase ledger for returns by putting every line amount and tax in the
        /// other pair of amount arguments. It posts no bill discount, charge, deduction or payment
        /// rows.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForPurchaseReturnsForImport(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            var xElementLedger = new XElement("Ledger");
            int j = 0;
            foreach (var item in filterList)
            {
                j = j + 1;
                if (item.AssVal != 0)
                {
                    // The assessable value uses the item's own AssValInCC, just as the purchase
                    // side does.
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, j, item.DateAsString, _headerData.Branch.Id, item.Party.Id, item.ContraAccount.Id, item.AssVal, 0, item.LineInfo, 0, item.AssValInCC, 0);
                }
                if (item.ST != 0)
                {
                    long stAccountId = 0;
                    if (item.STAccountId > 0)
                    {
                        stAccountId = item.STAccountId;
                    }
                    else
                    {
                        stAccountId = item.ContraAccount.Id;
                    }
                    // The return amount in company currency is ST times the header exchange rate,
                    // the same conversion used for purchases.
                    var creditInCC = item.ST * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, j, item.DateAsString, _headerData.Branch.Id, item.Party.Id, stAccountId, item.ST, 0, item.LineInfo, 0, creditInCC, 0);
                }
                if (item.EdCess != 0)
                {
                    long edCessAccountId = 0;
                    if (item.EdCessAccountId > 0)
                    {
                        edCessAccountId = item.EdCessAccountId;
                    }
                    else
                    {
                        edCessAccountId = item.ContraAccount.Id;
                    }
                    var creditInCC = item.EdCess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, j, item.DateAsString, _headerData.Branch.Id, item.Party.Id, edCessAccountId, item.EdCess, 0, item.LineInfo, 0, creditInCC, 0);
                }
                if (item.SHEdCess != 0)
                {
                    long shEdCessAccountId = 0;
                    if (item.SHEdCessAccountId > 0)
                    {
                        shEdCessAccountId = item.SHEdCessAccountId;
                    }
                    else
                    {
                        shEdCessAccountId = item.ContraAccount.Id;
                    }
                    var creditInCC = item.SHEdCess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, j, item.DateAsString, _headerData.Branch.Id, item.Party.Id, shEdCessAccountId, item.SHEdCess, 0, item.LineInfo, 0, creditInCC, 0);
                }
                // The same VAT-over-CST precedence applies here as in the purchase ledger.
                if (item.VAT != 0 || item.CST != 0)
                {
                    decimal creditValue = 0;
                    decimal creditInCC = 0;

                    long stAccountId = 0;
                    if (item.VAT != 0)
                    {
                        if (item.VATAccountId > 0)
                        {
                            stAccountId = item.VATAccountId;
                        }
                        else
                        {
                            stAccountId = item.ContraAccount.Id;
                        }
                        creditValue = item.VAT;
                        creditInCC = item.VAT * _headerData.ExchangeRate;
                    }
                    else
                    {
                        if (item.CSTAccountId > 0)
                        {
                            stAccountId = item.CSTAccountId;
                        }
                        else
                        {
                            stAccountId = item.ContraAccount.Id;
                        }
                        creditValue = item.CST;
                        creditInCC = item.CST * _headerData.ExchangeRate;
                    }

                    new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, j, item.DateAsString, _headerData.Branch.Id, item.Party.Id, stAccountId, creditValue, 0, item.LineInfo, 0, creditInCC, 0);
                }
            }

            var billValue = Math.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            var roundOffValue = billValue - filterList.Sum(x => x.Net);

            // Here the posted amount is the roundoff itself. Its side is chosen from the sign of
            // the value computed just above.
            if (roundOffValue != 0)
            {
                // The roundoff account is chosen by the same setting as for purchases and is also
                // stored in _headerData.RoundoffAccount.
                var objGeneralSettingsRoundoffSettingsData = LoginUserSession._getGeneralSettingsData;
                if (objGeneralSettingsRoundoffSettingsData.DoNotPostToPurchaseAccount == 1)
                {
                    _headerData.RoundoffAccount = objGeneralSettingsRoundoffSettingsData.PurchaseRoundoffAccount.BaseData;
                }
                else
                {
                    _headerData.RoundoffAccount = filterList[0].ContraAccount;
                }

                decimal creditValue = 0, debitValue = 0;
                decimal creditInCC = 0, debitInCC = 0;
                if (roundOffValue < 0)
                {
                    creditValue = Math.Abs(roundOffValue);
                    creditInCC = Math.Abs(creditValue * _headerData.ExchangeRate);
                }
                else
                {
                    debitValue = roundOffValue;
                    debitInCC = Math.Abs(debitValue * _headerData.ExchangeRate);
                }
                // The roundoff row here uses row number 1, where the purchase ledger uses 0.
                new VoucherDataHelper().AddLedgerDataXElement(xElementLedger, _menuItemId, _transId, 1, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.RoundoffAccount.Id, debitValue, creditValue, string.Empty, 0, debitInCC, creditInCC);
            }
            return xElementLedger;
        }

        /// <summary>
        /// Records outgoing stock, writing exactly one row for every line. Base quantity and gross
        /// value go in the second quantity and value pair, and the first pair is zero. No line is
        /// skipped by pending type, and free quantity gets no row of its own.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutputForImport(List<ProductionFENTAZAPurchaseBodyData> filterList)
        {
            var xElementStockLedger = new XElement("StockLedger");
            var i = 0;
            foreach (var item in filterList)
            {
                i = i + 1;
                var xElementStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i, item.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, 0, 0, item.QtyInBase, item.Gross, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                xElementStockLedger.Add(xElementStockLedgerData);
            }
            return xElementStockLedger;
        }
        #endregion
    }
}
