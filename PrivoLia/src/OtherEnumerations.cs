/*
 * Declares small enums for order kinds, pay component kinds, job work state, production
 * transaction kinds, round-off modes and one SMS configuration menu id, most carrying
 * DescriptionAttribute display text, together with the large PendingType enum. PendingType mixes
 * explicit seven-digit values with runs of implicitly numbered members and several names that
 * share one value. Its numbers therefore follow the C# rule for implicit values rather than
 * declaration position. None of these enums is marked [Flags].
 */
namespace PrivoLia
{
    /// <summary>
    /// Values start at 1, so default(OrderType) is 0, which matches no member. A zero-initialised
    /// field of this type reads as an unnamed value whose ToString is "0".
    /// </summary>
    public enum OrderType
    {
        [global::System.ComponentModel.Description("BN")]
        BN = 1,
        [global::System.ComponentModel.Description("MTO")]
        MTO = 2,
    }
    /// <summary>
    /// Values 1 to 4 with no zero member. Each DescriptionAttribute holds a spaced display form,
    /// for example "Emplr Earnings" for EmplrEarnings, while the member name has no space.
    /// </summary>
    public enum PayComponentType
    {
        [global::System.ComponentModel.Description("Earnings")]
        Earnings = 1,
        [global::System.ComponentModel.Description("Deductions")]
        Deductions = 2,
        [global::System.ComponentModel.Description("Emplr Earnings")]
        EmplrEarnings = 3,
        [global::System.ComponentModel.Description("Emp Earnings")]
        EmpEarnings = 4,
    }

