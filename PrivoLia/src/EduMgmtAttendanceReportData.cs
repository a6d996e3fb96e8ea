/*
 * Holds the values behind an attendance report screen in one bindable object: filter inputs such
 * as the date range, class, section, subject and period, per-student totals, and fifteen numbered
 * period slots. Each slot has a text value, a subject id and a colour object. Many setters raise
 * PropertyChanged through FirePropertyChanged so a bound view can refresh. The others only store
 * the value, so changes to them reach a view only when it reads the value again. When a subscriber
 * is attached, FirePropertyChanged also puts a fresh object or empty string back into five
 * properties if they are set to null.
 */
using System;
using System.ComponentModel;
using TalleTor;
using TalleTor.Constants;
namespace PrivoLia
{
    /// <summary>
    /// Holds both report inputs and report results in one object. No property is calculated from
    /// another, so whoever fills the object must keep related values, such as the day counts and
    /// the percentage, consistent.
    /// </summary>
    public class EduMgmtAttendanceReportData : INotifyPropertyChanged
    {
        #region Declaration
        /// <summary>
        /// Both fields read the clock separately when the object is built, so they may differ by a
        /// few ticks. Both carry the time of day, which the yyyy-MM-dd accessors below drop.
        /// </summary>
        private DateTime fromDate = DateTime.Now, toDate = DateTime.Now;
        private string stdClass = string.Empty;
        /// <summary>
        /// The id fields start at 0 and the name fields start empty, so a new object carries no
        /// class, section or subject selection.
        /// </summary>
        private long classId = 0;
        private int period = 0;
       
        private string academicYear = string.Empty;
        private string date = string.Empty;
        private string branch = string.Empty;
        private string voucherNo = string.Empty;
        private string attendanceFor = string.Empty;
        private string student = string.Empty;
        private string section = string.Empty;
        private long sectionId = 0;
        private string rollNo = string.Empty;
        private string feeStructure = string.Empty;
        private string executive = string.Empty;
        private string remarks = string.Empty;
        private string attendance = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string voucherType = string.Empty;
        private string lineInfo = string.Empty;
        private string exams = string.Empty;
        private string subject = string.Empty;
        private long status = 0;
        private string examType = string.Empty;
        private string examDate = string.Empty;
        private string teacher = string.Empty;
        /// <summary>
        /// These reference fields start as fresh CommonMstData objects rather than null, so
        /// bindings that read their members work before any value is assigned.
        /// </summary>
        private CommonMstData studentClass = new CommonMstData();
        private CommonMstData hStudent = new CommonMstData();
        private CommonMstData studentSection = new CommonMstData();
        private CommonMstData subjectAttendance = new CommonMstData();
        /// <summary>
        /// All four start at 0. Nothing in this class recalculates one from the others.
        /// </summary>
        private decimal workingDays = 0, presentDays = 0, absentDays = 0, presentPercentage = 0;
        private string admissionNo = string.Empty;
        private string backgroundColor = string.Empty;
        private string staffGroup = string.Empty;
        private string mobileNo = string.Empty;

        /// <summary>
        /// PeriodN, subjectIdN and speriodN form three parallel sets, each numbered 1 to 15. Slot N
        /// of the row is the set of fields with the same number.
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
        private long subjectId1 = 0;
        private long subjectId2 = 0;
        private long subjectId3 = 0;
        private long subjectId4 = 0;
        private long subjectId5 = 0;
        private long subjectId6 = 0;
        private long subjectId7 = 0;
        private long subjectId8 = 0;
        private long subjectId9 = 0;
        private long subjectId10 = 0;
        private long subjectId11 = 0;
        private long subjectId12 = 0;
        private long subjectId13 = 0;
        private long subjectId14 = 0;
        private long subjectId15 = 0;
         

