using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A city master: its master record and the state it belongs to.
    /// </summary>
    public class CityMstData : INotifyPropertyChanged
    {
        private CommonMstData baseData = new CommonMstData();
        private CommonMstData state = new CommonMstData();

        public CommonMstData BaseData
        {
            get { return baseData; }
            set { baseData = value; FirePropertyChanged("BaseData"); }
        }

        public CommonMstData State
        {
            get { return state; }
            set { state = value; FirePropertyChanged("State"); }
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