    /// <summary>
    /// Values here are neither in declaration order nor all distinct. After PhysicalStockEntry
    /// (2499305), each member without an initializer takes the previous value plus one, so ACCEPTED
    /// is 2499306 and the run ends at Sundry_Creditors with 2499474. Where names share a value,
    /// Enum.ToString may return any one of them. A switch also cannot hold case labels for two
    /// aliases, since the compiler rejects the duplicate constant.
    /// </summary>
    public enum PendingType
    {
        /// <summary>
        /// None is the only member with value 0 and so is default(PendingType). NONE further down
        /// is an implicit member, 2499383, and is not equal to it.
        /// </summary>
        None = 0,
        /// <summary>
        /// AccountReceivables and _2012011 both equal 2012011, and AccountPayables, T2012012 and
        /// _2012012 all equal 2012012. Equality checks cannot tell these names apart.
        /// </summary>
        AccountReceivables = 2012011,
        AccountPayables = 2012012,
        InterBranchStockTransfers = 2022021,
        InterBranchStockTransfersRequest = 2022020,
        /// <summary>
        /// ApproveStockTransfersRequest and InterBranchTransfers below both have 2022023, so
        /// comparing against either name matches both.
        /// </summary>
        ApproveStockTransfersRequest = 2022023,
        InterBranchFundsTransfers = 2022026,
        VehicleTransfers = 2022029,
        PurchaseRequisition = 2032029,
        PurchaseOrders = 2032031,
        MaterialReceipts = 2032032,
        MaterialReturns = 2032033,
        PurchaseOrdersAdv = 2032087,
        SalesOrders = 2042041,
        Deliveries = 2042042,
        RejectedStockSentToHO = 2042043,
        RejectedStockReceivedFromBranches = 2042044,
        TripSheet = 2042045,
        LoadSheet = 2042046,
        InterBranchTransfers = 2022023,
        SparesRequests = 2042050,
        SparesIssues = 2042051,
        ServiceApointMents = 2042052,
        WarrantyClaims = 2042054,
        GeneralProductionOrder = 2052031,
        RawMaterialProductionOrder = 2052033,
        MaterialIndent = 2052035,
        ProductionInvoicePendings = 2052037,
        GenericPurchaseEnquiry = 2052039,
        PurchaseEnquiry = 2052041,
        PurchaseQuotation = 2052043,
        PurchaseCompareQuotation = 2052045,
        Mould = 2052046,
        ProductionPlanning = 2052047,
        JobworkPlanning = 2052049,
        BoxesReceived = 2062031,
        CheckingBoxesGRN = 2062033,
        DeliveryChallan = 2082042,
        PayableAuthorization = 2092031,
        ReceivableAuthorization = 2092032,
        BooksIssuetoStudent = 2072071,
        Forms = 2012020,
        VehicleGRN = 2012030,
        DayEnd = 2092160,
        GatePass = 2232251,
        LorryReceipts = 2232252,
        AddSanctionedWorks = 2282281,
        SMStockTransfers = 2142576,
        PatientRegistration = 2352806,
        InvestigationRequests = 2352812,
        InvestigationReceipts = 2352816,
        InvestigationPendingBillCollection = 2352817,
        InvestigationReceiptsResults = 2352818,
        MedicinesRequests = 2352822,
        MedicinesReceipts = 2352826,
        OtherServicesRequests = 2352838,
        OtherServicesReceipts = 2352842,
        OperationsBookings = 2352839,
        OperationsReceipts = 2352841,
        DoctorsVisitBookings = 2352843,
        DoctorsVisit = 2352845,
        PatientReceipts = 2352830,
        PatientReceiptsRequest = 2352829,
        HSPAppointmentBookings = 2352801,
        HSPOutPatients = 2352804,
        HSPConsultation = 2352805,
        HSPFinalBill = 2352855,
        PaySlipHolding = 2362726,
        JewellerySalesOrder = 2399305,
        JewelleryOldGold = 2399314,
        PhysicalStockEntry = 2499305,
        ACCEPTED,
        Account,
        AccountPayable,
        AdvancesReceived,
        AgainstBill,
        AgainstBills,
        AgainstMedicinesPurchaseReturns,
        AgainstPurchaseBillAdjustment,
        Auth,
        Authorization,
        AvailableQty,
        BILLS,
        Balance,
        CRBasedPurchaseBills,
        CUSTOMERADVANCE,
        CollectionReceipt,
        CompletedWithReturn,
        Cr,
        CreditNote,
        CreditOutstanding,
        CreditPending,
        Creditor,
        Customer,
        DCC,
        DRBasedPurchaseBills,
        DebitOutstanding,
        DebitVoucher,
        Debtor,
        DefectiveQty,
        DeliveryNoteToInvoice,
        DirectFENTAZASales,
        DirectFENTAZASalesReturn,
        DirectReceiving,
        Dr,
        EDL_AUTH_ON_PO,
        EmployeeAdvancePayable,
        Enquiry,
        ExportOrgPending,
        FENTAZALoadSheet,
        FOOTER_COST,
        FOOTER_TAX,
        FSC,
        Facilities,
        Form1,
        GateEntryNV,
        GatePassId,
        GoodsPending,
        GoodsPendingNonUrd,
        GoodsReceiptNote,
        GrandDiscount,
        IDCProductsNetQty,
        ITEM_INVOICE_AGAINST_ALL,
        Indent,
        InputCredit,
        InterBranchPreSales,
        Invoice,
        InvoiceAgainstJobwork,
        InvoiceAgainstRetailIndividual,
        InvoiceBillPedning,
        InvoiceNote,
        JewellerySalesInvoicePendings,
        JewellerySalesPendings,
        Jobwork,
        Jobwork_In_Production_Order,
        LRId,
        Labs,
        LoanPendingAmount,
        MEDICINES_PURCHASE_RETURN,
        MEDICINE_PENDING_FOR_C_FORM,
        MasterProduct,
        MaterialReceiptAgainstOrder,
        MaterialReceiptFromProduction,
        MovingForDelivery,
        MovingForLoadSheet,
        MovingForTripSheet,
        MultipleDeliveries,
        NA,
        NONE,
        NonConversion,
        NotApplicable,
        OpeningStock,
        OpeningStockCredit,
        Order,
        OrderPending,
        OrderToInvoice,
        Orders,
        Others,
        OutstandingPay,
        OutstandingRcpt,
        PAYSLIP,
        PENDING_BALANCE_CREDIT,
        PENDING_BALANCE_DEBIT,
        PENDING_FORM_CREDIT,
        PO,
        POForIndent,
        POPending,
        POSRetInPendingNo,
        PURCHASE,
        PURCHASE_ADVANCE,
        PackingTDCInput,
        PackingTDCInputAdditional,
        PackingTDCInputMain,
        PartyOrder,
        PayableBills,
        PayableId,
        Pending,
        PendingDeliveryNote,
        PendingForEInvoice,
        PendingForStockTransfer,
        PendingFromDeliveryNote,
        PendingFromTripSheetWithoutQuantity,
        PendingInward,
        PendingMaterialReturns,
        PendingSPISPR,
        PendingSPRSPI,
        PendingSalesOrder,
        PendingSalesOrders,
        PendingToTripSheetWithOutQuantity,
        ProcessPending,
        ProductionOrder,
        ProductionPendingDeliveries,
        ProductionPendingOrders,
        ProductsCharges,
        ProductsDeductions,
        ProformaPurchaseOrders,
        ProformaSalesOrders,
        PurchaseIndent,
        PurchaseIndentForPendingManagementMirrorLocation,
        PurchaseInvoice,
        PurchaseOrder,
        PurchaseOrderForDispatch,
        PurchaseOrderForInwarding,
        PurchasePendingOrder,
        Quotation,
        RaisePIV,
        Receipt,
        ReceiptAgainstSalesInvoice,
        ReceiptAgainstSalesReturn,
        ReceivableBills,
        Receiving,
        Return,
        SALES,
        SALESORDER,
        SALES_ADVANCE,
        SALES_Credit_Note,
        SALES_DUE,
        SB_SB,
        SOCREDIT,
        SORETURN,
        SaleBooking,
        SaleBookingRefund,
        Sales,
        SalesAgainstSalesInvoice,
        SalesInvoice,
        SalesOrder,
        SalesOrderBills,
        SalesOrderToInvoice,
        SalesPendingAmount,
        SalesPendingOrders,
        SalesReturn,
        SalesReturns,
        Sales_Advance_Adjustment,
        ServiceInvoice,
        ServiceWork,
        SetOff,
        SrSrLoanIssue,
        StkTransfer,
        StockIssues,
        /// <summary>
        /// Ends the implicit run at 2499474, with TDSPayablePending fixed at 2499476. One member
        /// inserted anywhere from ACCEPTED to here shifts every later member by one and still fits.
        /// A second one makes Sundry_Creditors 2499476, an alias of TDSPayablePending that C#
        /// accepts silently.
        /// </summary>
        Sundry_Creditors,
        T2012012 = 2012012,
        /// <summary>
        /// Restarts the implicit sequence: TDSReceivablePending is 2499477, and so on up to
        /// WayBillAgainst at 2499483. That sits below SalesEnquiry's fixed 2499488, leaving room
        /// for four more members before a clash.
        /// </summary>
        TDSPayablePending = 2499476,
        TDSReceivablePending,
        TotalCharges,
        TransportPayable,
        VATGoodsReceivedNote,
        VEHICLE_BOOKINGS,
        Voucher,
        WayBillAgainst,
        /// <summary>
        /// _2032032 and _2052041 alias MaterialReceipts and PurchaseEnquiry in the same way.
        /// </summary>
        _2012011 = 2012011,
        _2012012 = 2012012,
        _2032032 = 2032032,
        _2052041 = 2052041,
        /// <summary>
        /// The last three members continue from here as 2499489, 2499490 and 2499491; Salary is the
        /// highest value in the enum.
        /// </summary>
        SalesEnquiry = 2499488,
        EnquiriesProductionPurchase,
        Pur_Req,
        Salary
    }

