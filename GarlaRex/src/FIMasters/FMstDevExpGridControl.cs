/*
 * A DevExpress grid for master screens that keeps a small per-row value table and wires its own
 * grid events in the constructor. The "RNo" column is the hub: expanding a group renumbers its
 * child rows there, and a right-click while "RNo" is the current column shows the shared body
 * context menu. Filter changes recompute the total summary. Unbound column data requests are
 * passed on to whoever subscribes to the public forwarding event. Columns are not generated
 * automatically, so callers must add them.
 */
using DevExpress.Data.Filtering;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaRex.FIMasters
{
    /// <summary>
    /// A grid control that seeds its "RNo" and "PendingId" entries and attaches its event handlers
    /// when it is constructed; the other public fields are left for the owning screen to fill.
    /// </summary>
    public class FMstDevExpGridControl : GridControl
    {
        #region Member Variables
        public FIMstAdvGridControlViewModel _viewModel;
        public DataTable dt;
        public Dictionary<String, FMstValuesData> _bodyDict;
        public CustomContextMenu bodyContextMenu;
        public List<FMstDynamicData> deletedRowsList;
        #endregion
        public Dictionary<int, int> rnovalues = new Dictionary<int, int>();

        public FMstDevExpGridControl()
        {
            dt = new DataTable();
            _bodyDict = new Dictionary<string, FMstValuesData>();
            // Seeds "RNo" as an Int and "PendingId" as a Long, both starting at 0, in the
            // dictionary that was just created.
            if (!_bodyDict.ContainsKey("RNo")) _bodyDict.Add("RNo", new FMstValuesData() { TValue = 0, DataType = "Int" });
            if (!_bodyDict.ContainsKey("PendingId")) _bodyDict.Add("PendingId", new FMstValuesData() { TValue = 0, DataType = "Long" });
            bodyContextMenu = new CustomContextMenu();
            // With automatic generation off, the grid shows no columns until the caller adds them
            // explicitly.
            AutoGenerateColumns = AutoGenerateColumnsMode.None;
            EnableSmartColumnsGeneration = true;
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
            this.SelectionMode = MultiSelectMode.Row;
            this.FilterChanged += new RoutedEventHandler(TransDevExpGridControl_FilterChanged);
            this.PreviewMouseRightButtonDown += TransDevExpGridControl_PreviewMouseRightButtonDown;
            this.GroupRowExpanded += new RowEventHandler(dgReport_GroupRowExpanded);

            deletedRowsList = new List<FMstDynamicData>();
            // Routes the grid's unbound-column requests through the forwarding handler below, so
            // screens can supply the values by subscribing to the public event.
            this.CustomUnboundColumnData += TransDevExpGridControl_CustomUnboundColumnData;
        }

        /*for customizing the CustomUnboundColumns*/
        public event CustomUnboundColumnDataEventHandler _FiCustomUnboundColumnDataEvent;
        public delegate void CustomUnboundColumnDataEventHandler(object sender, GridColumnDataEventArgs e);
        /// <summary>
        /// Copies the event to a local before the null check, so a subscriber that detaches between
        /// the check and the call cannot cause a null invocation. With no subscribers the request
        /// goes unanswered.
        /// </summary>
        private void TransDevExpGridControl_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (sender != null)
            {

                CustomUnboundColumnDataEventHandler handler = _FiCustomUnboundColumnDataEvent;
                if (handler != null) handler(sender, e);
            }
        }

        /// <summary>
        /// Numbers the children of the expanded group from zero: a group with three child rows gets
        /// RNo 0, 1 and 2. This overwrites any RNo value those rows already held. Non-group handles
        /// are ignored.
        /// </summary>
        private void dgReport_GroupRowExpanded(object sender, RowEventArgs e)
        {
            if (this.IsGroupRowHandle(e.RowHandle))
            {
                for (int i = 0; i < this.GetChildRowCount(e.RowHandle); i++)
                {

                    int childHandle = this.GetChildRowHandle(e.RowHandle, i);
                    this.SetCellValue(childHandle, "RNo", i);
                }
            }
        }


        /// <summary>
        /// Recomputes the totals after a filter change, so the summaries match the rows that stay
        /// visible.
        /// </summary>
        private void TransDevExpGridControl_FilterChanged(object sender, RoutedEventArgs e)
        {
            if (sender is FMstDevExpGridControl)
            {
                FMstDevExpGridControl grid = sender as FMstDevExpGridControl;
                grid.UpdateTotalSummary();
            }
        }

        /// <summary>
        /// Reads the column that is current when the button goes down, not necessarily the column
        /// under the pointer. The menu is attached only for "RNo" with a current item; any other
        /// column collapses an already attached menu instead of removing it.
        /// </summary>
        private void TransDevExpGridControl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {

            GridControl gridControl = sender as GridControl;
            if (gridControl != null)
            {
                GridColumn currentColumn = gridControl.CurrentColumn as GridColumn;
                if (currentColumn != null)
                {

                    if (currentColumn.FieldName == "RNo")
                    {
                        if (gridControl.CurrentItem != null)
                        {
                            gridControl.ContextMenu = bodyContextMenu;
                            gridControl.ContextMenu.Visibility = Visibility.Visible;
                        }

                    }
                    else
                    {
                        if (gridControl.ContextMenu != null)
                        {
                            gridControl.ContextMenu.Visibility = Visibility.Collapsed;
                        }

                    }
                }

            }
        }

    }
}
