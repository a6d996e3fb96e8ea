using PrivoLia;
using GarlaRex.ControlFactory;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;

namespace RalbeFen
{
    /// <summary>
    /// The transactions linked to a room check-out, as the reverse deletion screen reads them:
    /// shown in their own window, which the constructor opens.
    /// </summary>
    public class RCOLinkedTransactionsUC : UserControl
    {
        public CustomWindow cwin;

        public RCOLinkedTransactionsUC(List<ReverseDeletionOfLinkedTransactionsInRSData> reports)
        {
            DataGrid dgLinkedTransactions = new DataGrid { AutoGenerateColumns = false, IsReadOnly = true, ItemsSource = reports };
            string[,] columns = { { "Transaction", "TransactionName" }, { "Voucher No", "VoucherNo" }, { "Date", "Date" }, { "Bill Value", "BillValue" }, { "Remarks", "Remarks" } };
            for (int i = 0; i < columns.GetLength(0); i++)
                dgLinkedTransactions.Columns.Add(new DataGridTextColumn { Header = columns[i, 0], Binding = new Binding(columns[i, 1]) });
            Content = dgLinkedTransactions;
            cwin = new CustomWindow(this, "Ok", null, "Linked Transactions");
            cwin.ShowDialog();
        }
    }
}
