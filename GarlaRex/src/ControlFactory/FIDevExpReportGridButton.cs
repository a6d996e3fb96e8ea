/*
 * Button placed in a report grid cell: its caption is the column header, and a click sends the
 * clicked column and row to a handler held by that column. Both event handlers read the grid cell
 * data that the grid places in the button's DataContext. The click handler fills a fresh
 * LandevelReportColumnsData on each click, with TabName fixed to "B". It passes that along with
 * the row's DynamicReportDataObject, which is null when the row is some other type.
 */
using DevExpress.Xpf.Editors.Settings;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Data;
using DevExpress.Xpf.Editors;

namespace GarlaRex.ControlFactory
{
    public class FIDevExpReportGridButton : Button
    {
        IReportBtnClick _reportBtnClick;
        LandevelReportColumnsData columnData;
        public FIDevExpReportGridButton() {
            this.Click += new RoutedEventHandler(FIDevExpReportGridButton_Click);
            this.Loaded += FIDevExpReportGridButton_Loaded;
        }

        /// <summary>
        /// This runs on Loaded because the cell's DataContext is in place by then; if the
        /// DataContext is not grid cell data, the content stays unset.
        /// </summary>
        void FIDevExpReportGridButton_Loaded(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null) {
                DevExpress.Xpf.Grid.EditGridCellData gcData = button.DataContext as DevExpress.Xpf.Grid.EditGridCellData;
                if (gcData != null && gcData.Column != null) {
                    button.Content = gcData.Column.Header;
                }
            }
        }

        void FIDevExpReportGridButton_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            if (b != null)
            {
                DevExpress.Xpf.Grid.EditGridCellData c = b.DataContext as DevExpress.Xpf.Grid.EditGridCellData;
                DynamicReportDataObject row = null;
                if (c != null && c.Column != null) {
                    _reportBtnClick = (c.Column as DevExpGridTextColumn)._ireportbtnClick;
                    columnData = new LandevelReportColumnsData();
                    columnData.ColumnName = c.Column.FieldName;
                    columnData.Caption = c.Column.Header.ToString();
                    columnData.TabName = "B";
                    row = (c.RowData.Row) as DynamicReportDataObject;
                }
                if (_reportBtnClick != null && columnData != null)
                {
                    _reportBtnClick.ButtonProcess(sender, e, columnData, row);
                }
            }
        }
    }
}
