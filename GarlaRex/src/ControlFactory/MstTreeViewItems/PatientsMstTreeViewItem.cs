using System.ComponentModel;
using System.Windows.Media;
using PrivoLia;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Tree node for one patient or patient group; its id and name live in PatientsMstData.BaseData.
    /// </summary>
    public class PatientsMstTreeViewItem : LandevelMstTreeViewItem, INotifyPropertyChanged
    {
        private PatientsMstData patientsMstData = new PatientsMstData();
        public PatientsMstData PatientsMstData
        {
            get { return patientsMstData; }
            set
            {
                patientsMstData = value;
                FirePropertyChanged("PatientsMstData");
            }
        }

        public PatientsMstTreeViewItem(long masterId, string masterName)
        {
            PatientsMstData.BaseData.Id = masterId;
            PatientsMstData.BaseData.Name = masterName;
            this.Header = masterName;
            this.Background = new SolidColorBrush(Colors.Transparent);
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion
    }
}
