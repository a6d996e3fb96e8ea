using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Footer of a stock transfer request approval: the totals of the body rows.
    /// </summary>
    public class ApproveSTRequestSummaryData : INotifyPropertyChanged
    {
        private ApproveSTRequestViewModel _viewModel;
        private decimal qty = decimal.Zero;
        private decimal qtyInBase = decimal.Zero;
        private decimal pendingQty = decimal.Zero;
        private decimal pendingBalanceQty = decimal.Zero;
        private decimal salesQty = decimal.Zero;
        private decimal balanceQty = decimal.Zero;
        private decimal balance = decimal.Zero;
        private decimal gross = decimal.Zero;
        private decimal grossInCC = decimal.Zero;
        private decimal vAT = decimal.Zero;
        private decimal sT = decimal.Zero;
        private decimal cST = decimal.Zero;
        private decimal cess = decimal.Zero;
        private decimal net = decimal.Zero;

        public ApproveSTRequestSummaryData(ApproveSTRequestViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public decimal QtyInBase
        {
            get { return qtyInBase; }
            set { qtyInBase = value; FirePropertyChanged("QtyInBase"); }
        }

        public decimal PendingQty
        {
            get { return pendingQty; }
            set { pendingQty = value; FirePropertyChanged("PendingQty"); }
        }

        public decimal PendingBalanceQty
        {
            get { return pendingBalanceQty; }
            set { pendingBalanceQty = value; FirePropertyChanged("PendingBalanceQty"); }
        }

        public decimal SalesQty
        {
            get { return salesQty; }
            set { salesQty = value; FirePropertyChanged("SalesQty"); }
        }

        public decimal BalanceQty
        {
            get { return balanceQty; }
            set { balanceQty = value; FirePropertyChanged("BalanceQty"); }
        }

        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC"); }
        }

        public decimal VAT
        {
            get { return vAT; }
            set { vAT = value; FirePropertyChanged("VAT"); }
        }

        public decimal ST
        {
            get { return sT; }
            set { sT = value; FirePropertyChanged("ST"); }
        }

        public decimal CST
        {
            get { return cST; }
            set { cST = value; FirePropertyChanged("CST"); }
        }

        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanged("Cess"); }
        }

        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }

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
