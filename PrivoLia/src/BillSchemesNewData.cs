/*
 * Holds a product entry and a decimal quantity as bindable values, raising PropertyChanged from
 * each setter through a public notifier that other code may also call.
 */
using TalleTor.Constants;
using System.ComponentModel;

namespace PrivoLia
{
    public class BillSchemesNewData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as an empty entry rather than null, and the initializer raises no notification.
        /// </summary>
        private CommonMstData product = new CommonMstData();

        public CommonMstData Product
        {
            get
            {
                return product;
            }

            set
            {
                product = value;
                FirePropertyChanges("Product");
            }
        }

        private decimal qty = 0M;
        public decimal Qty
        {
            get
            {
                return qty;
            }

            set
            {
                qty = value;
                FirePropertyChanges("Qty");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // A null Product is replaced only when some listener is attached, and only
                    // after listeners have seen the null. The replacement assignment re-enters
                    // this method, fires a second Product notification and stops there.
                    if (propertyName == "Product")
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                }
            }
        }

    }
}