        /// <summary>
        /// Every slot starts with its own ColorMstData object, so the fifteen slots never share one
        /// colour instance when the object is created.
        /// </summary>
        private ColorMstData speriod1 = new ColorMstData();
        private ColorMstData speriod2 = new ColorMstData();
        private ColorMstData speriod3 = new ColorMstData();
        private ColorMstData speriod4 = new ColorMstData();
        private ColorMstData speriod5 = new ColorMstData();
        private ColorMstData speriod6 = new ColorMstData();
        private ColorMstData speriod7 = new ColorMstData();
        private ColorMstData speriod8 = new ColorMstData();
        private ColorMstData speriod9 = new ColorMstData();
        private ColorMstData speriod10 = new ColorMstData();
        private ColorMstData speriod11 = new ColorMstData();
        private ColorMstData speriod12 = new ColorMstData();
        private ColorMstData speriod13 = new ColorMstData();
        private ColorMstData speriod14 = new ColorMstData();
        private ColorMstData speriod15 = new ColorMstData();

        /// <summary>
        /// These two fields are exposed as VN and VS, and both setters raise change notification.
        /// </summary>
        private string vS = string.Empty;
        private string vN = string.Empty;
        private string userName = string.Empty;
        private string time = string.Empty;
        private string smsStatus = string.Empty;
        /// <summary>
        /// Starts at 1 while studentWise starts at 0. Nothing here keeps the two flags in step.
        /// </summary>
        private int classWise = 1;
        private int studentWise = 0;
        private string narration = string.Empty;
        private string deliveryStatus = string.Empty;
        private string getStatus = string.Empty;
        private int menuItemId = 0;
        /// <summary>
        /// Holds a single subject id kept apart from the fifteen numbered slot ids subjectId1 to
        /// subjectId15.
        /// </summary>
        private long subjectId = 0;
        #endregion
       

        #region Propterties
      
        /// <summary>
        /// Each setter in this pattern stores the value first and then raises the event. A handler
        /// that reads the property therefore sees the new value.
        /// </summary>
        public string GetStatus
        {
            get { return getStatus; }
            set { getStatus = value; FirePropertyChanged("GetStatus"); }
        }
        
        public string DeliveryStatus
        {
            get { return deliveryStatus; }
            set { deliveryStatus = value; FirePropertyChanged("DeliveryStatus"); }
        }
        
        public string Narration
        {
            get { return narration; }
            set { narration = value; FirePropertyChanged("Narration"); }
        }
         
        public CommonMstData StudentSection
        {
            get { return studentSection; }
            set { studentSection = value; FirePropertyChanged("StudentSection"); }
        }
        
        public int StudentWise
        {
            get { return studentWise; }
            set { studentWise = value; FirePropertyChanged("StudentWise"); }
        }
        
        public int ClassWise
        {
            get { return classWise; }
            set { classWise = value; FirePropertyChanged("ClassWise"); }
        }
       
