using System;
using System.ComponentModel;

namespace PrivoLia.AutoModel
{
    /// <summary>
    /// A service executive master: category and commission.
    /// </summary>
    public class LocalServiceExecutivesData : INotifyPropertyChanged
    {
        private CommonMstData _baseData = new CommonMstData();
        private decimal _commission = decimal.Zero;
        private CommonMstData _categoryData = new CommonMstData();

        public CommonMstData BaseData { get { return _baseData; } set { _baseData = value; FirePropertyChanged("BaseData"); } }
        public decimal Commission { get { return _commission; } set { _commission = value; FirePropertyChanged("Commission"); } }
        public CommonMstData CategoryData { get { return _categoryData; } set { _categoryData = value; FirePropertyChanged("CategoryData"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
