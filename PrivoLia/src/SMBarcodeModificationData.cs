using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One barcode row of the barcode modification screen, and the barcode properties being edited.
    /// </summary>
    public class SMBarcodeModificationData : INotifyPropertyChanged
    {
        private bool _btnNewClicked = false;
        private CommonMstData _product = new CommonMstData();
        private string _barcode = string.Empty;
        private string _pLUCode = string.Empty;
        private decimal _basicCost = decimal.Zero;
        private string _eNCode = string.Empty;
        private decimal _mRP = decimal.Zero;
        private decimal _salesPrice = decimal.Zero;
        private CommonMstData _unit = new CommonMstData();
        private int _isSerialNoProduct = 0;
        private string _description = string.Empty;
        private decimal _disc1Percentage = decimal.Zero;
        private decimal _disc2Percentage = decimal.Zero;
        private decimal _salesDiscount = decimal.Zero;
        private decimal _wSPrice = decimal.Zero;
        private decimal _extraPrice = decimal.Zero;
        private DateTime _expiryDate = DateTime.Now;
        private decimal _costPrice = decimal.Zero;
        private decimal _qty = decimal.Zero;
        private decimal _cPValue = decimal.Zero;
        private decimal _cDPercentage = decimal.Zero;
        private decimal _disc1 = decimal.Zero;
        private decimal _disc2 = decimal.Zero;
        private decimal _cashDisc = decimal.Zero;
        private decimal _net = decimal.Zero;
        private decimal _gross = decimal.Zero;

        public bool BtnNewClicked { get { return _btnNewClicked; } set { _btnNewClicked = value; FirePropertyChanged("BtnNewClicked"); } }
        public CommonMstData Product { get { return _product; } set { _product = value; FirePropertyChanged("Product"); } }
        public string Barcode { get { return _barcode; } set { _barcode = value; FirePropertyChanged("Barcode"); } }
        public string PLUCode { get { return _pLUCode; } set { _pLUCode = value; FirePropertyChanged("PLUCode"); } }
        public decimal BasicCost { get { return _basicCost; } set { _basicCost = value; FirePropertyChanged("BasicCost"); } }
        public string ENCode { get { return _eNCode; } set { _eNCode = value; FirePropertyChanged("ENCode"); } }
        public decimal MRP { get { return _mRP; } set { _mRP = value; FirePropertyChanged("MRP"); } }
        public decimal SalesPrice { get { return _salesPrice; } set { _salesPrice = value; FirePropertyChanged("SalesPrice"); } }
        public CommonMstData Unit { get { return _unit; } set { _unit = value; FirePropertyChanged("Unit"); } }
        public int IsSerialNoProduct { get { return _isSerialNoProduct; } set { _isSerialNoProduct = value; FirePropertyChanged("IsSerialNoProduct"); } }
        public string Description { get { return _description; } set { _description = value; FirePropertyChanged("Description"); } }
        public decimal Disc1Percentage { get { return _disc1Percentage; } set { _disc1Percentage = value; FirePropertyChanged("Disc1Percentage"); } }
        public decimal Disc2Percentage { get { return _disc2Percentage; } set { _disc2Percentage = value; FirePropertyChanged("Disc2Percentage"); } }
        public decimal SalesDiscount { get { return _salesDiscount; } set { _salesDiscount = value; FirePropertyChanged("SalesDiscount"); } }
        public decimal WSPrice { get { return _wSPrice; } set { _wSPrice = value; FirePropertyChanged("WSPrice"); } }
        public decimal ExtraPrice { get { return _extraPrice; } set { _extraPrice = value; FirePropertyChanged("ExtraPrice"); } }
        public DateTime ExpiryDate { get { return _expiryDate; } set { _expiryDate = value; FirePropertyChanged("ExpiryDate"); } }
        public decimal CostPrice { get { return _costPrice; } set { _costPrice = value; FirePropertyChanged("CostPrice"); } }
        public decimal Qty { get { return _qty; } set { _qty = value; FirePropertyChanged("Qty"); } }
        public decimal CPValue { get { return _cPValue; } set { _cPValue = value; FirePropertyChanged("CPValue"); } }
        public decimal CDPercentage { get { return _cDPercentage; } set { _cDPercentage = value; FirePropertyChanged("CDPercentage"); } }
        public decimal Disc1 { get { return _disc1; } set { _disc1 = value; FirePropertyChanged("Disc1"); } }
        public decimal Disc2 { get { return _disc2; } set { _disc2 = value; FirePropertyChanged("Disc2"); } }
        public decimal CashDisc { get { return _cashDisc; } set { _cashDisc = value; FirePropertyChanged("CashDisc"); } }
        public decimal Net { get { return _net; } set { _net = value; FirePropertyChanged("Net"); } }
        public decimal Gross { get { return _gross; } set { _gross = value; FirePropertyChanged("Gross"); } }
        public string ExpiryDateAsyyyyMMdd { get { return ExpiryDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
