/*
 * Holds one row of a gold finance report together with the date range the report covers, and the
 * range's start and end are the only values that notify listeners when they change. FromDate and
 * ToDate are the only members that also produce text: each has a read-only yyyy-MM-dd string
 * derived on every read. Every other member is plain storage with a default of an empty string or
 * zero. The private FireProperyChanged helper raises PropertyChanged only when something is
 * subscribed and a name is given.
 */
#region 'Using System Libraries'
using System;
using System.ComponentModel;
#endregion 'Using System Libraries'

namespace CalneRio.DynamicReportsModel
{
    public class DynamicGoldFinanceReportData : INotifyPropertyChanged
    {
        #region 'Public Properties'
        /// <summary>
        /// Starts at the moment the object is built, time of day included. FromDateAsyyyyMMdd
        /// leaves the time out.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                // Only "FromDate" is announced. FromDateAsyyyyMMdd changes too, but no separate
                // notice is raised for it.
                FireProperyChanged("FromDate");
            }
        }

        public string FromDateAsyyyyMMdd
        {
            // Gives a four-digit year, two-digit month and two-digit day joined by literal
            // hyphens. The digits come from the current culture's calendar. The value is rebuilt
            // from FromDate on every read.
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Like fromDate, this starts at construction time. So by default the range is a single day
        /// that ends now.
        /// </summary>
        private DateTime toDate = DateTime.Now;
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
            // Follows the same format rules as FromDateAsyyyyMMdd, but applied to ToDate.
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// From here to the end of the properties, the setters store values with no change
        /// notification. A bound view sees a new value only when it reads the property again. Date
        /// is text, so no date format is checked here.
        /// </summary>
        private string date = string.Empty;
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        private string branch = string.Empty;
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }

        private string agreementNo = string.Empty;
        public string AgreementNo
        {
            get { return agreementNo; }
            set { agreementNo = value; }
        }

        private string member = string.Empty;
        public string Member
        {
            get { return member; }
            set { member = value; }
        }

        /// <summary>
        /// Age is a decimal, so it can hold a fractional value.
        /// </summary>
        private decimal age = 0;
        public decimal Age
        {
            get { return age; }
            set { age = value; }
        }
        

        private string father = string.Empty;
        public string Father
        {
            get { return father; }
            set { father = value; }
        }

        private string firmName = string.Empty;
        public string FirmName
        {
            get { return firmName; }
            set { firmName = value; }
        }

        private string address1 = string.Empty;
        public string Address1
        {
            get { return address1; }
            set { address1 = value; }
        }

        private string address2 = string.Empty;
        public string Address2
        {
            get { return address2; }
            set { address2 = value; }
        }

        private string city = string.Empty;
        public string City
        {
            get { return city; }
            set { city = value; }
        }

        private string pin = string.Empty;
        public string Pin
        {
            get { return pin; }
            set { pin = value; }
        }

        private string mobile = string.Empty;
        public string Mobile
        {
            get { return mobile; }
            set { mobile = value; }
        }

        private string altMobile = string.Empty;
        public string AltMobile
        {
            get { return altMobile; }
            set { altMobile = value; }
        }

        /// <summary>
        /// TotalAmount is stored as given; nothing here adds it up from other fields.
        /// </summary>
        private decimal totalAmount = 0;
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; }
        }

        private string executive = string.Empty;
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }

        private string remarks = string.Empty;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        private string item = string.Empty;
        public string Item
        {
            get { return item; }
            set { item = value; }
        }

        private decimal interestRate = 0;
        public decimal InterestRate
        {
            get { return interestRate; }
            set { interestRate = value; }
        }

        private string financeAccount = string.Empty;
        public string FinanceAccount
        {
            get { return financeAccount; }
            set { financeAccount = value; }
        }

        private decimal weight = 0;
        public decimal Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        private decimal netWeight = 0;
        public decimal NetWeight
        {
            get { return netWeight; }
            set { netWeight = value; }
        }

        private decimal currentRate = 0;
        public decimal CurrentRate
        {
            get { return currentRate; }
            set { currentRate = value; }
        }

        private decimal eligiblePersentage = 0;
        public decimal EligiblePersentage
        {
            get { return eligiblePersentage; }
            set { eligiblePersentage = value; }
        }

        /// <summary>
        /// EligibleAmount is not computed here from NetWeight, CurrentRate or EligiblePersentage.
        /// The caller has to supply all four consistently.
        /// </summary>
        private decimal eligibleAmount = 0;
        public decimal EligibleAmount
        {
            get { return eligibleAmount; }
            set { eligibleAmount = value; }
        }

        /// <summary>
        /// FinanceDate and FinanceDueDate are free text, unlike FromDate and ToDate. Nothing here
        /// checks that the due date comes after the finance date.
        /// </summary>
        private string financeDate = string.Empty;
        public string FinanceDate
        {
            get { return financeDate; }
            set { financeDate = value; }
        }

        private string financeDueDate = string.Empty;
        public string FinanceDueDate
        {
            get { return financeDueDate; }
            set { financeDueDate = value; }
        }

        private decimal amountGiven = 0;
        public decimal AmountGiven
        {
            get { return amountGiven; }
            set { amountGiven = value; }
        }

        private decimal interest = 0;
        public decimal Interest
        {
            get { return interest; }
            set { interest = value; }
        }
        #endregion 'Public Properties'

        #region 'Constructor'
        /// <summary>
        /// There is nothing to set up here. Every starting value comes from the field initializers,
        /// which run before this body.
        /// </summary>
        public DynamicGoldFinanceReportData()
        {

        }
        #endregion 'Constructor'

        #region 'Events'
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called only by the FromDate and ToDate setters, after the new value is stored. Because
        /// of that order, a listener that reads the property gets the updated value.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no subscribers the event field is null, and the call is skipped.
            if (PropertyChanged != null)
            {
                // A null or empty name is never raised, so no listener gets a notice that all
                // properties changed.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
