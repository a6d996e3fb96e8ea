using System.Windows.Controls;
using System.Windows.Data;

namespace IxneTor
{
    /// <summary>
    /// A body column of the design grid. Its header is the TextBlock lbl: lbl.Name holds the
    /// column's control name and lbl.Text shows its caption (bound to the column data, so a caption edited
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
            // A formula column's name is its formula; its header takes the formula's unique
            // control name (FormulaName) instead, which is saved as the column's Title.
            string headerName = _columnPropertiesData.IsFormula ? _columnPropertiesData.FormulaName : _columnPropertiesData.Name;
            if (!string.IsNullOrEmpty(headerName))
                lbl.Name = headerName;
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
