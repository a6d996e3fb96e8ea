/*
 * A WPF user control that lets the user pick a print mode or orientation from a combo box and
 * records the choice in a PrintModeData bound to its panel. Each constructor wraps the control in
 * a PrintingCustomWindow sized 100 by 150. Only the titled constructor offers Portrait and
 * Landscape, defaults to Portrait and hooks the Ok button, so that choosing Landscape sets
 * Landscape to 1.
 */
using IxneTor;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ValdaVio
{
    /// <summary>
    /// Interaction logic for PrintModeWindow.xaml
    /// </summary>
    public partial class PrintModeWindow : UserControl
    {
        public Helper.PrintingCustomWindow cwin;
        public PrintModeData _data;

        public PrintModeWindow()
        {
            InitializeComponent();
            _data = new PrintModeData();
            spPrintMode.DataContext = _data;
            // This constructor lists the PrintMode names and attaches no Ok handler, so nothing
            // chosen here is written to _data.
            comboPrintMode.ItemsSource = GetPrintModeList();
            cwin = new Helper.PrintingCustomWindow(this, "Ok", "Cancel", "Print Mode");
            cwin.Width = 100;
            cwin.Height = 150;
        }
        public PrintModeWindow(string okTitle, string cancelTitle, string title)
        {
            InitializeComponent();
            _data = new PrintModeData();
            spPrintMode.DataContext = _data;
            comboPrintMode.ItemsSource = GetPrintFormatList();
            comboPrintMode.Text = "Portrait";
            cwin = new Helper.PrintingCustomWindow(this, okTitle, cancelTitle, title);
            cwin.Width = 100;
            cwin.Height = 150;
            cwin.btnOk.Click += btnOk_Click;
        }
        /// <summary>
        /// On Ok, a Portrait choice leaves Landscape unchanged rather than setting it back to zero.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (comboPrintMode != null)
            {
                if (comboPrintMode.Text == "Landscape")
                {
                    _data.Landscape = 1;
                } 
            } 
        }
        private List<string> GetPrintModeList()
        {
            var List = new List<string>();
            foreach (PrintMode dayOfWeek in System.Enum.GetValues(typeof(PrintMode)))
            {
                List.Add(dayOfWeek.ToString());
            }
            return List;
        }
        private List<string> GetPrintFormatList()
        {
            var List = new List<string>();
            List.Add("Portrait");
            List.Add("Landscape");
            return List;
        }
    }
}
