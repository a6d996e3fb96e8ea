using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace RalbeFen.Helpers
{
    /// <summary>
    /// The retail point of sale's colours: each style sets the background of its kind of control
    /// to the named colour (read-only cells and the footer's cells are not editable).
    /// </summary>
    public class StylesHelper
    {
        public Brush GetBrushByColor(string color)
        {
            return (Brush)new BrushConverter().ConvertFromString(color);
        }

        private Style BackgroundStyle(System.Type type, string color)
        {
            Style style = new Style(type);
            style.Setters.Add(new Setter(Control.BackgroundProperty, GetBrushByColor(color)));
            return style;
        }

        public Style ButtonStyle(string color) { return BackgroundStyle(typeof(Button), color); }
        public Style TextBoxStyle(string color) { return BackgroundStyle(typeof(TextBox), color); }
        public Style GroupBoxStyle(string color) { return BackgroundStyle(typeof(GroupBox), color); }
        public Style DataGridStyle(string color) { return BackgroundStyle(typeof(DataGrid), color); }
        public Style DataGridColumnHeaderStyle(string color) { return BackgroundStyle(typeof(DataGridColumnHeader), color); }
        public Style DataGridRowHeaderStyle(string color) { return BackgroundStyle(typeof(DataGridRowHeader), color); }
        public Style DataGridFooterHeaderStyle(string color) { return BackgroundStyle(typeof(DataGridRowHeader), color); }

        /// <summary>A selected row takes the colour.</summary>
        public Style DataGridRowSelectedStyle(string color)
        {
            Style style = new Style(typeof(DataGridRow));
            Trigger selected = new Trigger { Property = DataGridRow.IsSelectedProperty, Value = true };
            selected.Setters.Add(new Setter(Control.BackgroundProperty, GetBrushByColor(color)));
            style.Triggers.Add(selected);
            return style;
        }

        public Style DataGridCellReadOnlyStyle(string color)
        {
            Style style = BackgroundStyle(typeof(DataGridCell), color);
            style.Setters.Add(new Setter(UIElement.FocusableProperty, false));
            return style;
        }

        public Style DataGridFooterCellReadOnlyStyle()
        {
            Style style = new Style(typeof(DataGridCell));
            style.Setters.Add(new Setter(UIElement.FocusableProperty, false));
            return style;
        }
    }
}
