/*
 * Holds a student's current academic placement and admission details as a bindable object. Four
 * lookup-valued properties hold CommonMstData instances created up front, next to string
 * identifiers, a joining date with read-only text renderings, and a long value. Each setter stores
 * its value and calls FirePropertyChanged, which raises the event and turns a null lookup
 * assignment back into a fresh instance.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PrivoLia
{
    public class CurrentAcademicInfoData : INotifyPropertyChanged
    {
        /// <summary>
        /// Each lookup field starts as a new CommonMstData, so bindings to its members have an
        /// object to read before anything is assigned.
        /// </summary>
        private CommonMstData academicYear = new CommonMstData();
        public CommonMstData AcademicYear
        {
            get { return academicYear; }
            set
            {
                academicYear = value;
                FirePropertyChanged("AcademicYear");
            }
        }

        private CommonMstData stdClass = new CommonMstData();
        public CommonMstData Class
        {
            get { return stdClass; }
            set
            {
                stdClass = value;
                FirePropertyChanged("Class");
            }
        }
        private CommonMstData course = new CommonMstData();
        public CommonMstData Course
        {
            get { return course; }
            set
            {
                course = value;
                FirePropertyChanged("Course");
            }
        }

        private CommonMstData section = new CommonMstData();
        public CommonMstData Section
        {
            get { return section; }
            set
            {
                section = value;
                FirePropertyChanged("Section");
            }
        }

        private string admissionNo = string.Empty;
        public string AdmissionNo
        {
            get { return admissionNo; }
            set
            {
                admissionNo = value;
                FirePropertyChanged("AdmissionNo");
            }
        }

        private string rollNo = string.Empty;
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
        /// Defaults to the moment the instance is constructed, so an unset record shows a current
        /// date rather than DateTime.MinValue.
        /// </summary>
        private DateTime doj = DateTime.Now;
        public DateTime DOJ
        {
            get { return doj; }
            set
            {
                doj = value;
                FirePropertyChanged("DOJ");
            }
        }

        /// <summary>
        /// Returns the same text as DOJAsyyyyMMdd. None of the formatted properties raise their own
        /// change events, so listeners see only a DOJ notification when the date changes.
        /// </summary>
        public string DOJAsString
        {
            get { return doj.ToString("yyyy-MM-dd"); }
        }

        public string DOJAsyyyyMMdd
        {
            get { return doj.ToString("yyyy-MM-dd"); }
        }

        public string DOJAsddMMyyyy
        {
            get { return doj.ToString("dd-MM-yyyy"); }
        }

        /// <summary>
        /// Month comes before day here, the reverse of DOJAsddMMyyyy.
        /// </summary>
        public string DOJAsMMddyyyy
        {
            get { return doj.ToString("MM-dd-yyyy"); }
        }

        private long regVNo = 0;
        public long RegVNo
        {
            get { return regVNo; }
            set
            {
                regVNo = value;
                FirePropertyChanged("RegVNo");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event goes out before the null check below. Listeners therefore first
                    // see the null, then get a second notification for the same name once it is
                    // replaced.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "AcademicYear")
                    {
                        // Assigning through the property re-enters this method, where the value is
                        // no longer null, so the recursion stops after one level. This block sits
                        // inside the subscriber check, so a null set with no handler attached
                        // stays null.
                        if (AcademicYear == null)
                            AcademicYear = new CommonMstData();
                    }
                    else if (propertyName == "Course")
                    {
                        if (Course == null)
                            Course = new CommonMstData();
                    }
                    else if (propertyName == "Class")
                    {
                        if (Class == null)
                            Class = new CommonMstData();
                    }
                    else if (propertyName == "Section")
                    {
                        if (Section == null)
                            Section = new CommonMstData();
                    }
                }
            }
        }
    }
}
