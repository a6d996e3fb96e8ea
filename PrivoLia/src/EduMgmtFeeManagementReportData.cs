/*
 * Holds one flat record of values that fee, receipt, attendance, marks and student-list screens or
 * reports can read and bind to, and reports changes to part of them through
 * INotifyPropertyChanged. All state lives in private fields that start with non-null defaults:
 * empty strings, zeros, the construction-time clock for the three dates, and a fresh CommonMstData
 * for each object-valued slot. Most setters store the value and then call FirePropertyChanged,
 * which raises PropertyChanged and, for some CommonMstData properties, swaps a null for a new
 * instance by calling the setter again. About a third of the properties store silently, including
 * every one of the twelve-slot F1 to F12 families. Six read-only properties turn the three
 * DateTime values into fixed-format text each time they are read. Nothing here validates input or
 * computes one amount from another.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Each instance carries its own copy of every value; there are no static members, so two
    /// report rows never share state. Every property can be read and written except the six
    /// date-text properties. No setter checks ranges, nulls or consistency between related values,
    /// so any rule tying them together has to be kept by the code that fills the object.
    /// </summary>
    public class EduMgmtFeeManagementReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both initializers read DateTime.Now separately while the object is being constructed, so
        /// FromDate and ToDate start at local time, time of day included, and toDate can be a few
        /// ticks later than fromDate. Nothing in the class keeps FromDate at or before ToDate
        /// afterwards.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
      
        /// <summary>
        /// String fields start as string.Empty, so reading a fresh instance gives "" rather than
        /// null; the setters do not guard against null, so a caller that assigns null will read
        /// null back.
        /// </summary>
        private string stdClass = string.Empty;
        private string stdSubjects = string.Empty;
        private string academicYear = string.Empty;
        private string date = string.Empty;
        private string branch = string.Empty;
        private string voucherNo = string.Empty;
        private string userName = string.Empty;
        private string admissionNo = string.Empty;
        private string student = string.Empty;
        private string section = string.Empty;
        private string rollNo = string.Empty;
        private string feeStructure = string.Empty;
        private string executive = string.Empty;
        private string remarks = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        /// <summary>
        /// VoucherType is one of the string values whose setter raises a change notification;
        /// neighbours such as RefBillNo, RefBillDate and LineInfo store without one.
        /// </summary>
        private string voucherType = string.Empty;
        private string lineInfo = string.Empty;
        /// <summary>
        /// Monetary and count fields are decimal, which stores base-10 fractions exactly: adding
        /// 0.10 and 0.20 gives exactly 0.30, with no binary rounding residue when amounts are
        /// summed elsewhere.
        /// </summary>
        private decimal disc = 0;
        private string father = string.Empty;
        private string mother = string.Empty;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string mobileNo = string.Empty;
        /// <summary>
        /// FeeAmount and LateFeeAmount are kept apart; the class never adds them, so a fee of 1000
        /// with a late fee of 50 reads back as 1000 and 50, with no combined 1050 stored anywhere.
        /// </summary>
        private decimal feeAmount = 0;
        private string feeComponent = string.Empty;
        private string cashBankAccount = string.Empty;
        private string cashCardAccount = string.Empty;
        private string bankName = string.Empty;
        private string instrumentNo = string.Empty;
        private string instrumentDate = string.Empty;
        private string instrumentType = string.Empty;
        private string instrumentDetails = string.Empty;
        /// <summary>
        /// LateFeeAmount, ReceivedAmount and CancelledAmount are independent slots starting at 0;
        /// recording a cancellation does not reduce ReceivedAmount or change Balance.
        /// </summary>
        private decimal lateFeeAmount = 0;
        private decimal receivedAmount = 0;
        private decimal cancelledAmount = 0;
        private string reason = string.Empty;
        /// <summary>
        /// Cash and Card are separate figures; TotalAmount is not their sum, so with Cash 300 and
        /// Card 200 on a new instance TotalAmount still reads 0 until it is assigned.
        /// </summary>
        private decimal cash = 0;
        private decimal card = 0;
        private decimal totalAmount = 0;
        /// <summary>
        /// Balance starts at 0 and is only ever what was last assigned; no other property updates
        /// it.
        /// </summary>
        private decimal balance = 0;
        private string cancelled = string.Empty;
        /// <summary>
        /// ByStudent starts at 1 and ByAdmissionNo at 0. The two are plain ints with no link
        /// between them, so setting one leaves the other unchanged and both can be 1 at once.
        /// </summary>
        private int byStudent = 1;
        private int byAdmissionNo = 0;
        /// <summary>
        /// Address is a single string stored independently of Address1, Address2 and Address3; the
        /// class never joins the parts into it.
        /// </summary>
        private string address = string.Empty;
        /// <summary>
        /// Each CommonMstData field gets its own new object when this instance is constructed, so
        /// the default is never null and changing the contents of one instance's StudentClass does
        /// not touch another instance's.
        /// </summary>
        private CommonMstData studentAcademicYear = new CommonMstData();
        private CommonMstData studentClass = new CommonMstData();
        private CommonMstData studentSection = new CommonMstData();
        /// <summary>
        /// DueDate and the other date-like fields below that are typed string are stored as given,
        /// with no parsing or format check, unlike fromDate, toDate and asAtDate, which are
        /// DateTime.
        /// </summary>
        private string dueDate = string.Empty;
        private CommonMstData exams = new CommonMstData();
        private CommonMstData clsStudent = new CommonMstData();
        /// <summary>
        /// Month is kept as text, not as a number or a DateTime.
        /// </summary>
        private string month = string.Empty;
        /// <summary>
        /// Attendance figures are decimal, so half days such as 0.5 fit; nothing relates them, and
        /// Present plus Absent is never checked against WorkingDays.
        /// </summary>
        private decimal workingDays = 0;
        private decimal leave = 0;
        private decimal halfLeave = 0;
        private decimal present = 0;
        private decimal absent = 0;
        /// <summary>
        /// TotalMarks is a string while marksObtained below is decimal, so the class does no
        /// arithmetic between them.
        /// </summary>
        private string totalMarks = string.Empty;
        /// <summary>
        /// Fifteen numbered subject slots, subject1 through subject15, each an independent string
        /// that starts empty.
        /// </summary>
        private string subject1 = string.Empty;
        private string subject2 = string.Empty;
        private string subject3 = string.Empty;
        private string subject4 = string.Empty;
        private string subject5 = string.Empty;
        private string subject6 = string.Empty;
        private string subject7 = string.Empty;
        private string subject8 = string.Empty;
        private string subject9 = string.Empty;
        private string subject10 = string.Empty;
        private string subject11 = string.Empty;
        private string subject12 = string.Empty;
        private string subject13 = string.Empty;
        private string subject14 = string.Empty;
        private string subject15 = string.Empty;
        private decimal marksObtained = 0;
        private decimal finalAmount = 0;
        private string feeAccount = string.Empty;
        private string message = string.Empty;
        private string assigningDate = string.Empty;
        private string teacher = string.Empty;
        private string subject = string.Empty;
        /// <summary>
        /// HeaderBranch is a CommonMstData object, separate from the plain string branch field; the
        /// class keeps the two independent.
        /// </summary>
        private CommonMstData headerBranch = new CommonMstData();
        /// <summary>
        /// pPD starts at 0 and is exposed through the PPD property, which raises a notification
        /// named "PPD".
        /// </summary>
        private decimal pPD = 0;
        private string routeNo = string.Empty;
        /// <summary>
        /// groupComponent and isTransportationFee are int rather than bool, so any nonzero value
        /// can be stored and read back unchanged; the class does not restrict them to 0 and 1.
        /// </summary>
        private int groupComponent = 0;
        private int isTransportationFee = 0;
        /// <summary>
        /// asAtDate, like the range dates, is taken from the local clock when the instance is
        /// created and drives four of the date-text properties.
        /// </summary>
        private DateTime asAtDate = DateTime.Now;


        /// <summary>
        /// Five numbered formula strings, each raising its own notification when set.
        /// </summary>
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
        private string address3 = string.Empty;
        /// <summary>
        /// inactive is an int flag with no notification; any integer is accepted.
        /// </summary>
        private int inactive = 0;
        private string studentStatus = string.Empty;
        /// <summary>
        /// acdClass and acdSection are separate from stdClass, section and the StudentClass and
        /// StudentSection objects; assigning one never updates the others.
        /// </summary>
        private string acdClass = string.Empty;
        private string acdSection = string.Empty;
        private string menuItemName = string.Empty;
        /// <summary>
        /// studentFeeComponent starts as its own new CommonMstData, but it is not among the names
        /// FirePropertyChanged watches, so a null assigned later stays null.
        /// </summary>
        private CommonMstData studentFeeComponent = new CommonMstData();
        /// <summary>
        /// Start of seven twelve-slot families: fee amount, late fee, received amount, balance, due
        /// date, discount and cancelled amount, each numbered 1 to 12. Slot n in one family lines
        /// up with slot n in another only by its number, and there is no array or indexer, so code
        /// that works on a given slot has to name its property directly.
        /// </summary>
        private decimal f1FeeAmount = 0;
        private decimal f2FeeAmount = 0;
        private decimal f3FeeAmount = 0;
        private decimal f4FeeAmount = 0;
        private decimal f5FeeAmount = 0;
        private decimal f6FeeAmount = 0;
        private decimal f7FeeAmount = 0;
        private decimal f8FeeAmount = 0;
        private decimal f9FeeAmount = 0;
        private decimal f10FeeAmount = 0;
        private decimal f11FeeAmount = 0;
        private decimal f12FeeAmount = 0;
        /// <summary>
        /// Late fees per slot are kept apart from the fee amounts; F3LateFee is not added into
        /// F3FeeAmount or F3Balance.
        /// </summary>
        private decimal f1LateFee = 0;
        private decimal f2LateFee = 0;
        private decimal f3LateFee = 0;
        private decimal f4LateFee = 0;
        private decimal f5LateFee = 0;
        private decimal f6LateFee = 0;
        private decimal f7LateFee = 0;
        private decimal f8LateFee = 0;
        private decimal f9LateFee = 0;
        private decimal f10LateFee = 0;
        private decimal f11LateFee = 0;
        private decimal f12LateFee = 0;
        /// <summary>
        /// Received amount per slot; the class never sums these twelve into the single
        /// receivedAmount field.
        /// </summary>
        private decimal f1ReceivedAmount = 0;
        private decimal f2ReceivedAmount = 0;
        private decimal f3ReceivedAmount = 0;
        private decimal f4ReceivedAmount = 0;
        private decimal f5ReceivedAmount = 0;
        private decimal f6ReceivedAmount = 0;
        private decimal f7ReceivedAmount = 0;
        private decimal f8ReceivedAmount = 0;
        private decimal f9ReceivedAmount = 0;
        private decimal f10ReceivedAmount = 0;
        private decimal f11ReceivedAmount = 0;
        private decimal f12ReceivedAmount = 0;
        /// <summary>
        /// Balance per slot is stored as given; with F1FeeAmount 500 and F1ReceivedAmount 200,
        /// F1Balance still reads 0 unless a caller sets it to 300.
        /// </summary>
        private decimal f1Balance = 0;
        private decimal f2Balance = 0;
        private decimal f3Balance = 0;
        private decimal f4Balance = 0;
        private decimal f5Balance = 0;
        private decimal f6Balance = 0;
        private decimal f7Balance = 0;
        private decimal f8Balance = 0;
        private decimal f9Balance = 0;
        private decimal f10Balance = 0;
        private decimal f11Balance = 0;
        private decimal f12Balance = 0;
        /// <summary>
        /// Due dates per slot are text, so they sort and compare as strings, not as dates.
        /// </summary>
        private string f1DueDate = string.Empty;
        private string f2DueDate = string.Empty;
        private string f3DueDate = string.Empty;
        private string f4DueDate = string.Empty;
        private string f5DueDate = string.Empty;
        private string f6DueDate = string.Empty;
        private string f7DueDate = string.Empty;
        private string f8DueDate = string.Empty;
        private string f9DueDate = string.Empty;
        private string f10DueDate = string.Empty;
        private string f11DueDate = string.Empty;
        private string f12DueDate = string.Empty;
        /// <summary>
        /// Discount per slot, independent of the single disc field.
        /// </summary>
        private decimal f1Disc = 0;
        private decimal f2Disc = 0;
        private decimal f3Disc = 0;
        private decimal f4Disc = 0;
        private decimal f5Disc = 0;
        private decimal f6Disc = 0;
        private decimal f7Disc = 0;
        private decimal f8Disc = 0;
        private decimal f9Disc = 0;
        private decimal f10Disc = 0;
        private decimal f11Disc = 0;
        private decimal f12Disc = 0;
        /// <summary>
        /// allStudents is an int that raises a notification when set, unlike the slot families on
        /// either side of it.
        /// </summary>
        private int allStudents = 0;
        /// <summary>
        /// Cancelled amount per slot, the seventh of the twelve-slot families; like the others,
        /// none of them raise notifications.
        /// </summary>
        private decimal f1CancelledAmount = 0;
        private decimal f2CancelledAmount = 0;
        private decimal f3CancelledAmount = 0;
        private decimal f4CancelledAmount = 0;
        private decimal f5CancelledAmount = 0;
        private decimal f6CancelledAmount = 0;
        private decimal f7CancelledAmount = 0;
        private decimal f8CancelledAmount = 0;
        private decimal f9CancelledAmount = 0;
        private decimal f10CancelledAmount = 0;
        private decimal f11CancelledAmount = 0;
        private decimal f12CancelledAmount = 0;



        /// <summary>
        /// MenuItemName, StudentStatus, Inactive and Address3 store without raising
        /// PropertyChanged, so a bound view only shows a new value when it reads the property again
        /// for some other reason.
        /// </summary>
        public string MenuItemName
        {
            get { return menuItemName; }
            set { menuItemName = value; }
        }
        public string StudentStatus
        {
            get { return studentStatus; }
            set { studentStatus = value; }
        }
        public int Inactive
        {
            get { return inactive; }
            set { inactive = value; }
        }
        public string Address3
        {
            get { return address3; }
            set { address3 = value; }
        }
        /// <summary>
        /// The setter stores first and only then raises the event, so any handler that reads
        /// Formula1 already sees the new value. The event fires on every assignment, even when the
        /// same value is assigned again.
        /// </summary>
        public string Formula1
        {
            get { return formula1; }
            set
            {
                formula1 = value;
                FirePropertyChanged("Formula1");
            }
        }
        public string Formula2
        {
            get { return formula2; }
            set
            {
                formula2 = value;
                FirePropertyChanged("Formula2");
            }
        }
        public string Formula3
        {
            get { return formula3; }
            set
            {
                formula3 = value;
                FirePropertyChanged("Formula3");
            }
        }
        public string Formula4
        {
            get { return formula4; }
            set
            {
                formula4 = value;
                FirePropertyChanged("Formula4");
            }
        }
        public string Formula5
        {
            get { return formula5; }
            set
            {
                formula5 = value;
                FirePropertyChanged("Formula5");
            }
        }
        /// <summary>
        /// Assigning AsAtDate raises "AsAtDate" only; the four text properties below are not
        /// announced under their own names, so a view bound to one of them is not told that its
        /// text has changed.
        /// </summary>
        public DateTime AsAtDate
        {
            get { return asAtDate; }
            set
            {
                asAtDate = value;
                FirePropertyChanged("AsAtDate");
            }
        }
        /// <summary>
        /// Recomputed from asAtDate on every read, so it never falls out of step with the stored
        /// date. It uses exactly the same pattern as AsAtDateAsyyyyMMdd, so the two always return
        /// identical text.
        /// </summary>
        public string AsAtDateAsString
        {
            // The custom pattern drops the time of day; a value with month 3 and day 5 gives the
            // four-digit year followed by "-03-05". DateTime.ToString uses the current culture's
            // calendar, so the year digits follow that calendar.
            get { return asAtDate.ToString("yyyy-MM-dd"); }
        }
        public string AsAtDateAsyyyyMMdd
        {
            get { return asAtDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Day first: a value with day 5 and month 3 gives "05-03-" followed by the four-digit
        /// year.
        /// </summary>
        public string AsAtDateAsddMMyyyy
        {
            get { return asAtDate.ToString("dd-MM-yyyy"); }
        }
        /// <summary>
        /// Month first: the same day 5, month 3 value gives "03-05-" followed by the year, so the
        /// two day-month orders are easy to swap by mistake.
        /// </summary>
        public string AsAtDateAsMMddyyyy
        {
            get { return asAtDate.ToString("MM-dd-yyyy"); }
        }
        /// <summary>
        /// Stored as an int and announced under "GroupComponent"; any integer is kept as given.
        /// </summary>
        public int GroupComponent
        {
            get { return groupComponent; }
            set
            {
                groupComponent = value;
                FirePropertyChanged("GroupComponent");
            }
        }
        public int IsTransportationFee
        {
            get { return isTransportationFee; }
            set
            {
                isTransportationFee = value;
                FirePropertyChanged("IsTransportationFee");
            }
        }
        /// <summary>
        /// RouteNo is a string, so route numbers keep any leading zeros and are never parsed.
        /// </summary>
        public string RouteNo
        {
            get { return routeNo; }
            set
            {
                routeNo = value;
                FirePropertyChanged("RouteNo");
            }
        }
        public decimal PPD
        {
            get { return pPD; }
            set
            {
                pPD = value;
                FirePropertyChanged("PPD");
            }
        }
        /// <summary>
        /// Assigning null here raises two notifications when there are listeners:
        /// FirePropertyChanged sees the null and assigns a new CommonMstData through this same
        /// setter, which stores it and raises "HeaderBranch" again. With no listeners, the null
        /// stays.
        /// </summary>
        public CommonMstData HeaderBranch
        {
            get { return headerBranch; }
            set
            {
                headerBranch = value;
                FirePropertyChanged("HeaderBranch");
            }
        }
        public string Teacher
        {
            get { return teacher; }
            set
            {
                teacher = value;
                FirePropertyChanged("Teacher");
            }
        }
        public string Subject
        {
            get { return subject; }
            set
            {
                subject = value;
                FirePropertyChanged("Subject");
            }
        }
        /// <summary>
        /// AssigningDate is text like the other string dates, with no DateTime behind it.
        /// </summary>
        public string AssigningDate
        {
            get { return assigningDate; }
            set
            {
                assigningDate = value;
                FirePropertyChanged("AssigningDate");
            }
        }

        public string Message
        {
            get { return message; }
            set
            {
                message = value;
                FirePropertyChanged("Message");
            }
        }

        /// <summary>
        /// FeeAccount is a string, unrelated to CashBankAccount and CashCardAccount, which store
        /// without notification.
        /// </summary>
        public string FeeAccount
        {
            get { return feeAccount; }
            set
            {
                feeAccount = value;
                FirePropertyChanged("FeeAccount");
            }
        }

        /// <summary>
        /// FinalAmount is stored as given; the class does not derive it from FeeAmount, Disc or
        /// LateFeeAmount.
        /// </summary>
        public decimal FinalAmount
        {
            get { return finalAmount; }
            set
            {
                finalAmount = value;
                FirePropertyChanged("FinalAmount");
            }
        }

        /// <summary>
        /// Raises "StudentFeeComponent", but that name has no branch in FirePropertyChanged, so
        /// unlike HeaderBranch or Exams a null assigned here is kept and handed to listeners as
        /// null.
        /// </summary>
        public CommonMstData StudentFeeComponent
        {
            get { return studentFeeComponent; }
            set
            {
                studentFeeComponent = value;
                FirePropertyChanged("StudentFeeComponent");
            }
        }

        /// <summary>
        /// Auto-property backed by a compiler-generated field; it starts at 0 and never raises a
        /// notification.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// MarksObtained stores without notification, while the fifteen subject slots and
        /// TotalMarks below do raise one.
        /// </summary>
        public decimal MarksObtained
        {
            get { return marksObtained; }
            set
            {
                marksObtained = value;
            }
        }

        /// <summary>
        /// Subject1 is the first of fifteen slots with the same pattern: the value is stored, then
        /// an event carrying the slot's own name is raised, so each slot can be refreshed on its
        /// own.
        /// </summary>
        public string Subject1
        {
            get { return subject1; }
            set
            {
                subject1 = value;
                FirePropertyChanged("Subject1");
            }
        }

        public string Subject2
        {
            get { return subject2; }
            set
            {
                subject2 = value;
                FirePropertyChanged("Subject2");
            }
        }

        public string Subject3
        {
            get { return subject3; }
            set
            {
                subject3 = value;
                FirePropertyChanged("Subject3");
            }
        }

        public string Subject4
        {
            get { return subject4; }
            set
            {
                subject4 = value;
                FirePropertyChanged("Subject4");
            }
        }

        public string Subject5
        {
            get { return subject5; }
            set
            {
                subject5 = value;
                FirePropertyChanged("Subject5");
            }
        }

        public string Subject6
        {
            get { return subject6; }
            set
            {
                subject6 = value;
                FirePropertyChanged("Subject6");
            }
        }

        public string Subject7
        {
            get { return subject7; }
            set
            {
                subject7 = value;
                FirePropertyChanged("Subject7");
            }
        }

        public string Subject8
        {
            get { return subject8; }
            set
            {
                subject8 = value;
                FirePropertyChanged("Subject8");
            }
        }

        public string Subject9
        {
            get { return subject9; }
            set
            {
                subject9 = value;
                FirePropertyChanged("Subject9");
            }
        }

        public string Subject10
        {
            get { return subject10; }
            set
            {
                subject10 = value;
                FirePropertyChanged("Subject10");
            }
        }

        public string Subject11
        {
            get { return subject11; }
            set
            {
                subject11 = value;
                FirePropertyChanged("Subject11");
            }
        }

        public string Subject12
        {
            get { return subject12; }
            set
            {
                subject12 = value;
                FirePropertyChanged("Subject12");
            }
        }

        public string Subject13
        {
            get { return subject13; }
            set
            {
                subject13 = value;
                FirePropertyChanged("Subject13");
            }
        }

        public string Subject14
        {
            get { return subject14; }
            set
            {
                subject14 = value;
                FirePropertyChanged("Subject14");
            }
        }

        public string Subject15
        {
            get { return subject15; }
            set
            {
                subject15 = value;
                FirePropertyChanged("Subject15");
            }
        }

        /// <summary>
        /// TotalMarks is a string; no total is computed from MarksObtained or the subject slots.
        /// </summary>
        public string TotalMarks
        {
            get { return totalMarks; }
            set
            {
                totalMarks = value;
                FirePropertyChanged("TotalMarks");
            }
        }

        public string Month
        {
            get { return month; }
            set
            {
                month = value;
                FirePropertyChanged("Month");
            }
        }

        /// <summary>
        /// WorkingDays, Leave, HalfLeave, Present and Absent each notify on their own; setting
        /// Present to 18.5 leaves WorkingDays and Absent exactly as they were.
        /// </summary>
        public decimal WorkingDays
        {
            get { return workingDays; }
            set
            {
                workingDays = value;
                FirePropertyChanged("WorkingDays");
            }
        }

        public decimal Leave
        {
            get { return leave; }
            set
            {
                leave = value;
                FirePropertyChanged("Leave");
            }
        }

        public decimal HalfLeave
        {
            get { return halfLeave; }
            set
            {
                halfLeave = value;
                FirePropertyChanged("HalfLeave");
            }
        }

        public decimal Present
        {
            get { return present; }
            set
            {
                present = value;
                FirePropertyChanged("Present");
            }
        }

        public decimal Absent
        {
            get { return absent; }
            set
            {
                absent = value;
                FirePropertyChanged("Absent");
            }
        }

        /// <summary>
        /// Has a branch in FirePropertyChanged, so with listeners attached a null assignment is
        /// followed at once by a fresh CommonMstData and a second "ClsStudent" event.
        /// </summary>
        public CommonMstData ClsStudent
        {
            get { return clsStudent; }
            set
            {
                clsStudent = value;
                FirePropertyChanged("ClsStudent");
            }
        }

        /// <summary>
        /// Same null-replacement path as ClsStudent: the first event carries the null and the
        /// second carries the new instance, and the recursion stops there because the new value is
        /// no longer null.
        /// </summary>
        public CommonMstData Exams
        {
            get { return exams; }
            set
            {
                exams = value;
                FirePropertyChanged("Exams");
            }
        }

        /// <summary>
        /// DueDate stores without notification, unlike most of its neighbours.
        /// </summary>
        public string DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
            }
        }

        /// <summary>
        /// Listed in FirePropertyChanged's null check, so when there are listeners, reading
        /// StudentClass right after assigning null returns a new, empty CommonMstData rather than
        /// null.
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

        /// <summary>
        /// Raises "StudentSection" but has no null-replacement branch, so a null assigned here is
        /// read back as null.
        /// </summary>
        public CommonMstData StudentSection
        {
            get { return studentSection; }
            set
            {
                studentSection = value;
                FirePropertyChanged("StudentSection");
            }
        }
        /// <summary>
        /// This setter does not call FirePropertyChanged, so no listener hears of the change, and a
        /// null assigned here is read back as null even though FirePropertyChanged has a branch for
        /// this name.
        /// </summary>
        public CommonMstData StudentAcademicYear
        {
            get { return studentAcademicYear; }
            set
            {
                studentAcademicYear = value;
            }
        }

        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                FirePropertyChanged("Address");
            }
        }

        /// <summary>
        /// ByAdmissionNo and ByStudent notify separately; changing one raises only its own name.
        /// </summary>
        public int ByAdmissionNo
        {
            get { return byAdmissionNo; }
            set
            {
                byAdmissionNo = value;
                FirePropertyChanged("ByAdmissionNo");
            }
        }
        public int ByStudent
        {
            get { return byStudent; }
            set
            {
                byStudent = value;
                FirePropertyChanged("ByStudent");
            }
        }

        /// <summary>
        /// Cancelled is a string, independent of CancelledAmount and the twelve per-slot cancelled
        /// amounts.
        /// </summary>
        public string Cancelled
        {
            get { return cancelled; }
            set
            {
                cancelled = value;
                FirePropertyChanged("Cancelled");
            }
        }

        /// <summary>
        /// Balance raises "Balance" on every set, but no other setter touches it, so a new received
        /// amount does not change it.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }

        /// <summary>
        /// TotalAmount notifies on its own; assigning Cash or Card raises only their own names and
        /// leaves TotalAmount alone.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }

        public decimal Card
        {
            get { return card; }
            set
            {
                card = value;
                FirePropertyChanged("Card");
            }
        }

        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");
            }
        }


        /// <summary>
        /// Reason stores without raising PropertyChanged.
        /// </summary>
        public string Reason
        {
            get { return reason; }
            set
            {
                reason = value;
            }
        }
        public decimal ReceivedAmount
        {
            get { return receivedAmount; }
            set
            {
                receivedAmount = value;
                FirePropertyChanged("ReceivedAmount");
            }
        }

        public decimal CancelledAmount
        {
            get { return cancelledAmount; }
            set
            {
                cancelledAmount = value;
                FirePropertyChanged("CancelledAmount");
            }
        }

        /// <summary>
        /// FeeAmount is the single-fee figure, separate from the F1 to F12 fee amounts; the class
        /// never sums the slots into it.
        /// </summary>
        public decimal FeeAmount
        {
            get { return feeAmount; }
            set
            {
                feeAmount = value;
                FirePropertyChanged("FeeAmount");
            }
        }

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
        /// InstrumentDetails, InstrumentType and InstrumentDate notify, while InstrumentNo, three
        /// properties below, stores silently.
        /// </summary>
        public string InstrumentDetails
        {
            get { return instrumentDetails; }
            set
            {
                instrumentDetails = value;
                FirePropertyChanged("InstrumentDetails");
            }
        }

        public string InstrumentType
        {
            get { return instrumentType; }
            set
            {
                instrumentType = value;
                FirePropertyChanged("InstrumentType");
            }
        }

        public string InstrumentDate
        {
            get { return instrumentDate; }
            set
            {
                instrumentDate = value;
                FirePropertyChanged("InstrumentDate");
            }
        }

        /// <summary>
        /// InstrumentNo stores without notification.
        /// </summary>
        public string InstrumentNo
        {
            get { return instrumentNo; }
            set
            {
                instrumentNo = value;
            }
        }

        public string BankName
        {
            get { return bankName; }
            set
            {
                bankName = value;
                FirePropertyChanged("BankName");
            }
        }

        /// <summary>
        /// CashBankAccount and CashCardAccount store without notification and are not linked to
        /// BankName.
        /// </summary>
        public string CashBankAccount
        {
            get { return cashBankAccount; }
            set
            {
                cashBankAccount = value;
            }
        }
        public string CashCardAccount
        {
            get { return cashCardAccount; }
            set
            {
                cashCardAccount = value;
            }
        }
        
        /// <summary>
        /// FeeComponent is a plain string, independent of the StudentFeeComponent object.
        /// </summary>
        public string FeeComponent
        {
            get { return feeComponent; }
            set
            {
                feeComponent = value;
                FirePropertyChanged("FeeComponent");
            }
        }

        /// <summary>
        /// FromDate raises "FromDate" only; FromDateAsyyyyMMdd is not announced.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }
        /// <summary>
        /// Reads through the FromDate property rather than the field, so it always reflects the
        /// last assigned value, formatted with the time of day dropped.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }
        

        /// <summary>
        /// ToDate raises "ToDate" only; ToDateAsyyyyMMdd is not announced.
        /// </summary>
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }
        /// <summary>
        /// Formats the same way as FromDateAsyyyyMMdd, so a range from the start of one day to the
        /// end of the next still reads as two whole dates with no times.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// StdClass is text, while StudentClass holds a CommonMstData and AcdClass is a third
        /// string; setting one never updates the others.
        /// </summary>
        public string StdClass
        {
            get { return stdClass; }
            set
            {
                stdClass = value;
                FirePropertyChanged("StdClass");
            }
        }

        /// <summary>
        /// StdSubjects is one string, separate from the fifteen numbered subject slots.
        /// </summary>
        public string StdSubjects
        {
            get { return stdSubjects; }
            set
            {
                stdSubjects = value;
                FirePropertyChanged("StdSubjects");
            }
        }
        

        /// <summary>
        /// AcademicYear is text and notifies; StudentAcademicYear is the object form and does not.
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
        /// <summary>
        /// Date is a string, separate from FromDate, ToDate and AsAtDate, and its setter raises
        /// nothing.
        /// </summary>
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
            }
        }

        /// <summary>
        /// Branch stores without notification and is independent of HeaderBranch.
        /// </summary>
        public string Branch
        {
            get { return branch; }
            set
            {
                branch = value;
            }
        }

        /// <summary>
        /// VoucherNo stores without notification; only VoucherType among the voucher fields
        /// notifies.
        /// </summary>
        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
            }
        }

        /// <summary>
        /// UserName raises "UserName" on each set.
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                FirePropertyChanged("UserName");
            }
        }

        /// <summary>
        /// AdmissionNo is text, so leading zeros are kept and values compare as strings.
        /// </summary>
        public string AdmissionNo
        {
            get { return admissionNo; }
            set
            {
                admissionNo = value;
                FirePropertyChanged("AdmissionNo");
            }
        }

        /// <summary>
        /// Student, Section and AdmissionNo each notify under their own names.
        /// </summary>
        public string Student
        {
            get { return student; }
            set
            {
                student = value;
                FirePropertyChanged("Student");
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
        /// RollNo is a string that stores without notification.
        /// </summary>
        public string RollNo
        {
            get { return rollNo; }
            set
            {
                rollNo = value;
            }
        }

        /// <summary>
        /// FeeStructure, Executive and Remarks store without notification.
        /// </summary>
        public string FeeStructure
        {
            get { return feeStructure; }
            set
            {
                feeStructure = value;
            }
        }
        public string Executive
        {
            get { return executive; }
            set
            {
                executive = value;
            }
        }
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
            }
        }

        /// <summary>
        /// RefBillNo and RefBillDate are plain strings with no notification; RefBillDate is not
        /// parsed.
        /// </summary>
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
            }
        }

        public string RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
            }
        }

        public string VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }

        /// <summary>
        /// LineInfo stores without notification.
        /// </summary>
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
            }
        }

        /// <summary>
        /// Disc is the single discount figure, separate from F1Disc to F12Disc, and raises "Disc".
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        /// <summary>
        /// Father and Mother notify, while Address1 and Address2 below do not.
        /// </summary>
        public string Father
        {
            get { return father; }
            set
            {
                father = value;
                FirePropertyChanged("Father");
            }
        }

        public string Mother
        {
            get { return mother; }
            set
            {
                mother = value;
                FirePropertyChanged("Mother");
            }
        }

        /// <summary>
        /// Address1 and Address2 are stored without notification and are never combined into
        /// Address.
        /// </summary>
        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
            }
        }

        public string Address2
        {
            get { return address2; }
            set
            {
                address2 = value;
            }
        }

        /// <summary>
        /// City and MobileNo notify; MobileNo is text, so any formatting or leading zeros are kept
        /// as given.
        /// </summary>
        public string City
        {
            get { return city; }
            set
            {
                city = value;
                FirePropertyChanged("City");
            }
        }

        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }

        /// <summary>
        /// First slot of the fee-amount family; all twelve store silently, so a bound view has to
        /// re-read them to show new values.
        /// </summary>
        public decimal F1FeeAmount
        {
            get { return f1FeeAmount; }
            set
            {
                f1FeeAmount = value;
            }
        }
        public decimal F2FeeAmount
        {
            get { return f2FeeAmount; }
            set
            {
                f2FeeAmount = value;
            }
        }
        public decimal F3FeeAmount
        {
            get { return f3FeeAmount; }
            set
            {
                f3FeeAmount = value;
            }
        }
        public decimal F4FeeAmount
        {
            get { return f4FeeAmount; }
            set
            {
                f4FeeAmount = value;
            }
        }
        public decimal F5FeeAmount
        {
            get { return f5FeeAmount; }
            set
            {
                f5FeeAmount = value;
            }
        }
        public decimal F6FeeAmount
        {
            get { return f6FeeAmount; }
            set
            {
                f6FeeAmount = value;
            }
        }
        public decimal F7FeeAmount
        {
            get { return f7FeeAmount; }
            set
            {
                f7FeeAmount = value;
            }
        }
        public decimal F8FeeAmount
        {
            get { return f8FeeAmount; }
            set
            {
                f8FeeAmount = value;
            }
        }
        public decimal F9FeeAmount
        {
            get { return f9FeeAmount; }
            set
            {
                f9FeeAmount = value;
            }
        }
        public decimal F10FeeAmount
        {
            get { return f10FeeAmount; }
            set
            {
                f10FeeAmount = value;
            }
        }
        public decimal F11FeeAmount
        {
            get { return f11FeeAmount; }
            set
            {
                f11FeeAmount = value;
            }
        }
        public decimal F12FeeAmount
        {
            get { return f12FeeAmount; }
            set
            {
                f12FeeAmount = value;
            }
        }
        /// <summary>
        /// First slot of the late-fee family; like every twelve-slot property, it has no
        /// notification.
        /// </summary>
        public decimal F1LateFee
        {
            get { return f1LateFee; }
            set
            {
                f1LateFee = value;
            }
        }
        public decimal F2LateFee
        {
            get { return f2LateFee; }
            set
            {
                f2LateFee = value;
            }
        }
        public decimal F3LateFee
        {
            get { return f3LateFee; }
            set
            {
                f3LateFee = value;
            }
        }
        public decimal F4LateFee
        {
            get { return f4LateFee; }
            set
            {
                f4LateFee = value;
            }
        }
        public decimal F5LateFee
        {
            get { return f5LateFee; }
            set
            {
                f5LateFee = value;
            }
        }
        public decimal F6LateFee
        {
            get { return f6LateFee; }
            set
            {
                f6LateFee = value;
            }
        }
        public decimal F7LateFee
        {
            get { return f7LateFee; }
            set
            {
                f7LateFee = value;
            }
        }
        public decimal F8LateFee
        {
            get { return f8LateFee; }
            set
            {
                f8LateFee = value;
            }
        }
        public decimal F9LateFee
        {
            get { return f9LateFee; }
            set
            {
                f9LateFee = value;
            }
        }
        public decimal F10LateFee
        {
            get { return f10LateFee; }
            set
            {
                f10LateFee = value;
            }
        }
        public decimal F11LateFee
        {
            get { return f11LateFee; }
            set
            {
                f11LateFee = value;
            }
        }
        public decimal F12LateFee
        {
            get { return f12LateFee; }
            set
            {
                f12LateFee = value;
            }
        }
        /// <summary>
        /// First slot of the received-amount family; the twelve slots are never totalled into
        /// ReceivedAmount.
        /// </summary>
        public decimal F1ReceivedAmount
        {
            get { return f1ReceivedAmount; }
            set
            {
                f1ReceivedAmount = value;
            }
        }
        public decimal F2ReceivedAmount
        {
            get { return f2ReceivedAmount; }
            set
            {
                f2ReceivedAmount = value;
            }
        }
        public decimal F3ReceivedAmount
        {
            get { return f3ReceivedAmount; }
            set
            {
                f3ReceivedAmount = value;
            }
        }
        public decimal F4ReceivedAmount
        {
            get { return f4ReceivedAmount; }
            set
            {
                f4ReceivedAmount = value;
            }
        }
        public decimal F5ReceivedAmount
        {
            get { return f5ReceivedAmount; }
            set
            {
                f5ReceivedAmount = value;
            }
        }
        public decimal F6ReceivedAmount
        {
            get { return f6ReceivedAmount; }
            set
            {
                f6ReceivedAmount = value;
            }
        }
        public decimal F7ReceivedAmount
        {
            get { return f7ReceivedAmount; }
            set
            {
                f7ReceivedAmount = value;
            }
        }
        public decimal F8ReceivedAmount
        {
            get { return f8ReceivedAmount; }
            set
            {
                f8ReceivedAmount = value;
            }
        }
        public decimal F9ReceivedAmount
        {
            get { return f9ReceivedAmount; }
            set
            {
                f9ReceivedAmount = value;
            }
        }
        public decimal F10ReceivedAmount
        {
            get { return f10ReceivedAmount; }
            set
            {
                f10ReceivedAmount = value;
            }
        }
        public decimal F11ReceivedAmount
        {
            get { return f11ReceivedAmount; }
            set
            {
                f11ReceivedAmount = value;
            }
        }
        public decimal F12ReceivedAmount
        {
            get { return f12ReceivedAmount; }
            set
            {
                f12ReceivedAmount = value;
            }
        }
        /// <summary>
        /// First slot of the balance family; it is not derived from the F1 fee, late fee, discount
        /// or received amounts.
        /// </summary>
        public decimal F1Balance
        {
            get { return f1Balance; }
            set
            {
                f1Balance = value;
            }
        }
        public decimal F2Balance
        {
            get { return f2Balance; }
            set
            {
                f2Balance = value;
            }
        }
        public decimal F3Balance
        {
            get { return f3Balance; }
            set
            {
                f3Balance = value;
            }
        }
        public decimal F4Balance
        {
            get { return f4Balance; }
            set
            {
                f4Balance = value;
            }
        }
        public decimal F5Balance
        {
            get { return f5Balance; }
            set
            {
                f5Balance = value;
            }
        }
        public decimal F6Balance
        {
            get { return f6Balance; }
            set
            {
                f6Balance = value;
            }
        }
        public decimal F7Balance
        {
            get { return f7Balance; }
            set
            {
                f7Balance = value;
            }
        }
        public decimal F8Balance
        {
            get { return f8Balance; }
            set
            {
                f8Balance = value;
            }
        }
        public decimal F9Balance
        {
            get { return f9Balance; }
            set
            {
                f9Balance = value;
            }
        }
        public decimal F10Balance
        {
            get { return f10Balance; }
            set
            {
                f10Balance = value;
            }
        }
        public decimal F11Balance
        {
            get { return f11Balance; }
            set
            {
                f11Balance = value;
            }
        }
        public decimal F12Balance
        {
            get { return f12Balance; }
            set
            {
                f12Balance = value;
            }
        }
        /// <summary>
        /// First slot of the due-date family, held as text with no parsing.
        /// </summary>
        public string F1DueDate
        {
            get { return f1DueDate; }
            set
            {
                f1DueDate = value;
            }
        }
        public string F2DueDate
        {
            get { return f2DueDate; }
            set
            {
                f2DueDate = value;
            }
        }
        public string F3DueDate
        {
            get { return f3DueDate; }
            set
            {
                f3DueDate = value;
            }
        }
        public string F4DueDate
        {
            get { return f4DueDate; }
            set
            {
                f4DueDate = value;
            }
        }
        public string F5DueDate
        {
            get { return f5DueDate; }
            set
            {
                f5DueDate = value;
            }
        }
        public string F6DueDate
        {
            get { return f6DueDate; }
            set
            {
                f6DueDate = value;
            }
        }
        public string F7DueDate
        {
            get { return f7DueDate; }
            set
            {
                f7DueDate = value;
            }
        }
        public string F8DueDate
        {
            get { return f8DueDate; }
            set
            {
                f8DueDate = value;
            }
        }
        public string F9DueDate
        {
            get { return f9DueDate; }
            set
            {
                f9DueDate = value;
            }
        }
        public string F10DueDate
        {
            get { return f10DueDate; }
            set
            {
                f10DueDate = value;
            }
        }
        public string F11DueDate
        {
            get { return f11DueDate; }
            set
            {
                f11DueDate = value;
            }
        }
        public string F12DueDate
        {
            get { return f12DueDate; }
            set
            {
                f12DueDate = value;
            }
        }
        /// <summary>
        /// First slot of the discount family, independent of Disc.
        /// </summary>
        public decimal F1Disc
        {
            get { return f1Disc; }
            set
            {
                f1Disc = value;
            }
        }
        public decimal F2Disc
        {
            get { return f2Disc; }
            set
            {
                f2Disc = value;
            }
        }
        public decimal F3Disc
        {
            get { return f3Disc; }
            set
            {
                f3Disc = value;
            }
        }
        public decimal F4Disc
        {
            get { return f4Disc; }
            set
            {
                f4Disc = value;
            }
        }
        public decimal F5Disc
        {
            get { return f5Disc; }
            set
            {
                f5Disc = value;
            }
        }
        public decimal F6Disc
        {
            get { return f6Disc; }
            set
            {
                f6Disc = value;
            }
        }
        public decimal F7Disc
        {
            get { return f7Disc; }
            set
            {
                f7Disc = value;
            }
        }
        public decimal F8Disc
        {
            get { return f8Disc; }
            set
            {
                f8Disc = value;
            }
        }
        public decimal F9Disc
        {
            get { return f9Disc; }
            set
            {
                f9Disc = value;
            }
        }
        public decimal F10Disc
        {
            get { return f10Disc; }
            set
            {
                f10Disc = value;
            }
        }
        public decimal F11Disc
        {
            get { return f11Disc; }
            set
            {
                f11Disc = value;
            }
        }
        public decimal F12Disc
        {
            get { return f12Disc; }
            set
            {
                f12Disc = value;
            }
        }
        /// <summary>
        /// AllStudents is an int and raises "AllStudents"; it is not linked to ByStudent or
        /// ByAdmissionNo.
        /// </summary>
        public int AllStudents
        {
            get { return allStudents; }
            set
            {
                allStudents = value;
                FirePropertyChanged("AllStudents");
            }
        }

        /// <summary>
        /// First slot of the cancelled-amount family, independent of CancelledAmount and Cancelled.
        /// </summary>
        public decimal F1CancelledAmount
        {
            get { return f1CancelledAmount; }
            set
            {
                f1CancelledAmount = value;
            }
        }
        public decimal F2CancelledAmount
        {
            get { return f2CancelledAmount; }
            set
            {
                f2CancelledAmount = value;
            }
        }
        public decimal F3CancelledAmount
        {
            get { return f3CancelledAmount; }
            set
            {
                f3CancelledAmount = value;
            }
        }
        public decimal F4CancelledAmount
        {
            get { return f4CancelledAmount; }
            set
            {
                f4CancelledAmount = value;
            }
        }
        public decimal F5CancelledAmount
        {
            get { return f5CancelledAmount; }
            set
            {
                f5CancelledAmount = value;
            }
        }
        public decimal F6CancelledAmount
        {
            get { return f6CancelledAmount; }
            set
            {
                f6CancelledAmount = value;
            }
        }
        public decimal F7CancelledAmount
        {
            get { return f7CancelledAmount; }
            set
            {
                f7CancelledAmount = value;
            }
        }
        public decimal F8CancelledAmount
        {
            get { return f8CancelledAmount; }
            set
            {
                f8CancelledAmount = value;
            }
        }
        public decimal F9CancelledAmount
        {
            get { return f9CancelledAmount; }
            set
            {
                f9CancelledAmount = value;
            }
        }
        public decimal F10CancelledAmount
        {
            get { return f10CancelledAmount; }
            set
            {
                f10CancelledAmount = value;
            }
        }
        public decimal F11CancelledAmount
        {
            get { return f11CancelledAmount; }
            set
            {
                f11CancelledAmount = value;
            }
        }
        public decimal F12CancelledAmount
        {
            get { return f12CancelledAmount; }
            set
            {
                f12CancelledAmount = value;
            }
        }
        /// <summary>
        /// AcdClass and AcdSection store without notification and are separate from StdClass,
        /// Section and the CommonMstData class and section objects.
        /// </summary>
        public string AcdClass
        {
            get { return acdClass; }
            set
            {
                acdClass = value;
            }
        }
        public string AcdSection
        {
            get { return acdSection; }
            set
            {
                acdSection = value;
            }
        }
        /// <summary>
        /// Standard INotifyPropertyChanged event; handlers receive this instance as the sender and
        /// the property name as a string.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for one name and then, for four of the CommonMstData names,
        /// replaces a null value with a new instance. The names are string literals, so renaming a
        /// property without changing the matching literal in its setter leaves bindings waiting on
        /// the old name.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers the method does nothing, and that includes skipping the null
            // replacement below, so a null assigned to HeaderBranch, Exams, ClsStudent or
            // StudentClass stays null until some listener is attached.
            if (PropertyChanged != null)
            {
                // An empty or null name raises nothing and skips the replacement checks.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are called before the null check, so they see the null value
                    // first; the replacement then raises a second event for the same name.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Only the names tested in this chain get null replacement; any other name,
                    // StudentSection and StudentFeeComponent included, returns after the single
                    // event.
                    if (propertyName == "StudentAcademicYear")
                    {
                        if (StudentAcademicYear == null)
                        {
                            // Assigning through the property rather than the field re-enters this
                            // method. For a name whose setter calls FirePropertyChanged, that
                            // second pass finds a non-null value, so the recursion ends after one
                            // extra event.
                            StudentAcademicYear = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StudentClass")
                    {
                        if (StudentClass == null)
                        {
                            // Goes through the StudentClass setter, which raises "StudentClass"
                            // again; listeners first get the null and then the new instance.
                            StudentClass = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Exams")
                    {
                        if (Exams == null)
                        {
                            // Trace with one listener: Exams = null stores null and raises "Exams"
                            // with a null value; this line assigns a new CommonMstData, which
                            // raises "Exams" a second time, and that call finds it non-null and
                            // returns.
                            Exams = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ClsStudent")
                    {
                        if (ClsStudent == null)
                        {
                            // Same two-event sequence as Exams, for ClsStudent.
                            ClsStudent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "HeaderBranch")
                    {
                        if (HeaderBranch == null)
                        {
                            // Replaces a null HeaderBranch with an empty CommonMstData; the value
                            // it held before the null was assigned is not brought back.
                            HeaderBranch = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
