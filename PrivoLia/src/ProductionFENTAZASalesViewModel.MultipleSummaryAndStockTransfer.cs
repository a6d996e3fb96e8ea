/*
 * Builds the XML fragments saved with a sales invoice import and with a stock transfer: a pending
 * adjustment, a summary of totals, payment account rows, and the transfer's header and destination
 * header. The pending and summary builders each recompute the same bill value: the Net total of
 * the body rows, plus charges, minus deductions, rounded to a whole unit, with payments then
 * subtracted to give the balance. Charges, deductions and payments are matched on the first body
 * row's RefBillNo. All the builders read shared view-model state such as _menuItemId, _transId and
 * _headerData, and the pending builder also advances _pendingId. The three builders that take
 * filterList read filterList[0], so that list must hold at least one row.
 */
namespace PrivoLia
{
    using BrivaVio;

    using TalleTor;
    using TalleTor.DataModel;
    using TalleTor.Constants;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.Linq;


    using PrivoLia.TransactionsModel;
    using System.Windows.Threading;

    public partial class ProductionFENTAZASalesViewModel
    {
        /// <summary>
        /// Returns a Pending element holding at most one PendingData row, which carries the bill's
        /// outstanding balance for the first row's party.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesInvoicesMultiple(List<ProductionFENTAZASalesBodyData> filterList)
        {
            // The wrapper is returned even when no row is added, so callers always get a Pending
            // element.
            XElement pendingXelement = new XElement("Pending");
            decimal Charges = 0, Deductions = 0; decimal Payments = 0; decimal Balance = 0;
            // Only rows with a positive account id count, and only the first body row's RefBillNo
            // is matched; other rows' bill numbers are not compared.
            List<ChargesDeductionData> chargesDeductionFilterList = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            // When no charges or deductions row matches, both totals stay 0.
            if (chargesDeductionFilterList != null && chargesDeductionFilterList.Count > 0)
            {
                Charges = chargesDeductionFilterList.Sum(x => x.Charges);
                Deductions = chargesDeductionFilterList.Sum(x => x.Deductions);
            }
            // Payments are filtered the same way as charges, so an unassigned payment line with
            // account id 0 does not reduce the balance.
            List<PaymentsData> paymentsFilterList = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (paymentsFilterList != null && paymentsFilterList.Count > 0)
            {
                Payments = paymentsFilterList.Sum(x => x.Amount);
            }
            decimal BillValue; BillValue = 0;
            BillValue = filterList.Sum(x => x.Net) + Charges - Deductions;
            // Example: Net 1000.40, charges 50 and deductions 10 give 1040.40, which rounds to
            // 1040; with payments of 300 the balance is 740. A value of 1040.50 rounds up to 1041,
            // because midpoints go away from zero.
            decimal RoundoffValue = decimal.Round(BillValue, 0, MidpointRounding.AwayFromZero);
            decimal RoundOff = RoundoffValue - BillValue;
            Balance = RoundoffValue - Payments;
            // The party type is checked on the first body row's party, the one PendingBaseId below
            // is taken from.
            PartyMstData miner = lh.GetPartyMstData(filterList[0].Party.Id);
            // For a party of either of these two account-group types the Pending element is
            // returned empty.
            if(!miner.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Pharmacy_Account_Group))&& !miner.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.Pharma_Account_Group)))
            {
                // Incremented before use and kept on the view model, so each call that adds a row
                // gets the next id.
                _pendingId = _pendingId + 1;
                // PendingValue is the absolute balance, so the sign is dropped. For example,
                // payments of 1100 on a bill of 1040 give a balance of -60, which is written as
                // 60.
                XElement pendingElement = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("PendingId", _pendingId), new XAttribute("RNo", 1), new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.Sales_Advance_Adjustment)), new XAttribute("PendingBranchId", _headerData.Branch.Id), new XAttribute("PendingBaseId", filterList[0].Party.Id), new XAttribute("PendingItemId", 0), new XAttribute("PendingValue", Math.Abs(Balance)), new XAttribute("PendingToBranchId", 0));
                pendingXelement.Add(pendingElement);
            }
            return pendingXelement;
        }
        /// <summary>
        /// Returns a Summary element with one SummaryData row totalling the body rows. The bill
        /// arithmetic repeats the pending builder's steps, so both must change together to keep
        /// Balance consistent.
        /// </summary>
        public XElement GetSummaryDataXElementForSalesInvoicesMultiple(List<ProductionFENTAZASalesBodyData> filterList)
        {
            decimal Charges = 0, Deductions = 0; decimal Payments = 0; decimal Balance = 0;
            List<ChargesDeductionData> chargesDeductionFilterList = _chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (chargesDeductionFilterList != null && chargesDeductionFilterList.Count > 0)
            {
                Charges = chargesDeductionFilterList.Sum(x => x.Charges);
                Deductions = chargesDeductionFilterList.Sum(x => x.Deductions);
            }
            List<PaymentsData> paymentsFilterList = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (paymentsFilterList != null && paymentsFilterList.Count > 0)
            {
                Payments = paymentsFilterList.Sum(x => x.Amount);
            }
            decimal BillValue; BillValue = 0;
            // Net here is summed over every row in filterList, while charges and payments come
            // only from the first row's RefBillNo.
            BillValue = filterList.Sum(x => x.Net) + Charges - Deductions;
            decimal RoundoffValue = decimal.Round(BillValue, 0, MidpointRounding.AwayFromZero);
            decimal RoundOff = RoundoffValue - BillValue;
            Balance = RoundoffValue - Payments;
            XElement summaryXElement = new XElement("Summary");
            // BillValue is written as the rounded amount and Roundoff as the rounded minus the
            // unrounded value, so 1040.40 gives BillValue 1040 and Roundoff -0.40. BED, AddlVAT,
            // Adjusted, BillDiscRate, BillDisc, TDS and OtherCosts are always written as zero.
            XElement summaryElement = new XElement("SummaryData",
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
                       new XAttribute("BED", 0.0000m),
                       new XAttribute("EdCess", filterList.Sum(x => x.EdCess)), new XAttribute("SHEdCess", filterList.Sum(x => x.SHEdCess)),
                       new XAttribute("CST", filterList.Sum(x => x.CST)),
                       new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                       new XAttribute("AddlVAT", 0.0000m),
                       new XAttribute("Net", filterList.Sum(x => x.Net)),
                       new XAttribute("Charges", Charges),
                       new XAttribute("Deductions", Deductions),
                       new XAttribute("RoundoffTypeId", (_footerData.RoundoffType.Id)),
                       new XAttribute("Roundoff", RoundOff), new XAttribute("BillValue", RoundoffValue),
                       new XAttribute("Adjusted", 0.0000m),
                       new XAttribute("Payment", Payments),
                       new XAttribute("Balance", Balance), new XAttribute("BillDiscRate", 0.0000m), new XAttribute("BillDisc", 0.0000m), new XAttribute("TDS", 0.0000m), new XAttribute("OtherCosts", 0.0000m));
            summaryXElement.Add(summaryElement);
            return summaryXElement;
        }
        /// <summary>
        /// Returns an Accounts element with one row per payment matching the first body row's
        /// RefBillNo and a positive account id, each posted against the first row's party.
        /// </summary>
        public XElement GetPaymentsDataXElementForSIImportSave(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement accountsXElement = new XElement("Accounts");
            List<PaymentsData> paymentsFilterList = _paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo) && x.Account.Id > 0).ToList();
            if (paymentsFilterList != null && paymentsFilterList.Count > 0)
            {
                // RNo numbers the rows 1, 2, 3 in the order the payments source yields them.
                int rNo = 0;
                foreach (PaymentsData rowItem in paymentsFilterList)
                {
                    rNo = rNo + 1;
                    XElement accountsElement = vdh.GetAccountsDataXElement(_menuItemId, _transId, rNo, filterList[0].Party.Id, rowItem.Account.Id, rowItem.Amount, 0, 0, 0, 0, rowItem.Amount, rowItem.Executive.Id, 0, _headerData.Division.Id, 0, 0, 0, 0, 0, 0, 0, 0, rowItem.LineInfo, string.Empty, 0, rowItem.InstrumentType, rowItem.InstrumentNo, rowItem.InstrumentDate, rowItem.InstrumentDetails, 0, 0, rowItem.AmountInCC);
                    accountsXElement.Add(accountsElement);
                }
            }
            // When no payment matches, an empty Accounts element is returned.
            return accountsXElement;
        }
        /// <summary>
        /// Returns a Header element for a stock transfer. MenuItemId is fixed to Stock_Transfer
        /// instead of _menuItemId, and the transaction id comes from the caller rather than
        /// _transId.
        /// </summary>
        public XElement GetHeaderDataXElementForStockTransfer(long transId)
        {
            XElement headerXElement = new XElement("Header");
            // Date, location, branch, bin and reference fields are copied from the current sales
            // header. DueDate and LRDate take today's date as yyyy-MM-dd, and the account and tax
            // ids are written as zero.
            XElement headerElement = new XElement("HeaderData",
                new XAttribute("MenuItemId", (int)MenuItemId.Stock_Transfer),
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
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", (_headerData.Executive.Id)),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", (_headerData.Division.Id)), new XAttribute("ProjectId", 0), new XAttribute("ProfitCentreId", 0), new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0), new XAttribute("BeatId", 0), new XAttribute("RouteId", 0), new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", (_headerData.PriceList.Id)), new XAttribute("AgentId", 0), new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0), new XAttribute("MRVNoId", 0), new XAttribute("RefBillNo", _headerData.RefBillNo), new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", string.Empty), new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0), new XAttribute("TaxClassId", 0), new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0), new XAttribute("EdCessAccountId", 0), new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker), new XAttribute("Waybill", _headerData.Waybill), new XAttribute("Vehicle", _headerData.Vehicle), new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id), new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id), new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", (_headerData.StorageBin.Id)),
                new XAttribute("BRSStatus", string.Empty), new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerXElement.Add(headerElement);
            return headerXElement;
        }
        /// <summary>
        /// Returns the destination header for the transfer. ToLocationId and ToBranchId repeat the
        /// current header's location and branch, so only ToBinId, taken from the bin argument, can
        /// differ from the source written by the header builder.
        /// </summary>
        public XElement GetHeaderToLocationDataXElementForStockTransfer(long transId, CommonMstData bin)
        {
            XElement headerToLocationXElement = new XElement("ToLocationHeader");
            // RNo is written as 0 and the transaction id is the caller's, so it should be the same
            // transId passed to the header builder for the same transfer.
            XElement headerToLocationElement = new XElement("ToLocationHeaderData",
                       new XAttribute("MenuItemId", (int)MenuItemId.Stock_Transfer),
                       new XAttribute("TransId", transId),
                       new XAttribute("RNo", 0),
                       new XAttribute("ToLocationId", _headerData.Location.Id), new XAttribute("ToBranchId", _headerData.Branch.Id), new XAttribute("ToBinId", bin.Id));
            headerToLocationXElement.Add(headerToLocationElement);
            return headerToLocationXElement;
        }
    }
}
