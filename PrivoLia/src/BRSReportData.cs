/*
 * Holds the filters, rows and totals of a bank reconciliation report as one bindable object. It
 * implements INotifyPropertyChanged. Each property keeps its value in its own backing field, and
 * most setters pass through FirePropertyChanged so a bound view can refresh. That helper also puts
 * a fresh PartyMstData back when Branch or BankAccount is set to null while a listener is
 * attached. The AsyyyyMMdd properties are read-only text built from the date fields. The
 * currency-converted and audit fields are plain storage that nothing in this class computes or
 * links to Debit, Credit or ExchangeRate.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
using System.Dynamic;
using System.Linq.Expressions;

namespace PrivoLia
{
    /// <summary>
    /// The same type serves three roles: report parameters (date range, as-at date, branch, bank
    /// account), line values (voucher, instrument, debit, credit, clear date) and summary figures
    /// (balances and uncleared totals).
    /// </summary>
    public class BRSReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Each of the three dates is read from DateTime.Now on its own when the object is built,
        /// so they hold local time and can differ by a few ticks.
        /// </summary>
        private DateTime fromDate = DateTime.Now;

        private DateTime toDate = DateTime.Now;

        private DateTime asAtDate = DateTime.Now;

        /// <summary>
        /// Both start as new instances rather than null, so bindings to their members have an
        /// object to read before anything is assigned.
        /// </summary>
        private PartyMstData branch = new PartyMstData();

        private PartyMstData bankAccount = new PartyMstData();

        private string date = string.Empty;

        private string vs = string.Empty;

        private string vn = string.Empty;

        private string voucherNo = string.Empty;

        /// <summary>
        /// Amounts default to zero; no sign, range or rounding rule is enforced, so any decimal is
        /// stored as given.
        /// </summary>
        private decimal credit = 0;
        private decimal debit = 0;

        private string clearDate = string.Empty;

        private string instrumentNo = string.Empty;

        private string instrumentDate = string.Empty;

        private string instrumentDetails = string.Empty;

        private string status = string.Empty;

        private string party = string.Empty;

        /// <summary>
        /// These are ints with no range check: cleared starts at 0 and isChecked at 1, and any int
        /// value is accepted.
        /// </summary>
        private int cleared = 0;

        /// <summary>
        /// Balance figures are kept as preformatted text, not decimals, so no arithmetic is done on
        /// them here.
        /// </summary>
        private string balanceAsPerBooks = string.Empty;

        private decimal unclearedDebits = 0;
        private decimal unclearedCredits = 0;

        private string balanceAsPerBank = string.Empty;

        private int isChecked = 1;

        private string currency = string.Empty;

        private string exchangeRateType = string.Empty;

        /// <summary>
        /// Defaults to zero; nothing in this class multiplies by it, and the CC amounts are set
        /// separately rather than derived from it.
        /// </summary>
        private decimal exchangeRate = 0;

        private string account = string.Empty;

        private string branchName = string.Empty;
        private string userName = string.Empty;
        private string time = string.Empty;

        private decimal creditInCC = 0;
        private decimal debitInCC = 0;
        private string instrumentType = string.Empty;
        private string balance = string.Empty;
        private string balanceInCC = string.Empty;
        /// <summary>
        /// Stores and returns the text exactly as assigned, then raises a notification named
        /// Balance.
        /// </summary>
        public string Balance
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
        public string BalanceInCC
        {
            get
            {
                return balanceInCC;
            }
            set
            {
                balanceInCC = value;
                FirePropertyChanged("BalanceInCC");
            }
        }
        /// <summary>
        /// Raises a notification only after the field is updated, so a handler that reads Cleared
        /// sees the new value.
        /// </summary>
        public int Cleared { get { return cleared; } set { cleared = value; FirePropertyChanged("Cleared"); } }

        public int IsChecked { get { return isChecked; } set { isChecked = value; FirePropertyChanged("IsChecked"); } }

        public DateTime AsAtDate
        {
            get
            {
                return asAtDate;
            }

            set
            {
                asAtDate = value;
                FirePropertyChanged("AsAtDate");
            }
        }

        /// <summary>
        /// Computed on every read from asAtDate with no setter. Changing AsAtDate raises only
        /// AsAtDate, so a view bound to this string is not told to refresh. No format provider is
        /// passed, so the current culture's calendar supplies the year.
        /// </summary>
        public string AsAtDateAsyyyyMMdd
        {
            get
            {
                return asAtDate.ToString("yyyy-MM-dd");
            }
        }

        public string Party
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

        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }

            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }

        /// <summary>
        /// Reads through the FromDate property instead of the field. As with the as-at string, a
        /// change to FromDate fires only the FromDate notification.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return this.FromDate.ToString("yyyy-MM-dd");
            }
        }

        public DateTime ToDate
        {
            get
            {
                return toDate;
            }

            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }

        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// A null assigned here is stored, then replaced inside FirePropertyChanged when a listener
        /// is attached. Without a listener, the null stays.
        /// </summary>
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

        public PartyMstData BankAccount
        {
            get
            {
                return bankAccount;
            }

            set
            {
                bankAccount = value;
                FirePropertyChanged("BankAccount");
            }
        }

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

        /// <summary>
        /// This setter raises no change notification, so a bound view does not update when VS is
        /// assigned later. VN below behaves the same way.
        /// </summary>
        public string VS
        {
            get
            {
                return vs;
            }

            set
            {
                vs = value;
            }
        }

        public string VN
        {
            get
            {
                return vn;
            }

            set
            {
                vn = value;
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

        public string ClearDate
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

        public string BalanceAsPerBooks
        {
            get
            {
                return balanceAsPerBooks;
            }

            set
            {
                balanceAsPerBooks = value;
                FirePropertyChanged("BalanceAsPerBooks");
            }
        }

        public decimal UnclearedDebits
        {
            get
            {
                return unclearedDebits;
            }

            set
            {
                unclearedDebits = value;
                FirePropertyChanged("UnclearedDebits");
            }
        }

        public decimal UnclearedCredits
        {
            get
            {
                return unclearedCredits;
            }

            set
            {
                unclearedCredits = value;
                FirePropertyChanged("UnclearedCredits");
            }
        }

        public string BalanceAsPerBank
        {
            get
            {
                return balanceAsPerBank;
            }

            set
            {
                balanceAsPerBank = value;
                FirePropertyChanged("BalanceAsPerBank");
            }
        }

        /// <summary>
        /// This setter, and those of ExchangeRateType, ExchangeRate, BranchName, Account,
        /// DebitInCC, CreditInCC, Time, UserName and InstrumentType, store the value without
        /// notifying. These values must be in place before a view reads them.
        /// </summary>
        public string Currency
        {
            get
            {
                return currency;
            }

            set
            {
                currency = value;
            }
        }

        public string ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }

            set
            {
                exchangeRateType = value;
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
            }
        }

        public string BranchName
        {
            get
            {
                return branchName;
            }

            set
            {
                branchName = value;
            }
        }

        public string Account
        {
            get
            {
                return account;
            }

            set
            {
                account = value;
            }
        }

        /// <summary>
        /// Kept apart from Debit; setting Debit or ExchangeRate leaves this value unchanged.
        /// </summary>
        public decimal DebitInCC
        {
            get
            {
                return debitInCC;
            }

            set
            {
                debitInCC = value;
            }
        }

        public decimal CreditInCC
        {
            get
            {
                return creditInCC;
            }

            set
            {
                creditInCC = value;
            }
        }

        public string Time
        {
            get
            {
                return time;
            }

            set
            {
                time = value;
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }

            set
            {
                userName = value;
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
            }
        }

        /// <summary>
        /// Raised by FirePropertyChanged with the property name as a literal string, so renaming a
        /// property means updating its matching string too.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every notifying setter calls this after writing its field. Besides raising the event, it
        /// also fills in a null Branch or BankAccount.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscriber nothing happens at all, including the null replacement below.
            if (PropertyChanged != null)
            {
                if (!(string.IsNullOrEmpty(propertyName)))
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                // Trace: with a listener attached, setting Branch to null raises Branch once with
                // null. This check then assigns a new PartyMstData through the setter, which
                // raises Branch a second time. On that inner call Branch is no longer null, so the
                // chain stops after two events. BankAccount follows the same path.
                if (propertyName == "Branch")
                {
                    if (Branch == null)
                    {
                        Branch = new PartyMstData();
                    }
                }
                else if (propertyName == "BankAccount")
                {
                    if (BankAccount == null)
                    {
                        BankAccount = new PartyMstData();
                    }
                }
            }
        }

    }

}
