using PrivoLia;
using System.Collections.Generic;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// Lists the pending KOTs handed in by KOTBills, shown inside a CustomWindow.
    /// </summary>
    public class PendingKOTUC : UserControl
    {
        public DataGrid dgPendingKOT;

        public PendingKOTUC(List<PendingKOTWindowData> pendingKOTData)
        {
            dgPendingKOT = new DataGrid() { IsReadOnly = true, AutoGenerateColumns = true, ItemsSource = pendingKOTData };
            Content = dgPendingKOT;
        }
    }
}
