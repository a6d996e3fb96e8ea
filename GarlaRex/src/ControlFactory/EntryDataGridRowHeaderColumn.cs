using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Read-only column that shows each row's number (1, 2, ...): the row's header, which the
    /// column sets as its grid loads the row, as the screens' LoadingRow handlers do.
    /// </summary>
    public class EntryDataGridRowHeaderColumn : DataGridColumn
    {
        DataGrid hookedGrid;

        public EntryDataGridRowHeaderColumn()
        {
            IsReadOnly = true;
            Width = 45;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            if (hookedGrid != DataGridOwner && DataGridOwner != null)
            {
                hookedGrid = DataGridOwner;
                hookedGrid.LoadingRow += (s, e) => e.Row.Header = (e.Row.GetIndex() + 1).ToString();
            }
            TextBlock textBlock = new TextBlock();
            textBlock.TextAlignment = TextAlignment.Center;
            textBlock.SetBinding(TextBlock.TextProperty, new Binding("Header")
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridRow), 1)
            });
            // Rows loaded before the column's first cell was made get their number here.
            textBlock.Loaded += (s, e) =>
            {
                DataGridRow row = DataGridRow.GetRowContainingElement(textBlock);
                if (row != null)
                    row.Header = (row.GetIndex() + 1).ToString();
            };
            return textBlock;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GenerateElement(cell, dataItem);
        }
    }
}
