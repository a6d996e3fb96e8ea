/*
 * Holds one row of a balances report as a mutable set of properties: party identity and contact
 * fields, debit, credit and balance amounts (plain and "InCC" forms), six ageing amounts with six
 * integer companions, and column layout fields with five formula strings. Roughly half the setters
 * pass a literal property name to FireProperyChanged, which raises PropertyChanged so bound views
 * refresh. The rest, such as Customer, Party, Code, Branch, ColumnName, Display and Width, only
 * store the value. No setter compares the old and new value, so assigning an unchanged value still
 * raises the event.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    public class BalancesAllReportData : INotifyPropertyChanged
    {
        #region Private Variables
        /// <summary>
        /// Every string field starts as string.Empty, so a new row returns null from a string
        /// getter only if a caller assigns null.
        /// </summary>
        string customer = string.Empty;
        string party = string.Empty;
        string branch = string.Empty;
        string branchZone = string.Empty;
        /// <summary>
        /// Numeric fields start at zero, so an unfilled amount reads as 0 rather than being absent.
        /// </summary>
        decimal debit = 0;
        decimal debitInCC = 0;
        decimal credit = 0;
        decimal creditInCC = 0;
        string columnName = string.Empty;
        int display = 0;
        double width = 0.0;
        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string mstGroup = string.Empty;
        string code = string.Empty;
        string description = string.Empty;
        /// <summary>
        /// Set once per instance at construction to the local clock, time of day included, so rows
        /// built at different moments carry different defaults until AsAtDate is assigned.
        /// </summary>
        DateTime asAtDate = DateTime.Now;
        decimal bal = 0;
        string contraAccount = string.Empty;
        /// <summary>
        /// hage1 to hage6 are ints kept beside the decimal age1 to age6 amounts; nothing in this
        /// class links a value in one set to its partner in the other.
        /// </summary>
        int hage1 = 0;
        int hage2 = 0;
        int hage3 = 0;
        int hage4 = 0;
        int hage5 = 0;
        int hage6 = 0;
        decimal age1 = 0;
        decimal age2 = 0;
        decimal age3 = 0;
        decimal age4 = 0;
        decimal age5 = 0;
        decimal age6 = 0;
        string address1 = string.Empty;
        string address2 = string.Empty;
        string address3 = string.Empty;
        string mobileNo = string.Empty;
        string city = string.Empty;
        string email = string.Empty;
        decimal exchangeRate = 0;
        string formula4 = string.Empty;
        string formula5 = string.Empty;
        string preExecutive = string.Empty;
        string refBillNo = string.Empty;
        string cardNo = string.Empty;
        /// <summary>
        /// balance and balanceIncc are strings kept apart from the decimal bal and balInCC; no
        /// setter copies or formats one into the other, so callers must fill both.
        /// </summary>
        string balance = string.Empty;
        decimal balInCC = 0;
        string balanceIncc = string.Empty;


        #endregion

        /// <summary>
        /// Does no work; every default comes from the field initializers above.
        /// </summary>
        public BalancesAllReportData()
        {
        }

        #region Property

        /// <summary>
        /// No notification here, so a view already bound to Customer will not show a later change.
        /// </summary>
        public string Customer
        {
            get { return customer; }
            set { customer = value; }
        }
        public string CardNo
        {
            get { return cardNo; }
            set { cardNo = value; }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }
        public string PreExecutive
        {
            get { return preExecutive; }
            set { preExecutive = value; }
        }
        /// <summary>
        /// Notifying setters pass the property name as a string literal, so renaming a property
        /// without editing its literal breaks binding refresh for it.
        /// </summary>
        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; FireProperyChanged("Formula4"); }
        }
        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; FireProperyChanged("Formula5"); }
        }

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FireProperyChanged("ExchangeRate"); }
        }
        /// <summary>
        /// The string Balance and the decimal Bal are independent; setting either leaves the other
        /// unchanged.
        /// </summary>
        public string Balance
        {
            get { return balance; }
            set { balance = value; FireProperyChanged("Balance"); }
        }
        /// <summary>
        /// Backed by balanceIncc but raises "BalanceInCC"; the raised name matches the property
        /// name, which is what a binding looks up.
        /// </summary>
        public string BalanceInCC
        {
            get { return balanceIncc; }
            set { balanceIncc = value; FireProperyChanged("BalanceInCC"); }
        }
        public decimal DebitInCC
        {
            get { return debitInCC; }
            set { debitInCC = value; FireProperyChanged("DebitInCC"); }
        }
        public decimal CreditInCC
        {
            get { return creditInCC; }
            set { creditInCC = value; FireProperyChanged("CreditInCC"); }
        }
        /// <summary>
        /// HAge1 to HAge6 each raise their own name only, so a change to one header leaves the
        /// matching Age amount untouched.
        /// </summary>
        public int HAge1
        {
            get { return hage1; }
            set { hage1 = value; FireProperyChanged("HAge1"); }
        }
        public int HAge2
        {
            get { return hage2; }
            set { hage2 = value; FireProperyChanged("HAge2"); }
        }
        public int HAge3
        {
            get { return hage3; }
            set { hage3 = value; FireProperyChanged("HAge3"); }
        }
        public int HAge4
        {
            get { return hage4; }
            set { hage4 = value; FireProperyChanged("HAge4"); }
        }
        public int HAge5
        {
            get { return hage5; }
            set { hage5 = value; FireProperyChanged("HAge5"); }
        }
        public int HAge6
        {
            get { return hage6; }
            set { hage6 = value; FireProperyChanged("HAge6"); }
        }
        /// <summary>
        /// Age1 to Age6 hold decimal amounts and, like the HAge properties, notify under their own
        /// names.
        /// </summary>
        public decimal Age1
        {
            get { return age1; }
            set { age1 = value; FireProperyChanged("Age1"); }
        }
        public decimal Age2
        {
            get { return age2; }
            set { age2 = value; FireProperyChanged("Age2"); }
        }
        public decimal Age3
        {
            get { return age3; }
            set { age3 = value; FireProperyChanged("Age3"); }
        }
        public decimal Age4
        {
            get { return age4; }
            set { age4 = value; FireProperyChanged("Age4"); }
        }
        public decimal Age5
        {
            get { return age5; }
            set { age5 = value; FireProperyChanged("Age5"); }
        }
        public decimal Age6
        {
            get { return age6; }
            set { age6 = value; FireProperyChanged("Age6"); }
        }
        /// <summary>
        /// Stored without notification, unlike the amount properties around it.
        /// </summary>
        public string ContraAccount
        {
            get { return contraAccount; }
            set { contraAccount = value; }
        }
        /// <summary>
        /// Raises only "Bal"; BalanceInCC, Balance and BalInCC are not refreshed by this setter.
        /// </summary>
        public decimal Bal
        {
            get { return bal; }
            set { bal = value; FireProperyChanged("Bal"); }
        }
        public decimal BalInCC
        {
            get { return balInCC; }
            set { balInCC = value; FireProperyChanged("BalInCC"); }
        }
        /// <summary>
        /// Raises "AsAtDate" only, not "AsAtDateAsyyyyMMdd", so a view bound to the formatted
        /// string keeps the old text until it reads the property again.
        /// </summary>
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set { asAtDate = value; FireProperyChanged("AsAtDate"); }
        }
        /// <summary>
        /// Read-only and computed on each get from asAtDate as year, month and day joined by
        /// hyphens; the time of day is dropped.
        /// </summary>
        public string AsAtDateAsyyyyMMdd
        {
            get { return asAtDate.ToString("yyyy-MM-dd"); }
        }
        public string MstGroup
        {
            get { return mstGroup; }
            set { mstGroup = value; }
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
        /// <summary>
        /// Debit and Credit notify separately; no balance is computed from them here.
        /// </summary>
        public decimal Debit
        {
            get { return debit; }
            set { debit = value; FireProperyChanged("Debit"); }
        }
        public decimal Credit
        {
            get { return credit; }
            set { credit = value; FireProperyChanged("Credit"); }
        }
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }
        /// <summary>
        /// An int with no setter logic or notification; this class gives it no meaning beyond
        /// storage.
        /// </summary>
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
        /// <summary>
        /// Formula1 to Formula5 are stored as given; nothing here parses or evaluates them.
        /// </summary>
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; FireProperyChanged("Formula1"); }
        }
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; FireProperyChanged("Formula2"); }
        }
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; FireProperyChanged("Formula3"); }
        }
        /// <summary>
        /// Contact fields notify on every set, even though identity fields like Customer and Party
        /// do not.
        /// </summary>
        public string Address1
        {
            get { return address1; }
            set { address1 = value; FireProperyChanged("Address1"); }
        }
        public string Address2
        {
            get { return address2; }
            set { address2 = value; FireProperyChanged("Address2"); }
        }
        public string Address3
        {
            get { return address3; }
            set { address3 = value; FireProperyChanged("Address3"); }
        }
        public string City
        {
            get { return city; }
            set { city = value; FireProperyChanged("City"); }
        }
        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FireProperyChanged("MobileNo"); }
        }
        public string Email
        {
            get { return email; }
            set { email = value; FireProperyChanged("Email"); }
        }

        #endregion

        #region Property Change Notification
        /// <summary>
        /// Stays null until a listener subscribes, which is why FireProperyChanged checks it first.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Single path for all notifications; it only raises when someone is listening and a name
        /// is given, so with no listeners every notifying setter behaves like a plain store.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing here, so this method cannot signal that all
                // properties changed.
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            }
        }
        #endregion
    }
}
