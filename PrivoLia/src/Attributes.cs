namespace PrivoLia
{
    /// <summary>
    /// Names of the XML attributes that the sales price and room screens write and read
    /// (used through ToString()).
    /// </summary>
    public enum Attributes
    {
        Address1, Address2, AdvanceAccountId, AdvancePaid, Age, AgentId, AuctionAmount, AuctionNo,
        AuctionPenality, Balance, BankCharges, BranchId, CheckInDate, CheckInTime, Children, ChitName,
        ChitNameId, City, ComingFrom, CompanyId, Date, Days, Disc, DiscPerDay, DiscRate,
        EffectiveCheckInDate, EffectiveCheckInTime, EffectiveDays, EffectiveFrom, Email, ExecutiveId,
        FinalDisc, FinalDiscPerDay, FinalDiscRate, GenderId, Gents, Grace, GuestCharge,
        GuestChargePerDay, Header, IC, IdProofId, IdProofPath, InstDues, InstrumentDate,
        InstrumentDetails, InstrumentNo, LCR, Ladies, LastName, LuxuryTax, LuxuryTaxPerDay,
        LuxuryTaxRate, MRP, MaxRate, MenuItemId, MinRate, Mobile, MstId, NLC, Name, Payment, PaymentId,
        Phone, Pin, PriceListId, ProductId, Products, PurposeId, RNo, Rate, Remarks, ReservationNo, RoomId,
        RoomRent, RoomRentPerDay, RoomTypeId, ST, STPerDay, STRate, SingleOccupancy, TaxClassId, TicketNo,
        TotalAmount, TotalAmountPerDay, TotalNumbers, TransId, UnitId, VAT, VATPerDay, VATRate
    }
}
