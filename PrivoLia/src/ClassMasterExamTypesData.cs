using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One exam row of a class master.
    /// </summary>
    public class ClassMasterExamTypesData : INotifyPropertyChanged
    {
        private CommonMstData exams = new CommonMstData();

        public CommonMstData Exams
        {
            get { return exams; }
            set { exams = value; FirePropertyChanged("Exams"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
