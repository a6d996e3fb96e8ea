/*
 * Wraps a DevExpDynamicReportGridControl to set or clear the items of its dgReport grid. It can
 * also give the Settlement column a template from a resource dictionary when the grid loads.
 * EditGridCellDataHelper finds the row object behind a control in a grid cell by casting the
 * control's DataContext to EditGridCellData and taking RowData.Row.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using System;
using System.Collections.Generic;
using System.Windows;

namespace GarlaRex.Helpers
{
    public class DevExpGCHelper
    {
        DevExpDynamicReportGridControl _gc;
        ResourceDictionary _rd;
        public DevExpGCHelper(DevExpDynamicReportGridControl gc)
        {
            _gc = gc;           
        }       
        public DevExpGCHelper(DevExpDynamicReportGridControl gc, ResourceDictionary rd)
        {
            _gc = gc;
            _rd = rd;
        }

        public void SetDevExpGridControlItemSource(IEnumerable<object> list)
        {
            _gc.dgReport.ItemsSource = list;
        }

        public void SetDevExpGridControlItemSourceNull()
        {
            _gc.dgReport.ItemsSource = null;
        }

        /// <summary>
        /// This needs the constructor that takes a dictionary. Otherwise _rd is null, the lookup in
        /// dgReport_Loaded throws, and the empty catch leaves the column's template unchanged. Each
        /// call adds one more handler.
        /// </summary>
        public void CreateDevExpGridControlLoadingEventForSettlement()
        {
            _gc.dgReport.Loaded += dgReport_Loaded;
        }

        private void dgReport_Loaded(object sender, RoutedEventArgs e)
        {
            // The loop casts each column to DevExpGridTextColumn, so a column of any other type
            // throws.
            foreach (DevExpGridTextColumn col in _gc.dgReport.Columns)
            {
                if (col.FieldName.Equals("Settlement"))
                {
                    try{
                    col.CellTemplate = (DataTemplate)_rd["settlement"];
                    }
                    catch { }
                }
            }
        }
    }

    public static class EditGridCellDataHelper
    {
        public static object GetDatePickerRowData(ReportDatePicker date)
        {
            // Throws InvalidCastException if the DataContext is not an EditGridCellData, for
            // example when the control is not inside a grid cell.
            return ((DevExpress.Xpf.Grid.GridCellData)((DevExpress.Xpf.Grid.EditGridCellData)date.DataContext)).RowData.Row;
        }
        public static object GetButtonRowData(this System.Windows.Controls.Button btn)
        {
            return ((DevExpress.Xpf.Grid.GridCellData)((DevExpress.Xpf.Grid.EditGridCellData)btn.DataContext)).RowData.Row;
        }
        public static object GetCheckBoxRowData(System.Windows.Controls.CheckBox cb)
        {
            return ((DevExpress.Xpf.Grid.GridCellData)((DevExpress.Xpf.Grid.EditGridCellData)cb.DataContext)).RowData.Row;
        }
        public static object GetRoutedEventArgsBasedRowData(RoutedEventArgs e)
        {
            return ((DevExpress.Xpf.Grid.GridCellData)((DevExpress.Xpf.Grid.EditGridCellData)((System.Windows.Controls.Button)e.Source).DataContext)).RowData.Row;
        }
    }
}
