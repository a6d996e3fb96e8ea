using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// A column header cell of the report and footer grids (their header templates show the
    /// column's text in it).
    /// </summary>
    public class ReportDataGridColumnHeader : ContentControl
    {
    }
}
