using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq.Expressions;
using PrivoLia;
using GarlaRex;
using ZendaVan;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core.ConditionalFormatting;

namespace RalbeFen
{
    public partial class RetailPOSUC : UserControl
    {
        #region EVENTS

        private void dgRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            // make label sortable
            DependencyObject current = e.OriginalSource as DependencyObject;
            while (current != null && !(current is RowHeader)) current = System.Windows.Media.VisualTreeHelper.GetParent(current);
            // Sorts only when the click came from inside a RowHeader; the walk up the visual tree
            // stops at null, so clicks elsewhere in the grid do nothing.
            if (current != null) dgVTcode.View.SortBy(dgRNo);
        }
        #endregion

        /// <summary>
        /// Retail prices are applied before wholesale prices.
        /// </summary>
        private void btnAmEnd_Click(object sender, RoutedEventArgs e) {
            // retail Customer
            PO_SOFT.CustomerDiscountPrice();
            // wholesale Customer
            PO_SOFT2.CustomerDiscountPrice();
        }

        private void miDelete_Click(object sender, RoutedEventArgs e) {
            DataRowView drv = dgVTcode.SelectedItem as DataRowView;
            // The selected item must be a DataRowView; with no selection, nothing is asked and
            // nothing is deleted.
            if (drv != null && Msg.AskQuestion(language.GetMessage(108, FmLogin.lngFlag))) {
                TVC.delDataRow(drv);
            }
        }
    }
}
