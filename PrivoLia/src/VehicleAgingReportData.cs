using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the vehicle aging report, and the summary row with the age limits.
    /// </summary>
    public class VehicleAgingReportData : INotifyPropertyChanged
    {
        private int _threeAges = 0;
        private int _fiveAges = 0;
        private int _hAge1 = 0;
        private int _hAge2 = 0;
        private int _hAge3 = 0;
        private int _hAge4 = 0;
        private int _hAge5 = 0;

        public int ThreeAges { get { return _threeAges; } set { _threeAges = value; FirePropertyChanged("ThreeAges"); } }
        public int FiveAges { get { return _fiveAges; } set { _fiveAges = value; FirePropertyChanged("FiveAges"); } }
        public int HAge1 { get { return _hAge1; } set { _hAge1 = value; FirePropertyChanged("HAge1"); } }
        public int HAge2 { get { return _hAge2; } set { _hAge2 = value; FirePropertyChanged("HAge2"); } }
        public int HAge3 { get { return _hAge3; } set { _hAge3 = value; FirePropertyChanged("HAge3"); } }
        public int HAge4 { get { return _hAge4; } set { _hAge4 = value; FirePropertyChanged("HAge4"); } }
        public int HAge5 { get { return _hAge5; } set { _hAge5 = value; FirePropertyChanged("HAge5"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
