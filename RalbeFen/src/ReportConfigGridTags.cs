namespace RalbeFen
{
    /// <summary>
    /// Child element names of a saved report column (read by name).
    /// </summary>
    public enum ReportConfigGridTags
    {
        ColumnColor = 1
    }
}
