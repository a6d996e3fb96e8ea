// https://msdn.microsoft.com/en-us/library/system.componentmodel.inotifypropertychanged(v=vs.110).aspx

using System;
using System.ComponentModel;
using BrivaVio;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// Holds the values of one accounting shift record for data binding: user, date, shift, branch,
    /// cash and contra accounts, currency, in and out times, opening cash, closing cash, card and
    /// coupon totals, and a transaction id. Every settable property stores its value and then calls
    /// FirePropertyChanged with its own name, which raises PropertyChanged. For the six
    /// CommonMstData properties, that method also replaces a null value with a new empty
    /// CommonMstData by setting the property again, so after any set they read back non-null. The
    /// two date string properties are computed from Date on each read.
    /// </summary>
    public class AccountingShiftSystemData : INotifyPropertyChanged
    {
        #region "Private"
        
        /// <summary>
        /// Every CommonMstData field starts as an empty instance, so readers get a non-null object
        /// before any set.
        /// </summary>
        private CommonMstData user = new CommonMstData();

        /// <summary>
        /// Date is taken from the local clock when the object is created, and so are the two time
        /// strings below.
        /// </summary>
        private DateTime date = DateTime.Now;

        /// <summary>
        /// The four amounts start at zero, and their setters accept any decimal, negative included,
        /// without a check.
        /// </summary>
        private decimal openingCash           = decimal.Zero;
        private decimal closingCash           = decimal.Zero;
        private decimal closingCard           = decimal.Zero;
        private decimal closingCoupons        = decimal.Zero;

        private CommonMstData shift = new CommonMstData();
        /// <summary>
        /// Stays at the default 0 until ShiftInTransId is set.
        /// </summary>
        private long shiftInTransId;

        private CommonMstData branch = new CommonMstData();
        private CommonMstData cashAccount = new CommonMstData();
        /// <summary>
        /// The HH pattern gives a 24-hour clock with two digits per part, so nine seconds past a
        /// quarter past two in the afternoon reads 14:15:09. Both times start as the creation time
        /// and are free text once set.
        /// </summary>
        private string shiftInTime    = string.Format("{0:HH:mm:ss}", DateTime.Now);
        private string shiftOutTime   = string.Format("{0:HH:mm:ss}", DateTime.Now);
        private CommonMstData contraAccount = new CommonMstData();
        private CommonMstData currency = new CommonMstData();

        #endregion "Private"

        #region "Public"

        /// <summary>
        /// A null assigned here is swapped for a new CommonMstData inside FirePropertyChanged, the
        /// same as for ContraAccount, CashAccount, Branch, Shift and User.
        /// </summary>
        public CommonMstData Currency
        {
            get
            {
                return this.currency;
            }
            set
            {
                this.currency = value;
                this.FirePropertyChanged("Currency");
            }
        }

        public CommonMstData ContraAccount
        {
            get
            {
                return this.contraAccount;
            }
            set
            {
                this.contraAccount = value;
                this.FirePropertyChanged("ContraAccount");
            }
        }

        public string ShiftOutTime
        {
            get
            {
                return this.shiftOutTime;
            }
            set
            {
                this.shiftOutTime = value;
                this.FirePropertyChanged("ShiftOutTime");
            }
        }

        public string ShiftInTime
        {
            get
            {
                return this.shiftInTime;
            }
            set
            {
                this.shiftInTime = value;
                this.FirePropertyChanged("ShiftInTime");
            }
        }

        public CommonMstData CashAccount
        {
            get
            {
                return this.cashAccount;
            }
            set
            {
                this.cashAccount = value;
                this.FirePropertyChanged("CashAccount");
            }
        }
        
        public CommonMstData Branch
        {
            get
            {
                return this.branch;
            }
            set
            {
                this.branch = value;
                this.FirePropertyChanged("Branch");
            }
        }
        
        public CommonMstData Shift
        {
            get
            {
                return this.shift;
            }
            set
            {
                this.shift = value;
                this.FirePropertyChanged("Shift");
            }
        }

        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                this.FirePropertyChanged("Date");
            }
        }

        /// <summary>
        /// Read-only view of Date with no field of its own. Setting Date raises a change only for
        /// "Date", so bound listeners are not told this string changed.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Same source as DateAsyyyyMMdd with the day first and the year last, and it also has no
        /// change notification of its own.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return this.date.ToString("dd-MM-yyyy");
            }
        }
        
        public CommonMstData User
        {
            get
            {
                return this.user;
            }
            set
            {
                this.user = value;
                this.FirePropertyChanged("User");
            }
        }

        /// <summary>
        /// The setters do not compare old and new values, so assigning an unchanged amount still
        /// raises a notification.
        /// </summary>
        public decimal OpeningCash
        {
            get
            {
                return this.openingCash;
            }
            set
            {
                this.openingCash = value;
                this.FirePropertyChanged("OpeningCash");
            }
        }

        public decimal ClosingCash
        {
            get
            {
                return this.closingCash;
            }
            set
            {
                this.closingCash = value;
                this.FirePropertyChanged("ClosingCash");
            }
        }

        public decimal ClosingCard
        {
            get
            {
                return this.closingCard;
            }
            set
            {
                this.closingCard = value;
                this.FirePropertyChanged("ClosingCard");
            }
        }

        public decimal ClosingCoupons
        {
            get
            {
                return this.closingCoupons;
            }
            set
            {
                this.closingCoupons = value;
                this.FirePropertyChanged("ClosingCoupons");
            }
        }

        /// <summary>
        /// A plain value property, so FirePropertyChanged applies no null fallback here and only
        /// raises the event.
        /// </summary>
        public long ShiftInTransId
        {
            get
            {
                return this.shiftInTransId;
            }
            set
            {
                this.shiftInTransId = value;
                this.FirePropertyChanged("ShiftInTransId");
            }
        }

        #endregion "Public"

        #region "Events"

        /// <summary>
        /// The empty delegate means the event always has at least one handler, so raising it works
        /// with no subscribers attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        private void FirePropertyChanged(string propertyName)
        {
            // Raise the PropertyChanged event, passing the name of the property whose value has changed.
            if (this.PropertyChanged != null)
            {
                // A null or empty name raises nothing and triggers no fallback.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the null fallback below runs, so on a null
                    // assignment they first see the property as null.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The fallback re-enters this method through the property setter. Setting User
                    // to null stores null and raises "User". It then sets User to a new
                    // CommonMstData, which raises "User" a second time with a non-null value and
                    // stops, because the null check now fails.
                    if (propertyName == "User")
                    {
                        if (this.User == null)
                        {
                            this.User = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Shift")
                    {
                        if (this.Shift == null)
                        {
                            this.Shift = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                        {
                            this.Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (this.CashAccount == null)
                        {
                            this.CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (this.ContraAccount == null)
                        {
                            this.ContraAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Currency")
                    {
                        if (this.Currency == null)
                        {
                            // Currency follows the same pattern. Names not matched here, such as
                            // Date or the amounts, get only the single notification.
                            this.Currency = new CommonMstData();
                        }
                    }
                    
                }
            }
        }

        #endregion "Events"
    }
}
