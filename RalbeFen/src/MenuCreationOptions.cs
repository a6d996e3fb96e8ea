namespace RalbeFen
{
    /// <summary>
    /// The options a report offers (ReportOptions returns it as an int). Reports is 1, as the
    /// other reports return; the code names only this member.
    /// </summary>
    public enum MenuCreationOptions
    {
        Reports = 1
    }
}
