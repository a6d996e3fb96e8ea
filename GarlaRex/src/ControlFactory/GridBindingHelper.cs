using DevExpress.Xpf.Grid;
using System.Windows;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Attached ItemsSource for the DevExpress transaction and master grids: a binding set on it
    /// passes each new value on to the grid's ItemsSource.
    /// </summary>
    public static class GridBindingHelper
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.RegisterAttached("ItemsSource", typeof(object), typeof(GridBindingHelper),
                new PropertyMetadata(null, OnItemsSourceChanged));

        public static object GetItemsSource(DependencyObject d)
        {
            return d.GetValue(ItemsSourceProperty);
        }

        public static void SetItemsSource(DependencyObject d, object value)
        {
            d.SetValue(ItemsSourceProperty, value);
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataControlBase grid = d as DataControlBase;
            if (grid != null) grid.ItemsSource = e.NewValue;
        }
    }
}
