using System.Windows.Controls;
using System.Windows.Data;

namespace IxneTor
{
    /// <summary>
    /// A body column of the design grid. Its header is the TextBlock lbl: lbl.Name holds the
    /// column's name and lbl.Text shows its caption (bound to the column data, so a caption edited
    /// in the properties window shows at once). The header carries the context menu with
    /// "Properties" and "Remove"; the menu's Tag is the column, which the handlers read back.
    /// </summary>
    public class PrintableDataGridTextColumn : DataGridTextColumn
    {
        public PrintableBodyColumnPropertiesData _columnPropertiesData;
        public TextBlock lbl;
        public MenuItem propertiesMenu;
        public MenuItem removeMenu;

        public PrintableDataGridTextColumn(PrintableBodyColumnPropertiesData columnPropertiesData)
        {
            _columnPropertiesData = columnPropertiesData;
            if (string.IsNullOrEmpty(_columnPropertiesData.Caption))
                _columnPropertiesData.Caption = _columnPropertiesData.Name;

            lbl = new TextBlock();
            if (!string.IsNullOrEmpty(_columnPropertiesData.Name))
                lbl.Name = _columnPropertiesData.Name;
            Binding captionBinding = new Binding("Caption");
            captionBinding.Source = _columnPropertiesData;
            lbl.SetBinding(TextBlock.TextProperty, captionBinding);

            ContextMenu menu = new ContextMenu();
            propertiesMenu = new MenuItem();
            propertiesMenu.Header = "Properties";
            removeMenu = new MenuItem();
            removeMenu.Header = "Remove";
            menu.Items.Add(propertiesMenu);
            menu.Items.Add(removeMenu);
            menu.Tag = this;
            lbl.ContextMenu = menu;
            this.Header = lbl;
        }
    }
}
