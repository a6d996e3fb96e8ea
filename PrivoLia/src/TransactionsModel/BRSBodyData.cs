/*
 * Holds one ledger line (voucher, party, instrument details, debit and credit in two currencies,
 * clearing status) and notifies bound views whenever any property changes. Every setter stores its
 * value and calls FirePropertyChanged. That method raises the event, swaps a null party, branch,
 * currency or rate type for an empty object, and on a Status change recomputes totals. The
 * recomputation reads the owning view model's current and previous line collections and rewrites
 * its shared summary: uncleared sums, plus the bank balance text moved by this line's amounts. All
 * of this follow-up work runs only while something is subscribed to PropertyChanged.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia.TransactionsModel
{
    public class BRSBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Dates here are kept as text, unlike ClearDate, so no parsing or range check happens on
        /// assignment.
        /// </summary>
        private string date = string.Empty;

        private string voucherNo = string.Empty;

        /// <summary>
        /// Reference-typed fields start as empty instances so bindings never see null before data
        /// is loaded; FirePropertyChanged keeps that rule when null is assigned later.
        /// </summary>
        private PartyMstData party = new PartyMstData();

        private decimal amount = decimal.Zero;

        private decimal credit = decimal.Zero;

        private decimal debit = decimal.Zero;

        private int cleared = 0;

        /// <summary>
        /// Defaults to the moment the object is constructed, not to any value from the data.
        /// </summary>
        private DateTime clearDate = DateTime.Now;

        private string instrumentNo = string.Empty;

        private string instrumentDate = string.Empty;

        private string instrumentDetails = string.Empty;

        private string lineInfo = string.Empty;

        private int brsId = 0;

        private string status = string.Empty;

        /// <summary>
        /// Records whether this line's amounts are currently counted in the summary's bank balance,
        /// so assigning "Cleared" twice in a row adds them only once.
        /// </summary>
        private bool clearedApplied = false;

        private long againestTransId = 0;

        private int againestRNo = 0;

        private int returned = 0;

        private PartyMstData branch = new PartyMstData();

        private CommonMstData currency = new CommonMstData();

        private CommonMstData exchangeRateType = new CommonMstData();

        /// <summary>
        /// Starts at one, so an unset rate leaves amounts unchanged when multiplied.
        /// </summary>
        private decimal exchangeRate = decimal.One;

        /// <summary>
        /// Amounts in the second currency, kept alongside Credit and Debit; the bank balance in
        /// that currency is moved by these, not by a conversion of Credit and Debit.
        /// </summary>
        private decimal creditInCC = decimal.Zero;

        private decimal debitInCC = decimal.Zero;

        private string instrumentType = string.Empty;

        public decimal CreditInCC
        {
            get
            {
                return creditInCC;
            }

            set
            {
                creditInCC = value;
                FirePropertyChanged("CreditInCC");
            }
        }

        public decimal DebitInCC
        {
            get
            {
                return debitInCC;
            }

            set
            {
                debitInCC = value;
                FirePropertyChanged("DebitInCC");
            }
        }

        public CommonMstData Currency
        {
            get
            {
                return currency;
            }

            set
            {
                currency = value;
                FirePropertyChanged("Currency");
            }
        }

        public CommonMstData ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }

            set
            {
                exchangeRateType = value;
                FirePropertyChanged("ExchangeRateType");
            }
        }

        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }

            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }

        public PartyMstData Branch
        {
            get
            {
                return branch;
            }

            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public int Returned
        {
            get
            {
                return returned;
            }

            set
            {
                returned = value;
                FirePropertyChanged("Returned");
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

        /// <summary>
        /// Any assignment here, even the same value, triggers CalculateUnclearedDebitsAndCredits
        /// through FirePropertyChanged; an empty string marks the line as uncleared.
        /// </summary>
        public string Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
                FirePropertyChanged("Status");
            }
        }

        public int BrsId
        {
            get
            {
                return brsId;
            }

            set
            {
                brsId = value;
                FirePropertyChanged("BrsId");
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

        public PartyMstData Party
        {
            get
            {
                return party;
            }

            set
            {
                party = value;
                FirePropertyChanged("Party");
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

        public decimal Credit
        {
            get
            {
                return credit;
            }

            set
            {
                credit = value;
                FirePropertyChanged("Credit");
            }
        }

        public decimal Debit
        {
            get
            {
                return debit;
            }

            set
            {
                debit = value;
                FirePropertyChanged("Debit");
            }
        }

        public string InstrumentNo
        {
            get
            {
                return instrumentNo;
            }

            set
            {
                instrumentNo = value;
                FirePropertyChanged("InstrumentNo");
            }
        }

        public string InstrumentDate
        {
            get
            {
                return instrumentDate;
            }

            set
            {
                instrumentDate = value;
                FirePropertyChanged("InstrumentDate");
            }
        }

        public string InstrumentType
        {
            get
            {
                return instrumentType;
            }

            set
            {
                instrumentType = value;
                FirePropertyChanged("InstrumentType");
            }
        }

        public string InstrumentDetails
        {
            get
            {
                return instrumentDetails;
            }

            set
            {
                instrumentDetails = value;
                FirePropertyChanged("InstrumentDetails");
            }
        }

        public int Cleared
        {
            get
            {
                return cleared;
            }

            set
            {
                cleared = value;
                FirePropertyChanged("Cleared");
            }
        }

        public DateTime ClearDate
        {
            get
            {
                return clearDate;
            }

            set
            {
                clearDate = value;
                FirePropertyChanged("ClearDate");
            }
        }

        public string LineInfo
        {
            get
            {
                return lineInfo;
            }

            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        private BRSViewModel _viewModel;

        /// <summary>
        /// The view model must be non-null with its body collections and summary set, because a
        /// Status change dereferences all of them.
        /// </summary>
        public BRSBodyData(BRSViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber the method does nothing at all, so neither the null replacement
            // nor the Status recalculation happens.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Raising first and then reassigning means a null Party produces two
                    // notifications: one for null, and one from the setter re-entering here with
                    // the new empty object, which stops because the value is no longer null.
                    if (propertyName.Equals("Party"))
                    {
                        if (Party == null)
                            Party = new PartyMstData();
                    }
                    else if (propertyName.Equals("Branch"))
                    {
                        if (Branch == null)
                            Branch = new PartyMstData();
                    }
                    else if (propertyName.Equals("Currency"))
                    {
                        if (Currency == null)
                            Currency = new CommonMstData();
                    }
                    else if (propertyName.Equals("ExchangeRateType"))
                    {
                        if (ExchangeRateType == null)
                            ExchangeRateType = new CommonMstData();
                    }
                    else if (propertyName.Equals("Status"))
                    {
                        // Runs on every Status notification, so totals stay in step with the line
                        // being edited.
                        CalculateUnclearedDebitsAndCredits();
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the summary from the whole collections rather than adjusting it
        /// incrementally, except for the bank balance, which is shifted by this line only.
        /// </summary>
        private void CalculateUnclearedDebitsAndCredits()
        {
            // When both collections are empty the summary is left untouched, including the bank
            // balance.
            if (_viewModel._bodyDataSource.Count > 0 || _viewModel._previousBodyDataSource.Count > 0)
            {
                // A line counts as uncleared only when its Status is exactly the empty string;
                // "Cleared" or any other text drops it from these sums.
                _viewModel._summaryData.UnclearedDebits = _viewModel._bodyDataSource.Where(x => x.Status.Equals("")).Sum(x => x.Debit);
                _viewModel._summaryData.UnclearedDebitsInCC = _viewModel._bodyDataSource.Where(x => x.Status.Equals("")).Sum(x => x.DebitInCC);

                _viewModel._summaryData.UnclearedCredits = _viewModel._bodyDataSource.Where(x => x.Status.Equals("")).Sum(x => x.Credit);
                _viewModel._summaryData.UnclearedCreditsInCC = _viewModel._bodyDataSource.Where(x => x.Status.Equals("")).Sum(x => x.CreditInCC);


                // The previous period's totals are kept in the base currency only; no
                // second-currency figures are produced for them.
                _viewModel._summaryData.PreviousUnclearedDebits = _viewModel._previousBodyDataSource.Where(x => x.Status.Equals("")).Sum(x => x.Debit);
                _viewModel._summaryData.PreviousUnclearedCredits = _viewModel._previousBodyDataSource.Where(x => x.Status.Equals("")).Sum(x => x.Credit);

                // This line's amounts are added to the bank balance when it becomes "Cleared"
                // and taken off again when it leaves that status.
                bool isCleared = Status == "Cleared";
                // Nothing changes unless the line crosses into or out of "Cleared"; moving between
                // two other statuses leaves the balance as it is.
                if (isCleared != clearedApplied)
                {
                    // Entering "Cleared" adds the line's net amount and leaving it subtracts it,
                    // so toggling back restores the earlier balance.
                    decimal sign = isCleared ? decimal.One : decimal.MinusOne;
                    // The balance is held as text ending in " Dr" or " Cr"; the last three
                    // characters are cut off to reach the number. A plain "0.00" becomes "0",
                    // which still parses as zero.
                    string temp_bank_balance_incc = _viewModel._summaryData.BalanceAsPerBankInCC.Remove(_viewModel._summaryData.BalanceAsPerBankInCC.Length - 3, 3);

                    decimal amount_incc = decimal.Zero;

                    // If the text does not parse, the starting amount is taken as zero.
                    decimal.TryParse(temp_bank_balance_incc, out amount_incc);

                    // Example: "1500.00 Dr" with DebitInCC 200 and CreditInCC 0 becoming Cleared
                    // gives 1500 + 1 × (200 − 0) = 1700, shown as "1700.00 Dr".
                    decimal balance_as_per_bank_incc = amount_incc + sign * (debitInCC - creditInCC);

                    // Positive is debit; a negative result keeps its minus sign in the text, e.g.
                    // -250 gives "-250.00 Cr", which parses back to -250 next time.
                    if (balance_as_per_bank_incc > decimal.Zero)
                    {
                        _viewModel._summaryData.BalanceAsPerBankInCC = balance_as_per_bank_incc.ToString("0.00") + " Dr";
                    }
                    else if (balance_as_per_bank_incc != decimal.Zero)
                    {
                        _viewModel._summaryData.BalanceAsPerBankInCC = balance_as_per_bank_incc.ToString("0.00") + " Cr";
                    }
                    else
                    {
                        // Zero gets no suffix.
                        _viewModel._summaryData.BalanceAsPerBankInCC = decimal.Zero.ToString("0.00");
                    }


                    // Same steps as above for the base currency, using Debit and Credit instead of
                    // the second-currency amounts.
                    string temp_bank_balance = _viewModel._summaryData.BalanceAsPerBank.Remove(_viewModel._summaryData.BalanceAsPerBank.Length - 3, 3);

                    decimal amount = decimal.Zero;

                    decimal.TryParse(temp_bank_balance, out amount);

                    decimal balance_as_per_bank = amount + sign * (debit - credit);
                    // Only the base-currency balance is also stored as a number; the
                    // second-currency balance exists only as text.
                    _viewModel._summaryData.BalanceAsPerBankValue = balance_as_per_bank;

                    if (balance_as_per_bank > decimal.Zero)
                    {
                        _viewModel._summaryData.BalanceAsPerBank = balance_as_per_bank.ToString("0.00") + " Dr";
                    }
                    else if (balance_as_per_bank != decimal.Zero)
                    {
                        _viewModel._summaryData.BalanceAsPerBank = balance_as_per_bank.ToString("0.00") + " Cr";
                    }
                    else
                    {
                        _viewModel._summaryData.BalanceAsPerBank = decimal.Zero.ToString("0.00");
                    }

                    // Updated after both balances have been written, so the next call compares
                    // against the state both now reflect.
                    clearedApplied = isCleared;
                }
            }
        }
    }
}
