using System;
using System.ComponentModel;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// A size master and its sequence.
    /// </summary>
    public class SizeMstData : INotifyPropertyChanged
    {
        private CommonMstData _baseData = new CommonMstData();
        private decimal _sequence = decimal.Zero;

        public CommonMstData BaseData { get { return _baseData; } set { _baseData = value; FirePropertyChanged("BaseData"); } }
        public decimal Sequence { get { return _sequence; } set { _sequence = value; FirePropertyChanged("Sequence"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
