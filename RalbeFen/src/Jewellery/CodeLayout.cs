using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace RalbeFen.Jewellery
{
    /// <summary>
    /// Places and binds the elements of the jewellery screens whose layout is built in code (their
    /// layout pieces declare the elements and wire the events).
    /// </summary>
    internal static class CodeLayout
    {
        /// <summary>
        /// Adds the child to a panel, as a content control's content, or as a data grid's column,
        /// and returns it.
        /// </summary>
        public static T Put<T>(object parent, T child)
        {
            if (parent is DataGrid && child is DataGridColumn)
                ((DataGrid)parent).Columns.Add(child as DataGridColumn);
            else if (parent is Panel)
                ((Panel)parent).Children.Add(child as UIElement);
            else if (parent is ContentControl)
                ((ContentControl)parent).Content = child;
            return child;
        }

        /// <summary>
        /// Binds the element's value (a combo box's selected item, a date picker's date, a check
        /// box's state, a text box's text, a column's cell) to the property of the data context.
        /// </summary>
        public static void Bind(object element, string path)
        {
            if (element is DataGridComboBoxColumn)
                ((DataGridComboBoxColumn)element).SelectedItemBinding = new Binding(path);
            else if (element is DataGridBoundColumn)
                ((DataGridBoundColumn)element).Binding = new Binding(path);
            else if (element is ComboBox)
                ((ComboBox)element).SetBinding(Selector.SelectedItemProperty, new Binding(path));
            else if (element is DatePicker)
                ((DatePicker)element).SetBinding(DatePicker.SelectedDateProperty, new Binding(path));
            else if (element is ToggleButton)
                ((ToggleButton)element).SetBinding(ToggleButton.IsCheckedProperty, new Binding(path));
            else if (element is TextBox)
                ((TextBox)element).SetBinding(TextBox.TextProperty, new Binding(path));
        }
    }
}
