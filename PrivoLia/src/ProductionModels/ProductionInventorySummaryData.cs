/*
 * Holds five decimal inventory totals for data binding; each property setter stores its value and
 * then raises PropertyChanged with that property's name.
 */
using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
    public class ProductionInventorySummaryData : INotifyPropertyChanged
    {
        /// <summary>
        /// Every backing field starts at zero, so a total that was never set reads as 0.
        /// </summary>
        private decimal qty = 0;
        private decimal gross = 0;
        private decimal grossInCC = 0;
        private decimal totalWeight = 0;
        private decimal unitWeight = 0;
        /// <summary>
        /// The event is raised on every assignment, even when the new value equals the old one.
        /// </summary>
        public decimal UnitWeight { get => unitWeight; set { unitWeight = value; FirePropertyChanges("UnitWeight"); } }
        public decimal TotalWeight { get => totalWeight; set { totalWeight = value; FirePropertyChanges("TotalWeight"); } }
        public decimal Qty { get => qty; set { qty = value; FirePropertyChanges("Qty"); } }
        public decimal Gross { get => gross; set { gross = value; FirePropertyChanges("Gross"); } }
        public decimal GrossInCC { get => grossInCC; set { grossInCC = value; FirePropertyChanges("GrossInCC"); } }
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached and the name is non-empty; names are
        /// passed as string literals, so a renamed property needs its literal updated too.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
