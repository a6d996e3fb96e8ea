namespace RalbeFen.Models
{
    /// <summary>
    /// The option a report returns from IReport.ReportOptions (an int the report windows keep no
    /// use of); the code names one member, numbered from 1.
    /// </summary>
    public enum ReportSelection
    {
        FilterOptions = 1
    }
}
