/*
 * Holds the header of a booking delivery and reports each property change through
 * INotifyPropertyChanged. Every notifying setter stores its backing field and then calls
 * FirePropertyChanges, which raises the event and, for a few property names, follows up: null
 * account-type references are replaced with empty CommonMstData objects, PaidAmount derives
 * AmountDue and Balance, and Payment derives Balance and Refund. Derived values are written
 * through their own setters, so a single assignment can fan out into several notifications. The
 * derivations read whatever is already stored in the fields, which makes the order in which a
 * caller fills TotalValue, PaidAmount and Payment significant.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Booking header for a delivery. AmountDue, Balance and Refund are only derived inside
    /// FirePropertyChanges, so nothing is computed unless a PropertyChanged handler is attached.
    /// </summary>
    public class DeliveryHeaderData : INotifyPropertyChanged
    {
        #region Properties

        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// Read from date, but no change is raised for it when Date changes.
        /// </summary>
        public string DateAsString
        {
            // Only the year, month and day are written, so the time of day held in date never
            // appears in this string.
            get { return date.ToString("yyyy-MM-dd"); }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        public CommonMstData Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanges("Account");
            }
        }

        public string BookingNo
        {
            get { return bookingNo; }
            set
            {
                bookingNo = value;
                FirePropertyChanges("BookingNo");
            }
        }

        public long BookingTransId
        {
            get { return bookingTransId; }
            set
            {
                bookingTransId = value;
                FirePropertyChanges("BookingTransId");
            }
        }

        public decimal TotalValue
        {
            get { return totalValue; }
            set
            {
                totalValue = value;
                FirePropertyChanges("TotalValue");
            }
        }

        public decimal PaidAmount
        {
            get { return paidAmount; }
            set
            {
                paidAmount = value;
                FirePropertyChanges("PaidAmount");
            }
        }

        /// <summary>
        /// Writing AmountDue directly leaves Balance and Refund as they are, but the next Payment
        /// assignment compares against this new value.
        /// </summary>
        public decimal AmountDue
        {
            get { return amountDue; }
            set
            {
                amountDue = value;
                FirePropertyChanges("AmountDue");
            }
        }

        public decimal Payment
        {
            get { return payment; }
            set
            {
                payment = value;
                FirePropertyChanges("Payment");
            }
        }

        /// <summary>
        /// Any later PaidAmount or Payment assignment overwrites a Balance set here by a caller,
        /// while a handler is attached.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanges("Balance");
            }
        }

        public decimal Refund
        {
            get { return refund; }
            set
            {
                refund = value;
                FirePropertyChanges("Refund");
            }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }

        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }

        public CommonMstData CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanges("CashAccount");
            }
        }

        /// <summary>
        /// These three auto-properties raise no change notification.
        /// </summary>
        public string VoucherSeries { get; set; }

        public int VoucherNo { get; set; }

        public string VoucherSeriesNo { get; set; }

        public string TransactedUser {
            get { return transactedUser; }
            set {
                transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }

        public string LastVNo
        {
            get { return lastVNo; }
            set {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        public int ManualVoucher {
            get { return manualVoucher; }
            set {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }

        public string Cname
        {
            get { return cname; }
            set
            {
                cname = value;
                FirePropertyChanges("Cname");
            }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanges("MobileNo");
            }
        }

        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                FirePropertyChanges("Email");
            }
        }

        #endregion

        #region Memeber Variables

        /// <summary>
        /// Starts at the local clock time of construction, time of day included, until a caller
        /// assigns Date.
        /// </summary>
        private DateTime date = DateTime.Now;
        private CommonMstData branch;
        private CommonMstData account;
        /// <summary>
        /// The string fields start empty rather than null, so their getters return null only after
        /// a caller assigns null to them.
        /// </summary>
        private string bookingNo = String.Empty;
        private long bookingTransId = 0;
        private decimal totalValue = 0.0M;
        private decimal paidAmount = 0.0M;
        private decimal amountDue = 0.0M;
        private decimal payment = 0.0M;
        private decimal balance = 0.0M;
        private decimal refund = 0.0M;
        private string remarks = String.Empty;
        private string transactedUser = String.Empty;
        private string lastVNo = String.Empty;
        private int manualVoucher = 0;
        private string cname = String.Empty;
        private string mobileNo = String.Empty;
        private string email = String.Empty;
        private CommonMstData contraAccount;
        private CommonMstData cashAccount;

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// No handler can be attached yet, so setting ContraAccount through its property raises
        /// nothing here. CashAccount is left null.
        /// </summary>
        public DeliveryHeaderData()
        {
            // Branch and Account are set through the fields; if either is later set to null while
            // no handler is attached, it stays null, because the reset only runs inside
            // FirePropertyChanges.
            branch = new CommonMstData();
            account = new CommonMstData();
            this.ContraAccount = new CommonMstData();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!(String.IsNullOrEmpty(propertyName)))
                {
                    // Handlers run synchronously here, before any derived field is updated, so a
                    // handler reacting to PaidAmount still reads the previous AmountDue and
                    // Balance; their new values arrive as separate AmountDue and Balance
                    // notifications afterwards.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Each null reset runs after the null has already been announced. Branch,
                    // ContraAccount and CashAccount are reset through their setters, so a second
                    // notification follows. Account is reset through the field and gets none.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            // The nested Branch setter re-enters FirePropertyChanges, finds Branch
                            // no longer null and stops there, so the recursion goes only one level
                            // deep; ContraAccount and CashAccount below behave the same way.
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Account")
                    {
                        if (Account == null)
                        {
                            account = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        if (this.ContraAccount == null)
                        {
                            this.ContraAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CashAccount")
                    {
                        if (this.CashAccount == null)
                        {
                            this.CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PaidAmount"))
                    {
                        // Uses the current totalValue, so set TotalValue before PaidAmount;
                        // changing TotalValue alone updates neither value. Payment and Refund are
                        // not re-evaluated here. E.g. TotalValue 1000 and PaidAmount 400 give
                        // AmountDue 600 and Balance 600.
                        AmountDue = totalValue - paidAmount;
                        // No clamping is applied: with TotalValue 500 and PaidAmount 600, both
                        // AmountDue and Balance become -100. The AmountDue and Balance
                        // notifications have no branch of their own, so the chain ends after them.
                        Balance = totalValue - paidAmount;
                    }
                    else if (propertyName.Equals("Payment"))
                    {
                        // Compared with the AmountDue already derived, so set PaidAmount before
                        // Payment. With AmountDue 600, Payment 700 gives Balance 0 and Refund 100;
                        // Payment 250 gives Balance 350 and Refund 0.
                        if (payment > this.amountDue)
                        {
                            // This branch also handles a negative AmountDue: with AmountDue -100
                            // and Payment 0, Balance becomes 0 and Refund 100, because 0 is
                            // greater than -100.
                            this.Balance = 0;
                            this.Refund = payment - amountDue;
                        }
                        else if (payment <= this.amountDue)
                        {
                            // A Payment exactly equal to AmountDue lands here, so with AmountDue
                            // 600 and Payment 600 both Balance and Refund become 0.
                            this.Balance = amountDue - payment;
                            this.Refund = 0;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
