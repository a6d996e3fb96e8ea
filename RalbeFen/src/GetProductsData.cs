using System.ComponentModel;
using PrivoLia;

namespace RalbeFen
{
    /// <summary>
    /// One row of the get-products window: a product and the quantity to add to the voucher.
    /// </summary>
    public class GetProductsData : INotifyPropertyChanged
    {
        private CommonMstData product = new CommonMstData();
        private decimal qty = decimal.Zero;

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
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
