/*
 * Models one pledged item row in a gold finance agreement and keeps its money fields in step as
 * they are edited. After raising PropertyChanged, FirePropertyChanged reacts to particular names:
 * weight, rate or percentage changes recompute EligibleAmount and copy it into AmountGiven, while
 * Amount and AmountGiven changes recompute Interest and ask the owning GoldFinanceViewModel to
 * refresh its footer. Dates and the interest rate all come from that view model's header data. All
 * of these reactions run only while a handler is attached.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class GoldFinanceAgrementsBodyData : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// The owning view model. Its _headerData supplies the dates and interest rate used in
        /// every interest calculation, and UpdateFooterData is called on it after amount edits.
        /// </summary>
        private GoldFinanceViewModel _viewModel;

        public int RNo { get; set; }
        string date = string.Empty;
        string item = string.Empty;
        decimal weight = 0;
        decimal netWeight = 0;
        decimal currentRate = 0;
        decimal eligiblePercentage = 0;
        decimal eligibleAmount = 0;
        decimal amountGiven = 0;
        decimal balanceAmount = 0;
        decimal amount = 0;
        decimal interest = 0;
        string strFinanceDate = string.Empty;
        string strFinanceDueDate = string.Empty;
        int select = 0;
        string imagePath = string.Empty;
        decimal balance = 0;
        decimal paidInterest = 0;
        /// <summary>
        /// Text form of the date that interest runs from when Amount is edited; when it is empty,
        /// the Amount handler skips interest and only refreshes the footer.
        /// </summary>
        string currentFinanceDate = string.Empty;
        long againestTransId = 0;
        int againestRNo = 0;

        public decimal PaidInterest
        {
            get { return paidInterest; }
            set { paidInterest = value; FirePropertyChanged("PaidInterest"); }
        }
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        public string ImagePath
        {
            get
            {
                return imagePath;
            }
            set
            {
                imagePath = value;
            }
        }

        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        public string Item
        {
            get { return item; }
            set
            {
                item = value;
                FirePropertyChanged("Item");
            }
        }
        public string CurrentFinanceDate
        {
            get { return currentFinanceDate; }
            set
            {
                currentFinanceDate = value;
                FirePropertyChanged("CurrentFinanceDate");
            }
        }
        public decimal Weight
        {
            get { return weight; }
            set
            {
                weight = value;
                FirePropertyChanged("Weight");
            }
        }

        public decimal Interest
        {
            get { return interest; }
            set
            {
                interest = value;
                FirePropertyChanged("Interest");
            }
        }

        public decimal NetWeight
        {
            get { return netWeight; }
            set
            {
                netWeight = value;
                FirePropertyChanged("NetWeight");
            }
        }
        public decimal CurrentRate
        {
            get { return currentRate; }
            set
            {
                currentRate = value;
                FirePropertyChanged("CurrentRate");
            }
        }
        public decimal EligiblePercentage
        {
            get { return eligiblePercentage; }
            set
            {
                eligiblePercentage = value;
                FirePropertyChanged("EligiblePercentage");
            }
        }
        public decimal EligibleAmount
        {
            get
            {
                return eligibleAmount;
            }
            set
            {
                eligibleAmount = value;
                FirePropertyChanged("EligibleAmount");
            }
        }

        public decimal AmountGiven
        {
            get { return amountGiven; }
            set
            {
                amountGiven = value;
                FirePropertyChanged("AmountGiven");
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

        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }

        public long AgainestTransId
        {
            get
            {
                return againestTransId;
            }
            set
            {
                againestTransId = value;
                FirePropertyChanged("AgainestTransId");
            }
        }

        public int AgainestRNo
        {
            get
            {
                return againestRNo;
            }
            set
            {
                againestRNo = value;
                FirePropertyChanged("AgainestRNo");
            }
        }

        #endregion Properties

        public GoldFinanceAgrementsBodyData(GoldFinanceViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        #region ProertyChange

        public event PropertyChangedEventHandler PropertyChanged;

        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Eligibility example: NetWeight 10, CurrentRate 5000 and EligiblePercentage
                    // 75 give 10 × 5000 × 75 / 100 = 37500, which is then offered as AmountGiven.
                    if (propertyName.Equals("CurrentRate") || propertyName.Equals("NetWeight") || propertyName.Equals("EligiblePercentage"))
                    {
                        EligibleAmount = netWeight * currentRate * eligiblePercentage / 100;
                        // Assigning AmountGiven raises its own notification, which recalculates
                        // interest and refreshes the footer before control returns here.
                        AmountGiven = eligibleAmount;
                        CalculateInterest();
                    }
                    else if (propertyName.Equals("Amount"))
                    {
                        if (!String.IsNullOrEmpty(currentFinanceDate))
                        {
                            // Counts the days from the parsed CurrentFinanceDate to the header's
                            // Date. Convert.ToDateTime throws a FormatException for text it cannot
                            // parse. A header date earlier than the finance date gives a negative
                            // count, which leaves Interest unchanged.
                            int days = (_viewModel._headerData.Date - Convert.ToDateTime(currentFinanceDate)).Days;
                            if (days >= 0)
                            {
                                // A positive Amount earns interest on itself; otherwise
                                // BalanceAmount is used, and CalculateIntrest returns 0 if that is
                                // not positive either.
                                if (Amount > 0)
                                {
                                    Interest = CalculateIntrest(amount, _viewModel._headerData.InterestRate, days);
                                }
                                else
                                {
                                    Interest = CalculateIntrest(balanceAmount, _viewModel._headerData.InterestRate, days);
                                }
                            }
                        }
                        // Runs whether or not interest was recomputed, so the footer totals follow
                        // every Amount change.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("AmountGiven"))
                    {
                        CalculateInterest();
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }
        #endregion ProertyChange

        /// <summary>
        /// Charges interest on AmountGiven over the header's whole finance period, FinanceDueDate
        /// minus FinanceDate. A due date before the finance date, or an AmountGiven that is not
        /// positive, leaves Interest as it was.
        /// </summary>
        private void CalculateInterest()
        {
            int days = (_viewModel._headerData.FinanceDueDate - _viewModel._headerData.FinanceDate).Days;
            if (days >= 0)
            {
                if (AmountGiven > 0)
                {
                    Interest = CalculateIntrest(amountGiven, _viewModel._headerData.InterestRate, days);
                }
            }
        }

        /// <summary>
        /// Treats the rate as a percentage spread over 12 months of 30 days. For example, 37500 at
        /// rate 12 for 30 days gives 37500 × (12 / 12) / 3000 × 30 = 375. An amount that is not
        /// positive yields 0, and days is not checked here because callers pass only counts of zero
        /// or more.
        /// </summary>
        public decimal CalculateIntrest(decimal amount, decimal interestRate, int days)
        {
            decimal intrestAmount = 0;
            if (amount > 0)
            {
                intrestAmount = amount * (interestRate / 12) / (30 * 100) * days;
            }
            return intrestAmount;
        }
    }
}
