namespace PrivoLia
{
    /// <summary>
    /// One row of the sales versus stock report.
    /// </summary>
    public class SalesVSStockReportData
    {
    }
}
