/*
 * A grid that cannot take keyboard focus and exposes its column and row definitions under second
 * names; both properties return the grid's own live collections.
 */
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class CustomGrid : Grid
    {
        public ColumnDefinitionCollection CustomColumnDefinitions
        {
            get { return this.ColumnDefinitions; }
        }

        public RowDefinitionCollection CustomRowDefinitions
        {
            get { return this.RowDefinitions; }
        }

        public CustomGrid()
        {
            Focusable = false;
        }
    }
}
