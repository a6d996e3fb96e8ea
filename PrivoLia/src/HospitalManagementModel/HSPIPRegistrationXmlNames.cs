namespace PrivoLia
{
    // The element and attribute names of the in-patient registration's voucher XML
    // (HSPIPRegistrationViewModel), each its own name, as the sibling hospital view models write
    // the same names literally (HSPOperationsBookingsViewModel's HeaderData).
    public static class Header
    {
        public const string AccountId = "AccountId";
        public const string AgentId = "AgentId";
        public const string AreaId = "AreaId";
        public const string BEDAccountId = "BEDAccountId";
        public const string BRSClearDate = "BRSClearDate";
        public const string BRSStatus = "BRSStatus";
        public const string BeatId = "BeatId";
        public const string BinId = "BinId";
        public const string BranchId = "BranchId";
        public const string Broker = "Broker";
        public const string CSTAccountId = "CSTAccountId";
        public const string ContraAccountId = "ContraAccountId";
        public const string CostCentreId = "CostCentreId";
        public const string CurrencyId = "CurrencyId";
        public const string Date = "Date";
        public const string DepartmentId = "DepartmentId";
        public const string DivisionId = "DivisionId";
        public const string Driver = "Driver";
        public const string DueDate = "DueDate";
        public const string EdCessAccountId = "EdCessAccountId";
        public const string ExchangeRate = "ExchangeRate";
        public const string ExchangeRateTypeId = "ExchangeRateTypeId";
        public const string ExecutiveId = "ExecutiveId";
        public const string HeaderData = "HeaderData";
        public const string InPatientNo = "InPatientNo";
        public const string LRDate = "LRDate";
        public const string LRNo = "LRNo";
        public const string LocationId = "LocationId";
        public const string MRVNoId = "MRVNoId";
        public const string MenuItemId = "MenuItemId";
        public const string OrderVNoId = "OrderVNoId";
        public const string PriceListId = "PriceListId";
        public const string ProfitCentreId = "ProfitCentreId";
        public const string ProjectId = "ProjectId";
        public const string RefBillDate = "RefBillDate";
        public const string RefBillNo = "RefBillNo";
        public const string Remarks = "Remarks";
        public const string RoomTypeId = "RoomTypeId";
        public const string RoundoffAccountId = "RoundoffAccountId";
        public const string RouteId = "RouteId";
        public const string SHEdCessAccountId = "SHEdCessAccountId";
        public const string ServiceTaxAccountId = "ServiceTaxAccountId";
        public const string TaxClassId = "TaxClassId";
        public const string TaxTypeId = "TaxTypeId";
        public const string TransId = "TransId";
        public const string TransporterId = "TransporterId";
        public const string VATAccountId = "VATAccountId";
        public const string Vehicle = "Vehicle";
        public const string VoucherTypeId = "VoucherTypeId";
        public const string WarehouseId = "WarehouseId";
        public const string Waybill = "Waybill";
    }

    public static class Collection
    {
        public const string AfterRoundoff = "AfterRoundoff";
        public const string BillDiscount = "BillDiscount";
        public const string BillNo = "BillNo";
        public const string BillValue = "BillValue";
        public const string Card = "Card";
        public const string CardAccountId = "CardAccountId";
        public const string Cash = "Cash";
        public const string CashAccountId = "CashAccountId";
        public const string CollectionData = "CollectionData";
        public const string CouponAccId = "CouponAccId";
        public const string CouponsAmount = "CouponsAmount";
        public const string CreditVoucherAmount = "CreditVoucherAmount";
        public const string Customer = "Customer";
        public const string DOB = "DOB";
        public const string Email = "Email";
        public const string ExchangeAmount = "ExchangeAmount";
        public const string InstrumentDetails = "InstrumentDetails";
        public const string InstrumentNo = "InstrumentNo";
        public const string LoyalityAccId = "LoyalityAccId";
        public const string MenuItemId = "MenuItemId";
        public const string MobileNo = "MobileNo";
        public const string RedimValue = "RedimValue";
        public const string Refund = "Refund";
        public const string Remarks = "Remarks";
        public const string Roundoff = "Roundoff";
        public const string RoundoffAccountId = "RoundoffAccountId";
        public const string TransId = "TransId";
        public const string VATAccountId = "VATAccountId";
    }

    public static class RoomTransfer
    {
        public const string CheckInDate = "CheckInDate";
        public const string CheckinTransId = "CheckinTransId";
        public const string CurrentRoomId = "CurrentRoomId";
        public const string IntermediateDate = "IntermediateDate";
        public const string IntermediateTime = "IntermediateTime";
        public const string MenuItemId = "MenuItemId";
        public const string Name = "Name";
        public const string NewCheckInTransId = "NewCheckInTransId";
        public const string NewCheckOutTransId = "NewCheckOutTransId";
        public const string RoomTransferData = "RoomTransferData";
        public const string RoomTypeId = "RoomTypeId";
        public const string TransId = "TransId";
        public const string TransferDate = "TransferDate";
        public const string TransferRoomId = "TransferRoomId";
        public const string TransferTime = "TransferTime";
    }

    public static class StatusHeader
    {
        public const string CheckInDate = "CheckInDate";
        public const string CheckInTime = "CheckInTime";
        public const string Date = "Date";
        public const string Days = "Days";
        public const string ExtendedDays = "ExtendedDays";
        public const string MenuItemId = "MenuItemId";
        public const string Name = "Name";
        public const string ReservationDate = "ReservationDate";
        public const string RoomId = "RoomId";
        public const string RoomTypeId = "RoomTypeId";
        public const string Status = "Status";
        public const string StatusHeaderData = "StatusHeaderData";
        public const string TransId = "TransId";
    }

    public static class RoomStatus
    {
        public const string CheckInDate = "CheckInDate";
        public const string CheckInTime = "CheckInTime";
        public const string Date = "Date";
        public const string Days = "Days";
        public const string ExtendedDays = "ExtendedDays";
        public const string MenuItemId = "MenuItemId";
        public const string Name = "Name";
        public const string ReservationDate = "ReservationDate";
        public const string RoomId = "RoomId";
        public const string RoomStatusData = "RoomStatusData";
        public const string RoomTypeId = "RoomTypeId";
        public const string Status = "Status";
        public const string TransId = "TransId";
    }

    public static class RoomCollection
    {
        public const string BillValue = "BillValue";
        public const string KeyValue = "KeyValue";
        public const string MenuItemId = "MenuItemId";
        public const string Name = "Name";
        public const string RNo = "RNo";
        public const string RoomCollectionData = "RoomCollectionData";
        public const string RoomId = "RoomId";
        public const string RoomTypeId = "RoomTypeId";
        public const string Status = "Status";
        public const string TransId = "TransId";
    }

    public static class Pending
    {
        public const string MenuItemId = "MenuItemId";
        public const string PendingBaseId = "PendingBaseId";
        public const string PendingBranchId = "PendingBranchId";
        public const string PendingData = "PendingData";
        public const string PendingId = "PendingId";
        public const string PendingItemId = "PendingItemId";
        public const string PendingToBranchId = "PendingToBranchId";
        public const string PendingTypeId = "PendingTypeId";
        public const string PendingValue = "PendingValue";
        public const string RNo = "RNo";
        public const string TransId = "TransId";
    }

    public static class InPatientNo
    {
        public const string InPatientNoData = "InPatientNoData";
        public const string MenuItemId = "MenuItemId";
        public const string RoomId = "RoomId";
        public const string RoomStatus = "RoomStatus";
        public const string TransId = "TransId";
    }
}
