/*
 * Reads a system code from the license library, fills the window with the panel built from that
 * code, and forwards each key press as its key name.
 */
using FUSIL;
using System.Windows;
using License;

namespace FUSIL
{
    public partial class MainWindow : System.Windows.Window
    {
        string _sysCode = string.Empty;
        string _lk = string.Empty;

        public MainWindow()
        {
            InitializeComponent();
            // This must run before the next line, or the panel would be built with an empty code.
            GetSystemCode();
            this.Content = new MainViewsHelper().GetMainScreenPanel(this, _sysCode);
            this.KeyDown +=new System.Windows.Input.KeyEventHandler(MainWindow_KeyDown);
        }

        void MainWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            new MainViewsHelper().ShortcutKeyProcess(e.Key.ToString());
        }

        void GetSystemCode()
        {
            LicenseGenerator lg = new LicenseGenerator();
            _sysCode = lg.GetSystemCode();
        }
    }
}
