using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Header of a stock transfer request approval: the branch and the branch transferred to, dates,
    /// references, price list, tax class, currency and whether rates include tax.
    /// </summary>
    public class ApproveSTRequestHeaderData : INotifyPropertyChanged
    {
        private ApproveSTRequestViewModel _viewModel;
        private DateTime date = DateTime.Now;
        private long voucherNo = 0;
        private CommonMstData branch = new CommonMstData();
        private CommonMstData branchTransfered = new CommonMstData();
        private CommonMstData executive = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData currency = new CommonMstData();
        private CommonMstData exchangeRateType = new CommonMstData();
        private decimal exchangeRate = decimal.Zero;
        private bool inclusive = false;
        private string refBillNo = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private string lRNo = string.Empty;
        private DateTime lRDate = DateTime.Now;
        private string remarks = string.Empty;

        public ApproveSTRequestHeaderData(ApproveSTRequestViewModel viewModel)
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

        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }

        public CommonMstData BranchTransfered
        {
            get { return branchTransfered; }
            set { branchTransfered = value; FirePropertyChanged("BranchTransfered"); }
        }

        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanged("PriceList"); }
        }

        public CommonMstData TaxClass
        {
            get { return taxClass; }
            set { taxClass = value; FirePropertyChanged("TaxClass"); }
        }

        public CommonMstData Currency
        {
            get { return currency; }
            set { currency = value; FirePropertyChanged("Currency"); }
        }

        public CommonMstData ExchangeRateType
        {
            get { return exchangeRateType; }
            set { exchangeRateType = value; FirePropertyChanged("ExchangeRateType"); }
        }

        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }

        public bool Inclusive
        {
            get { return inclusive; }
            set { inclusive = value; FirePropertyChanged("Inclusive"); }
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

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        public string DateAsString { get { return Date.ToString("yyyy-MM-dd"); } }

        public string RefBillDateAsString { get { return RefBillDate.ToString("yyyy-MM-dd"); } }

        public string LRDateAsString { get { return LRDate.ToString("yyyy-MM-dd"); } }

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
