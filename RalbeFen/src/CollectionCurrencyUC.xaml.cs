using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// The tender window's cash in several currencies: one line for each of the screen's
    /// currencies, the cash typed in each converted to the company currency (CurrenciesData);
    /// the lines given earlier fill the cash of their currency. On OK the lines with cash become
    /// the tender's cash lines.
    /// </summary>
    public partial class CollectionCurrencyUC : UserControl
    {
        public List<KOTTenderWindowData> _cashDataSource;
        public CustomWindow _cwin;
        List<CurrenciesData> _lines = new List<CurrenciesData>();

        public CollectionCurrencyUC(List<CurrenciesData> currencies, List<KOTTenderWindowData> cashDataSource, decimal billValue)
        {
            InitializeComponent();
            _cashDataSource = cashDataSource;
            foreach (CurrenciesData cur in currencies)
            {
                CurrenciesData line = new CurrenciesData();
                line.Currency = cur.Currency;
                line.ExchangeRateType = cur.ExchangeRateType;
                line.ExchangeRate = cur.ExchangeRate;
                line.CurrencyValue = cur.ExchangeRate > 0 ? System.Math.Ceiling(billValue / cur.ExchangeRate) : 0;
                line.Cash = cashDataSource.Where(x => x.Currency != null && x.Currency.Id == cur.Currency.Id).Sum(x => x.Amount);
                _lines.Add(line);
            }
            dgBody.ItemsSource = _lines;
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Cash");
            _cwin.Width = 700;
            _cwin.Height = 400;
            _cwin.isOkClickEventDisabled = true;
            _cwin.btnOk.Click += btnOk_Click;
            _cwin.ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            _cashDataSource = _lines.Where(x => x.Cash > 0).Select(x => new KOTTenderWindowData
            {
                Currency = x.Currency,
                ExchangeRateType = x.ExchangeRateType,
                ExchangeRate = x.ExchangeRate,
                Amount = x.Amount,
                AmountInCC = x.AmountInCC
            }).ToList();
            _cwin.OKClicked = true;
            _cwin.Close();
        }
    }
}
