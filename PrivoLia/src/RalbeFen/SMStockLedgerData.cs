using System;
using System.ComponentModel;

namespace RalbeFen
{
    /// <summary>
    /// One row of the stock ledger report (and its summary row): the voucher, where it stood, and the quantities and values received, issued and left.
    /// </summary>
    public class SMStockLedgerData : INotifyPropertyChanged
    {
        private int _rNo = 0;
        private string _date = string.Empty;
        private string _vS = string.Empty;
        private string _vN = string.Empty;
        private int _menuItemId = 0;
        private string _voucherNo = string.Empty;
        private string _branch = string.Empty;
        private string _time = string.Empty;
        private string _userName = string.Empty;
        private string _branchZone = string.Empty;
        private string _location = string.Empty;
        private string _party = string.Empty;
        private string _baseUnit = string.Empty;
        private string _storageBin = string.Empty;
        private string _brand = string.Empty;
        private string _category = string.Empty;
        private string _subCategory = string.Empty;
        private string _refBillNo = string.Empty;
        private string _voucherType = string.Empty;
        private decimal _receivedQty = decimal.Zero;
        private decimal _receivedValue = decimal.Zero;
        private decimal _issuedQty = decimal.Zero;
        private decimal _issuedValue = decimal.Zero;
        private decimal _balanceQty = decimal.Zero;
        private DateTime _fromDate = DateTime.Now;

        public int RNo { get { return _rNo; } set { _rNo = value; FirePropertyChanged("RNo"); } }
        public string Date { get { return _date; } set { _date = value; FirePropertyChanged("Date"); } }
        public string VS { get { return _vS; } set { _vS = value; FirePropertyChanged("VS"); } }
        public string VN { get { return _vN; } set { _vN = value; FirePropertyChanged("VN"); } }
        public int MenuItemId { get { return _menuItemId; } set { _menuItemId = value; FirePropertyChanged("MenuItemId"); } }
        public string VoucherNo { get { return _voucherNo; } set { _voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public string Branch { get { return _branch; } set { _branch = value; FirePropertyChanged("Branch"); } }
        public string Time { get { return _time; } set { _time = value; FirePropertyChanged("Time"); } }
        public string UserName { get { return _userName; } set { _userName = value; FirePropertyChanged("UserName"); } }
        public string BranchZone { get { return _branchZone; } set { _branchZone = value; FirePropertyChanged("BranchZone"); } }
        public string Location { get { return _location; } set { _location = value; FirePropertyChanged("Location"); } }
        public string Party { get { return _party; } set { _party = value; FirePropertyChanged("Party"); } }
        public string BaseUnit { get { return _baseUnit; } set { _baseUnit = value; FirePropertyChanged("BaseUnit"); } }
        public string StorageBin { get { return _storageBin; } set { _storageBin = value; FirePropertyChanged("StorageBin"); } }
        public string Brand { get { return _brand; } set { _brand = value; FirePropertyChanged("Brand"); } }
        public string Category { get { return _category; } set { _category = value; FirePropertyChanged("Category"); } }
        public string SubCategory { get { return _subCategory; } set { _subCategory = value; FirePropertyChanged("SubCategory"); } }
        public string RefBillNo { get { return _refBillNo; } set { _refBillNo = value; FirePropertyChanged("RefBillNo"); } }
        public string VoucherType { get { return _voucherType; } set { _voucherType = value; FirePropertyChanged("VoucherType"); } }
        public decimal ReceivedQty { get { return _receivedQty; } set { _receivedQty = value; FirePropertyChanged("ReceivedQty"); } }
        public decimal ReceivedValue { get { return _receivedValue; } set { _receivedValue = value; FirePropertyChanged("ReceivedValue"); } }
        public decimal IssuedQty { get { return _issuedQty; } set { _issuedQty = value; FirePropertyChanged("IssuedQty"); } }
        public decimal IssuedValue { get { return _issuedValue; } set { _issuedValue = value; FirePropertyChanged("IssuedValue"); } }
        public decimal BalanceQty { get { return _balanceQty; } set { _balanceQty = value; FirePropertyChanged("BalanceQty"); } }
        public DateTime FromDate { get { return _fromDate; } set { _fromDate = value; FirePropertyChanged("FromDate"); } }
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
