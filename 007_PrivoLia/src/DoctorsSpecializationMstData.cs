using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One specialization row of a doctor master.
    /// </summary>
    public class DoctorsSpecializationMstData : INotifyPropertyChanged
    {
        private CommonMstData specialization = new CommonMstData();
        private string remarks = string.Empty;

        public CommonMstData Specialization
        {
            get { return specialization; }
            set { specialization = value; FirePropertyChanged("Specialization"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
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
