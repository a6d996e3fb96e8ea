using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the held and cancelled transaction reports.
    /// </summary>
    public class SMSalesReportData : INotifyPropertyChanged
    {
        private string _deletedDate = string.Empty;
        private string _deletedTime = string.Empty;
        private string _date = string.Empty;
        private string _vS = string.Empty;
        private string _vN = string.Empty;
        private string _time = string.Empty;
        private string _voucherNo = string.Empty;
        private long _transId = 0;
        private string _branch = string.Empty;
        private string _branchZone = string.Empty;
        private string _location = string.Empty;
        private string _party = string.Empty;
        private string _storageBin = string.Empty;
        private string _voucherType = string.Empty;
        private string _transporter = string.Empty;
        private string _executive = string.Empty;
        private string _priceList = string.Empty;
        private string _agent = string.Empty;
        private string _taxClass = string.Empty;
        private string _remarks = string.Empty;
        private string _address1 = string.Empty;
        private string _address2 = string.Empty;
        private string _address3 = string.Empty;
        private string _product = string.Empty;
        private string _productCode = string.Empty;
        private string _description = string.Empty;
        private string _productGroup = string.Empty;
        private string _productHSN = string.Empty;
        private string _salesAccount = string.Empty;
        private string _unit = string.Empty;
        private decimal _qty = decimal.Zero;
        private decimal _rate = decimal.Zero;
        private decimal _gross = decimal.Zero;
        private decimal _discRate = decimal.Zero;
        private decimal _disc = decimal.Zero;
        private decimal _assVal = decimal.Zero;
        private decimal _net = decimal.Zero;
        private decimal _vATRate = decimal.Zero;
        private decimal _vAT = decimal.Zero;
        private decimal _sTRate = decimal.Zero;
        private decimal _sT = decimal.Zero;
        private decimal _cSTRate = decimal.Zero;
        private decimal _cST = decimal.Zero;
        private string _barcode = string.Empty;
        private decimal _salesPrice = decimal.Zero;
        private decimal _mRP = decimal.Zero;
        private string _expiryDate = string.Empty;
        private string _eNCode = string.Empty;
        private DateTime _fromDate = DateTime.Now;
        private DateTime _toDate = DateTime.Now;

        public string DeletedDate { get { return _deletedDate; } set { _deletedDate = value; FirePropertyChanged("DeletedDate"); } }
        public string DeletedTime { get { return _deletedTime; } set { _deletedTime = value; FirePropertyChanged("DeletedTime"); } }
        public string Date { get { return _date; } set { _date = value; FirePropertyChanged("Date"); } }
        public string VS { get { return _vS; } set { _vS = value; FirePropertyChanged("VS"); } }
        public string VN { get { return _vN; } set { _vN = value; FirePropertyChanged("VN"); } }
        public string Time { get { return _time; } set { _time = value; FirePropertyChanged("Time"); } }
        public string VoucherNo { get { return _voucherNo; } set { _voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public long TransId { get { return _transId; } set { _transId = value; FirePropertyChanged("TransId"); } }
        public string Branch { get { return _branch; } set { _branch = value; FirePropertyChanged("Branch"); } }
        public string BranchZone { get { return _branchZone; } set { _branchZone = value; FirePropertyChanged("BranchZone"); } }
        public string Location { get { return _location; } set { _location = value; FirePropertyChanged("Location"); } }
        public string Party { get { return _party; } set { _party = value; FirePropertyChanged("Party"); } }
        public string StorageBin { get { return _storageBin; } set { _storageBin = value; FirePropertyChanged("StorageBin"); } }
        public string VoucherType { get { return _voucherType; } set { _voucherType = value; FirePropertyChanged("VoucherType"); } }
        public string Transporter { get { return _transporter; } set { _transporter = value; FirePropertyChanged("Transporter"); } }
        public string Executive { get { return _executive; } set { _executive = value; FirePropertyChanged("Executive"); } }
        public string PriceList { get { return _priceList; } set { _priceList = value; FirePropertyChanged("PriceList"); } }
        public string Agent { get { return _agent; } set { _agent = value; FirePropertyChanged("Agent"); } }
        public string TaxClass { get { return _taxClass; } set { _taxClass = value; FirePropertyChanged("TaxClass"); } }
        public string Remarks { get { return _remarks; } set { _remarks = value; FirePropertyChanged("Remarks"); } }
        public string Address1 { get { return _address1; } set { _address1 = value; FirePropertyChanged("Address1"); } }
        public string Address2 { get { return _address2; } set { _address2 = value; FirePropertyChanged("Address2"); } }
        public string Address3 { get { return _address3; } set { _address3 = value; FirePropertyChanged("Address3"); } }
        public string Product { get { return _product; } set { _product = value; FirePropertyChanged("Product"); } }
        public string ProductCode { get { return _productCode; } set { _productCode = value; FirePropertyChanged("ProductCode"); } }
        public string Description { get { return _description; } set { _description = value; FirePropertyChanged("Description"); } }
        public string ProductGroup { get { return _productGroup; } set { _productGroup = value; FirePropertyChanged("ProductGroup"); } }
        public string ProductHSN { get { return _productHSN; } set { _productHSN = value; FirePropertyChanged("ProductHSN"); } }
        public string SalesAccount { get { return _salesAccount; } set { _salesAccount = value; FirePropertyChanged("SalesAccount"); } }
        public string Unit { get { return _unit; } set { _unit = value; FirePropertyChanged("Unit"); } }
        public decimal Qty { get { return _qty; } set { _qty = value; FirePropertyChanged("Qty"); } }
        public decimal Rate { get { return _rate; } set { _rate = value; FirePropertyChanged("Rate"); } }
        public decimal Gross { get { return _gross; } set { _gross = value; FirePropertyChanged("Gross"); } }
        public decimal DiscRate { get { return _discRate; } set { _discRate = value; FirePropertyChanged("DiscRate"); } }
        public decimal Disc { get { return _disc; } set { _disc = value; FirePropertyChanged("Disc"); } }
        public decimal AssVal { get { return _assVal; } set { _assVal = value; FirePropertyChanged("AssVal"); } }
        public decimal Net { get { return _net; } set { _net = value; FirePropertyChanged("Net"); } }
        public decimal VATRate { get { return _vATRate; } set { _vATRate = value; FirePropertyChanged("VATRate"); } }
        public decimal VAT { get { return _vAT; } set { _vAT = value; FirePropertyChanged("VAT"); } }
        public decimal STRate { get { return _sTRate; } set { _sTRate = value; FirePropertyChanged("STRate"); } }
        public decimal ST { get { return _sT; } set { _sT = value; FirePropertyChanged("ST"); } }
        public decimal CSTRate { get { return _cSTRate; } set { _cSTRate = value; FirePropertyChanged("CSTRate"); } }
        public decimal CST { get { return _cST; } set { _cST = value; FirePropertyChanged("CST"); } }
        public string Barcode { get { return _barcode; } set { _barcode = value; FirePropertyChanged("Barcode"); } }
        public decimal SalesPrice { get { return _salesPrice; } set { _salesPrice = value; FirePropertyChanged("SalesPrice"); } }
        public decimal MRP { get { return _mRP; } set { _mRP = value; FirePropertyChanged("MRP"); } }
        public string ExpiryDate { get { return _expiryDate; } set { _expiryDate = value; FirePropertyChanged("ExpiryDate"); } }
        public string ENCode { get { return _eNCode; } set { _eNCode = value; FirePropertyChanged("ENCode"); } }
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
