using PrivoLia;
using System.Collections.Generic;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// The KOT bills not collected yet (bill, table, waiter and value), shown from the bill
    /// collection screen.
    /// </summary>
    public partial class PendingBillsUC : UserControl
    {
        public PendingBillsUC(List<PendingBillsWindowData> pendingBills)
        {
            InitializeComponent();
            dgPendingBills.ItemsSource = pendingBills;
        }
    }
}
