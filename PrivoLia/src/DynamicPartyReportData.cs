using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the party report; the view model fills its properties from the attributes of the
    /// same name. State arrives as a state id and the screen replaces it with the state's name.
    /// </summary>
    public class DynamicPartyReportData : INotifyPropertyChanged
    {
        private string state = string.Empty;

        public string State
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
