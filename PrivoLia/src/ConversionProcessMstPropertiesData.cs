using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One product line of a conversion process (an input or an output product): quantity in the
    /// chosen unit, its conversion factor and the quantity in the base unit.
    /// </summary>
    public class ConversionProcessMstPropertiesData : INotifyPropertyChanged
    {
        private ItemMstData product = new ItemMstData();
        private CommonMstData unit = new CommonMstData();
        private decimal qty = decimal.Zero;
        private decimal cF = decimal.Zero;
        private decimal baseQty = decimal.Zero;

        public ItemMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanged("Unit"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public decimal CF
        {
            get { return cF; }
            set { cF = value; FirePropertyChanged("CF"); }
        }

        public decimal BaseQty
        {
            get { return baseQty; }
            set { baseQty = value; FirePropertyChanged("BaseQty"); }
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
