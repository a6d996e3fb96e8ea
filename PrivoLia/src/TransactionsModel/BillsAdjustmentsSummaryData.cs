/*
 * Holds one row of bill-adjustment summary data, such as a voucher's date and number, the raised,
 * balance and adjustment amounts, and the referenced bill, for display through data binding. Each
 * property setter stores its value and then, except for PendingId, calls FirePropertyChanged with
 * the property's name so that bound views refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using BrivaVio;

namespace PrivoLia.TransactionsModel
{
    public class BillsAdjustmentsSummaryData:INotifyPropertyChanged
    {
        private long pendingId = 0;
        /// <summary>
        /// String fields start as empty strings rather than null, so bound text shows blank until
        /// it is set.
        /// </summary>
        private string date = string.Empty;
        private string voucherNo = string.Empty;
        /// <summary>
        /// Amount fields start at zero.
        /// </summary>
        private decimal pendingRaised = decimal.Zero;
        private decimal balance = decimal.Zero;
        /// <summary>
        /// Backing field for Adjustments; the notification raised for it uses the property name
        /// Adjustments, not this field's name.
        /// </summary>
        private decimal adjuestments = decimal.Zero;
        private long againstTransId = 0;
        private int autoAdjust = 0;
        private string refBillDate = string.Empty;
        private string refBillNo = string.Empty;
        public string RefBillDate
        {
        get
        {
        return refBillDate;
        }

        set
        {
        refBillDate = value;

        // The string passed must match the property name exactly, or a binding on that property
        // will not refresh.
        FirePropertyChanged("RefBillDate");
        }
        }
        public string RefBillNo
        {
        get
        {
        return refBillNo;
        }

        set
        {
        refBillNo = value;

        FirePropertyChanged("RefBillNo");
        }
        }

        public int AutoAdjust
        {
            get
            {
                return autoAdjust;
            }

            set
            {
                autoAdjust = value;

                FirePropertyChanged("AutoAdjust");
            }
        }

        public long PendingId
        {
            get
            {
                return pendingId;
            }
           
            // This setter assigns without calling FirePropertyChanged, so bound views are not told
            // when PendingId changes.
            set
            {
                pendingId = value;
            }
        }
        public string Date
        {
            get
            {
                return date;
            }

            set
            {
                date = value;

                FirePropertyChanged("Date");
            }
        }

        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }

            set
            {
                voucherNo = value;

                FirePropertyChanged("VoucherNo");
            }
        }

        public long AgainstTransId
        {
            get
            {
                return againstTransId;
            }

            set
            {
                againstTransId = value;

                FirePropertyChanged("AgainstTransId");
            }
        }
        public decimal PendingRaised
        {
            get
            {
                return pendingRaised;
            }

            set
            {
                pendingRaised = value;

                FirePropertyChanged("PendingRaised");
            }
        }

        public decimal Balance
        {
            get
            {
                return balance;
            }

            set
            {
                balance = value;

                FirePropertyChanged("Balance");
            }
        }
        public decimal Adjustments
        {
            get
            {
                return adjuestments;
            }

            set
            {
                adjuestments = value;

                FirePropertyChanged("Adjustments");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for one named property, but only when there is at least one
        /// subscriber and the name is non-empty.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                // An empty name would tell listeners that every property changed; this check skips
                // it, so this method cannot request a full refresh.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
