/*
 * Part of the purchase order advance control that copies the contra account from the view model's
 * header data onto a purchase voucher body row. The shared `_viewModel` field links the two, so it
 * must be assigned before any row is passed through the helper.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using TalleTor;
using TalleTor.Rules;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Printing;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System.Windows.Threading;
using MessageBoxResult = DevExpress.Xpf.Core.DXMessageBoxResult;
using DevExpress.Data.Filtering;
using System.IO.Packaging;
using System.Windows.Media;
using System.Windows.Resources;
using Application = System.Windows.Application;
using Brushes = System.Windows.Media.Brushes;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using Image = System.Windows.Controls.Image;
using KeyboardNavigation = System.Windows.Input.KeyboardNavigation;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using Label = System.Windows.Controls.Label;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using ListBox = System.Windows.Controls.ListBox;
using RoutedEventArgs = System.Windows.RoutedEventArgs;
using FensaLia;

namespace RalbeFen.Transactions
{
    public partial class PurchaseOrdersAdvanceUC : UserControl, ITransaction
    {
        /// <summary>
        /// Holds the header and other voucher state; `ApplyHeaderContraAccount` dereferences it, so
        /// a null value there throws.
        /// </summary>
        public PurchaseVouchersViewModel _viewModel;

        #region Method
        
        /// <summary>
        /// Mutates the given row in place rather than building a new one.
        /// </summary>
        private PurchaseVouchersBodyData ApplyHeaderContraAccount(PurchaseVouchersBodyData x)
        {
            // Overwrites any contra account the row already carried; a null row throws here.
            x.ContraAccount = _viewModel._headerData.ContraAccount;
            // Returns the same instance it received, so callers can apply it inline.
            return x;
        }
        #endregion
    }
}
