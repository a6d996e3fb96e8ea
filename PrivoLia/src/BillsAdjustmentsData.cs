using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One pending bill offered for adjustment against a voucher.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class BillsAdjustmentsData : INotifyPropertyChanged
    {
        private BillsAdjustmentsViewModel _viewModel;

        private decimal adjustments = decimal.Zero;
        private long againstTransId = 0;
        private int autoAdjust = 0;
        private decimal balance = decimal.Zero;
        private string date = string.Empty;
        private long pendingId = 0;
        private decimal pendingRaised = decimal.Zero;
        private string refBillDate = string.Empty;
        private string refBillNo = string.Empty;
        private string voucherNo = string.Empty;

        public BillsAdjustmentsData(BillsAdjustmentsViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal Adjustments
        {
            get { return adjustments; }
            set { adjustments = value; FirePropertyChanged("Adjustments"); }
        }

        public long AgainstTransId
        {
            get { return againstTransId; }
            set { againstTransId = value; FirePropertyChanged("AgainstTransId"); }
        }

        public int AutoAdjust
        {
            get { return autoAdjust; }
            set { autoAdjust = value; FirePropertyChanged("AutoAdjust"); }
        }

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        public string Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FirePropertyChanged("PendingId"); }
        }

        public decimal PendingRaised
        {
            get { return pendingRaised; }
            set { pendingRaised = value; FirePropertyChanged("PendingRaised"); }
        }

        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
