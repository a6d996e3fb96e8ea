using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Row and filter holder for the bill-wise ageing report. The amounts, address and contact
    /// fields, Account, AsAtDate and Formula1 to Formula3 notify. Names, codes, bill numbers,
    /// dates, age texts and RNo store silently.
    /// </summary>
    public class BillWiseAgingData : INotifyPropertyChanged
    {
        #region Private Variables...
        private string mstGroup = string.Empty;
        /// <summary>
        /// Date, DueDate and the two age values are kept as text. No ageing is worked out in this
        /// class, and AsAtDate is the only DateTime.
        /// </summary>
        private string date = string.Empty;
        private string code = string.Empty;
        private string description = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string address3 = string.Empty;
        private string mobileNo = string.Empty;
        private string city = string.Empty;
        private string email = string.Empty;
        private string dueDate = string.Empty;
        /// <summary>
        /// Backs AsAtDate and defaults to the instant the row is built, including the time of day.
        /// </summary>
        private DateTime asAsDate = DateTime.Now;
        /// <summary>
        /// Starts as an empty instance. FirePropertyChanged swaps in another if null is assigned
        /// while a listener is attached.
        /// </summary>
        private CommonMstData account = new CommonMstData();
        private string customer = string.Empty;
        private string billNo = string.Empty;
        private string voucherType = string.Empty;
        private string refBillNo = string.Empty;
        /// <summary>
        /// Each amount has an InCC twin. The two are set independently: changing ExchangeRate
        /// recomputes neither, and nothing checks that they agree.
        /// </summary>
        private decimal billValue = 0;
        private decimal billValueInCC = 0;
        private decimal billBalance=0;
        private decimal billBalanceInCC = 0;
        private decimal balance = 0;
        private decimal balanceInCC = 0;
        private decimal exchangeRate = 0;
        private string ageBasedOnDate = string.Empty;
        private string ageBasedOnDueDate = string.Empty;
        private string vS = string.Empty;
        private string vN = string.Empty;
        private string preExecutive = string.Empty;
        private string executive = string.Empty;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private decimal billAdjValue = 0;
        private decimal billAdjValueInCC = 0;
        private string currency = string.Empty;
        private string time = string.Empty;
        private string agent = string.Empty;
        private string lrNo = string.Empty;
        private string userName = string.Empty;
        #endregion

        #region Public Property

        /// <summary>
        /// This is Used to Get or Set RNo
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// This is Used to Get or Set Formula1
        /// </summary>
        public string Formula1
        {
            get { return this.formula1; }
            set { this.formula1 = value; FirePropertyChanged("Formula1"); }
        }
        /// <summary>
        /// This is Used to Get or Set Formula2
        /// </summary>
        public string Formula2
        {
            get { return this.formula2; }
            set { this.formula2 = value; FirePropertyChanged("Formula2"); }
        }
        /// <summary>
        /// This is Used to Get or Set Formula3
        /// </summary>
        public string Formula3
        {
            get { return this.formula3; }
            set { this.formula3 = value; FirePropertyChanged("Formula3"); }
        }
        /// <summary>
        /// This is Used to Get or Set BillAdjValue
        /// </summary>
        public decimal BillAdjValue
        {
            get { return this.billAdjValue; }
            // BillAdjValue is stored as given. Nothing here subtracts it from BillValue to produce
            // BillBalance.
            set { this.billAdjValue = value; FirePropertyChanged("BillAdjValue"); }
        }
        /// <summary>
        /// This is Used to Get or Set BillAdjValueInCC
        /// </summary>
        public decimal BillAdjValueInCC
        {
            get { return this.billAdjValueInCC; }
            set { this.billAdjValueInCC = value; FirePropertyChanged("BillAdjValueInCC"); }
        }
        /// <summary>
        /// This is Used to Get or Set PreExecutive
        /// </summary>
        public string PreExecutive
        {
            get { return this.preExecutive; }
            set { this.preExecutive = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Executive
        /// </summary>
        public string Executive
        {
            get { return this.executive; }
            set { this.executive = value; }
        }
        /// <summary>
        /// This is Used to Get or Set VS
        /// </summary>
        public string VS
        {
            get { return this.vS; }
            set { this.vS = value; }
        }
        /// <summary>
        /// This is Used to Get or Set VN
        /// </summary>
        public string VN
        {
            get { return this.vN; }
            set { this.vN = value; }
        }
        /// <summary>
        /// This is Used to Get or Set ExchangeRate
        /// </summary>
        public decimal ExchangeRate
        {
            get { return this.exchangeRate; }
            // ExchangeRate defaults to 0. Nothing here divides by it, so a zero rate raises no
            // error in this class.
            set { this.exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }
        /// <summary>
        /// This is Used to Get or Set BalanceInCC
        /// </summary>
        public decimal BalanceInCC
        {
            get { return this.balanceInCC; }
            set { this.balanceInCC = value; FirePropertyChanged("BalanceInCC"); }
        }
        /// <summary>
        /// This is Used to Get or Set BillBalanceInCC
        /// </summary>
        public decimal BillBalanceInCC
        {
            get { return this.billBalanceInCC; }
            set { this.billBalanceInCC = value; FirePropertyChanged("BillBalanceInCC"); }
        }
        /// <summary>
        /// This is Used to Get or Set BillValueInCC
        /// </summary>
        public decimal BillValueInCC
        {
            get { return this.billValueInCC; }
            set { this.billValueInCC = value; FirePropertyChanged("BillValueInCC"); }
        }
        /// <summary>
        /// This is Used to Get or Set MstGroup
        /// </summary>
        public string MstGroup
        {
            get { return this.mstGroup; }
            set { this.mstGroup = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Code
        /// </summary>
        public string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Description
        /// </summary>
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Date
        /// </summary>
        public string Date
        {
            get { return this.date; }
            set { this.date = value; }
        }
        /// <summary>
        /// This is Used to Get or Set DueDate
        /// </summary>
        public string DueDate
        {
            get { return this.dueDate; }
            set { this.dueDate = value; }
        }
        /// <summary>
        /// This is Used to Get or Set AsAtDate
        /// </summary>
        public DateTime AsAtDate
        {
            get { return this.asAsDate; }
            // Nothing here checks AsAtDate against the Date and DueDate texts, since those are not
            // parsed.
            set { this.asAsDate = value; FirePropertyChanged("AsAtDate"); }
        }
        /// <summary>
        /// This is Used to Get or Set Customer
        /// </summary>
        public string Customer
        {
            get { return this.customer; }
            set { this.customer = value; }
        }
        /// <summary>
        /// This is Used to Get or Set BillNo
        /// </summary>
        public string BillNo
        {
            get { return this.billNo; }
            set { this.billNo = value; }
        }
        /// <summary>
        /// This is Used to Get or Set VoucherType
        /// </summary>
        public string VoucherType
        {
            get { return this.voucherType; }
            set { this.voucherType = value; }
        }
        /// <summary>
        /// This is Used to Get or Set RefBillNo
        /// </summary>
        public string RefBillNo
        {
            get { return this.refBillNo; }
            set { this.refBillNo = value; }
        }
        /// <summary>
        /// This is Used to Get or Set BillValue
        /// </summary>
        public decimal BillValue
        {
            get { return this.billValue; }
            set { this.billValue = value; FirePropertyChanged("BillValue"); }
        }
        /// <summary>
        /// This is Used to Get or Set BillBalance
        /// </summary>
        public decimal BillBalance
        {
            get { return this.billBalance; }
            set { this.billBalance = value; FirePropertyChanged("BillBalance"); }
        }
        /// <summary>
        /// This is Used to Get or Set Balance
        /// </summary>
        public decimal Balance
        {
            get { return this.balance; }
            // Balance and BillBalance are separate stored values. Neither is derived from the
            // other in this class.
            set { this.balance = value; FirePropertyChanged("Balance"); }
        }
        /// <summary>
        /// This is Used to Get or Set AgeBasedOnDate
        /// </summary>
        public string AgeBasedOnDate
        {
            get { return this.ageBasedOnDate; }
            set { this.ageBasedOnDate = value; }
        }
        /// <summary>
        /// This is Used to Get or Set AgeBasedOnDueDate
        /// </summary>
        public string AgeBasedOnDueDate
        {
            get { return this.ageBasedOnDueDate; }
            set { this.ageBasedOnDueDate = value; }
        }
        

        /// <summary>
        /// This is Used to Get or Set Address1
        /// </summary>
        public string Address1
        {
            get { return this.address1; }
            set { this.address1 = value; FirePropertyChanged("Address1"); }
        }
        /// <summary>
        /// This is Used to Get or Set Address2
        /// </summary>
        public string Address2
        {
            get { return this.address2; }
            set { this.address2 = value; FirePropertyChanged("Address2"); }
        }
        /// <summary>
        /// This is Used to Get or Set Address3
        /// </summary>
        public string Address3
        {
            get { return this.address3; }
            set { this.address3 = value; FirePropertyChanged("Address3"); }
        }
        /// <summary>
        /// This is Used to Get or Set City
        /// </summary>
        public string City
        {
            get { return this.city; }
            set { this.city = value; FirePropertyChanged("City"); }
        }
        /// <summary>
        /// This is Used to Get or Set MobileNo
        /// </summary>
        public string MobileNo
        {
            get { return this.mobileNo; }
            set { this.mobileNo = value; FirePropertyChanged("MobileNo"); }
        }
        /// <summary>
        /// This is Used to Get or Set Email
        /// </summary>
        public string Email
        {
            get { return this.email; }
            set { this.email = value; FirePropertyChanged("Email"); }
        }
        /// <summary>
        /// This is Used to Get or Set Account
        /// </summary>
        public CommonMstData Account
        {
            get { return this.account; }
            // Assigning null with a listener attached raises "Account" twice: first with null,
            // then with the empty instance FirePropertyChanged puts in its place.
            set { this.account = value; FirePropertyChanged("Account"); }
        }
        /// <summary>
        /// This is Used to Get or Set Currency
        /// </summary>
        public string Currency
        {
            get { return this.currency; }
            set { this.currency = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Time
        /// </summary>
        public string Time
        {
            get { return this.time; }
            set { this.time = value; }
        }
        /// <summary>
        /// This is Used to Get or Set Agent
        /// </summary>
        public string Agent
        {
            get { return this.agent; }
            set { this.agent = value; }
        }
        /// <summary>
        /// This is Used to Get or Set LRNo
        /// </summary>
        public string LRNo
        {
            get { return this.lrNo; }
            set { this.lrNo = value; }
        }
        /// <summary>
        /// This is Used to Get or Set UserName
        /// </summary>
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method called for fires property changed event.
        /// </summary>
        /// <param name="propertyName"></param>
        void FirePropertyChanged(string propertyName)
        {
            // With no subscriber the Account reset below never runs, so a null assigned before
            // binding stays stored.
            if (this.PropertyChanged != null)
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event fires before the reset, so handlers of this call still see a null
                    // Account.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Account")
                    {
                        if (this.Account == null)
                        {
                            // This goes back through the setter, which raises "Account" again. The
                            // nested call finds a non-null value, so it stops there.
                            this.Account = new CommonMstData();
                        }
                    }
                }
        }
        #endregion
    }
}
