using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// The header of a goods receipt (and of the stock transfers written through the same view model): voucher,
    /// party, branch, location and bin (and where they go), the accounts, the barcode policy and the tax class.
    /// </summary>
    public class SMPurchaseHeaderData : INotifyPropertyChanged
    {
        private DateTime _date = DateTime.Now;
        private string _voucherSeries = string.Empty;
        private int _voucherNo = 0;
        private string _voucherSeriesNo = string.Empty;
        private string _lastVNo = string.Empty;
        private CommonMstData _voucherType = new CommonMstData();
        private CommonMstData _party = new CommonMstData();
        private string _partyEmail = string.Empty;
        private CommonMstData _branch = new CommonMstData();
        private CommonMstData _location = new CommonMstData();
        private CommonMstData _storageBin = new CommonMstData();
        private CommonMstData _toBranch = new CommonMstData();
        private CommonMstData _toLocation = new CommonMstData();
        private CommonMstData _toStorageBin = new CommonMstData();
        private CommonMstData _transitBin = new CommonMstData();
        private CommonMstData _agent = new CommonMstData();
        private CommonMstData _executive = new CommonMstData();
        private CommonMstData _transporter = new CommonMstData();
        private CommonMstData _priceList = new CommonMstData();
        private CommonMstData _currency = new CommonMstData();
        private decimal _exchangeRate = decimal.Zero;
        private CommonMstData _contraAccount = new CommonMstData();
        private CommonMstData _vATAccount = new CommonMstData();
        private CommonMstData _cSTAccount = new CommonMstData();
        private CommonMstData _roundoffAccount = new CommonMstData();
        private CommonMstData _taxClass = new CommonMstData();
        private bool _inclusive = false;
        private BarcodePolicyMstData _barcodePolicyData = new BarcodePolicyMstData();
        private int _isTBDisable = 0;
        private string _refBillNo = string.Empty;
        private DateTime _refBillDate = DateTime.Now;
        private string _remarks = string.Empty;
        private string _transactedUser = string.Empty;

        private SMPurchaseViewModel _viewModel;

        public SMPurchaseHeaderData(SMPurchaseViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public DateTime Date { get { return _date; } set { _date = value; FirePropertyChanged("Date"); } }
        public string VoucherSeries { get { return _voucherSeries; } set { _voucherSeries = value; FirePropertyChanged("VoucherSeries"); } }
        public int VoucherNo { get { return _voucherNo; } set { _voucherNo = value; FirePropertyChanged("VoucherNo"); } }
        public string VoucherSeriesNo { get { return _voucherSeriesNo; } set { _voucherSeriesNo = value; FirePropertyChanged("VoucherSeriesNo"); } }
        public string LastVNo { get { return _lastVNo; } set { _lastVNo = value; FirePropertyChanged("LastVNo"); } }
        public CommonMstData VoucherType { get { return _voucherType; } set { _voucherType = value; FirePropertyChanged("VoucherType"); } }
        public CommonMstData Party { get { return _party; } set { _party = value; FirePropertyChanged("Party"); } }
        public string PartyEmail { get { return _partyEmail; } set { _partyEmail = value; FirePropertyChanged("PartyEmail"); } }
        public CommonMstData Branch { get { return _branch; } set { _branch = value; FirePropertyChanged("Branch"); } }
        public CommonMstData Location { get { return _location; } set { _location = value; FirePropertyChanged("Location"); } }
        public CommonMstData StorageBin { get { return _storageBin; } set { _storageBin = value; FirePropertyChanged("StorageBin"); } }
        public CommonMstData ToBranch { get { return _toBranch; } set { _toBranch = value; FirePropertyChanged("ToBranch"); } }
        public CommonMstData ToLocation { get { return _toLocation; } set { _toLocation = value; FirePropertyChanged("ToLocation"); } }
        public CommonMstData ToStorageBin { get { return _toStorageBin; } set { _toStorageBin = value; FirePropertyChanged("ToStorageBin"); } }
        public CommonMstData TransitBin { get { return _transitBin; } set { _transitBin = value; FirePropertyChanged("TransitBin"); } }
        public CommonMstData Agent { get { return _agent; } set { _agent = value; FirePropertyChanged("Agent"); } }
        public CommonMstData Executive { get { return _executive; } set { _executive = value; FirePropertyChanged("Executive"); } }
        public CommonMstData Transporter { get { return _transporter; } set { _transporter = value; FirePropertyChanged("Transporter"); } }
        public CommonMstData PriceList { get { return _priceList; } set { _priceList = value; FirePropertyChanged("PriceList"); } }
        public CommonMstData Currency { get { return _currency; } set { _currency = value; FirePropertyChanged("Currency"); } }
        public decimal ExchangeRate { get { return _exchangeRate; } set { _exchangeRate = value; FirePropertyChanged("ExchangeRate"); } }
        public CommonMstData ContraAccount { get { return _contraAccount; } set { _contraAccount = value; FirePropertyChanged("ContraAccount"); } }
        public CommonMstData VATAccount { get { return _vATAccount; } set { _vATAccount = value; FirePropertyChanged("VATAccount"); } }
        public CommonMstData CSTAccount { get { return _cSTAccount; } set { _cSTAccount = value; FirePropertyChanged("CSTAccount"); } }
        public CommonMstData RoundoffAccount { get { return _roundoffAccount; } set { _roundoffAccount = value; FirePropertyChanged("RoundoffAccount"); } }
        public CommonMstData TaxClass { get { return _taxClass; } set { _taxClass = value; FirePropertyChanged("TaxClass"); } }
        public bool Inclusive { get { return _inclusive; } set { _inclusive = value; FirePropertyChanged("Inclusive"); } }
        public BarcodePolicyMstData BarcodePolicyData { get { return _barcodePolicyData; } set { _barcodePolicyData = value; FirePropertyChanged("BarcodePolicyData"); } }
        public int IsTBDisable { get { return _isTBDisable; } set { _isTBDisable = value; FirePropertyChanged("IsTBDisable"); } }
        public string RefBillNo { get { return _refBillNo; } set { _refBillNo = value; FirePropertyChanged("RefBillNo"); } }
        public DateTime RefBillDate { get { return _refBillDate; } set { _refBillDate = value; FirePropertyChanged("RefBillDate"); } }
        public string Remarks { get { return _remarks; } set { _remarks = value; FirePropertyChanged("Remarks"); } }
        public string TransactedUser { get { return _transactedUser; } set { _transactedUser = value; FirePropertyChanged("TransactedUser"); } }
        public string DateAsString { get { return Date.ToString("yyyy-MM-dd"); } }
        public string DateAsyyyyMMdd { get { return Date.ToString("yyyy-MM-dd"); } }
        public string RefBillDateAsString { get { return RefBillDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
