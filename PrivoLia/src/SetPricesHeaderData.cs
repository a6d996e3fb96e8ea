using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The header of a set-prices voucher: the price lists, the filters and how each rate is modified.
    /// </summary>
    public class SetPricesHeaderData : INotifyPropertyChanged
    {
        private PartyMstData _branch = new PartyMstData();
        private CommonMstData _basePriceList = new CommonMstData();
        private CommonMstData _newPriceList = new CommonMstData();
        private CommonMstData _brand = new CommonMstData();
        private CommonMstData _category = new CommonMstData();
        private CommonMstData _unitRateType = new CommonMstData();
        private decimal _unitRateValue = decimal.Zero;
        private CommonMstData _mRPType = new CommonMstData();
        private decimal _mRPValue = decimal.Zero;
        private CommonMstData _discRateModifierType = new CommonMstData();
        private decimal _discRateValue = decimal.Zero;
        private DateTime _withEffective = DateTime.Now;
        private DateTime _date = DateTime.Now;
        private DateTime _withEffectiveDate = DateTime.Now;

        public PartyMstData Branch { get { return _branch; } set { _branch = value; FirePropertyChanged("Branch"); } }
        public CommonMstData BasePriceList { get { return _basePriceList; } set { _basePriceList = value; FirePropertyChanged("BasePriceList"); } }
        public CommonMstData NewPriceList { get { return _newPriceList; } set { _newPriceList = value; FirePropertyChanged("NewPriceList"); } }
        public CommonMstData Brand { get { return _brand; } set { _brand = value; FirePropertyChanged("Brand"); } }
        public CommonMstData Category { get { return _category; } set { _category = value; FirePropertyChanged("Category"); } }
        public CommonMstData UnitRateType { get { return _unitRateType; } set { _unitRateType = value; FirePropertyChanged("UnitRateType"); } }
        public decimal UnitRateValue { get { return _unitRateValue; } set { _unitRateValue = value; FirePropertyChanged("UnitRateValue"); } }
        public CommonMstData MRPType { get { return _mRPType; } set { _mRPType = value; FirePropertyChanged("MRPType"); } }
        public decimal MRPValue { get { return _mRPValue; } set { _mRPValue = value; FirePropertyChanged("MRPValue"); } }
        public CommonMstData DiscRateModifierType { get { return _discRateModifierType; } set { _discRateModifierType = value; FirePropertyChanged("DiscRateModifierType"); } }
        public decimal DiscRateValue { get { return _discRateValue; } set { _discRateValue = value; FirePropertyChanged("DiscRateValue"); } }
        public DateTime WithEffective { get { return _withEffective; } set { _withEffective = value; FirePropertyChanged("WithEffective"); } }
        public DateTime Date { get { return _date; } set { _date = value; FirePropertyChanged("Date"); } }
        public DateTime WithEffectiveDate { get { return _withEffectiveDate; } set { _withEffectiveDate = value; FirePropertyChanged("WithEffectiveDate"); } }
        public string DateAsString { get { return Date.ToString("yyyy-MM-dd"); } }
        public string WithEffectiveDateAsString { get { return WithEffectiveDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
