using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// One input or output product row of a consumption pattern being imported (Name is the pattern's name).
    /// </summary>
    public class ImportCPProductsData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string name = string.Empty;
        public string Name { get { return name; } set { name = value; FirePropertyChanged("Name"); } }

        private ItemMstData product = new ItemMstData();
        public ItemMstData Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }

        private decimal qty = 0;
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }

        private CommonMstData unit = new CommonMstData();
        public CommonMstData Unit { get { return unit; } set { unit = value; FirePropertyChanged("Unit"); } }

        private decimal baseQty = 0;
        public decimal BaseQty { get { return baseQty; } set { baseQty = value; FirePropertyChanged("BaseQty"); } }

        private decimal cF = 0;
        public decimal CF { get { return cF; } set { cF = value; FirePropertyChanged("CF"); } }
    }
}
