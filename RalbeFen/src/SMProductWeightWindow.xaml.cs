using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using ZensaTro.Transactions;

namespace RalbeFen
{
    /// <summary>
    /// Asks the weight of a weighed product as its quantity: the weighing machine on the serial
    /// port is read when the window opens and on Get Weight (its prefix and suffix stripped, as the
    /// machine settings give them), and the quantity can be typed. The window is shown by the
    /// constructor; the caller reads _cwin.OKClicked and data.Qty. The second argument the callers
    /// pass for weighed products added without the weight key is not told apart.
    /// </summary>
    public partial class SMProductWeightWindow : UserControl
    {
        public CustomWindow _cwin;
        public WeightData data = new WeightData();

        public SMProductWeightWindow(string productName, bool isWeight = false)
        {
            InitializeComponent();
            lblProduct.Content = productName;
            DataContext = data;
            ReadWeight();
            _cwin = new CustomWindow(this, "OK", "Cancel", "Product Weight", true);
            _cwin.Width = 320;
            _cwin.Height = 160;
            _cwin.btnOk.Click += btnOk_Click;
            _cwin.Loaded += (s, e) => txtQty.Focus();
            _cwin.ShowDialog();
        }

        private void ReadWeight()
        {
            SerialPortWeightMachineHelper machine = new SerialPortWeightMachineHelper();
            string reading = machine.qtyStr.ToLower();
            if (machine.portdata.PrefixRemoveLength > 0 && reading.Length >= machine.portdata.PrefixRemoveLength)
                reading = reading.Substring(machine.portdata.PrefixRemoveLength);
            if (machine.portdata.SuffixRemoveLength > 0 && reading.Length >= machine.portdata.SuffixRemoveLength)
                reading = reading.Remove(reading.Length - machine.portdata.SuffixRemoveLength);
            decimal qty;
            if (decimal.TryParse(reading, out qty))
                data.Qty = qty;
        }

        private void btnGetWeight_Click(object sender, RoutedEventArgs e)
        {
            ReadWeight();
            txtQty.Text = data.Qty.ToString();
        }

        private void txtQty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                btnOk_Click(sender, e);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (data.Qty > 0)
            {
                _cwin.OKClicked = true;
                _cwin.Close();
            }
        }

        /// <summary>The weight taken.</summary>
        public class WeightData
        {
            public decimal Qty { get; set; }
        }
    }
}
