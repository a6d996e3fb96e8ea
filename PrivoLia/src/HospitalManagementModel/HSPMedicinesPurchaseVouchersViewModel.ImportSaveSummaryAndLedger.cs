/*
 * Builds the XML fragments used to save one imported purchase bill: a Summary element with column
 * totals, Pending elements for the party's outstanding balance and for form tracking, and a Ledger
 * element with one entry per posted amount. All of them read the shared _menuItemId, _transId,
 * _headerData and _footerData state. Both pending builders increment the shared _pendingId
 * counter, so their call order decides which ids the rows get. The charges, deductions and
 * payments for the bill are found by the first row's RefBillNo. The pending and ledger builders
 * round the bill through the footer's round-off type, so they agree on the rounded total.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using System.Collections.Generic;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        #region Save


        /// <summary>
        /// Totals every numeric column of the bill's rows into a single SummaryData element;
        /// filterList is expected to hold the rows of one bill.
        /// </summary>
        public XElement GetSummaryDataXElementForImportSave(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            // The bill value is always rounded to the nearest whole unit, half away from zero,
            // here; it does not go through RoundOffCalculationForRoundOffTypeForImport. For
            // example, nets of 100.40 and 50.35 sum to 150.75, so bv is 151 and roundoffValue is
            // 0.25. A sum of 150.50 also gives 151.
            decimal bv = decimal.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            decimal roundoffValue = bv - filterList.Sum(x => x.Net);

            XElement rootElement = new XElement("Summary");
            // Cess is folded into the EdCess total. Charges, deductions and payments are written
            // as 0, so Balance equals BillValue.
            XElement summaryData = new XElement("SummaryData",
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
                new XAttribute("EdCess", filterList.Sum(x => x.EdCess) + filterList.Sum(x => x.Cess)),
                new XAttribute("SHEdCess", filterList.Sum(x => x.SHEdCess)),
                new XAttribute("CST", filterList.Sum(x => x.CST)),
                new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                new XAttribute("AddlVAT", 0),
                new XAttribute("Net", filterList.Sum(x => x.Net)),
                new XAttribute("Charges", 0),
                new XAttribute("Deductions", 0),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", roundoffValue),
                new XAttribute("BillValue", bv),
                new XAttribute("Adjusted", 0),
                new XAttribute("Payment", 0),
                new XAttribute("Balance", bv),
                new XAttribute("BillDiscRate", 0),
                new XAttribute("BillDisc", 0),
                new XAttribute("TDS", 0),
                new XAttribute("OtherCosts", 0));
            rootElement.Add(summaryData);
            return rootElement;
        }

        /// <summary>
        /// Works out what the party still owes on the bill after charges, deductions, bill
        /// discount, rounding and payments, and emits at most one PendingData row for it.
        /// filterList must not be empty, because its first row supplies the bill number and the
        /// party.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForImportSave(List<MedicinesPurchaseVouchersBodyData> filterList)
        {
            XElement pendingData = new XElement("Pending");

            decimal charges = 0;
            decimal deductions = 0;
            decimal payments = 0;
            decimal balance = 0;

            // Only charge and deduction rows for the same bill number with a real account (Id
            // above 0) are counted. The payments lookup below uses the same filter.
            List<ChargesDeductionData> chargesDeductionsList = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (chargesDeductionsList != null && chargesDeductionsList.Count > 0)
            {
                charges = chargesDeductionsList.Sum(x => x.Charges);
                deductions = chargesDeductionsList.Sum(x => x.Deductions);
            }
            List<PaymentsData> paymentsList = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (paymentsList != null && paymentsList.Count > 0)
            {
                payments = paymentsList.Sum(x => x.Amount);
            }

            decimal glossBV = 0;

            // When the row-wise bill discount option is on, the rows' Net is not reduced by the
            // footer bill discount again here. When it is off, the footer BillDisc is subtracted.
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                glossBV = (filterList.Sum(x => x.Net)) + (charges) - (deductions);
            else
                glossBV = (filterList.Sum(x => x.Net)) + (charges) - (deductions) - (_footerData.BillDisc);

            // Example with the option off: a net of 1000.60, charges of 20, deductions of 5 and a
            // BillDisc of 10 give 1005.60. Under "Nearest Rupee" that rounds to 1006. With
            // payments of 500 the balance is 506.
            decimal roundoff = RoundOffCalculationForRoundOffTypeForImport(glossBV);
            decimal roundoffDivVal = roundoff - glossBV;
            balance = roundoff - payments;

            // Cash, bank and consumer parties get no pending row, so the returned Pending element
            // is empty for them.
            if (!(filterList[0].Party.TypeId.Equals(Convert.ToInt32(MstTypeId.CashLedger)) || filterList[0].Party.TypeId.Equals(Convert.ToInt32(MstTypeId.BankLedger)) || filterList[0].Party.TypeId.Equals(Convert.ToInt32(MstTypeId.Consumers))))
            {
                // Incremented before use, so ids continue from whatever earlier calls left in
                // _pendingId.
                _pendingId = _pendingId + 1;
                XElement obj = new XElement("PendingData",
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.SalesPendingAmount)),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", filterList[0].Party.Id),
                    new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", Math.Abs(balance)),
                    new XAttribute("PendingToBranchId", 0));
                pendingData.Add(obj);
            }
            return pendingData;
        }

        /// <summary>
        /// Picks the rounding by exact match on the round-off type's Name. Any name not listed,
        /// including a null name, falls back to nearest-unit rounding. For 1005.40, the results are
        /// 1005 for nearest, 1006 for next, 1005 for lowest and 1005.40 for "None".
        /// </summary>
        private Decimal RoundOffCalculationForRoundOffTypeForImport(decimal netAfterChargesAndDeduction)
        {
            decimal roundoff = 0;
            if (_footerData.RoundoffType.Name == "Nearest Rupee")
            {
                roundoff = Decimal.Round(netAfterChargesAndDeduction, 0, MidpointRounding.AwayFromZero);
            }
            else if (_footerData.RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling and Floor work on the signed value, so a negative total such as -2.30
                // gives -2 here and -3 under "Lowest Rupee".
                roundoff = Math.Ceiling(netAfterChargesAndDeduction);
            }
            else if (_footerData.RoundoffType.Name == "Lowest Rupee")
            {
                roundoff = Math.Floor(netAfterChargesAndDeduction);
            }
            else if (_footerData.RoundoffType.Name == "None")
            {
                roundoff = netAfterChargesAndDeduction;
            }
            else
            {
                roundoff = Decimal.Round(netAfterChargesAndDeduction, 0, MidpointRounding.AwayFromZero);
            }
            return roundoff;
        }

        /// <summary>
        /// Adds one form-tracking PendingData row for the footer's bill value, only when the
        /// header's FCForm flag is 1 and the bill value is nonzero. Otherwise the Pending element
        /// comes back empty.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForFormsForImport(MedicinesPurchaseVouchersBodyData data)
        {
            XElement pendingData = new XElement("Pending");
            if (_headerData.FCForm == 1)
            {
                if (_footerData.BillValue != 0)
                {
                    // A negative bill value leaves the pending type at 0, while the row is still
                    // written with that negative value.
                    Int32 pendingType = 0;
                    if (_footerData.BillValue > 0)
                    {
                        pendingType = Convert.ToInt32(PendingType.Form1);
                    }

                    _pendingId = _pendingId + 1;
                    XElement obj = new XElement("PendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", pendingType),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", data.Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", _footerData.BillValue),
                        new XAttribute("PendingToBranchId", 0));
                    pendingData.Add(obj);
                }
            }
            return pendingData;
        }

        /// <summary>
        /// Builds the bill's ledger entries. For each row it posts the assessable value and each
        /// nonzero tax. It then posts the footer bill discount, the rounding difference, the taxes
        /// on each charge or deduction, each charge or deduction itself, and each payment.
        /// filterList must not be empty. The two valid lists are posted as given, while the
        /// rounding uses the data sources filtered by bill number.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForImportSave(List<MedicinesPurchaseVouchersBodyData> filterList, List<ChargesDeductionData> chargesDeductionsValidList, List<PaymentsData> paymentsValidList)
        {
            XElement ledgerData = new XElement("Ledger");
            Int32 lino = 0;

            foreach (MedicinesPurchaseVouchersBodyData data in filterList)
            {
                // The line number advances once per row, even for a row that posts nothing. All of
                // a row's entries share that number.
                lino = lino + 1;
                if (data.AssVal != 0)
                {
                    // Uses the row's precomputed AssValInCC, whereas the tax entries below derive
                    // their second amount by multiplying by the header exchange rate.
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, lino, data.DateAsString, _headerData.Branch.Id, data.Party.Id, data.ContraAccount.Id, 0, data.AssVal, data.LineInfo, 0, 0, data.AssValInCC);
                }
                if (data.ST != 0)
                {
                    Int64 acc = 0;
                    // A tax with no account of its own (id 0 or below) is posted to the row's
                    // contra account. The same fallback applies to each tax below.
                    if (data.STAccountId > 0) { acc = data.STAccountId; } else { acc = data.ContraAccount.Id; }
                    decimal accInCC = data.ST * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, lino, data.DateAsString, _headerData.Branch.Id, data.Party.Id, acc, 0, data.ST, data.LineInfo, 0, 0, accInCC);
                }
                if (data.EdCess != 0)
                {
                    Int64 acc2 = 0;
                    if (data.EdCessAccountId > 0) { acc2 = data.EdCessAccountId; } else { acc2 = data.ContraAccount.Id; }
                    decimal accInCC = data.EdCess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, lino, data.DateAsString, _headerData.Branch.Id, data.Party.Id, acc2, 0, data.EdCess, data.LineInfo, 0, 0, accInCC);
                }
                if (data.SHEdCess != 0)
                {
                    Int64 acc3 = 0;
                    if (data.SHEdCessAccountId > 0) { acc3 = data.SHEdCessAccountId; } else { acc3 = data.ContraAccount.Id; }
                    decimal accInCC = data.SHEdCess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, lino, data.DateAsString, _headerData.Branch.Id, data.Party.Id, acc3, 0, data.SHEdCess, data.LineInfo, 0, 0, accInCC);
                }
                if (data.Cess != 0)
                {
                    Int64 acc4 = 0;
                    if (data.CessAccountId > 0) { acc4 = data.CessAccountId; } else { acc4 = data.ContraAccount.Id; }
                    decimal accInCC = data.Cess * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, lino, data.DateAsString, _headerData.Branch.Id, data.Party.Id, acc4, 0, data.Cess, data.LineInfo, 0, 0, accInCC);
                }
                if (data.VAT != 0 || data.CST != 0)
                {
                    decimal tax = 0;
                    decimal taxInCC = 0;
                    Int64 acc5 = 0;
                    // Only one entry is made for VAT and CST. When both are nonzero, only the VAT
                    // amount and VAT account are used.
                    if (data.VAT != 0)
                    {
                        if (data.VATAccountId > 0) { acc5 = data.VATAccountId; } else { acc5 = data.ContraAccount.Id; }
                        tax = data.VAT;
                        taxInCC = data.VAT * _headerData.ExchangeRate;
                    }
                    else
                    {
                        if (data.CSTAccountId > 0) { acc5 = data.CSTAccountId; } else { acc5 = data.ContraAccount.Id; }
                        tax = data.CST;
                        taxInCC = data.CST * _headerData.ExchangeRate;
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, lino, data.DateAsString, _headerData.Branch.Id, data.Party.Id, acc5, 0, tax, data.LineInfo, 0, 0, taxInCC);
                }
            }



            if (_footerData.BillDisc != 0)
            {
                decimal inCC = _footerData.BillDisc * _headerData.ExchangeRate;
                // Posted in the opposite amount slot from the row entries, under the last row's
                // line number and the first row's date, party and contra account.
                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, lino, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, filterList[0].ContraAccount.Id, _footerData.BillDisc, 0, string.Empty, 0, inCC, 0);
            }

            decimal charges = 0;
            decimal deductions = 0;
            decimal payments = 0;
            decimal balance = 0;

            List<ChargesDeductionData> chargesDeductionsList = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (chargesDeductionsList != null && chargesDeductionsList.Count > 0)
            {
                charges = chargesDeductionsList.Sum(x => x.Charges);
                deductions = chargesDeductionsList.Sum(x => x.Deductions);
            }
            List<PaymentsData> paymentsList = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (paymentsList != null && paymentsList.Count > 0)
            {
                payments = paymentsList.Sum(x => x.Amount);
            }

            decimal gvalue = 0;

            // This mirrors the bill total in GetPendingBalanceDataXElementForImportSave, so the
            // rounding difference posted here matches the rounded balance used for the pending
            // row.
            gvalue = (filterList.Sum(x => x.Net)) + (charges) - (deductions);

            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                gvalue = (filterList.Sum(x => x.Net)) + (charges) - (deductions);
            else
                gvalue = (filterList.Sum(x => x.Net)) + (charges) - (deductions) - (_footerData.BillDisc);

            decimal roundoff = RoundOffCalculationForRoundOffTypeForImport(gvalue);
            decimal roundoffDivVal = roundoff - gvalue;
            balance = roundoff - payments;


            // The rounding difference is posted only when it is nonzero. Which side it goes to is
            // chosen by the sign of roundoffDivVal computed here.
            if (roundoffDivVal != 0)
            {
                // This branch also overwrites _headerData.RoundoffAccount, so later readers of the
                // header see the account chosen here.
                GeneralSettingsRoundoffSettingsData generalSettings = LoginUserSession._getGeneralSettingsData;
                if (generalSettings.DoNotPostToPurchaseAccount == 1)
                {
                    _headerData.RoundoffAccount = generalSettings.PurchaseRoundoffAccount.BaseData;
                }
                else
                {
                    _headerData.RoundoffAccount = filterList[0].ContraAccount;
                }
                decimal drAmt = 0;
                decimal crAmt = 0;
                decimal drAmtInCC = 0;
                decimal crAmtInCC = 0;
                // A negative difference means the total was rounded down. For example, 1005.40
                // rounds to 1005, giving -0.40, which goes in the drAmt slot. 1005.60 rounds to
                // 1006, giving +0.40, which goes in the crAmt slot.
                if (roundoffDivVal < 0)
                {
                    drAmt = Math.Abs(roundoffDivVal);
                    drAmtInCC = Math.Abs(drAmt * _headerData.ExchangeRate);
                }
                else
                {
                    crAmt = roundoffDivVal;
                    crAmtInCC = Math.Abs(crAmt * _headerData.ExchangeRate);
                }
                // The round-off entry uses line number 0 rather than a row's line number.
                new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, 0, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.RoundoffAccount.Id, drAmt, crAmt, string.Empty, 0, drAmtInCC, crAmtInCC);
            }

            // The footer totals decide whether charges are posted at all. The entries themselves
            // come from chargesDeductionsValidList, numbered from 1 on their own counter, with 1
            // in the slot where row entries pass 0.
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                Int32 lin = 0;
                foreach (ChargesDeductionData data in chargesDeductionsValidList)
                {
                    lin = lin + 1;
                    if (data.VAT != 0)
                    {
                        Int64 acc1 = 0;
                        // The fallback for a charge's tax account is the charge's own account, not
                        // the row contra account.
                        if (data.VATAccountId > 0) { acc1 = data.VATAccountId; } else { acc1 = data.Account.Id; }
                        // Taxes on charges are converted by the header exchange rate for the
                        // in-company-currency position, like the row taxes above.
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, lin, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, acc1, 0, data.VAT, data.LineInfo, 1, 0, data.VAT * _headerData.ExchangeRate);
                    }
                    if (data.ST != 0)
                    {
                        Int64 acc2 = 0;
                        if (data.STAccountId > 0) { acc2 = data.STAccountId; } else { acc2 = data.Account.Id; }
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, lin, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, acc2, 0, data.ST, data.LineInfo, 1, 0, data.ST * _headerData.ExchangeRate);
                    }
                    if (data.Cess != 0)
                    {
                        Int64 acc3 = 0;
                        if (data.CessAccountId > 0) { acc3 = data.CessAccountId; } else { acc3 = data.Account.Id; }
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, lin, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, acc3, 0, data.Cess, data.LineInfo, 1, 0, data.Cess * _headerData.ExchangeRate);
                    }
                    if (data.CST != 0)
                    {
                        Int64 acc4 = 0;
                        if (data.CSTAccountId > 0) { acc4 = data.CSTAccountId; } else { acc4 = data.Account.Id; }
                        new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, lin, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, acc4, 0, data.CST, data.LineInfo, 1, 0, data.CST * _headerData.ExchangeRate);
                    }
                    // The charge or deduction itself goes to its account, with Deductions and
                    // Charges in the same two slots and their precomputed InCC values.
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, lin, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, data.Account.Id, data.Deductions, data.Charges, data.LineInfo, 1, data.DeductionsInCC, data.ChargesInCC);
                }
            }
            // Payments are posted only when the footer payment total is nonzero. Each payment's
            // Amount goes in the same slot as deductions, with 2 in the slot where charges pass 1.
            if (_footerData.Payments != 0)
            {
                Int32 linN = 0;
                foreach (PaymentsData data in paymentsValidList)
                {
                    linN = linN + 1;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerData, _menuItemId, _transId, linN, filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, data.Account.Id, data.Amount, 0, data.LineInfo, 2, data.AmountInCC, 0);
                }
            }
            return ledgerData;
        }

        #endregion Save

    }
}
