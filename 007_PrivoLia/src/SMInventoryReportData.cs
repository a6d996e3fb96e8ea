namespace PrivoLia
{
    /// <summary>
    /// One row of the inventory report.
    /// The code names none of its members (its screen is not in the first commit).
    /// </summary>
    public class SMInventoryReportData
    {
    }
}
