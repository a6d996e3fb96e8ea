/*
 * Holds two bindable row types for gold finance agreements, where each property setter stores its
 * value and then raises PropertyChanged by name. In the body row, the notifier also triggers
 * recalculation. Changing rate, net weight or eligible percentage derives the eligible amount,
 * copies it to the amount given and computes interest over the header's finance period. Changing
 * Amount computes interest from the row's own finance date up to the header date. Both paths read
 * dates and the interest rate from the owning GoldFinanceViewModel's header data, then ask it to
 * refresh its footer totals. The summary row carries the same fields but only notifies and derives
 * nothing.
 */
using System;
using TalleTor;
using System.ComponentModel;

namespace CalneRio.FinMgmtModel
{
    /// <summary>
    /// One editable agreement row; it must be built with its owning view model, because several
    /// setters reach through that model to header data and to the footer update.
    /// </summary>
    public class GoldFinanceAgrementsBodyData : INotifyPropertyChanged
    {
        //Public Members

        public int RNo { get; set; }
        public decimal PaidInterest
        {
            get { return paidInterest; }
            set
            {
                paidInterest = value;
                FirePropertyChanged("PaidInterest");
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

        /// <summary>
        /// Unlike most properties here, ImagePath (like RNo) is set silently without raising
        /// PropertyChanged, so bound views are not told when it changes.
        /// </summary>
        public string ImagePath { get => imagePath; set => imagePath = value; }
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
            get { return eligibleAmount; }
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
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }

        /// <summary>
        /// AgainestTransId and AgainestRNo only store and notify; no recalculation in this class
        /// reads them.
        /// </summary>
        public long AgainestTransId { 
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
        public int AgainestRNo { 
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
         


        //Private Members
        private string date = string.Empty;
        private string item = string.Empty;
        private decimal weight = 0;
        private decimal netWeight = 0;
        private decimal currentRate = 0;
        private decimal eligiblePercentage = 0;
        private decimal eligibleAmount = 0;
        private decimal amountGiven = 0;
        private decimal balanceAmount = 0;
        private decimal amount = 0;
        private decimal interest = 0;
        private string strFinanceDate = string.Empty;
        private string strFinanceDueDate = string.Empty;
        private int select = 0;
        private string imagePath = string.Empty;
        private decimal balance = 0;
        private decimal paidInterest = 0;
        private string currentFinanceDate = string.Empty;
        private long againestTransId = 0;
        private int againestRNo = 0;

        /// <summary>
        /// Owning view model, read for _headerData (Date, FinanceDate, FinanceDueDate,
        /// InterestRate) and called for UpdateFooterData; a null here surfaces as a
        /// NullReferenceException once a recalculating property changes while a listener is
        /// attached.
        /// </summary>
        private GoldFinanceViewModel _viewModel;
        public GoldFinanceAgrementsBodyData(GoldFinanceViewModel viewModel)
        {
            _viewModel = viewModel;
        }

    //property change for binding
    public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the change event and then, for a few property names, recomputes dependent values;
        /// the recomputation goes through the property setters, so each derived value raises its
        /// own notification and may start further steps.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber the method returns at once, so none of the derived values below
            // are recomputed until something has attached to PropertyChanged.
            if (PropertyChanged != null)
            {
                

                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before dependent values are recalculated, so a
                    // handler sees the new input next to the previous derived values.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("CurrentRate") || propertyName.Equals("NetWeight") || propertyName.Equals("EligiblePercentage"))
                    {
                        // Example: netWeight 10, currentRate 5000, eligiblePercentage 75 gives 10
                        // * 5000 * 75 / 100 = 37500.
                        EligibleAmount = netWeight * currentRate * eligiblePercentage / 100;
                        // Any AmountGiven entered earlier is overwritten; the setter re-enters
                        // this method under "AmountGiven", which already runs CalculateInterest
                        // and the footer update, so the next line repeats the interest step with
                        // the same inputs.
                        AmountGiven = eligibleAmount;
                        CalculateInterest();
                    }
                    else if (propertyName.Equals("Amount"))
                    {
                        // An empty row finance date skips the interest step, but the footer is
                        // still refreshed below.
                        if (!string.IsNullOrEmpty(currentFinanceDate))
                        {
                            // Days from the row's finance date to the header date;
                            // Convert.ToDateTime throws if the string cannot be parsed as a date
                            // under the current culture.
                            int day = (_viewModel._headerData.Date - Convert.ToDateTime(currentFinanceDate)).Days;
                            // A row finance date later than the header date gives negative days
                            // and leaves Interest as it was.
                            if (day >= 0)
                            {
                                // A positive Amount is the base; zero or negative falls back to
                                // BalanceAmount. Example: Amount 0, BalanceAmount 6000, rate 24,
                                // 15 days gives 6000 * 2 / 3000 * 15 = 60.
                                if (Amount > 0)
                                {
                                    Interest = CalculateIntrest(amount, _viewModel._headerData.InterestRate, day);
                                }
                                else
                                {
                                    Interest = CalculateIntrest(balanceAmount, _viewModel._headerData.InterestRate, day);
                                }
                            }
                        }

                        // Runs on every Amount change, whether or not interest was recalculated.
                        _viewModel.UpdateFooterData();
                    }
                    else if (propertyName.Equals("AmountGiven"))
                    {
                        // Reached both from direct edits of AmountGiven and from the
                        // eligible-amount step above, so the footer follows either source.
                        CalculateInterest();
                        _viewModel.UpdateFooterData();
                    }

                }

               

            }
        }

        /// <summary>
        /// Interest for the whole agreement term: the day count runs from the header FinanceDate to
        /// its FinanceDueDate and is applied to AmountGiven. A due date before the finance date, or
        /// an AmountGiven of zero or less, leaves Interest unchanged.
        /// </summary>
        private void CalculateInterest()
        {
            int day = (_viewModel._headerData.FinanceDueDate - _viewModel._headerData.FinanceDate).Days; 
            if (day >= 0)
            {
                if (AmountGiven > 0)
                {
                    Interest = CalculateIntrest(amountGiven, _viewModel._headerData.InterestRate, day);
                }
            }
        }
        /// <summary>
        /// Returns amount times a twelfth of the rate, divided by 3000, times days. Example: amount
        /// 12000, rate 24, days 30 gives 12000 * 2 / 3000 * 30 = 240. Public, so other code may
        /// call it with arbitrary inputs.
        /// </summary>
        public decimal CalculateIntrest(decimal amount, decimal interestRate, int days)
        {
            decimal CalculatedIntrest = 0;
            // Zero or negative amounts yield 0 regardless of rate and days.
            if (amount>0) { 
                // Evaluated as amount * (rate / 12), then / 3000, then * days; decimal arithmetic
                // keeps the fractions, so small amounts or short periods are not truncated to
                // whole units.
                CalculatedIntrest = amount * (interestRate / 12) / 3000 * days;
            }
            return CalculatedIntrest;
        }
       
    }


