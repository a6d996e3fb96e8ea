/*
 * Holds the filter values and one row's fields for a hospital-management report as plain mutable
 * properties. The filter side is a from/to date range, voucher, branch, status and menu-item id.
 * The row side covers appointment, patient, doctor and contact details. String fields start as
 * empty strings rather than null, and the two dates start at the moment of construction. Property
 * setters store values directly, while a separate private helper raises PropertyChanged for a
 * named property.
 */
using System.ComponentModel;

using System;

namespace PrivoLia
{
    public class HospitalMgmtBaseReportData : INotifyPropertyChanged
    {

        private string date = string.Empty;
        /// <summary>
        /// Both range ends are set to DateTime.Now when the object is constructed, so an untouched
        /// range starts and ends at that moment, time of day included; nothing here keeps FromDate
        /// at or before ToDate.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        private string transactionStatus = string.Empty;
        private string vS = string.Empty;
        private string vN = string.Empty;
        /// <summary>
        /// Zero is the starting value until a caller assigns a menu item id.
        /// </summary>
        private int menuItemId = 0;
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; }
        }
        
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; }
        }
        
        /// <summary>
        /// This auto-property starts at 0 and, unlike the fields above, has no explicit backing
        /// field.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Formats with a four-digit year and zero-padded two-digit month and day, joined by
        /// literal hyphens; the time of day is dropped, so every moment on one day yields the same
        /// string.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Uses the same format as FromDateAsyyyyMMdd, so the two strings line up for a date-only
        /// range.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }
        
        public int MenuItemId
        {
            get { return menuItemId ; }
            set { menuItemId = value; }
        }
        
        public string VN
        {
            get { return vN; }
            set { vN = value; }
        }

        public string VS
        {
            get { return vS; }
            set { vS = value; }
        }
        
        /// <summary>
        /// This is a free-form string kept apart from FromDate and ToDate; setting one does not
        /// change the others.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }

        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }

        public string TransactionStatus
        {
            get { return transactionStatus; }
            set { transactionStatus = value; }
        }

        /// <summary>
        /// The five Formula properties are independent strings that start empty and are stored
        /// exactly as assigned.
        /// </summary>
        private string formula1 = string.Empty;

        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; }
        }

        private string formula2 = string.Empty;

        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; }
        }

        private string formula3 = string.Empty;

        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; }
        }
        private string formula4 = string.Empty;

        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; }
        }
        private string formula5 = string.Empty;

        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; }
        }
        /// <summary>
        /// The appointment date and time are kept as strings, not DateTime, so no parsing or format
        /// check happens on assignment.
        /// </summary>
        private string appointmentDate = string.Empty;

        public string AppointmentDate
        {
            get { return appointmentDate; }
            set { appointmentDate = value; }
        }
        private string appointmentNo = string.Empty;

        public string AppointmentNo
        {
            get { return appointmentNo; }
            set { appointmentNo = value; }
        }
        private string patientName = string.Empty;

        public string PatientName
        {
            get { return patientName; }
            set { patientName = value; }
        }
        private string doctorName = string.Empty;

        public string DoctorName
        {
            get { return doctorName; }
            set { doctorName = value; }
        }
        private string specialization = string.Empty;

        public string Specialization
        {
            get { return specialization; }
            set { specialization = value; }
        }
        private string appointmentTime = string.Empty;

        public string AppointmentTime
        {
            get { return appointmentTime; }
            set { appointmentTime = value; }
        }
        private string officeNo = string.Empty;

        public string OfficeNo
        {
            get { return officeNo; }
            set { officeNo = value; }
        }
        private string residenceNo = string.Empty;

        public string ResidenceNo
        {
            get { return residenceNo; }
            set { residenceNo = value; }
        }
        private string mobileNo = string.Empty;

        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; }
        }
        
        private string registrationNo = string.Empty;
        private string priceList = string.Empty;
        private string gender = string.Empty;
        private string age = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string referedBy = string.Empty;
        /// <summary>
        /// Subscribers attach here; the event is raised only through FireProperyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Private by default, so only code inside this class can raise the event. A notification
        /// goes out only when at least one handler is attached and the name is neither null nor
        /// empty. An empty name therefore never reaches subscribers as an "all properties changed"
        /// signal.
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Passes this instance as the sender, with the given name in the event
                    // arguments.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
