using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One product row of a physical stock check: the counted, the book and the difference quantity.
    /// </summary>
    public class SMPhysicalStockCheckBodyData : INotifyPropertyChanged
    {
        private decimal _dQty = decimal.Zero;
        private CommonMstData _product = new CommonMstData();
        private CommonMstData _unit = new CommonMstData();
        private decimal _mRP = decimal.Zero;
        private decimal _qty = decimal.Zero;
        private decimal _salesRate = decimal.Zero;
        private decimal _disc2Percentage = decimal.Zero;
        private decimal _pQty = decimal.Zero;
        private string _sKUCode = string.Empty;
        private string _eANCode = string.Empty;
        private string _pLUCode = string.Empty;
        private decimal _disc1Percentage = decimal.Zero;
        private CommonMstData _size = new CommonMstData();
        private CommonMstData _color = new CommonMstData();
        private decimal _sDiscRate = decimal.Zero;
        private DateTime _expiryDate = DateTime.Now;

        public decimal DQty { get { return _dQty; } set { _dQty = value; FirePropertyChanged("DQty"); } }
        public CommonMstData Product { get { return _product; } set { _product = value; FirePropertyChanged("Product"); } }
        public CommonMstData Unit { get { return _unit; } set { _unit = value; FirePropertyChanged("Unit"); } }
        public decimal MRP { get { return _mRP; } set { _mRP = value; FirePropertyChanged("MRP"); } }
        public decimal Qty { get { return _qty; } set { _qty = value; FirePropertyChanged("Qty"); } }
        public decimal SalesRate { get { return _salesRate; } set { _salesRate = value; FirePropertyChanged("SalesRate"); } }
        public decimal Disc2Percentage { get { return _disc2Percentage; } set { _disc2Percentage = value; FirePropertyChanged("Disc2Percentage"); } }
        public decimal PQty { get { return _pQty; } set { _pQty = value; FirePropertyChanged("PQty"); } }
        public string SKUCode { get { return _sKUCode; } set { _sKUCode = value; FirePropertyChanged("SKUCode"); } }
        public string EANCode { get { return _eANCode; } set { _eANCode = value; FirePropertyChanged("EANCode"); } }
        public string PLUCode { get { return _pLUCode; } set { _pLUCode = value; FirePropertyChanged("PLUCode"); } }
        public decimal Disc1Percentage { get { return _disc1Percentage; } set { _disc1Percentage = value; FirePropertyChanged("Disc1Percentage"); } }
        public CommonMstData Size { get { return _size; } set { _size = value; FirePropertyChanged("Size"); } }
        public CommonMstData Color { get { return _color; } set { _color = value; FirePropertyChanged("Color"); } }
        public decimal SDiscRate { get { return _sDiscRate; } set { _sDiscRate = value; FirePropertyChanged("SDiscRate"); } }
        public DateTime ExpiryDate { get { return _expiryDate; } set { _expiryDate = value; FirePropertyChanged("ExpiryDate"); } }
        public string ExpiryDateAsyyyyMMdd { get { return ExpiryDate.ToString("yyyy-MM-dd"); } }
        public string ExpiryDateAsString { get { return ExpiryDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
