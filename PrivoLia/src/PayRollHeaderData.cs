/*
 * Holds the header values of a payroll voucher entry, such as date, month, branch, employee,
 * voucher numbering and overtime timing, and raises PropertyChanged whenever any settable property
 * is assigned. Every setter goes through FirePropertyChanged. After notifying listeners, it puts
 * an empty object back in place of null for most of the master-data properties, and it derives Day
 * and Month whenever OTDate changes. The formatted string properties are read-only views computed
 * from the stored dates on each read.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class PayRollHeaderData : INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Each DateTime field starts at the local time of construction, so a new header already
        /// carries the current date in Date, Attendancefor and OTDate.
        /// </summary>
        private DateTime date = System.DateTime.Now;
        private string month = string.Empty;
        private CommonMstData branch = new CommonMstData();
        private DateTime attendancefor = System.DateTime.Now;
        private CommonMstData executive = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData department = new CommonMstData();
        private CommonMstData designation = new CommonMstData();
        private CommonMstData staffGroup = new CommonMstData();
        private string remarks = System.String.Empty;
        private int noofDays = 0;
        private string day = System.String.Empty;
        private DateTime oTDate = System.DateTime.Now;
        /// <summary>
        /// Times are kept as 24-hour text; at 14:05 local time FromHrs and ToHrs both start as
        /// "14:05".
        /// </summary>
        private string fromHrs = System.String.Format("{0:HH:mm}", DateTime.Now);
        private string toHrs = System.String.Format("{0:HH:mm}", DateTime.Now);
        /// <summary>
        /// The argument is a string, which ignores the HH:mm format item, so Duration simply starts
        /// as "00:00".
        /// </summary>
        private string duration = System.String.Format("{0:HH:mm}", "00:00");
        private decimal salPaytimes = 0M;
        private decimal amountperHr = 0M;
        private decimal total = 0M;
        private CommonMstData employee = new CommonMstData();
        private CommonMstData payStructure = new CommonMstData();
        private string lastVNo = System.String.Empty;
        private string voucherSeries = System.String.Empty;
        private int voucherNo = 0;
        private int manualVoucher = 0;
        private string voucherSeriesNo = System.String.Empty;
        private CommonMstData payLocation = new CommonMstData();
        private MstType headerMonth = new MstType();
        #endregion
        /// <summary>
        /// Starts with an empty handler, so the null check in FirePropertyChanged passes even
        /// before any listener subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #region Properties
        public DateTime Attendancefor
        {
            get { return this.attendancefor; }
            set { this.attendancefor = value; this.FirePropertyChanged("Attendancefor"); }
        }

        /// <summary>
        /// Computed from attendancefor on each read as a four-digit year, two-digit month and
        /// two-digit day joined by hyphens, with no time part. Assigning Attendancefor raises a
        /// change only under its own name, not under this one.
        /// </summary>
        public string AttendanceforAsString
        {
            get
            {
                return this.attendancefor.ToString("yyyy-MM-dd");
            }
        }

        public CommonMstData Executive
        {
            get { return this.executive; }
            set { this.executive = value; this.FirePropertyChanged("Executive"); }
        }
        public CommonMstData Department
        {
            get { return this.department; }
            set { this.department = value; this.FirePropertyChanged("Department"); }
        }

        public string Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; this.FirePropertyChanged("Remarks"); }
        }
        public int NoofDays
        {
            get { return this.noofDays; }
            set { this.noofDays = value; this.FirePropertyChanged("NoofDays"); }
        }
        public string Day
        {
            get { return this.day; }
            set { this.day = value; this.FirePropertyChanged("Day"); }
        }
        /// <summary>
        /// Assigning this also rewrites Day and Month through FirePropertyChanged, so each OTDate
        /// assignment produces three change events.
        /// </summary>
        public DateTime OTDate
        {
            get { return this.oTDate; }
            set { this.oTDate = value; this.FirePropertyChanged("OTDate"); }
        }

        /// <summary>
        /// Same hyphenated year-month-day text as AttendanceforAsString, read from oTDate each
        /// time.
        /// </summary>
        public string OTDateAsString
        {
            get
            {
                return this.oTDate.ToString("yyyy-MM-dd");
            }
        }
        public string FromHrs
        {
            get { return this.fromHrs; }
            set { this.fromHrs = value; this.FirePropertyChanged("FromHrs"); }
        }
        public string ToHrs
        {
            get { return this.toHrs; }
            set { this.toHrs = value; this.FirePropertyChanged("ToHrs"); }
        }
        public string Duration
        {
            get { return this.duration; }
            set { this.duration = value; this.FirePropertyChanged("Duration"); }
        }

        public decimal SalPaytimes
        {
            get { return this.salPaytimes; }
            set { this.salPaytimes = value; this.FirePropertyChanged("SalPaytimes"); }
        }

        public decimal AmountperHr
        {
            get { return this.amountperHr; }
            set { this.amountperHr = value; this.FirePropertyChanged("AmountperHr"); }
        }
        public decimal Total
        {
            get { return this.total; }
            set { this.total = value; this.FirePropertyChanged("Total"); }
        }

        public DateTime Date
        {
            get { return this.date; }
            set { this.date = value; this.FirePropertyChanged("Date"); }
        }
        /// <summary>
        /// Also written whenever OTDate changes. A null assignment is turned back into an empty
        /// string by FirePropertyChanged.
        /// </summary>
        public String Month
        {
            get { return this.month; }
            set { this.month = value; this.FirePropertyChanged("Month"); }
        }

        public CommonMstData Branch
        {
            get { return this.branch; }
            set { this.branch = value; this.FirePropertyChanged("Branch"); }
        }
        /// <summary>
        /// Unlike Branch and the other master-data properties, a null assigned here is kept as
        /// null, because FirePropertyChanged has no rule for this name.
        /// </summary>
        public CommonMstData Employee
        {
            get { return this.employee; }
            set { this.employee = value; this.FirePropertyChanged("Employee"); }

        }

        public CommonMstData StaffGroup
        {
            get { return this.staffGroup; }
            set { this.staffGroup = value; this.FirePropertyChanged("StaffGroup"); }
        }
        public CommonMstData Designation
        {
            get { return this.designation; }
            set { this.designation = value; this.FirePropertyChanged("Designation"); }

        }
        /// <summary>
        /// A null assigned here is likewise left as null.
        /// </summary>
        public CommonMstData PayStructure
        {
            get { return this.payStructure; }
            set { this.payStructure = value; this.FirePropertyChanged("PayStructure"); }

        }

        /// <summary>
        /// Hyphenated year-month-day text read from date each time. Assigning Date raises no event
        /// under this name.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return this.date.ToString("yyyy-MM-dd");
            }
        }
        public string LastVNo
        {
            get { return this.lastVNo; }
            set { this.lastVNo = value; this.FirePropertyChanged("LastVNo"); }

        }
        public string VoucherSeries
        {
            get { return this.voucherSeries; }
            set { this.voucherSeries = value; this.FirePropertyChanged("VoucherSeries"); }
        }
        public CommonMstData VoucherType
        {
            get { return this.voucherType; }
            set { this.voucherType = value; this.FirePropertyChanged("VoucherType"); }
        }
        public int VoucherNo
        {
            get { return this.voucherNo; }
            set { this.voucherNo = value; this.FirePropertyChanged("VoucherNo"); }
        }

        public int ManualVoucher
        {
            get { return this.manualVoucher; }
            set { this.manualVoucher = value; this.FirePropertyChanged("ManualVoucher"); }
        }
        public string VoucherSeriesNo
        {
            get { return this.voucherSeriesNo; }
            set { this.voucherSeriesNo = value; this.FirePropertyChanged("VoucherSeriesNo"); }
        }

        public CommonMstData PayLocation
        {
            get { return this.payLocation; }
            set { this.payLocation = value; this.FirePropertyChanged("PayLocation"); }
        }
        public MstType HeaderMonth
        {
            get { return this.headerMonth; }
            set { this.headerMonth = value; this.FirePropertyChanged("HeaderMonth"); }
        }
        #endregion
             

        #region Constructor
        /// <summary>
        /// All defaults come from the field initialisers above; nothing else is set here.
        /// </summary>
        public PayRollHeaderData()
        {

        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Raises PropertyChanged for the given name, then applies follow-up rules for certain
        /// names; a null or empty name does nothing. For Branch, Executive, PayLocation,
        /// Department, StaffGroup, Designation, HeaderMonth and VoucherType, a null value is
        /// replaced with a new empty object by calling the setter again. Listeners therefore
        /// receive two notifications, the first while the value is still null.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {

                if (String.IsNullOrEmpty(propertyName) == false)
                {
                    this.PropertyChanged(this,
                        new PropertyChangedEventArgs(propertyName));
                    // The substitution runs after the event, so a handler reading the property
                    // during the first notification still sees null. The nested setter call then
                    // raises a second event with the new object, and that nested call adds nothing
                    // more because the value is no longer null.
                    if (propertyName == "Branch")
                    {
                        if (this.Branch == null)
                            this.Branch = new CommonMstData();
                    }
                    else if (propertyName == "Executive")
                    {
                        if (this.Executive == null)
                            this.Executive = new CommonMstData();
                    }
     
                    else if (propertyName == "PayLocation")
                    {
                        if (this.PayLocation == null)
                            this.PayLocation = new CommonMstData();
                    }
                    else if (propertyName == "Department")
                    {
                        if (this.Department == null)
                            this.Department = new CommonMstData();
                    }
                    else if (propertyName == "StaffGroup")
                    {
                        if (this.StaffGroup == null)
                            this.StaffGroup = new CommonMstData();
                    }
                    else if (propertyName == "Designation")
                    {
                        if (this.Designation == null)
                            this.Designation = new CommonMstData();
                    }

                    else if (propertyName == "HeaderMonth")
                    {
                        if (this.HeaderMonth == null)
                            this.HeaderMonth = new MstType();
                    }

                    else if (propertyName.Equals("OTDate"))
                    {

                        // DayOfWeek.ToString yields the enum name such as "Monday", while "MMMM"
                        // gives the full month name in the current culture, so the two can differ
                        // in language. Each assignment raises its own change event, and the Month
                        // one passes through the null check below.
                        this.Day = this.OTDate.DayOfWeek.ToString();
                        this.Month = this.OTDate.ToString("MMMM");
                    }
                    else if (propertyName == "Month")
                    {
                        if (this.Month == null)
                            this.Month = string.Empty;
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (this.VoucherType == null)
                            this.VoucherType = new CommonMstData();
                    }
                }
            }
        }
        #endregion
    }
}
