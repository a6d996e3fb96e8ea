/*
 * Subclasses DataGrid without adding members; the constructor keeps every default.
 */
using System.Windows.Controls;
using System.Windows;

namespace GarlaRex.ControlFactory
{
    public class CustomDataGrid : DataGrid
    {
        public CustomDataGrid()
        {
        }
    }
}
