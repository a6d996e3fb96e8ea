namespace RalbeFen.LandevelDynamicReports
{
    /// <summary>
    /// Report option and configuration type of the barcode attribute change screen. The first
    /// commit shows no stored values: numbered from 1, as the other screens pass 1 for the
    /// report configuration type.
    /// </summary>
    public enum ACFParameters
    {
        AO_EMAIL_REPORT = 1
    }

    public enum ACFReportTypes
    {
        AccountsTransReports = 1
    }
}
