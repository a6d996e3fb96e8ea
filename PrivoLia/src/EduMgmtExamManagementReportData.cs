/*
 * Holds one row of exam and student report data as a flat set of properties, so a single type can
 * serve mark entry, per-exam summaries, multi-exam report cards and selection filters. All values
 * are stored, never computed: totals, percentages, grades, results and ranks must be filled in by
 * whoever builds the row. A subset of setters raises PropertyChanged through one shared helper, so
 * only those properties refresh a bound view when changed in code. That helper also repairs the
 * five CommonMstData selector properties: when a listener exists and one of them is set to null,
 * it swaps in a fresh empty instance and raises a second notification.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace PrivoLia
{
    /// <summary>
    /// Row model implementing INotifyPropertyChanged. There is no constructor logic beyond field
    /// initializers, and no validation anywhere, so any combination of values, including negative
    /// marks or a minimum above the maximum, is accepted as given. Callers that need consistent
    /// figures must compute and assign them together.
    /// </summary>
    public class EduMgmtExamManagementReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Each of the three date fields calls DateTime.Now separately when the object is created,
        /// so they hold local time with the time of day included. The three readings can differ by
        /// a few ticks. The string forms further down drop the time part.
        /// </summary>
        private DateTime asAtDate = DateTime.Now;
        private DateTime fromDate = DateTime.Now;
        /// <summary>
        /// Nothing keeps fromDate at or before toDate. A range filter that relies on that order
        /// must check it itself.
        /// </summary>
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Text fields start as empty strings rather than null, so a fresh instance can be
        /// concatenated or measured without null checks. Once a setter stores null, that guarantee
        /// is gone, because no setter guards against it.
        /// </summary>
        private string stdClass = string.Empty;
        private string academicYear = string.Empty;
        private string date = string.Empty;
        private string branch = string.Empty;
        private string voucherNo = string.Empty;
        private string section = string.Empty;
        private string subject = string.Empty;
        private string teacher = string.Empty;
        private string exams = string.Empty;
        private string examType = string.Empty;
        private string examDate = string.Empty;
        private string executive = string.Empty;
        private string remarks = string.Empty;
        private string rollNo = string.Empty;
        private string hallTicketNo = string.Empty;
        private string student = string.Empty;
        /// <summary>
        /// Present is an int rather than a bool, so code reading it must agree on which numbers
        /// count as present.
        /// </summary>
        private int present = 0;
        /// <summary>
        /// maxMarks and minMarks are independent decimals. Nothing checks that minMarks is at most
        /// maxMarks, or that marksObtained lies between them.
        /// </summary>
        private decimal maxMarks = 0;
        private decimal minMarks = 0;
        /// <summary>
        /// Grace values are ints while the marks are decimals. Adding one to a mark widens the int
        /// to decimal implicitly, so no fraction is lost in that direction.
        /// </summary>
        private int maxGraceMarks = 0;
        private decimal marksObtained = 0;
        private int applyGraceMarks = 0;
        /// <summary>
        /// marksAfterGrace is not derived from marksObtained and the grace fields. For example,
        /// marksObtained 33 with applyGraceMarks 2 leaves marksAfterGrace at whatever was last
        /// assigned, 0 by default, until a caller sets it to 35.
        /// </summary>
        private decimal marksAfterGrace = 0;
        private string result = string.Empty;
        private decimal percentage = 0;
        private string grade = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string voucherType = string.Empty;
        private string lineInfo = string.Empty;
        /// <summary>
        /// The selector objects start as fresh, empty CommonMstData instances, so chained reads
        /// such as StudentClass followed by a member do not hit null on a new row.
        /// </summary>
        private CommonMstData studentAcademicYear = new CommonMstData();
        private CommonMstData studentClass = new CommonMstData();
        private CommonMstData studentSection = new CommonMstData();
        private CommonMstData studentExam = new CommonMstData();      
        private CommonMstData studentExamType = new CommonMstData(); 
        /// <summary>
        /// Twelve numbered subject slots hold decimal values. The mapping from slot number to a
        /// real subject lives wherever the row is filled, not here.
        /// </summary>
        private decimal subject1 = 0;
        private decimal subject2 = 0;
        private decimal subject3 = 0;
        private decimal subject4 = 0;
        private decimal subject5 = 0;
        private decimal subject6 = 0;
        private decimal subject7 = 0;
        private decimal subject8 = 0;
        private decimal subject9 = 0;
        private decimal subject10 = 0;
        private decimal subject11 = 0;
        private decimal subject12 = 0;
        /// <summary>
        /// Obtained marks for up to twelve exam slots are kept as decimals, unlike
        /// examNMarksObtained further down, which are strings for ten slots.
        /// </summary>
        private decimal exam1obtMarks = 0;
        private decimal exam2obtMarks = 0;
        private decimal exam3obtMarks = 0;
        private decimal exam4obtMarks = 0;
        private decimal exam5obtMarks = 0;
        private decimal exam6obtMarks = 0;
        private decimal exam7obtMarks = 0;
        private decimal exam8obtMarks = 0;
        private decimal exam9obtMarks = 0;
        private decimal exam10obtMarks = 0;
        private decimal exam11obtMarks = 0;
        private decimal exam12obtMarks = 0;
        /// <summary>
        /// Per-exam percentages for twelve slots are decimals. They are separate from the string
        /// examNTotalPercentage fields, and nothing keeps the two sets consistent.
        /// </summary>
        private decimal exam1Percentage = 0;
        private decimal exam2Percentage = 0;
        private decimal exam3Percentage = 0;
        private decimal exam4Percentage = 0;
        private decimal exam5Percentage = 0;
        private decimal exam6Percentage = 0;
        private decimal exam7Percentage = 0;
        private decimal exam8Percentage = 0;
        private decimal exam9Percentage = 0;
        private decimal exam10Percentage = 0;
        private decimal exam11Percentage = 0;
        private decimal exam12Percentage = 0;
        /// <summary>
        /// Grades for slots 11 and 12 sit here, while slots 1 to 10 are declared further down next
        /// to their obtained-marks strings.
        /// </summary>
        private string exam11Grade = string.Empty;
        private string exam12Grade = string.Empty;
        private string mobileNo = string.Empty;
        /// <summary>
        /// Four loose mark slots and two grade slots. Their setters are among those that raise
        /// change notifications.
        /// </summary>
        private decimal marks1 = 0;
        private decimal marks2 = 0;
        private decimal marks3 = 0;
        private decimal marks4 = 0;
        private string grade1 = string.Empty;
        private string father = string.Empty;
        private string grade2 = string.Empty;
        /// <summary>
        /// Totals, maxima, results and ranks per exam slot are stored as strings. This lets a blank
        /// entry be told apart from zero, but callers must parse them before doing any arithmetic.
        /// </summary>
        private string exam1TotalPercentage = string.Empty;
        private string exam2TotalPercentage = string.Empty;
        private string exam3TotalPercentage = string.Empty;
        private string exam4TotalPercentage = string.Empty;
        private string exam5TotalPercentage = string.Empty;
        private string exam6TotalPercentage = string.Empty;
        private string exam7TotalPercentage = string.Empty;
        private string exam8TotalPercentage = string.Empty;
        private string exam9TotalPercentage = string.Empty;
        private string exam10TotalPercentage = string.Empty;
        private string exam1MaxTotalMarks = string.Empty;
        private string exam2MaxTotalMarks = string.Empty;
        private string exam3MaxTotalMarks = string.Empty;
        private string exam4MaxTotalMarks = string.Empty;
        private string exam5MaxTotalMarks = string.Empty;
        private string exam6MaxTotalMarks = string.Empty;
        private string exam7MaxTotalMarks = string.Empty;
        private string exam8MaxTotalMarks = string.Empty;
        private string exam9MaxTotalMarks = string.Empty;
        private string exam10MaxTotalMarks = string.Empty;
        private string exam1Result = string.Empty;
        private string exam2Result = string.Empty;
        private string exam3Result = string.Empty;
        private string exam4Result = string.Empty;
        private string exam5Result = string.Empty;
        private string exam6Result = string.Empty;
        private string exam7Result = string.Empty;
        private string exam8Result = string.Empty;
        private string exam9Result = string.Empty;
        private string exam10Result = string.Empty;
        private string exam1MaxMarks = string.Empty;
        private string exam2MaxMarks = string.Empty;
        private string exam3MaxMarks = string.Empty;
        private string exam4MaxMarks = string.Empty;
        private string exam5MaxMarks = string.Empty;
        private string exam6MaxMarks = string.Empty;
        private string exam7MaxMarks = string.Empty;
        private string exam8MaxMarks = string.Empty;
        private string exam9MaxMarks = string.Empty;
        private string exam10MaxMarks = string.Empty;
        /// <summary>
        /// The FC, FS and Final groups each carry per-row max and obtained marks, a per-row grade,
        /// overall total max and obtained marks, and a summary grade. All six values in a group are
        /// set independently.
        /// </summary>
        private decimal fcMaxMarks = 0;
        private decimal fcObtainedMarks = 0;
        private decimal fcTotalMaxMarks = 0;
        private decimal fcTotalObtMarks = 0;
        private string fcSummaryGrade = string.Empty;
        private string fcGrade = string.Empty;
        private decimal fsMaxMarks = 0;
        private decimal fsObtainedMarks = 0;
        private string fsGrade = string.Empty;
        private decimal fsTotalMaxMarks = 0;
        private decimal fsTotalObtMarks = 0;
        private string fsSummaryGrade = string.Empty;
        private decimal finalMaxMarks = 0;
        private decimal finalObtainedMarks = 0;
        private string finalGrade = string.Empty;
        private decimal finalTotalMaxMarks = 0;
        private decimal finalTotalObtMarks = 0;
        private string finalSummaryGrade = string.Empty;
        /// <summary>
        /// Ranks are strings, so a blank or a tied label can be stored. Sorting them as text puts
        /// "10" before "2".
        /// </summary>
        private string exam1Rank = string.Empty;
        private string exam2Rank = string.Empty;
        private string exam3Rank = string.Empty;
        private string exam4Rank = string.Empty;
        private string exam5Rank = string.Empty;
        private string exam6Rank = string.Empty;
        private string exam7Rank = string.Empty;
        private string exam8Rank = string.Empty;
        private string exam9Rank = string.Empty;
        private string exam10Rank = string.Empty;
        /// <summary>
        /// Fifteen attendance slots are stored as strings, separate from the single attendance and
        /// workingDays fields below.
        /// </summary>
        private string attendance1 = string.Empty;
        private string attendance2 = string.Empty;
        private string attendance3 = string.Empty;
        private string attendance4 = string.Empty;
        private string attendance5 = string.Empty;
        private string attendance6 = string.Empty;
        private string attendance7 = string.Empty;
        private string attendance8 = string.Empty;
        private string attendance9 = string.Empty;
        private string attendance10 = string.Empty;
        private string attendance11 = string.Empty;
        private string attendance12 = string.Empty;
        private string attendance13 = string.Empty;
        private string attendance14 = string.Empty;
        private string attendance15 = string.Empty;
        /// <summary>
        /// The date of birth is kept as text, not as a DateTime, so its format is whatever the
        /// filling code supplies.
        /// </summary>
        private string dOB = string.Empty;
        private decimal weight = 0;
        private decimal height = 0;
        /// <summary>
        /// totalNoofStudents is an int with no link to how many rows exist. It is a stored figure,
        /// typically the count that a rank is out of.
        /// </summary>
        private int totalNoofStudents = 0;
        private decimal overAllPercentage = 0;
        private int examSequence = 0;
        /// <summary>
        /// Weighted averages exist for five slots only, stored as strings, while the annual total
        /// weighted average is a decimal.
        /// </summary>
        private string annualWeightedAvg = string.Empty;
        private string annualWeightedGrade = string.Empty;
        private decimal totalAnnualWeightedAvg = 0;
        private string exam1TotalWeightedAvg = string.Empty;
        private string exam2TotalWeightedAvg = string.Empty;
        private string exam3TotalWeightedAvg = string.Empty;
        private string exam4TotalWeightedAvg = string.Empty;
        private string exam5TotalWeightedAvg = string.Empty;
        private string exam1WeightedAvg = string.Empty;
        private string exam2WeightedAvg = string.Empty;
        /// <summary>
        /// This field is spelled differently from its sibling fields. Only the property name
        /// Exam3WeightedAvg is visible to bindings or serializers, so renaming this field alone has
        /// no outside effect.
        /// </summary>
        private string exam3WeigtedAvg = string.Empty;
        private string exam4WeightedAvg = string.Empty;
        private string exam5WeightedAvg = string.Empty;
        private string exam1WeightedGrade = string.Empty;
        private string exam2WeightedGrade = string.Empty;
        private string exam3WeightedGrade = string.Empty;
        private string exam4WeightedGrade = string.Empty;
        private string exam5WeightedGrade = string.Empty;
        /// <summary>
        /// Obtained marks and grades for slots 1 to 10 are paired here as strings.
        /// </summary>
        private string exam1MarksObtained = string.Empty;
        private string exam1Grade = string.Empty;
        private string exam2MarksObtained = string.Empty;
        private string exam2Grade = string.Empty;
        private string exam3MarksObtained = string.Empty;
        private string exam3Grade = string.Empty;
        private string exam4MarksObtained = string.Empty;
        private string exam4Grade = string.Empty;
        private string exam5MarksObtained = string.Empty;
        private string exam5Grade = string.Empty;
        private string exam6MarksObtained = string.Empty;
        private string exam6Grade = string.Empty;
        private string exam7MarksObtained = string.Empty;
        private string exam7Grade = string.Empty;
        private string exam8MarksObtained = string.Empty;
        private string exam8Grade = string.Empty;
        private string exam9MarksObtained = string.Empty;
        private string exam9Grade = string.Empty;
        private string exam10MarksObtained = string.Empty;
        private string exam10Grade = string.Empty;
        private string exam1TotalMarks = string.Empty;
        private string exam2TotalMarks = string.Empty;
        /// <summary>
        /// This field is spelled differently from its sibling fields. The property that wraps it is
        /// still named Exam3TotalMarks and raises its event under that name.
        /// </summary>
        private string exam3ToatlMarks = string.Empty;
        private string exam4TotalMarks = string.Empty;
        private string exam5TotalMarks = string.Empty;
        private string exam6TotalMarks = string.Empty;
        private string exam7TotalMarks = string.Empty;
        private string exam8TotalMarks = string.Empty;
        private string exam9TotalMarks = string.Empty;
        private string exam10TotalMarks = string.Empty;
        private string admissionNo = string.Empty;
        /// <summary>
        /// From and to aggregate marks are stored with no check that from is at most to, and no
        /// link to any grade in grades or gradePoint.
        /// </summary>
        private decimal fromAggregateMarks = 0;
        private string finalResult = string.Empty;
        private string attendance = string.Empty;
        private string rank = string.Empty;
        /// <summary>
        /// workingDays is an int while attendance is a string. No ratio or percentage is computed
        /// between them.
        /// </summary>
        private int workingDays = 0;
        private decimal marksBeforeGrace = 0;
        private string overAllGrade = string.Empty;
        private decimal toAggregateMarks = 0;
        private string grades = string.Empty;
        /// <summary>
        /// gradePoint is a decimal, so fractional points such as 7.5 keep their exact decimal
        /// value.
        /// </summary>
        private decimal gradePoint = 0;
        /// <summary>
        /// Raises PropertyChanged after the field is written, so a handler that reads Father sees
        /// the new value. It raises even when the same value is assigned again.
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
       
        /// <summary>
        /// Both grade slot setters and all four mark slot setters notify, so a bound grid updates
        /// when code changes them.
        /// </summary>
        public string Grade1
        {
            get { return grade1; }
            set
            {
                grade1 = value;
                FirePropertyChanged("Grade1");
            }
        }
        public string Grade2
        {
            get { return grade2; }
            set
            {
                grade2 = value;
                FirePropertyChanged("Grade2");
            
            }
        }
        /// <summary>
        /// A decimal mark with no range check. Negative or over-maximum values are stored as given.
        /// </summary>
        public decimal Marks1
        {
            get { return marks1; }
            set
            {
                marks1 = value;
                FirePropertyChanged("Marks1");

            }
        }
        public decimal Marks2
        {
            get { return marks2; }
            set
            {
                marks2 = value;
                FirePropertyChanged("Marks2");

            }
        }
        public decimal Marks3
        {
            get { return marks3; }
            set
            {
                marks3 = value;
                FirePropertyChanged("Marks3");

            }
        }
        public decimal Marks4
        {
            get { return marks4; }
            set
            {
                marks4 = value;
                FirePropertyChanged("Marks4");

            }
        }

        /// <summary>
        /// This setter and the exam obtained-marks setters that follow raise no event. Bind to them
        /// only when the row is filled before binding, or when the view is refreshed another way.
        /// </summary>
        public string MobileNo
        {
            get { return mobileNo; }
            set { mobileNo = value; }
        }
        /// <summary>
        /// Slots 1 to 12 of obtained marks are plain stores with no notification and no link to the
        /// examNMarksObtained strings.
        /// </summary>
        public decimal Exam1obtMarks
        {
            get { return exam1obtMarks; }
            set { exam1obtMarks = value; }
        }

        public decimal Exam2obtMarks
        {
            get { return exam2obtMarks; }
            set { exam2obtMarks = value; }
        }

        public decimal Exam3obtMarks
        {
            get { return exam3obtMarks; }
            set { exam3obtMarks = value; }
        }

        public decimal Exam4obtMarks
        {
            get { return exam4obtMarks; }
            set { exam4obtMarks = value; }
        }

        public decimal Exam5obtMarks
        {
            get { return exam5obtMarks; }
            set { exam5obtMarks = value; }
        }

        public decimal Exam6obtMarks
        {
            get { return exam6obtMarks; }
            set { exam6obtMarks = value; }
        }

        public decimal Exam7obtMarks
        {
            get { return exam7obtMarks; }
            set { exam7obtMarks = value; }
        }

        public decimal Exam8obtMarks
        {
            get { return exam8obtMarks; }
            set { exam8obtMarks = value; }
        }

        public decimal Exam9obtMarks
        {
            get { return exam9obtMarks; }
            set { exam9obtMarks = value; }
        }

        public decimal Exam10obtMarks
        {
            get { return exam10obtMarks; }
            set { exam10obtMarks = value; }
        }

        public decimal Exam11obtMarks
        {
            get { return exam11obtMarks; }
            set { exam11obtMarks = value; }
        }

        public decimal Exam12obtMarks
        {
            get { return exam12obtMarks; }
            set { exam12obtMarks = value; }
        }

        
        /// <summary>
        /// Percentages are not computed from obtained and maximum marks. For example, obtained 45
        /// of 50 leaves this at its last assigned value until a caller stores 90.
        /// </summary>
        public decimal Exam1Percentage
        {
            get { return exam1Percentage; }
            set { exam1Percentage = value; }
        }
        public decimal Exam2Percentage
        {
            get { return exam2Percentage; }
            set { exam2Percentage = value; }
        }

        public decimal Exam3Percentage
        {
            get { return exam3Percentage; }
            set { exam3Percentage = value; }
        }
        public decimal Exam4Percentage
        {
            get { return exam4Percentage; }
            set { exam4Percentage = value; }
        }

        public decimal Exam5Percentage
        {
            get { return exam5Percentage; }
            set { exam5Percentage = value; }
        }

        public decimal Exam6Percentage
        {
            get { return exam6Percentage; }
            set { exam6Percentage = value; }
        }

        public decimal Exam7Percentage
        {
            get { return exam7Percentage; }
            set { exam7Percentage = value; }
        }

        public decimal Exam8Percentage
        {
            get { return exam8Percentage; }
            set { exam8Percentage = value; }
        }

        public decimal Exam9Percentage
        {
            get { return exam9Percentage; }
            set { exam9Percentage = value; }
        }

        public decimal Exam10Percentage
        {
            get { return exam10Percentage; }
            set { exam10Percentage = value; }
        }

        public decimal Exam11Percentage
        {
            get { return exam11Percentage; }
            set { exam11Percentage = value; }
        }

        public decimal Exam12Percentage
        {
            get { return exam12Percentage; }
            set { exam12Percentage = value; }
        }
        /// <summary>
        /// Grade text for slot 11. Its decimal counterparts are Exam11obtMarks and
        /// Exam11Percentage.
        /// </summary>
        public string Exam11Grade
        {
            get { return exam11Grade; }
            set { exam11Grade = value; }
        }

        public string Exam12Grade
        {
            get { return exam12Grade; }
            set { exam12Grade = value; }
        }

        /// <summary>
        /// Subject slot values have no notification and no tie to the Subject name property.
        /// </summary>
        public decimal Subject1
        {
            get { return subject1; }
            set { subject1 = value; }
        }
        public decimal Subject2
        {
            get { return subject2; }
            set { subject2 = value; }
        }

        public decimal Subject3
        {
            get { return subject3; }
            set { subject3 = value; }
        }

        public decimal Subject4
        {
            get { return subject4; }
            set { subject4 = value; }
        }

        public decimal Subject5
        {
            get { return subject5; }
            set { subject5 = value; }
        }

        public decimal Subject6
        {
            get { return subject6; }
            set { subject6 = value; }
        }

        public decimal Subject7
        {
            get { return subject7; }
            set { subject7 = value; }
        }

        public decimal Subject8
        {
            get { return subject8; }
            set { subject8 = value; }
        }

        public decimal Subject9
        {
            get { return subject9; }
            set { subject9 = value; }
        }

        public decimal Subject10
        {
            get { return subject10; }
            set { subject10 = value; }
        }

        public decimal Subject11
        {
            get { return subject11; }
            set { subject11 = value; }
        }

        public decimal Subject12
        {
            get { return subject12; }
            set { subject12 = value; }
        }
        /// <summary>
        /// An auto-property with no backing field listed above. It defaults to 0 and raises no
        /// change event.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// The total percentage is stored as a string, so formatting such as decimal places or a
        /// percent sign is decided by the code that sets it.
        /// </summary>
        public string Exam1TotalPercentage
        {
            get { return exam1TotalPercentage; }
            set { exam1TotalPercentage = value; }
        }
        /// <summary>
        /// Same plain store as the other total percentage slots, despite the different brace
        /// layout.
        /// </summary>
        public string Exam2TotalPercentage {
            get { return exam2TotalPercentage; }
            set { exam2TotalPercentage = value; }
        }

        public string Exam3TotalPercentage
        {
            get { return exam3TotalPercentage; }
            set { exam3TotalPercentage = value; }
        }

        public string Exam4TotalPercentage
        {
            get { return exam4TotalPercentage; }
            set { exam4TotalPercentage = value; }
        }

        public string Exam5TotalPercentage
        {
            get { return exam5TotalPercentage; }
            set { exam5TotalPercentage = value; }
        }

        public string Exam6TotalPercentage
        {
            get { return exam6TotalPercentage; }
            set { exam6TotalPercentage = value; }
        }

        public string Exam7TotalPercentage
        {
            get { return exam7TotalPercentage; }
            set { exam7TotalPercentage = value; }
        }

        public string Exam8TotalPercentage
        {
            get { return exam8TotalPercentage; }
            set { exam8TotalPercentage = value; }
        }

        public string Exam9TotalPercentage
        {
            get { return exam9TotalPercentage; }
            set { exam9TotalPercentage = value; }
        }

        public string Exam10TotalPercentage
        {
            get { return exam10TotalPercentage; }
            set { exam10TotalPercentage = value; }
        }

        /// <summary>
        /// All ten max-total-marks setters raise PropertyChanged, unlike the total percentage and
        /// result slots.
        /// </summary>
        public string Exam1MaxTotalMarks
        {
            get { return exam1MaxTotalMarks; }
            set { exam1MaxTotalMarks = value;
                FirePropertyChanged("Exam1MaxTotalMarks");}
        }

        public string Exam2MaxTotalMarks
        {
            get { return exam2MaxTotalMarks; }
            set { exam2MaxTotalMarks = value;
                FirePropertyChanged("Exam2MaxTotalMarks");}
        }

        public string Exam3MaxTotalMarks
        {
            get { return exam3MaxTotalMarks; }
            set { exam3MaxTotalMarks = value;
                FirePropertyChanged("Exam3MaxTotalMarks");}
        }

        public string Exam4MaxTotalMarks
        {
            get { return exam4MaxTotalMarks; }
            set { exam4MaxTotalMarks = value;
                FirePropertyChanged("Exam4MaxTotalMarks");}
        }

        public string Exam5MaxTotalMarks
        {
            get { return exam5MaxTotalMarks; }
            set { exam5MaxTotalMarks = value;
                FirePropertyChanged("Exam5MaxTotalMarks");}
        }

        public string Exam6MaxTotalMarks
        {
            get { return exam6MaxTotalMarks; }
            set { exam6MaxTotalMarks = value;
                FirePropertyChanged("Exam6MaxTotalMarks");}
        }

        public string Exam7MaxTotalMarks
        {
            get { return exam7MaxTotalMarks; }
            set { exam7MaxTotalMarks = value;
                FirePropertyChanged("Exam7MaxTotalMarks");}
        }

        public string Exam8MaxTotalMarks
        {
            get { return exam8MaxTotalMarks; }
            set { exam8MaxTotalMarks = value;
                FirePropertyChanged("Exam8MaxTotalMarks");}
        }

        public string Exam9MaxTotalMarks
        {
            get { return exam9MaxTotalMarks; }
            set { exam9MaxTotalMarks = value;
                FirePropertyChanged("Exam9MaxTotalMarks");}
        }

        public string Exam10MaxTotalMarks
        {
            get { return exam10MaxTotalMarks; }
            set { exam10MaxTotalMarks = value;
                FirePropertyChanged("Exam10MaxTotalMarks");}
        }

        /// <summary>
        /// Result text for each slot is a plain store with no notification and no check against the
        /// matching marks or grades.
        /// </summary>
        public string Exam1Result
        {
            get { return exam1Result; }
            set { exam1Result = value; }
        }

        public string Exam2Result
        {
            get { return exam2Result; }
            set { exam2Result = value; }
        }

        public string Exam3Result
        {
            get { return exam3Result; }
            set { exam3Result = value; }
        }

        public string Exam4Result
        {
            get { return exam4Result; }
            set { exam4Result = value; }
        }

        public string Exam5Result
        {
            get { return exam5Result; }
            set { exam5Result = value; }
        }

        public string Exam6Result
        {
            get { return exam6Result; }
            set { exam6Result = value; }
        }

        public string Exam7Result
        {
            get { return exam7Result; }
            set { exam7Result = value; }
        }

        public string Exam8Result
        {
            get { return exam8Result; }
            set { exam8Result = value; }
        }

        public string Exam9Result
        {
            get { return exam9Result; }
            set { exam9Result = value; }
        }

        public string Exam10Result
        {
            get { return exam10Result; }
            set { exam10Result = value; }
        }

        /// <summary>
        /// Exam1MaxMarks through Exam5MaxMarks raise PropertyChanged. Slots 6 to 10 below do not,
        /// so a grid bound to those later columns will not refresh when they are changed in code.
        /// </summary>
        public string Exam1MaxMarks
        {
            get { return exam1MaxMarks; }
            set { exam1MaxMarks = value; 
                FirePropertyChanged("Exam1MaxMarks");
            }
        }

        public string Exam2MaxMarks
        {
            get { return exam2MaxMarks; }
            set { exam2MaxMarks = value;
                FirePropertyChanged("Exam2MaxMarks");}
        }

        public string Exam3MaxMarks
        {
            get { return exam3MaxMarks; }
            set { exam3MaxMarks = value;
                FirePropertyChanged("Exam3MaxMarks");}
        }

        public string Exam4MaxMarks
        {
            get { return exam4MaxMarks; }
            set { exam4MaxMarks = value;
                FirePropertyChanged("Exam4MaxMarks");}
        }

        public string Exam5MaxMarks
        {
            get { return exam5MaxMarks; }
            set { exam5MaxMarks = value; 
                FirePropertyChanged("Exam5MaxMarks");
            }
        }

        /// <summary>
        /// This is the first max-marks slot without a change event. Slots 6 to 10 are plain stores.
        /// </summary>
        public string Exam6MaxMarks
        {
            get { return exam6MaxMarks; }
            set { exam6MaxMarks = value;}
        }

        public string Exam7MaxMarks
        {
            get { return exam7MaxMarks; }
            set { exam7MaxMarks = value; }
        }
        public string Exam8MaxMarks
        {
            get { return exam8MaxMarks; }
            set { exam8MaxMarks = value; }
        }
        public string Exam9MaxMarks
        {
            get { return exam9MaxMarks; }
            set { exam9MaxMarks = value; }
        }

        public string Exam10MaxMarks
        {
            get { return exam10MaxMarks; }
            set { exam10MaxMarks = value; }
        }

        /// <summary>
        /// The FC figures are decimals with no notification. The total max and total obtained marks
        /// are not summed from the per-row values here.
        /// </summary>
        public decimal FCMaxMarks
        {
            get { return fcMaxMarks; }
            set { fcMaxMarks = value; }
        }

        public decimal FCObtainedMarks
        {
            get { return fcObtainedMarks; }
            set { fcObtainedMarks = value; }
        }

        public decimal FCTotalMaxMarks
        {
            get { return fcTotalMaxMarks; }
            set { fcTotalMaxMarks = value; }
        }

        public decimal FCTotalObtMarks
        {
            get { return fcTotalObtMarks; }
            set { fcTotalObtMarks = value; }
        }

        /// <summary>
        /// The summary grade and the per-row grade are separate strings, so one can change without
        /// the other.
        /// </summary>
        public string FCSummaryGrade
        {
            get { return fcSummaryGrade; }
            set { fcSummaryGrade = value; }
        }

        public string FCGrade
        {
            get { return fcGrade; }
            set { fcGrade = value; }
        }

        /// <summary>
        /// The FS group mirrors the FC group field for field, again with no derivation between its
        /// values.
        /// </summary>
        public decimal FSMaxMarks
        {
            get { return fsMaxMarks; }
            set { fsMaxMarks = value; }
        }

        public decimal FSObtainedMarks
        {
            get { return fsObtainedMarks; }
            set { fsObtainedMarks = value; }
        }

        public string FSGrade
        {
            get { return fsGrade; }
            set { fsGrade = value; }
        }

        public decimal FSTotalMaxMarks
        {
            get { return fsTotalMaxMarks; }
            set { fsTotalMaxMarks = value; }
        }

        public decimal FSTotalObtMarks
        {
            get { return fsTotalObtMarks; }
            set { fsTotalObtMarks = value; }
        }

        public string FSSummaryGrade
        {
            get { return fsSummaryGrade; }
            set { fsSummaryGrade = value; }
        }
        /// <summary>
        /// The Final group is a third parallel set. Nothing adds FC and FS figures into it.
        /// </summary>
        public decimal FinalMaxMarks
        {
            get { return finalMaxMarks; }
            set { finalMaxMarks = value; }
        }
        public decimal FinalObtainedMarks
        {
            get { return finalObtainedMarks; }
            set { finalObtainedMarks = value; }
        }
        public string FinalGrade
        {
            get { return finalGrade; }
            set { finalGrade = value; }
        }
        public decimal FinalTotalMaxMarks
        {
            get { return finalTotalMaxMarks; }
            set { finalTotalMaxMarks = value; }
        }
        public decimal FinalTotalObtMarks
        {
            get { return finalTotalObtMarks; }
            set { finalTotalObtMarks = value; }
        }
        public string FinalSummaryGrade
        {
            get { return finalSummaryGrade; }
            set { finalSummaryGrade = value; }
        }

        /// <summary>
        /// Rank text for slot 1. Ranks are assigned from outside, since this row cannot see other
        /// rows.
        /// </summary>
        public string Exam1Rank
        {
            get { return exam1Rank; }
            set { exam1Rank = value; }
        }
        public string Exam2Rank
        {
            get { return exam2Rank; }
            set { exam2Rank = value; }
        }
        public string Exam3Rank
        {
            get { return exam3Rank; }
            set { exam3Rank = value; }
        }
        public string Exam4Rank
        {
            get { return exam4Rank; }
            set { exam4Rank = value; }
        }
        public string Exam5Rank
        {
            get { return exam5Rank; }
            set { exam5Rank = value; }
        }

        public string Exam6Rank
        {
            get { return exam6Rank; }
            set { exam6Rank = value; }
        }
        public string Exam7Rank
        {
            get { return exam7Rank; }
            set { exam7Rank = value; }
        }
        public string Exam8Rank
        {
            get { return exam8Rank; }
            set { exam8Rank = value; }
        }
        public string Exam9Rank
        {
            get { return exam9Rank; }
            set { exam9Rank = value; }
        }
        public string Exam10Rank
        {
            get { return exam10Rank; }
            set { exam10Rank = value; }
        }

        /// <summary>
        /// Attendance text per slot, likely one slot per period. The format is set by whoever fills
        /// it.
        /// </summary>
        public string Attendance1
        {
            get { return attendance1; }
            set { attendance1 = value; }
        }
        public string Attendance2
        {
            get { return attendance2; }
            set { attendance2 = value; }
        }
        public string Attendance3
        {
            get { return attendance3; }
            set { attendance3 = value; }
        }
        public string Attendance4
        {
            get { return attendance4; }
            set { attendance4 = value; }
        }
        public string Attendance5
        {
            get { return attendance5; }
            set { attendance5 = value; }
        }
        public string Attendance6
        {
            get { return attendance6; }
            set { attendance6 = value; }
        }
        public string Attendance7
        {
            get { return attendance7; }
            set { attendance7 = value; }
        }

        public string Attendance8
        {
            get { return attendance8; }
            set { attendance8 = value; }
        }
        public string Attendance9
        {
            get { return attendance9; }
            set { attendance9 = value; }
        }
        public string Attendance10
        {
            get { return attendance10; }
            set { attendance10 = value; }
        }
        public string Attendance11
        {
            get { return attendance11; }
            set { attendance11 = value; }
        }
        public string Attendance12
        {
            get { return attendance12; }
            set { attendance12 = value; }
        }

        public string Attendance13
        {
            get { return attendance13; }
            set { attendance13 = value; }
        }
        public string Attendance14
        {
            get { return attendance14; }
            set { attendance14 = value; }
        }
        public string Attendance15
        {
            get { return attendance15; }
            set { attendance15 = value; }
        }
        
        /// <summary>
        /// Returns the raw text of dOB. No date parsing or formatting happens here.
        /// </summary>
        public string DOB
        {
            get { return dOB; }
            set { dOB = value; }
        }

        /// <summary>
        /// Weight and height are decimals with no unit stated or enforced in this type.
        /// </summary>
        public decimal Weight
        {
            get { return weight; }
            set { weight = value; }
        }
        public decimal Height
        {
            get { return height; }
            set { height = value; }
        }
        /// <summary>
        /// A plain int store that raises no event.
        /// </summary>
        public int TotalNoofStudents
        {
            get { return totalNoofStudents; }
            set { totalNoofStudents= value; }
        }
        /// <summary>
        /// One of the few summary figures that notifies. It is not computed from the per-exam
        /// percentages.
        /// </summary>
        public decimal OverAllPercentage
        {
            get { return overAllPercentage; }
            set { overAllPercentage = value; 
                FirePropertyChanged("OverAllPercentage");
            }
        }
        public int ExamSequence
        {
            get { return examSequence; }
            set { examSequence = value; }
        }
        /// <summary>
        /// The annual weighted average is a string, but TotalAnnualWeightedAvg below is a decimal.
        /// Keep both in step by hand if both are shown.
        /// </summary>
        public string AnnualWeightedAvg
        {
            get { return annualWeightedAvg; }
            set { annualWeightedAvg = value; }
        }
        public string AnnualWeightedGrade
        {
            get { return annualWeightedGrade; }
            set { annualWeightedGrade = value; }
        }
        public decimal TotalAnnualWeightedAvg
        {
            get { return totalAnnualWeightedAvg; }
            set { totalAnnualWeightedAvg = value; }
        }
        /// <summary>
        /// Total weighted averages cover five slots only, which matches the five weighted average
        /// and weighted grade slots.
        /// </summary>
        public string Exam1TotalWeightedAvg
        {
            get { return exam1TotalWeightedAvg; }
            set { exam1TotalWeightedAvg = value; }
        }

        public string Exam2TotalWeightedAvg
        {
            get { return exam2TotalWeightedAvg; }
            set { exam2TotalWeightedAvg = value; }
        }

        public string Exam3TotalWeightedAvg
        {
            get { return exam3TotalWeightedAvg; }
            set { exam3TotalWeightedAvg = value; }
        }
        public string Exam4TotalWeightedAvg
        {
            get { return exam4TotalWeightedAvg; }
            set { exam4TotalWeightedAvg = value; }
        }

        public string Exam5TotalWeightedAvg
        {
            get { return exam5TotalWeightedAvg; }
            set { exam5TotalWeightedAvg = value; }
        }

        public string Exam1WeightedAvg
        {
            get { return exam1WeightedAvg; }
            set { exam1WeightedAvg = value; }
        }
        public string Exam2WeightedAvg
        {
            get { return exam2WeightedAvg; }
            set { exam2WeightedAvg = value; }
        }

        /// <summary>
        /// Reads and writes the differently spelled exam3WeigtedAvg field. The public name matches
        /// the other slots.
        /// </summary>
        public string Exam3WeightedAvg
        {
            get { return exam3WeigtedAvg; }
            set { exam3WeigtedAvg = value; }
        }
        public string Exam4WeightedAvg
        {
            get { return exam4WeightedAvg; }
            set { exam4WeightedAvg = value; }
        }

        public string Exam5WeightedAvg
        {
            get { return exam5WeightedAvg; }
            set { exam5WeightedAvg = value; }
        }

        public string Exam1WeightedGrade
        {
            get { return exam1WeightedGrade; }
            set { exam1WeightedGrade = value; }
        }
        public string Exam2WeightedGrade
        {
            get { return exam2WeightedGrade; }
            set { exam2WeightedGrade = value; }
        }

        public string Exam3WeightedGrade
        {
            get { return exam3WeightedGrade; }
            set { exam3WeightedGrade = value; }
        }
        public string Exam4WeightedGrade
        {
            get { return exam4WeightedGrade; }
            set { exam4WeightedGrade = value; }
        }

        public string Exam5WeightedGrade
        {
            get { return exam5WeightedGrade; }
            set { exam5WeightedGrade = value; }
        }


        /// <summary>
        /// Obtained marks as text, separate from the decimal Exam1obtMarks. The two are not
        /// synchronized.
        /// </summary>
        public string Exam1MarksObtained
        {
            get { return exam1MarksObtained; }
            set { exam1MarksObtained = value; }
        }
       
        public string Exam1Grade
        {
            get { return exam1Grade; }
            set { exam1Grade = value; }
        }

        public string Exam2MarksObtained
        {
            get { return exam2MarksObtained; }
            set { exam2MarksObtained = value; }
        }
        
        public string Exam2Grade
        {
            get { return exam2Grade; }
            set { exam2Grade = value; }
        }

        public string Exam3MarksObtained
        {
            get { return exam3MarksObtained; }
            set { exam3MarksObtained = value; }
        }

        public string Exam3Grade
        {
            get { return exam3Grade; }
            set { exam3Grade = value; }
        }

        public string Exam4MarksObtained
        {
            get { return exam4MarksObtained; }
            set { exam4MarksObtained = value; }
        }

        public string Exam4Grade
        {
            get { return exam4Grade; }
            set { exam4Grade = value; }
        }

        public string Exam5MarksObtained
        {
            get { return exam5MarksObtained; }
            set { exam5MarksObtained = value; }
        }

        public string Exam5Grade
        {
            get { return exam5Grade; }
            set { exam5Grade = value; }
        }

        public string Exam6MarksObtained
        {
            get { return exam6MarksObtained; }
            set { exam6MarksObtained = value; }
        }

        public string Exam6Grade
        {
            get { return exam6Grade; }
            set { exam6Grade = value; }
        }

        public string Exam7MarksObtained
        {
            get { return exam7MarksObtained; }
            set { exam7MarksObtained = value; }
        }

        public string Exam7Grade
        {
            get { return exam7Grade; }
            set { exam7Grade = value; }
        }

        public string Exam8MarksObtained
        {
            get { return exam8MarksObtained; }
            set { exam8MarksObtained = value; }
        }

        public string Exam8Grade
        {
            get { return exam8Grade; }
            set { exam8Grade = value; }
        }

        public string Exam9MarksObtained
        {
            get { return exam9MarksObtained; }
            set { exam9MarksObtained = value; }
        }

        public string Exam9Grade
        {
            get { return exam9Grade; }
            set { exam9Grade = value; }
        }

        public string Exam10MarksObtained
        {
            get { return exam10MarksObtained; }
            set { exam10MarksObtained = value; }
        }

        public string Exam10Grade
        {
            get { return exam10Grade; }
            set { exam10Grade = value; }
        }

        /// <summary>
        /// Total marks setters for all ten slots notify, each under its own property name.
        /// </summary>
        public string Exam1TotalMarks
        {
            get { return exam1TotalMarks; }
            set { exam1TotalMarks = value; 
                FirePropertyChanged("Exam1TotalMarks");}
        }

        public string Exam2TotalMarks
        {
            get { return exam2TotalMarks; }
            set { exam2TotalMarks = value;
                FirePropertyChanged("Exam2TotalMarks");}
        }

        /// <summary>
        /// The event name passed here must stay "Exam3TotalMarks" to match the property, even
        /// though the backing field's spelling differs.
        /// </summary>
        public string Exam3TotalMarks
        {
            get { return exam3ToatlMarks; }
            set { exam3ToatlMarks = value;
                FirePropertyChanged("Exam3TotalMarks");}
        }

        public string Exam4TotalMarks
        {
            get { return exam4TotalMarks; }
            set { exam4TotalMarks = value;
                FirePropertyChanged("Exam4TotalMarks");}
        }

        public string Exam5TotalMarks
        {
            get { return exam5TotalMarks; }
            set { exam5TotalMarks = value;
                FirePropertyChanged("Exam5TotalMarks");}
        }

        public string Exam6TotalMarks
        {
            get { return exam6TotalMarks; }
            set { exam6TotalMarks = value;
                FirePropertyChanged("Exam6TotalMarks");}
        }

        public string Exam7TotalMarks
        {
            get { return exam7TotalMarks; }
            set { exam7TotalMarks = value;
                FirePropertyChanged("Exam7TotalMarks");}
        }

        public string Exam8TotalMarks
        {
            get { return exam8TotalMarks; }
            set { exam8TotalMarks = value;
                FirePropertyChanged("Exam8TotalMarks");}
        }

        public string Exam9TotalMarks
        {
            get { return exam9TotalMarks; }
            set { exam9TotalMarks = value;
                FirePropertyChanged("Exam9TotalMarks");}
        }

        public string Exam10TotalMarks
        {
            get { return exam10TotalMarks; }
            set { exam10TotalMarks = value;
                FirePropertyChanged("Exam10TotalMarks");}
        }

        /// <summary>
        /// The pre-grace mark raises PropertyChanged, but it is not linked to MarksObtained or
        /// MarksAfterGrace.
        /// </summary>
        public decimal MarksBeforeGrace
        {
            get { return marksBeforeGrace; }
            set { marksBeforeGrace = value;
                FirePropertyChanged("MarksBeforeGrace");
            }
        }

        /// <summary>
        /// Working days notify, so an attendance summary bound to it refreshes. No value is derived
        /// from it here.
        /// </summary>
        public int WorkingDays
        {
            get { return workingDays; }
            set { workingDays = value; 
                FirePropertyChanged("WorkingDays");}
        }

        /// <summary>
        /// Rank is a string and notifies. It is separate from the ten per-slot rank strings.
        /// </summary>
        public string Rank
        {
            get { return rank; }
            set { rank = value;
                FirePropertyChanged("Rank");}
        }
        public string Attendance
        {
            get { return attendance; }
            set { attendance = value;
                FirePropertyChanged("Attendance");}
        }

        /// <summary>
        /// Notifies only "AsAtDate". The four string views below raise no event of their own, so
        /// bindings to them do not refresh when this date changes after binding.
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
        /// Formats with the custom pattern yyyy-MM-dd. The dashes are literal characters, and month
        /// and day are zero-padded, so the fifth day of the third month gives the month as 03 and
        /// the day as 05. The result is identical to AsAtDateAsyyyyMMdd.
        /// </summary>
        public string AsAtDateAsString
        {
            get
            {
                return asAtDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Same output as AsAtDateAsString. DateTime.ToString(string) uses the current culture's
        /// calendar, so a non-Gregorian culture changes the year shown.
        /// </summary>
        public string AsAtDateAsyyyyMMdd
        {
            get
            {
                return asAtDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Day first: the fifth day of the third month gives 05-03 followed by the year.
        /// </summary>
        public string AsAtDateAsddMMyyyy
        {
            get
            {
                return asAtDate.ToString("dd-MM-yyyy");
            }
        }
        /// <summary>
        /// Month first: the same date gives 03-05 followed by the year. It is easy to confuse with
        /// the day-first form when both are shown.
        /// </summary>
        public string AsAtDateAsMMddyyyy
        {
            get
            {
                return asAtDate.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// The final result and overall grade are plain strings, not derived from the FC, FS or
        /// Final marks.
        /// </summary>
        public string FinalResult
        {
            get { return finalResult; }
            set { finalResult = value; }
        }
        public string OverAllGrade
        {
            get { return overAllGrade; }
            set { overAllGrade = value; }
        }
        /// <summary>
        /// The bounds of an aggregate range are stored without ordering checks. Any lookup that
        /// matches marks to a range happens outside this type.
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
        public string Grades
        {
            get { return grades; }
            set { grades = value; }
        }
        /// <summary>
        /// Grade point is a decimal with no link to the Grades text.
        /// </summary>
        public decimal GradePoint
        {
            get { return gradePoint; }
            set { gradePoint = value; }
        }
        /// <summary>
        /// The admission number notifies. RollNo and HallTicketNo below do not.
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
        /// Setting null raises the event with null first. If a listener is attached,
        /// FirePropertyChanged then assigns a fresh CommonMstData through this setter, which raises
        /// a second "StudentSection" event. With no listener, null stays stored.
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
        /// Same null handling as StudentSection: a null is replaced only while PropertyChanged has
        /// subscribers, and handlers see both the null and the replacement.
        /// </summary>
        public CommonMstData StudentExam
        {
            get { return studentExam; }
            set
            {
                studentExam = value;
                FirePropertyChanged("StudentExam");
            }
        }
        /// <summary>
        /// Same null repair path. The replacement is an empty CommonMstData, not the previous
        /// value.
        /// </summary>
        public CommonMstData StudentExamType
        {
            get { return studentExamType; }
            set
            {
                studentExamType = value;
                FirePropertyChanged("StudentExamType");
            }
        }
        /// <summary>
        /// Separate from the StdClass string. Setting one does not update the other.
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
        /// Separate from the AcademicYear string. Both exist and must be kept consistent by
        /// callers.
        /// </summary>
        public CommonMstData StudentAcademicYear
        {
            get { return studentAcademicYear; }
            set
            {
                studentAcademicYear = value;
                FirePropertyChanged("StudentAcademicYear");
            }
        }

        /// <summary>
        /// Notifies "FromDate" only. FromDateAsyyyyMMdd below raises no event of its own.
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
        /// Reads through the FromDate property rather than the field, but the result is the same,
        /// since the getter just returns fromDate. The time of day is dropped.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// No check against FromDate. An inverted range is stored as given.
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
        /// Same yyyy-MM-dd pattern as FromDateAsyyyyMMdd, computed fresh on each read.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// The class as text, notified separately from StudentClass.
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
        /// The academic year as text, independent of StudentAcademicYear.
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
        /// Date is free text with no link to AsAtDate, FromDate or ToDate, and it raises no event.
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
        /// A plain store with no notification.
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
        /// Voucher and reference fields are plain strings. Only VoucherType among them notifies.
        /// </summary>
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        /// <summary>
        /// The subject name as text, unrelated to the numbered decimal Subject slots.
        /// </summary>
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
        public string ExamDate
        {
            get { return examDate; }
            set { examDate = value; }
        }
        /// <summary>
        /// The exam text is independent of the StudentExam and StudentExamType objects.
        /// </summary>
        public string Exams
        {
            get { return exams; }
            set { exams = value; }
        }
        public string Teacher
        {
            get { return teacher; }
            set { teacher = value; }
        }
        /// <summary>
        /// Section text notifies and is independent of StudentSection.
        /// </summary>
        public string Section
        {
            get { return section; }
            set
            {
                section = value;
                FirePropertyChanged("Section");
            }
        }
        public string RollNo
        {
            get { return rollNo; }
            set { rollNo = value; }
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
        public string HallTicketNo
        {
            get { return hallTicketNo; }
            set { hallTicketNo = value; }
        }
        /// <summary>
        /// The student name notifies, so a renamed student shows up in a bound row.
        /// </summary>
        public string Student
        {
            get { return student; }
            set { student = value;
                FirePropertyChanged("Student");
            }
        }
        /// <summary>
        /// An int that notifies. The meaning of each number depends on the code that writes it.
        /// </summary>
        public int Present
        {
            get { return present; }
            set { present = value; 
                FirePropertyChanged("Present");}
        }
        /// <summary>
        /// Max and min marks both notify. Neither setter checks the other.
        /// </summary>
        public decimal MaxMarks
        {
            get { return maxMarks; }
            set { maxMarks = value;
                FirePropertyChanged("MaxMarks");
            }
        }
        public decimal MinMarks
        {
            get { return minMarks; }
            set { minMarks = value; 
                FirePropertyChanged("MinMarks");}
        }
        /// <summary>
        /// The maximum grace marks is an int with no event. Nothing caps ApplyGraceMarks at this
        /// value.
        /// </summary>
        public int MaxGraceMarks
        {
            get { return maxGraceMarks; }
            set { maxGraceMarks = value; }
        }
        /// <summary>
        /// Notifies, but it does not recompute Percentage, Result or Grade, which must be set
        /// separately.
        /// </summary>
        public decimal MarksObtained
        {
            get { return marksObtained; }
            set { marksObtained = value; 
                FirePropertyChanged("MarksObtained");
            }
        }
        /// <summary>
        /// No check against MaxGraceMarks. Applying 5 when the maximum is 3 is stored as 5.
        /// </summary>
        public int ApplyGraceMarks
        {
            get { return applyGraceMarks; }
            set { applyGraceMarks = value; }
        }
        /// <summary>
        /// Notifies, and is not derived from MarksObtained plus ApplyGraceMarks.
        /// </summary>
        public decimal MarksAfterGrace
        {
            get { return marksAfterGrace; }
            set { marksAfterGrace = value; 
                FirePropertyChanged("MarksAfterGrace");
            }
        }
        /// <summary>
        /// Result and Grade are plain strings with no event. Changing marks does not update them.
        /// </summary>
        public string Result
        {
            get { return result; }
            set { result = value; }
        }
        /// <summary>
        /// The percentage notifies, but it is stored as given, not computed from MarksObtained and
        /// MaxMarks.
        /// </summary>
        public decimal Percentage
        {
            get { return percentage; }
            set { percentage = value;
                FirePropertyChanged("Percentage");}
        }
        public string Grade
        {
            get { return grade; }
            set { grade = value; }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; }
        }
        /// <summary>
        /// The reference date is text, not a DateTime.
        /// </summary>
        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; }
        }
        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }
        /// <summary>
        /// Free-form text with no event.
        /// </summary>
        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; }
        }

        #region Events

        /// <summary>
        /// Setters that call FirePropertyChanged raise this with their own property name.
        /// Properties without that call never raise it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The single notification path. It does nothing when there are no subscribers or when the
        /// name is null or empty. After notifying, it repairs a null value in any of the five
        /// selector properties by assigning a new CommonMstData.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Without subscribers the method returns at once, which also skips the null repair
            // below. A null selector set before anything subscribes stays null.
            if (PropertyChanged != null)
            {
                // A null or empty name is dropped rather than raised, even though WPF treats an
                // empty name as "all properties changed". A full refresh cannot be requested
                // through this method.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are told before the null repair runs, so a handler for a selector
                    // property can observe the null value.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // The name is compared against exact strings, so these must match the names
                    // the setters pass. Renaming a selector property without updating this text
                    // disables its null repair.
                    if (propertyName == "StudentAcademicYear")
                    {
                        if (StudentAcademicYear == null)
                        {
                            // Assigns through the public setter, which re-enters this method and
                            // raises the same name a second time. The new value is not null, so
                            // the chain stops after one extra event.
                            StudentAcademicYear = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StudentClass")
                    {
                        if (StudentClass == null)
                        {
                            // Same re-entrant replacement for StudentClass: one extra event
                            // carrying the new empty instance.
                            StudentClass = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StudentSection")
                    {
                        if (StudentSection == null)
                        {
                            // Same replacement for StudentSection. Handlers receive two events for
                            // one null assignment.
                            StudentSection = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StudentExam")
                    {
                        if (StudentExam == null)
                        {
                            // Same replacement for StudentExam.
                            StudentExam = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StudentExamType")
                    {
                        if (StudentExamType == null)
                        {
                            // Same replacement for StudentExamType. This is the last of the five
                            // names handled.
                            StudentExamType = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion
    }
}
