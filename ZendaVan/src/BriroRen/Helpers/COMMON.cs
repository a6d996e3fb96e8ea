/*
 * Declares two enums of identifier names: FColumnNames, a long list laid out in blocks, and
 * ButtonNamesEnums, a short list of eight. Neither sets explicit values, so each member's number
 * is its zero-based position in declaration order. Adding, removing or reordering a member
 * renumbers every member after it. That matters anywhere the number rather than the name is
 * stored, compared or cast. The two enums share some names but give them different numbers, so a
 * value from one cannot be cast into the other.
 */
using System;
using System.ComponentModel;

namespace ZendaVan.BriroRen.Helpers
{
    /// <summary>
    /// Members are numbered from zero in the order written: PC is 0, CC is 1, CF is 2, BB is 3 and
    /// Pay is 4, so every member's number depends on all the lines above it.
    /// </summary>
    public enum FColumnNames
    {
        PC, CC, CF, BB, Pay, CD, SP, BA, CB, CV, Ex, BH, CS, CP, Hold, RF, GV, OVCVC, DFCV, UDisc, Inclusive, Search, Clear, OR, Get, Settled, BAAutoAdjust, MstRefresh, FQFP,

        AsAtDate, Date, Branch, Location, StorageBin, TransitBin, BranchTransfered, ToBranch, ToLocation, ToStorageBin, InterBranchPAC,

        Party, ContraAccount, GetPendingOrders, GetPendingDeliveries, GetPendingStock, SalesAccount, TaxClass, Executive, VoucherType, RefBillNo, RefBillDate, Remarks,
        PurchaseAccount, AmountReturn, InvQty, RetQty, BillDisc, CashAccount, CopyVNo, CopyVNoFill, PendingVNo, PendingVNoDate, PendingRefBillNo, PendingRefBillDate,
        PendingBalanceQty, PendingQty, AgainstInvNo, InvoiceNo, BVBfrRoundoff, PendingBalance, FromDate, ToDate, PDCAccount, ByCard, WithoutInverntory, PriceList, Add,

        /// <summary>
        /// HProduct, HQty and HRate are separate members with their own numbers, not aliases of
        /// Product, Qty and Rate.
        /// </summary>
        Product, HProduct, ProductVariant, ProductAlias, ProductCode, ProductBarcode, Unit, RNo, IsSerialNoProduct, IsNonInventory, Qty, HQty, NLC, Rate, HRate, Gross, MRP,
        SRate, MRPAmount, DiscRate, Disc, GMD, AV, LocalAV, HLocalAV, CGSTRate, CGST, SGSTRate, SGST, IGSTRate, IGST, CGSTAccount, SGSTAccount, IGSTAccount, BillDiscAccount,
        RoundoffAccount, Net, Narration, Barcode, Barcodes, BarcodesList, CompositeProduct,DALDEFEN, RefRNo,
        Cash, Card, RoundoffType, Roundoff, RoundoffDr, RoundoffCr, CDTotalCharges, BillValue, Refund, BalanceTotal, Balance, FinancierBalance, Payments, 
        BalanceQty, Charges, Deductions, CreditVoucherNo, CVAcualAmount, CVAvlBalance, CVTotalRemBalance, ExchangeAmount, Adjusted, BillDiscRate,
        ApplyTotalBillDisc, TotalBillDisc, ExSalesAccount, CardAccount, DiscPercentage, DiscAmount, Fill, IsFinance, Financier,
        AuthCode, CDCharges, CDDeductions, CDContraAccount, CDAccount, CDLedgerContraAccount, CharDedSum, CDAV, CDCGST, CDSGSTRate, CDSGST, CDIGSTRate, CDIGST, CDExecutive,
        CDNarration, CDCGSTRate,

        BADate, BABranch, BAVoucherNo, BARefBillNo, BARefBillDate, BAPendingRaised, BABalance, BAAdjust, BAAdjustments, BAPendingId, BAAgainstTransId,

        Debit, Credit, TabId,

        ICAccount, ICContraAccount, ICAmount, ICCGSTRate, ICCGST, ICSGSTRate, ICSGST, ICIGSTRate, ICIGST, ICTotalCharges,

        BCProduct, BCBrand, BCCategory, BCSubCategory, BCType, BCColour, BCSize, BCPartNo2, BCPRate, BCMRP, BCSRate, BCTotalQty, Account, InstrumentType, InstrumentNo, InstrumentDate, InstrumentDetails,

        CustomerId, CustName, CustMobileNo, CustEmail, CustAddress1, CustAddress2, CustAddress3, CustGSTN,

        Brand, Category, Color, PendingId, PendingTypeId,

        BBAcc, BBQty, BBRate, BBAmt,

        BarcodeIds,

        SubCategory, Type, Colour, Size, PartNo2, Amount, ChargesAccount, PartyBalance, ExInclusive,
        /// <summary>
        /// The Ex block repeats many product-line names with an Ex prefix, such as ExRate beside
        /// Rate and ExNet beside Net, and each is an independent member.
        /// </summary>
        ExStorageBin, ExBillNo, ExBillDate, ExBillValue, ExPendingVNo, ExPendingVNoDate, ExPendingRefBillNo, ExPendingRefBillDate, ExPendingQty, ExPendingBalanceQty,
        ExIssuedQty, ExReturnQty, ExNLC, ExRate, ExGross, ExMRP, ExDiscRate, ExDisc, ExGMD, ExAV, ExCGSTRate, ExCGST, ExSGSTRate, ExSGST, ExIGSTRate, ExIGST, ExNet,
        ExBarcodes, ExNarration, ExCompositeProduct,AgainstTransId, UPI, UPIAccount,
        VoucherSeriesNo,PayAccount, PayExecutive, PayNarration,
        DiscStructure, AddlDiscRate, Time, HNLC, CSPendingBalance, CSBalanceTotal, HMRP, HGross, HDiscRate, HDisc, HCGSTRate, HCGST, HSGSTRate, HSGST, HIGSTRate, HIGST, HGMD, HAV, HNet,
        BrandId, CategoryId, SubCategoryId, TypeId, ColourId, SizeId, ExQty, ExProduct, ExComProduct, HAmount, SalesRate, PRate, OutAdd, CashAccountId,

