namespace PrivoLia
{
    /// <summary>
    /// A colour master entry; the attendance report keeps one for each period (SPeriod1 to SPeriod15).
    /// </summary>
    public class ColorMstData
    {
    }
}