    /// <summary>
    /// Same fields as the body row, but a change only notifies listeners; nothing here derives
    /// EligibleAmount, AmountGiven or Interest, so those hold whatever values are assigned.
    /// </summary>
    public class GoldFinanceAgrementsSummaryData : INotifyPropertyChanged
    {
        //Public Members

        public int RNo { get; set; }
        public decimal PaidInterest
        {
            get { return paidInterest; }
            set
            {
                paidInterest = value;
                FirePropertyChanged("PaidInterest");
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

        public string ImagePath { get => imagePath; set => imagePath = value; }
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
            get { return eligibleAmount; }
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
            get { return amount; }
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



        //Private Members
        private string date = string.Empty;
        private string item = string.Empty;
        private decimal weight = 0;
        private decimal netWeight = 0;
        private decimal currentRate = 0;
        private decimal eligiblePercentage = 0;
        private decimal eligibleAmount = 0;
        private decimal amountGiven = 0;
        private decimal balanceAmount = 0;
        private decimal amount = 0;
        private decimal interest = 0;
        private string strFinanceDate = string.Empty;
        private string strFinanceDueDate = string.Empty;
        private int select = 0;
        private string imagePath = string.Empty;
        private decimal balance = 0;
        private decimal paidInterest = 0;
        private string currentFinanceDate = string.Empty;
        private long againestTransId = 0;
        private int againestRNo = 0;

        private GoldFinanceViewModel _viewModel;
        public GoldFinanceAgrementsSummaryData(GoldFinanceViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        //property change for binding
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for a non-empty name when something is subscribed; unlike the
        /// body row, it triggers no recalculation and no footer update.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {


                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                   
                }



            }
        }
    }


}
