/*
 * Builds the XML fragments for two kinds of save: a multi-invoice sales save (pending balance,
 * summary and payment accounts) and a stock transfer (header and to-location header). The three
 * sales methods take their bill number and party only from the first row of filterList. Each keeps
 * the charges, deductions and payments whose RefBillNo matches that number and whose account id is
 * positive. They share one calculation: net plus charges minus deductions, rounded to a whole
 * number, then less payments. All methods read shared instance state such as _menuItemId, _transId
 * and _headerData, and the pending method also advances the shared _pendingId counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Newtonsoft.Json;
using PrivoLia.TransactionsModel;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        /// <summary>
        /// filterList must hold at least one row, because filterList[0] is read directly and an
        /// empty list makes the indexer throw. Rows after the first add to the Net total but do not
        /// change which bill or party is used.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesInvoicesMultiple(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement PendingElement = new XElement("Pending");
            decimal partyChargesTotal = 0m;
            decimal partyDeductionTotal = 0m;
            decimal partyPaymentTotal = 0m;
            decimal PendingValue = 0m;
            // The Account.Id > 0 test drops rows with no account chosen. If no row matches, both
            // totals stay 0.
            List<ChargesDeductionData> partyChargesDeductionList = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (partyChargesDeductionList != null && partyChargesDeductionList.Count > 0)
            {
                partyChargesTotal = partyChargesDeductionList.Sum(x => x.Charges);
                partyDeductionTotal = partyChargesDeductionList.Sum(x => x.Deductions);
            }
            List<PaymentsData> partyPaymentsList = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (partyPaymentsList != null && partyPaymentsList.Count > 0)
            {
                partyPaymentTotal = partyPaymentsList.Sum(x => x.Amount);
            }
            // Example: nets of 100.30 and 50.20 give 150.50, plus charges of 10 and minus
            // deductions of 0.25 gives 160.25. Rounding to 0 decimals gives 160. A midpoint such
            // as 160.50 goes away from zero to 161, and -160.50 goes to -161.
            decimal PendingBillValue = filterList.Sum(x => x.Net) + partyChargesTotal - partyDeductionTotal;
            decimal PendingRoundOff = Math.Round(PendingBillValue, 0, MidpointRounding.AwayFromZero);
            decimal TotalFooterRoundOff = PendingRoundOff - PendingBillValue;
            // Pending is measured against the rounded bill, not the raw one. With the 160 above
            // and payments of 60, PendingValue is 100. If payments exceed the bill, the result is
            // negative.
            PendingValue = PendingRoundOff - partyPaymentTotal;
            var PartyMstData = lh.GetPartyMstData(filterList[0].Party.Id);
            // A pending row is written only when the party's master type is none of cash, bank or
            // insurance customers. For those three types the method returns an empty Pending
            // element and _pendingId is left unchanged.
            if (!PartyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.CashCustomers)) && !PartyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.BankCustomers)) && !PartyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.InsuranceCustomers)))
            {
                // _pendingId is incremented before use, so each written row gets the previous
                // value plus one. Repeated calls keep advancing the counter across invoices.
                _pendingId += 1;

                // Only one PendingData row is written, so RNo is fixed at 1. Math.Abs stores only
                // the magnitude: an overpayment of 40 and an amount due of 40 both record 40.
                XElement PendingData = new XElement("PendingData",
                 new XAttribute("MenuItemId", _menuItemId),
                 new XAttribute("TransId", _transId),
                 new XAttribute("PendingId", _pendingId),
                 new XAttribute("RNo", 1),
                 new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.SIBills)),
                 new XAttribute("PendingBranchId", _headerData.Branch.Id),
                 new XAttribute("PendingBaseId", filterList[0].Party.Id),
                 new XAttribute("PendingItemId", 0),
                 new XAttribute("PendingValue", Math.Abs(PendingValue)),
                 new XAttribute("PendingToBranchId", 0)
                 );
                PendingElement.Add(PendingData);
            }
            return PendingElement;
        }
        /// <summary>
        /// Repeats the filtering and rounding of the pending method, then emits one SummaryData
        /// row. Its quantity, value and tax columns are sums over every row in filterList.
        /// </summary>
        public XElement GetSummaryDataXElementForSalesInvoicesMultiple(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            decimal partyChargesTotal = 0m;
            decimal partyDeductionTotal = 0m;
            decimal partyPaymentTotal = 0m;
            List<ChargesDeductionData> partyChargesDeductionList = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (partyChargesDeductionList != null && partyChargesDeductionList.Count > 0)
            {
                partyChargesTotal = partyChargesDeductionList.Sum(x => x.Charges);
                partyDeductionTotal = partyChargesDeductionList.Sum(x => x.Deductions);
            }
            List<PaymentsData> partyPaymentsList = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (partyPaymentsList != null && partyPaymentsList.Count > 0)
            {
                partyPaymentTotal = partyPaymentsList.Sum(x => x.Amount);
            }
            // Roundoff is the rounded value minus the raw value. For 160.25 the bill value is 160
            // and Roundoff is -0.25; for 160.50 it is 161 and +0.50. Balance is the bill value
            // minus payments and, unlike PendingValue, keeps its sign.
            decimal PendingBillValue = filterList.Sum(x => x.Net) + partyChargesTotal - partyDeductionTotal;
            decimal PendingRoundOff = Math.Round(PendingBillValue, 0, MidpointRounding.AwayFromZero);
            decimal TotalFooterRoundOff = PendingRoundOff - PendingBillValue;
            decimal BillBalance = PendingRoundOff - partyPaymentTotal;
            XElement SummaryElement = new XElement("Summary");
            // The EdCess attribute adds the EdCess and Cess sums together. BED, AddlVAT, Adjusted,
            // BillDisc, TDS and OtherCosts are written as fixed zeros. RoundoffTypeId comes from
            // the footer, while the Roundoff amount is recomputed here.
            XElement SummaryData = new XElement("SummaryData",
                                     new XAttribute("MenuItemId", _menuItemId),
                                     new XAttribute("TransId", _transId),
                                     new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                                     new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                                     new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                                     new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                                     new XAttribute("AddlDisc", filterList.Sum(x => x.AddlDisc)),
                                     new XAttribute("GrossMinusDisc", filterList.Sum(x => x.GrossMinusDisc)),
                                     new XAttribute("AssVal", filterList.Sum(x => x.AssVal)),
                                     new XAttribute("ServiceTax", filterList.Sum(x => x.ST)),
                                     new XAttribute("BED", 0m),
                                     new XAttribute("EdCess", filterList.Sum(x => x.EdCess) + filterList.Sum(x => x.Cess)),
                                     new XAttribute("SHEdCess", filterList.Sum(x => x.SHEdCess)),
                                     new XAttribute("CST", filterList.Sum(x => x.CST)),
                                     new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                                     new XAttribute("AddlVAT", 0m),
                                     new XAttribute("Net", filterList.Sum(x => x.Net)),
                                     new XAttribute("Charges", partyChargesTotal),
                                     new XAttribute("Deductions", partyDeductionTotal),
                                     new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                                     new XAttribute("Roundoff", TotalFooterRoundOff),
                                     new XAttribute("BillValue", PendingRoundOff),
                                     new XAttribute("Adjusted", 0m),
                                     new XAttribute("Payment", partyPaymentTotal),
                                     new XAttribute("Balance", BillBalance),
                                     new XAttribute("BillDiscRate", 0m),
                                     new XAttribute("BillDisc", 0m),
                                     new XAttribute("TDS", 0m),
                                     new XAttribute("OtherCosts", 0m)
                                     );
            SummaryElement.Add(SummaryData);
            return SummaryElement;
        }
        /// <summary>
        /// Writes one Accounts row for each payment matching the first row's RefBillNo and having a
        /// positive account id. When nothing matches, an empty Accounts element is returned.
        /// </summary>
        public XElement GetPaymentsDataXElementForSIImportSave(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            XElement AccountsElement = new XElement("Accounts");
            List<PaymentsData> partyPaymentsList = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (partyPaymentsList != null && partyPaymentsList.Count > 0)
            {
                // RNo numbers the rows 1, 2, 3 in the order the matching payments appear in
                // _paymentsDataSource.
                int RNo = 0;
                foreach (var x in partyPaymentsList)
                {
                    RNo += 1;
                    // All values are positional, so their order must match the signature of
                    // vdh.GetAccountsDataXElement. The payment amount is passed in two slots, the
                    // party comes from filterList[0], and the instrument fields and AmountInCC are
                    // taken from each payment.
                    XElement AccountsData = vdh.GetAccountsDataXElement(
                        _menuItemId, _transId, RNo, filterList[0].Party.Id, x.Account.Id, x.Amount, 0m, 0m, 0m, 0m,
                        x.Amount, x.Executive.Id, 0, _headerData.Division.Id, 0, 0, 0, 0, 0, 0, 0, 0, x.LineInfo,
                        string.Empty, 0m, x.InstrumentType, x.InstrumentNo, x.InstrumentDate, x.InstrumentDetails, 0, 0, x.AmountInCC, 0, 0m);
                    AccountsElement.Add(AccountsData);
                }
            }
            return AccountsElement;
        }
        /// <summary>
        /// The menu item is always SalesDelNote, whatever _menuItemId holds, and the transaction id
        /// comes from the caller rather than _transId. Date uses the header's string form. DueDate
        /// and LRDate are both today's local date as yyyy-MM-dd, and BRSClearDate is the session
        /// default date.
        /// </summary>
        public XElement GetHeaderDataXElementForStockTransfer(long transId)
        {
            XElement HeaderElement = new XElement("Header");
            XElement HeaderData = new XElement("HeaderData",
                             new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesDelNote)),
                             new XAttribute("TransId", transId),
                             new XAttribute("Date", _headerData.DateAsString),
                             new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                             new XAttribute("BranchId", _headerData.Branch.Id),
                             new XAttribute("LocationId", _headerData.Location.Id),
                             new XAttribute("WarehouseId", 0),
                             new XAttribute("AccountId", 0),
                             new XAttribute("ContraAccountId", 0),
                             new XAttribute("VATAccountId", 0),
                             new XAttribute("RoundoffAccountId", 0),
                             new XAttribute("VoucherTypeId", _headerData.BaseData.Id),
                             new XAttribute("ExecutiveId", _headerData.Executive.Id),
                             new XAttribute("DepartmentId", 0),
                             new XAttribute("DivisionId", _headerData.Division.Id),
                             new XAttribute("ProjectId", 0),
                             new XAttribute("ProfitCentreId", 0),
                             new XAttribute("CostCentreId", 0),
                             new XAttribute("AreaId", 0),
                             new XAttribute("BeatId", 0),
                             new XAttribute("RouteId", 0),
                             new XAttribute("TaxTypeId", 0),
                             new XAttribute("PriceListId", _headerData.PriceList.Id),
                             new XAttribute("AgentId", 0),
                             new XAttribute("TransporterId", 0),
                             new XAttribute("OrderVNoId", 0),
                             new XAttribute("MRVNoId", 0),
                             new XAttribute("RefBillNo", _headerData.RefBillNo),
                             new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                             new XAttribute("LRNo", string.Empty),
                             new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                             new XAttribute("Remarks", _headerData.Remarks),
                             new XAttribute("CSTAccountId", 0),
                             new XAttribute("TaxClassId", 0),
                             new XAttribute("ServiceTaxAccountId", 0),
                             new XAttribute("BEDAccountId", 0),
                             new XAttribute("EdCessAccountId", 0),
                             new XAttribute("SHEdCessAccountId", 0),
                             new XAttribute("Broker", _headerData.Broker),
                             new XAttribute("Waybill", _headerData.Waybill),
                             new XAttribute("Vehicle", _headerData.Vehicle),
                             new XAttribute("Driver", _headerData.Driver),
                             new XAttribute("CurrencyId", _headerData.Currency.Id),
                             new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                             new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                             new XAttribute("BinId", _headerData.StorageBin.Id),
                             new XAttribute("BRSStatus", string.Empty),
                             new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                             );
            HeaderElement.Add(HeaderData);
            return HeaderElement;
        }
        /// <summary>
        /// The destination location and branch are the header's own location and branch. Only the
        /// bin changes, taken from the bin argument, which must not be null. RNo is fixed at 0, and
        /// the menu item is again SalesDelNote.
        /// </summary>
        public XElement GetHeaderToLocationDataXElementForStockTransfer(long transId, CommonMstData bin)
        {
            XElement HeaderToLocationElement = new XElement("ToLocationHeader");
            XElement HeaderToLocationData = new XElement("ToLocationHeaderData",
                             new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesDelNote)),
                             new XAttribute("TransId", transId),
                             new XAttribute("RNo", 0),
                             new XAttribute("ToLocationId", _headerData.Location.Id),
                             new XAttribute("ToBranchId", _headerData.Branch.Id),
                             new XAttribute("ToBinId", bin.Id)
                             );
            HeaderToLocationElement.Add(HeaderToLocationData);
            return HeaderToLocationElement;
        }
    }
}
