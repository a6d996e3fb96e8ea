namespace PrivoLia
{
    /// <summary>
    /// One row of the collection and net sales report.
    /// </summary>
    public class SMCollectionAndNetSalesReportData
    {
    }
}
