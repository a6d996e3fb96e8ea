/*
 * Carries an account id and its balance for binding, raising PropertyChanged with the property's
 * name on each set; both values start at zero.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class DCBAccountBalancesData : INotifyPropertyChanged
    {
        private long accountId = 0;
        private decimal balance = 0;
        #region Properties
        public long AccountId
        {
            get { return accountId; }
            set { accountId = value;
            FirePropertyChanged("AccountId");
            }
        }
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }
        #endregion

        #region Event Handlers
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            // Returning when no handler is attached avoids invoking a null delegate; the
            // empty-name check below is never tripped by the two fixed names these setters pass.
            if (PropertyChanged == null)
                return;

            if (!String.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
