/*
 * Builds the XML payloads that describe a point-of-sale accounting voucher: a "Header" element
 * carrying the voucher's accounts, totals and customer details, and a "Collection" element
 * carrying only the payment side. One pair of methods reads the view model's current _headerData
 * and _summaryData as they stand. The other pair takes a list of body rows for an import save,
 * recomputes the totals from the rows' Net values and books the whole amount as cash. All four
 * methods read the shared fields _menuItemId, _transId, _headerData and _summaryData without
 * changing them, so they can be called in any order once those fields are populated.
 */
#region Using Directives

using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

using TalleTor;
using TalleTor.Constants;
using BrivaVio;

#endregion

namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {
        #region Header Data & Collection

        /// <summary>
        /// Returns a "Header" root holding one "HeaderData" element, with every attribute copied
        /// straight from the current header and summary state; no totals are computed here, so
        /// _summaryData must already hold the final cash, card, round-off and bill values.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // The wrapper is the element returned; callers get the data row as its single child
            // rather than the bare "HeaderData" element.
            XElement xelement = new XElement("Header");
            // XAttribute formats non-string values through XmlConvert, so decimals and dates are
            // written culture-invariant and booleans as "true"/"false"; a null value, such as a
            // null Customer or Remarks string, throws ArgumentNullException. Several attributes
            // carry values other than their names suggest: DepartmentId holds _dayEndTransId,
            // ProfitCentreId holds IsRefund, AreaId holds CopyVNoTransId, BeatId holds
            // ApplyTotalBillDisc, RouteId holds HoldedAgainstTransId, OrderVNoId and MRVNoId hold
            // Inclusive and CardChecked, EdCessAccountId holds CreditBill, and SHEdCessAccountId
            // holds the discount structure Id. WarehouseId, TaxTypeId, CostCentreId and
            // ServiceTaxAccountId are always written as 0.
            XElement child = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                new XAttribute("Cash", _summaryData.Cash),
                new XAttribute("Card", _summaryData.Card),
                new XAttribute("Roundoff", _summaryData.Roundoff),
                new XAttribute("AfterRoundoff", _summaryData.AfterRoundoff),
                new XAttribute("BillDiscount", _summaryData.BillDisc),
                new XAttribute("BillValue", _summaryData.BillValue),
                new XAttribute("Refund", _summaryData.Refund),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _dayEndTransId),
                new XAttribute("DivisionId", _headerData.Division.Id),
                new XAttribute("ProjectId", _headerData.Scheme.Id),
                new XAttribute("ProfitCentreId", _summaryData.IsRefund),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", _headerData.CopyVNoTransId),
                new XAttribute("BeatId", _summaryData.ApplyTotalBillDisc),
                new XAttribute("RouteId", _headerData.HoldedAgainstTransId),
                new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive)),
                new XAttribute("MRVNoId", Convert.ToInt32(_summaryData.CardChecked)),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Customer", _headerData.Customer),
                new XAttribute("MobileNo", _headerData.MobileNo),
                new XAttribute("Email", _headerData.Email),
                new XAttribute("DOB", _headerData.DOBAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("BillNo", string.Empty),
                new XAttribute("InstrumentNo", _headerData.InstNo),
                new XAttribute("InstrumentDetails", _headerData.InstDetails),
				new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
				new XAttribute("TaxClassId", _headerData.TaxClass.Id),
				new XAttribute("ServiceTaxAccountId", 0),
				new XAttribute("BEDAccountId", _headerData.ExSalesAccount.Id),
				new XAttribute("EdCessAccountId", _summaryData.CreditBill),
				new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
				new XAttribute("Broker", _headerData.Broker),
				new XAttribute("Waybill", _headerData.Waybill),
				new XAttribute("Vehicle", _headerData.Vehicle),
				new XAttribute("Driver", _headerData.Driver),
				new XAttribute("CreditVoucherAmount", _summaryData.CreditVoucherAmount),
				new XAttribute("RedimValue", _summaryData.RedimValue),
				new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
				new XAttribute("ExchangeAmount", _summaryData.ExchangeAmount),
				new XAttribute("CurrencyId", _headerData.Currency.Id),
				new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
				new XAttribute("ExchangeRate", _headerData.ExchangeRate),
				new XAttribute("BinId", _headerData.StorageBin.Id),
				new XAttribute("BRSStatus", string.Empty),
				new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            xelement.Add(child);
            return xelement;
        }

        /// <summary>
        /// Returns a "Collection" root holding one "CollectionData" element with the payment
        /// figures from the current state, the same amounts the header reports, plus the coupon
        /// amount and coupon account, which the live header does not carry.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement xelement = new XElement("Collection");
            // Cash, Card, Roundoff, AfterRoundoff, BillValue and Refund are the same _summaryData
            // values written into HeaderData, so the two payloads stay consistent only if the
            // summary is not changed between the two calls.
            XElement child = new XElement("CollectionData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("Cash", _summaryData.Cash),
                new XAttribute("Card", _summaryData.Card),
                new XAttribute("Roundoff", _summaryData.Roundoff),
                new XAttribute("AfterRoundoff", _summaryData.AfterRoundoff),
                new XAttribute("BillDiscount", _summaryData.BillDisc),
                new XAttribute("BillValue", _summaryData.BillValue),
                new XAttribute("Refund", _summaryData.Refund),
                new XAttribute("Customer", _headerData.Customer),
                new XAttribute("MobileNo", _headerData.MobileNo),
                new XAttribute("Email", _headerData.Email),
                new XAttribute("DOB", _headerData.DOBAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("BillNo", string.Empty),
                new XAttribute("InstrumentNo", _headerData.InstNo),
                new XAttribute("InstrumentDetails", _headerData.InstDetails),
				new XAttribute("CreditVoucherAmount", _summaryData.CreditVoucherAmount),
				new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
				new XAttribute("RedimValue", _summaryData.RedimValue),
				new XAttribute("ExchangeAmount", _summaryData.ExchangeAmount),
				new XAttribute("CouponsAmount", _summaryData.CouponsAmount),
				new XAttribute("CouponAccId", _headerData.CouponAccount.Id)
                );
            xelement.Add(child);
            return xelement;
        }

        #endregion

        /// <summary>
        /// Builds the header for an import save from a list of body rows instead of the live
        /// summary. The date and party come from the first row only, so the list must hold at least
        /// one row, and every row is assumed to belong to the same voucher; an empty list throws
        /// ArgumentOutOfRangeException at filterList[0], and a null list throws from Sum.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(List<AccountingPOSBodyDataNew> filterList)
        {
            // The bill total is the sum of the rows' Net values, rounded to a whole number with
            // midpoint values going away from zero, and Rofl keeps the difference. For example,
            // Net values of 10.25 and 5.30 give Cash 15.55, RoundOff 16 and Rofl 0.45; a sum of
            // 12.50 gives 13, and a sum of -12.50 gives -13.
            decimal Cash = default(decimal);
            Cash = filterList.Sum(x => x.Net);
            decimal RoundOff = decimal.Round(Cash, 0, MidpointRounding.AwayFromZero);
            decimal Rofl = RoundOff - Cash;
            XElement xelement = new XElement("Header");
            // The rounded total is written as Cash, AfterRoundoff and BillValue, so the imported
            // bill is booked entirely as cash. Card, discount, refund, credit voucher, redemption
            // and exchange are zero, and so are the agent, transporter, voucher type and similar
            // ids. The 0.00 literals are doubles and serialize as "0". DueDate and LRDate take the
            // local clock at call time in yyyy-MM-dd form. Address1, Address2 and Address3 are
            // written into the Broker, Waybill and Vehicle attributes. This header also adds
            // CouponAccId and CouponsAmount, set to 0, which the live header omits.
            XElement child = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", filterList[0].DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", filterList[0].Party.Id),
                new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                new XAttribute("Cash", RoundOff),
                new XAttribute("Card", 0.00),
                new XAttribute("Roundoff", Rofl),
                new XAttribute("AfterRoundoff", RoundOff),
                new XAttribute("BillDiscount", 0.00),
                new XAttribute("BillValue", RoundOff),
                new XAttribute("Refund", 0.00),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", 0),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", _headerData.Scheme.Id),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Customer", _headerData.Customer),
                new XAttribute("MobileNo", _headerData.MobileNo),
                new XAttribute("Email", _headerData.Email),
                new XAttribute("DOB", _headerData.DOBAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("BillNo", string.Empty),
                new XAttribute("InstrumentNo", _headerData.InstNo),
                new XAttribute("InstrumentDetails", _headerData.InstDetails),
				new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
				new XAttribute("TaxClassId", _headerData.TaxClass.Id),
				new XAttribute("ServiceTaxAccountId", 0),
				new XAttribute("BEDAccountId", _headerData.ExSalesAccount.Id),
				new XAttribute("EdCessAccountId", _summaryData.CreditBill),
				new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
				new XAttribute("Broker", _headerData.Address1),
				new XAttribute("Waybill", _headerData.Address2),
				new XAttribute("Vehicle", _headerData.Address3),
				new XAttribute("Driver", string.Empty),
				new XAttribute("CreditVoucherAmount", 0.00),
				new XAttribute("RedimValue", 0.00),
				new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
				new XAttribute("ExchangeAmount", 0.00),
				new XAttribute("CurrencyId", _headerData.Currency.Id),
				new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
				new XAttribute("ExchangeRate", _headerData.ExchangeRate),
				new XAttribute("BinId", _headerData.StorageBin.Id),
				new XAttribute("CouponAccId", 0),
				new XAttribute("CouponsAmount", 0),
				new XAttribute("BRSStatus", string.Empty),
				new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            xelement.Add(child);
            return xelement;
        }

        /// <summary>
        /// Overload of GetCollectionDataXElement for an import save, with payment figures
        /// recomputed from the rows in the same way as GetHeaderDataXElementForImportSave, so both
        /// payloads report the same cash, round-off and bill values for the same list.
        /// </summary>
        public XElement GetCollectionDataXElement(List<AccountingPOSBodyDataNew> filterList)
        {
            // Unlike the import header, this method never indexes the list, so an empty list does
            // not throw. The sum is then 0, and every amount is written as 0.
            decimal Cash = default(decimal);
            Cash = filterList.Sum(x => x.Net);
            decimal RoundOff = decimal.Round(Cash, 0, MidpointRounding.AwayFromZero);
            decimal Rofl = RoundOff - Cash;
            XElement xelement = new XElement("Collection");
            // Only the cash account receives money here: Card, CreditVoucherAmount,
            // ExchangeAmount, RedimValue and CouponsAmount are zero, and CouponAccId is 0.
            // Customer, contact and instrument details still come from _headerData, not from the
            // rows.
            XElement child = new XElement("CollectionData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CashAccountId", _headerData.CashAccount.Id),
                new XAttribute("CardAccountId", _headerData.CardAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("Cash", RoundOff),
                new XAttribute("Card", 0.00),
                new XAttribute("Roundoff", Rofl),
                new XAttribute("AfterRoundoff", RoundOff),
                new XAttribute("BillDiscount", 0.00),
                new XAttribute("BillValue", RoundOff),
                new XAttribute("Refund", 0.00),
                new XAttribute("Customer", _headerData.Customer),
                new XAttribute("MobileNo", _headerData.MobileNo),
                new XAttribute("Email", _headerData.Email),
                new XAttribute("DOB", _headerData.DOBAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("BillNo", string.Empty),
                new XAttribute("InstrumentNo", _headerData.InstNo),
                new XAttribute("InstrumentDetails", _headerData.InstDetails),
				new XAttribute("CreditVoucherAmount", 0.00),
				new XAttribute("ExchangeAmount", 0.00),
				new XAttribute("RedimValue", 0.00),
				new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
				new XAttribute("CouponsAmount", 0),
				new XAttribute("CouponAccId", 0)
                );
            xelement.Add(child);
            return xelement;
        }
    }
}
