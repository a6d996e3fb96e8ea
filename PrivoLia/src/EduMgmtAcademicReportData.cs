using System;
using System.ComponentModel;
using TalleTor.DataModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the education academic reports (admissions, section transfers, material issues, teachers).
    /// </summary>
    public class EduMgmtAcademicReportData : INotifyPropertyChanged
    {
        private CommonMstData _studentAcademicYear = new CommonMstData();
        private CommonMstData _studentClass = new CommonMstData();
        private DateTime _fromDate = DateTime.Now;
        private DateTime _toDate = DateTime.Now;

        public CommonMstData StudentAcademicYear { get { return _studentAcademicYear; } set { _studentAcademicYear = value; FirePropertyChanged("StudentAcademicYear"); } }
        public CommonMstData StudentClass { get { return _studentClass; } set { _studentClass = value; FirePropertyChanged("StudentClass"); } }
        public DateTime FromDate { get { return _fromDate; } set { _fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime ToDate { get { return _toDate; } set { _toDate = value; FirePropertyChanged("ToDate"); } }
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
