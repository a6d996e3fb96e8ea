/*
 * Holds one row of exam-result report data: academic year, class and exam type selections as
 * CommonMstData objects, the student's name and mobile number, and ten fixed subject columns. Each
 * column has a name, an Int32 maximum and a Decimal obtained mark. A separate set of ids and marks
 * describes a single student-subject result. Only the three CommonMstData setters call
 * FirePropertyChanged, so only they raise PropertyChanged. That method notifies listeners first,
 * then swaps a null selection for a fresh CommonMstData by calling the same setter again.
 */
using System;
using System.ComponentModel;

using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// Declares INotifyPropertyChanged, but only StudentAcademicYear, StudentClass and
    /// StudentExamType raise the event. Listeners relying on it are not told when any other
    /// property changes.
    /// </summary>
    public class EduMgmtExamResultReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Null until a handler subscribes. FirePropertyChanged checks it first, so setting a
        /// selection with no subscriber only stores the value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #region Members
        /// <summary>
        /// The three selection fields start as empty CommonMstData instances, so a new object
        /// returns non-null from their getters until a caller assigns null.
        /// </summary>
        private CommonMstData studentAcademicYear = new CommonMstData();
        private CommonMstData studentClass = new CommonMstData();
        private CommonMstData studentExamType = new CommonMstData();
        /// <summary>
        /// Text fields start as String.Empty rather than null, so reading an unset name or mobile
        /// number gives an empty string.
        /// </summary>
        private String student = String.Empty;
        private String mobileNo = String.Empty;
        /// <summary>
        /// Names for the ten fixed columns; column n is read from subN, subNMaxMarks and
        /// subNMarksObtained together, and nothing here keeps the three consistent.
        /// </summary>
        private String sub1 = String.Empty;
        private String sub2 = String.Empty;
        private String sub3 = String.Empty;
        private String sub4 = String.Empty;
        private String sub5 = String.Empty;
        private String sub6 = String.Empty;
        private String sub7 = String.Empty;
        private String sub8 = String.Empty;
        private String sub9 = String.Empty;
        private String sub10 = String.Empty;
        /// <summary>
        /// Maximum marks are whole numbers while obtained marks are Decimal, so a score such as
        /// 37.5 out of 50 can be held; no code here compares obtained against maximum.
        /// </summary>
        private Int32 sub1MaxMarks = 0;
        private Int32 sub2MaxMarks = 0;
        private Int32 sub3MaxMarks = 0;
        private Int32 sub4MaxMarks = 0;
        private Int32 sub5MaxMarks = 0;
        private Int32 sub6MaxMarks = 0;
        private Int32 sub7MaxMarks = 0;
        private Int32 sub8MaxMarks = 0;
        private Int32 sub9MaxMarks = 0;
        private Int32 sub10MaxMarks = 0;
        private Decimal sub1MarksObtained = 0;
        private Decimal sub2MarksObtained = 0;
        private Decimal sub3MarksObtained = 0;
        private Decimal sub4MarksObtained = 0;
        private Decimal sub5MarksObtained = 0;
        private Decimal sub6MarksObtained = 0;
        private Decimal sub7MarksObtained = 0;
        private Decimal sub8MarksObtained = 0;
        private Decimal sub9MarksObtained = 0;
        private Decimal sub10MarksObtained = 0;
        /// <summary>
        /// These fields describe one student-subject result apart from the ten-column layout; they
        /// default to zero ids, zero marks and an empty subject, and nothing links them to the SubN
        /// columns.
        /// </summary>
        private long studentId = 0;
        private long subjectId = 0;
        private Int32 maxMarks = 0;
        private Int32 minMarks = 0;
        private decimal marksObtained = 0;
        private String subject = String.Empty;
        #endregion

        /// <summary>
        /// Does no work; every default comes from the field initializers.
        /// </summary>
        public EduMgmtExamResultReportData()
        { }

        /// <summary>
        /// MaxMarks and MinMarks are Int32 here; neither raises an event, and neither is checked
        /// against the other or against MarksObtained.
        /// </summary>
        public Int32 MaxMarks
        {
            get
            {
                return maxMarks;
            }
            set
            {
                maxMarks = value;
            }
        }
        public Int32 MinMarks
        {
            get
            {
                return minMarks;
            }
            set
            {
                minMarks = value;
            }
        }
        public Decimal MarksObtained
        {
            get
            {
                return marksObtained;
            }
            set
            {
                marksObtained = value;
            }
        }
        public String Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }
        /// <summary>
        /// StudentId and SubjectId default to 0, and the class gives 0 no special handling.
        /// </summary>
        public long StudentId
        {
            get
            {
                return studentId;
            }
            set
            {
                studentId = value;
            }
        }
        public long SubjectId
        {
            get
            {
                return subjectId;
            }
            set
            {
                subjectId = value;
            }
        }
        public String MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
            }
        }
        /// <summary>
        /// Accepts null: the field is set and listeners are told, then FirePropertyChanged
        /// reassigns a new CommonMstData through this setter. With a handler attached, the property
        /// ends non-null after two events; with none, null is kept.
        /// </summary>
        public CommonMstData StudentExamType
        {
            get
            {
                return studentExamType;
            }
            set
            {
                // The field is written before FirePropertyChanged runs because handlers and the
                // null check both read the value through the getter.
                studentExamType = value;
                FirePropertyChanged("StudentExamType");
            }
        }
        /// <summary>
        /// Same null replacement as StudentExamType, keyed on the literal StudentClass; this
        /// literal and the switch case label must stay equal to the property name for both the
        /// event and the replacement to match.
        /// </summary>
        public CommonMstData StudentClass
        {
            get
            {
                return studentClass;
            }
            set
            {
                studentClass = value;
                FirePropertyChanged("StudentClass");
            }
        }
        /// <summary>
        /// Same notify-then-replace-null pattern for the academic year selection.
        /// </summary>
        public CommonMstData StudentAcademicYear
        {
            get
            {
                return studentAcademicYear;
            }
            set
            {
                studentAcademicYear = value;
                FirePropertyChanged("StudentAcademicYear");
            }
        }
        public String Student
        {
            get
            {
                return student;
            }
            set
            {
                student = value;
            }
        }
        /// <summary>
        /// Sub1 through Sub10 share one pattern: a plain getter and setter with no PropertyChanged,
        /// so listeners on the event learn nothing of changes to them.
        /// </summary>
        public String Sub1
        {
            get
            {
                return sub1;
            }
            set
            {
                sub1 = value;
            }
        }
        /// <summary>
        /// A column that is never filled in reads as a zero maximum with an empty name.
        /// </summary>
        public Int32 Sub1MaxMarks
        {
            get
            {
                return sub1MaxMarks;
            }
            set
            {
                sub1MaxMarks = value;
            }
        }
        /// <summary>
        /// Stored as given; negative values, or values above Sub1MaxMarks, are accepted.
        /// </summary>
        public Decimal Sub1MarksObtained
        {
            get
            {
                return sub1MarksObtained;
            }
            set
            {
                sub1MarksObtained = value;
            }
        }
        public String Sub2
        {
            get
            {
                return sub2;
            }
            set
            {
                sub2 = value;
            }
        }
        public Int32 Sub2MaxMarks
        {
            get
            {
                return sub2MaxMarks;
            }
            set
            {
                sub2MaxMarks = value;
            }
        }
        public Decimal Sub2MarksObtained
        {
            get
            {
                return sub2MarksObtained;
            }
            set
            {
                sub2MarksObtained = value;
            }
        }
        public String Sub3
        {
            get
            {
                return sub3;
            }
            set
            {
                sub3 = value;
            }
        }
        public Int32 Sub3MaxMarks
        {
            get
            {
                return sub3MaxMarks;
            }
            set
            {
                sub3MaxMarks = value;
            }
        }
        public Decimal Sub3MarksObtained
        {
            get
            {
                return sub3MarksObtained;
            }
            set
            {
                sub3MarksObtained = value;
            }
        }
        public String Sub4
        {
            get
            {
                return sub4;
            }
            set
            {
                sub4 = value;
            }
        }
        public Int32 Sub4MaxMarks
        {
            get
            {
                return sub4MaxMarks;
            }
            set
            {
                sub4MaxMarks = value;
            }
        }
        public Decimal Sub4MarksObtained
        {
            get
            {
                return sub4MarksObtained;
            }
            set
            {
                sub4MarksObtained = value;
            }
        }
        public String Sub5
        {
            get
            {
                return sub5;
            }
            set
            {
                sub5 = value;
            }
        }
        public Int32 Sub5MaxMarks
        {
            get
            {
                return sub5MaxMarks;
            }
            set
            {
                sub5MaxMarks = value;
            }
        }
        public Decimal Sub5MarksObtained
        {
            get
            {
                return sub5MarksObtained;
            }
            set
            {
                sub5MarksObtained = value;
            }
        }
        public String Sub6
        {
            get
            {
                return sub6;
            }
            set
            {
                sub6 = value;
            }
        }
        public Int32 Sub6MaxMarks
        {
            get
            {
                return sub6MaxMarks;
            }
            set
            {
                sub6MaxMarks = value;
            }
        }
        public Decimal Sub6MarksObtained
        {
            get
            {
                return sub6MarksObtained;
            }
            set
            {
                sub6MarksObtained = value;
            }
        }
        public String Sub7
        {
            get
            {
                return sub7;
            }
            set
            {
                sub7 = value;
            }
        }
        public Int32 Sub7MaxMarks
        {
            get
            {
                return sub7MaxMarks;
            }
            set
            {
                sub7MaxMarks = value;
            }
        }
        public Decimal Sub7MarksObtained
        {
            get
            {
                return sub7MarksObtained;
            }
            set
            {
                sub7MarksObtained = value;
            }
        }
        public String Sub8
        {
            get
            {
                return sub8;
            }
            set
            {
                sub8 = value;
            }
        }
        public Int32 Sub8MaxMarks
        {
            get
            {
                return sub8MaxMarks;
            }
            set
            {
                sub8MaxMarks = value;
            }
        }
        public Decimal Sub8MarksObtained
        {
            get
            {
                return sub8MarksObtained;
            }
            set
            {
                sub8MarksObtained = value;
            }
        }
        public String Sub9
        {
            get
            {
                return sub9;
            }
            set
            {
                sub9 = value;
            }
        }
        public Int32 Sub9MaxMarks
        {
            get
            {
                return sub9MaxMarks;
            }
            set
            {
                sub9MaxMarks = value;
            }
        }
        public Decimal Sub9MarksObtained
        {
            get
            {
                return sub9MarksObtained;
            }
            set
            {
                sub9MarksObtained = value;
            }
        }
        /// <summary>
        /// Tenth and last column; a result with more than ten subjects cannot be held in one object
        /// of this class.
        /// </summary>
        public String Sub10
        {
            get
            {
                return sub10;
            }
            set
            {
                sub10 = value;
            }
        }
        public Int32 Sub10MaxMarks
        {
            get
            {
                return sub10MaxMarks;
            }
            set
            {
                sub10MaxMarks = value;
            }
        }
        public Decimal Sub10MarksObtained
        {
            get
            {
                return sub10MarksObtained;
            }
            set
            {
                sub10MarksObtained = value;
            }
        }
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty. The
        /// event fires before the null check. For example, setting StudentClass to null gives one
        /// event reading null. The case then assigns a new CommonMstData, and the setter fires a
        /// second event reading the empty object. The re-entered switch finds it non-null and
        /// stops. Other names are never passed here by this class.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        case "StudentAcademicYear":
                            if (StudentAcademicYear == null)
                                StudentAcademicYear = new CommonMstData();
                            break;
                        case "StudentClass":
                            if (StudentClass == null)
                                StudentClass = new CommonMstData();
                            break;
                        case "StudentExamType":
                            if (StudentExamType == null)
                                StudentExamType = new CommonMstData();
                            break;
                    }
                }
            }
        }
    }
}
