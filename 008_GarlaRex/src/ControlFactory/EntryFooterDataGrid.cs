namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Read-only totals row under an entry grid: the footer grid of the reports.
    /// </summary>
    public class EntryFooterDataGrid : ReportFooterDataGrid
    {
    }
}
