/*
 * Gives each query in this group a name, and holds no logic of its own. Its 44 members take
 * implicit values from 0 to 43 in declaration order.
 */
namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// Members have no explicit values and no Descriptions, so each one is known by its name or by
    /// its position from zero; reordering members changes those positions.
    /// </summary>
    public enum CYRARELQueriesEnum
    {
        RGFPVFillBCData,
        CYRARELGetBCData,
        CYRARELGetEXBCData,
        RGFSRGetBCData,
        RGFDLRGetBCData,
        GetRGFSPData,
        CYRARELStockSearchReportData,
        CYRARELGetSchemesData,
        /// <summary>
        /// CYRARELRateConversion (8) and RateConversion further down (32) are separate members, so
        /// they never compare equal.
        /// </summary>
        CYRARELRateConversion,
        CYRARELStockLedgerWithBarcodeReportData, 
        CYRARELStockLedgerReportData,
        JwlGetBCData,
        JwlSRGetBCData,
        JwlGetReportStonesData,
        SMGetNewPLUInset,
        GetSMSPData,
        SMSRGetBCData,
        SMPRGetBCData,
        SMGetEXBCData,
        /// <summary>
        /// Its implicit value is 19, counted from RGFPVFillBCData at 0.
        /// </summary>
        SMGetBCData,
        BarcodeInReverseReceipts,
        CYRAREL_Barcode,
        ExchangeGetByOldBillTransId,
        FORGFF,
        Fill_SM_DuplicateBarcode,
        GET__DATA_BASE_QUS_DETAILS__EXCHANGE__EXTRANS_ID_BY_BILLNO__EX_016,
        GetDupBarcodes,
        GetMenuItemCompanyMappingDetails,
        GetPrintProductBarcode,
        GetTransactionSettingsData,
        JwlGetDuplicateBarcodeData,
        RGFAPF,
        RateConversion,
        RelatedDataByCommaSeperatedString,
        SMBarcodeData,
        SMPOutBarcodesDataInInward,
        SMPurchaseRatesWisePLUUpdation,
        SMSchemesData,
        Search,
        StockAdhocStockQueryForReports,
        StockLedgerReport,
        StockSearchReport,
        StonesDetailsForReport,
        /// <summary>
        /// The last member, with value 43; a member added after it takes 44 and leaves the others
        /// unchanged.
        /// </summary>
        fsp_CYRAREL_GetSearchPanelByAttributes

    }
}
