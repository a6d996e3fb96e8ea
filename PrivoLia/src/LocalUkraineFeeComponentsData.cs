using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A fee component master.
    /// </summary>
    public class LocalUkraineFeeComponentsData : INotifyPropertyChanged
    {
        private CommonMstData _baseData = new CommonMstData();
        private UkraineFeeComponentsData _feeComponentsData = new UkraineFeeComponentsData();

        public CommonMstData BaseData { get { return _baseData; } set { _baseData = value; FirePropertyChanged("BaseData"); } }
        public UkraineFeeComponentsData FeeComponentsData { get { return _feeComponentsData; } set { _feeComponentsData = value; FirePropertyChanged("FeeComponentsData"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
