/*
 * Holds a set of summary totals as bindable decimal and integer properties: quantities, tax
 * amounts, discount, gross, net, balance and a row count. Each setter stores its value and raises
 * PropertyChanged with the property's name, so bound views refresh. Nothing here computes the
 * totals; callers assign them.
 */
using PrivoLia;
using TalleTor;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace PrivoLia
{
    public class InterBranchSummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Every setter raises the event even when the new value equals the old one.
        /// </summary>
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        public decimal VAT { get { return vat; } set { vat = value; FirePropertyChanged("VAT"); } }
        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }
        public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanged("Balance"); } }
        public decimal GrossInCC { get { return grossInCC; } set { grossInCC = value; FirePropertyChanged("GrossInCC"); } }
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }
        public decimal QtyInBase { get { return qtyInBase; } set { qtyInBase = value; FirePropertyChanged("QtyInBase"); } }
        public decimal PendingQty { get { return pendingQty; } set { pendingQty = value; FirePropertyChanged("PendingQty"); } }
        public decimal PendingBalanceQty { get { return pendingBalanceQty; } set { pendingBalanceQty = value; FirePropertyChanged("PendingBalanceQty"); } }
        public int RowCount { get { return rowCount; } set { rowCount = value; FirePropertyChanged("RowCount"); } }
        public decimal ST { get { return st; } set { st = value; FirePropertyChanged("ST"); } }
        public decimal CST { get { return cst; } set { cst = value; FirePropertyChanged("CST"); } }
        public decimal Cess { get { return cess; } set { cess = value; FirePropertyChanged("Cess"); } }
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        /// <summary>
        /// All backing fields start at zero, so a total that is never assigned reads as 0.
        /// </summary>
        decimal qty = 0, gross = 0, grossInCC = 0,qtyInBase=0, balance = 0, pendingQty = 0, pendingBalanceQty = 0,vat=0,net=0;
        int rowCount = 0;
        decimal st = 0, cst=0, cess=0;
        decimal disc = 0;


        /// <summary>
        /// The empty delegate keeps the event non-null unless it is explicitly set to null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private InterBranchViewModel _viewModel;

        /// <summary>
        /// Only stores the view model reference; every total keeps its zero default until assigned.
        /// </summary>
        public InterBranchSummaryData(InterBranchViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        /// <summary>
        /// A null or empty name raises nothing, so this method cannot signal that all properties
        /// changed at once.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Handlers run synchronously on the thread that called the setter.
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
