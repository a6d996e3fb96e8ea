/*
 * Holds the choices made in a jewellery search panel and raises PropertyChanged when any of them
 * is assigned, so bound controls refresh. The panel keeps four master selections as CommonMstData
 * (product, rack, bin and price list) plus free-text barcode and date. Every setter stores its
 * value and then calls FirePropertyChanged. That method raises the event and, for Product and Rack
 * only, puts a fresh CommonMstData in place of a null one. Bin and PriceList keep whatever is
 * assigned, including null.
 */
using System.ComponentModel;
using Constants = TalleTor.Constants;

namespace PrivoLia.TransactionsModel
{
    public class JewellerySearchPanelData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts non-null so a binding to a member of the selection has an object to read before
        /// any choice is made.
        /// </summary>
        private PrivoLia.CommonMstData product = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Product {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        private PrivoLia.CommonMstData rack = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Rack {
            get
            {
                return rack;
            }
            set
            {
                rack = value;
                FirePropertyChanged("Rack");
            }
        }

        private string barcode = string.Empty;
        public string Barcode {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }

        private string date = string.Empty;
        public string Date {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        private PrivoLia.CommonMstData bin = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData Bin {
            get
            {
                return bin;
            }
            set
            {
                bin = value;
                FirePropertyChanged("Bin");
            }
        }

        private PrivoLia.CommonMstData priceList = new PrivoLia.CommonMstData();
        public PrivoLia.CommonMstData PriceList {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }

        /// <summary>
        /// Starts with an empty handler, so raising the event needs no subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no fix-up.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Replacing null goes back through the setter and re-enters this method. The
                    // second call raises "Product" again, finds a non-null value and stops, so
                    // listeners are notified twice.
                    if (propertyName.Equals("Product"))
                    {
                        if (Product == null)
                        {
                            Product = new PrivoLia.CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Rack"))
                    {
                        if (Rack == null)
                        {
                            Rack = new PrivoLia.CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
