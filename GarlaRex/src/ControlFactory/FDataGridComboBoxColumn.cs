using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PrivoLia;
using TalleTor.DataModel;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Combo column of a transaction body grid: it lists the column's masters by name, binds the
    /// chosen master to the column's name, carries the column definition on the editing combo's
    /// Tag and raises selectionChanged when the user picks another master.
    /// </summary>
    public class FDataGridComboBoxColumn : DataGridComboBoxColumn
    {
        public delegate void ComboSelectionChangedEvents(object sender, SelectionChangedEventArgs e);
        public event ComboSelectionChangedEvents selectionChanged;

        private TransColumnPropertiesData _data;

        public FDataGridComboBoxColumn(TransColumnPropertiesData data, List<CommonMstData> mstList)
        {
            _data = data;
            Header = string.IsNullOrEmpty(data.Caption) ? data.ColumnName : data.Caption;
            if (data.Width > 0) Width = data.Width;
            IsReadOnly = data.IsReadOnly;
            ItemsSource = mstList;
            DisplayMemberPath = "Name";
            SelectedItemBinding = new Binding(data.ColumnName) { Mode = BindingMode.TwoWay };
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            ComboBox cb = (ComboBox)base.GenerateEditingElement(cell, dataItem);
            cb.Tag = _data;
            cb.SelectionChanged -= Combo_SelectionChanged;
            cb.SelectionChanged += Combo_SelectionChanged;
            return cb;
        }

        private void Combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (selectionChanged != null) selectionChanged(sender, e);
        }
    }
}
