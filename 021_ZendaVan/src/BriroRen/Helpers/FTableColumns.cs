namespace ZendaVan.BriroRen.Helpers
{
    /// <summary>
    /// Database column names on the transaction tables, matched by name; ContraAccId and
    /// ContraAccountId are both present and are distinct.
    /// </summary>
    public enum FTableColumns
    {
        TransId , Date , BranchId , AccountId , TaxClassId , VoucherTypeId , ExecutiveId , RefBillNo , RefBillDate , CopyVNoId , Remarks , BrandId , CategoryId , SubCategoryId , TypeId , PDCAccId , PendingAmt , FromDate , 
        ToDate, LocationId, BinId, DueDate, ContraAccId, ContraAccountId, PriceList, Inclusive, Qty, Disc, AV, SGSTAccId, CGSTAccId, IGSTAccId, RoundoffTypeId, RoundoffAmt, BillValue, RoundoffAccId, BillDiscAccId, BillDiscRate, BillDisc,
        Charges,Deductions, CashAccId, CashAmt, CardAccId, CardAmt, ExchangeAccId , ExchangeAmt, BuyBackAccId, BuyBackAmt, Payment, Refund, Balance, CustomerId, CB, IsFinance, FinancierId, AuthCode,
        PriceListId, ProductId, MRP, MRPAmount, Rate, DiscRate, NLC, CGSTRate, SGSTRate, IGSTRate, LWC, LCPU, Narration, CompositeProductId, Amount, InstrumentType, InstrumentNo, InstrumentDate, InstrumentDetails, LineInfo , Barcode,
        RNo, PRNo, BarcodeId, InputQty, OutputQty, TabId, BS, BN, ServiceTaxRate, ServiceTax, VATRate, VAT, CSTRate, CST, TotalCharges, ChargesAccountId, PendingBranchId, WOI , LinkedId,
        UPI, UPIAccId,PendingId, AmountAdjust,ColourId, SizeId,PartNo, StyleNo, DesignNo,RSP, RSPDiscRate, RSPDisc, PRate, PDiscRate, PDisc, PDiscPerQty, PCost, EFD, TokenRate, TokenAmt, WSP, BVBfrRoundoff,

        /// <summary>
        /// IPAdress is spelled as the column is named; correcting it breaks the name match.
        /// </summary>
        ESDName, IPAdress, PortNo, TerminalId, POSSerialNo, POSVender, POSModel, POSSoftVersion,ESDId,
        Status
    }
}
