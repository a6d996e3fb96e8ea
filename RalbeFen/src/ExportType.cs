namespace RalbeFen
{
    /// <summary>
    /// The export formats a report offers (ReportOptions returns it as an int). Numbered from 1;
    /// the code names only this member.
    /// </summary>
    public enum ExportType
    {
        PdfOnly = 1
    }
}
