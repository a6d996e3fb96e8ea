/*
 * Holds a date range with yyyy-MM-dd text forms, a MenuItemId, a HirerName, and many string and
 * decimal fields for member, address, finance and payment details. Only MenuItemId, HirerName,
 * PaidAmount, FromDate, ToDate, Interest, AgreementNo, Member, TotalAmount and Payment raise
 * PropertyChanged. The other setters just store their value, so a bound view is not told when
 * those change. No value is validated or derived from another; the one side effect in
 * FireProperyChanged is replacing a null HirerName.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.FinMgmtModel
{

    public class DynamicHandLoanAgrementsReportData : INotifyPropertyChanged
    {
        #region Properties, Variables and Constructors

        #region Public Properties
        /// <summary>
        /// fromDate and toDate both default to the moment the object is created, so an untouched
        /// range covers that single instant.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        string date = string.Empty;
        string voucherNo = string.Empty;
        string branch = string.Empty;
        string agreementNo = string.Empty;
        string member = string.Empty;
        decimal age = 0;
        string father = string.Empty;
        string firmName = string.Empty;
        string address1 = string.Empty;
        string address2 = string.Empty;
        string city = string.Empty;
        string pin = string.Empty;
        string mobile = string.Empty;
        string altMobile = string.Empty;
        decimal totalAmount = 0;
        decimal interestRate = 0;
        string financeAccount = string.Empty;
        string financeDate = string.Empty;
        string financeDueDate = string.Empty;
        string executive = string.Empty;
        DateTime toDate = DateTime.Now;
        string remarks = string.Empty;
        decimal interest = 0;
        decimal payment = 0;
        decimal paidAmount = 0;
        string type = string.Empty;
        decimal interestPayment = 0;
        decimal paidInterest = 0;
        decimal amountGiven = 0;


        /// <summary>
        /// Starts as a new object so that bindings into it have something to read.
        /// FireProperyChanged replaces a later null only while a handler is attached.
        /// </summary>
        CommonMstData hirerName = new CommonMstData();

        int menuItemId = 0;

        public int MenuItemId { get { return menuItemId; } set { menuItemId = value; FireProperyChanged("MenuItemId"); } }

        public CommonMstData HirerName
        {
            get { return hirerName; }
            set
            {
                hirerName = value;
                FireProperyChanged("HirerName");
            }
        }

        /// <summary>
        /// Plain properties with no notification. Views that read them must be refreshed by other
        /// means after an assignment.
        /// </summary>
        public decimal AmountGiven { get { return amountGiven; } set { amountGiven = value; } }
        public decimal InterestPayment { get { return interestPayment; } set { interestPayment = value; } }
        public decimal PaidInterest { get { return paidInterest; } set { paidInterest = value; } }
        public string Type { get { return type; } set { type = value; } }
        public decimal PaidAmount
        {
            get { return paidAmount; }
            set
            {
                paidAmount = value; FireProperyChanged("PaidAmount");
            }
        }
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }
        /// <summary>
        /// Built from FromDate on every read. It raises nothing itself, so a binding to it alone
        /// misses changes to FromDate; ToDateAsyyyyMMdd behaves the same way.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        public decimal Interest { get { return interest; } set { interest = value; FireProperyChanged("Interest"); } }

        public string Date { get { return date; } set { date = value; } }
        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; } }
        public string Branch { get { return branch; } set { branch = value; } }
        public string AgreementNo { get { return agreementNo; } set { agreementNo = value; FireProperyChanged("AgreementNo"); } }
        public string Member { get { return member; } set { member = value; FireProperyChanged("Member"); } }
        public decimal Age { get { return age; } set { age = value; } }
        public string Father { get { return father; } set { father = value; } }
        public string FirmName { get { return firmName; } set { firmName = value; } }
        public string Address1 { get { return address1; } set { address1 = value; } }
        public string Address2 { get { return address2; } set { address2 = value; } }
        public string City { get { return city; } set { city = value; } }
        public string Pin { get { return pin; } set { pin = value; } }
        public string Mobile { get { return mobile; } set { mobile = value; } }
        public string AltMobile { get { return altMobile; } set { altMobile = value; } }
        public decimal TotalAmount { get { return totalAmount; } set { totalAmount = value; FireProperyChanged("TotalAmount"); } }
        public decimal InterestRate { get { return interestRate; } set { interestRate = value; } }
        public string FinanceAccount { get { return financeAccount; } set { financeAccount = value; } }
        public string FinanceDate { get { return financeDate; } set { financeDate = value; } }
        public string FinanceDueDate { get { return financeDueDate; } set { financeDueDate = value; } }
        public string Executive { get { return executive; } set { executive = value; } }
        public string Remarks { get { return remarks; } set { remarks = value; } }
        public decimal Payment { get { return payment; } set { payment = value; FireProperyChanged("Payment"); } }
        #endregion

        #region Constructors

        public DynamicHandLoanAgrementsReportData()
        {
        }
        #endregion

        #endregion

        #region Public Events
        /// <summary>
        /// Null until a handler subscribes. With no subscriber, FireProperyChanged does nothing at
        /// all, so a null HirerName then stays null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Property Notifying Methods
        /// <summary>
        /// The HirerName check sits outside the empty-name test but inside the subscriber test.
        /// Replacing a null value goes through the setter, which announces HirerName again and then
        /// stops because the new value is non-null.
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                if (propertyName == "HirerName")
                    if (HirerName == null)
                        HirerName = new CommonMstData();
            }
        }
        #endregion
    }
}