        /// <summary>
        /// SmsStatus, UserName and Time store their value without calling FirePropertyChanged. A
        /// bound view only shows a change to these after it reads them again.
        /// </summary>
        public string SmsStatus
        {
            get { return smsStatus; }
            set { smsStatus = value; }
        }
        
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        
        public string Time
        {
            get { return time; }
            set { time = value; }
        }
        /// <summary>
        /// The event name passed to FirePropertyChanged must match the property name exactly, here
        /// "VN". Otherwise bindings listening for "VN" are not refreshed.
        /// </summary>
        public string VN
        {
            get { return vN; }
            set { vN = value; FirePropertyChanged("VN"); }
        }
        public string VS
        {
            get { return vS; }
            set { vS = value; FirePropertyChanged("VS"); }
        }
        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; FirePropertyChanged("MenuItemId"); }
        }
        
        public string StaffGroup
        {
            get { return staffGroup; }
            set { staffGroup = value; FirePropertyChanged("StaffGroup"); }
        }
       
        public string BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; FirePropertyChanged("BackgroundColor"); }
        }
        
        public string AdmissionNo
        {
            get { return admissionNo; }
            set { admissionNo = value; FirePropertyChanged("AdmissionNo"); }
        }
      
        /// <summary>
        /// Assigning null raises "HStudent" and, if a subscriber exists, FirePropertyChanged
        /// replaces it with a new CommonMstData. Listeners then receive a second "HStudent"
        /// notification.
        /// </summary>
        public CommonMstData HStudent
        {
            get { return hStudent; }
            set { hStudent = value; FirePropertyChanged("HStudent"); }
        }
        
        public CommonMstData StudentClass
        {
            get { return studentClass; }
            set { studentClass = value; FirePropertyChanged("StudentClass"); }
        }
        
        public CommonMstData SubjectAttendance
        {
            get { return subjectAttendance; }
            set { subjectAttendance = value; FirePropertyChanged("SubjectAttendance"); }
        }
        
        /// <summary>
        /// The day-count properties are plain stored values. Setting PresentDays or AbsentDays does
        /// not change WorkingDays or PresentPercentage.
        /// </summary>
        public decimal WorkingDays
        {
            get { return workingDays; }
            set { workingDays = value; FirePropertyChanged("WorkingDays"); }
        }

        public decimal PresentDays
        {
            get { return presentDays; }
            set { presentDays = value; FirePropertyChanged("PresentDays"); }
        }

        public decimal AbsentDays
        {
            get { return absentDays; }
            set { absentDays = value; FirePropertyChanged("AbsentDays"); }
        }

        /// <summary>
        /// Stored as given, not worked out from PresentDays and WorkingDays. With 18 present out of
        /// 20 working days, the caller must set 90 (or whatever scale the report uses) itself.
        /// </summary>
        public decimal PresentPercentage
        {
            get { return presentPercentage; }
            set { presentPercentage = value; FirePropertyChanged("PresentPercentage"); }
        }

        /// <summary>
        /// An auto-property with no backing field in the declaration region. It raises no change
        /// notification.
        /// </summary>
        public int RNo { get; set; }
        
        /// <summary>
        /// This property and the ones down to RollNo keep their value without notification, except
        /// VoucherType, Student and Section, which raise events.
        /// </summary>
        public string Teacher
        {
            get { return teacher; }
            set { teacher = value; }
        }
        
        public string FeeStructure
        {
            get { return feeStructure; }
            set { feeStructure = value; }
        }
        
        public string Executive
        {
            get { return executive; }
            set { executive = value; }
        }
        
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// RefBillNo and RefBillDate are both strings. The date is kept as text and is not parsed
        /// or checked here.
        /// </summary>
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }

        public string RefBillDate
        {
            get { return refBillDate; ; }
            set { refBillDate = value; }
        }

        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }
       
        public string Student
        {
            get { return student; }
            set { student = value; FirePropertyChanged("Student"); }
        }

        public string Section
        {
            get { return section; }
            set { section = value; FirePropertyChanged("Section"); }
        }

        /// <summary>
        /// SectionId is separate from the Section name and from StudentSection. Setting one does
        /// not update the others.
        /// </summary>
        public long SectionId
        {
            get { return sectionId; }
            set { sectionId = value; }
        }

        public string RollNo
        {
            get { return rollNo; }
            set { rollNo = value; }
        }

        #region Date
        /// <summary>
        /// Raising "FromDate" does not also raise "FromDateAsyyyyMMdd". A view bound only to the
        /// formatted property is not told when the date changes.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }

        /// <summary>
        /// Formats with a four-digit year and two-digit month and day, separated by hyphens, using
        /// the current culture. The time of day is dropped, so two values on the same day give the
        /// same text.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }

        /// <summary>
        /// Read-only, and rebuilt from ToDate on every read, so it always matches the current
        /// ToDate.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        } 
        #endregion

        public string StdClass
        {
            get { return stdClass; }
            set { stdClass = value; FirePropertyChanged("StdClass"); }
        }

        /// <summary>
        /// ClassId is stored apart from StdClass and StudentClass. Nothing here keeps the id and
        /// the name consistent.
        /// </summary>
        public long ClassId
        {
            get { return classId; }
            set { classId = value; }
        }

        /// <summary>
        /// A single int period, unrelated to the numbered string slots Period1 to Period15.
        /// </summary>
        public int Period
        {
            get { return period; }
            set { period = value; }
        } 
        public string AcademicYear
        {
            get { return academicYear; }
            set { academicYear = value; FirePropertyChanged("AcademicYear"); }
        }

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

        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        /// <summary>
        /// The numbered SubjectIdN properties below do not notify on change, unlike the matching
        /// PeriodN and SPeriodN properties.
        /// </summary>
        public long SubjectId
        {
            get { return subjectId; }
            set { subjectId = value; }
        }
        /// <summary>
        /// Slot 1's subject id. It belongs with Period1 and SPeriod1 by number only; no code links
        /// them.
        /// </summary>
        public long SubjectId1
        {
            get { return subjectId1; }
            set { subjectId1 = value; }
        }
        public long SubjectId2
        {
            get { return subjectId2; }
            set { subjectId2 = value; }
        }
        public long SubjectId3
        {
            get { return subjectId3; }
            set { subjectId3 = value; }
        }
        public long SubjectId4
        {
            get { return subjectId4; }
            set { subjectId4 = value; }
        }
        public long SubjectId5
        {
            get { return subjectId5; }
            set { subjectId5 = value; }
        }
        public long SubjectId6
        {
            get { return subjectId6; }
            set { subjectId6 = value; }
        }
        public long SubjectId7
        {
            get { return subjectId7; }
            set { subjectId7 = value; }
        }
        public long SubjectId8
        {
            get { return subjectId8; }
            set { subjectId8 = value; }
        }
        public long SubjectId9
        {
            get { return subjectId9; }
            set { subjectId9 = value; }
        }
        public long SubjectId10
        {
            get { return subjectId10; }
            set { subjectId10 = value; }
        }
        public long SubjectId11
        {
            get { return subjectId11; }
            set { subjectId11 = value; }
        }
        public long SubjectId12
        {
            get { return subjectId12; }
            set { subjectId12 = value; }
        }
        public long SubjectId13
        {
            get { return subjectId13; }
            set { subjectId13 = value; }
        }
        public long SubjectId14
        {
            get { return subjectId14; }
            set { subjectId14 = value; }
        }
        public long SubjectId15
        {
            get { return subjectId15; }
            set { subjectId15 = value; }
        }
        /// <summary>
        /// A long defaulting to 0. It is stored with no change notification.
        /// </summary>
        public long Status
        {
            get { return status; }
            set { status = value; }
        }

        public string ExamType
        {
            get { return examType; }
            set { examType = value; }
        }

        public string ExamDate
        {
            get { return examDate; }
            set { examDate = value; }
        }

        public string Exams
        {
            get { return exams; }
            set { exams = value; }
        }

        public string AttendanceFor
        {
            get { return attendanceFor; }
            set { attendanceFor = value; }
        }

        public string Attendance
        {
            get { return attendance; }
            set { attendance = value; }
        }
        
        /// <summary>
        /// If null is assigned while a subscriber exists, FirePropertyChanged resets it to an empty
        /// string after the first notification. Listeners then receive "MobileNo" twice.
        /// </summary>
        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; FirePropertyChanged("MobileNo"); }
        }

        /// <summary>
        /// PeriodN setters raise events, so a grid bound to a slot refreshes when that slot's text
        /// changes. A null here is not replaced, since only five property names are normalized.
        /// </summary>
        public string Period1
        {
            get { return period1; }
            set { period1 = value; FirePropertyChanged("Period1"); }
        }
        public string Period2
        {
            get { return period2; }
            set { period2 = value; FirePropertyChanged("Period2"); }
        }
        public string Period3
        {
            get { return period3; }
            set { period3 = value; FirePropertyChanged("Period3"); }
        }
        public string Period4
        {
            get { return period4; }
            set { period4 = value; FirePropertyChanged("Period4"); }
        }
        public string Period5
        {
            get { return period5; }
            set { period5 = value; FirePropertyChanged("Period5"); }
        }
        public string Period6
        {
            get { return period6; }
            set { period6 = value; FirePropertyChanged("Period6"); }
        }
        public string Period7
        {
            get { return period7; }
            set { period7 = value; FirePropertyChanged("Period7"); }
        }
        public string Period8
        {
            get { return period8; }
            set { period8 = value; FirePropertyChanged("Period8"); }
        }
        public string Period9
        {
            get { return period9; }
            set { period9 = value; FirePropertyChanged("Period9"); }
        }
        public string Period10
        {
            get { return period10; }
            set { period10 = value; FirePropertyChanged("Period10"); }
        }
        public string Period11
        {
            get { return period11; }
            set { period11 = value; FirePropertyChanged("Period11"); }
        }
        public string Period12
        {
            get { return period12; }
            set { period12 = value; FirePropertyChanged("Period12"); }
        }
        public string Period13
        {
            get { return period13; }
            set { period13 = value; FirePropertyChanged("Period13"); }
        }
        public string Period14
        {
            get { return period14; }
            set { period14 = value; FirePropertyChanged("Period14"); }
        }
        public string Period15
        {
            get { return period15; }
            set { period15 = value; FirePropertyChanged("Period15"); }
        }
        /// <summary>
        /// SPeriodN setters notify like PeriodN. Assigning null leaves the slot null, because
        /// FirePropertyChanged has no case for these names.
        /// </summary>
        public ColorMstData SPeriod1
        {
            get { return speriod1; }
            set { speriod1 = value; FirePropertyChanged("SPeriod1"); }
        }

        public ColorMstData SPeriod2
        {
            get { return speriod2; }
            set { speriod2 = value; FirePropertyChanged("SPeriod2"); }
        }
        public ColorMstData SPeriod3
        {
            get { return speriod3; }
            set { speriod3 = value; FirePropertyChanged("SPeriod3"); }
        }
        public ColorMstData SPeriod4
        {
            get { return speriod4; }
            set { speriod4 = value; FirePropertyChanged("SPeriod4"); }
        }
        public ColorMstData SPeriod5
        {
            get { return speriod5; }
            set { speriod5 = value; FirePropertyChanged("SPeriod5"); }
        }
        public ColorMstData SPeriod6
        {
            get { return speriod6; }
            set { speriod6 = value; FirePropertyChanged("SPeriod6"); }
        }
        public ColorMstData SPeriod7
        {
            get { return speriod7; }
            set { speriod7 = value; FirePropertyChanged("SPeriod7"); }
        }
        public ColorMstData SPeriod8
        {
            get { return speriod8; }
            set { speriod8 = value; FirePropertyChanged("SPeriod8"); }
        }
        public ColorMstData SPeriod9
        {
            get { return speriod9; }
            set { speriod9 = value; FirePropertyChanged("SPeriod9"); }
        }
        public ColorMstData SPeriod10
        {
            get { return speriod10; }
            set { speriod10 = value; FirePropertyChanged("SPeriod10"); }
        }
        public ColorMstData SPeriod11
        {
            get { return speriod11; }
            set { speriod11 = value; FirePropertyChanged("SPeriod11"); }
        }
        public ColorMstData SPeriod12
        {
            get { return speriod12; }
            set { speriod12 = value; FirePropertyChanged("SPeriod12"); }
        }
        public ColorMstData SPeriod13
        {
            get { return speriod13; }
            set { speriod13 = value; FirePropertyChanged("SPeriod13"); }
        }
        public ColorMstData SPeriod14
        {
            get { return speriod14; }
            set { speriod14 = value; FirePropertyChanged("SPeriod14"); }
        }
        public ColorMstData SPeriod15
        {
            get { return speriod15; }
            set { speriod15 = value; FirePropertyChanged("SPeriod15"); }
        }
        #endregion
        
        #region PropertyChanged
        /// <summary>
        /// Subscribed to by bindings. Raised with the property name taken from each setter's string
        /// literal.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name and then swaps a null out of five properties:
        /// StudentClass, SubjectAttendance, HStudent and StudentSection get a new CommonMstData,
        /// and MobileNo gets an empty string.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            // With no subscriber the method returns at once. This also skips the null replacement
            // below, so a null assigned before any binding attaches stays null.
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told before any null replacement, so a handler running now may
                    // still read null from the property just set.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Cases that assign through the setter call this method again. Because the
                    // value is no longer null on that second pass, the recursion stops after one
                    // extra notification.
                    switch (propertyName)
                    {
                        case "StudentClass":
                            // Assigning through the property rather than the field is what raises
                            // the second "StudentClass" event carrying the new object.
                            if (StudentClass == null) StudentClass = new CommonMstData();
                                break;
                        case "SubjectAttendance":
                            if (SubjectAttendance == null) SubjectAttendance = new CommonMstData();
                              break;
                        case "MobileNo":
                            // Only MobileNo gets this treatment among the string properties. Other
                            // string setters keep a null as given.
                            if (MobileNo == null) MobileNo = string.Empty;
                              break;
                        case "HStudent":
                            if (HStudent == null) HStudent = new CommonMstData(); 
                                break;
                        case "StudentSection":
                            if (StudentSection == null) StudentSection = new CommonMstData(); 
                                break;
                    }
                }
            }
        }
        #endregion
    }
}
