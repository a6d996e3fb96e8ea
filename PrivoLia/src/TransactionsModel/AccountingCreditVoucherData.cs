/*
 * Tracks one pending credit voucher against an amount being consumed, with every setter raising
 * PropertyChanged. FirePropertyChanged also keeps RemBalance equal to PendingBalance minus
 * CurrentConsuming, recomputing it whenever either of those two is set.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class AccountingCreditVoucherData:INotifyPropertyChanged
    {
        long pendingId = 0;
        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FirePropertyChanged("PendingId"); }
        }

        string creditVoucher = string.Empty;
        public string CreditVoucher
        {
            get { return creditVoucher; }
            set { creditVoucher = value; FirePropertyChanged("CreditVoucher"); }
        }

        decimal creditVoucherAmount = 0.00m;
        public decimal CreditVoucherAmount
        {
            get { return creditVoucherAmount; }
            set { creditVoucherAmount = value; FirePropertyChanged("CreditVoucherAmount"); }
        }

        decimal pendingSetOffValue = 0.00m;
        public decimal PendingSetOffValue
        {
            get { return pendingSetOffValue; }
            set { pendingSetOffValue = value; FirePropertyChanged("PendingSetOffValue"); }
        }

        decimal pendingBalance = 0.00m;
        public decimal PendingBalance
        {
            get { return pendingBalance; }
            set { pendingBalance = value; FirePropertyChanged("PendingBalance"); }
        }

        decimal currentConsuming = 0.00m;
        public decimal CurrentConsuming
        {
            get { return currentConsuming; }
            set { currentConsuming = value; FirePropertyChanged("CurrentConsuming"); }
        }

        /// <summary>
        /// RemBalance can be set directly, but the next change to PendingBalance or
        /// CurrentConsuming overwrites it.
        /// </summary>
        decimal remBalance= 0.00m;
        public decimal RemBalance
        {
            get { return remBalance; }
            set { remBalance = value; FirePropertyChanged("RemBalance"); }
        }

        /// <summary>
        /// Because of the empty delegate, PropertyChanged is never null, so the RemBalance
        /// recompute below runs even with no listeners attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Setting RemBalance fires "RemBalance", which matches neither name, so the
                    // recompute does not recurse. For example, a PendingBalance of 500 and a
                    // CurrentConsuming of 120 give a RemBalance of 380, and consuming more than
                    // the balance gives a negative value.
                    if (propertyName.Equals("PendingBalance") || propertyName.Equals("CurrentConsuming"))
                    {
                        // This reads the fields directly and runs after listeners of the original
                        // property have been notified, so those listeners still see the old
                        // RemBalance.
                        this.RemBalance = this.pendingBalance- this.currentConsuming;
                    }
                    
                }
            }
        }
    }
}
