/*
 * Modal text-edit dialog that shows the given text. OK copies the edited text into ReturnText and
 * sets OKClicked before closing. Cancel closes with ReturnText empty and OKClicked false, so
 * callers check OKClicked after ShowDialog.
 */
using System.Windows;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Interaction logic for FCustomWindow.xaml
    /// </summary>
    public partial class FCustomWindow : Window
    {
        public bool OKClicked=false;
        public string ReturnText;

        public FCustomWindow(string text)
        {
            InitializeComponent();

            this.txtTextBox.Text = text;
            this.ReturnText = string.Empty;
            this.OKClicked = false;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.OKClicked = true;
            this.ReturnText = this.txtTextBox.Text;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
