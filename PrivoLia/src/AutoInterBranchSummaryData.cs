using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Footer of a vehicle inter-branch transfer: the totals of the body rows and the bill discount
    /// rate.
    /// </summary>
    public class AutoInterBranchSummaryData : INotifyPropertyChanged
    {
        private AutoInterBranchViewModel _viewModel;
        private decimal qty = decimal.Zero;
        private decimal disc = decimal.Zero;
        private decimal billDiscRate = decimal.Zero;
        private decimal gross = decimal.Zero;
        private decimal vAT = decimal.Zero;
        private decimal sT = decimal.Zero;
        private decimal cST = decimal.Zero;
        private decimal cess = decimal.Zero;
        private decimal net = decimal.Zero;

        public AutoInterBranchSummaryData(AutoInterBranchViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public decimal Disc
        {
            get { return disc; }
            set { disc = value; FirePropertyChanged("Disc"); }
        }

        public decimal BillDiscRate
        {
            get { return billDiscRate; }
            set { billDiscRate = value; FirePropertyChanged("BillDiscRate"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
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
