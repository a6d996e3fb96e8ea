/*
 * Represents one receipt line against an agreement: hirer, finance type, installment figures,
 * payment instrument and paid amounts, with each notifying setter raising PropertyChanged.
 * Notification also drives the calculations. Assigning InstData copies that installment's date and
 * amounts into the row and sets AmountPaid to the full installment. Any AmountPaid change splits
 * the payment between principal and interest in proportion, writes the rounded total of all rows
 * into the view model's header and recomputes the balance. These cascades run only while the event
 * has a subscriber, because FirePropertyChanged returns early otherwise.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    public class FinanceReceiptsData : INotifyPropertyChanged
    {
        /// <summary>
        /// View model given to the constructor; the AmountPaid cascade reads its _bodyDataSource
        /// and writes _headerData.Payment, so it must be non-null before AmountPaid changes while
        /// handlers are attached.
        /// </summary>
        FinanceReceiptsViewModel _viewModel = null;
        private CommonMstData financeType = new CommonMstData();
        private CommonMstData hirerName = new CommonMstData();
        private string agreementNo = string.Empty;
        private int installmentNo = 0;
        private string installmentDate = string.Empty;
        private string installmentDuedate = string.Empty;
        private decimal installmentAmount = 0;
        private decimal principalAmount = 0;
        private decimal amountPaid = 0;
        private decimal principalPaid = 0;
        private decimal interestAmount = 0;
        private decimal interestPaid = 0;
        private string instrumentNo = string.Empty;
        private string lineInfo = string.Empty;
        private DateTime instrumentDate = DateTime.Now;
        private string instrumentDetails = string.Empty;
        private PartyMstData paymentAccount = new PartyMstData();
        private InstallmentsData instData = new InstallmentsData();
        private string lastVNo = string.Empty;
        private int rNo= 0;
        private int multiple= 0;
        private decimal balance = 0;
        /// <summary>
        /// Amount already paid before this line; BalanceAmount subtracts it together with
        /// amountPaid.
        /// </summary>
        private decimal paidAmount = 0;
        private decimal balanceAmount=0;
        private event PropertyChangedEventHandler propertyChanged;

        public FinanceReceiptsData(FinanceReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        /// <summary>
        /// Raises no notification, so bound views are not told when it changes.
        /// </summary>
        public int RNo { get => rNo; set => rNo = value; }
        public decimal PaidAmount 
        {
            get => this.paidAmount; 
            set
            {
                this.paidAmount = value;
                FirePropertyChanged("PaidAmount");
            } 
        }
        public decimal Balance 
        {
            get => this.balance; 
            set
            {
                this.balance = value;
                FirePropertyChanged("Balance");
            } 
        }
        public int Multiple 
        {
            get => this.multiple; 
            set
            {
                this.multiple = value;
                FirePropertyChanged("Multiple");
            }
        }
        public CommonMstData FinanceType
        {
            get { return financeType; }
            set
            {
                financeType = value;
                FirePropertyChanged("FinanceType");
            }
        }
        public string AgreementNo
        {
            get { return agreementNo; }
            set
            {
                agreementNo = value;
                FirePropertyChanged("AgreementNo");
            }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        public CommonMstData HirerName
        {
            get { return hirerName; }
            set
            {
                hirerName = value;
                FirePropertyChanged("HirerName");
            }
        }
        public int InstallmentNo
        {
            get { return installmentNo; }
            set
            {
                installmentNo = value;
                FirePropertyChanged("InstallmentNo");
            }
        }
        public string InstallmentDate
        {
            get { return installmentDate; }
            set
            {
                installmentDate = value;
                FirePropertyChanged("InstallmentDate");
            }
        }
        public decimal InstallmentAmount
        {
            get { return installmentAmount; }
            set
            {
                installmentAmount = value;
                FirePropertyChanged("InstallmentAmount");
            }
        }
        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set
            {
                principalAmount = value;
                FirePropertyChanged("PrincipalAmount");
            }
        }
        public PartyMstData PaymentAccount
        {
            get { return this.paymentAccount; }
            set
            {
                this.paymentAccount = value;
                FirePropertyChanged("PaymentAccount");
            }
        }
        public decimal AmountPaid
        {
            get { return amountPaid; }
            set
            {
                amountPaid = value;

                FirePropertyChanged("AmountPaid");
            }
        }
        public decimal PrincipalPaid
        {
            get { return principalPaid; }
            set
            {
                principalPaid = value;
                FirePropertyChanged("PrincipalPaid");
            }
        }
        public decimal InterestPaid
        {
            get { return interestPaid; }
            set
            {
                interestPaid = value;
                FirePropertyChanged("InterestPaid");
            }
        }
        public decimal InterestAmount
        {
            get { return interestAmount; }
            set
            {
                interestAmount = value;
                FirePropertyChanged("InterestAmount");
            }
        }
        public string InstrumentNo
        {
            get { return instrumentNo; }
            set
            {
                instrumentNo = value;
                FirePropertyChanged("InstrumentNo");
            }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;

                FirePropertyChanged("LineInfo");
            }
        }
        public DateTime InstrumentDate
        {
            get { return instrumentDate; }
            set
            {
                instrumentDate = value;
                FirePropertyChanged("InstrumentDate");

            }
        }
        /// <summary>
        /// Formatted from instrumentDate on each read; nothing is raised under this name, so a
        /// binding to it does not refresh when InstrumentDate changes.
        /// </summary>
        public string InstrumentDateAsyyyyMMdd
        {
            get { return this.instrumentDate.ToString("yyyy-MM-dd"); }
        }
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set
            {
                instrumentDetails = value;
                FirePropertyChanged("InstrumentDetails");

            }
        }
        public InstallmentsData InstData
        {
            get { return instData; }
            set
            {
                instData = value; FirePropertyChanged("InstData");
                
            }
        }

        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set
            {
                balanceAmount = value;
                FirePropertyChanged("BalanceAmount");
            }
        }
        /// <summary>
        /// Same compare-and-swap subscription loop: the new delegate is stored only if the field
        /// still holds the snapshot it was built from, otherwise it retries.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = propertyChanged;
                PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;

                    PropertyChangedEventHandler handlerToAdd = (PropertyChangedEventHandler)Delegate.Combine(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, handlerToAdd, newHandler);
                }

                while (handler != newHandler);
            }

            remove
            {
                PropertyChangedEventHandler handler = propertyChanged;
                PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    PropertyChangedEventHandler handlerToRemove = (PropertyChangedEventHandler)Delegate.Remove(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref propertyChanged, handlerToRemove, newHandler);
                }

                while (handler != newHandler);
            }
        }
        /// <summary>
        /// Raises the event first and then runs per-property follow-up work; the follow-up setters
        /// re-enter this method, so each derived value produces its own notification.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (propertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "FinanceType")
                    {
                        // The empty instance goes back through the setter, giving a second
                        // FinanceType notification with a non-null value.
                        if (this.FinanceType == null)
                        {
                            this.FinanceType = new CommonMstData();
                        }
                    }

                    else if (propertyName == "PaymentAccount")
                    {
                        if (PaymentAccount == null)
                        {
                            PaymentAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "InstData")
                    {
                        // A null installment is replaced by a new InstallmentsData. The nested
                        // InstData notification from that assignment does the copying, and the
                        // return keeps this outer call from copying a second time.
                        if (InstData == null)
                        {
                            InstData = new InstallmentsData();
                            return;
                        }
                        // AmountPaid is assigned last so the proportional split it triggers
                        // already sees the new installment, principal and interest amounts.
                        this.InstallmentDate = instData.InstallmentDate;
                        this.PrincipalAmount = instData.PrincipalAmount;
                        this.InstallmentAmount = instData.InstallmentAmount;
                        this.InterestAmount = instData.InterestAmount;
                        this.AmountPaid = instData.InstallmentAmount;
                    }
                    else if (propertyName == "AmountPaid")
                    {
                        // Skipped when installmentAmount is zero or negative, which avoids
                        // dividing by zero; the paid parts, header total and balance then keep
                        // their old values.
                        if (installmentAmount > 0)
                        {
                            // Example: installment 1000, principal 800, interest 200 and amount
                            // paid 500 give principal paid 800*500/1000 = 400 and interest paid
                            // 200*500/1000 = 100. The parts add back to the amount paid when
                            // principal plus interest equals the installment.
                            PrincipalPaid = principalAmount * amountPaid / installmentAmount;
                            InterestPaid = interestAmount * amountPaid / installmentAmount;
                            // Sums AmountPaid over every item in _bodyDataSource and rounds to 2
                            // places with Decimal.Round's default banker's rounding, e.g. 100.125
                            // + 50.2 = 150.325 becomes 150.32.
                            _viewModel._headerData.Payment = Decimal.Round(_viewModel._bodyDataSource.Sum(x => x.AmountPaid),2);
                            // Example: installment 1000, already paid 300 and paying 500 now
                            // leaves 1000 - (300 + 500) = 200.
                            BalanceAmount = installmentAmount - (paidAmount + amountPaid);
                        }
                    }

                }
            }
        }
    }
}
