using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The header of an inventory voucher: voucher, branch, location and bin, accounts, currency, barcode policy
    /// and the product and quantities it converts.
    /// </summary>
    public class SMInventoryHeaderData : INotifyPropertyChanged
    {
        private string _serialNo = string.Empty;
        private string _refBillNo = string.Empty;
        private string _broker = string.Empty;
        private string _waybill = string.Empty;
        private string _vehicle = string.Empty;
        private string _driver = string.Empty;
        private string _remarks = string.Empty;
        private string _voucherSeries = string.Empty;
        private int _voucherNo = 0;
        private int _import = 0;
        private CommonMstData _product = new CommonMstData();
        private decimal _qty = decimal.Zero;
        private decimal _wastageQty = decimal.Zero;
        private CommonMstData _shortDescB = new CommonMstData();
        private CommonMstData _executive = new CommonMstData();
        private CommonMstData _branch = new CommonMstData();
        private CommonMstData _location = new CommonMstData();
        private CommonMstData _storageBin = new CommonMstData();
        private CommonMstData _account = new CommonMstData();
        private CommonMstData _contraAccount = new CommonMstData();
        private CommonMstData _voucherType = new CommonMstData();
        private CommonMstData _costCentre = new CommonMstData();
        private CommonMstData _priceList = new CommonMstData();
        private BarcodePolicyMstData _barcodePolicyData = new BarcodePolicyMstData();
        private CommonMstData _currency = new CommonMstData();
        private CommonMstData _exchangeRateType = new CommonMstData();
        private decimal _exchangeRate = decimal.Zero;
        private DateTime _date = DateTime.Now;
        private string _transactedUser = string.Empty;
        private DateTime _refBillDate = DateTime.Now;
        private DateTime _asAtDate = DateTime.Now;

        private SMInventoryViewModel _viewModel;

        public SMInventoryHeaderData(SMInventoryViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public string SerialNo { get { return _serialNo; } set { _serialNo = value; FirePropertyChanged("SerialNo"); } }
        public string RefBillNo { get { return _refBillNo; } set { _refBillNo = value; FirePropertyChanged("RefBillNo"); } }
        public string Broker { get { return _broker; } set { _broker = value; FirePropertyChanged("Broker"); } }
        public string Waybill { get { return _waybill; } set { _waybill = value; FirePropertyChanged("Waybill"); } }
        public string Vehicle { get { return _vehicle; } set { _vehicle = value; FirePropertyChanged("Vehicle"); } }
        public string Driver { get { return _driver; } set { _driver = value; FirePropertyChanged("Driver"); } }
        public string Remarks { get { return _remarks; } set { _remarks = value; FirePropertyChanged("Remarks"); } }
        public string VoucherSeries { get { return _voucherSeries; } set { _voucherSeries = value; FirePropertyChanged("VoucherSeries"); } }
        public int VoucherNo { get { return _voucherNo; } set { _voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public int Import { get { return _import; } set { _import = value; FirePropertyChanged("Import"); } }
        public CommonMstData Product { get { return _product; } set { _product = value; FirePropertyChanged("Product"); } }
        public decimal Qty { get { return _qty; } set { _qty = value; FirePropertyChanged("Qty"); } }
        public decimal WastageQty { get { return _wastageQty; } set { _wastageQty = value; FirePropertyChanged("WastageQty"); } }
        public CommonMstData ShortDescB { get { return _shortDescB; } set { _shortDescB = value; FirePropertyChanged("ShortDescB"); } }
        public CommonMstData Executive { get { return _executive; } set { _executive = value; FirePropertyChanged("Executive"); } }
        public CommonMstData Branch { get { return _branch; } set { _branch = value; FirePropertyChanged("Branch"); } }
        public CommonMstData Location { get { return _location; } set { _location = value; FirePropertyChanged("Location"); } }
        public CommonMstData StorageBin { get { return _storageBin; } set { _storageBin = value; FirePropertyChanged("StorageBin"); } }
        public CommonMstData Account { get { return _account; } set { _account = value; FirePropertyChanged("Account"); } }
        public CommonMstData ContraAccount { get { return _contraAccount; } set { _contraAccount = value; FirePropertyChanged("ContraAccount"); } }
        public CommonMstData VoucherType { get { return _voucherType; } set { _voucherType = value; FirePropertyChanged("VoucherType"); } }
        public CommonMstData CostCentre { get { return _costCentre; } set { _costCentre = value; FirePropertyChanged("CostCentre"); } }
        public CommonMstData PriceList { get { return _priceList; } set { _priceList = value; FirePropertyChanged("PriceList"); } }
        public BarcodePolicyMstData BarcodePolicyData { get { return _barcodePolicyData; } set { _barcodePolicyData = value; FirePropertyChanged("BarcodePolicyData"); } }
        public CommonMstData Currency { get { return _currency; } set { _currency = value; FirePropertyChanged("Currency"); } }
        public CommonMstData ExchangeRateType { get { return _exchangeRateType; } set { _exchangeRateType = value; FirePropertyChanged("ExchangeRateType"); } }
        public decimal ExchangeRate { get { return _exchangeRate; } set { _exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        public DateTime Date { get { return _date; } set { _date = value; FirePropertyChanged("Date"); } }
        public string TransactedUser { get { return _transactedUser; } set { _transactedUser = value; FirePropertyChanged("TransactedUser"); } }
        public DateTime RefBillDate { get { return _refBillDate; } set { _refBillDate = value; FirePropertyChanged("RefBillDate"); } }
        public DateTime AsAtDate { get { return _asAtDate; } set { _asAtDate = value; FirePropertyChanged("AsAtDate"); } }
        public string DateAsString { get { return Date.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsString { get { return RefBillDate.ToString("yyyy-MM-dd"); } }
        public string AsAtDateAsString { get { return AsAtDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
