/*
 * Shows a small quantity dialog, or with Screen 2 the same controls relabelled for a rate, holding
 * the current and editable values in a CustomUpdation bound to gbQty. On load the editable box is
 * focused with its text selected, and Enter accepts the dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;

namespace CyviRex.OtherUC
{
    public partial class CustomUpdationWindow : UserControl
    {
        public CustomWindow _cwin;
        public bool isValid = false;

        #region Constructor
        public CustomUpdationWindow(decimal AvailQty, decimal Qty, int Screen)
        {
            InitializeComponent();
            // Kept only as gbQty's DataContext; the edited Qty is reachable through that binding,
            // not through a field.
            CustomUpdation _data = new CustomUpdation();
            gbQty.DataContext = _data;
            _data.AvailQty = AvailQty;
            this.Loaded += new RoutedEventHandler(CustomUpdationWindow_Loaded);
            txtQty.KeyDown += new KeyEventHandler(txtQty_KeyDown);
            _data.Qty = Qty;

            // Screen 1 keeps the quantity labels; Screen 2 renames them and widens labels and
            // margins to fit the longer rate text.
            if (Screen == 1)
            {
                _cwin = new CustomWindow(this, "Ok", "Cancel", "Qty Updation");
            }
            else if (Screen == 2)
            {
                _cwin = new CustomWindow(this, "Ok", "Cancel", "Rate Updation");
                lblAvailQty.Text = "Original Rate";
                lblQty.Text = "Updatable Rate";
                lblAvailQty.Width = 100;
                txtAvailQty.Margin = new Thickness(40, 10, 10, 10);
                lblQty.Width = 100;
                lblQty.Margin = new Thickness(10, 0, 0, 0);
                txtQty.Margin = new Thickness(30, 10, 10, 10);
            }
            _cwin.Width = 120;
            _cwin.Height = 100;
            _cwin.ShowDialog();
        }
        #endregion

        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                isValid = true;
                _cwin.OKClicked = true;
                _cwin.Close();
            }
        }

        private void CustomUpdationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            txtQty.Focus();
            // Selecting all lets the first keystroke replace the preset value.
            txtQty.SelectAll();
        }
    }
    /// <summary>
    /// Plain holder for the two values bound in the dialog; both start at 0.
    /// </summary>
    public class CustomUpdation
    {
        decimal availQty = 0;
        decimal qty = 0;
        public decimal AvailQty
        {
            get { return availQty; }
            set { availQty = value; }
        }
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; }
        }
    }
}
