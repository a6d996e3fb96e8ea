/*
 * Shows an HSN summary grid inside a CustomWindow dialog. The constructor binds the grid to a
 * public observable collection, so rows added to that collection appear in the grid. Ok records
 * the choice on the window and closes it.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;

namespace RalbeFen.Transactions.Purchase
{
    /// <summary>
    /// Interaction logic for HSNSummaryUC.xaml
    /// </summary>
    public partial class HSNSummaryUC : UserControl
    {
        public ObservableCollection<HSNSummaryData> _hsnDataSource;
        public CustomWindow cwin;

        MSGHelper msh;

        public HSNSummaryUC()
        {
            InitializeComponent();

            // The grid keeps this instance as its ItemsSource, so callers should add to or clear
            // this collection rather than replace it; a new collection would not reach the grid.
            _hsnDataSource = new ObservableCollection<HSNSummaryData>();
            dgHSNSummary.ItemsSource = _hsnDataSource;

            // The control is passed in as the window's content, so the dialog is shown through
            // cwin.
            cwin = new CustomWindow(this, "Ok", "Close", "HSN Summary");
            cwin.Width = 900;
            cwin.Height = 400;
            cwin.btnOk.Click += BtnOk_Click;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before Close so code that checks OKClicked after the window closes
            // can tell Ok apart from Close.
            cwin.OKClicked = true;
            cwin.Close();
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
