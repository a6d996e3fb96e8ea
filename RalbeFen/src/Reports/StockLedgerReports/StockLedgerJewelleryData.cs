using System;
using System.ComponentModel;

namespace RalbeFen.Reports.StockLedgerReports
{
    /// <summary>
    /// One row of the jewellery stock ledger report.
    /// </summary>
    public class StockLedgerJewelleryData : INotifyPropertyChanged
    {
        private string _date = string.Empty;
        private string _branch = string.Empty;
        private string _location = string.Empty;
        private string _storageBin = string.Empty;
        private string _voucherNo = string.Empty;
        private string _party = string.Empty;
        private string _baseUnit = string.Empty;
        private decimal _receivedQty = decimal.Zero;
        private decimal _receivedValue = decimal.Zero;
        private decimal _qty = decimal.Zero;
        private decimal _rawWeight = decimal.Zero;
        private decimal _stonesWeight = decimal.Zero;
        private decimal _grossWeight = decimal.Zero;
        private long _transId = 0;
        private int _transRNO = 0;
        private int _menuItemId = 0;
        private decimal _totalWeight = decimal.Zero;
        private decimal _issuedQty = decimal.Zero;
        private decimal _issuedValue = decimal.Zero;
        private decimal _balanceQty = decimal.Zero;
        private int _rNo = 0;
        private DateTime _fromDate = DateTime.Now;
        private DateTime _toDate = DateTime.Now;

        public string Date { get { return _date; } set { _date = value; FirePropertyChanged("Date"); } }
        public string Branch { get { return _branch; } set { _branch = value; FirePropertyChanged("Branch"); } }
        public string Location { get { return _location; } set { _location = value; FirePropertyChanged("Location"); } }
        public string StorageBin { get { return _storageBin; } set { _storageBin = value; FirePropertyChanged("StorageBin"); } }
        public string VoucherNo { get { return _voucherNo; } set { _voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public string Party { get { return _party; } set { _party = value; FirePropertyChanged("Party"); } }
        public string BaseUnit { get { return _baseUnit; } set { _baseUnit = value; FirePropertyChanged("BaseUnit"); } }
        public decimal ReceivedQty { get { return _receivedQty; } set { _receivedQty = value; FirePropertyChanged("ReceivedQty"); } }
        public decimal ReceivedValue { get { return _receivedValue; } set { _receivedValue = value; FirePropertyChanged("ReceivedValue"); } }
        public decimal Qty { get { return _qty; } set { _qty = value; FirePropertyChanged("Qty"); } }
        public decimal RawWeight { get { return _rawWeight; } set { _rawWeight = value; FirePropertyChanged("RawWeight"); } }
        public decimal StonesWeight { get { return _stonesWeight; } set { _stonesWeight = value; FirePropertyChanged("StonesWeight"); } }
        public decimal GrossWeight { get { return _grossWeight; } set { _grossWeight = value; FirePropertyChanged("GrossWeight"); } }
        public long TransId { get { return _transId; } set { _transId = value; FirePropertyChanged("TransId"); } }
        public int TransRNO { get { return _transRNO; } set { _transRNO = value; FirePropertyChanged("TransRNO"); } }
        public int MenuItemId { get { return _menuItemId; } set { _menuItemId = value; FirePropertyChanged("MenuItemId"); } }
        public decimal TotalWeight { get { return _totalWeight; } set { _totalWeight = value; FirePropertyChanged("TotalWeight"); } }
        public decimal IssuedQty { get { return _issuedQty; } set { _issuedQty = value; FirePropertyChanged("IssuedQty"); } }
        public decimal IssuedValue { get { return _issuedValue; } set { _issuedValue = value; FirePropertyChanged("IssuedValue"); } }
        public decimal BalanceQty { get { return _balanceQty; } set { _balanceQty = value; FirePropertyChanged("BalanceQty"); } }
        public int RNo { get { return _rNo; } set { _rNo = value; FirePropertyChanged("RNo"); } }
        public DateTime FromDate { get { return _fromDate; } set { _fromDate = value; FirePropertyChanged("FromDate"); } }
        public DateTime ToDate { get { return _toDate; } set { _toDate = value; FirePropertyChanged("ToDate"); } }
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
