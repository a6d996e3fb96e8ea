/*
 * Builds the XML fragments that describe a point-of-sale transaction for saving: a Header element,
 * a Collection element with payment totals and a UPI element. Each one wraps a single data child
 * whose attributes are read from the shared _headerData and _summaryData objects and from the
 * _menuItemId and _transId fields. The standard header and collection builders read their values
 * from that state, while the POS return and shortage advice variants put fixed zeros or empty
 * strings into many slots. No state is changed, so the methods can be called in any order, and
 * each call builds new elements from the current state. Several attributes, such as DepartmentId
 * and ProfitCentreId, hold values from differently named fields, so whatever reads this XML
 * depends on this exact mapping.
 */
using TalleTor;
using System;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// GetHeaderDataXElement()
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElement()
        {
            // The three strings start empty, but both branches below overwrite them, so the empty
            // defaults are never written.
            string strBroker = string.Empty;
            string strWaybill = string.Empty;
            string strVehicle = string.Empty;
            // The SHR rule matches on either the current menu item or its base menu item. For
            // example, a menu item id that differs from SHR but has a base id equal to SHR still
            // takes the address branch. Convert.ToInt32 turns the enum member into its numeric
            // value so it can be compared with the int fields.
            if ((_menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SHR)) || (_baseMenuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SHR)))
            {
                // For SHR, the Broker, Waybill and Vehicle attributes are filled from the header's
                // three address lines instead of from the header's fields of those names.
                strBroker = _headerData.Address1;
                strWaybill = _headerData.Address2;
                strVehicle = _headerData.Address3;
            }
            else
            {
                // Any other menu item sends the header's own Broker, Waybill and Vehicle values
                // unchanged.
                strBroker = _headerData.Broker;
                strWaybill = _headerData.Waybill;
                strVehicle = _headerData.Vehicle;
            }
            // The outer Header element only wraps the single HeaderData child built next.
            XElement xElementHeader = new XElement("Header");
            // Every attribute is created at once, so a null property object such as Branch or
            // Party throws a NullReferenceException, and a null string such as Customer or Remarks
            // makes XAttribute throw an ArgumentNullException. Flags passed through
            // Convert.ToInt32 are written as 1 or 0. Several slots carry other values:
            // DepartmentId holds _dayEndTransId, ProfitCentreId holds IsRefund, CostCentreId the
            // payment mode, AreaId CopyVNoTransId, RouteId HoldedAgainstTransId, EdCessAccountId
            // CreditBill, and ServiceTaxAccountId the invoice mode.
            XElement xElementHeaderData = new XElement("HeaderData",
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
                new XAttribute("CostCentreId", _headerData.PaymentMode.Id),
                new XAttribute("AreaId", _headerData.CopyVNoTransId),//Carry Forwerd POS Sale Nos
                new XAttribute("BeatId", _summaryData.ApplyTotalBillDisc),
                new XAttribute("RouteId", _headerData.HoldedAgainstTransId),
                new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive)),
                new XAttribute("MRVNoId", Convert.ToInt32(_summaryData.CardChecked)),//Card Checked Check box check nos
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
                new XAttribute("ServiceTaxAccountId", _headerData.InvoiceMode.Id),
                new XAttribute("BEDAccountId", _headerData.ExSalesAccount.Id),
                new XAttribute("EdCessAccountId", _summaryData.CreditBill),
                new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
                new XAttribute("Broker", strBroker),
                new XAttribute("Waybill", strWaybill),
                new XAttribute("Vehicle", strVehicle),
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
                new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
                );
            // Adding the child after construction gives the shape <Header><HeaderData
            // .../></Header>, which is what the caller receives.
            xElementHeader.Add(xElementHeaderData);
            // A new tree is built on each call, so the caller may change or attach the returned
            // element without affecting later calls.
            return xElementHeader;
        }

        /// <summary>
        /// GetCollectionDataXElement()
        /// </summary>
        /// <returns></returns>
        public XElement GetCollectionDataXElement()
        {
            // Builds <Collection><CollectionData .../></Collection> with the same MenuItemId and
            // TransId as the header, so both fragments refer to one transaction.
            XElement xElementCollection = new XElement("Collection");
            // Holds the settlement side of the bill: the cash, card, VAT, round-off, loyalty and
            // coupon account ids, together with the amounts from _summaryData. Most values repeat
            // what GetHeaderDataXElement writes. CouponsAmount and CouponAccId appear only here,
            // not in the header. The same null rules apply to each property read.
            XElement xElementColectionData = new XElement("CollectionData",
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
            xElementCollection.Add(xElementColectionData);
            // The caller receives the Collection wrapper, not the CollectionData element itself.
            return xElementCollection;
        }

        /// <summary>
        /// GetUPIDataXElement()
        /// </summary>
        /// <returns></returns>
        public XElement GetUPIDataXElement()
        {
            // UPI payment details go in their own UPI wrapper rather than inside CollectionData,
            // keyed by the same MenuItemId and TransId.
            XElement xElementUPI = new XElement("UPI");
            // UPI carries the amount from _summaryData, and ByUPI is the UPIChecked flag written
            // as 1 when set and 0 otherwise.
            XElement xElementUPIData = new XElement("UPIData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("UPIAccountId", _headerData.UPIAccount.Id),
                new XAttribute("UPI", _summaryData.UPI),
                new XAttribute("ByUPI", Convert.ToInt32(_summaryData.UPIChecked))
                );
            xElementUPI.Add(xElementUPIData);
            return xElementUPI;
        }

        /// <summary>
        /// GetCollectionDataXElementforPOSReturn()
        /// </summary>
        /// <returns></returns>
        public XElement GetCollectionDataXElementforPOSReturn()
        {
            // Return variant of the collection element. It keeps the same attribute names and
            // order as GetCollectionDataXElement, so both can be read the same way.
            XElement xElementCollection = new XElement("Collection");
            // Account ids and amounts are fixed at 0, and the contact and instrument fields are
            // empty strings. Only MenuItemId, TransId, DOB, Remarks, LoyalityAccId and RedimValue
            // come from state. RedimValue is the negated reverse redeem value, so a RevRedeemValue
            // of 50 is written as -50. The 0m literals make the zero amounts decimal values.
            XElement xElementColectionData = new XElement("CollectionData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CashAccountId", 0),
                new XAttribute("CardAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("Cash", 0m),
                new XAttribute("Card", 0m),
                new XAttribute("Roundoff", 0m),
                new XAttribute("AfterRoundoff", 0m),
                new XAttribute("BillDiscount", 0m),
                new XAttribute("BillValue", 0m),
                new XAttribute("Refund", 0m),
                new XAttribute("Customer", string.Empty),
                new XAttribute("MobileNo", string.Empty),
                new XAttribute("Email", string.Empty),
                new XAttribute("DOB", _headerData.DOBAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("BillNo", string.Empty),
                new XAttribute("InstrumentNo", string.Empty),
                new XAttribute("InstrumentDetails", string.Empty),
                new XAttribute("CreditVoucherAmount", 0m),
                new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
                new XAttribute("RedimValue", (-_summaryData.RevRedeemValue)),
                new XAttribute("ExchangeAmount", 0m),
                new XAttribute("CouponsAmount", 0m),
                new XAttribute("CouponAccId", 0)
                );
            // As in the other builders, the wrapper gets its one child before it is returned.
            xElementCollection.Add(xElementColectionData);
            return xElementCollection;
        }

        /// <summary>
        /// GetHeaderDataXElementForShortageAdv()
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElementForShortageAdv()
        {
            // Header variant for the shortage advice flow. It writes the same attribute names in
            // the same order as GetHeaderDataXElement but skips the SHR address substitution.
            XElement xElementHeader = new XElement("Header");
            // Differences from the standard header: DueDate is today's local date in yyyy-MM-dd
            // form rather than the header's due date, and TransporterId is filled from
            // CashAccount.Id. DepartmentId, DivisionId, ProfitCentreId, CostCentreId, BeatId,
            // RouteId, MRVNoId, ServiceTaxAccountId and BEDAccountId are fixed at 0. Broker,
            // Waybill and Vehicle come from the header's own fields for every menu item. The null
            // rules of the standard header still apply to each property read.
            XElement xElementHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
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
                new XAttribute("TransporterId", _headerData.CashAccount.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", _headerData.Scheme.Id),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", _headerData.CopyVNoTransId),//Carry Forwerd POS Sale Nos
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive)),
                new XAttribute("MRVNoId", 0),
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
                new XAttribute("BEDAccountId", 0),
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
                new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
                );
            xElementHeader.Add(xElementHeaderData);
            // Returned in the same Header and HeaderData shape as the standard header.
            return xElementHeader;
        }

        /// <summary>
        /// GetCollectionDataXElementForShortageAdv()
        /// </summary>
        /// <returns></returns>
        public XElement GetCollectionDataXElementForShortageAdv()
        {
            // Collection variant for the shortage advice flow, again wrapping one CollectionData
            // child.
            XElement xElementCollection = new XElement("Collection");
            // Matches GetCollectionDataXElement except that CouponsAmount and CouponAccId are
            // fixed at 0, and ExchangeAmount comes before RedimValue and LoyalityAccId. LINQ to
            // XML keeps attributes in the order they are added, so the two outputs also differ in
            // attribute order.
            XElement xElementColectionData = new XElement("CollectionData",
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
                new XAttribute("ExchangeAmount", _summaryData.ExchangeAmount),
                new XAttribute("RedimValue", _summaryData.RedimValue),
                new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
                new XAttribute("CouponsAmount", 0),
                new XAttribute("CouponAccId", 0)
                );
            xElementCollection.Add(xElementColectionData);
            // Returns the Collection wrapper, as the other collection builders do.
            return xElementCollection;
        }
    }
}
