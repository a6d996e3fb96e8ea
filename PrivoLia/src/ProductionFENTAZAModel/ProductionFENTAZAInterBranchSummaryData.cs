/*
 * Holds the voucher's totals as bindable properties: quantities, gross amounts, VAT, net, balance,
 * pending quantities and row count. Each setter stores its value and raises PropertyChanged
 * through FirePropertyChanged, which has no per-property side effects, unlike the header data's.
 * No total is derived from another here, so each one changes only when it is assigned from
 * outside.
 */
using System.ComponentModel;

namespace PrivoLia.ProductionFENTAZAModel
{
    public class ProductionFENTAZAInterBranchSummaryData : INotifyPropertyChanged
    {
        #region PrivateVariables
        private ProductionFENTAZAInterBranchViewModel _viewModel = null;
        private decimal qty = 0;
        private decimal gross = 0;
        private decimal grossInCC = 0;
        private decimal qtyInBase = 0;
        private decimal balance = 0;
        private decimal pendingQty = 0;
        private decimal pendingBalanceQty = 0;
        private decimal vat = 0;
        private decimal net = 0;
        private int rowCount = 0;
        #endregion PrivateVariables
        #region Events
        /// <summary>
        /// The empty-delegate initialiser keeps the null check in FirePropertyChanged passing when
        /// nothing subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        #endregion Events
        #region Constructor
        //adding viewmodel Stmt
        public ProductionFENTAZAInterBranchSummaryData(ProductionFENTAZAInterBranchViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        #endregion Constructor
        #region Properties

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }
        public decimal VAT
        {
            get { return vat; }
            set { vat = value; FirePropertyChanged("VAT"); }
        }
        public decimal Net
        {
            get { return net; }
            set { net = value; FirePropertyChanged("Net"); }
        }
        public decimal Balance
        {
            get { return balance; }
            set { balance = value; FirePropertyChanged("Balance"); }
        }
        public decimal GrossInCC
        {
            get { return grossInCC; }
            set { grossInCC = value; FirePropertyChanged("GrossInCC"); }
        }
        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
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
        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = value; FirePropertyChanged("RowCount"); }
        }
        #endregion Properties
        #region FirePropertyChanged
        /// <summary>
        /// Notifies only for a non-empty name; a null or empty name is ignored here rather than
        /// being passed on as a change to all properties.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion FirePropertyChanged
    }
}
