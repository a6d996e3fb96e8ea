/*
 * Defines a bound DataGrid column whose cells show a new plain TextBlock and switch to a new
 * MyAutocompleteBox while being edited; the cell and the row item passed in are not used to build
 * either control.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;

namespace GarlaRex.ControlFactory
{
    public class DGComboBoundColumn : DataGridBoundColumn
    {
        public DGComboBoundColumn()
        {
            
        }
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            MyAutocompleteBox Editor = new MyAutocompleteBox();
            return Editor;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            TextBlock tbLabel = new TextBlock();
            return tbLabel;
        }
    }
}
