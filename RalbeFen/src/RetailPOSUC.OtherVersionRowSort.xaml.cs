/*
 * Handles a left mouse button release so that a click landing inside a row header sorts the
 * dgVTcode grid's view by dgRNo.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq.Expressions;
using PrivoLia;
using GarlaRex;
using ZendaVan;
using DevExpress.Xpf.Grid;

namespace RalbeFen
{
    public partial class RetailPOSUC : UserControl
    {
        #region EVENTS

        private void dgRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            // make label sortable
            DependencyObject current = e.OriginalSource as DependencyObject;
            while (current != null && !(current is RowHeader)) current = System.Windows.Media.VisualTreeHelper.GetParent(current);
            // A click outside any RowHeader walks the visual tree up past its root, leaving
            // current null, so nothing is sorted.
            if (current != null) dgVTcode.View.SortBy(dgRNo);
        }
        #endregion


    }
}
