/*
 * Holds one retail scheme definition body row: a CommonMstData value, two int flags, product,
 * discount and basis text, and decimal discount, quantity, amount and free quantity. Each setter
 * stores its value and calls FirePropertyChanged, which notifies listeners and, only while a
 * handler is attached, replaces a null string with string.Empty or a null Value with a new
 * CommonMstData. Each row also carries its own collection of rows of the same type.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TalleTor.Constants;

namespace PrivoLia.RetailModel.Masters
{
    #region this class is using to bind Retail Scheme Definition Master(Retail Master) Body data.

    public class RetailSchemeDefinitionMstBodyData:INotifyPropertyChanged
    {
        public CommonMstData Value
        {
            get { return value; }
            set
            {
                this.value = value;
                FirePropertyChanged("Value");
            }
        }
        /// <summary>
        /// An int rather than a bool: any number is stored and reported as it is, with no range
        /// check here.
        /// </summary>
        public int IsMandatory
        {
            get { return isMandatory; }
            set
            {
                isMandatory = value;
                FirePropertyChanged("IsMandatory");
            }
        }
        public int ShowPrompt
        {
            get { return showPrompt; }
            set
            {
                showPrompt = value;
                FirePropertyChanged("ShowPrompt");
            }
        }

        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                FirePropertyChanged("ProductType");
            }
        }

        public string DiscountType
        {
            get { return discountType; }
            set
            {
                discountType = value;
                FirePropertyChanged("DiscountType");
            }
        }
        /// <summary>
        /// Like Qty, Amount and FreeQty, no guard applies: zero or negative values are stored
        /// unchanged, and setting the same value again still raises PropertyChanged.
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");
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
        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }
        public decimal FreeQty
        {
            get { return freeQty; }
            set
            {
                freeQty = value;
                FirePropertyChanged("FreeQty");
            }
        }
        public string Basis
        {
            get { return basis; }
            set
            {
                basis = value;
                FirePropertyChanged("Basis");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Backing fields start at string.Empty, zero or a new object, so reads before the first
        /// assignment never give null.
        /// </summary>
        private string productType = string.Empty;
        private decimal qty = 0;
        private decimal amount= 0;
        private decimal freeQty = 0;
        private string basis = string.Empty;
        private decimal disc = 0;
        private string discountType = string.Empty;
        private int isMandatory=0;
        private int showPrompt = 0;
        private CommonMstData value=new CommonMstData();
        /// <summary>
        /// A public field rather than a property, so replacing it raises no PropertyChanged; every
        /// row builds its own empty collection.
        /// </summary>
        public ObservableCollection<RetailSchemeDefinitionMstBodyData> GetproductsbodyDataSource = 
            new ObservableCollection<RetailSchemeDefinitionMstBodyData>();
        /// <summary>
        /// Notification comes before normalising: for a null DiscountType, Basis, ProductType or
        /// Value, listeners first get the null change, then the setter is re-entered with the
        /// default and fires again for the same name, stopping because the default is non-null.
        /// Numeric and int properties have no case here.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (string.IsNullOrEmpty(propertyName) != true)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        case "DiscountType":
                            if (DiscountType == null)
                            {
                                DiscountType = string.Empty;
                            }
                            break;
                        case "Basis":
                            if (Basis == null)
                            {
                                Basis = string.Empty;
                            }
                            break;
                        case "ProductType":
                            if (ProductType == null)
                            {
                                ProductType = string.Empty;
                            }
                            break;
                        case "Value":
                            if (Value == null)
                            {
                                Value = new CommonMstData();
                            }
                            break;
                    }
                }
            }
        }
    }
    #endregion
}
