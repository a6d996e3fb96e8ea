namespace PrivoLia
{
    /// <summary>
    /// One row of the shop performance report; the view model fills its properties from the
    /// attributes of the same name.
    /// </summary>
    public class DynamicShopPerformanceReportData
    {
    }
}
