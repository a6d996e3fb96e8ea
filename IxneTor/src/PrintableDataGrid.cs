/*
 * A DataGrid for printable body content that builds its own light-yellow context menu when
 * constructed and tracks column drag reordering. The menu holds four items, with Delete collapsed.
 * Their click behaviour must be attached by outside code through the public fields, and the menu's
 * Tag points back to the grid. Column reordering runs in two events. The reordering handler
 * records the dragged column's starting position, and the display-index handler acts only once
 * such a drag has been recorded.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;

namespace IxneTor
{
    public class PrintableDataGrid : DataGrid
    {
        // Local Public Variable Declarations

        
        public ContextMenu bodyPropertiesContextMenu;
        public MenuItem bodyPropertiesMenu;
        public MenuItem bodydeleteMenu;
        public MenuItem addFormulaColumnMenu;
        public MenuItem addFIColumnMenu;

        public PrintableBodyPropertiesData _propertiesData;

        /// <summary>
        /// -1 means no column drag has started yet; the reordering handler sets it to the dragged
        /// column's position before the move.
        /// </summary>
        int currentDisplayIndex = -1;

        public PrintableDataGrid()
        {
            this._propertiesData = new PrintableBodyPropertiesData();

            this.bodyPropertiesContextMenu = new ContextMenu();
            this.bodyPropertiesMenu = new MenuItem();
            this.bodyPropertiesMenu.Name = "BodyProperties";
            this.bodyPropertiesMenu.Header = "Body Properties";

            this.addFormulaColumnMenu = new MenuItem();
            this.addFormulaColumnMenu.Name = "AddFormulaColumn";
            this.addFormulaColumnMenu.Header = "Add Formula Column";

            this.addFIColumnMenu = new MenuItem();
            this.addFIColumnMenu.Name = "AddFIColumn";
            this.addFIColumnMenu.Header = "Add FI Column";

            this.bodydeleteMenu = new MenuItem();
            this.bodydeleteMenu.Name = "Delete";
            this.bodydeleteMenu.Header = "Delete";
            // Collapsed by default, so the Delete item stays hidden until other code changes its
            // Visibility.
            this.bodydeleteMenu.Visibility = Visibility.Collapsed;

            this.bodyPropertiesContextMenu.Items.Add(bodyPropertiesMenu);
            this.bodyPropertiesContextMenu.Items.Add(addFormulaColumnMenu);
            this.bodyPropertiesContextMenu.Items.Add(addFIColumnMenu);
            this.bodyPropertiesContextMenu.Items.Add(bodydeleteMenu);
            // Lets a click handler reach this grid from the menu, since a WPF context menu opens
            // in its own popup outside the grid's visual tree.
            this.bodyPropertiesContextMenu.Tag = this;
            this.ContextMenu = bodyPropertiesContextMenu;
            this.ContextMenu.Background = System.Windows.Media.Brushes.LightYellow;

            this.ColumnReordering += PrintableDataGrid_ColumnReordering;
            this.ColumnDisplayIndexChanged += PrintableDataGrid_ColumnDisplayIndexChanged;
        }

        void PrintableDataGrid_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        void PrintableDataGrid_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {

            if (currentDisplayIndex > -1)
            {
                // Looks up whichever column now sits at the changed column's display index and
                // assigns that same index to it again.
                var col = this.ColumnFromDisplayIndex(e.Column.DisplayIndex);
                col.DisplayIndex = e.Column.DisplayIndex;
            }
        }
    }
}
