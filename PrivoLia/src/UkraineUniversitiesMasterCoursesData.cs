using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One course row of a university master.
    /// </summary>
    public class UkraineUniversitiesMasterCoursesData : INotifyPropertyChanged
    {
        private CommonMstData _courses = new CommonMstData();

        public CommonMstData Courses { get { return _courses; } set { _courses = value; FirePropertyChanged("Courses"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
