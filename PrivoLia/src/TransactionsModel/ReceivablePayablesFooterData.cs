/*
 * Holds four decimal totals for a receivables/payables footer and notifies listeners through
 * INotifyPropertyChanged each time one of them is assigned.
 */
using System.ComponentModel;

namespace PrivoLia.TransactionsModel {
    public class ReceivablePayablesFooterData : INotifyPropertyChanged {
        public decimal AmountAdjust {
            get { return amountAdjust; }
            // Each setter stores the value and then raises PropertyChanged, even when the new
            // value equals the old one.
            set { amountAdjust = value; FirePropertyChanges("AmountAdjust"); }
        }
        public decimal PendingBalance {
            get { return pendingBalance; }
            set { pendingBalance = value; FirePropertyChanges("PendingBalance"); }
        }
        public decimal PendingValue {
            get { return pendingValue; }
            set { pendingValue = value; FirePropertyChanges("PendingValue"); }
        }
        public decimal BillValue {
            get { return billValue; }
            set { billValue = value; FirePropertyChanges("BillValue"); }
        }

        /// <summary>
        /// All four totals read as zero until a setter assigns them.
        /// </summary>
        private decimal billValue = 0;
        private decimal pendingValue = 0;
        private decimal pendingBalance = 0;
        private decimal amountAdjust = 0;
        public ReceivablePayablesFooterData() { }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises nothing when no handler is attached or the name is empty; names are passed as
        /// string literals, so a renamed property needs its string updated.
        /// </summary>
        private void FirePropertyChanges(string propertyName) {
            if (PropertyChanged != null){
                if (!string.IsNullOrEmpty(propertyName)) {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
