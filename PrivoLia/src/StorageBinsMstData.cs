using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A storage bin master: its location, bin type and whether it counts for MRP.
    /// </summary>
    public class StorageBinsMstData : INotifyPropertyChanged
    {
        private CommonMstData _baseData = new CommonMstData();
        private CommonMstData _location = new CommonMstData();
        private CommonMstData _binType = new CommonMstData();
        private bool _considerforMRP = false;

        public CommonMstData BaseData { get { return _baseData; } set { _baseData = value; FirePropertyChanged("BaseData"); } }
        public CommonMstData Location { get { return _location; } set { _location = value; FirePropertyChanged("Location"); } }
        public CommonMstData BinType { get { return _binType; } set { _binType = value; FirePropertyChanged("BinType"); } }
        public bool ConsiderforMRP { get { return _considerforMRP; } set { _considerforMRP = value; FirePropertyChanged("ConsiderforMRP"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
