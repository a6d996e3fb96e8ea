namespace PrivoLia
{
    /// <summary>
    /// One row of the inventory report.
    /// </summary>
    public class SMInventoryReportData
    {
    }
}
