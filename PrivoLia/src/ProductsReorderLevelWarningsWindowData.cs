/*
 * Holds one row of a reorder-level warning list (product, location, branch, MinLevel, AvailableQty
 * and Qty) as a bindable object whose setters raise PropertyChanged through FirePropertyChanged,
 * which also swaps a null Product, Branch or Location for an empty CommonMstData.
 */
using System.ComponentModel;
using BrivaVio;
using TalleTor.Constants;

namespace PrivoLia
{
    public class ProductsReorderLevelWarningsWindowData : INotifyPropertyChanged
    {

        private CommonMstData product;
        private CommonMstData location;
        private CommonMstData branch;
        private decimal minLevel;
        private decimal availableQty;
        private decimal qty;

        /// <summary>
        /// Has no default handler: with no subscriber FirePropertyChanged returns at once, so a
        /// null lookup assigned then stays null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public decimal MinLevel
        {
            get { return minLevel; }
            set
            {
                minLevel = value;
                FirePropertyChanged("MinLevel");
            }
        }

        public decimal AvailableQty
        {
            get { return availableQty; }
            set
            {
                availableQty = value;
                FirePropertyChanged("AvailableQty");
            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");
            }
        }

        /// <summary>
        /// Fields are set directly, so no event fires during construction; the three lookups start
        /// as empty records and the quantities at zero.
        /// </summary>
        public ProductsReorderLevelWarningsWindowData()
        {
            product = new CommonMstData();
            location = new CommonMstData();
            branch = new CommonMstData();
            minLevel = decimal.Zero;
            availableQty = decimal.Zero;
            qty = decimal.Zero;
        }
        
        /// <summary>
        /// Raises the event before the null check, so a subscriber sees the null first and then a
        /// second notification after the setter stores the empty record. The numeric properties
        /// have no reaction here.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Product")
                    {
                        if (product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Branch")
                    {
                        if (branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                }
            }
        }
        
    }
}
