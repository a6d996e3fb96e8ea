/*
 * Holds one row of loyalty-points report data as a bindable object. Private fields start as empty
 * strings, zero or the current time, and each is exposed through a get/set property; two read-only
 * properties format the from and to dates. Every setter stores its value, and some then call
 * FireProperyChanged, which raises PropertyChanged with the property's name so a bound view can
 * refresh. The rest change silently. Nothing is computed between fields, so points, balances and
 * the various date strings stay independent values set by whatever fills the object.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// Instances carry no behaviour beyond storage and change notification. Any agreement between,
    /// say, TotalPoints, RedimPoints and BalancePoints must come from the code that sets them.
    /// </summary>
    public class LoyalityOpeningPointsReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// String fields start as string.Empty rather than null, so a new row reads as blank text.
        /// No setter checks its value, so null can still be stored later.
        /// </summary>
        string loyalityAccount = string.Empty;
        /// <summary>
        /// Numeric fields are decimal and start at zero. The type keeps point and money amounts
        /// exact in base ten; for example, 0.1 plus 0.2 is exactly 0.3, with no binary rounding.
        /// </summary>
        decimal redimValue = 0;
        string lCardNo = string.Empty;
        decimal billValue = 0;
        decimal availablePoints = 0;
        decimal bonusPoints = 0;
        decimal redimPoints = 0;
        decimal totalPoints = 0;
        decimal forSale = 0;
        decimal noofPointsForSale = 0;
        /// <summary>
        /// fromDate and toDate each read DateTime.Now separately when the object is built. Until
        /// FromDate and ToDate are assigned, both hold the creation moment including the time of
        /// day, and toDate may be a few ticks later than fromDate.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        string groupVNo = string.Empty;
        /// <summary>
        /// date is a plain string with no link to dateAsyyyyMMdd or dateAsddMMyyyy, so setting one
        /// never updates the others.
        /// </summary>
        string date = string.Empty;
        string voucherNo = string.Empty;
        string voucherType = string.Empty;
        string branch = string.Empty;
        string location = string.Empty;
        string refBillNo = string.Empty;
        string refBillDate = string.Empty;
        string party = string.Empty;
        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        decimal points = 0;
        string remarks = string.Empty;
        /// <summary>
        /// These two formatted-date strings are stored exactly as given, not derived from date or
        /// from any DateTime. A caller that needs them to agree must set all three.
        /// </summary>
        string dateAsyyyyMMdd = string.Empty;
        string dateAsddMMyyyy = string.Empty;
        string customerName=string.Empty;
        string mobileNo=string.Empty;
        string address1=string.Empty;
        string address2=string.Empty;
        string address3=string.Empty;
        string email = string.Empty;
        string cardIssRefBillNo=string.Empty;
        string cardIssUser=string.Empty;
        string cardIssDate=string.Empty;
        string cardIssTime=string.Empty;
        string cardIssBranch=string.Empty;
        string hCardNo = string.Empty;
        /// <summary>
        /// Stored as given; nothing here keeps it equal to any combination of the other point
        /// fields.
        /// </summary>
        decimal balancePoints = 0;
        string effectiveDate = string.Empty;
        decimal forSaleValue = 0;
        decimal pointsValue = 0;
        decimal minimunPoints = 0;

        /// <summary>
        /// These fields back properties whose setters raise no change event.
        /// </summary>
        string vS = string.Empty;
        string vN = string.Empty;
        string userName = string.Empty;
        string time = string.Empty;
        string note1 = string.Empty;
        string note2 = string.Empty;
        decimal maxRedimPoints = 0;
        string message = string.Empty;

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the new value equals the old one,
        /// because no comparison is made first.
        /// </summary>
        public string Message {
            get {
                return message;
            }
            set {
                message = value;
                FireProperyChanged("Message");
            }
        }
        /// <summary>
        /// Plain storage with no notification, so a bound view shows a new value only when it
        /// re-reads the property. No cap is enforced here against RedimPoints or any other field.
        /// </summary>
        public decimal MaxRedimPoints {
            get {
                return maxRedimPoints;
            }
            set {
                maxRedimPoints = value;
            }
        }
        public string VS {
            get {
                return vS;
            }
            set {
                vS = value;
            }
        }
        public string VN {
            get {
                return vN;
            }
            set {
                vN = value;
            }
        }
        public string UserName {
            get {
                return userName;
            }
            set {
                userName = value;
            }
        }

        public string Time {
            get {
                return time;
            }
            set {
                time = value;
            }
        }
        /// <summary>
        /// Note1 and Note2 are separate silent fields; nothing combines them.
        /// </summary>
        public string Note1
        {
            get
            {
                return note1;
            }
            set
            {
                note1 = value;
            }
        }
        public string Note2 {
            get {
                return note2;
            }
            set {
                note2 = value;
            }
        }
        public decimal MinimunPoints {
            get {
                return minimunPoints;
            }
            set {
                minimunPoints = value;
            }
        }
        public decimal PointsValue {
            get {
                return pointsValue;
            }
            set {
                pointsValue = value;
            }
        }
        public decimal ForSaleValue {
            get {
                return forSaleValue;
            }
            set {
                forSaleValue = value;
            }
        }
        public string EffectiveDate {
            get {
                return effectiveDate;
            }
            set {
                effectiveDate = value;
            }
        }        
        public string RefBillNo {
            get {
                return refBillNo;
            }
            set {
                refBillNo = value;
            }
        }
        public decimal BalancePoints {
            get {
                return balancePoints;
            }
            set {
                balancePoints = value;
            }
        }
        /// <summary>
        /// Unlike the CardIss properties that follow, this setter notifies listeners.
        /// </summary>
        public string HCardNo {
            get {
                return hCardNo;
            }
            set {
                hCardNo = value;
                FireProperyChanged("HCardNo");
            }
        }
        /// <summary>
        /// The CardIss properties store without raising PropertyChanged.
        /// </summary>
        public string CardIssBranch
        {
            get
            {
                return cardIssBranch;
            }
            set {
                cardIssBranch = value;
            }
        }
        public string CardIssTime
        {
            get
            {
                return cardIssTime;
            }
            set {
                cardIssTime = value;
            }
        }
        public string CardIssDate
        {
            get
            {
                return cardIssDate;
            }
            set {
                cardIssDate = value;
            }
        }
        public string CardIssUser
        {
            get
            {
                return cardIssUser;
            }
            set {
                cardIssUser = value;
            }
        }
        public string CardIssRefBillNo
        {
            get
            {
                return cardIssRefBillNo;
            }
            set {
                cardIssRefBillNo = value;
            }
        }
        public string Email
        {
            get
            {
                return email;
            }
            set {
                email = value;
            }
        }
        public string Address3 {
            get {
                return address3;
            }
            set {
                address3 = value;
            }
        }
        public string Address2 {
            get {
                return address2;
            }
            set {
                address2 = value;
            }
        }
        public string Address1 {
            get {
                return address1;
            }
            set {
                address1 = value;
            }
        }
        /// <summary>
        /// CustomerName and the address properties above store silently, while MobileNo further
        /// down notifies.
        /// </summary>
        public string CustomerName
        {
            get
            {
                return customerName;
            }
            set {
                customerName = value;
            }
        }
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set {
                remarks = value;
                FireProperyChanged("Remarks");
            }
        }
        /// <summary>
        /// Any decimal is accepted as is, negative values included; the setter neither rounds nor
        /// bounds it.
        /// </summary>
        public decimal Points
        {
            get
            {
                return points;
            }
            set {
                points = value;
                FireProperyChanged("Points");
            }
        }
        /// <summary>
        /// A silent string with no relation to FromDate, ToDate or the two formatted date strings.
        /// </summary>
        public string Date
        {
            get
            {
                return date;
            }
            set {
                date = value;
            }
        }
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set {
                voucherNo = value;
            }
        }
        public string Branch
        {
            get
            {
                return branch;
            }
            set {
                branch = value;
            }
        }
        public string Location {
            get {
                return location;
            }
            set {
                location = value;
            }
        }
        public string Party
        {
            get
            {
                return party;
            }
            set {
                party = value;
            }
        }

        /// <summary>
        /// Kept as a string, so no date parsing or validation happens on assignment.
        /// </summary>
        public string RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FireProperyChanged("RefBillDate");
            }
        }
        public string GroupVNo
        {
            get
            {
                return groupVNo;
            }
            set
            {
                groupVNo = value;
                FireProperyChanged("GroupVNo");
            }
        }

        /// <summary>
        /// Computed on each read from fromDate with the custom pattern yyyy-MM-dd, which gives a
        /// four-digit year and two-digit month and day with the time dropped; month 3, day 5 yields
        /// a string ending in -03-05. It has no setter and raises no event of its own, so a view
        /// bound only to it is not told when FromDate changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return fromDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Formats toDate on each read in the same way as FromDateAsyyyyMMdd.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return toDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Any DateTime is accepted; nothing keeps ToDate at or after FromDate.
        /// </summary>
        public DateTime ToDate {
            get {
                return this.toDate;
            }
            set {
                this.toDate = value;
                this.FireProperyChanged("ToDate");
            }
        }

        public DateTime FromDate {
            get {
                return this.fromDate;
            }
            set {
                this.fromDate = value;
                this.FireProperyChanged("FromDate");
            }
        }
        public string LoyalityAccount {
            get {
                return this.loyalityAccount;
            }
            set {
                this.loyalityAccount = value;
                this.FireProperyChanged("LoyalityAccount");
            }
        }

        /// <summary>
        /// LCardNo and HCardNo are separate fields; setting one never changes the other.
        /// </summary>
        public string LCardNo {
            get {
                return this.lCardNo;
            }
            set {
                this.lCardNo = value;
                this.FireProperyChanged("LCardNo");
            }
        }

        public decimal RedimValue {
            get {
                return this.redimValue;
            }
            set {
                this.redimValue = value;
                this.FireProperyChanged("RedimValue");
            }
        }

        /// <summary>
        /// NoofPointsForSale and ForSale are both stored values; neither is computed from the other
        /// or from BillValue.
        /// </summary>
        public decimal NoofPointsForSale {
            get {
                return this.noofPointsForSale;
            }
            set {
                this.noofPointsForSale = value;
                this.FireProperyChanged("NoofPointsForSale");
            }
        }

        public decimal ForSale {
            get {
                return this.forSale;
            }
            set {
                this.forSale = value;
                this.FireProperyChanged("ForSale");
            }
        }

        /// <summary>
        /// Not derived from BonusPoints, AvailablePoints or RedimPoints; it holds whatever was last
        /// assigned.
        /// </summary>
        public decimal TotalPoints
        {
            get {
                return this.totalPoints;
            }
            set {
                this.totalPoints = value;
                this.FireProperyChanged("TotalPoints");
            }
        }

        public decimal RedimPoints
        {
            get {
                return this.redimPoints;
            }
            set {
                this.redimPoints = value;
                this.FireProperyChanged("RedimPoints");
            }
        }

        public decimal BonusPoints
        {
            get {
                return this.bonusPoints;
            }
            set {
                this.bonusPoints = value;
                this.FireProperyChanged("BonusPoints");
            }
        }

        public decimal AvailablePoints
        {
            get {
                return this.availablePoints;
            }
            set {
                this.availablePoints = value;
                this.FireProperyChanged("AvailablePoints");
            }
        }

        public decimal BillValue
        {
            get {
                return this.billValue;
            }
            set {
                this.billValue = value;
                this.FireProperyChanged("BillValue");
            }
        }

        /// <summary>
        /// Formula1 to Formula3 are strings stored verbatim; nothing here parses or evaluates them.
        /// </summary>
        public string Formula1 {
            get {
                return this.formula1;
            }
            set {
                this.formula1 = value;
                this.FireProperyChanged("Formula1");
            }
        }

        public string Formula2 {
            get {
                return this.formula2;
            }
            set {
                this.formula2 = value;
                this.FireProperyChanged("Formula2");
            }
        }

        public string Formula3 {
            get {
                return this.formula3;
            }
            set {
                this.formula3 = value;
                this.FireProperyChanged("Formula3");
            }
        }

        public string MobileNo {
            get {
                return mobileNo;
            }
            set {
                mobileNo = value;
                FireProperyChanged("MobileNo");
            }
        }

        /// <summary>
        /// Stored text, unlike FromDateAsyyyyMMdd, which is computed from a DateTime on every read.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return dateAsyyyyMMdd;
            }
            set
            {
                dateAsyyyyMMdd = value;
                FireProperyChanged("DateAsyyyyMMdd");
            }
        }

        public string DateAsddMMyyyy
        {
            get
            {
                return dateAsddMMyyyy;
            }
            set
            {
                dateAsddMMyyyy = value;
                FireProperyChanged("DateAsddMMyyyy");
            }
        }

        #region INotifyPropertyChanged
        /// <summary>
        /// Null until a handler subscribes, which is why FireProperyChanged checks it before
        /// invoking.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The notifying setters call this with their own property name as a string literal.
        /// Renaming a property without updating that literal makes listeners hear the old name.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no subscribers the call does nothing, so setters behave the same with or
            // without a bound view.
            if (PropertyChanged != null)
            {
                // A null or empty name is dropped instead of raised. Under the PropertyChanged
                // convention, an empty name would mean that every property changed.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers run synchronously before the setter returns. An exception thrown by
                    // a handler propagates out of the setter after the field has already been
                    // stored.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
