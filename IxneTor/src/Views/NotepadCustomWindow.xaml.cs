namespace IxneTor.Views
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for NotepadCustomWindow.xaml
    /// </summary>
    public partial class NotepadCustomWindow : Window
    {
        /// <summary>
        /// Callers read this after ShowDialog returns; it stays false when the window is closed any
        /// way but OK.
        /// </summary>
        public bool OKClicked;
       
        public string ReturnText;
        
        /// <summary>
        /// Initializes a new instance of the NotepadCustomWindow class.
        /// </summary>
        /// <param name="text"></param>
        public NotepadCustomWindow(string text)
        {
            InitializeComponent();
            this.txtTextBox.Text = text;
            // Stays empty unless OK is clicked, so check OKClicked rather than this text.
            ReturnText = string.Empty;
            OKClicked = false;
        }

        //The Click event handler for the OK button
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            OKClicked = true;
            // The text is stored before Close so the caller sees the edited value.
            ReturnText = txtTextBox.Text;
            this.Close();
        }

        //The Click event handler for the Close button
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
