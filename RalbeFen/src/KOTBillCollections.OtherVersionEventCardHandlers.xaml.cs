/*
 * Cascades a group row's select checkbox onto the data rows of the events grid and ties the
 * remarks box to the card checkbox. Checking or unchecking while a group row is focused walks that
 * group's children recursively and sets Select on each POSEventsTableModel row. A small MealBreak
 * class holds an ID, name and time.
 */
using DevExpress.Xpf.Grid;
using TalleTor;
using TalleTor.Rules;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    public partial class KOTBillCollections : UserControl, ITransaction
    {
        private void chbxSelect_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                var rowHandle = viewEvents.FocusedRowHandle;
                var rowParent = false;
                // With no focused row there is no group to cascade from.
                if (rowHandle == DataControlBase.InvalidRowHandle) return;
                rowParent = viewEvents.IsGroupRowHandle(rowHandle);
                // A focused data row is left alone; only group rows push the value down.
                if (rowParent)
                {
                    // Walk the group's own children, descending into nested groups.
                    SetGroupRowsSelect(rowHandle, true);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void chbxSelect_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                var rowHandle = viewEvents.FocusedRowHandle;
                var rowParent = false;
                if (rowHandle == DataControlBase.InvalidRowHandle) return;
                rowParent = viewEvents.IsGroupRowHandle(rowHandle);
                if (rowParent)
                {
                    SetGroupRowsSelect(rowHandle, false);
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void SetGroupRowsSelect(int groupRowHandle, bool value)
        {
            // The loop has no bound of its own; for a group with three children, i runs 0 to 2 and
            // stops at 3, when the handle is no longer valid.
            for (var i = 0; ; i++)
            {
                var child = viewEvents.GetChildRowHandle(groupRowHandle, i);
                if (!viewEvents.IsValidRowHandle(child)) break;
                // Recursing sets leaves at any nesting depth, not just direct children.
                if (viewEvents.IsGroupRowHandle(child)) { SetGroupRowsSelect(child, value); continue; }
                // Rows of any other type are skipped silently.
                var row = viewEvents.GetRow(child) as POSEventsTableModel;
                if (row != null) row.Select = value;
            }
        }

        private void chbxByCard_Checked(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as CheckBox;
            if (checkbox == null) return;
            // Both handlers share this body, so the remarks box follows the checkbox's current
            // state either way.
            txRemarks.IsEnabled = (bool)checkbox.IsChecked;
        }

        private void chbxByCard_Unchecked(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as CheckBox;
            if (checkbox == null) return;
            txRemarks.IsEnabled = (bool)checkbox.IsChecked;
        }

        public class MealBreak
        {
            public int ID { get; set; }
            public string Name { get; set; }
            public string Time { get; set; }
        }
    }
}
