using System.ComponentModel;
using TalleTor.DataModel;

namespace RalbeFen
{
    /// <summary>
    /// A row of the add-production-products window: the product chosen in the row's combo box.
    /// </summary>
    public class AddProductionNewProducts : INotifyPropertyChanged
    {
        private ItemMstData product = new ItemMstData();

        public ItemMstData Product { get { return product; } set { product = value ?? new ItemMstData(); FirePropertyChanged("Product"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
