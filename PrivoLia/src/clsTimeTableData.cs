/*
 * Holds the bindable rows of a timetable screen: one row pairs a class, a period and a subject,
 * another holds a teacher with an integer check value and a sequence. Each setter stores the value
 * and then raises PropertyChanged with the property's name. Only the subject row replaces a null
 * class or subject with an empty CommonMstData, and only after notifying.
 */
using System.ComponentModel;
using System.Windows;
using BrivaVio;
using TalleTor.Constants;

namespace PrivoLia
{
	public class GenerateTimeTableSubjectsData : INotifyPropertyChanged
	{
        CommonMstData subject = new CommonMstData();
        public CommonMstData Class
        {
            get { return stdClass; }
            set { stdClass = value; FireProperyChanged("Class"); }
        }
        public string Period
        {
            get { return period; }
            set { period = value; FireProperyChanged("Period"); }
        }
        public CommonMstData Subject
        {
            get{return subject; }
            set { subject = value; FireProperyChanged("Subject"); }
        }
        /// <summary>
        /// Backing fields for Class and Period; Class reads and writes stdClass, not a field named
        /// after it.
        /// </summary>
        private CommonMstData stdClass = new CommonMstData();
        private string period = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // This replacement runs only when a handler is subscribed, so with no
                    // listeners a null Class or Subject stays null.
                    if (propertyName == "Class")
                    {
                        // Assigning through the setter raises a second "Class" notification; the
                        // recursion stops because the new value is no longer null.
                        if (Class == null) { Class = new CommonMstData(); }
                    }
                    else if (propertyName == "Subject")
                    {
                        if (Subject == null) { Subject = new CommonMstData(); }
                    }
                }
            }
        }

    }

    public class GenerateTimeTableTeachersData : INotifyPropertyChanged
    {
        private int teacherCheckValue  =  0;
        public int TeacherCheckValue
        {
            get{ return teacherCheckValue; }
            set { teacherCheckValue = value; FireProperyChanged("TeacherCheckValue"); }
        }
        private int teacherSequence = 0;
        public int TeacherSequence
        {
            get { return teacherSequence; }
            set { teacherSequence = value; FireProperyChanged("TeacherSequence"); }
        }
        /// <summary>
        /// Unlike the subject row, a null Teacher is kept as given and never replaced.
        /// </summary>
        private CommonMstData teacher = new CommonMstData();
        public CommonMstData Teacher
        {
            get { return teacher; }
            set { teacher = value; FireProperyChanged("Teacher"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

    }
}
