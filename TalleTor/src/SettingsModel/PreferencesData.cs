using System;
using TalleTor.Constants;
using System.ComponentModel;

namespace TalleTor.SettingsModel
{
    /// <summary>
    /// Bindable display preferences. The decimal-place values are kept as text (for example "2"),
    /// so readers parse them themselves and must cope with an empty string, which is the starting
    /// value.
    /// </summary>
    public class PreferencesData : INotifyPropertyChanged
    {
        // Members

        /// <summary>
        /// Date Format for the Application.
        /// </summary>
        private string dateFormat = "dd'-'MM'-'yyyy";

        /// <summary>
        /// Quantity Decimal places 
        /// </summary>
        private string qtyDecimalPlaces = string.Empty;

        /// <summary>
        /// Rate Decimal places 
        /// </summary>
        private string rateDecimalPlaces = string.Empty;

        /// <summary>
        /// Amount Decimal places 
        /// </summary>
        private string amountDecimalPlaces = string.Empty;

        /// <summary>
        /// Intergration Pattern.
        /// Ex: Multiple, Continuous etc.
        /// </summary>
        private string integrationMode = string.Empty;

        /// <summary>
        /// User data.
        /// </summary>
        private CommonMstData user = new CommonMstData();

        /// <summary>
        /// Amount Format 
        /// </summary>
        private string amountFormat = string.Empty;

        /// <summary>
        /// Gets or sets the Amount Format for the Amounts.
        /// </summary>
        public string AmountFormat
        {
            get
            {
                return amountFormat;
            }
            set
            {
                // Stored without validation; empty is the starting value, so consumers need their
                // own fallback format.
                amountFormat = value;
                this.FirePropertyChanges("AmountFormat");
            }
        }

        /// <summary>
        /// Gets or sets the user data.
        /// </summary>
        public CommonMstData User
        {
            get
            {
                return user;
            }
            set
            {
                // Replacing User raises no change notification, unlike the other setters.
                user = value;
            }
        }

        /// <summary>
        /// Gets or Sets the Date Format for the Application.
        /// </summary>
        public string DateFormat
        {
            get
            {
                return dateFormat;
            }
            set
            {
                // A null value is accepted here; FirePropertyChanges turns it into an empty
                // string, but only when a listener is attached.
                dateFormat = value;
                this.FirePropertyChanges("DateFormat");
            }
        }

        /// <summary>
        /// Gets or sets the Qunatity Decimal Places.
        /// Eg: 0,1,2,3 etc...
        /// </summary>
        public string QtyDecimalPlaces
        {
            get
            {
                return qtyDecimalPlaces;
            }
            set
            {
                qtyDecimalPlaces = value;
                this.FirePropertyChanges("QtyDecimalPlaces");
            }
        }

        /// <summary>
        /// Gets or sets the Rate Decimal Places.
        /// Eg: 0,1,2,3 etc...
        /// </summary>
        public string RateDecimalPlaces
        {
            get
            {
                return rateDecimalPlaces;
            }
            set
            {
                rateDecimalPlaces = value;
                this.FirePropertyChanges("RateDecimalPlaces");

            }
        }

        /// <summary>
        /// Gets or sets the Amount Decimal Places.
        /// Eg: 0,1,2,3 etc...
        /// </summary>
        public string AmountDecimalPlaces
        {
            get
            {
                return amountDecimalPlaces;
            }
            set
            {
                amountDecimalPlaces = value;
                this.FirePropertyChanges("AmountDecimalPlaces");

            }
        }

        /// <summary>
        /// Gets or sets the Intergration Pattern.
        /// Ex: Multiple, Continuous etc.
        /// </summary>
        public string IntegrationMode
        {
            get
            {
                return integrationMode;
            }
            set
            {
                integrationMode = value;
                this.FirePropertyChanges("IntegrationMode");

            }
        }

        /// <summary>
        /// Fires the property changes.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void FirePropertyChanges(string propertyName)
        {
            // With no subscriber nothing happens, including the null-to-empty DateFormat
            // substitution below.
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the null check below, so they can see
                    // DateFormat as null once.
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("DateFormat"))
                    {
                        if (this.DateFormat == null)
                        {
                            // This reassignment re-enters the setter and raises a second
                            // DateFormat notification; the recursion ends there because the value
                            // is no longer null.
                            this.DateFormat = string.Empty;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// PropertyChanged handlers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
