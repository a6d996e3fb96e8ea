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
        /// <summary>
        /// Ticking a group row's checkbox marks every data row under it as selected; a focused data
        /// row is left alone here.
        /// </summary>
        private void chbxSelect_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                var rowHandle = viewEvents.FocusedRowHandle;
                var rowParent = false;
                // Nothing is focused, so there is no group to expand the tick to.
                if (rowHandle == DataControlBase.InvalidRowHandle) return;
                rowParent = viewEvents.IsGroupRowHandle(rowHandle);
                if (rowParent)
                {
                    // Start at the group's first child and walk forward through visible rows until
                    // the handle is no longer valid.
                    rowHandle = viewEvents.GetChildRowHandle(rowHandle, 0);
                    while (viewEvents.IsValidRowHandle(rowHandle))
                    {
                        // Rows of any other type are skipped rather than failing the loop.
                        var row = viewEvents.GetRow(rowHandle) as POSEventsTableModel;
                        if (row != null) row.Select = true;
                        rowHandle = viewEvents.GetNextVisibleRow(rowHandle);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Mirror of the checked handler: clears Select on every data row under the focused group
        /// row.
        /// </summary>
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
                    rowHandle = viewEvents.GetChildRowHandle(rowHandle, 0);
                    while (viewEvents.IsValidRowHandle(rowHandle))
                    {
                        var row = viewEvents.GetRow(rowHandle) as POSEventsTableModel;
                        if (row != null) row.Select = false;
                        rowHandle = viewEvents.GetNextVisibleRow(rowHandle);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The remarks box is enabled only while paying by card.
        /// </summary>
        private void chbxByCard_Checked(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as CheckBox;
            if (checkbox == null) return;
            // IsChecked is a nullable bool; the cast assumes the box is never left in the
            // indeterminate state.
            txRemarks.IsEnabled = (bool)checkbox.IsChecked;
        }

        private void chbxByCard_Unchecked(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as CheckBox;
            if (checkbox == null) return;
            txRemarks.IsEnabled = (bool)checkbox.IsChecked;
        }

        /// <summary>
        /// Row item holding a meal break's ID, name and time as plain text.
        /// </summary>
        public class MealBreak
        {
            public int ID { get; set; }
            public string Name { get; set; }
            public string Time { get; set; }
        }
    }
}
