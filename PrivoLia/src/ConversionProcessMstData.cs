using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace PrivoLia
{
    /// <summary>
    /// A conversion process master: its products converted from and to.
    /// </summary>
    public class ConversionProcessMstData : INotifyPropertyChanged
    {
        private long _mstId = 0;
        private List<ConversionProcessMstPropertiesData> __fromProductsList = new List<ConversionProcessMstPropertiesData>();
        private List<ConversionProcessMstPropertiesData> __toProductsList = new List<ConversionProcessMstPropertiesData>();
        private string _name = string.Empty;
        private int _typeId = 0;
        private string _code = string.Empty;
        private string _description = string.Empty;
        private int _inactive = 0;

        public long MstId { get { return _mstId; } set { _mstId = value; FirePropertyChanged("MstId"); } }
        public List<ConversionProcessMstPropertiesData> _fromProductsList { get { return __fromProductsList; } set { __fromProductsList = value; FirePropertyChanged("_fromProductsList"); } }
        public List<ConversionProcessMstPropertiesData> _toProductsList { get { return __toProductsList; } set { __toProductsList = value; FirePropertyChanged("_toProductsList"); } }
        public string Name { get { return _name; } set { _name = value; FirePropertyChanged("Name"); } }
        public int TypeId { get { return _typeId; } set { _typeId = value; FirePropertyChanged("TypeId"); } }
        public string Code { get { return _code; } set { _code = value; FirePropertyChanged("Code"); } }
        public string Description { get { return _description; } set { _description = value; FirePropertyChanged("Description"); } }
        public int Inactive { get { return _inactive; } set { _inactive = value; FirePropertyChanged("Inactive"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
