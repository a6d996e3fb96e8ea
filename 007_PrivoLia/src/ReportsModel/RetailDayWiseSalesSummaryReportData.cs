namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// One row of the day-wise sales summary report; its columns come from the report's configuration and are totalled by name.
    /// The code names none of its members (its screen is not in the first commit).
    /// </summary>
    public class RetailDayWiseSalesSummaryReportData
    {
    }
}
