/*
 * Holds one account entry with its product for binding, raising PropertyChanged on each property
 * set and checking the account text on every assignment. Setting Account stores the value,
 * notifies, then calls IsValid, which writes ErrorLabel and ToolTip so a bound view can flag an
 * empty account. The shared FirePropertyChanged also refills a null Product with a new
 * CommonMstData, but only while at least one listener is attached.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class CustomerAccountsProductsData : INotifyPropertyChanged
    {
        #region Members
        private string errorLabel = string.Empty;
        private string tooltip = string.Empty;
        private string iProduct = string.Empty;
        private string account = string.Empty;
        /// <summary>
        /// Starts non-null from the constructor, but the Product setter can store null (see
        /// FirePropertyChanged).
        /// </summary>
        private CommonMstData product;
        #endregion
        #region Contructor
        public CustomerAccountsProductsData()
        {
            this.product = new CommonMstData();
        }
        #endregion

        public string Account
        {
            get  {  return account; }
            set {   account = value;
                    FirePropertyChanged("Account");
                    // Validation runs after the "Account" notification, so a listener handling
                    // that event still sees the previous ErrorLabel and ToolTip; it runs whether
                    // or not anyone is subscribed.
                    IsValid(account);
                }
        }

        public string IProduct
        {
            get { return iProduct; }
            set
            {
                iProduct = value;
                FirePropertyChanged("IProduct");
            }
        }

        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get { return tooltip; }
            set
            {
                tooltip = value;
                FirePropertyChanged("ToolTip");
            }
        }
        #region Event Handlers
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers the method exits here, so the Product refill below is skipped
            // and a null Product stays null.
            if (PropertyChanged == null)
                return;

            if (!String.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                #region DrillDown



                // Setting Product to null re-enters the setter with a new CommonMstData, raising
                // "Product" a second time; that pass finds a non-null value and stops.
                if (propertyName == "Product")
                {
                    if (Product == null)
                    {
                        Product = new CommonMstData();
                    }
                }
                #endregion
            }
        }
        #endregion
        #region Validators
        private void IsValid(string fieldname)
        {
            // Null and empty both count as missing; a whitespace-only account such as " " passes
            // as valid and clears the marker.
            if (String.IsNullOrEmpty(fieldname))
            {
                ErrorLabel = "*";
                ToolTip = "Account Should not be Empty";
            }
            else
            {
                ErrorLabel = "";
                ToolTip = "";	
            }
        }
        #endregion

    }
}
