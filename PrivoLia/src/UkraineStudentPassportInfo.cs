using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A student's passport details.
    /// </summary>
    public class UkraineStudentPassportInfo : INotifyPropertyChanged
    {
        private string _passportFileNo = string.Empty;
        private string _passportNumber = string.Empty;
        private string _place = string.Empty;
        private DateTime _dateofSubmission = DateTime.Now;
        private DateTime _dateofIssue = DateTime.Now;
        private DateTime _dateofExpiry = DateTime.Now;

        public string PassportFileNo { get { return _passportFileNo; } set { _passportFileNo = value; FirePropertyChanged("PassportFileNo"); } }
        public string PassportNumber { get { return _passportNumber; } set { _passportNumber = value; FirePropertyChanged("PassportNumber"); } }
        public string Place { get { return _place; } set { _place = value; FirePropertyChanged("Place"); } }
        public DateTime DateofSubmission { get { return _dateofSubmission; } set { _dateofSubmission = value; FirePropertyChanged("DateofSubmission"); } }
        public DateTime DateofIssue { get { return _dateofIssue; } set { _dateofIssue = value; FirePropertyChanged("DateofIssue"); } }
        public DateTime DateofExpiry { get { return _dateofExpiry; } set { _dateofExpiry = value; FirePropertyChanged("DateofExpiry"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
