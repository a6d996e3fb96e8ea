/*
 * Holds one CommonMstData product for data binding and raises PropertyChanged when it is replaced.
 * Assigning null becomes a fresh empty instance, so listeners get two notifications: first while
 * the value is null, then with the new object.
 */
using System.ComponentModel;
using TalleTor.Constants;
namespace PrivoLia
{
    public class HotelMenuData : INotifyPropertyChanged
    {
        CommonMstData product = new CommonMstData();
        public CommonMstData Product
        {
            get { return product; }
            set { product = value; this.FirePropertyChanged("Product"); }
        }
        /// <summary>
        /// The empty default handler keeps this event non-null even with no subscribers, so the
        /// null replacement in FirePropertyChanged always runs.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        case "Product":
                            if (this.Product == null)
                                this.Product = new CommonMstData();
                            break;
                    }
                }
            }
        }
    }
}
