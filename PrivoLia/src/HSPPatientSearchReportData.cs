/*
 * Holds one row of the patient search report as a bindable object. Every property is backed by a
 * private field, and most setters store the value and then raise PropertyChanged under the
 * property's own name so that a bound view can refresh. Text values start as empty strings, Height
 * and Weight as zero, and FromDate and ToDate as the local time at construction. The two
 * ...AsyyyyMMdd properties turn the date range into text. FirePropertyChanged is the one place
 * that raises the event.
 */
using System;
using System.ComponentModel;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class HSPPatientSearchReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Each setter passes its own name as a string literal. If a property is renamed without
        /// changing the literal, listeners receive a name that no longer exists and their bound
        /// values stop refreshing.
        /// </summary>
        public string IDNO { get { return iDNO; } set { iDNO = value; FirePropertyChanged("IDNO"); } }
        public string IdProof { get { return idProof; } set { idProof = value; FirePropertyChanged("IdProof"); } }

        /// <summary>
        /// Unlike the properties around them, the five Formula setters only store the value and
        /// raise no change notification. A view bound to them shows a new value only when it reads
        /// the property again.
        /// </summary>
        public string Formula1 { get { return formula1; } set { formula1 = value; } }
        public string Formula2 { get { return formula2; } set { formula2 = value; } }
        public string Formula3 { get { return formula3; } set { formula3 = value; } }
        public string Formula4 { get { return formula4; } set { formula4 = value; } }
        public string Formula5 { get { return formula5; } set { formula5 = value; } }

        public string RegId { get { return regId; } set { regId = value; FirePropertyChanged("RegId"); } }
        public string Remarks { get { return remarks; } set { remarks = value; FirePropertyChanged("Remarks"); } }
        public string MaritalStatus { get { return maritalstatus; } set { maritalstatus = value; FirePropertyChanged("MaritalStatus"); } }
        public string Occupation { get { return occupation; } set { occupation = value; FirePropertyChanged("Occupation"); } }
        public string Email { get { return email; } set { email = value; FirePropertyChanged("Email"); } }
        public string MobileNo { get { return mobileno; } set { mobileno = value; FirePropertyChanged("MobileNo"); } }
        public string PinCode { get { return pincode; } set { pincode = value; FirePropertyChanged("PinCode"); } }
        public string Country { get { return country; } set { country = value; FirePropertyChanged("Country"); } }
        public string State { get { return state; } set { state = value; FirePropertyChanged("State"); } }
        public string City { get { return city; } set { city = value; FirePropertyChanged("City"); } }
        public string Address3 { get { return address3; } set { address3 = value; FirePropertyChanged("Address3"); } }
        public string Address2 { get { return address2; } set { address2 = value; FirePropertyChanged("Address2"); } }
        public string Address1 { get { return address1; } set { address1 = value; FirePropertyChanged("Address1"); } }
        public string AttenderMobileNo { get { return attendermobileno; } set { attendermobileno = value; FirePropertyChanged("AttenderMobileNo"); } }
        public string AttenderName { get { return attendername; } set { attendername = value; FirePropertyChanged("AttenderName"); } }
        public string CaseFile { get { return casefile; } set { casefile = value; FirePropertyChanged("CaseFile"); } }
        public string Relation { get { return relation; } set { relation = value; FirePropertyChanged("Relation"); } }
        public string Nationality { get { return nationality; } set { nationality = value; FirePropertyChanged("Nationality"); } }
        public string BloodGroup { get { return bloodgroup; } set { bloodgroup = value; FirePropertyChanged("BloodGroup"); } }
        public string SonOf { get { return sonof; } set { sonof = value; FirePropertyChanged("SonOf"); } }
        /// <summary>
        /// Height and Weight are decimals with a zero default, so an unset value reads as 0 rather
        /// than empty. The other patient details, Age and DOB included, are kept as plain text with
        /// no parsing or checking.
        /// </summary>
        public decimal Height { get { return height; } set { height = value; FirePropertyChanged("Height"); } }
        public decimal Weight { get { return weight; } set { weight = value; FirePropertyChanged("Weight"); } }
        public string ContactNo { get { return contactNo; } set { contactNo = value; FirePropertyChanged("ContactNo"); } }
        public string Age { get { return age; } set { age = value; FirePropertyChanged("Age"); } }
        public string Gender { get { return gender; } set { gender = value; FirePropertyChanged("Gender"); } }
        public string DOB { get { return dob; } set { dob = value; FirePropertyChanged("DOB"); } }
        public string GroupName { get { return groupName; } set { groupName = value; FirePropertyChanged("GroupName"); } }
        public string Code { get { return code; } set { code = value; FirePropertyChanged("Code"); } }
        public string Name { get { return name; } set { name = value; FirePropertyChanged("Name"); } }
        /// <summary>
        /// FromDate and ToDate keep the time of day as well as the date; only the formatted
        /// properties below drop it.
        /// </summary>
        public DateTime FromDate { get { return fromDate; } set { fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime ToDate { get { return toDate; } set { toDate = value; FirePropertyChanged("ToDate"); } }
        /// <summary>
        /// RNo is an auto-property, so it raises no change notification.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// Computed from FromDate on each read as a four-digit year, two-digit month and two-digit
        /// day joined by hyphens, with the time dropped. It has no setter and raises no event of
        /// its own.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public string VoucherNo { get { return voucherNo; } set { voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public string Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        public string CreatedDate { get { return createdDate; } set { createdDate = value; FirePropertyChanged("CreatedDate"); } }
        public string VS { get { return vs; } set { vs = value; FirePropertyChanged("VS"); } }
        public string VN { get { return vn; } set { vn = value; FirePropertyChanged("VN"); } }

        /// <summary>
        /// Both dates default to DateTime.Now, so each new instance starts with a range that covers
        /// a single moment at creation, clock time included.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        /// <summary>
        /// String fields start empty rather than null, so a row whose source never set a value
        /// still reads as an empty string.
        /// </summary>
        string date = string.Empty;
        string createdDate = string.Empty;
        string voucherNo = string.Empty;
        string vs = string.Empty;
        string vn = string.Empty;
        string name = string.Empty;
        string code = string.Empty;
        string groupName = string.Empty;
        string dob = string.Empty;
        string gender = string.Empty;
        string age = string.Empty;
        string contactNo = string.Empty;
        decimal height = 0;
        decimal weight = 0;
        string sonof = string.Empty;
        string bloodgroup = string.Empty;
        string nationality = string.Empty;
        string relation = string.Empty;
        string casefile = string.Empty;
        string attendername = string.Empty;
        string attendermobileno = string.Empty;
        string address1 = string.Empty;
        string address2 = string.Empty;
        string address3 = string.Empty;
        string city = string.Empty;
        string state = string.Empty;
        string country = string.Empty;
        string pincode = string.Empty;
        string mobileno = string.Empty;
        string email = string.Empty;
        string occupation = string.Empty;
        string maritalstatus = string.Empty;
        string remarks = string.Empty;
        string regId = string.Empty;

        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        string formula4 = string.Empty;
        string formula5 = string.Empty;
        string iDNO = string.Empty;
        string idProof = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name. It does nothing when no handler is attached,
        /// and it skips a null or empty name, which would otherwise tell listeners that every
        /// property changed.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
