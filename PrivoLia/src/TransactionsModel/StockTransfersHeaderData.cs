using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// The header of a stock transfer: voucher, where the stock goes from and to (with the configured defaults),
    /// transport details, currency and how barcode rates are taken.
    /// </summary>
    public class StockTransfersHeaderData : INotifyPropertyChanged
    {
        private CommonMstData _branch = new CommonMstData();
        private CommonMstData _location = new CommonMstData();
        private CommonMstData _toBranch = new CommonMstData();
        private CommonMstData _toLocation = new CommonMstData();
        private CommonMstData _storageBin = new CommonMstData();
        private CommonMstData _toStorageBin = new CommonMstData();
        private long _editBinId = 0;
        private CommonMstData _voucherType = new CommonMstData();
        private CommonMstData _executive = new CommonMstData();
        private CommonMstData _costCentre = new CommonMstData();
        private CommonMstData _priceList = new CommonMstData();
        private string _refBillNo = string.Empty;
        private string _remarks = string.Empty;
        private string _broker = string.Empty;
        private string _waybill = string.Empty;
        private string _vehicle = string.Empty;
        private string _driver = string.Empty;
        private CommonMstData _currency = new CommonMstData();
        private CommonMstData _exchangeRateType = new CommonMstData();
        private decimal _exchangeRate = decimal.Zero;
        private decimal _newExchangeRate = decimal.Zero;
        private DateTime _date = DateTime.Now;
        private string _transactedUser = string.Empty;
        private DateTime _refBillDate = DateTime.Now;
        private string _voucherSeries = string.Empty;
        private int _voucherNo = 0;
        private int _import = 0;
        private CommonMstData _fromBranchForConfiguration = new CommonMstData();
        private CommonMstData _fromLocationForConfiguration = new CommonMstData();
        private CommonMstData _fromStorageBinForConfiguration = new CommonMstData();
        private CommonMstData _toBranchForConfiguration = new CommonMstData();
        private CommonMstData _toLocationForConfiguration = new CommonMstData();
        private CommonMstData _toStorageBinForConfiguration = new CommonMstData();
        private string _serialNo = string.Empty;
        private int _getBarcodePurchaseRate = 0;
        private CommonMstData _product = new CommonMstData();

        private StockTransfersViewModel _viewModel;

        public StockTransfersHeaderData(StockTransfersViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public CommonMstData Branch { get { return _branch; } set { _branch = value; FirePropertyChanged("Branch"); } }
        public CommonMstData Location { get { return _location; } set { _location = value; FirePropertyChanged("Location"); } }
        public CommonMstData ToBranch { get { return _toBranch; } set { _toBranch = value; FirePropertyChanged("ToBranch"); } }
        public CommonMstData ToLocation { get { return _toLocation; } set { _toLocation = value; FirePropertyChanged("ToLocation"); } }
        public CommonMstData StorageBin { get { return _storageBin; } set { _storageBin = value; FirePropertyChanged("StorageBin"); } }
        public CommonMstData ToStorageBin { get { return _toStorageBin; } set { _toStorageBin = value; FirePropertyChanged("ToStorageBin"); } }
        public long EditBinId { get { return _editBinId; } set { _editBinId = value; FirePropertyChanged("EditBinId"); } }
        public CommonMstData VoucherType { get { return _voucherType; } set { _voucherType = value; FirePropertyChanged("VoucherType"); } }
        public CommonMstData Executive { get { return _executive; } set { _executive = value; FirePropertyChanged("Executive"); } }
        public CommonMstData CostCentre { get { return _costCentre; } set { _costCentre = value; FirePropertyChanged("CostCentre"); } }
        public CommonMstData PriceList { get { return _priceList; } set { _priceList = value; FirePropertyChanged("PriceList"); } }
        public string RefBillNo { get { return _refBillNo; } set { _refBillNo = value; FirePropertyChanged("RefBillNo"); } }
        public string Remarks { get { return _remarks; } set { _remarks = value; FirePropertyChanged("Remarks"); } }
        public string Broker { get { return _broker; } set { _broker = value; FirePropertyChanged("Broker"); } }
        public string Waybill { get { return _waybill; } set { _waybill = value; FirePropertyChanged("Waybill"); } }
        public string Vehicle { get { return _vehicle; } set { _vehicle = value; FirePropertyChanged("Vehicle"); } }
        public string Driver { get { return _driver; } set { _driver = value; FirePropertyChanged("Driver"); } }
        public CommonMstData Currency { get { return _currency; } set { _currency = value; FirePropertyChanged("Currency"); } }
        public CommonMstData ExchangeRateType { get { return _exchangeRateType; } set { _exchangeRateType = value; FirePropertyChanged("ExchangeRateType"); } }
        public decimal ExchangeRate { get { return _exchangeRate; } set { _exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        public decimal NewExchangeRate { get { return _newExchangeRate; } set { _newExchangeRate = value; FirePropertyChanged("NewExchangeRate"); } }
        public DateTime Date { get { return _date; } set { _date = value; FirePropertyChanged("Date"); } }
        public string TransactedUser { get { return _transactedUser; } set { _transactedUser = value; FirePropertyChanged("TransactedUser"); } }
        public DateTime RefBillDate { get { return _refBillDate; } set { _refBillDate = value; FirePropertyChanged("RefBillDate"); } }
        public string VoucherSeries { get { return _voucherSeries; } set { _voucherSeries = value; FirePropertyChanged("VoucherSeries"); } }
        public int VoucherNo { get { return _voucherNo; } set { _voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public int Import { get { return _import; } set { _import = value; FirePropertyChanged("Import"); } }
        public CommonMstData FromBranchForConfiguration { get { return _fromBranchForConfiguration; } set { _fromBranchForConfiguration = value; FirePropertyChanged("FromBranchForConfiguration"); } }
        public CommonMstData FromLocationForConfiguration { get { return _fromLocationForConfiguration; } set { _fromLocationForConfiguration = value; FirePropertyChanged("FromLocationForConfiguration"); } }
        public CommonMstData FromStorageBinForConfiguration { get { return _fromStorageBinForConfiguration; } set { _fromStorageBinForConfiguration = value; FirePropertyChanged("FromStorageBinForConfiguration"); } }
        public CommonMstData ToBranchForConfiguration { get { return _toBranchForConfiguration; } set { _toBranchForConfiguration = value; FirePropertyChanged("ToBranchForConfiguration"); } }
        public CommonMstData ToLocationForConfiguration { get { return _toLocationForConfiguration; } set { _toLocationForConfiguration = value; FirePropertyChanged("ToLocationForConfiguration"); } }
        public CommonMstData ToStorageBinForConfiguration { get { return _toStorageBinForConfiguration; } set { _toStorageBinForConfiguration = value; FirePropertyChanged("ToStorageBinForConfiguration"); } }
        public string SerialNo { get { return _serialNo; } set { _serialNo = value; FirePropertyChanged("SerialNo"); } }
        public int GetBarcodePurchaseRate { get { return _getBarcodePurchaseRate; } set { _getBarcodePurchaseRate = value; FirePropertyChanged("GetBarcodePurchaseRate"); } }
        public CommonMstData Product { get { return _product; } set { _product = value; FirePropertyChanged("Product"); } }
        public string DateAsString { get { return Date.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsString { get { return RefBillDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
