using DevExpress.Xpf.Grid;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.LandevelDesigner;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Grid for transaction body rows (the DevExpress body of a BFD). It keeps RNo and PendingId
    /// entries in the body dictionary and shows the body context menu only on the RNo column.
    /// </summary>
    public class TransDevExpGridControl : GridControl
    {
        public FIAdvGridControlViewModel _viewModel;
        public DataTable dt;
        public Dictionary<String, FTransValuesData> _bodyDict;
        public CustomContextMenu bodyContextMenu;
        public List<FTransDynamicData> deletedRowsList;

        public TransDevExpGridControl()
        {
            dt = new DataTable();
            _bodyDict = new Dictionary<string, FTransValuesData>();
            _bodyDict.Add("RNo", new FTransValuesData() { TValue = 0, DataType = "Int" });
            _bodyDict.Add("PendingId", new FTransValuesData() { TValue = 0, DataType = "Long" });
            bodyContextMenu = new CustomContextMenu();
            AutoGenerateColumns = AutoGenerateColumnsMode.None;
            EnableSmartColumnsGeneration = true;
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
            this.SelectionMode = MultiSelectMode.Row;
            this.FilterChanged += new RoutedEventHandler(TransDevExpGridControl_FilterChanged);
            this.PreviewMouseRightButtonDown += TransDevExpGridControl_PreviewMouseRightButtonDown;
            deletedRowsList = new List<FTransDynamicData>();
        }

        private void TransDevExpGridControl_FilterChanged(object sender, RoutedEventArgs e)
        {
            UpdateTotalSummary();
        }

        private void TransDevExpGridControl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            GridColumn currentColumn = CurrentColumn as GridColumn;
            if (currentColumn == null) return;
            if (currentColumn.FieldName == "RNo")
            {
                if (CurrentItem != null)
                {
                    ContextMenu = bodyContextMenu;
                    ContextMenu.Visibility = Visibility.Visible;
                }
            }
            else if (ContextMenu != null)
            {
                ContextMenu.Visibility = Visibility.Collapsed;
            }
        }
    }
}