        FromSize, ToSize, BCQtyToFill, Generate, RecalculateMargin, BCQty, ProductId, BCPRateIncBy, BCPRateDecBy, RecalculatePRate,BaseSize,BCSRateIncBy,BCSRateDecBy, BCMRPDecBy, BCMRPIncBy,
        /// <summary>
        /// EDSPortNo on this line and ESDPortNo two lines down are distinct members, so code must
        /// use the exact spelling.
        /// </summary>
        ESDName, ESDIPAddress, EDSPortNo, ESDTerminalId, ESDPOSSerialNo, ESDPOSVender, ESDPOSModel, ESDPOSSoftVersion,ESDId,
        ESDStatus,
        ESDHName, ESDHIPAddress, ESDPortNo, ESDHPortNo, ESDHTerminalId, ESDHPOSSerialNo, ESDHPOSVender, ESDHPOSModel, ESDHPOSSoftVersion,
        PaymentMode, InvoiceMode, PartyTIN,
        RRP, RRPPriceList, UpdateRRP, LinkedId, CVAmount,
        AccountID,
        AddlDis,
        AdrressTag,
        /// <summary>
        /// From here the members run one per line in roughly alphabetical order, with uppercase
        /// names first and lowercase names such as barcodeId and branchId at the end.
        /// </summary>
        Asst_Stylist,
        AuthStatusId,
        AuthorizationStatus,
        /// <summary>
        /// BarcodeId here and barcodeId further down are distinct members because C# names are
        /// case-sensitive. The same holds for BranchId and branchId, Qty and qty, and TotalQty and
        /// totalqty. A case-insensitive Enum.Parse would not tell such pairs apart.
        /// </summary>
        BarcodeId,
        BarcodeNo,
        Barcode_Process_Id,
        BeforeVoucherNo,
        BinId,
        BranchId,
        CGSTConst,
        CMD,
        CPID,
        CRNo,
        CW,
        ChargesAccountID,
        Check,
        Code,
        ConfigId,
        Contra,
        CopyVoucherNo,
        CreditAmount,
        CumulateQuant,
        Customer,
        CustomerTin,
        Diamond,
        DiscAmt,
        DiscPer,
        DiscPerc,
        DiscPrcnt,
        DiscRateValue,
        DiscountAmount,
        DiscountPercentage,
        DiscountRate,
        DisplayCreditAmount,
        DisplayDebitAmount,
        EditedData,
        EditedDate,
        EditedTime,
        FK_PVHeaderId,
        FParentRowId,
        FromProductId,
        FromStorageBin,
        GateIn,
        Golden,
        GrandTotal,
        GrossValue,
        HDiscPercentage,
        HHLedger,
        HVoucherNo,
        Id,
        InputQty,
        LedgerKey,
        Lookup1,
        Lookup2,
        Lookup3,
        Lookup4,
        Lookup5,
        Lookup6,
        MenuItemId,
        /// <summary>
        /// Mrp is separate from MRP in the product block, and Colour and Color both exist as well,
        /// so near-duplicate spellings must be matched exactly.
        /// </summary>
        Mrp,
        NarrationConst,
        NetValue,
        NoOfCases,
        OtherCharge,
        OutputQty,
        PBSelected,
        PID,
        PRNo,
        PendingBase,
        Price,
        ProceedsQty,
        ProductName,
        ProductQty,
        ProductSizeId,
        ProductTypeId,
        Product_Add_New,
        Products,
        PurchaseAc,
        Quantity,
        RefTransId,
        RevPlanValue,
        SIC,
        SaleBin,
        SaleChallanNo,
        ScanCode_Barcode,
        SelectedQty,
        Silver,
        Status,
        Str2,
        StrGroupProds,
        TIN,
        TQty,
        TargetStorageBin,
        TotalDisplayBillAmount,
        TotalDisplayCGSTAmount,
        TotalDisplayIGSTAmount,
        TotalDisplaySGSTAmount,
        TotalQty,
        TransDate,
        TransId,
        TransNetAmount,
        TransProductTrackingColumnsId,
        TransProductTrackingColumnsName,
        TransTotal,
        UserId,
        VN,
        VS,
        VoucherFormat,
        VoucherSeries,
        barcodeId,
        branchId,
        cBranchId,
        cCategoryList,
        cQty,
        cSerialNo,
        cSerialNumberIdList,
        cWeight,
        cfgId,
        fgBatch,
        ftAdd,
        netamt,
        pfc_Brand,
        pfc_Category,
        pfc_Colour,
        pfc_Size,
        pfc_SubCategory,
        pfc_Type,
        prodid,
        qty,
        serialnolist,
        serialnos,
        tobinid,
        totalqty,
        transdt

    }
    /// <summary>
    /// This enum reuses Pay, CD, SP and BA but numbers them 0 to 3, while FColumnNames gives them 4
    /// to 7. Converting between the two must go through the name, not the integer.
    /// </summary>
    public enum ButtonNamesEnums
    {
        Pay,CD,SP,BA,IC,
        Transaction,
        Payments,
        Delete
    }
}
