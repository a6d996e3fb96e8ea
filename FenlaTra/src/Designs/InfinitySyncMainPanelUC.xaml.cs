/*
 * Main sync menu, shown first by the host window and again after Back from the tool screen. Each
 * button creates a new SyncInfinityHelper and calls one sync routine on it, with no result checked
 * here. Only the two tool buttons hand the helper the host window.
 */
using TalleTor.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace FenlaTra.Designs
{
    /// <summary>
    /// Interaction logic for InfinitySyncMainPanelUC.xaml
    /// </summary>
    public partial class InfinitySyncMainPanelUC : UserControl
    {
        /// <summary>
        /// Kept only to be passed to the tool sync routines; this panel does not use it directly.
        /// </summary>
        private InfinitySyncWindowUC _syncWin;

        public InfinitySyncMainPanelUC(InfinitySyncWindowUC syncWin)
        {
            InitializeComponent();
            _syncWin = syncWin;
        }

        private void btnSyncAll_Click(object sender, RoutedEventArgs e)
        {
            new SyncInfinityHelper().SynchronizationAllProcessForInfinityModule();
        }

        private void btnAdminData_Click(object sender, RoutedEventArgs e)
        {
            new SyncInfinityHelper().AdminDataSyncForInfinityModule();
        }

        private void btnMastersData_Click(object sender, RoutedEventArgs e)
        {
            new SyncInfinityHelper().MastersDataSyncForInfinityModule();
        }

        private void btnMastersandTransData_Click(object sender, RoutedEventArgs e)
        {
            new SyncInfinityHelper().MastersAndTransDataSynchronizationProcessForInfinityModule();
        }

        private void btnToolMastersData_Click(object sender, RoutedEventArgs e)
        {
            new SyncInfinityHelper().DynamicToolMastersDataSyncForInfinityModule(_syncWin);
        }

        private void btnToolTranssData_Click(object sender, RoutedEventArgs e)
        {
            new SyncInfinityHelper().DynamicToolTransDataSyncForInfinityModule(_syncWin);
        }

        private void btnDownloadTransactionsData_Click(object sender, RoutedEventArgs e)
        {
            new SyncInfinityHelper().DownloadTransactionDataForInfinityModule();
        }

        private void btnUploadTransactionsData_Click(object sender, RoutedEventArgs e)
        {
            new SyncInfinityHelper().UploadTransactionDataForInfinityModule();
        }

    }
}
