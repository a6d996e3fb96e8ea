using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One gift product offered with a sale.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class GiftProductsBodyData : INotifyPropertyChanged
    {
        private string barcode = string.Empty;
        private CommonMstData brand = new CommonMstData();
        private CommonMstData category = new CommonMstData();
        private CommonMstData product = new CommonMstData();
        private decimal qty = decimal.Zero;
        private int qtyBased = 0;
        private int select = 0;
        private CommonMstData unit = new CommonMstData();

        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; FirePropertyChanged("Barcode"); }
        }

        public CommonMstData Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
        }

        public CommonMstData Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }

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

        public int QtyBased
        {
            get { return qtyBased; }
            set { qtyBased = value; FirePropertyChanged("QtyBased"); }
        }

        public int Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select"); }
        }

        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanged("Unit"); }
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
