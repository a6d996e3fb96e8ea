using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZendaVan.BriroRen.TransHelper
{
    /// <summary>
    /// Check box column of a transaction body: each cell is a check box bound two-way to the
    /// column's value, carrying the column definition in Tag; a click is handed on through
    /// ChbxClickEvent.
    /// </summary>
    public class FDataGridCheckBoxTemplateColumn : DataGridTemplateColumn
    {
        public delegate void CheckBoxRoutedEventHandler(object sender, RoutedEventArgs e);
        public event CheckBoxRoutedEventHandler ChbxClickEvent;

        public FDataGridCheckBoxTemplateColumn(TransColumnPropertiesData data)
        {
            Header = (data.Caption == string.Empty ? data.ColumnName : data.Caption);
            if (data.Width > 0)
                this.Width = data.Width;

            FrameworkElementFactory cb = new FrameworkElementFactory(typeof(CustomCheckBox));
            cb.Name = data.ColumnName;
            Binding binding = new Binding(data.ColumnName);
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            cb.SetBinding(CheckBox.IsCheckedProperty, binding);
            cb.SetValue(CheckBox.TagProperty, data);
            cb.SetValue(CheckBox.IsEnabledProperty, !data.IsReadOnly);
            cb.SetValue(CheckBox.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            cb.AddHandler(CheckBox.ClickEvent, new RoutedEventHandler(cb_Click));

            DataTemplate template = new DataTemplate();
            template.VisualTree = cb;
            CellTemplate = template;
        }

        private void cb_Click(object sender, RoutedEventArgs e)
        {
            if (ChbxClickEvent != null)
                ChbxClickEvent(sender, e);
        }
    }
}
