namespace RalbeFen
{
    /// <summary>
    /// The options a report offers (ReportOptions returns it as an int). Numbered from 1; the code
    /// names only this member.
    /// </summary>
    public enum ReportOp
    {
        ShowReport = 1
    }
}
