namespace PrivoLia
{
    /// <summary>
    /// One measurement of a tailoring (TMS) report row.
    /// </summary>
    public class TMSMeasurementData
    {
    }
}
