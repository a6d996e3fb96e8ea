/*
 * Holds decimal amounts for a finance receipts summary. Each amount is exposed as a property whose
 * setter stores the value and then raises PropertyChanged, so a data-bound view can refresh when
 * any amount changes. Every setter goes through FirePropertyChanged and passes the property name
 * as a string. The constructor keeps a reference to an AutoFinanceReceiptsViewModel. No amount is
 * computed here, so callers must assign each value themselves.
 */
using System.ComponentModel;

namespace CalneRio.FinMgmtModel
{
    public class FinanceReceiptsSummaryData : INotifyPropertyChanged
    {
        // Private fields
        private decimal installmentAmount = 0m;
        private decimal principalAmount = 0m;
        private decimal interestAmount = 0m;
        private decimal oldPenaltiesAndCharges = 0m;
        private decimal paidAmount = 0m;
        private decimal paidPrincipal = 0m;
        private decimal paidInterest = 0m;
        private decimal paidPenaltiesAndCharges = 0m;
        private decimal penaltiesAndCharges = 0m;
        /// <summary>
        /// The Paid-prefixed fields and the Paid-suffixed fields (for example paidAmount and
        /// amountPaid, or paidPrincipal and principalPaid) are separate storage behind separate
        /// properties, so setting one never changes its counterpart.
        /// </summary>
        private decimal amountPaid = 0m;
        private decimal principalPaid = 0m;
        private decimal interestPaid = 0m;
        private decimal penaltiesAndChargePaid = 0m;
        /// <summary>
        /// Every field starts at zero, so a new instance reports zero for each amount until that
        /// property's setter is called.
        /// </summary>
        private decimal balanceAmount = 0m;
        
        // Properties with change notification
        public decimal BalanceAmount
        {
            get => balanceAmount;
            // The setter raises the event even when the new value equals the old one. Subscribers
            // therefore get a notification on every assignment, including a repeated zero.
            set
            {
                balanceAmount = value;
                // The string must match the property name exactly. If the property is renamed and
                // this literal is not updated, bindings to BalanceAmount stop refreshing.
                FirePropertyChanged("BalanceAmount");
            }
        }
        public decimal PenaltiesAndCharges
        {
            get => penaltiesAndCharges;
            set
            {
                penaltiesAndCharges = value;
                FirePropertyChanged("PenaltiesAndCharges");
            }
        }

        public decimal PenaltiesAndChargesPaid
        {
            get => penaltiesAndChargePaid;
            // The backing field is penaltiesAndChargePaid, with a singular "Charge". The event
            // uses the plural property name, which is the name bindings listen for.
            set
            {
                penaltiesAndChargePaid = value;
                FirePropertyChanged("PenaltiesAndChargesPaid");
            }
        }
        
        public decimal PaidPrincipal
        {
            get => paidPrincipal;
            set
            {
                paidPrincipal = value;
                FirePropertyChanged("PaidPrincipal");
            }
        }

        public decimal PaidInterest
        {
            get => paidInterest;
            set
            {
                paidInterest = value;
                FirePropertyChanged("PaidInterest");
            }
        }
        public decimal PaidPenaltiesAndCharges
        {
            get => paidPenaltiesAndCharges;
            set
            {
                paidPenaltiesAndCharges = value;
                FirePropertyChanged("PaidPenaltiesAndCharges");
            }
        }
        
        public decimal InterestAmount
        {
            get => interestAmount;
            set
            {
                interestAmount = value;
                FirePropertyChanged("InterestAmount");
            }
        }

        public decimal OldPenaltiesAndCharges
        {
            get => oldPenaltiesAndCharges;
            set
            {
                oldPenaltiesAndCharges = value;
                FirePropertyChanged("OldPenaltiesAndCharges");
            }
        }

        public decimal PaidAmount
        {
            get => paidAmount;
            set
            {
                paidAmount = value;
                FirePropertyChanged("PaidAmount");
            }
        }

        public decimal InstallmentAmount
        {
            get => installmentAmount;
            set
            {
                installmentAmount = value;
                FirePropertyChanged("InstallmentAmount");
            }
        }
        
        public decimal PrincipalAmount
        {
            get => principalAmount;
            set
            {
                principalAmount = value;
                FirePropertyChanged("PrincipalAmount");
            }
        }

        public decimal AmountPaid
        {
            get => amountPaid;
            set
            {
                amountPaid = value;
                FirePropertyChanged("AmountPaid");
            }
        }

        public decimal PrincipalPaid
        {
            get => principalPaid;
            set
            {
                principalPaid = value;
                FirePropertyChanged("PrincipalPaid");
            }
        }

        public decimal InterestPaid
        {
            get => interestPaid;
            set
            {
                interestPaid = value;
                FirePropertyChanged("InterestPaid");
            }
        }

        AutoFinanceReceiptsViewModel _viewModel;
        public FinanceReceiptsSummaryData(AutoFinanceReceiptsViewModel viewModel)
        {
            // The reference is assigned once here; the class never replaces it afterwards.
            _viewModel = viewModel;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached or when the name is null or empty. Otherwise it
        /// raises the event synchronously on the caller's thread, with this instance as the sender.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
