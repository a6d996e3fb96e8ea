using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Header of a gift voucher issue, and one issued gift voucher (number, row, validity, issue and
    /// expiry dates) as the point-of-sale screens read them back.
    /// </summary>
    public class GiftVouchersIssueHeaderData : INotifyPropertyChanged
    {
        private GiftVouchersIssueViewModel _viewModel;
        private DateTime date = DateTime.Now;
        private long voucherNo = 0;
        private string voucherSeries = string.Empty;
        private CommonMstData branch = new CommonMstData();
        private CommonMstData incomeAccount = new CommonMstData();
        private CommonMstData giftVoucher = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        private CommonMstData currency = new CommonMstData();
        private int qty = 0;
        private decimal voucherValue = decimal.Zero;
        private DateTime expiryDate = DateTime.Now;
        private string refBillNo = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private string lRNo = string.Empty;
        private DateTime lRDate = DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string remarks = string.Empty;
        private string giftVoucherNo = string.Empty;
        private int rNo = 0;
        private int validity = 0;
        private DateTime issuedDate = DateTime.Now;

        public GiftVouchersIssueHeaderData()
        {
        }

        public GiftVouchersIssueHeaderData(GiftVouchersIssueViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public long VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; FirePropertyChanged("VoucherSeries"); }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        public CommonMstData IncomeAccount
        {
            get { return incomeAccount; }
            set { incomeAccount = value; FirePropertyChanged("IncomeAccount"); }
        }

        public CommonMstData GiftVoucher
        {
            get { return giftVoucher; }
            set { giftVoucher = value; FirePropertyChanged("GiftVoucher"); }
        }

        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanged("Agent"); }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value; FirePropertyChanged("Transporter"); }
        }

        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; FirePropertyChanged("VoucherType"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set { costCentre = value; FirePropertyChanged("CostCentre"); }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        public int Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public decimal VoucherValue
        {
            get { return voucherValue; }
            set { voucherValue = value; FirePropertyChanged("VoucherValue"); }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanged("ExpiryDate"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }

        public string LRNo
        {
            get { return lRNo; }
            set { lRNo = value; FirePropertyChanged("LRNo"); }
        }

        public DateTime LRDate
        {
            get { return lRDate; }
            set { lRDate = value; FirePropertyChanged("LRDate"); }
        }

        public string Broker
        {
            get { return broker; }
            set { broker = value; FirePropertyChanged("Broker"); }
        }

        public string Waybill
        {
            get { return waybill; }
            set { waybill = value; FirePropertyChanged("Waybill"); }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanged("Vehicle"); }
        }

        public string Driver
        {
            get { return driver; }
            set { driver = value; FirePropertyChanged("Driver"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        public string GiftVoucherNo
        {
            get { return giftVoucherNo; }
            set { giftVoucherNo = value; FirePropertyChanged("GiftVoucherNo"); }
        }

        public int RNo
        {
            get { return rNo; }
            set { rNo = value; FirePropertyChanged("RNo"); }
        }

        public int Validity
        {
            get { return validity; }
            set { validity = value; FirePropertyChanged("Validity"); }
        }

        public DateTime IssuedDate
        {
            get { return issuedDate; }
            set { issuedDate = value; FirePropertyChanged("IssuedDate"); }
        }

        public string DateAsString { get { return Date.ToString("yyyy-MM-dd"); } }

        public string ExpiryDateAsString { get { return ExpiryDate.ToString("yyyy-MM-dd"); } }

        public string RefBillDateAsString { get { return RefBillDate.ToString("yyyy-MM-dd"); } }

        public string LRDateAsString { get { return LRDate.ToString("yyyy-MM-dd"); } }

        public string IssuedDateAsString { get { return IssuedDate.ToString("yyyy-MM-dd"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
