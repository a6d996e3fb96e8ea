/*
 * Maps each kind of pending document or balance to a number, and gives part of the members a short
 * code in a Description attribute. The explicit values are seven-digit numbers grouped by region.
 * The long tail from AP on mostly has no initializers, so each of those members takes one more
 * than the member before it, and a few explicit values inside that tail restart the run. Several
 * names share a value, so a number cannot always be turned back into one name, and several names
 * differ only in letter case.
 */
using System.ComponentModel;

namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Each member's Description is a short code, "0", "1" or "2", and several members have none at
    /// all, so code that reads it must handle a missing attribute.
    /// </summary>
    public enum PendingType
    {
        /// <summary>
        /// None is the only member with Description "0" and the only zero value, so a default field
        /// reads as None.
        /// </summary>
        [Description("0")]
        None = 0,
        
        #region Account

        /// <summary>
        /// The two account members and InterBranchFundsTransfers use Description "1"; the rest of
        /// the described members use "2".
        /// </summary>
        [Description("1")]
        AccountReceivables = 2012011,

        /// <summary>
        /// 2012012 is also the value of BALANCE_CREDIT and SAL_2012012 further down, so all three
        /// names compare equal, and converting 2012012 to a name may give any of them.
        /// </summary>
        [Description("1")]
        AccountPayables = 2012012,

        #endregion

        #region Inventory

        [Description("2")]
        InterBranchStockTransfers = 2022021,

        /// <summary>
        /// Declared after InterBranchStockTransfers but numbered one lower, 2022020 against
        /// 2022021, so declaration order is not value order even within a region.
        /// </summary>
        [Description("2")]
        InterBranchStockTransfersRequest = 2022020,

        [Description("2")]
        ApproveStockTransfersRequest = 2022023,

        [Description("1")]
        InterBranchFundsTransfers = 2022026,

        /// <summary>
        /// VehicleTransfers 2022029 and PurchaseRequisition 2032029 end in the same digits but are
        /// different values; only the full number identifies a member.
        /// </summary>
        [Description("2")]
        VehicleTransfers = 2022029,

        #endregion

        #region Purchases

        [Description("2")]
        PurchaseRequisition = 2032029,

        [Description("2")]
        PurchaseOrders = 2032031,

        [Description("2")]
        MaterialReceipts = 2032032,

        [Description("2")]
        MaterialReturns = 2032033,

        /// <summary>
        /// No Description here, unlike its neighbours in this region.
        /// </summary>
        PurchaseIndents=2032084,

        [Description("2")]
        PurchaseOrdersAdv =2032087,

        #endregion

        #region Sales


        [Description("2")]
        SalesOrders = 2042041,

        [Description("2")]
        Deliveries = 2042042,

        [Description("2")]
        RejectedStockSentToHO = 2042043,

        [Description("2")]
        RejectedStockReceivedFromBranches = 2042044,

        [Description("2")]
        TripSheet = 2042045,

        [Description("2")]
        LoadSheet = 2042046,

        /// <summary>
        /// Same value as ApproveStockTransfersRequest, 2022023; the two names are equal, so
        /// converting that number back to a name can give either one.
        /// </summary>
        InterBranchTransfers = 2022023,

        [Description("2")]
        SparesRequests = 2042050,

        [Description("2")]
        SparesIssues = 2042051,

        /// <summary>
        /// ServiceApointMents and WarrantyClaims carry no Description, so a Description lookup on
        /// either finds no attribute; no member takes 2042053, the value between them.
        /// </summary>
        ServiceApointMents = 2042052,

        WarrantyClaims = 2042054,

        #endregion

        #region Production

        [Description("2")]
        GeneralProductionOrder = 2052031,

        [Description("2")]
        RawMaterialProductionOrder = 2052033,

        [Description("2")]
        MaterialIndent = 2052035,

        [Description("2")]
        ProductionInvoicePendings = 2052037,
        
        /// <summary>
        /// These members have no Description attribute.
        /// </summary>
        GenericPurchaseEnquiry = 2052039,
        PurchaseEnquiry = 2052041,
        PurchaseQuotation = 2052043,
        PurchaseCompareQuotation = 2052045,
        Mould = 2052046,
        ProductionPlanning = 2052047,

        /// <summary>
        /// Sits in the Production region, but its value does not follow the 205 pattern of the
        /// members around it.
        /// </summary>
        [Description("2")]
        DMSInvoice = 2142130,

        /// <summary>
        /// Its explicit value keeps it in the 205 run; without it, JobworkPlanning would follow
        /// DMSInvoice and become 2142131. From this member to the end of the enum, no member has a
        /// Description.
        /// </summary>
        JobworkPlanning = 2052049,

        #endregion

        #region Mailroom

        BoxesReceived = 2062031,

        CheckingBoxesGRN = 2062033,
        /// <summary>
        /// Its value follows the 208 pattern, not the 206 one of the other Mailroom members.
        /// </summary>
        DeliveryChallan = 2082042,

        #endregion



        #region Manual Authorization

        /// <summary>
        /// The Manual Authorization values 2092031, 2092032 and 2092035 leave gaps; no member takes
        /// 2092033 or 2092034.
        /// </summary>
        PayableAuthorization = 2092031,

        ReceivableAuthorization = 2092032,

        StockAutorizaion = 2092035,

        #endregion

        #region School

        /// <summary>
        /// BooksIssuetoStudent
        /// </summary>
        BooksIssuetoStudent = 2072071,
        #endregion

        #region Common
        
        /// <summary>
        /// This second Common region has no effect on the values; region blocks only group the
        /// source.
        /// </summary>
        Forms =2012020,

        #endregion

        #region Logistics
        
        /// <summary>
        /// VehicleGRN, like Forms above, uses the 201 range of the account members although it sits
        /// in another region; its value 2012030 differs from all of theirs.
        /// </summary>
        VehicleGRN =2012030,

        #endregion

        #region Day End

        /// <summary>
        /// DayEnd shares the 209 range with the Manual Authorization members but is not part of
        /// their run: it is 2092160, against 2092031 to 2092035.
        /// </summary>
        DayEnd =2092160,

        #endregion

        #region Transport

        GatePass= 2232251,

        LorryReceipts= 2232252,
        #endregion

        #region External

        AddSanctionedWorks = 2282281,

        #endregion

        #region  SM
        /// <summary>
        /// SMStockTransfers
        /// </summary>

        SMStockTransfers = 2142576,
        #endregion

        #region ServiceManagement

        #region ServiceManagement - Doctor & Laboratory Home Screen

        /// <summary>
        /// The values here are not in numeric order, so do not assume that declaration order
        /// matches sort order.
        /// </summary>
        PatientRegistration = 2352806,
        InvestigationRequests = 2352812,
        InvestigationReceipts = 2352816,
        InvestigationPendingBillCollection = 2352817,
        InvestigationReceiptsResults = 2352818,
        MedicinesRequests = 2352822,
        MedicinesReceipts = 2352826,
        OtherServicesRequests = 2352838,
        OtherServicesReceipts = 2352842,
        /// <summary>
        /// OperationsBookings, 2352839, falls numerically between OtherServicesRequests and
        /// OtherServicesReceipts, although it is declared after both.
        /// </summary>
        OperationsBookings = 2352839,
        OperationsReceipts = 2352841,
        DoctorsVisitBookings = 2352843,
        DoctorsVisit = 2352845,
        PatientReceipts = 2352830,
        PatientReceiptsRequest = 2352829,
        #endregion

        #region Hospital Info

        /// <summary>
        /// These hospital values, 2352801 to 2352805 and 2352855, are in the same 2352 range as the
        /// block above but do not overlap it.
        /// </summary>
        HSPAppointmentBookings = 2352801,
        HSPOutPatients = 2352804,
        HSPConsultation = 2352805,
        HSPFinalBill = 2352855,

        #endregion

        #endregion

        #region Common

        /// <summary>
        /// PaySlipHolding
        /// </summary>
        PaySlipHolding = 2362726,

        #endregion

        #region Jewellery

        /// <summary>
        /// JewellerySalesOrder
        /// </summary>
        JewellerySalesOrder = 2399305,

        /// <summary>
        /// JewelleryOldGold
        /// </summary>
        JewelleryOldGold = 2399314,
        /// <summary>
        /// 2499305 differs from JewellerySalesOrder's 2399305 only in the third digit; the two are
        /// distinct values.
        /// </summary>
        PhysicalStockEntry = 2499305,
        /// <summary>
        /// Its value falls in the 204 range, not with the other members of this region.
        /// </summary>
        SalesWithoutInventory = 2049386,

        /// <summary>
        /// Its value 2322623 also seeds the implicit numbering that follows the end of the region.
        /// </summary>
        AdmissionAdvance = 2322623,
        #endregion,
        /// <summary>
        /// From AP on, a member without an initializer takes one more than the member before it: AP
        /// is 2322624, AR is 2322625, and so on through BAEOI at 2322636. None of these members has
        /// a Description.
        /// </summary>
        AP,
        AR,
        AccountsSales,
        AdditionalDiscountsReceived,
        Advance,
        AdvancePay,
        AgainstBill,
        AllBranchOrder,
        AllPendings,
        AmtMstReceivable,
        AppleIPhone,
        ArticleWisePending,
        BAEOI,
        // The numbers that SalesInvoicesViewModel.HeaderAndPendingXElements writes beside these.
        BALANCE_CREDIT = 2012012,
        /// <summary>
        /// BALANCE_DEBIT equals AccountReceivables at 2012011, and BALANCE_CREDIT above it equals
        /// AccountPayables at 2012012.
        /// </summary>
        BALANCE_DEBIT = 2012011,
        /// <summary>
        /// The explicit 2322639 restarts the run after the two balance members; without it, BATCH
        /// would be 2012012 and equal AccountPayables. The members after it follow on, with BID125
        /// at 2322640, and 2322637 and 2322638 go unused.
        /// </summary>
        BATCH = 2322639,
        BID125,
        BIDG211,
        BILLWISEPENDINGBALANCE,
        BULK,
        BalanceDue,
        BillBased,
        BillBasedSalesInvoice,
        BillToBill,
        Bills,
        BillsAdjustments,
        BillsAdjustmentsPurchases,
        BookExpAdh,
        BookIncAdh,
        CCToCCPending,
        CForm,
        CashSubPendings,
        ChargesDeduction,
        CheckIn,
        CheckPartyBalance,
        CommissionCreditNote,
        CommonLibrarySales,
        CrAmt,
        Credit,
        CreditNote,
        CreditVoucher,
        CreditVoucherBulk,
        Current,
        CustomerBalance,
        CustomerOrder,
        CustomerTotalBalance,
        DL,
        DMSPV,
        Debit,
        Debits,
        Debtors,
        Debtors_Advance,
        Delivery,
        DeliveryNote,
        DispatchToPatient,
        Drawings,
        EHD,
        FormXI_InputCapital,
        Forward,
        FromSTTopendings,
        Global_Charges_Deductions,
        GoodsInspectionNote,
        GoodsReceiptVRPendingNote,
        HSPMSInvoice,
        HSPMSReturn,
        HSPOPTransfers,
        HoldPayslip,
        INV,
        ImportBalQty,
        IssuedBooksReport,
        JobworkIn,
        LOAD_SHEET,
        LaundryBlockedSales,
        Loan,
        MAXPayable,
        MTP,
        MaterialOutXObo,
        MaterialOutXOboBalanceAverageIssueRate,
        MaterialReceipt,
        MinPayable,
        MultipleOrder,
        /// <summary>
        /// NONE is not None. None is 0 and has Description "0", while NONE takes 2322705 from the
        /// run and has no Description, so a case-insensitive parse of "none" cannot tell the two
        /// apart.
        /// </summary>
        NONE,
        NOSTOCKPOSTING,
        NegativePendingAgainstTheSales,
        NewBillPending,
        NewTransactionFromOrderToPurchase_Accounting,
        NonMedicalAR,
        NonSpecified,
        ORD,
        OUT,
        OnAccountPayments,
        OnAccountReceipts,
        OpeningPending,
        OpeningStockPendingTypeId,
        Order,
        OrderDelivery,
        OrderDetails,
        Orders,
        OutPatientConsumption,
        OutstandingInvoices,
        OutstandingOrders,
        Overall_Discount,
        PENDINGPO,
        PFW_SALES_PENDING_ORDER,
        PHYSICAL_STOCK,
        PO,
        POCounter,
        POPending,
        PO_PEND_QTY,
        PRAgainstPIVatBalance,
        PRAgainstPIVatCreditBalance,
        PRODUCTION_PLANNING,
        PURCHASES,
        PartialPayment,
        PartyBill_Purchase,
        Party_Balance,
        Payable,
        PayablePendingBills,
        Payment,
        Pending,
        PendingChallans,
        PendingMaterialReceiptsPurchases,
        PendingOrder,
        PendingOrdersPurchases,
        PendingPOtoPurchaseAdvance,
        PendingPurchaseOrder,
        PendingPurchaseOrders,
        Pending_MR_To_SDel,
        PhysicalStock,
        PoRm,
        PositivePendingAgainstThePurchase,
        ProductServiceBased,
        ProductionByDate,
        Products,
        Purchase,
        PurchaseIndent,
        PurchaseInvoices,
        PurchaseOrder,
        PurchaseOrderPending,
        PurchaseOrderPendingQty,
        PurchaseQuotationCompareRef,
        PurchaseReturnNOR,
        PurchaseReturns,
        PurchaseVCH,
        Purchase_Order,
        Quantity,
        Receipt,
        Receivable,
        ReceivablePendingBills,
        /// <summary>
        /// Receivable and Recievable are separate members, 2322771 and 2322773, so a name must
        /// match exactly.
        /// </summary>
        Recievable,
        ReferenceType1,
        RejectionOut,
        RequirementDocumentPlan,
        RestroDineIn,
        RestroTakeAway,
        RetailPOSReturnPending,
        RevisedDebitNoteSQDoc,
        RowToBeInvoiceGenerated,
        /// <summary>
        /// SALES is 2322782, the last value before SAL_2012012 breaks the run.
        /// </summary>
        SALES,
        SAL_2012012 = 2012012,
        /// <summary>
        /// Setting SE to 2322784 returns the run to the 232 range after SAL_2012012; without it, SE
        /// would be 2012013 and every later member would follow from there. 2322783 is left unused.
        /// </summary>
        SE = 2322784,
        SIBills,
        SO,
        SR,
        STock_To_Branch,
        SaleInvoiceNo,
        SaleReturn,
        SalesAccount,
        SalesAuthorization,
        SalesBill,
        SalesCard,
        SalesCash,
        SalesDelivery,
        SalesInvoice,
        SalesInvoice_DirectSales_that_will_not_create_Pending,
        SalesInvoice_Payment,
        SalesInvoice_Receipt,
        SalesOrder,
        SalesPendings,
        SalesQuotation,
        SalesQuotation_Items,
        SalesQuotation_Transactions,
        SalesReceipt,
        SalesReturn_Return,
        SalesReturns,
        SalesStockLedger,
        SerialNumberPending,
        SetCustomerDetails,
        StockTransferToBranch,
        SupplierOrder,
        TRIP_SHEET,
        UnApproved,
        UnPendingItem,
        WarehouseTransfer,
        WayOrder,
        WithOutRef,
        Without_Payment_With_Stock_Adjustment,
        WorkOrderInput,
        OFPendingProcRptLanvivex,
        POPendingProcRptLanvivex,
        PendingDeliveries,
        SalesDeliveryNote,
        PendingAcPOS,
        DeliveryAgainstMemorandum,
        DELIVERY_NOTE,
        CustomerInvoicePending,
        BillByBill,
        AgainstReference,
        VehiclePurchaseReceiptsReport,
        TransferRaisedPending,
        StockTransfer,
        Sales_Type,
        SalesEnquiry,
        SalesDelChallan,
        SalesAccountBilsAdj,
        Salary,
        Receipt_Type,
        Pur_Req,
        ProductionRawMaterialEstimationReport,
        Pending_Bill,
        PendingOrders,
        PendingMaterialsReturns,
        /// <summary>
        /// PendingAcPos (2322846) and PendingAcPOS (2322826) differ only in letter case but have
        /// separate values; CheckIn and Checkin, and Order and ORDER, are pairs of the same kind.
        /// </summary>
        PendingAcPos,
        PRQC,
        POPendingsOutAdvanceReceivable,
        OutstandingMRsBasedOnRDate,
        Open,
        ORDER,
        NotHavingPendingStatus,
        NoPendingAccount,
        Invoices,
        InterBranch,
        EnquiriesProductionPurchase,
        DoctorsPrescription,
        Checkin,
        BillsAdjustment,
        Bill,
        ADVANCE,
        BalanceAmount,
        CREDIT,
        DEBIT,
        ReceiptAmount,
        Receipts,
        SALE,
        Sales_Returns,
        Voucher,
        Jobwork,
        Receiving,
        DirectReceiving,
        Indent,
        ProductionOrder,
        SortyOrderPurchase,
        Other,
        B2bEse,
        CB,
        CV,
        OB,
        StockCube,
        /// <summary>
        /// Sales, 2322882, is a different member from SALES, 2322782, exactly 100 apart.
        /// </summary>
        Sales,
        Remaining,
        Complete_QtyWise,
        ReOrder,
        RMA,
        Sales_InvoiceToChallan,
        StockIssues,
        PartyOrder,
        InvoiceBillPedning,
        PurchaseAgainstMaterialReceipts,
        Authorization,
        JewellerySalesInvoicePendings,
        JewellerySalesPendings,
        ProductionPendingOrders,
        ProductionPendingDeliveries,
        /// <summary>
        /// The last member, 2322897; a member added after it without a value would take 2322898.
        /// </summary>
        EmployeeAdvancePayable
    }
}
