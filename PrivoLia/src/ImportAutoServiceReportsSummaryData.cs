/*
 * Holds the cash, card and cheque totals of the import auto service reports, each starting at
 * zero, for a bound view to show. Each setter stores its value and then raises PropertyChanged
 * with its own name, provided a handler is attached. Nothing here adds the amounts up, so callers
 * must set each total themselves.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PrivoLia
{
    public class ImportAutoServiceReportsSummaryData : INotifyPropertyChanged
    {
        private decimal cashAmount = decimal.Zero;
        private decimal cardAmount = decimal.Zero;
        private decimal chequeAmount = decimal.Zero;

        public decimal CashAmount
        {
            get
            {
                return this.cashAmount;
            }
            set
            {
                this.cashAmount = value;
                FirePropertyChanged("CashAmount");
            }
        }
        public decimal CardAmount
        {
            get
            {
                return this.cardAmount;
            }
            set
            {
                this.cardAmount = value;
                FirePropertyChanged("CardAmount");
            }
        }
        public decimal ChequeAmount
        {
            get
            {
                return this.chequeAmount;
            }
            set
            {
                this.chequeAmount = value;
                FirePropertyChanged("ChequeAmount");
            }
        }

        #region Management Code
        public event PropertyChangedEventHandler PropertyChanged;
        public ImportAutoServiceReportsSummaryData()
        {

        }

        /// <summary>
        /// Unlike the header and body classes, this only raises the event and restores no defaults,
        /// since decimal values cannot be null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
