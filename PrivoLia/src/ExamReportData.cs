/*
 * Holds one student row for an exam report. It has a name and admission number, and ten exam
 * slots, each with a decimal mark, a decimal percentage and a text grade. It also holds
 * single-exam maximum, minimum, obtained, percentage and grade, an Exams text, and academic year,
 * class and subject as CommonMstData selections. Every setter except Exams calls
 * FirePropertyChanged with its own property name, so listeners see each change.
 * FirePropertyChanged raises the event and, for AcademicYear, StdClass and Subject only, replaces
 * a null value with a new CommonMstData via the setter, causing a second event.
 */
using System;
using System.ComponentModel;

using TalleTor;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// No property here is derived from another, so setting ExamMarks1 does not update
    /// ExamPercentage1 or ExamGrade1.
    /// </summary>
    public class ExamReportData : INotifyPropertyChanged
    {
        #region Member

        /// <summary>
        /// Student is plain text here, not a selection object.
        /// </summary>
        private String student = String.Empty;
        /// <summary>
        /// Ten fixed exam slots; slot n uses examMarksN, examPercentageN and examGradeN, which are
        /// set independently and never computed from each other here.
        /// </summary>
        private decimal examMarks1 = 0;
        private decimal examMarks2 = 0;
        private decimal examMarks3 = 0;
        private decimal examMarks4 = 0;
        private decimal examMarks5 = 0;
        private decimal examMarks6 = 0;
        private decimal examMarks7 = 0;
        private decimal examMarks8 = 0;
        private decimal examMarks9 = 0;
        private decimal examMarks10 = 0;
        /// <summary>
        /// Percentages are stored, not calculated. With 45 marks out of 60, a caller must set 75
        /// itself, since nothing here divides.
        /// </summary>
        private decimal examPercentage1 = 0;
        private decimal examPercentage2 = 0;
        private decimal examPercentage3 = 0;
        private decimal examPercentage4 = 0;
        private decimal examPercentage5 = 0;
        private decimal examPercentage6 = 0;
        private decimal examPercentage7 = 0;
        private decimal examPercentage8 = 0;
        private decimal examPercentage9 = 0;
        private decimal examPercentage10 = 0;
        /// <summary>
        /// Grades start empty, and this class has no mapping from percentage to grade.
        /// </summary>
        private string examGrade1 = string.Empty;
        private string examGrade2 = string.Empty;
        private string examGrade3 = string.Empty;
        private string examGrade4 = string.Empty;
        private string examGrade5 = string.Empty;
        private string examGrade6 = string.Empty;
        private string examGrade7 = string.Empty;
        private string examGrade8 = string.Empty;
        private string examGrade9 = string.Empty;
        private string examGrade10 = string.Empty;
        /// <summary>
        /// Maximum and minimum are decimal here, so fractional limits are accepted; nothing
        /// enforces MinMarks at or below MaxMarks, or MarksObtained within them.
        /// </summary>
        private decimal maxMarks = 0;
        private decimal minMarks = 0;
        private decimal marksObtained = 0;
        private string admissionNo = string.Empty;
        private decimal percentage = 0.0M;
        private string exams = string.Empty;
        private string grade = string.Empty;
        /// <summary>
        /// Selection fields start as empty CommonMstData objects, so their getters return non-null
        /// until null is assigned.
        /// </summary>
        private CommonMstData academicYear = new CommonMstData();
        private CommonMstData stdClass = new CommonMstData();
        private CommonMstData subject = new CommonMstData();

        #endregion


        /// <summary>
        /// All defaults come from the field initializers.
        /// </summary>
        public ExamReportData()
        { }

        /// <summary>
        /// Null while nothing subscribes; every setter still calls FirePropertyChanged, which then
        /// returns at once.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// For any non-empty name with a handler attached, raises the event, then handles three
        /// names. A null assigned to AcademicYear, StdClass or Subject is replaced by a new
        /// CommonMstData through the setter, which re-enters this method, raises a second event and
        /// finds the value non-null. Other names, such as ExamMarks3, raise only the one event.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Runs before the null check, so the first event after a null assignment
                    // reports null.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        case "AcademicYear":
                            if (AcademicYear == null)
                                AcademicYear = new CommonMstData();
                            break;
                        case "StdClass":
                            if (StdClass == null)
                                StdClass = new CommonMstData();
                            break;
                        case "Subject":
                            if (Subject == null)
                                Subject = new CommonMstData();
                            break;

                    }
                }
            }
        }
        /// <summary>
        /// Assigning the same value again still raises the event, since no equality check precedes
        /// FirePropertyChanged.
        /// </summary>
        public decimal MaxMarks
        {
            get
            {
                return maxMarks;
            }
            set
            {
                maxMarks = value;
                FirePropertyChanged("MaxMarks");
            }
        }
        public decimal MinMarks
        {
            get
            {
                return minMarks;
            }
            set
            {
                minMarks = value;
                FirePropertyChanged("MinMarks");
            }
        }
        /// <summary>
        /// Stored without comparison to MaxMarks; for example, 82 against a MaxMarks of 80 is
        /// accepted.
        /// </summary>
        public decimal MarksObtained
        {
            get
            {
                return marksObtained;
            }
            set
            {
                marksObtained = value;
                FirePropertyChanged("MarksObtained");
            }
        }
        /// <summary>
        /// Text, so values with leading zeros or letters are kept as typed.
        /// </summary>
        public String AdmissionNo
        {
            get
            {
                return admissionNo;
            }
            set
            {
                admissionNo = value;
                FirePropertyChanged("AdmissionNo");
            }
        }
        /// <summary>
        /// Not derived from MarksObtained and MaxMarks; callers set it directly.
        /// </summary>
        public decimal Percentage
        {
            get
            {
                return percentage;
            }
            set
            {
                percentage = value;
                FirePropertyChanged("Percentage");
            }
        }
        /// <summary>
        /// Free-text grade with no link to Percentage.
        /// </summary>
        public string Grade
        {
            get
            {
                return grade;
            }
            set
            {
                grade = value;
                FirePropertyChanged("Grade");
            }
        }
        /// <summary>
        /// The only setter here without a FirePropertyChanged call, so listeners get no event when
        /// Exams changes.
        /// </summary>
        public String Exams
        {
            get
            {
                return exams;
            }
            set
            {
                exams = value;
            }
        }
        /// <summary>
        /// With a handler attached, assigning null yields two AcademicYear events and leaves a new
        /// empty CommonMstData; without one, null is kept.
        /// </summary>
        public CommonMstData AcademicYear
        {
            get
            {
                return academicYear;
            }
            set
            {
                academicYear = value;
                FirePropertyChanged("AcademicYear");
            }
        }
        /// <summary>
        /// The literal StdClass must match the switch case for the null replacement to apply.
        /// </summary>
        public CommonMstData StdClass
        {
            get
            {
                return stdClass;
            }
            set
            {
                stdClass = value;
                FirePropertyChanged("StdClass");
            }
        }
        /// <summary>
        /// Subject is a CommonMstData selection here, not a String name.
        /// </summary>
        public CommonMstData Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
                FirePropertyChanged("Subject");
            }
        }
        /// <summary>
        /// Notifies on every set, and a null assigned here is kept, since only the three selection
        /// names get null replacement.
        /// </summary>
        public String Student
        {
            get
            {
                return student;
            }
            set
            {
                student = value;
                FirePropertyChanged("Student");
            }
        }
        /// <summary>
        /// ExamMarks1 to ExamMarks10 each raise their own name, so a view showing all ten gets one
        /// event per slot changed.
        /// </summary>
        public decimal ExamMarks1
        {
            get
            {
                return examMarks1;
            }
            set
            {
                examMarks1 = value;
                FirePropertyChanged("ExamMarks1");
            }
        }
        public decimal ExamMarks2
        {
            get
            {
                return examMarks2;
            }
            set
            {
                examMarks2 = value;
                FirePropertyChanged("ExamMarks2");
            }
        }
        public decimal ExamMarks3
        {
            get
            {
                return examMarks3;
            }
            set
            {
                examMarks3 = value;
                FirePropertyChanged("ExamMarks3");
            }
        }
        public decimal ExamMarks4
        {
            get
            {
                return examMarks4;
            }
            set
            {
                examMarks4 = value;
                FirePropertyChanged("ExamMarks4");
            }
        }
        public decimal ExamMarks5
        {
            get
            {
                return examMarks5;
            }
            set
            {
                examMarks5 = value;
                FirePropertyChanged("ExamMarks5");
            }
        }
        public decimal ExamMarks6
        {
            get
            {
                return examMarks6;
            }
            set
            {
                examMarks6 = value;
                FirePropertyChanged("ExamMarks6");
            }
        }
        public decimal ExamMarks7
        {
            get
            {
                return examMarks7;
            }
            set
            {
                examMarks7 = value;
                FirePropertyChanged("ExamMarks7");
            }
        }
        public decimal ExamMarks8
        {
            get
            {
                return examMarks8;
            }
            set
            {
                examMarks8 = value;
                FirePropertyChanged("ExamMarks8");
            }
        }
        public decimal ExamMarks9
        {
            get
            {
                return examMarks9;
            }
            set
            {
                examMarks9 = value;
                FirePropertyChanged("ExamMarks9");
            }
        }
        public decimal ExamMarks10
        {
            get
            {
                return examMarks10;
            }
            set
            {
                examMarks10 = value;
                FirePropertyChanged("ExamMarks10");
            }
        }
        /// <summary>
        /// ExamPercentage1 to ExamPercentage10 follow the same pattern and accept any decimal,
        /// including values above 100.
        /// </summary>
        public decimal ExamPercentage1
        {
            get
            {
                return examPercentage1;
            }
            set
            {
                examPercentage1 = value;
                FirePropertyChanged("ExamPercentage1");
            }
        }
        public decimal ExamPercentage2
        {
            get
            {
                return examPercentage2;
            }
            set
            {
                examPercentage2 = value;
                FirePropertyChanged("ExamPercentage2");
            }
        }
        public decimal ExamPercentage3
        {
            get
            {
                return examPercentage3;
            }
            set
            {
                examPercentage3 = value;
                FirePropertyChanged("ExamPercentage3");
            }
        }
        public decimal ExamPercentage4
        {
            get
            {
                return examPercentage4;
            }
            set
            {
                examPercentage4 = value;
                FirePropertyChanged("ExamPercentage4");
            }
        }
        public decimal ExamPercentage5
        {
            get
            {
                return examPercentage5;
            }
            set
            {
                examPercentage5 = value;
                FirePropertyChanged("ExamPercentage5");
            }
        }
        public decimal ExamPercentage6
        {
            get
            {
                return examPercentage6;
            }
            set
            {
                examPercentage6 = value;
                FirePropertyChanged("ExamPercentage6");
            }
        }
        public decimal ExamPercentage7
        {
            get
            {
                return examPercentage7;
            }
            set
            {
                examPercentage7 = value;
                FirePropertyChanged("ExamPercentage7");
            }
        }
        public decimal ExamPercentage8
        {
            get
            {
                return examPercentage8;
            }
            set
            {
                examPercentage8 = value;
                FirePropertyChanged("ExamPercentage8");
            }
        }
        public decimal ExamPercentage9
        {
            get
            {
                return examPercentage9;
            }
            set
            {
                examPercentage9 = value;
                FirePropertyChanged("ExamPercentage9");
            }
        }
        public decimal ExamPercentage10
        {
            get
            {
                return examPercentage10;
            }
            set
            {
                examPercentage10 = value;
                FirePropertyChanged("ExamPercentage10");
            }
        }
        /// <summary>
        /// ExamGrade1 to ExamGrade10 likewise store any string, null included, and notify under
        /// their own names.
        /// </summary>
        public string ExamGrade1
        {
            get
            {
                return examGrade1;
            }
            set
            {
                examGrade1 = value;
                FirePropertyChanged("ExamGrade1");
            }
        }
        public string ExamGrade2
        {
            get
            {
                return examGrade2;
            }
            set
            {
                examGrade2 = value;
                FirePropertyChanged("ExamGrade2");
            }
        }
        public string ExamGrade3
        {
            get
            {
                return examGrade3;
            }
            set
            {
                examGrade3 = value;
                FirePropertyChanged("ExamGrade3");
            }
        }
        public string ExamGrade4
        {
            get
            {
                return examGrade4;
            }
            set
            {
                examGrade4 = value;
                FirePropertyChanged("ExamGrade4");
            }
        }
        public string ExamGrade5
        {
            get
            {
                return examGrade5;
            }
            set
            {
                examGrade5 = value;
                FirePropertyChanged("ExamGrade5");
            }
        }
        public string ExamGrade6
        {
            get
            {
                return examGrade6;
            }
            set
            {
                examGrade6 = value;
                FirePropertyChanged("ExamGrade6");
            }
        }
        public string ExamGrade7
        {
            get
            {
                return examGrade7;
            }
            set
            {
                examGrade7 = value;
                FirePropertyChanged("ExamGrade7");
            }
        }
        public string ExamGrade8
        {
            get
            {
                return examGrade8;
            }
            set
            {
                examGrade8 = value;
                FirePropertyChanged("ExamGrade8");
            }
        }
        public string ExamGrade9
        {
            get
            {
                return examGrade9;
            }
            set
            {
                examGrade9 = value;
                FirePropertyChanged("ExamGrade9");
            }
        }
        /// <summary>
        /// Last exam slot; a student with more than ten exams has no place for the extra ones in
        /// this class.
        /// </summary>
        public string ExamGrade10
        {
            get
            {
                return examGrade10;
            }
            set
            {
                examGrade10 = value;
                FirePropertyChanged("ExamGrade10");
            }
        }
    }
}
