/*
 * Collects the cash payment for a bill in a modal dialog. The constructor copies the passed
 * amounts, customer details and the view model's summary flags into a SMPOSCashWindowData object
 * bound to the header panel. It then hosts this control in a CustomWindow with Ok, Cancel and a
 * visible Print button, places it near the right of the primary screen and shows it modally. Ok
 * and Print both set OKClicked and close the window; Print also sets _printClicked so the two
 * outcomes can be told apart.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex;
using GarlaRex.Helpers;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Media.Effects;


namespace RalbeFen
{
    /// <summary>
    /// SMPOSCashWindowUC.xaml 的交互逻辑
    /// </summary>
    public partial class SMPOSCashWindowUC : UserControl
    {
        /// <summary>
        /// Holds the values the header binds to; public so they can be read once the dialog closes.
        /// </summary>
        public SMPOSCashWindowData _cashWindowData;
        public CustomWindow _cwin;
        ConfigurationHelper ch;
        /// <summary>
        /// Stays false unless the dialog was closed through Print.
        /// </summary>
        public bool _printClicked = false;
        public SMPOSCashWindowUC(decimal cash,decimal card,decimal balanceBillVaue,decimal billValue,decimal balance, string customer,string mobileNo,AccountingPOSViewModelNew viewModel)
        {
            InitializeComponent();
            _cashWindowData = new SMPOSCashWindowData();
            ch = new ConfigurationHelper();
            AssignValuesToCashWindow(cash,card, balanceBillVaue,billValue, balance, customer, mobileNo,viewModel);
            wpHeader.DataContext = _cashWindowData;
            this.KeyDown += SMCashWindowUC_KeyDown;
            this.KeyUp += SMCashWindowUC_KeyUp;
            txtCustomer.GotFocus += txtCustomer_GotFocus;
            txtMobile.GotFocus += txtMobile_GotFocus;
            // The window must exist before AddPrintButtonToCustomWindow and the placement steps,
            // which all work on _cwin.
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Cash");
            _cwin.Width = 650;
            _cwin.Height = 275;
            AddPrintButtonToCustomWindow();
            _cwin.WindowStartupLocation = WindowStartupLocation.Manual;
            // Fixed offsets from the working area: with a working area right edge of 1920, Left is
            // 1920 - 650 - 230 = 1040, and Top is 180 below the area's top.
            _cwin.Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Top + 180; 
            _cwin.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - _cwin.Width - 230;
            _cwin.isOkClickEventDisabled = true;
            // Closing on Ok goes through btnOk_Click, which marks OKClicked before closing.
            _cwin.btnOk.Click += btnOk_Click;
            // ShowDialog blocks, so the constructor returns only after the window has closed, and
            // the public fields then hold the outcome.
            _cwin.ShowDialog();            
        }

        private void txtCustomer_GotFocus(object sender, RoutedEventArgs e)
        {
            txtCustomer.SelectAll();
        }

        private void txtMobile_GotFocus(object sender, RoutedEventArgs e)
        {
            txtMobile.SelectAll();
        }
        private void AddPrintButtonToCustomWindow()
        {
            _cwin.btnPrint.Style = (Style)_cwin.MyStyle["btnStyle"];
            _cwin.btnPrint.Visibility = Visibility.Visible;
            _cwin.btnPrint.Click += btnPrint_Click;
        }
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            _printClicked = true;
            _cwin.OKClicked = true;
            _cwin.Close();
        }
        private void SMCashWindowUC_Loaded(object sender, RoutedEventArgs e)
        {
            txtCash.Focus();
            this.txtCash.SelectAll();
        }
        private void AssignValuesToCashWindow(decimal cash,decimal card, decimal balanceBillVaue, decimal billValue, decimal balance, string customer, string mobileNo,AccountingPOSViewModelNew viewModel)
        {
                _cashWindowData.BillValue = billValue;
                _cashWindowData.BalanceBillVaue = balanceBillVaue;
                // IntermediateBalance starts out equal to the cash amount.
                _cashWindowData.IntermediateBalance = cash;
            _cashWindowData.Balance = balance;
            _cashWindowData.Customer = customer;
            _cashWindowData.MobileNo = mobileNo;
            _cashWindowData.CardChecked = viewModel._summaryData.CardChecked;
            _cashWindowData.CreditVoucherAmount = viewModel._summaryData.CreditVoucherAmount;
            _cashWindowData.RedimValue = viewModel._summaryData.RedimValue;
            _cashWindowData.ExchangeAmount = viewModel._summaryData.ExchangeAmount;
            _cashWindowData.CouponsAmount = viewModel._summaryData.CouponsAmount;
            _cashWindowData.Adjusted = viewModel._summaryData.Adjusted;
            _cashWindowData.GiftVoucherAmount = viewModel._summaryData.GiftVoucherAmount;
            _cashWindowData.Card = card;
            _cashWindowData.Cash = cash;
            // IsRefund and CreditBill are copied only when they equal 1; any other value leaves
            // the data object's own value in place.
            if (viewModel._summaryData.IsRefund == 1)
                _cashWindowData.IsRefund = viewModel._summaryData.IsRefund;
            if (viewModel._summaryData.CreditBill == 1)
                _cashWindowData.CreditBill = viewModel._summaryData.CreditBill;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            _cwin.OKClicked = true;
            _cwin.Close();         
        }

        private void SMCashWindowUC_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void SMCashWindowUC_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void txtCash_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox)
            {
                (sender as TextBox).SelectAll();
            }
        }

        /// <summary>
        /// Enter moves focus to Print while it is visible, otherwise to Ok. The constructor makes
        /// Print visible, so Enter lands on Print.
        /// </summary>
        private void txtCash_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (_cwin.btnPrint.Visibility == Visibility.Visible)
                {
                    _cwin.btnPrint.Focus();
                }
                else
                {
                    _cwin.btnOk.Focus();
                }
            }
        }
    }
}
