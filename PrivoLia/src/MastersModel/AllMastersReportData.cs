namespace PrivoLia.MastersModel
{
    /// <summary>
    /// One row of the all-masters report; the view model fills its properties from the attributes of
    /// the same name.
    /// </summary>
    public class AllMastersReportData
    {
    }
}
