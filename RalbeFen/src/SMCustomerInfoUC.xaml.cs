using System.Windows.Controls;
using GarlaRex.ControlFactory;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// The customer of a supermarket point-of-sale bill (name, mobile, email, address, loyalty
    /// card), entered on the bill's header; the window is shown by the constructor.
    /// </summary>
    public partial class SMCustomerInfoUC : UserControl
    {
        public CustomWindow _cwin;

        public SMCustomerInfoUC(AccountingPOSAdvancedViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel._headerData;
            _cwin = new CustomWindow(this, "OK", string.Empty, "Customer Info");
            _cwin.Width = 380;
            _cwin.Height = 320;
            _cwin.Loaded += (s, e) => txtCustomer.Focus();
            _cwin.ShowDialog();
        }
    }
}
