using System;
using System.ComponentModel;

namespace PrivoLia.MastersModel
{
    /// <summary>
    /// A shift master: from and to time and the shift's duration.
    /// </summary>
    public class GeneralShiftsMstData : INotifyPropertyChanged
    {
        private CommonMstData _baseData = new CommonMstData();
        private string _fromTime = string.Empty;
        private string _toTime = string.Empty;
        private string _shiftDuration = string.Empty;

        public CommonMstData BaseData { get { return _baseData; } set { _baseData = value; FirePropertyChanged("BaseData"); } }
        public string FromTime { get { return _fromTime; } set { _fromTime = value; FirePropertyChanged("FromTime"); } }
        public string ToTime { get { return _toTime; } set { _toTime = value; FirePropertyChanged("ToTime"); } }
        public string ShiftDuration { get { return _shiftDuration; } set { _shiftDuration = value; FirePropertyChanged("ShiftDuration"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
