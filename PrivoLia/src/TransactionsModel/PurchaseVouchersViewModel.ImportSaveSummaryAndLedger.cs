
/*
 * Builds the XML fragments used to save one imported purchase bill: a Summary of row totals,
 * Pending records for the party balance and for the form value, a Ledger of account postings, and
 * a StockLedger of quantities. Each method takes the bill's rows as filterList, and charges,
 * deductions and payments are matched to the bill through the first row's RefBillNo. The methods
 * share _menuItemId, _transId, _headerData and _footerData, and the two pending builders also
 * share the _pendingId counter. The pending and ledger builders round through
 * RoundOffCalculationForRoundOffTypeForImport, while the summary builder does its own
 * nearest-whole rounding. Every method that reads filterList[0] needs a non-empty list.
 */
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;


using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using System.Data.SqlClient;
using System.Data.OleDb;

using System.Xml.XPath;
using System.Xml.Serialization;
using System.Xml.Linq;

using System.Drawing.Printing;

using System.Management;
using PrintDocument = System.Drawing.Printing.PrintDocument;

using Microsoft.VisualBasic.FileIO;
using System.Windows.Controls;

using PrivoLia.TransactionsModel;

using System.Windows.Forms;
using System.Windows;
using TalleTor.Constants;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {

        #region GetDataXElementForImportSave

        /// <summary>
        /// Totals a bill's rows into one SummaryData element wrapped in Summary. Most attributes
        /// are plain sums over filterList. The bill-level fields (additional discount, BED,
        /// charges, deductions, payment, bill discount, TDS, other costs) are written as 0 here. An
        /// empty list is accepted: every Sum yields 0, so the element carries zeros.
        /// _footerData.RoundoffType must be set, because its Id is read.
        /// </summary>
        public XElement GetSummaryDataXElementForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            #region define

            decimal netAfterChargesAndDeduction = 0;
            decimal roundOffValue = 0;

            #endregion

            #region get value

            // Rounds the summed Net to a whole number with midpoints away from zero, whatever the
            // roundoff type name is. For example, 1234.50 becomes 1235 and 1234.49 becomes 1234.
            netAfterChargesAndDeduction = Math.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            // Roundoff is the signed difference between the rounded and raw sums: 1235 − 1234.50 =
            // 0.50, and 1234 − 1234.49 = −0.49.
            roundOffValue = netAfterChargesAndDeduction - filterList.Sum(x => x.Net);

            #endregion

            #region Add XElement

            var newSummaryDataElement = new XElement("Summary");
                                        
            // The EdCess attribute carries EdCess plus Cess, since no separate Cess attribute is
            // written. Balance repeats BillValue because Payment and Adjusted are written as 0.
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
                                                  new XAttribute("Roundoff", roundOffValue),
                                                  new XAttribute("BillValue", netAfterChargesAndDeduction),
                                                  new XAttribute("Adjusted", 0),
                                                  new XAttribute("Payment", 0),
                                                  new XAttribute("Balance", netAfterChargesAndDeduction),
                                                  new XAttribute("BillDiscRate", 0),
                                                  new XAttribute("BillDisc", 0),
                                                  new XAttribute("TDS", 0),
                                                  new XAttribute("OtherCosts", 0)
                                              );

            newSummaryDataElement.Add(summaryData);

            #endregion

            //return
            return newSummaryDataElement;
        }
        
        /// <summary>
        /// Builds the party pending record for one bill. The first row supplies RefBillNo, party
        /// and party type, so an empty filterList makes the indexing throw. Charges, deductions and
        /// payments are gathered from the view model's own data sources, not from arguments.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            var newPendingBalanceDataElement = new XElement("Pending");

            #region Get charges and deduction and payment amount

            decimal chargesAmount = 0;
            decimal deductionsAmount = 0;
            decimal paymentsAmount = 0;
            decimal pendingBalance = 0;

            // Counts only charge and deduction lines that belong to this bill (same RefBillNo as
            // the first row) and carry an account with Id > 0. Lines without an account are left
            // out of the totals.
            List<ChargesDeductionData> chargesDeductionItems = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList<ChargesDeductionData>();
            if (chargesDeductionItems != null && chargesDeductionItems.Count > 0)
            {
                chargesAmount = chargesDeductionItems.Sum(x => x.Charges);
                deductionsAmount = chargesDeductionItems.Sum(x => x.Deductions);
            }

            // Payments are filtered the same way: same RefBillNo and an account Id > 0.
            List<PaymentsData> paymentsItems = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList<PaymentsData>();
            if (paymentsItems != null && paymentsItems.Count > 0)
            {
                paymentsAmount = paymentsItems.Sum(x => x.Amount);
            }

            #endregion

            #region Get BillDiscRate

            decimal netAfterChargesAndDeduction = 0;
            decimal roundOffValue = 0;
            // When the row-wise bill-discount option is on, _footerData.BillDisc is not
            // subtracted; otherwise it is. Example: Net 1000.40, charges 50, deductions 10 and
            // BillDisc 20 give 1040.40 with the option on and 1020.40 with it off.
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                netAfterChargesAndDeduction = filterList.Sum(x => x.Net) + chargesAmount - deductionsAmount;
            else
                netAfterChargesAndDeduction = filterList.Sum(x => x.Net) + chargesAmount - deductionsAmount - _footerData.BillDisc;

            // Rounds according to the footer's roundoff type. For example, 1040.40 under Nearest
            // Rupee becomes 1040.
            netAfterChargesAndDeduction = RoundOffCalculationForRoundOffTypeForImport(netAfterChargesAndDeduction);
            roundOffValue = netAfterChargesAndDeduction - (filterList.Sum(x => x.Net) + +chargesAmount - deductionsAmount);
            // Pending is the rounded bill less payments: 1040 − 1100 = −60. The sign is dropped
            // when written, so PendingValue would be 60.
            pendingBalance = netAfterChargesAndDeduction - paymentsAmount;

            // A pending record is written only when the party's TypeId is not Supplier,
            // Sundry_Creditors or Manufacturer. For those three types the returned Pending element
            // is empty.
            if (!filterList[0].Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Supplier)) &&
                !filterList[0].Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Sundry_Creditors)) &&
                !filterList[0].Party.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Manufacturer)))
            {
                // _pendingId is a counter shared with the form pending method. Each added
                // PendingData takes the next value, so the ids depend on the order in which the
                // two methods are called.
                _pendingId = _pendingId + 1;
                #region Add  xml element

                // The record is keyed by the party (PendingBaseId) and the header branch, with RNo
                // fixed at 1 and PendingItemId at 0.
                var newPendingPartyBillElement = new XElement("PendingData",
                                                                      new XAttribute("PendingId", _pendingId),
                                                                      new XAttribute("MenuItemId", _menuItemId),
                                                                      new XAttribute("TransId", _transId),
                                                                      new XAttribute("RNo", 1),
                                                                      new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.PartyBill_Purchase)), //Input Party Pending
                                                                      new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                      new XAttribute("PendingBaseId", filterList[0].Party.Id),
                                                                      new XAttribute("PendingItemId", 0),
                                                                      new XAttribute("PendingValue", Math.Abs(pendingBalance)),
                                                                      new XAttribute("PendingToBranchId", 0)
                                                                 );

                newPendingBalanceDataElement.Add(newPendingPartyBillElement);
                #endregion
            }

            #endregion

            //return
            return newPendingBalanceDataElement;
        }

        /// <summary>
        /// Maps the footer's roundoff type, matched by its Name text, to a rounding of the amount,
        /// and returns the rounded amount itself, not the difference. Names are compared exactly,
        /// so any other name, including a different letter case, falls through to the nearest-whole
        /// default. Example with 99.5: Nearest Rupee gives 100, Nearest Next Rupee 100, Lowest
        /// Rupee 99, and None 99.5.
        /// </summary>
        private decimal RoundOffCalculationForRoundOffTypeForImport(decimal netAfterChargesAndDeduction)
        {
            decimal roundOffValue = 0;

            if (_footerData.RoundoffType.Name == "Nearest Rupee")
            {
                roundOffValue = Math.Round(netAfterChargesAndDeduction, 0, MidpointRounding.AwayFromZero);
            }
            else if (_footerData.RoundoffType.Name == "Nearest Next Rupee")
            {
                // Ceiling moves toward positive infinity, so negative amounts move toward zero:
                // −2.3 becomes −2.
                roundOffValue = Math.Ceiling(netAfterChargesAndDeduction);
            }
            else if (_footerData.RoundoffType.Name == "Lowest Rupee")
            {
                // Floor moves toward negative infinity: −2.3 becomes −3.
                roundOffValue = Math.Floor(netAfterChargesAndDeduction);
            }
            else if (_footerData.RoundoffType.Name == "None")
            {
                roundOffValue = netAfterChargesAndDeduction;
            }
            else
            {
                // Any unrecognised type name gets nearest-whole rounding with midpoints away from
                // zero, the same as Nearest Rupee.
                roundOffValue = Math.Round(netAfterChargesAndDeduction, 0, MidpointRounding.AwayFromZero);
            }
            return roundOffValue;
        }

        /// <summary>
        /// Builds a pending record for the bill value only when the header's FCForm flag is 1 and
        /// the footer BillValue is non-zero. Otherwise the returned Pending element is empty. From
        /// data, only the party Id is read.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForFormsForImport(PurchaseVouchersBodyData data)
        {
            var newPendingBalanceDataElement = new XElement("Pending");

            //on form
            if (_headerData.FCForm == 1)
            {
                if (_footerData.BillValue != 0)
                {
                    int pendingTypeId = 0;
                    // Only a positive bill value gets the FormXI_InputCapital type. A negative
                    // value keeps type 0 and is written with its sign, unlike the party pending
                    // record, which writes an absolute value.
                    if (_footerData.BillValue > 0)
                    {
                        pendingTypeId = Convert.ToInt32(LandevelEnums.PendingType.FormXI_InputCapital);
                    }

                    // Takes the next id from the same _pendingId counter that the party pending
                    // method advances.
                    _pendingId = _pendingId + 1;
                    #region Add  xml element

                    var newPendingFormBillElement = new XElement("PendingData",
                                                                          new XAttribute("MenuItemId", _menuItemId),
                                                                          new XAttribute("TransId", _transId),
                                                                          new XAttribute("PendingId", _pendingId),
                                                                          new XAttribute("RNo", 1),
                                                                          new XAttribute("PendingTypeId", pendingTypeId),
                                                                          new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                                          new XAttribute("PendingBaseId", data.Party.Id),
                                                                          new XAttribute("PendingItemId", 0),
                                                                          new XAttribute("PendingValue", _footerData.BillValue),
                                                                          new XAttribute("PendingToBranchId", 0)
                                                                     );

                    newPendingBalanceDataElement.Add(newPendingFormBillElement);

                    #endregion
                }
            }

            //return
            return newPendingBalanceDataElement;
        }

        /// <summary>
        /// Builds the Ledger element for one bill. It posts the assessable value and each tax per
        /// row, then the bill discount, roundoff, charge and deduction lines with their taxes, and
        /// finally payments, all against the first row's party through
        /// VoucherDataHelper.AddLedgerDataXElement. The two amounts after the account id go into
        /// the slots the roundoff section fills with roundOffDr and roundOffCr, and the last two
        /// arguments are their CC counterparts. The lists passed in are what get posted as charges
        /// and payments; the view model sources are read here only to work out the roundoff.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForImportSave(List<PurchaseVouchersBodyData> filterList, List<PrivoLia.TransactionsModel.ChargesDeductionData> chargesDeductionsValidList, List<PaymentsData> paymentsValidList)
        {
            XElement newLedgerDataElement = new XElement("Ledger");

            // i is the 1-based row number attached to every posting of that row. After the loop it
            // equals filterList.Count, and the bill discount posting reuses it.
            int i = 0;
            foreach (PurchaseVouchersBodyData data in filterList)
            {
                i++;

                #region AssVal

                // Posts the assessable value to the row's contra account in the second amount
                // slot. Its CC value is the row's own AssValInCC rather than the amount multiplied
                // by the exchange rate.
                if (data.AssVal != 0)
                {
                    //0 ledger
                    new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, i,
                                                                data.DateAsString, _headerData.Branch.Id, data.Party.Id, data.ContraAccount.Id,
                                                                0, data.AssVal,
                                                                data.LineInfo, 0, 0, data.AssValInCC);
                }
                #endregion

                #region ST

                // Each tax posts to its own account when one is set (Id > 0), and otherwise falls
                // back to the row's contra account. Its CC value is the amount times the header
                // exchange rate; for example, ST 18 at rate 1.5 gives 27.
                if (data.ST != 0)
                {
                    long accountToPost = 0;
                    if (data.STAccountId > 0)
                    {
                        accountToPost = data.STAccountId;
                    }
                    else
                    {
                        accountToPost = data.ContraAccount.Id;
                    }

                    decimal stInCC = data.ST * _headerData.ExchangeRate;

                    //0 ledger
                    new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, i,
                                                                data.DateAsString, _headerData.Branch.Id, data.Party.Id, accountToPost,
                                                                0, data.ST,
                                                                data.LineInfo, 0, 0, stInCC);
                }

                #endregion ST

                #region EdCess

                // Uses the same account fallback and exchange-rate conversion as ST. A zero amount
                // is skipped, so no empty posting is written.
                if (data.EdCess != 0)
                {
                    long accountToPost = 0;
                    if (data.EdCessAccountId > 0)
                    {
                        accountToPost = data.EdCessAccountId;
                    }
                    else
                    {
                        accountToPost = data.ContraAccount.Id;
                    }

                    decimal edcessInCC = data.EdCess * _headerData.ExchangeRate;

                    //0 ledger
                    new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, i,
                                                                data.DateAsString, _headerData.Branch.Id, data.Party.Id, accountToPost,
                                                                0, data.EdCess,
                                                                data.LineInfo, 0, 0, edcessInCC);
                }
                #endregion EdCess

                #region SHEdCess

                // SHEdCess follows the same pattern, with SHEdCessAccountId as its dedicated
                // account.
                if (data.SHEdCess != 0)
                {
                    long accountToPost = 0;
                    if (data.SHEdCessAccountId > 0)
                    {
                        accountToPost = data.SHEdCessAccountId;
                    }
                    else
                    {
                        accountToPost = data.ContraAccount.Id;
                    }

                    decimal shedcessInCC = data.SHEdCess * _headerData.ExchangeRate;

                    //0 ledger
                    new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, i,
                                                                data.DateAsString, _headerData.Branch.Id, data.Party.Id, accountToPost,
                                                                0, data.SHEdCess,
                                                                data.LineInfo, 0, 0, shedcessInCC);
                }
                #endregion SHEdCess

                #region Cess

                // Cess gets its own posting here, although the summary folds it into the EdCess
                // attribute.
                if (data.Cess != 0)
                {
                    long accountToPost = 0;
                    if (data.CessAccountId > 0)
                    {
                        accountToPost = data.CessAccountId;
                    }
                    else
                    {
                        accountToPost = data.ContraAccount.Id;
                    }

                    decimal cessInCC = data.Cess * _headerData.ExchangeRate;

                    //0 ledger
                    new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, i,
                                                                data.DateAsString, _headerData.Branch.Id, data.Party.Id, accountToPost,
                                                                0, data.Cess,
                                                                data.LineInfo, 0, 0, cessInCC);
                }
                #endregion Cess

                #region VAT/CST

                // VAT and CST share one posting per row. When VAT is non-zero it is posted and CST
                // is not posted for that row; CST is posted only when VAT is zero.
                if (data.VAT != 0 || data.CST != 0)
                {
                    decimal scAmt = 0;
                    decimal scAmtInCC = 0;
                    long accountToPost = 0;

                    if (data.VAT != 0)
                    {
                        if (data.VATAccountId > 0)
                        {
                            accountToPost = data.VATAccountId;
                        }
                        else
                        {
                            accountToPost = data.ContraAccount.Id;
                        }
                        scAmt = data.VAT;
                        scAmtInCC = data.VAT * _headerData.ExchangeRate;
                    }
                    else
                    {
                        if (data.CSTAccountId > 0)
                        {
                            accountToPost = data.CSTAccountId;
                        }
                        else
                        {
                            accountToPost = data.ContraAccount.Id;
                        }
                        scAmt = data.CST;
                        scAmtInCC = data.CST * _headerData.ExchangeRate;
                    }

                    //0 ledger
                    new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, i,
                                                                data.DateAsString, _headerData.Branch.Id, data.Party.Id, accountToPost,
                                                                0, scAmt,
                                                                data.LineInfo, 0, 0, scAmtInCC);
                }
                #endregion VAT/CST
            }

            #region Bill Discount

            // The footer bill discount is posted once, in the first amount slot, to the first
            // row's contra account, with row number i (the last row's number). It is posted
            // whether or not the row-wise bill-discount option is on.
            if (_footerData.BillDisc != 0)
            {
                decimal billDiscInCC = _footerData.BillDisc * _headerData.ExchangeRate;
                //0 ledger
                new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, i,
                                                            filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, filterList[0].ContraAccount.Id,
                                                            _footerData.BillDisc, 0,
                                                            string.Empty, 0, billDiscInCC, 0);
            }
            #endregion

            #region Get charges and deduction

            decimal chargesAmount = 0;
            decimal deductionsAmount = 0;
            decimal paymentsAmount = 0;
            decimal roundOffValue = 0;

            // Repeats the pending method's RefBillNo and account filter. The resulting charges and
            // deductions totals feed the roundoff computed below.
            List<ChargesDeductionData> chargesDeductionItems = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList<ChargesDeductionData>();
            if (chargesDeductionItems != null && chargesDeductionItems.Count > 0)
            {
                chargesAmount = chargesDeductionItems.Sum(x => x.Charges);
                deductionsAmount = chargesDeductionItems.Sum(x => x.Deductions);
            }

            List<PaymentsData> paymentsItems = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList<PaymentsData>();
            if (paymentsItems != null && paymentsItems.Count > 0)
            {
                paymentsAmount = paymentsItems.Sum(x => x.Amount);
            }

            decimal netAfterChargesAndDeduction = 0;

            netAfterChargesAndDeduction = filterList.Sum(x => x.Net) + chargesAmount - deductionsAmount;
            // As in the pending method, the footer BillDisc is subtracted only when the row-wise
            // option is off.
            if (LoginUserOptions.CalculateRowWiseBillDiscRateInPurchase)
                netAfterChargesAndDeduction = filterList.Sum(x => x.Net) + chargesAmount - deductionsAmount;
            else
                netAfterChargesAndDeduction = filterList.Sum(x => x.Net) + chargesAmount - deductionsAmount - _footerData.BillDisc;

            decimal roundedNet = RoundOffCalculationForRoundOffTypeForImport(netAfterChargesAndDeduction);
            // roundOffValue is the rounded amount minus the unrounded one. Under Nearest Rupee,
            // 1040.40 gives −0.40 and 1040.60 gives +0.40; type None gives 0, which skips the
            // posting.
            roundOffValue = roundedNet - netAfterChargesAndDeduction;
            #endregion

            #region "Roundoff"

            if (roundOffValue != 0)
            {
                #region if roundoffAccount is null, take contraAccount

                // The chosen account is written into _headerData.RoundoffAccount, so it stays on
                // the header after this call. It is the general settings' purchase roundoff
                // account when DoNotPostToPurchaseAccount is 1, and otherwise the first row's
                // contra account.
                var getLoginUserSessionData = LoginUserSession._getGeneralSettingsData;
                if (getLoginUserSessionData.DoNotPostToPurchaseAccount == 1)
                {
                    _headerData.RoundoffAccount = getLoginUserSessionData.PurchaseRoundoffAccount.BaseData;
                }
                else
                {
                    _headerData.RoundoffAccount = filterList[0].ContraAccount;
                }
                #endregion

                decimal roundOffDr = 0, roundOffCr = 0;
                decimal roundOffDrInCC = 0, roundOffCrInCC = 0;

                // The debit or credit side is picked from the sign of roundOffValue computed just
                // above.
                if (roundOffValue < 0)
                {
                    // A roundoff of −0.40 goes into the first slot as 0.40, while +0.40 goes into
                    // the second slot. CC values are kept non-negative with Math.Abs.
                    roundOffDr = Math.Abs(roundOffValue);
                    roundOffDrInCC = Math.Abs(roundOffDr * _headerData.ExchangeRate);
                }
                else
                {
                    roundOffCr = roundOffValue;
                    roundOffCrInCC = Math.Abs(roundOffCr * _headerData.ExchangeRate);
                }

                // Roundoff is posted with row number 0, outside the 1-based numbering used for row
                // postings.
                new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, 0,
                                                          filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.RoundoffAccount.Id,
                                                          roundOffDr, roundOffCr,
                                                          string.Empty, 0, roundOffDrInCC, roundOffCrInCC);
            }
            #endregion

            #region Charges And Deduction

            // The check uses the footer totals, not the list: when both footer Charges and
            // Deductions are 0, nothing in chargesDeductionsValidList is posted. j numbers each
            // line from 1, and every posting in this block passes type argument 1.
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                int j = 0;
                foreach (ChargesDeductionData data in chargesDeductionsValidList)
                {
                    j++;
                    #region "VAT"
                    // A charge line's tax falls back to the line's own account rather than a
                    // contra account, and its CC value is the tax amount passed without
                    // exchange-rate conversion.
                    if (data.VAT != 0)
                    {
                        long accountToPost = 0;
                        if (data.VATAccountId > 0)
                        {
                            accountToPost = data.VATAccountId;
                        }
                        else
                        {
                            accountToPost = data.Account.Id;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, j,
                                                                    filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, accountToPost,
                                                                    0, data.VAT,
                                                                    data.LineInfo, 1, 0, data.VAT);
                    }
                    #endregion

                    #region "ST"
                    if (data.ST != 0)
                    {
                        long accountToPost = 0;
                        if (data.STAccountId > 0)
                        {
                            accountToPost = data.STAccountId;
                        }
                        else
                        {
                            accountToPost = data.Account.Id;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, j,
                                                                    filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, accountToPost,
                                                                    0, data.ST,
                                                                    data.LineInfo, 1, 0, data.ST);
                    }
                    #endregion

                    #region "Cess"
                    if (data.Cess != 0)
                    {
                        long accountToPost = 0;
                        if (data.CessAccountId > 0)
                        {
                            accountToPost = data.CessAccountId;
                        }
                        else
                        {
                            accountToPost = data.Account.Id;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, j,
                                                                    filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, accountToPost,
                                                                    0, data.Cess,
                                                                    data.LineInfo, 1, 0, data.Cess);
                    }
                    #endregion

                    #region "CST"
                    if (data.CST != 0)
                    {
                        long accountToPost = 0;
                        if (data.CSTAccountId > 0)
                        {
                            accountToPost = data.CSTAccountId;
                        }
                        else
                        {
                            accountToPost = data.Account.Id;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, j,
                                                                    filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, accountToPost,
                                                                    0, data.CST,
                                                                    data.LineInfo, 1, 0, data.CST);
                    }
                    #endregion

                    // Posts the charge or deduction line itself, with Deductions in the first slot
                    // and Charges in the second, plus the line's own CC amounts.
                    new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, j,
                                                                filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, data.Account.Id,
                                                                data.Deductions, data.Charges,
                                                                data.LineInfo, 1, data.DeductionsInCC, data.ChargesInCC);
                }
            }
            #endregion
            #region Payments

            // Payments are also checked against the footer total. Each payment gets its own
            // 1-based number k and type argument 2, with Amount in the first slot and AmountInCC
            // as its CC value.
            if (_footerData.Payments != 0)
            {
                int k = 0;
                foreach (PaymentsData data in paymentsValidList)
                {
                    k++;

                    new VoucherDataHelper().AddLedgerDataXElement(newLedgerDataElement, _menuItemId, _transId, k,
                                                                filterList[0].DateAsString, _headerData.Branch.Id, filterList[0].Party.Id, data.Account.Id,
                                                                data.Amount, 0,
                                                                data.LineInfo, 2, data.AmountInCC, 0);
                }
            }
            #endregion

            //return
            return newLedgerDataElement;
        }

        /// <summary>
        /// Builds StockLedger entries for the bill's rows. Each row gets one entry for its base
        /// quantity valued at AssVal, plus a zero-value entry for free quantity when FreeQty &gt;
        /// 0. Branch, location and storage bin come from the header; product, size and color come
        /// from each row.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            var newLedgerDataElement = new XElement("StockLedger");

            int i = 0;
            foreach (PurchaseVouchersBodyData data in filterList)
            {
                // i advances before the purchase-order check, so skipped rows still use up a
                // number. Rows 1, 2 (a purchase order) and 3 produce entries numbered 1 and 3.
                i++;

                if (data.PendingTypeId == Convert.ToInt32(LandevelEnums.PendingType.PurchaseOrder))
                {
                    //dont add stockledger entry for Purchase Order
                    continue;
                }

                #region Qty

                XElement newStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i,
                                                                        data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id,
                                                                        data.QtyInBase, data.AssVal, 0,
                                                                        0, data.Size.Id, data.Color.Id, _headerData.StorageBin.Id);
                newLedgerDataElement.Add(newStockLedgerData);
                #endregion

                #region Free Qty

                // The free-quantity entry shares the row number of the main entry, passes FreeQty
                // as it is rather than a base quantity, and carries a value of 0.
                if (data.FreeQty > 0)
                {
                    XElement newStockLedgerData1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i,
                                                    data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id,
                                                    data.FreeQty, 0, 0,
                                                    0, data.Size.Id, data.Color.Id, _headerData.StorageBin.Id);
                    newLedgerDataElement.Add(newStockLedgerData1);
                }
                #endregion
            }
            //return
            return newLedgerDataElement;
        }
        #endregion
    }
}
