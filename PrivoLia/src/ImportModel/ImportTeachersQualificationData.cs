using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ImportModel
{
    /// <summary>
    /// One qualification of a teacher being imported.
    /// </summary>
    public class ImportTeachersQualificationData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string teacher = string.Empty;
        public string Teacher { get { return teacher; } set { teacher = value; FirePropertyChanged("Teacher"); } }

        private string qualification = string.Empty;
        public string Qualification { get { return qualification; } set { qualification = value; FirePropertyChanged("Qualification"); } }

        private string institute = string.Empty;
        public string Institute { get { return institute; } set { institute = value; FirePropertyChanged("Institute"); } }

        private string university = string.Empty;
        public string University { get { return university; } set { university = value; FirePropertyChanged("University"); } }

        private CommonMstData academicYear = new CommonMstData();
        public CommonMstData AcademicYear { get { return academicYear; } set { academicYear = value; FirePropertyChanged("AcademicYear"); } }

        private decimal marks = 0;
        public decimal Marks { get { return marks; } set { marks = value; FirePropertyChanged("Marks"); } }
    }
}
