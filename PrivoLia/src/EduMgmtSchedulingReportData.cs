/*
 * Holds the values for one row or one filter set of the timetable and exam-schedule reports as a
 * bindable object. Each property reads and writes its own private field. Some setters pass the
 * property name to a private helper, which raises PropertyChanged so bound views refresh; the
 * other setters store the value without telling anyone. Every field starts with a non-null default
 * (empty string, zero, the current time or a fresh CommonMstData), so a report that reads a value
 * nobody set gets empty text rather than null. When a listener is attached, the helper also swaps
 * a null StudentClass, StudentSection or Teacher for a new CommonMstData.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// The class implements INotifyPropertyChanged so data binding can follow it. Only setters that
    /// call FirePropertyChanged show up in the UI without a rebind.
    /// </summary>
    public class EduMgmtSchedulingReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both range ends default to the moment the instance is built, time of day included. The
        /// yyyy-MM-dd properties below drop that time part.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private string stdClass = string.Empty;
        private string section = string.Empty;
        /// <summary>
        /// Each CommonMstData field gets its own new instance, so bindings that reach into
        /// StudentClass, StudentSection or Teacher find an object even before a value is assigned.
        /// </summary>
        private CommonMstData studentClass = new CommonMstData();
        private CommonMstData studentSection = new CommonMstData();
        private CommonMstData teacher = new CommonMstData();
        private string weekDays = string.Empty;
        /// <summary>
        /// There is one text slot for each timetable period, 1 to 15, and each starts empty.
        /// Nothing in this class limits what text a slot may hold.
        /// </summary>
        private string period1 = string.Empty;
        private string period2 = string.Empty;
        private string period3 = string.Empty;
        private string period4 = string.Empty;
        private string period5 = string.Empty;
        private string period6 = string.Empty;
        private string period7 = string.Empty;
        private string period8 = string.Empty;
        private string period9 = string.Empty;
        private string period10 = string.Empty;
        private string period11 = string.Empty;
        private string period12 = string.Empty;
        private string period13 = string.Empty;
        private string period14 = string.Empty;
        private string period15 = string.Empty;
        private string date = string.Empty;
        private string branch = string.Empty;
        private string voucherNo = string.Empty;
        private string academicYear = string.Empty;
        private string gradeStructure = string.Empty;
        private string effectiveDate = string.Empty;
        private string executive = string.Empty;
        private string grade = string.Empty;
        /// <summary>
        /// The aggregate-mark bounds are decimals and start at 0. They are stored exactly as given.
        /// </summary>
        private decimal fromAggregateMarks = 0;
        private decimal toAggregateMarks = 0;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string lineInfo = string.Empty;
        private string remarks = string.Empty;
        private string exams = string.Empty;
        private string subject = string.Empty;
        private string examType = string.Empty;
        /// <summary>
        /// Exam mark limits are ints that default to 0. Negative values are accepted.
        /// </summary>
        private int maxMarks = 0;
        private int minMarks = 0;
        private int maxGraceMarks = 0;
        private string voucherType = string.Empty;
        private string examDate = string.Empty;
        private string startTime = string.Empty;
        private string endTime = string.Empty;

        /// <summary>
        /// RNo is an auto-property. It defaults to 0 and raises no change notification.
        /// </summary>
        public int RNo { get; set; }
        public DateTime FromDate
        {
            get { return fromDate; }
            // The field is assigned before notifying, so handlers read the new value. There is no
            // equality check, so setting the same date again still raises the event.
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }
        public string FromDateAsyyyyMMdd
        {
            get
            {
                // The custom format zero-pads month and day, so a FromDate in month 3, day 7 gives
                // "-03-07" after the year. This property raises no event of its own, so a view
                // bound only to it is not refreshed when FromDate changes.
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }
        public string ToDateAsyyyyMMdd
        {
            get
            {
                // This works like FromDateAsyyyyMMdd: ToDate's time of day is discarded and the
                // result is not announced when ToDate changes.
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        public string StdClass
        {
            get { return stdClass; }
            set
            {
                stdClass = value;
                FirePropertyChanged("StdClass");
            }
        }
        public string Section
        {
            get { return section; }
            set
            {
                section = value;
                FirePropertyChanged("Section");
            }
        }
        /// <summary>
        /// If null is assigned while a listener is attached, FirePropertyChanged replaces it with a
        /// new CommonMstData. That re-enters this setter and raises StudentClass a second time. If
        /// no listener is attached, the null is kept.
        /// </summary>
        public CommonMstData StudentClass
        {
            get { return studentClass; }
            set
            {
                studentClass = value;
                FirePropertyChanged("StudentClass");
            }
        }
        public CommonMstData StudentSection
        {
            get { return studentSection; }
            set
            {
                studentSection = value;
                FirePropertyChanged("StudentSection");
            }
        }
        public CommonMstData Teacher
        {
            get { return teacher; }
            set
            {
                teacher = value;
                FirePropertyChanged("Teacher");
            }
        }
        public string WeekDays
        {
            get { return weekDays; }
            set
            {
                weekDays = value;
                FirePropertyChanged("WeekDays");
            }
        }
        /// <summary>
        /// Each period setter raises an event named after its own property, so views bound to one
        /// slot update on their own.
        /// </summary>
        public string Period1
        {
            get { return period1; }
            set
            {
                period1 = value;
                FirePropertyChanged("Period1");
            }
        }
        public string Period2
        {
            get { return period2; }
            set
            {
                period2 = value;
                FirePropertyChanged("Period2");
            }
        }
        public string Period3
        {
            get { return period3; }
            set
            {
                period3 = value;
                FirePropertyChanged("Period3");
            }
        }
        public string Period4
        {
            get { return period4; }
            set
            {
                period4 = value;
                FirePropertyChanged("Period4");
            }
        }
        public string Period5
        {
            get { return period5; }
            set
            {
                period5 = value;
                FirePropertyChanged("Period5");
            }
        }
        public string Period6
        {
            get { return period6; }
            set
            {
                period6 = value;
                FirePropertyChanged("Period6");
            }
        }
        public string Period7
        {
            get { return period7; }
            set
            {
                period7 = value;
                FirePropertyChanged("Period7");
            }
        }
        public string Period8
        {
            get { return period8; }
            set
            {
                period8 = value;
                FirePropertyChanged("Period8");
            }
        }
        public string Period9
        {
            get { return period9; }
            set
            {
                period9 = value;
                FirePropertyChanged("Period9");
            }
        }
        public string Period10
        {
            get { return period10; }
            set
            {
                period10 = value;
                FirePropertyChanged("Period10");
            }
        }
        public string Period11
        {
            get { return period11; }
            set
            {
                period11 = value;
                FirePropertyChanged("Period11");
            }
        }
        public string Period15
        {
            get { return period15; }
            set
            {
                period15 = value;
                FirePropertyChanged("Period15");
            }
        }
        public string Period14
        {
            get { return period14; }
            set
            {
                period14 = value;
                FirePropertyChanged("Period14");
            }
        }
        public string Period13
        {
            get { return period13; }
            set
            {
                period13 = value;
                FirePropertyChanged("Period13");
            }
        }
        public string Period12
        {
            get { return period12; }
            set
            {
                period12 = value;
                FirePropertyChanged("Period12");
            }
        }
        /// <summary>
        /// Date, Branch, VoucherNo and the other plain setters through Remarks store silently. The
        /// exception is AcademicYear, so code that changes the others after binding must refresh
        /// the view some other way.
        /// </summary>
        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        /// <summary>
        /// AcademicYear is the one header text field in this block that notifies, so a bound
        /// selector sees changes made from code.
        /// </summary>
        public string AcademicYear
        {
            get { return academicYear; }
            set
            {
                academicYear = value;
                FirePropertyChanged("AcademicYear");
            }
        }
        public string GradeStructure
        {
            get { return gradeStructure; }
            set { gradeStructure = value; }
        }
        public string EffectiveDate
        {
            get { return effectiveDate; }
            set { effectiveDate = value; }
        }
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        public string Grade
        {
            get { return grade; }
            set { grade = value; }
        }
        /// <summary>
        /// Nothing here compares this value with ToAggregateMarks, so a pair with From greater than
        /// To is stored as given.
        /// </summary>
        public decimal FromAggregateMarks
        {
            get { return fromAggregateMarks; }
            set { fromAggregateMarks = value; }
        }
        public decimal ToAggregateMarks
        {
            get { return toAggregateMarks; }
            set { toAggregateMarks = value; }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }
        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        #region SchduleExamsReport
        /// <summary>
        /// This region holds the fields of an exam-schedule row. Among them, only VoucherType
        /// raises a change notification.
        /// </summary>
        public string Exams
        {
            get { return exams; }
            set { exams = value; }
        }
        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }
        public string ExamType
        {
            get { return examType; }
            set { examType = value; }
        }
        /// <summary>
        /// MaxMarks, MinMarks and MaxGraceMarks are independent ints. No ordering between them is
        /// enforced here.
        /// </summary>
        public int MaxMarks
        {
            get { return maxMarks; }
            set { maxMarks = value; }
        }
        public int MinMarks
        {
            get { return minMarks; }
            set { minMarks = value; }
        }
        public int MaxGraceMarks
        {
            get { return maxGraceMarks; }
            set { maxGraceMarks = value; }
        }
        /// <summary>
        /// VoucherType is the one notifying property in this region, so a bound voucher-type
        /// selector sees changes made from code.
        /// </summary>
        public string VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }
        public string ExamDate
        {
            get { return examDate; }
            set { examDate = value; }
        }
        public string StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        public string EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }
        #endregion
        
        /// <summary>
        /// Every notifying setter calls this after storing its field. The method raises the event
        /// and then repairs null reference properties.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // When nobody has subscribed, both the event and the null replacement below are
            // skipped. A null CommonMstData assigned before binding therefore stays null.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing. All the names passed in this class are
                // non-empty literals.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event fires before any null is replaced. Handlers for StudentClass,
                    // StudentSection or Teacher can see a null value in this first event, followed
                    // by a second event carrying the new instance.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The names are compared as exact, case-sensitive strings, so renaming one of
                    // these properties needs the matching literal changed here too.
                    if (propertyName == "StudentClass")
                    {
                        if (StudentClass == null)
                        {
                            StudentClass = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StudentSection")
                    {
                        if (StudentSection == null)
                        {
                            StudentSection = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Teacher")
                    {
                        if (Teacher == null)
                        {
                            // Assigning through the property, not the field, re-enters the setter
                            // and this method. That second pass finds a non-null value and stops,
                            // so there is no loop.
                            Teacher = new CommonMstData();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The event is null until a handler subscribes, which is what the null check in
        /// FirePropertyChanged relies on.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
