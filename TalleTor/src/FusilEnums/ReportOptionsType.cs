namespace TalleTor.FusilEnums
{
    /// <summary>
    /// The option a report returns from IReport.ReportOptions (an int the report windows keep no
    /// use of); the code names these members, numbered from 1.
    /// </summary>
    public enum ReportOptionsType
    {
        DynamicListingReport = 1,
        ReportOptions = 2
    }
}
