/*
 * A report grid whose columns the caller must add, since none are generated, with no blank new row
 * and selection by single cells.
 */
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class CustomReportDataGrid : DataGrid
    {
        public CustomReportDataGrid()
        {
            this.AutoGenerateColumns = false;
            this.CanUserAddRows = false;

            this.Focusable = true;
            this.Focus();

            this.SelectionUnit = DataGridSelectionUnit.Cell;
        }
    }
}
