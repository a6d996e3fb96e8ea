using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The country row of a university master.
    /// </summary>
    public class UkraineUniversitiesMasterCountriesData : INotifyPropertyChanged
    {
        private CommonMstData _country = new CommonMstData();

        public CommonMstData Country { get { return _country; } set { _country = value; FirePropertyChanged("Country"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
