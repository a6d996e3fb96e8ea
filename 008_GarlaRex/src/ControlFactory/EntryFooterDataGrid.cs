using System.Data;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Read-only totals row under an entry grid: the footer grid of the reports.
    /// </summary>
    public class EntryFooterDataGrid : ReportFooterDataGrid
    {
        /// <summary>
        /// Whether the grid shows the blank row for a new item.
        /// </summary>
        public bool VisibleNewRow
        {
            get { return CanUserAddRows; }
            set { CanUserAddRows = value; }
        }

        /// <summary>
        /// The table whose rows the footer sums up.
        /// </summary>
        public DataTable SummaryDataTable { get; set; }
    }
}
