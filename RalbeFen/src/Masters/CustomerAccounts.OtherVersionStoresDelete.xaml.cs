/*
 * Deletes a row from the stores grid through its context menu. The handler finds the grid from the
 * clicked menu item's data context and reads the RNo column of the grid's current row. It then
 * removes the matching entry from EntryCollection, which is the collection behind the stores rows.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using DevExpress.Xpf.Grid;
using GarlaRex;


namespace RalbeFen.Masters
{
    /// <summary>
    /// CustomerAccounts.xaml 的交互逻辑
    /// </summary>
    /// 
    public partial class CustomerAccounts : UserControl,IMaster
    {
        #region Stores
        private void DeleteStoresMenuItem_Click(object sender, RoutedEventArgs e)
        {

            decimal? storeRowNo;
            // If the sender is not a menu item, or its data context is not a TableView, the
            // handler returns without changing anything.
            System.Windows.Controls.MenuItem menuItem = sender as System.Windows.Controls.MenuItem;
            if (menuItem == null)
                return;
            DevExpress.Xpf.Grid.TableView tableView = menuItem.DataContext as DevExpress.Xpf.Grid.TableView;

            if (tableView == null)
                return;
            DevExpress.Xpf.Grid.GridControl grid = (DevExpress.Xpf.Grid.GridControl)tableView.Grid;
            storeRowNo = Convert.ToDecimal(grid.GetRowValue(grid.CurrentItem, dgclStoresRNo.FieldName));

            // Only the first entry whose RNo matches is removed. With no match, the collection is
            // left as it was.
            if (EntryCollection.Any(item => item.RNo == storeRowNo))
            {
                int rowI = EntryCollection.IndexOf(EntryCollection.First(item => item.RNo == storeRowNo));
                EntryCollection.RemoveAt(rowI);
            }
        }        
        #endregion
    }
}
