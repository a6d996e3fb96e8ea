/*
 * Shows a small dialog with Cash and Card buttons for choosing a payment type. The dialog actually
 * displayed is the CustomWindow held in cwin, which wraps a grid built in code; the outer Window
 * itself gets no content here. Clicking Cash or Card sets the matching public flag, then goes
 * through the OK path, which marks OKClicked and closes the dialog. Cancel only closes it, leaving
 * both flags false and OKClicked unset.
 */
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    public class CashOrCardWindow : Window
    {
        public CustomWindow cwin;
        private CustomButton btnCash;
        private CustomButton btnCard;
        /// <summary>
        /// The caller reads these flags after the dialog closes to learn which payment button was
        /// pressed.
        /// </summary>
        public bool isCash = false;
        public bool isCard = false;

        public CashOrCardWindow()
        {
            ScreenLoadingProcess();
        }
        
        private void ScreenLoadingProcess()
        {
            StackPanel sp = new StackPanel();
            sp.Height = 50;
            sp.Margin = new Thickness(5);
            sp.Orientation = Orientation.Horizontal;
            sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            btnCash = new CustomButton();
            btnCash.Margin = new Thickness(5);
            btnCash.Height = 30;
            btnCash.Width = 100;
            btnCash.Content = "Cash";
            btnCash.Click += new RoutedEventHandler(btnCash_Click);

            btnCard = new CustomButton();
            // The larger left margin moves Card away from Cash.
            btnCard.Margin = new Thickness(25, 5, 5, 5);
            btnCard.Height = 30;
            btnCard.Width = 100;
            btnCard.Content = "Card";
            btnCard.Click += new RoutedEventHandler(btnCard_Click);

            sp.Children.Add(btnCash);
            sp.Children.Add(btnCard);

            Grid mainGrid = new Grid();
            mainGrid.Margin = new Thickness(5);
            mainGrid.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.AliceBlue);
            mainGrid.Children.Add(sp);

            cwin = new CustomWindow(mainGrid, "", "Cancel", "Cash or Card Window");
            cwin.Height = 150;
            cwin.Width = 300;
            // cwin's OK button uses the same handler that the Cash and Card clicks call.
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
            cwin.btnCancel.Click += new RoutedEventHandler(btnCancel_Click);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            cwin.OKClicked = true;
            cwin.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            cwin.Close();
        }

        private void btnCash_Click(object sender, RoutedEventArgs e)
        {
            isCash = true;
            // Reuses the OK handler so that choosing cash both records the choice and closes the
            // dialog as accepted.
            btnOk_Click(sender, e);
        }

        private void btnCard_Click(object sender, RoutedEventArgs e)
        {
            isCard = true;
            // Follows the same path as Cash: isCard is set first, and the dialog then closes with
            // OKClicked true.
            btnOk_Click(sender, e);
        }
    }
}
