namespace TalleTor.Rules
{
    /// <summary>
    /// What a report offers, as IReport.ReportOptions returns it (the report windows call it and
    /// keep no use of the value).
    /// </summary>
    public enum ReportOption
    {
        View,
        Print,
        ViewAndPrint,
        Report,
        OnlyReport,
        PrintReport,
        ReportNeed_Print,
        ListingReport,
        DateWise,
        Advanced,
        CurrentRecord,
        Export,
        OptionCheck,
        Page1,
        Save,
        Vertical,
        ViewDetailReportModeWise
    }
}
