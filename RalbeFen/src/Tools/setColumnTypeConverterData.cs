using System;
using System.ComponentModel;
using PrivoLia;

namespace RalbeFen.Tools
{
    /// <summary>
    /// The settings of a report column's type converter: the formula, the percentage parts, the
    /// bound member's data type and the total flag.
    /// </summary>
    public class setColumnTypeConverterData : INotifyPropertyChanged
    {
        private string _formula = string.Empty;
        private bool _isPer = false;
        private string _perOn = string.Empty;
        private string _perBy = string.Empty;
        private MstType _bndMemDataType = new MstType();
        private bool _total = false;

        public string Formula { get { return _formula; } set { _formula = value; FirePropertyChanged("Formula"); } }
        public bool IsPer { get { return _isPer; } set { _isPer = value; FirePropertyChanged("IsPer"); } }
        public string PerOn { get { return _perOn; } set { _perOn = value; FirePropertyChanged("PerOn"); } }
        public string PerBy { get { return _perBy; } set { _perBy = value; FirePropertyChanged("PerBy"); } }
        public MstType BndMemDataType { get { return _bndMemDataType; } set { _bndMemDataType = value; FirePropertyChanged("BndMemDataType"); } }
        public bool Total { get { return _total; } set { _total = value; FirePropertyChanged("Total"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
