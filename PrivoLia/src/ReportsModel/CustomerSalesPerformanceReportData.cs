namespace PrivoLia.ReportsModel
{
    /// <summary>
    /// One row of the customer sales performance report; the view model fills its properties from
    /// the attributes of the same name.
    /// </summary>
    public class CustomerSalesPerformanceReportData
    {
    }
}
