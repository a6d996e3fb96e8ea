using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ImportModel
{
    /// <summary>
    /// One earlier post of a teacher being imported.
    /// </summary>
    public class ImportTeachersExperienceData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string teacher = string.Empty;
        public string Teacher { get { return teacher; } set { teacher = value; FirePropertyChanged("Teacher"); } }

        private string workedAt = string.Empty;
        public string WorkedAt { get { return workedAt; } set { workedAt = value; FirePropertyChanged("WorkedAt"); } }

        private string designation = string.Empty;
        public string Designation { get { return designation; } set { designation = value; FirePropertyChanged("Designation"); } }

        private decimal experience = 0;
        public decimal Experience { get { return experience; } set { experience = value; FirePropertyChanged("Experience"); } }
    }
}
