namespace PrivoLia
{
    /// <summary>
    /// One detail line of a monthly incentives report row.
    /// </summary>
    public class MonthlyIncentivesDetailsData
    {
    }
}
