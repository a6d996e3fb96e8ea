using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One product of a set-prices voucher: the current and the new unit rate, MRP and discount rate.
    /// </summary>
    public class SetPricesBodyData : INotifyPropertyChanged
    {
        private ItemMstData _product = new ItemMstData();
        private int _rNo = 0;
        private decimal _currentUnitRate = decimal.Zero;
        private decimal _currentDiscRate = decimal.Zero;
        private decimal _currentMRP = decimal.Zero;
        private decimal _newUnitRate = decimal.Zero;
        private decimal _newMRP = decimal.Zero;
        private decimal _newDiscRate = decimal.Zero;
        private CommonMstData _unit = new CommonMstData();
        private CommonMstData _productBrand = new CommonMstData();
        private CommonMstData _productCategory = new CommonMstData();

        public ItemMstData Product { get { return _product; } set { _product = value; FirePropertyChanged("Product"); } }
        public int RNo { get { return _rNo; } set { _rNo = value; FirePropertyChanged("RNo"); } }
        public decimal CurrentUnitRate { get { return _currentUnitRate; } set { _currentUnitRate = value; FirePropertyChanged("CurrentUnitRate"); } }
        public decimal CurrentDiscRate { get { return _currentDiscRate; } set { _currentDiscRate = value; FirePropertyChanged("CurrentDiscRate"); } }
        public decimal CurrentMRP { get { return _currentMRP; } set { _currentMRP = value; FirePropertyChanged("CurrentMRP"); } }
        public decimal NewUnitRate { get { return _newUnitRate; } set { _newUnitRate = value; FirePropertyChanged("NewUnitRate"); } }
        public decimal NewMRP { get { return _newMRP; } set { _newMRP = value; FirePropertyChanged("NewMRP"); } }
        public decimal NewDiscRate { get { return _newDiscRate; } set { _newDiscRate = value; FirePropertyChanged("NewDiscRate"); } }
        public CommonMstData Unit { get { return _unit; } set { _unit = value; FirePropertyChanged("Unit"); } }
        public CommonMstData ProductBrand { get { return _productBrand; } set { _productBrand = value; FirePropertyChanged("ProductBrand"); } }
        public CommonMstData ProductCategory { get { return _productCategory; } set { _productCategory = value; FirePropertyChanged("ProductCategory"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
