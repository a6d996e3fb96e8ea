using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A vehicle chassis number of the pre-delivery inspection header.
    /// </summary>
    public class VehicleChassisData : INotifyPropertyChanged
    {
        private long id = 0;
        private string name = string.Empty;

        public long Id
        {
            get { return id; }
            set { id = value; FirePropertyChanged("Id"); }
        }

        public string Name
        {
            get { return name; }
            set { name = value; FirePropertyChanged("Name"); }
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
