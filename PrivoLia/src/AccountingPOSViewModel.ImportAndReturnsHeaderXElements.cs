/*
 * Builds the XML payloads for saving an imported POS sale and for saving a POS return, each as a
 * wrapper element that holds one data element whose attributes are the voucher header fields. The
 * import path takes a list of body rows, sums their Net values and rounds that sum to a whole
 * amount. Because the header and collection elements are built from the same list in the same way,
 * they carry the same Cash, Roundoff and BillValue. The two return paths take no arguments and
 * copy amounts already held in the view model's summary data, with the other fields taken from its
 * header data. All four methods only read shared view-model state (_headerData, _summaryData,
 * _articlesData, _menuItemId, _transId), so that state must be filled before any of them is
 * called.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor;

namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Returns a Header element with one HeaderData child for saving imported rows as a single
        /// bill. The amounts come from the rows, while branch, location, account and other ids come
        /// from the view model's header data. Date, AccountId and, when present, RefBillNo are read
        /// from the first row only, so filterList must be non-empty and its rows should share a
        /// date and party; an empty list throws when it is indexed. XAttribute rejects a null
        /// value, so every header property passed here, such as Customer, Email or Remarks, must be
        /// non-null.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(System.Collections.Generic.List<AccountingPOSBodyData> filterList)
        {
            // The bill total is the plain sum of every row's Net. An empty list sums to zero, and
            // a null list makes Sum throw before anything is built.
            decimal _totalAmount = default;
            _totalAmount = filterList.Sum(x => x.Net);

            // The bill is settled in whole currency units. The sum is rounded to zero decimals
            // with halves going away from zero, so 102.45 gives 102 and 102.50 gives 103, where
            // the default banker's rounding would give 102. For a negative total, -7.50 gives -8.
            decimal _cash = decimal.Round(_totalAmount, 0, MidpointRounding.AwayFromZero);
            // Roundoff is the signed difference, so it is negative when the total was rounded
            // down: 102.45 gives -0.45 and 102.50 gives +0.50. Cash always equals the total plus
            // Roundoff, which is what lets the three amounts below agree.
            decimal _roundoff = _cash - _totalAmount;

            // The reference bill number comes from the first row. When that value is null or
            // empty, the number typed into the header is used instead. If both are null, the
            // RefBillNo attribute below throws.
            string _refNo = filterList[0].RefBillNo;
            if (string.IsNullOrEmpty(_refNo))
                _refNo = this._headerData.RefBillNo;

            // Callers receive this Header wrapper rather than the data element itself, so readers
            // must step into its HeaderData child.
            XElement _headerNodes = new XElement("Header");

            // Cash, AfterRoundoff and BillValue all carry the rounded amount, and Card,
            // BillDiscount and Refund are zero, so the import is recorded entirely as cash.
            // DueDate and LRDate hold today's local date as yyyy-MM-dd. Several names carry other
            // values: ProjectId holds the scheme id, OrderVNoId holds _summaryData.Inclusive
            // through Convert.ToInt32, EdCessAccountId holds _summaryData.CreditBill,
            // SHEdCessAccountId holds the discount-structure id, and Broker, Waybill and Vehicle
            // hold Address1 to Address3. Keep these pairings when changing either side.
            XElement _headerData = new XElement("HeaderData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("Date", filterList[0].DateAsString),
                                                    new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("BranchId", this._headerData.Branch.Id),
                                                    new XAttribute("LocationId", this._headerData.Location.Id),
                                                    new XAttribute("WarehouseId", 0),
                                                    new XAttribute("AccountId", filterList[0].Party.Id),
                                                    new XAttribute("ContraAccountId", this._headerData.SalesAccount.Id),
                                                    new XAttribute("VATAccountId", this._headerData.VATAccount.Id),
                                                    new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.Id),
                                                    new XAttribute("CashAccountId", this._headerData.CashAccount.Id),
                                                    new XAttribute("CardAccountId", this._headerData.CardAccount.Id),
                                                    new XAttribute("Cash", _cash),
                                                    new XAttribute("Card", decimal.Zero),
                                                    new XAttribute("Roundoff", _roundoff),
                                                    new XAttribute("AfterRoundoff", _cash),
                                                    new XAttribute("BillDiscount", decimal.Zero),
                                                    new XAttribute("BillValue", _cash),
                                                    new XAttribute("Refund", decimal.Zero),
                                                    new XAttribute("TaxTypeId", 0),
                                                    new XAttribute("PriceListId", this._headerData.PriceList.Id),
                                                    new XAttribute("AgentId", 0),
                                                    new XAttribute("TransporterId", 0),
                                                    new XAttribute("VoucherTypeId", 0),
                                                    new XAttribute("ExecutiveId", 0),
                                                    new XAttribute("DepartmentId", 0),
                                                    new XAttribute("DivisionId", 0),
                                                    new XAttribute("ProjectId", this._headerData.Scheme.Id),
                                                    new XAttribute("ProfitCentreId", 0),
                                                    new XAttribute("CostCentreId", 0),
                                                    new XAttribute("AreaId", 0),
                                                    new XAttribute("BeatId", 0),
                                                    new XAttribute("RouteId", 0),
                                                    new XAttribute("OrderVNoId", System.Convert.ToInt32(_summaryData.Inclusive)),
                                                    new XAttribute("MRVNoId", 0),
                                                    new XAttribute("RefBillNo", _refNo),
                                                    new XAttribute("RefBillDate", this._headerData.RefBillDateAsString),
                                                    new XAttribute("LRNo", this._headerData.LRNo),
                                                    new XAttribute("LRDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Customer", this._headerData.Customer),
                                                    new XAttribute("MobileNo", this._headerData.MobileNo),
                                                    new XAttribute("Email", this._headerData.Email),
                                                    new XAttribute("DOB", this._headerData.DOBAsString),
                                                    new XAttribute("Remarks", this._headerData.Remarks),
                                                    new XAttribute("BillNo", string.Empty),
                                                    new XAttribute("InstrumentNo", this._headerData.InstNo),
                                                    new XAttribute("InstrumentDetails", this._headerData.InstDetails),
                                                    new XAttribute("CSTAccountId", this._headerData.CSTAccount.Id),
                                                    new XAttribute("TaxClassId", this._headerData.TaxClass.Id),
                                                    new XAttribute("ServiceTaxAccountId", 0),
                                                    new XAttribute("BEDAccountId", this._headerData.ExSalesAccount.Id),
                                                    new XAttribute("EdCessAccountId", this._summaryData.CreditBill),
                                                    new XAttribute("SHEdCessAccountId", this._headerData.DiscStructure.Id),
                                                    new XAttribute("Broker", this._headerData.Address1),
                                                    new XAttribute("Waybill", this._headerData.Address2),
                                                    new XAttribute("Vehicle", this._headerData.Address3),
                                                    new XAttribute("Driver", string.Empty),
                                                    new XAttribute("CreditVoucherAmount", decimal.Zero),
                                                    new XAttribute("RedimValue", decimal.Zero),
                                                    new XAttribute("LoyalityAccId", this._headerData.LoyalityAccount.Id),
                                                    new XAttribute("ExchangeAmount", decimal.Zero),
                                                    new XAttribute("CurrencyId", this._headerData.Currency.Id),
                                                    new XAttribute("ExchangeRateTypeId", this._headerData.ExchangeRateType.Id),
                                                    new XAttribute("ExchangeRate", this._headerData.ExchangeRate),
                                                    new XAttribute("BinId", this._headerData.StorageBin.Id),
                                                    new XAttribute("CouponAccId", 0),
                                                    new XAttribute("CouponsAmount", 0),
                                                    new XAttribute("BRSStatus", string.Empty),
                                                    new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate));

            // The wrapper ends up with exactly one child, and it is returned without being
            // attached to any document.
            _headerNodes.Add(_headerData);

            return _headerNodes;
        }

        /// <summary>
        /// Returns a Collection element with one CollectionData child that describes the payment
        /// side of the same imported bill. It recomputes the total from filterList exactly as
        /// GetHeaderDataXElementForImportSave does, so when both methods get the same list their
        /// Cash, Roundoff and BillValue match. This method never indexes the rows, so an empty list
        /// yields a valid element with all amounts at zero instead of throwing.
        /// </summary>
        public XElement GetCollectionDataXElement(System.Collections.Generic.List<AccountingPOSBodyData> filterList)
        {
            // This sum must stay identical to the one in the header method. If either calculation
            // changes alone, the header and collection amounts for one bill will disagree.
            decimal _totalAmount = default;
            _totalAmount = filterList.Sum(x => x.Net);

            // This uses the same rounding as the header method: a total of 57.25 gives Cash 57 and
            // Roundoff -0.25, and a total of 57.50 gives Cash 58 and Roundoff 0.50.
            decimal _cash = decimal.Round(_totalAmount, 0, MidpointRounding.AwayFromZero);
            decimal _roundoff = _cash - _totalAmount;

            // The wrapper is named Collection, and callers read its single CollectionData child.
            XElement _collectionNodes = new XElement("Collection");

            // The whole rounded amount is treated as cash. Card, discount, refund, credit voucher,
            // exchange, redeem and coupon amounts are all zero, and no coupon account is set. The
            // cash, card, VAT and roundoff account ids and the customer, contact and instrument
            // fields are copied from header data. Each of those values must be non-null, because
            // XAttribute rejects null.
            XElement _collectionData = new XElement("CollectionData",
                                                    new XAttribute("MenuItemId", this._menuItemId),
                                                    new XAttribute("TransId", this._transId),
                                                    new XAttribute("CashAccountId", this._headerData.CashAccount.Id),
                                                    new XAttribute("CardAccountId", this._headerData.CardAccount.Id),
                                                    new XAttribute("VATAccountId", this._headerData.VATAccount.Id),
                                                    new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.Id),
                                                    new XAttribute("Cash", _cash),
                                                    new XAttribute("Card", decimal.Zero),
                                                    new XAttribute("Roundoff", _roundoff),
                                                    new XAttribute("AfterRoundoff", _cash),
                                                    new XAttribute("BillDiscount", decimal.Zero),
                                                    new XAttribute("BillValue", _cash),
                                                    new XAttribute("Refund", decimal.Zero),
                                                    new XAttribute("Customer", this._headerData.Customer),
                                                    new XAttribute("MobileNo", this._headerData.MobileNo),
                                                    new XAttribute("Email", this._headerData.Email),
                                                    new XAttribute("DOB", this._headerData.DOBAsString),
                                                    new XAttribute("Remarks", this._headerData.Remarks),
                                                    new XAttribute("BillNo", string.Empty),
                                                    new XAttribute("InstrumentNo", this._headerData.InstNo),
                                                    new XAttribute("InstrumentDetails", this._headerData.InstDetails),
                                                    new XAttribute("CreditVoucherAmount", decimal.Zero),
                                                    new XAttribute("ExchangeAmount", decimal.Zero),
                                                    new XAttribute("RedimValue", decimal.Zero),
                                                    new XAttribute("LoyalityAccId", this._headerData.LoyalityAccount.Id),
                                                    new XAttribute("CouponsAmount", 0),
                                                    new XAttribute("CouponAccId", 0));

            // As with the header, exactly one data element sits under the wrapper.
            _collectionNodes.Add(_collectionData);

            return _collectionNodes;
        }

        /// <summary>
        /// Returns a POSReturnHeader element with one POSReturnHeaderData child for a return
        /// entered directly. There is no row list here: Cash, Card, Roundoff, AfterRoundoff,
        /// BillDiscount, BillValue, Refund, CreditVoucherAmount and ExchangeAmount are copied from
        /// _summaryData as they stand. The summary must therefore be computed before this is
        /// called, since nothing is recalculated here. Date, party and reference-bill fields come
        /// from header data instead of any row.
        /// </summary>
        public XElement GetHeaderDataXElementForPOSReturns()
        {
            // The element names differ from the import header (POSReturnHeader and
            // POSReturnHeaderData rather than Header and HeaderData), and readers select by these
            // names.
            XElement _headerNodes = new XElement("POSReturnHeader");

            // Some names carry other values: TransporterId repeats the cash account id,
            // BEDAccountId holds _summaryData.AmountReturn, EdCessAccountId holds the barcode
            // policy's base-data id, SHEdCessAccountId holds the discount-structure id, MRVNoId
            // holds MrVNo, and OrderVNoId holds Inclusive through Convert.ToInt32. LRNo, Broker,
            // Waybill, Vehicle and Driver are empty, and no LoyalityAccId is written.
            // BarcodePolicyData and its BaseData must be non-null, or building this element throws
            // NullReferenceException.
            XElement _headerData = new XElement("POSReturnHeaderData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("Date", this._headerData.DateAsString),
                                                    new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("BranchId", this._headerData.Branch.Id),
                                                    new XAttribute("LocationId", this._headerData.Location.Id),
                                                    new XAttribute("WarehouseId", 0),
                                                    new XAttribute("AccountId", this._headerData.Party.Id),
                                                    new XAttribute("ContraAccountId", this._headerData.SalesAccount.Id),
                                                    new XAttribute("VATAccountId", this._headerData.VATAccount.Id),
                                                    new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.Id),
                                                    new XAttribute("CashAccountId", this._headerData.CashAccount.Id),
                                                    new XAttribute("CardAccountId", this._headerData.CardAccount.Id),
                                                    new XAttribute("Cash", this._summaryData.Cash),
                                                    new XAttribute("Card", this._summaryData.Card),
                                                    new XAttribute("Roundoff", this._summaryData.Roundoff),
                                                    new XAttribute("AfterRoundoff", this._summaryData.AfterRoundoff),
                                                    new XAttribute("BillDiscount", this._summaryData.BillDisc),
                                                    new XAttribute("BillValue", this._summaryData.BillValue),
                                                    new XAttribute("Refund", this._summaryData.Refund),
                                                    new XAttribute("TaxTypeId", 0),
                                                    new XAttribute("PriceListId", this._headerData.PriceList.Id),
                                                    new XAttribute("AgentId", 0),
                                                    new XAttribute("TransporterId", this._headerData.CashAccount.Id),
                                                    new XAttribute("VoucherTypeId", 0),
                                                    new XAttribute("ExecutiveId", this._headerData.Executive.Id),
                                                    new XAttribute("DepartmentId", 0),
                                                    new XAttribute("DivisionId", 0),
                                                    new XAttribute("ProjectId", 0),
                                                    new XAttribute("ProfitCentreId", 0),
                                                    new XAttribute("CostCentreId", 0),
                                                    new XAttribute("AreaId", 0),
                                                    new XAttribute("BeatId", 0),
                                                    new XAttribute("RouteId", 0),
                                                    new XAttribute("OrderVNoId", System.Convert.ToInt32(_summaryData.Inclusive)),
                                                    new XAttribute("MRVNoId", this._headerData.MrVNo),
                                                    new XAttribute("RefBillNo", this._headerData.RefBillNo),
                                                    new XAttribute("RefBillDate", this._headerData.RefBillDateAsString),
                                                    new XAttribute("LRNo", string.Empty),
                                                    new XAttribute("LRDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Customer", this._headerData.Customer),
                                                    new XAttribute("MobileNo", this._headerData.MobileNo),
                                                    new XAttribute("Email", this._headerData.Email),
                                                    new XAttribute("DOB", this._headerData.DOBAsString),
                                                    new XAttribute("Remarks", this._headerData.Remarks),
                                                    new XAttribute("BillNo", string.Empty),
                                                    new XAttribute("InstrumentNo", this._headerData.InstNo),
                                                    new XAttribute("InstrumentDetails", this._headerData.InstDetails),
                                                    new XAttribute("CSTAccountId", this._headerData.CSTAccount.Id),
                                                    new XAttribute("TaxClassId", this._headerData.TaxClass.Id),
                                                    new XAttribute("ServiceTaxAccountId", 0),
                                                    new XAttribute("BEDAccountId", this._summaryData.AmountReturn),
                                                    new XAttribute("EdCessAccountId", this._headerData.BarcodePolicyData.BaseData.Id),
                                                    new XAttribute("SHEdCessAccountId", this._headerData.DiscStructure.Id),
                                                    new XAttribute("Broker", string.Empty),
                                                    new XAttribute("Waybill", string.Empty),
                                                    new XAttribute("Vehicle", string.Empty),
                                                    new XAttribute("Driver", string.Empty),
                                                    new XAttribute("CreditVoucherAmount", this._summaryData.CreditVoucherAmount),
                                                    new XAttribute("ExchangeAmount", this._summaryData.ExchangeAmount),
                                                    new XAttribute("CurrencyId", this._headerData.Currency.Id),
                                                    new XAttribute("ExchangeRateTypeId", this._headerData.ExchangeRateType.Id),
                                                    new XAttribute("ExchangeRate", this._headerData.ExchangeRate),
                                                    new XAttribute("BinId", this._headerData.StorageBin.Id),
                                                    new XAttribute("BRSStatus", string.Empty),
                                                    new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate));

            // The single data element is added under the wrapper, and the wrapper is what callers
            // receive.
            _headerNodes.Add(_headerData);

            return _headerNodes;
        }

        /// <summary>
        /// Builds the same POSReturnHeader shape as GetHeaderDataXElementForPOSReturns, but for a
        /// return made against an earlier invoice. It differs in two attributes. LoyalityAccId
        /// carries the header's loyalty account id, and AreaId carries _articlesData.AgainstInvNo
        /// converted with Convert.ToInt32 instead of 0. AgainstInvNo must therefore be convertible
        /// to a 32-bit integer, or the conversion throws before any element is returned. Like the
        /// other return method, it copies every amount from _summaryData unchanged, so those
        /// amounts must already be final.
        /// </summary>
        public XElement GetHeaderDataXElementForPOSReturnsAgainstTransId()
        {
            // The wrapper and child names are the same as in the other return method, so the two
            // payloads can be told apart only by their attributes, such as AreaId and
            // LoyalityAccId.
            XElement _headerNodes = new XElement("POSReturnHeader");

            // LoyalityAccId is inserted right after TaxTypeId, and LINQ to XML keeps insertion
            // order, so the serialized attribute order differs from the other methods. Lookups by
            // attribute name are not affected. Apart from AreaId and LoyalityAccId, each value is
            // taken from the same source as in GetHeaderDataXElementForPOSReturns; keep the two
            // methods in step when either one changes.
            XElement _headerData = new XElement("POSReturnHeaderData",
                                                    new XAttribute("MenuItemId", _menuItemId),
                                                    new XAttribute("TransId", _transId),
                                                    new XAttribute("Date", this._headerData.DateAsString),
                                                    new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("BranchId", this._headerData.Branch.Id),
                                                    new XAttribute("LocationId", this._headerData.Location.Id),
                                                    new XAttribute("WarehouseId", 0),
                                                    new XAttribute("AccountId", this._headerData.Party.Id),
                                                    new XAttribute("ContraAccountId", this._headerData.SalesAccount.Id),
                                                    new XAttribute("VATAccountId", this._headerData.VATAccount.Id),
                                                    new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.Id),
                                                    new XAttribute("CashAccountId", this._headerData.CashAccount.Id),
                                                    new XAttribute("CardAccountId", this._headerData.CardAccount.Id),
                                                    new XAttribute("Cash", this._summaryData.Cash),
                                                    new XAttribute("Card", this._summaryData.Card),
                                                    new XAttribute("Roundoff", this._summaryData.Roundoff),
                                                    new XAttribute("AfterRoundoff", this._summaryData.AfterRoundoff),
                                                    new XAttribute("BillDiscount", this._summaryData.BillDisc),
                                                    new XAttribute("BillValue", this._summaryData.BillValue),
                                                    new XAttribute("Refund", this._summaryData.Refund),
                                                    new XAttribute("TaxTypeId", 0),
                                                    new XAttribute("LoyalityAccId", this._headerData.LoyalityAccount.Id),
                                                    new XAttribute("PriceListId", this._headerData.PriceList.Id),
                                                    new XAttribute("AgentId", 0),
                                                    new XAttribute("TransporterId", this._headerData.CashAccount.Id),
                                                    new XAttribute("VoucherTypeId", 0),
                                                    new XAttribute("ExecutiveId", this._headerData.Executive.Id),
                                                    new XAttribute("DepartmentId", 0),
                                                    new XAttribute("DivisionId", 0),
                                                    new XAttribute("ProjectId", 0),
                                                    new XAttribute("ProfitCentreId", 0),
                                                    new XAttribute("CostCentreId", 0),
                                                    new XAttribute("AreaId", System.Convert.ToInt32(_articlesData.AgainstInvNo)),
                                                    new XAttribute("BeatId", 0),
                                                    new XAttribute("RouteId", 0),
                                                    new XAttribute("OrderVNoId", System.Convert.ToInt32(_summaryData.Inclusive)),
                                                    new XAttribute("MRVNoId", this._headerData.MrVNo),
                                                    new XAttribute("RefBillNo", this._headerData.RefBillNo),
                                                    new XAttribute("RefBillDate", this._headerData.RefBillDateAsString),
                                                    new XAttribute("LRNo", string.Empty),
                                                    new XAttribute("LRDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                                                    new XAttribute("Customer", this._headerData.Customer),
                                                    new XAttribute("MobileNo", this._headerData.MobileNo),
                                                    new XAttribute("Email", this._headerData.Email),
                                                    new XAttribute("DOB", this._headerData.DOBAsString),
                                                    new XAttribute("Remarks", this._headerData.Remarks),
                                                    new XAttribute("BillNo", string.Empty),
                                                    new XAttribute("InstrumentNo", this._headerData.InstNo),
                                                    new XAttribute("InstrumentDetails", this._headerData.InstDetails),
                                                    new XAttribute("CSTAccountId", this._headerData.CSTAccount.Id),
                                                    new XAttribute("TaxClassId", this._headerData.TaxClass.Id),
                                                    new XAttribute("ServiceTaxAccountId", 0),
                                                    new XAttribute("BEDAccountId", this._summaryData.AmountReturn),
                                                    new XAttribute("EdCessAccountId", this._headerData.BarcodePolicyData.BaseData.Id),
                                                    new XAttribute("SHEdCessAccountId", this._headerData.DiscStructure.Id),
                                                    new XAttribute("Broker", string.Empty),
                                                    new XAttribute("Waybill", string.Empty),
                                                    new XAttribute("Vehicle", string.Empty),
                                                    new XAttribute("Driver", string.Empty),
                                                    new XAttribute("CreditVoucherAmount", this._summaryData.CreditVoucherAmount),
                                                    new XAttribute("ExchangeAmount", this._summaryData.ExchangeAmount),
                                                    new XAttribute("CurrencyId", this._headerData.Currency.Id),
                                                    new XAttribute("ExchangeRateTypeId", this._headerData.ExchangeRateType.Id),
                                                    new XAttribute("ExchangeRate", this._headerData.ExchangeRate),
                                                    new XAttribute("BinId", this._headerData.StorageBin.Id),
                                                    new XAttribute("BRSStatus", string.Empty),
                                                    new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate));

            // Exactly one data element is added, matching the other builders in this class.
            _headerNodes.Add(_headerData);

            return _headerNodes;
        }
    }
}
