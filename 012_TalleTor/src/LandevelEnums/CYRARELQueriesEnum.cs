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
        SMGetBCData

    }
}
