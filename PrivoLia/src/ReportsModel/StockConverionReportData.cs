namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// One row of the stock conversion report; its columns come from the report's configuration and are totalled by name.
    /// </summary>
    public class StockConverionReportData
    {
    }
}
