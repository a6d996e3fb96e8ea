/*
 * Shows a small modal dialog for editing one quantity (Screen 1) or rate (Screen 2) beside its
 * available or original value. The constructor does all the work: it binds a CustomUpdation holder
 * to gbQty, wires the Loaded and KeyDown handlers, wraps itself in a CustomWindow titled for the
 * screen and calls ShowDialog. Construction therefore returns only once the dialog has closed,
 * after which callers can read isValid and _cwin.OKClicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;

namespace GarlaRex.ControlFactory.CustomControls
{
    /// <summary>
    /// Interaction logic for CustomUpdationWindow.xaml
    /// </summary>
    public partial class CustomUpdationWindow : UserControl
    {
        /// <summary>
        /// Host window built in the constructor; Return in txtQty sets its OKClicked flag before
        /// closing it.
        /// </summary>
        public CustomWindow _cwin;
        /// <summary>
        /// Set true by Return in txtQty; nothing else in this class sets it.
        /// </summary>
        public bool isValid = false;
        public CustomUpdationWindow(decimal AvailQty,decimal Qty,int Screen)
        {
            InitializeComponent();
            CustomUpdation customUpdation = new CustomUpdation();
            gbQty.DataContext = customUpdation;
            customUpdation.AvailQty = AvailQty;
            // Handlers are attached before ShowDialog, because ShowDialog blocks and the control
            // loads while it runs.
            this.Loaded += new RoutedEventHandler(CustomUpdationWindow_Loaded);
            this.txtQty.KeyDown += new KeyEventHandler(this.txtQty_KeyDown);
            customUpdation.Qty = Qty;
            // Screen picks the caption: 1 for quantity, 2 for rate, which also relabels the fields
            // and widens their spacing for the longer labels.
            if (Screen == 1)
            {
                _cwin = new CustomWindow(this, "Ok", "Cancel", "Qty Updation");
            }
            else if (Screen == 2)
            {
                _cwin = new CustomWindow(this, "Ok", "Cancel", "Rate Updation");
                this.lblAvailQty.Text = "Original Rate";
                this.lblQty.Text = "Updatable Rate";
                this.lblAvailQty.Width = 100;
                this.txtAvailQty.Margin = new Thickness(40, 10, 10, 10);

                this.lblQty.Width = 100;
                this.lblQty.Margin=new Thickness(10, 0, 0, 0);
                this.txtQty.Margin = new Thickness(30, 10, 10, 10);
            }
            _cwin.Width = 120;
            _cwin.Height = 100;
            _cwin.ShowDialog();


        }
        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Return acts as Ok, and both flags are set before Close so they are in place when
                // ShowDialog returns in the constructor.
                isValid = true;
                _cwin.OKClicked = true;
                _cwin.Close();
            }
        }
        private void CustomUpdationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus and select all so that typing replaces the pre-filled Qty at once.
            this.txtQty.Focus();
            this.txtQty.SelectAll();
        }
        

    }
    /// <summary>
    /// Plain holder for the two bound values; it raises no change notifications.
    /// </summary>
    public class CustomUpdation
    {
        decimal availQty = default(decimal);
        public decimal AvailQty
        {
            get { return availQty; }
            set { availQty = value; }
        }
        decimal qty = default(decimal);
        public decimal Qty
        {
            get { return qty; }
            set { qty = value; }
        }
    }
}
