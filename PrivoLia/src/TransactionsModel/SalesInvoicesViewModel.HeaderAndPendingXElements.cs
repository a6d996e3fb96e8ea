/*
 * Builds the XML fragments that describe a sales document: a Header element with one HeaderData
 * for each of three document kinds, a LoyalityPoints element, and Pending elements for the footer
 * balance, authorisation and body rows. Every value is read from the view model's state:
 * _headerData, _footerData, _bodyDataSource, _menuItemId and _transId. The pending builders share
 * the _pendingId counter. Each one reuses a stored pending id when it is non-zero and otherwise
 * increments the counter, so the order in which they are called decides which new id each entry
 * receives.
 */
using System;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        #region DELIVERY RETURNS XELEMENTS
        /// <summary>
        /// Builds the Header for delivery returns. Unlike the other two header builders,
        /// WarehouseId is read from the AgainstTransId of the first body row, so _bodyDataSource
        /// must hold at least one row when this is called. AreaId is Convert.ToInt32 of AVDB and
        /// MRVNoId is MrVNo, while BEDAccountId and EdCessAccountId are written as 0. Every header
        /// object read for its Id, such as Branch, Party or StorageBin, must be set, or building
        /// the element throws before anything is returned.
        /// </summary>
        public XElement GetHeaderDataXElementForDeliveryReturns()
        {
            // Header of the document
            var header = new XElement("Header");
            // Creating the headerdata element
            var headerDataXElement =new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", _bodyDataSource[0].AgainstTransId),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", _headerData.Division.Id),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                new XAttribute("AreaId", Convert.ToInt32(_headerData.AVDB)),
                new XAttribute("BeatId", _headerData.DamagedBin.Id),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", _headerData.MrVNo),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // The caller receives the outer Header element with this single HeaderData child, not
            // the HeaderData itself.
            header.Add(headerDataXElement);

            return header;
        }
        #endregion

        #region SALES XELEMENTS
        /// <summary>
        /// Builds the Header for deliveries. It needs no body row, because WarehouseId, AreaId and
        /// MRVNoId are fixed at 0 here. BEDAccountId carries IsEWaybill and EdCessAccountId is 0.
        /// The remaining attributes are read from the same _headerData members as the
        /// delivery-return header, with the same requirement that each referenced header object is
        /// set.
        /// </summary>
        public XElement GetHeaderDataXElementForDeliveries()
        {
            // Header of the document
            var header = new XElement("Header");
            // Creating the headerdata element
            var headerDataXElement = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", _headerData.Division.Id),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", _headerData.DamagedBin.Id),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("BEDAccountId", _headerData.IsEWaybill),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // The element tree is built entirely in memory and nothing is written out here, so the
            // method has no side effects.
            header.Add(headerDataXElement);
            return header;
        }
        #endregion

        #region SR AGAINST TRANS ID XELEMENTS
        /// <summary>
        /// Builds the Header for returns against a transaction id. It differs from the other
        /// headers in several places: DepartmentId carries DNPS and CostCentreId is 0. AreaId is
        /// Convert.ToInt32 of AgainstInvNo, which throws if that value cannot be converted to an
        /// int. RouteId carries IsEWaybill and BEDAccountId carries IsEInvoice. EdCessAccountId
        /// reads BarcodePolicyData.BaseData.Id, so both BarcodePolicyData and its BaseData must be
        /// set.
        /// </summary>
        public XElement GetHeaderDataXElementForSRAgainstTransId()
        {
            // Header of the document
            var header = new XElement("Header");
            // Creating the headerdata element
            var headerDataXElement = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _headerData.DNPS),
                new XAttribute("DivisionId", _headerData.Division.Id),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", Convert.ToInt32(_headerData.AgainstInvNo)),
                new XAttribute("BeatId", _headerData.DamagedBin.Id),
                new XAttribute("RouteId", _headerData.IsEWaybill),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", _headerData.MrVNo),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("BEDAccountId", _headerData.IsEInvoice),
                new XAttribute("EdCessAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // As in the other header builders, HeaderData becomes the only child of Header.
            header.Add(headerDataXElement);
            return header;
        }
        #endregion

        #region LOYALITY POINTS XELEMENTS
        /// <summary>
        /// Returns a LoyalityPoints container holding at most one LoyalityPointsData child, and
        /// none when the condition below fails.
        /// </summary>
        public XElement GetLoyalityPointsXElement()
        {
            decimal PointsUsed;
            var LoyalityPointsContainer = new XElement("LoyalityPoints");
            // A card number must be present and AmountValue must be positive. The positive check
            // also keeps the division on the next line from ever dividing by zero. If either test
            // fails, the empty container is returned.
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _loyalityPointsDefData.AmountValue > decimal.Zero)
            {
                // Points scale linearly with the bill. For example, with BillValue 1500, Points 10
                // and AmountValue 100, the result is 1500 * 10 / 100 = 150. Decimal arithmetic is
                // used with no rounding, so BillValue 1555 with Points 1 gives 15.55.
                PointsUsed    = _footerData.BillValue * _loyalityPointsDefData.Points / _loyalityPointsDefData.AmountValue;
                // Value records the full BillValue the points were computed from, and CustomerId
                // is the header party.
                var lpData = new XElement("LoyalityPointsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("CustomerId", _headerData.Party.Id),
                    new XAttribute("CardNo", _headerData.CardNo),
                    new XAttribute("Points", PointsUsed),
                    new XAttribute("Value", _footerData.BillValue));
                LoyalityPointsContainer.Add(lpData);
            }
            // The caller gets the container whether or not a LoyalityPointsData child was added.
            return LoyalityPointsContainer;
        }
        #endregion

        #region PENDING BALANCE DATA XELEMENTS
        /// <summary>
        /// Builds at most one PendingData for the outstanding footer balance of a sale. Nothing is
        /// added when the party type is excluded or when the balance is zero.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            var pendingContainer = new XElement("Pending");
            // The party master is fetched through lh using the header party id, and only its
            // BaseData.TypeId is checked. Parties of type BORDER, COUNTER or ESTATE skip the
            // block, so no balance entry is produced for them.
            PrivoLia.PartyMstData partyMstData = lh.GetPartyMstData(_headerData.Party.Id);
            if (!partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.BORDER))
                && !partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.COUNTER))
                && !partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.ESTATE)))
            {
                // A zero balance adds no entry at all, so the container stays empty.
                if (_footerData.Balance != decimal.Zero)
                {
                    int bpType = 0;
                    // A positive balance is recorded as BALANCE_DEBIT and a negative one as
                    // BALANCE_CREDIT. Because PendingValue is written as an absolute value, the
                    // sign survives only in this type. For example, Balance -250 gives
                    // BALANCE_CREDIT with PendingValue 250.
                    if (_footerData.Balance > decimal.Zero)
                    {
                        bpType = Convert.ToInt32(LandevelEnums.PendingType.BALANCE_DEBIT); //2012011
                    }
                    else
                    {
                        bpType = Convert.ToInt32(LandevelEnums.PendingType.BALANCE_CREDIT); //2012012
                    }
                    // When the footer already holds a pending id, it is used again so the existing
                    // entry is updated. Only zero draws a new id from the shared _pendingId counter.
                    long pendingId = 0;
                    if (_footerData.FooterPendingId.Equals(0L))
                    {
                        _pendingId += 1L;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = _footerData.FooterPendingId;
                    // The balance entry is a single document-level row, so RNo is fixed at 1 and
                    // PendingItemId at 0.
                    var pendingData = new XElement("PendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("PendingId", pendingId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", bpType),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                        new XAttribute("PendingToBranchId", 0));
                    pendingContainer.Add(pendingData);
                }
            }
            // An empty Pending element is returned for excluded parties and for zero balances.
            return pendingContainer;
        }
        #endregion

        #region AUTHORISATION XELEMENTS
        /// <summary>
        /// Builds exactly one PendingData for authorisation, using the pending type passed in.
        /// Unlike the balance builders, there is no party-type or zero check, and PendingValue is
        /// the signed BillValue rather than an absolute value.
        /// </summary>
        public XElement GetPendingDataXElementForAuthorization(LandevelEnums.PendingType pendingType)
        {
            var pendingContainer = new XElement("Pending");
            long footerPendingId = 0;
            // FooterPendingIdForAuth is kept apart from FooterPendingId, so the authorisation
            // entry and the balance entry each keep their own id. A zero value takes the next
            // value of the shared _pendingId counter. For example, if _pendingId is 7, this entry
            // gets 8.
            if (_footerData.FooterPendingIdForAuth.Equals(0L))
            {
                _pendingId += 1L;
                footerPendingId = _pendingId;
            }
            else
                footerPendingId = _footerData.FooterPendingIdForAuth;

            // The enum is boxed before Convert.ToInt32, which yields its underlying integer value
            // for PendingTypeId.
            var pendingData = new XElement("PendingData",
                new XAttribute("PendingId", footerPendingId),
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", 1),
                new XAttribute("PendingTypeId", Convert.ToInt32((object)pendingType)),
                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                new XAttribute("PendingBaseId", _headerData.Party.Id),
                new XAttribute("PendingItemId", 0),
                new XAttribute("PendingValue", _footerData.BillValue),
                new XAttribute("PendingToBranchId", 0));
            // The container returned here always holds this one child.
            pendingContainer.Add(pendingData);

            return pendingContainer;
        }
        #endregion

        #region SALES RETURNS XELEMENTS
        /// <summary>
        /// Mirrors GetPendingBalanceDataXElement with the same party-type exclusion, zero check and
        /// FooterPendingId reuse, but the sign mapping is reversed for returns.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesReturns()
        {
            var pendingContainer = new XElement("Pending");
            // Parties of type BORDER, COUNTER or ESTATE again produce no entry.
            PrivoLia.PartyMstData partyMstData = lh.GetPartyMstData(_headerData.Party.Id);
            if (!partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.BORDER))
                && !partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.COUNTER))
                && !partyMstData.BaseData.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.ESTATE)))
            {
                if (_footerData.Balance != decimal.Zero)
                {
                    int bpType = 0;
                    // For a return, a positive balance becomes BALANCE_CREDIT and a negative one
                    // BALANCE_DEBIT. For example, Balance 400 gives BALANCE_CREDIT with
                    // PendingValue 400.
                    if (_footerData.Balance > decimal.Zero)
                    {
                        bpType = Convert.ToInt32(LandevelEnums.PendingType.BALANCE_CREDIT); //2012012
                    }
                    else
                    {
                        bpType = Convert.ToInt32(LandevelEnums.PendingType.BALANCE_DEBIT); //2012011
                    }
                    long pendingId = 0;
                    // This reads the same FooterPendingId as the sales balance builder. Each call
                    // made while that id is zero draws a fresh value from _pendingId.
                    if (_footerData.FooterPendingId.Equals(0L))
                    {
                        _pendingId += 1L;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = _footerData.FooterPendingId;

                    // As for sales, RNo is 1 and PendingItemId is 0, because the entry covers the
                    // whole document.
                    var pendingData = new XElement("PendingData", new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("PendingId", pendingId),
                            new XAttribute("RNo", 1),
                            new XAttribute("PendingTypeId", bpType),
                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                            new XAttribute("PendingBaseId", _headerData.Party.Id),
                            new XAttribute("PendingItemId", 0),
                            new XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                            new XAttribute("PendingToBranchId", 0));
                    pendingContainer.Add(pendingData);
                }
            }
            // An empty container is returned when the party is excluded or the balance is zero.
            return pendingContainer;
        }
        #endregion

        #region PENDING BODY DATA 
        /// <summary>
        /// Builds one PendingData per body row, carrying the row's product and base quantity under
        /// the given pending type.
        /// </summary>
        public XElement GetPendingDataXElement(LandevelEnums.PendingType pendingType)
        {
            var pendingContainer = new XElement("Pending");
            int bodyRowIndex = 0;
            // The last row of _bodyDataSource is never emitted, because a row is handled only
            // while bodyRowIndex is below Count - 1. With 3 rows, rows 1 and 2 are written with
            // RNo 1 and 2 and the third is skipped. With 0 or 1 rows, the container stays empty.
            foreach (SalesInvoicesBodyData SIBData in _bodyDataSource)
            {
                if (bodyRowIndex < _bodyDataSource.Count - 1)
                {
                    // The index is incremented before it is used, so RNo is 1-based and matches
                    // the row's position.
                    bodyRowIndex += 1;
                    long pendingId = 0;
                    // A row with BodyPendingId 0 takes the next counter value, so ids run in row
                    // order. For example, with _pendingId at 10, two new rows get 11 and 12. Rows
                    // that already hold an id keep it and do not advance the counter.
                    if (SIBData.BodyPendingId.Equals(0L))
                    {
                        _pendingId += 1L;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = SIBData.BodyPendingId;

                    // PendingItemId is the row's product id and PendingValue is QtyInBase, so this
                    // entry tracks quantity, not money.
                    var pendingData = new XElement("PendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("PendingId", pendingId),
                        new XAttribute("RNo", bodyRowIndex),
                        new XAttribute("PendingTypeId", Convert.ToInt32((object)pendingType)),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.Party.Id),
                        new XAttribute("PendingItemId", SIBData.Product.Id),
                        new XAttribute("PendingValue", SIBData.QtyInBase),
                        new XAttribute("PendingToBranchId", 0));
                    pendingContainer.Add(pendingData);
                }
            }
            // The container holds one child for each row except the last.
            return pendingContainer;
        }
        #endregion
    }
}
