using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One row of the production stock balances report: the product with its base unit and
    /// description, the quantities received and issued, and the balance.
    /// </summary>
    public class ProductionStockBalancesReportData : INotifyPropertyChanged
    {
        public string Product { get { return product; } set { product = value; FirePropertyChanges("Product"); } }
        public string BaseUnit { get { return baseUnit; } set { baseUnit = value; FirePropertyChanges("BaseUnit"); } }
        public string Description { get { return description; } set { description = value; FirePropertyChanges("Description"); } }
        public decimal ReceivedQty { get { return receivedQty; } set { receivedQty = value; FirePropertyChanges("ReceivedQty"); } }
        public decimal IssuedQty { get { return issuedQty; } set { issuedQty = value; FirePropertyChanges("IssuedQty"); } }
        public decimal BalanceQty { get { return balanceQty; } set { balanceQty = value; FirePropertyChanges("BalanceQty"); } }

        string product = string.Empty;
        string baseUnit = string.Empty;
        string description = string.Empty;
        decimal receivedQty = 0;
        decimal issuedQty = 0;
        decimal balanceQty = 0;

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
