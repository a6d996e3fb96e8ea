using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One course row of a university master as saved.
    /// </summary>
    public class UkraineUniversitiesMasterCoursesDummyData : INotifyPropertyChanged
    {


        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
