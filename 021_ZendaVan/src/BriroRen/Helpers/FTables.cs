namespace ZendaVan.BriroRen.Helpers
{
    /// <summary>
    /// Table names are used as written, so member names must match the database table names
    /// exactly.
    /// </summary>
    public enum FTables { FHeader,FProducts,FCompositeProducts,FusilBarcodeLedger,FBarcodeMst,FCurrentStock,FStockLedger,StockLedger,StockValuation,FCustomerMst,FBuyBack, Ledger, ChargesDeductions, FAccounts
    ,DALDEFENHeader, DALDEFENSalesHeader, AccHeader, AccSalesHeader,FSecHeader,
    Voucher, Pending, PendingSetoff, Accounts, FPendingBranch, FusilCustomPendingGeneration, FusilCustomPendingsSetoff, FusilButtonAction, FusilTransExtViewData, FusilUserTransactions,
    FusilAssignInboundColumns, FusilDependencyColumnProperties, FusilCustomFinancialPostings, FusilCustomInventoryPostings, FusilAssignDependencyColumns, FusilButtonActionProperties,
    FusilBA, CYRARELQueries, FusilToolMst, FusilTransTables, FusilColumnProperties, FusilFunctions, FusilTransUserButtons, FusilUserDataStructure, FusilPendingGettingQuery, FusilPendingFillingQuery, FusilPendingSetoffPostings, FusilPendingsSetoff,FusilButtonFillingQuery,
     FusilButtonActionData,FusilAssignButtonActionData,FusilAssignTablePostings,FusilButtonActionDesign,
        DALDEFENExProducts,DALDEFENExComProducts,
        Mst, MstTypeGroups, UniqueMstCode, Menu,UserDefinedMenu, UserReports,FLinkedData, UserRights, MstPreferences, FusilTransactionToReport, TransConfiguration,
        MstVoucherSeriesText, FusilImporting, FLedger, FBillsAdj,FOtherCosts, FChargesDeductions,
        VoucherSynchronizationData,EditVoucherSynchronizationData,TransDelete,
        FBAttributes, FBRates, FBToken, FBWSP, MA_ReportsMenu, MA_ReportsConfig,
        FVoucherDelete,FVoucherEdit,ESDRegistrationInfo,
        FBarcodeSeries, CYRARELHoldStock, SMHoldStock, FusilStoredProcedures,FusilCustomReportOptions

    };
}
