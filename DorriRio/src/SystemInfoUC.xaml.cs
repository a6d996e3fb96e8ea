/*
 * A user control shown inside MainWindow.mainGrid that keeps one AuthorizedData object as the
 * DataContext of wpSystemInfo. Generate puts the value from lg.GetSystemCode() into its MachineId,
 * Clear sets MachineId to an empty string, and Home replaces the control with a new ReleasesUC.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using License;

#endregion

namespace DorriRio
{
    /// <summary>
    /// Interaction logic for SystemInfoUC.xaml
    /// </summary>
    public partial class SystemInfoUC : UserControl
    {
        MainWindow _mainwindow;
        License.LicenseGenerator lg;
        AuthorizedData _data;
        public SystemInfoUC(MainWindow mainwindow)
        {
            InitializeComponent();
            _mainwindow = mainwindow;
            lg = new LicenseGenerator();
            _data = new AuthorizedData();
            wpSystemInfo.DataContext = _data;
        }

        private void btnGenerate_Click(object sender, RoutedEventArgs e)
        {
            _data.MachineId = lg.GetSystemCode();
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            _data.MachineId = string.Empty;
        }

        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            // Clearing first leaves the new ReleasesUC as the grid's only child.
            _mainwindow.mainGrid.Children.Clear();
            _mainwindow.mainGrid.Children.Add(new ReleasesUC(_mainwindow));
        }
    }
}
