/*
 * Holds one record of a receivable balances report as a bindable object: party, branch and contact
 * details, a balance and its CC counterpart, an exchange rate, three formula strings, and column
 * settings (name, display flag, width). Several setters call FirePropertyChanged so bound views
 * refresh, while others only store the value and stay silent. Nothing in the class computes one
 * value from another; every value comes from whoever fills the object.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
   public class ReceivableBalancesReportData : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Set from the local clock when the instance is built, so it carries the time of day as
        /// well as the date; an object created at 14:30 holds 14:30 until AsAtDate is assigned.
        /// </summary>
        DateTime asAtDate  = DateTime.Now;
        /// <summary>
        /// The setter raises no change notification, so a view already bound to PreExecutive will
        /// not show a later assignment.
        /// </summary>
        public string PreExecutive
        {
            get { return preExecutive; }
            set { preExecutive = value; }
        }
        /// <summary>
        /// Changing the rate does not recalculate BalanceInCC or Balance; callers must set those
        /// themselves.
        /// </summary>
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set
            {
                asAtDate = value;
                FirePropertyChanged("AsAtDate");
            }
        }
        /// <summary>
        /// String fields start as empty strings and numeric fields as zero, so a record that is
        /// never filled reads as blank text and 0 rather than null.
        /// </summary>
        string party = string.Empty;
        string branch = string.Empty;
        string branchZone = string.Empty;
        decimal balance = 0;
        decimal balanceInCC = 0;
        string columnName = string.Empty;
        int display = 0;
        double width = 0;
        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string mstGroup = string.Empty;
        string code = string.Empty;
        string description = string.Empty;
        string address1 = string.Empty;
        string address2 = string.Empty;
        string address3 = string.Empty;
        string mobileNo = string.Empty;
        string city = string.Empty;
        string email = string.Empty;
        decimal exchangeRate = 0;
        string preExecutive = string.Empty;
        /// <summary>
        /// MstGroup, Code and Description store values silently, without notifying listeners.
        /// </summary>
        public string MstGroup
        {
            get { return mstGroup; }
            set { mstGroup = value; }
        }
        /// <summary>
        /// Stored on its own rather than derived from Balance and ExchangeRate, so the two amounts
        /// can disagree if only one is assigned.
        /// </summary>
        public decimal BalanceInCC
        {
            get { return balanceInCC; }
            set
            {
                balanceInCC = value;
                FirePropertyChanged("BalanceInCC");
            }
        }
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        #endregion
        #region Properties
        /// <summary>
        /// These column settings use plain setters, so changing them after binding does not refresh
        /// a bound view.
        /// </summary>
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }
        public int Display
        {
            get { return display; }
            set { display = value; }
        }
        public double Width
        {
            get { return width; }
            set { width = value; }
        }
        #endregion
        #region Head Data
        /// <summary>
        /// Branch, BranchZone and Party do not raise notifications, unlike Balance and the contact
        /// fields below.
        /// </summary>
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        public string BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; }
        }
        public string Party
        {
            get { return party; }
            set { party = value; }
        }
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                // The name passed must match the property name exactly, or listeners watching
                // Balance will never see the change.
                FirePropertyChanged("Balance");
            }
        }
        public string Formula1
        {
            get { return formula1; }
            set
            {
                formula1 = value;
                FirePropertyChanged("Formula1");
            }
        }
        public string Formula2
        {
            get { return formula2; }
            set
            {
                formula2 = value;
                FirePropertyChanged("Formula2");
            }
        }
        public string Formula3
        {
            get { return formula3; }
            set
            {
                formula3 = value;
                FirePropertyChanged("Formula3");
            }
        }
        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }
        public string Address2
        {
            get { return address2; }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }
        public string Address3
        {
            get { return address3; }
            set
            {
                address3 = value;
                FirePropertyChanged("Address3");
            }
        }

        public string City
        {
            get { return city; }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }
        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }
        #endregion
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Each notifying setter routes through this method: it returns at once when no handler is
        /// attached and skips the event for a null or empty name.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;
            if(!string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
