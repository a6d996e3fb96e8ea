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


        /// <summary>
        /// The template of the column headers, through which the footer shows each column's text.
        /// </summary>
        public System.Windows.Controls.ControlTemplate ColumnHeaderControlTemplate
        {
            get { return columnHeaderControlTemplate; }
            set
            {
                columnHeaderControlTemplate = value;
                System.Windows.Style headerStyle = new System.Windows.Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
                headerStyle.Setters.Add(new System.Windows.Setter(System.Windows.Controls.Control.TemplateProperty, value));
                ColumnHeaderStyle = headerStyle;
            }
        }
        System.Windows.Controls.ControlTemplate columnHeaderControlTemplate;

        /// <summary>
        /// Whether the grid draws its border.
        /// </summary>
        public bool ShowBorder
        {
            get { return BorderThickness != new System.Windows.Thickness(0); }
            set { BorderThickness = new System.Windows.Thickness(value ? 1 : 0); }
        }

        /// <summary>
        /// Whether the user can sort by a column.
        /// </summary>
        public bool AllowSort
        {
            get { return CanUserSortColumns; }
            set { CanUserSortColumns = value; }
        }

        /// <summary>
        /// Whether the user can move the columns.
        /// </summary>
        public bool AllowColumnMoving
        {
            get { return CanUserReorderColumns; }
            set { CanUserReorderColumns = value; }
        }

        /// <summary>
        /// The space under the grid.
        /// </summary>
        public double BottomMargin
        {
            get { return Margin.Bottom; }
            set { Margin = new System.Windows.Thickness(Margin.Left, Margin.Top, Margin.Right, value); }
        }

        // Footer settings that the screens' markup gives the grid (lock icon, column freezing,
        // group panel, grouping, the non-data rows' height, the footer switch).
        public bool ShowLockIcon { get; set; }
        public bool AllowColumnFreeze { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool AllowMultipleGroup { get; set; }
        public double NonDataRowsRelativeHeight { get; set; }
        public bool DisableFooter { get; set; }
    }
}