    /// <summary>
    /// Its sole member Booked has value 1, so default(PresentJobWork) is an unnamed 0.
    /// </summary>
    public enum PresentJobWork
    {
        [global::System.ComponentModel.Description("Booked")]
        Booked = 1
    }

    /// <summary>
    /// Values 1 to 4, each with a spaced Description such as "Export Under Bond"; 0 has no name.
    /// </summary>
    public enum ProductionTransType
    {
        [global::System.ComponentModel.Description("Home Consumption")]
        HomeConsumption = 1,
        [global::System.ComponentModel.Description("Export Under Claim")]
        ExportUnderClaim = 2,
        [global::System.ComponentModel.Description("Export Under Bond")]
        ExportUnderBond = 3,
        [global::System.ComponentModel.Description("Ware Houses Under Bond")]
        WareHousesUnderBond = 4,
    }
    /// <summary>
    /// None is 4, not 0, so default(RoundoffType) is an unnamed 0 rather than None. A check for no
    /// rounding has to compare with RoundoffType.None and cannot rely on zero.
    /// </summary>
    public enum RoundoffType
    {
        [global::System.ComponentModel.Description("Nearest Rupee")]
        NearestRupee = 1,
        [global::System.ComponentModel.Description("Nearest Next Rupee")]
        NearestNextRupee = 2,
        [global::System.ComponentModel.Description("Lowest Rupee")]
        LowestRupee = 3,
        [global::System.ComponentModel.Description("None")]
        None = 4,
        [global::System.ComponentModel.Description("Nearest 5 Rupee")]
        Nearest5Rupee = 5
    }
    /// <summary>
    /// Single member with the explicit value 21311; its DescriptionAttribute holds the display
    /// text.
    /// </summary>
    public enum SMSConfigurationMenuItemId
    {
        [global::System.ComponentModel.Description("Loyality Points Redumption  For POS")]
        LoyalityPointsRedumptionForPOS = 21311
    }
}
