/*
 * Holds the editable values for one grid row and keeps dependent values in step as properties
 * change. The row covers fees, exams, marks, attendance and student details. Every notifying
 * setter stores its value and calls FirePropertyChanged. That method raises PropertyChanged and
 * then runs per-property logic: it swaps null references for empty instances and sums marks. It
 * also clears marks above MaxMarks and derives payable and balance amounts. Picking an EWStudent
 * copies it into Student and fills Class, Section, RollNo and MobileNo from a stored procedure.
 * Fee changes call back into the owning EducationManagementViewModel passed to the constructor, so
 * that view model must exist before any fee or student property is set.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Setters assign the backing field before FirePropertyChanged runs, so dependent logic always
    /// reads the new value. Because the event is raised before that logic, a handler can see an
    /// intermediate value, such as a rejected mark or a null, followed by a second notification
    /// with the corrected value.
    /// </summary>
    public class EducationManagementBodyData : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Reference-typed backing fields start as empty instances rather than null, so a binding
        /// to a member of FeeComponent, Student, Class and the like has an object to read from the
        /// first moment.
        /// </summary>
        private CommonMstData feeComponent=new CommonMstData();
        private decimal amount=0;
        private int isOptional=0;
        private int discAllowed=0;
        private decimal discPercentage=0;
        private string rollNo=string.Empty;
        private CommonMstData student = new CommonMstData();
        private CommonMstData ewstudent = new CommonMstData();
        private CommonMstData section = new CommonMstData();
        private CommonMstData gradeStructure=new CommonMstData();
        private CommonMstData grade = new CommonMstData();
        private decimal fromAggregateMarks=0;
        private decimal toAggregateMarks=0;
        private decimal gradePoint=0;       
        private string remarks=string.Empty;
        /// <summary>
        /// The argument is a string, which takes no format specifier, so HH:mm has no effect and
        /// the field simply starts as "00:00"; the same holds for startTime and endTime.
        /// </summary>
        private string duration = string.Format("{0:HH:mm}", "00:00");
        private int isBreakPeriod=0;
        private CommonMstData subject = new CommonMstData();
        private CommonMstData examType = new CommonMstData();
        /// <summary>
        /// Every DateTime backing field is stamped with the clock time at construction, so rows
        /// built at different moments start with different dates and times.
        /// </summary>
        private DateTime examDate = DateTime.Now;
        private string startTime = string.Format("{0:HH:mm}", "00:00");
        private string endTime = string.Format("{0:HH:mm}", "00:00");
        private CommonMstData subjectType = new CommonMstData();
        private int maxMarks=0;
        private int minMarks=0;
        private int maxGraceMarks=0;
        private int includeinResult=0;
        /// <summary>
        /// Public fields such as ButtonsXElement raise no PropertyChanged when replaced or edited,
        /// so a bound view will not refresh from changes made through them.
        /// </summary>
        public XElement ButtonsXElement = new XElement("ButtonsData");
        private int present=0;
        private int absent=0;
        private string description=string.Empty;
        private string lineInfo=string.Empty;
        private string hallTicketNo=string.Empty;
        private CommonMstData stdClass = new CommonMstData();
        private decimal marksObtained=0;
        private int sumofMarksObtained=0;
        private int applyGraceMarks=0;
        private string result=string.Empty;
        /// <summary>
        /// persentage is the backing field of the Percentage property.
        /// </summary>
        private decimal persentage=0;
        private decimal marksAfterGrace=0;
        private PartyMstData feeAccount=new PartyMstData();
        private DateTime dueDate = DateTime.Now;
        private decimal feeAmount=0;
        private decimal lateFeeAmount=0;
        private decimal payableAmount=0;
        private decimal amountPaid=0;
        private decimal discount=0;
        private decimal balanceDue=0;
        private CommonMstData reason = new CommonMstData();
        private decimal receivedAmount=0;
        private DateTime attendanceDate = DateTime.Now;
        private string admissionNo=string.Empty;
        private int copyRollNo=0;
        private int status=0;
        private int noofPeriodsperWeek=0;       
        private string newRollNo=string.Empty;
        /// <summary>
        /// bodyXEleList, btnContent and day are plain public fields with no notification; the code
        /// here neither reads nor writes them after initialisation.
        /// </summary>
        public List<XElement> bodyXEleList = new List<XElement>();
        public string btnContent = string.Empty;
        public string day = string.Empty;
        private int select=0;
        private CommonMstData feeStructure = new CommonMstData();
        private string lastVNo=string.Empty;
        private CommonMstData executive = new CommonMstData();
        private decimal existingMarksObtained=0;
        private DateTime date = DateTime.Now;
        private CommonMstData exam = new CommonMstData();
        private CommonMstData teacher = new CommonMstData();
        private string refBillNo=string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private CommonMstData voucherType=new CommonMstData();
        private DateTime attendancefor = DateTime.Now;
        private decimal marksObtainedForImport=0;
        private CommonMstData subject1=new CommonMstData();
        private CommonMstData subject2 = new CommonMstData();
        private decimal marks1=0;
        private decimal marks2=0;
        private decimal marks3=0;
        private decimal marks4=0;
        private string fatherName=string.Empty;
        private long feeRecTransId=0;
        private string existingResult=string.Empty;
        private decimal existingPercentage=0;
        private CommonMstData existingGrade = new CommonMstData();
        private CommonMstData existingStudentName = new CommonMstData();
        private string voucherNo=string.Empty;
        private string academicYear=string.Empty;
        /// <summary>
        /// Replacing the whole list through ToFeeStructuresList raises a notification, but adding
        /// or removing items does not, because List&lt;T&gt; itself reports no changes.
        /// </summary>
        private List<SectionSelectionCommonMstData> feeStructuresListList = new List<SectionSelectionCommonMstData>();
        private string errorLabel=string.Empty;
        private string tooltip=string.Empty;
        /// <summary>
        /// ButtonBinding starts as "P" rather than empty, so a row created and never edited already
        /// carries that value.
        /// </summary>
        private string buttonBinding="P";
        private long studentPreviousGroupId=0;
        private string attendance=string.Empty;
        private string father=string.Empty;
        private string mother=string.Empty;
        private string city=string.Empty;
        private string mobileNo=string.Empty;
        
        /// <summary>
        /// Assigning null here is undone at once: FirePropertyChanged sees the null and assigns a
        /// new CommonMstData, which raises a second FeeComponent notification.
        /// </summary>
        public CommonMstData FeeComponent
        {
            get { return feeComponent; }
            set { feeComponent = value;
            FirePropertyChanged("FeeComponent");
            }
        } 
        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }
        public int IsOptional
        {
            get { return isOptional; }
            set
            {
                isOptional = value;
                FirePropertyChanged("IsOptional");
            }
        }
        public int DiscAllowed
        {
            get { return discAllowed; }
            set
            {
                discAllowed = value;
                FirePropertyChanged("DiscAllowed");
            }
        }
        public decimal DiscPercentage
        {
            get { return discPercentage; }
            set
            {
                discPercentage = value;
                FirePropertyChanged("DiscPercentage");
            }
        }
        public string RollNo
        {
            get { return rollNo; }
            set
            {
                rollNo = value;
                FirePropertyChanged("RollNo");
            }
        }
        /// <summary>
        /// Besides direct assignment, Student is overwritten whenever a non-null EWStudent is set,
        /// and a null assignment is replaced with an empty instance.
        /// </summary>
        public CommonMstData Student
        {
            get { return student; }
            set
            {
                student = value;
                FirePropertyChanged("Student");
            }
        }
        /// <summary>
        /// Setting a non-null EWStudent does more than store it. It also makes Student point at the
        /// same object. When its Id is positive, it runs a synchronous database lookup that resets
        /// Class, Section, RollNo and MobileNo. A null is replaced by an empty instance, and that
        /// second assignment then takes the non-null path.
        /// </summary>
        public CommonMstData EWStudent
        {
            get { return ewstudent; }
            set
            {
                ewstudent = value;
                FirePropertyChanged("EWStudent");
            }
        }
        public CommonMstData Section
        {
            get { return section; }
            set { section = value;
            FirePropertyChanged("Section");
            }
        }
        public CommonMstData GradeStructure
        {
            get
            {
                return gradeStructure;
            }
            set
            {
                gradeStructure = value;
                FirePropertyChanged("GradeStructure");
            }
        }
        public CommonMstData Grade
        {
            get { return grade; }
            set { grade = value;
            FirePropertyChanged("Grade");
            }
        }
        public decimal FromAggregateMarks
        {
            get { return fromAggregateMarks; }
            set
            {
                fromAggregateMarks = value;
                FirePropertyChanged("FromAggregateMarks");
            }
        }
        public decimal ToAggregateMarks
        {
            get { return toAggregateMarks; }
            set
            {
                toAggregateMarks = value;
                FirePropertyChanged("ToAggregateMarks");
            }
        }
        public decimal GradePoint
        {
            get { return gradePoint; }
            set
            {
                gradePoint = value;
                FirePropertyChanged("GradePoint");
            }
        }
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value;
            FirePropertyChanged("Remarks");
            }
        }
        /// <summary>
        /// Duration is a free-form string; nothing here parses it or checks it against StartTime
        /// and EndTime.
        /// </summary>
        public string Duration
        {
            get { return duration; }
            set
            {
                duration = value;
                FirePropertyChanged("Duration");
            }
        }
        public int IsBreakPeriod
        {
            get { return isBreakPeriod; }
            set
            {
                isBreakPeriod = value;
                FirePropertyChanged("IsBreakPeriod");
            }
        }
        public CommonMstData Subject
        {
            get { return subject; }
            set { subject = value;
            FirePropertyChanged("Subject");
            }
        }
        public CommonMstData ExamType
        {
            get { return examType; }
            set { examType = value;
            FirePropertyChanged("ExamType");
            }
        }
        public DateTime ExamDate
        {
            get { return examDate; }
            set
            {
                examDate = value;
                FirePropertyChanged("ExamDate");
            }
        }
        /// <summary>
        /// ExamDateAsString and ExamDateAsyyyyMMdd give the same text, e.g. 2 March 2024 becomes
        /// "2024-03-02". These computed properties raise no notification of their own, so setting
        /// ExamDate signals only "ExamDate".
        /// </summary>
        public string ExamDateAsString
        {
            get
            {
                return ExamDate.ToString("yyyy-MM-dd");
            }
        }
        public string ExamDateAsyyyyMMdd
        {
            get
            {
                return ExamDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Day first, e.g. 2 March 2024 becomes "02-03-2024".
        /// </summary>
        public string ExamDateAsddMMyyyy
        {
            get
            {
                return ExamDate.ToString("dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Month first, e.g. 2 March 2024 becomes "03-02-2024".
        /// </summary>
        public string ExamDateAsMMddyyyy
        {
            get
            {
                return ExamDate.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// StartTime and EndTime are stored as text with no check that one comes before the other.
        /// </summary>
        public string StartTime
        {
            get { return startTime; }
            set { startTime = value;
            FirePropertyChanged("StartTime");
            }
        }
        public string EndTime
        {
            get { return endTime; }
            set { endTime = value;
            FirePropertyChanged("EndTime");
            }
        }
        public CommonMstData SubjectType
        {
            get
            {
                return subjectType;
            }
            set
            {
                subjectType = value;
                FirePropertyChanged("SubjectType");
            }
        }
        /// <summary>
        /// MaxMarks is the ceiling used when MarksObtained changes. Its default of 0 means any
        /// positive mark is cleared until MaxMarks is set first. Lowering MaxMarks later does not
        /// recheck a mark already stored.
        /// </summary>
        public int MaxMarks
        {
            get { return maxMarks; }
            set { maxMarks = value;
            FirePropertyChanged("MaxMarks");
            }
        }
        public int MinMarks
        {
            get { return minMarks; }
            set { minMarks = value;
            FirePropertyChanged("MinMarks");
            }
        }
        /// <summary>
        /// MaxGraceMarks, ApplyGraceMarks and MarksAfterGrace are only stored here; no grace
        /// calculation runs in this class.
        /// </summary>
        public int MaxGraceMarks
        {
            get { return maxGraceMarks; }
            set { maxGraceMarks = value;
            FirePropertyChanged("MaxGraceMarks");
            }
        }
        public int IncludeinResult
        {
            get { return includeinResult; }
            set
            {
                includeinResult = value;
                FirePropertyChanged("IncludeinResult");
            }
        }
        public int Present
        {
            get { return present; }
            set
            {
                present = value;
                FirePropertyChanged("Present");
            }
        }
        public string Attendance
        {
            get { return attendance; }
            set
            {
                attendance = value;
                FirePropertyChanged("Attendance");
            }
        }
        public int Absent
        {
            get { return absent; }
            set
            {
                absent = value;
                FirePropertyChanged("Absent");
            }
        }
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        public string HallTicketNo
        {
            get { return hallTicketNo; }
            set
            {
                hallTicketNo = value;
                FirePropertyChanged("HallTicketNo");
            }
        }
        public CommonMstData Class
        {
            get
            {
                return stdClass;
            }
            set
            {
                stdClass = value;
                FirePropertyChanged("Class");
            }
        }
        /// <summary>
        /// A value above MaxMarks does not stay. FirePropertyChanged copies it to
        /// MarksObtainedForImport and resets MarksObtained to zero, raising a second notification.
        /// </summary>
        public decimal MarksObtained
        {
            get { return marksObtained; }
            set { marksObtained = value;
            FirePropertyChanged("MarksObtained");
            }
        }
        /// <summary>
        /// SumofMarksObtained is an int and is not computed from MarksObtained or Marks1 to Marks4
        /// by this class.
        /// </summary>
        public int SumofMarksObtained
        {
            get { return sumofMarksObtained; }
            set
            {
                sumofMarksObtained = value;
                FirePropertyChanged("SumofMarksObtained");
            }
        }
        public int ApplyGraceMarks
        {
            get { return applyGraceMarks; }
            set { applyGraceMarks = value;
            FirePropertyChanged("ApplyGraceMarks");
            }
        }
        public string Result
        {
            get { return result; }
            set { result = value;
            FirePropertyChanged("Result");
            }
        }
        /// <summary>
        /// Percentage, Result and Grade are stored as given; nothing here derives them from the
        /// marks.
        /// </summary>
        public decimal Percentage
        {
            get { return persentage; }
            set { persentage = value;
            FirePropertyChanged("Percentage");
            }
        }
        public decimal MarksAfterGrace
        {
            get { return marksAfterGrace; }
            set
            {
                marksAfterGrace = value;
                FirePropertyChanged("MarksAfterGrace");
            }
        }
        /// <summary>
        /// FeeAccount is a PartyMstData rather than a CommonMstData, and a null assignment is
        /// swapped for a new PartyMstData.
        /// </summary>
        public PartyMstData FeeAccount
        {
            get { return feeAccount; }
            set
            {
                feeAccount = value;
                FirePropertyChanged("FeeAccount");
            }
        }
        public DateTime DueDate
        {
            get { return dueDate; }
            set { dueDate = value;
            FirePropertyChanged("DueDate");
            }
        }
        /// <summary>
        /// Same formatting set as the exam date: DueDateAsString and DueDateAsyyyyMMdd match, and
        /// none of these raise their own notification.
        /// </summary>
        public string DueDateAsString
        {
            get
            {
                return DueDate.ToString("yyyy-MM-dd");
            }
        }
        public string DueDateAsyyyyMMdd
        {
            get
            {
                return DueDate.ToString("yyyy-MM-dd");
            }
        }
        public string DueDateAsddMMyyyy
        {
            get
            {
                return DueDate.ToString("dd-MM-yyyy");
            }
        }
        public string DueDateAsMMddyyyy
        {
            get
            {
                return DueDate.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// Changing FeeAmount recomputes PayableAmount as FeeAmount + LateFeeAmount, e.g. 1000 + 50
        /// = 1050, and asks the view model to refresh its summary.
        /// </summary>
        public decimal FeeAmount
        {
            get { return feeAmount; }
            set { feeAmount = value;
            FirePropertyChanged("FeeAmount");
            }
        }
        /// <summary>
        /// Handled exactly like FeeAmount: PayableAmount is rebuilt from both values, so the order
        /// in which the two are set does not matter.
        /// </summary>
        public decimal LateFeeAmount
        {
            get { return lateFeeAmount; }
            set
            {
                lateFeeAmount = value;
                FirePropertyChanged("LateFeeAmount");
            }
        }
        /// <summary>
        /// PayableAmount can be set directly, but the next change to FeeAmount or LateFeeAmount
        /// overwrites it with their sum.
        /// </summary>
        public decimal PayableAmount
        {
            get { return payableAmount; }
            set { payableAmount = value;
            FirePropertyChanged("PayableAmount");
            }
        }
        /// <summary>
        /// Changing AmountPaid recomputes BalanceDue. It then calls UpdateAmountPaidInBody and
        /// UpdateSummaryData on the view model.
        /// </summary>
        public decimal AmountPaid
        {
            get { return amountPaid; }
            set { amountPaid = value;
            FirePropertyChanged("AmountPaid");
            }
        }
        /// <summary>
        /// Discount takes part in the balance the same way as AmountPaid: both are subtracted
        /// together from PayableAmount.
        /// </summary>
        public decimal Discount
        {
            get { return discount; }
            set { discount = value;
            FirePropertyChanged("Discount");
            }
        }
        /// <summary>
        /// BalanceDue is PayableAmount - (AmountPaid + Discount), e.g. 1050 - (800 + 100) = 150. It
        /// is recalculated only when AmountPaid or Discount changes, not when PayableAmount does.
        /// Nothing keeps it at or above zero: 1050 - (1000 + 100) gives -50.
        /// </summary>
        public decimal BalanceDue
        {
            get { return balanceDue; }
            set { balanceDue = value;
            FirePropertyChanged("BalanceDue");
            }
        }
        public CommonMstData Reason
        {
            get { return reason; }
            set { reason = value;
            FirePropertyChanged("Reason");
            }
        }
        /// <summary>
        /// ReceivedAmount is stored on its own and takes no part in the payable or balance
        /// arithmetic.
        /// </summary>
        public decimal ReceivedAmount
        {
            get { return receivedAmount; }
            set { receivedAmount = value;
            FirePropertyChanged("ReceivedAmount");
            }
        }
        public DateTime AttendanceDate
        {
            get { return attendanceDate; }
            set { attendanceDate = value;
            FirePropertyChanged("AttendanceDate");
            }
        }
        /// <summary>
        /// The AttendanceDate text forms follow the same four patterns as the other dates and are
        /// evaluated on each read.
        /// </summary>
        public string AttendanceDateAsString
        {
            get
            {
                return AttendanceDate.ToString("yyyy-MM-dd");
            }
        }
        public string AttendanceDateAsyyyyMMdd
        {
            get
            {
                return AttendanceDate.ToString("yyyy-MM-dd");
            }
        }
        public string AttendanceDateAsddMMyyyy
        {
            get
            {
                return AttendanceDate.ToString("dd-MM-yyyy");
            }
        }
        public string AttendanceDateAsMMddyyyy
        {
            get
            {
                return AttendanceDate.ToString("MM-dd-yyyy");
            }
        }
        public string AdmissionNo
        {
            get { return admissionNo; }
            set { admissionNo = value;
            FirePropertyChanged("AdmissionNo");
            }
        }
        /// <summary>
        /// CopyRollNo, Status, Select and the other int flags are plain integers; the class
        /// attaches no meaning or range to their values.
        /// </summary>
        public int CopyRollNo
        {
            get { return copyRollNo; }
            set { copyRollNo = value;
            FirePropertyChanged("CopyRollNo");
            }
        }
        public int Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                FirePropertyChanged("Status");
            }
        }
        public int NoofPeriodsperWeek
        {
            get { return noofPeriodsperWeek; }
            set
            {
                noofPeriodsperWeek = value;
                FirePropertyChanged("NoofPeriodsperWeek");
            }
        }
        /// <summary>
        /// NewRollNo is independent of RollNo; the student lookup only ever resets RollNo.
        /// </summary>
        public string NewRollNo
        {
            get { return newRollNo; }
            set { newRollNo = value;
            FirePropertyChanged("NewRollNo");
            }
        }
        public int Select
        {
            get { return select; }
            set { select = value;
            FirePropertyChanged("Select");
            }
        }
        public CommonMstData FeeStructure
        {
            get { return feeStructure; }
            set { feeStructure = value;
            FirePropertyChanged("FeeStructure");
            }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set { lastVNo = value;
            FirePropertyChanged("LastVNo");
            }
        }
        /// <summary>
        /// Executive, ExistingGrade and ExistingStudentName have no null branch in
        /// FirePropertyChanged, so unlike most CommonMstData properties they can hold null.
        /// </summary>
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        public decimal ExistingMarksObtained
        {
            get
            {
                return existingMarksObtained;
            }
            set
            {
                existingMarksObtained = value;
                FirePropertyChanged("ExistingMarksObtained");
            }
        }
        public DateTime Date
        {
            get { return date; }
            set { date = value;
            FirePropertyChanged("Date");
            }
        }
        /// <summary>
        /// Date has only the yyyy-MM-dd text form, e.g. "2024-03-02".
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return Date.ToString("yyyy-MM-dd");
            }
        }
        public CommonMstData Exam
        {
            get
            {
                return exam;
            }
            set
            {
                exam = value;
                FirePropertyChanged("Exam");
            }
        }
        public CommonMstData Teacher
        {
            get
            {
                return teacher;
            }
            set
            {
                teacher = value;
                FirePropertyChanged("Teacher");
            }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value;
            FirePropertyChanged("RefBillNo");
            }
        }
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value;
            FirePropertyChanged("RefBillDate");
            }
        }
        public string RefBillDateAsString
        {
            get
            {
                return RefBillDate.ToString("yyyy-MM-dd");
            }
        }
        public string RefBillDateAsyyyyMMdd
        {
            get
            {
                return RefBillDate.ToString("yyyy-MM-dd");
            }
        }
        public string RefBillDateAsddMMyyyy
        {
            get
            {
                return RefBillDate.ToString("dd-MM-yyyy");
            }
        }
        public string RefBillDateAsMMddyyyy
        {
            get
            {
                return RefBillDate.ToString("MM-dd-yyyy");
            }
        }
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }
        public DateTime Attendancefor
        {
            get { return attendancefor; }
            set { attendancefor = value;
            FirePropertyChanged("Attendancefor");
            }
        }
        /// <summary>
        /// The Attendancefor text forms mirror those of AttendanceDate, but read the separate
        /// attendancefor field.
        /// </summary>
        public string AttendanceforAsString
        {
            get
            {
                return Attendancefor.ToString("yyyy-MM-dd");
            }
        }
        public string AttendanceforAsyyyyMMdd
        {
            get
            {
                return Attendancefor.ToString("yyyy-MM-dd");
            }
        }
        public string AttendanceforAsddMMyyyy
        {
            get
            {
                return Attendancefor.ToString("dd-MM-yyyy");
            }
        }
        public string AttendanceforAsMMddyyyy
        {
            get
            {
                return Attendancefor.ToString("MM-dd-yyyy");
            }
        }
        /// <summary>
        /// MarksObtainedForImport holds the last value rejected by the MaxMarks check, e.g. 120
        /// when MaxMarks is 100. It is not cleared when a valid mark is entered later.
        /// </summary>
        public decimal MarksObtainedForImport
        {
            get { return marksObtainedForImport; }
            set
            {
                marksObtainedForImport = value;
                FirePropertyChanged("MarksObtainedForImport");
            }
        }
        /// <summary>
        /// Subject1 and Subject2 both get the null-to-empty-instance replacement, like Subject.
        /// </summary>
        public CommonMstData Subject1
        {
            get { return subject1; }
            set
            {
                subject1 = value;
                FirePropertyChanged("Subject1");
            }
        }
        public CommonMstData Subject2
        {
            get { return subject2; }
            set
            {
                subject2 = value;
                FirePropertyChanged("Subject2");
            }
        }
        /// <summary>
        /// Changing any of Marks1 to Marks4 sets MarksObtained to their sum, which then goes
        /// through the MaxMarks check.
        /// </summary>
        public decimal Marks1
        {
            get { return marks1; }
            set { marks1 = value;
            FirePropertyChanged("Marks1");
            }
        }
        public decimal Marks2
        {
            get { return marks2; }
            set { marks2 = value;
            FirePropertyChanged("Marks2");
            }
        }
        public decimal Marks3
        {
            get { return marks3; }
            set { marks3 = value;
            FirePropertyChanged("Marks3");
            }
        }
        public decimal Marks4
        {
            get { return marks4; }
            set { marks4 = value;
            FirePropertyChanged("Marks4");
            }
        }
        public string FatherName
        {
            get { return fatherName; }
            set { fatherName = value;
            FirePropertyChanged("FatherName");
            }
        }
        public long FeeRecTransId
        {
            // FeeRecTransId is a long and is stored without any lookup.
            get { return feeRecTransId; }
            set { feeRecTransId = value;
            FirePropertyChanged("FeeRecTransId");
            }
        }
        public decimal ExistingPercentage
        {
            get { return existingPercentage; }
            set
            {
                existingPercentage = value;
                FirePropertyChanged("ExistingPercentage");
            }
        }
        public string ExistingResult
        {
            get { return existingResult; }
            set
            {
                existingResult = value;
                FirePropertyChanged("ExistingResult");
            }
        }
        public CommonMstData ExistingGrade
        {
            get
            {
                return existingGrade;
            }
            set
            {
                existingGrade = value;
                FirePropertyChanged("ExistingGrade");
            }
        }
        public CommonMstData ExistingStudentName
        {
            get
            {
                return existingStudentName;
            }
            set
            {
                existingStudentName = value;
                FirePropertyChanged("ExistingStudentName");
            }
        }
        /// <summary>
        /// VoucherNo's setter raises no PropertyChanged, so a bound view is not told when it
        /// changes.
        /// </summary>
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
            }
        }

      
        /// <summary>
        /// AcademicYear has the same silent setter as VoucherNo.
        /// </summary>
        public string AcademicYear
        {
            get
            {
                return academicYear;
            }
            set
            {
                academicYear = value;
            }
        }
        /// <summary>
        /// RNo is an auto-property with no notification and no link to RollNo.
        /// </summary>
        public int RNo { get; set; }
        /// <summary>
        /// The public name differs from the backing field feeStructuresListList; the notification
        /// uses the public name.
        /// </summary>
        public List<SectionSelectionCommonMstData> ToFeeStructuresList
        {
            get
            {
                return feeStructuresListList;
            }
            set
            {
                feeStructuresListList = value;
                FirePropertyChanged("ToFeeStructuresList");
            }
        }
        /// <summary>
        /// ErrorLabel and ToolTip are only stored and announced; this class never sets them itself.
        /// </summary>
        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public string ToolTip
        {
            get
            {
                return tooltip;
            }
            set
            {
                tooltip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        public string ButtonBinding
        {
            get
            {
                return buttonBinding;
            }
            set
            {
                buttonBinding = value;
                FirePropertyChanged("ButtonBinding");
            }
        }
        /// <summary>
        /// StudentPreviousGroupId is a long and is not touched by the student lookup.
        /// </summary>
        public long StudentPreviousGroupId
        {
            get { return studentPreviousGroupId; }
            set { studentPreviousGroupId = value;
            FirePropertyChanged("StudentPreviousGroupId");
            }
        }
        /// <summary>
        /// Father, Mother and City are independent of FatherName; the lookup fills none of them.
        /// </summary>
        public string Father
        {
            get { return father; }
            set { father = value;
            FirePropertyChanged("Father");
            }
        }
        public string Mother
        {
            get { return mother; }
            set { mother = value;
            FirePropertyChanged("Mother");
            }
        }
        public string City
        {
            get { return city; }
            set { city = value;
            FirePropertyChanged("City");
            }
        }
        /// <summary>
        /// MobileNo is also written by the EWStudent logic: cleared when a student with no positive
        /// Id is picked, and reset then filled by the lookup otherwise.
        /// </summary>
        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        #endregion
        /// <summary>
        /// Starting the event with an empty delegate means it is never null after construction, so
        /// raising it needs no subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Held from construction onward; the fee branches of FirePropertyChanged and the student
        /// lookup call into it without a null check.
        /// </summary>
        private EducationManagementViewModel _viewModel;
        /// <summary>
        /// Field initializers assign fields directly and call no setters, so nothing touches
        /// _viewModel before this constructor stores it.
        /// </summary>
        public EducationManagementBodyData(EducationManagementViewModel viewModel)
        {
            this._viewModel = viewModel;
        }
        /// <summary>
        /// Each property name below must match exactly the string passed by that property's setter,
        /// so renaming a property means changing both places. Names with no branch only raise the
        /// event.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // PropertyChanged was given an empty delegate at construction, so this check passes
            // for every object built by the constructor shown.
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The event goes out first, before the side effects below. A listener
                    // therefore sees a null or an out-of-range mark briefly, followed by the
                    // corrected value in a later notification.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Setting a property to a new instance re-enters this method for the same
                    // name. That second pass finds a non-null value and stops, so the recursion is
                    // one level deep.
                    if (propertyName == "FeeComponent")
                    {
                        if (FeeComponent == null)
                        {
                            FeeComponent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "EWStudent")
                    {
                        if (EWStudent == null)
                        {
                            EWStudent = new CommonMstData();
                        }
                        else
                        {
                            // Assigning a reference makes Student and EWStudent the same object,
                            // so a later edit through one is visible through the other.
                            Student = EWStudent;
                            // An Id of zero or below is treated as no student, so no database call
                            // is made.
                            if (EWStudent.Id > 0)
                                GetStudentClassSectionRollNo(EWStudent.Id);
                            else
                            {
                                // Without this reset, the previous student's class, section, roll
                                // number and mobile number would remain on the row.
                                Class = new CommonMstData();
                                Section = new CommonMstData();
                                RollNo = string.Empty;
                                MobileNo=string.Empty;
                            }
                        }
                    }
                    else if(propertyName=="Student")
                    {
                        if(Student==null)
                        {
                            Student = new CommonMstData();
                        }
                    }
                    else if(propertyName=="Section")
                    {
                        if (Section == null)
                        {
                            Section = new CommonMstData();
                        }
                    }
                    else if(propertyName=="Class")
                    {
                        if (Class == null)
                        {
                            Class = new CommonMstData();
                        }
                    }
                    else if(propertyName=="Reason")
                    {
                        if (Reason == null)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                    else if(propertyName=="FeeAccount")
                    {
                        if (FeeAccount == null)
                        {
                            FeeAccount = new PartyMstData();
                        }
                    }
                    else if(propertyName=="Exam")
                    {
                        if (Exam == null)
                        {
                            Exam = new CommonMstData();
                        }
                    }
                    else if(propertyName=="GradeStructure")
                    {
                        if(GradeStructure==null)
                        {
                            GradeStructure = new CommonMstData();
                        }
                    }
                    else if(propertyName=="Grade")
                    {
                        if (Grade == null)
                        {
                            Grade = new CommonMstData();
                        }
                    }
                    else if(propertyName=="Teacher")
                    {
                        if (Teacher == null)
                        {
                            Teacher = new CommonMstData();
                        }
                    }
                    else if(propertyName=="Subject")
                    {
                        if (Subject == null)
                        {
                            Subject = new CommonMstData();
                        }
                    }
                    else if(propertyName=="SubjectType")
                    {
                        if (SubjectType == null)
                        {
                            SubjectType = new CommonMstData();
                        }
                    }
                    else if(propertyName=="ExamType")
                    {
                        if (ExamType == null)
                        {
                            ExamType = new CommonMstData();
                        }
                    }
                    else if(propertyName=="FeeStructure")
                    {
                        if (FeeStructure == null)
                        {
                            FeeStructure = new CommonMstData();
                        }
                    }
                    else if(propertyName=="VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "LateFeeAmount" || propertyName == "FeeAmount" )
                    {
                        // Setting PayableAmount re-enters this method and calls UpdateSummaryData
                        // in the PayableAmount branch. The next line then calls it again, so one
                        // fee change refreshes the summary twice.
                        PayableAmount = FeeAmount + LateFeeAmount;
                        // UpdateSummaryData runs after PayableAmount is already updated, so the
                        // view model reads the new total.
                        _viewModel.UpdateSummaryData();
                    }
                    else if(propertyName=="AmountPaid" || propertyName=="Discount")
                    {                       
                        // Setting BalanceDue goes through its setter, which only raises the event,
                        // because BalanceDue has no branch of its own.
                        BalanceDue = PayableAmount - (AmountPaid+Discount);
                        // The body update comes before the summary update, so the summary is
                        // refreshed after the row amounts are pushed back.
                        _viewModel.UpdateAmountPaidInBody();
                        _viewModel.UpdateSummaryData();
                    }
                    else if(propertyName=="PayableAmount")
                    {                        
                        // Reached both when PayableAmount is set directly and when it is derived
                        // from the fee amounts above.
                        _viewModel.UpdateSummaryData();
                    }
                    else if (propertyName == "MarksObtained")
                    {
                        // Example: with MaxMarks 100, entering 120 stores 120 in
                        // MarksObtainedForImport and resets MarksObtained to 0. Entering exactly
                        // 100 passes, because only values strictly greater are rejected.
                        if (MarksObtained > MaxMarks)
                        {
                            // The backing field is read here; it still holds the rejected value,
                            // because the setter assigned it before calling this method.
                            MarksObtainedForImport = marksObtained;
                            // This assignment re-enters the method; with a MaxMarks of zero or
                            // more, zero passes the check and the chain ends.
                            MarksObtained = decimal.Zero;
                        }
                    }
                    else if(propertyName=="Subject1")
                    {
                        if(Subject1==null)
                        {
                            Subject1 = new CommonMstData();
                        }
                    }
                    else if(propertyName=="Subject2")
                    {
                        if(Subject2==null)
                        {
                            Subject2 = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Marks1" || propertyName=="Marks2"||propertyName=="Marks3" || propertyName == "Marks4")
                    {
                        // Example: 20 + 25 + 30 + 30 = 105. With MaxMarks 100 that total is then
                        // moved to MarksObtainedForImport, and MarksObtained becomes 0.
                        MarksObtained = Marks1 + Marks2 + Marks3 + Marks4;
                    }
                }
            }
        }
        /// <summary>
        /// This fills Class, Section, RollNo and MobileNo for the given student from one stored
        /// procedure call. It runs synchronously inside the EWStudent setter. When the result
        /// string is null or empty, these fields are left cleared.
        /// </summary>
        private void GetStudentClassSectionRollNo(long studentId)
        {
            // The request is a Student element wrapping one StudentData element that carries the
            // id as its StudentId attribute.
            XElement xEle = new XElement("Student",new XElement("StudentData",new XAttribute("StudentId",studentId)));
            // The procedure name and transaction type are the ToString forms of their enum values.
            // The call blocks the thread that set EWStudent until the database answers.
            string xml = new DataConnHelper().GetResultFromDataBase(SPName.SP_EWISM_STUDENTDATA_MOBILE_GET.ToString(), xEle, TransType.ESM_STUDENTDATA_INT_MOBILE.ToString());
            // Resetting before reading the reply means a field the reply does not mention ends up
            // empty instead of keeping the last student's value.
            Class = new CommonMstData();
            Section = new CommonMstData();
            RollNo = string.Empty;
            MobileNo = string.Empty;
            // A null or empty reply leaves all four fields in their cleared state, with no error
            // raised.
            if(!String.IsNullOrEmpty(xml))
            {
                // XElement.Parse throws on text that is not well-formed XML, and nothing here
                // catches it, so the exception reaches whoever set EWStudent.
                var xEleList = XElement.Parse(xml);
                // Each child element is applied in turn, so when several carry the same attribute
                // the last one wins. A missing attribute leaves that field cleared.
                foreach (var eList in xEleList.Elements())
                {
                    if (eList.Attribute("ClassId") != null)
                    {
                        // The Id text is matched against the view model's ClassList. If the helper
                        // returns null, the Class setter's null branch replaces it with an empty
                        // instance.
                        CommonMstData cData = new ListHelper().GetCommonMstDataByGivenList(eList.Attribute("ClassId").Value, _viewModel.ClassList);
                        Class = cData;
                    }
                    if (eList.Attribute("SectionId") != null)
                    {
                        // Sections are resolved the same way against the view model's SectionList.
                        CommonMstData cData = new ListHelper().GetCommonMstDataByGivenList(eList.Attribute("SectionId").Value, _viewModel.SectionList);
                        Section = cData;
                    }
                    if(eList.Attribute("RollNo")!=null)
                    {
                        // RollNo and MobileNo are taken as raw attribute text, with no lookup or
                        // conversion.
                        RollNo = eList.Attribute("RollNo").Value;
                    }
                    if(eList.Attribute("MobileNo")!=null)
                    {
                        MobileNo = eList.Attribute("MobileNo").Value;
                    }
                }
            }
        }
    }
}
