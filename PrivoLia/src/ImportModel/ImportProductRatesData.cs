/*
 * Holds one row of a product rate import for binding: the price list, unit and item, plus rate,
 * MRP, discount, minimum and maximum rates, NLC and an effective date. Setters store the value and
 * raise PropertyChanged. While a handler is attached, FirePropertyChanged replaces a null
 * PriceList, Unit or Item with a new empty object. Setting Product also runs IsValid, which sets
 * ErrorLabel and ToolTip for an empty product.
 */
namespace PrivoLia.ImportModel
{
#pragma warning disable 1591
    using System;
    using System.ComponentModel;
    using TalleTor.Constants;

    public class ImportProductRatesData : INotifyPropertyChanged
    {

        #region Variable Declaration
        private string product = string.Empty;
        /// <summary>
        /// The three reference fields start non-null, so bindings can read their members straight
        /// away.
        /// </summary>
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private decimal rate = 0;
        private decimal mrp = 0; 
        private decimal discRate = 0;
        private decimal disc = 0;
        /// <summary>
        /// MinRate and MaxRate are stored independently. Nothing here checks that MinRate is at
        /// most MaxRate or that Rate falls between them.
        /// </summary>
        private decimal minRate = 0;
        private decimal maxRate = 0;
        private decimal nLC = 0;
        /// <summary>
        /// Evaluated once per instance, so each new row carries its own creation time in local time
        /// unless the importer overwrites it.
        /// </summary>
        private DateTime effectiveFrom = DateTime.Now; 
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        private CommonMstData item = new CommonMstData(); 
        /// <summary>
        /// Text form kept beside EffectiveFrom. This class never converts between the two.
        /// </summary>
        private string effectiveFromAsString = string.Empty;

        #endregion


        #region Constructor
        public ImportProductRatesData()
        {
        }
        #endregion Constructor
        
        #region Public Member


        public string EffectiveFromAsString
        {
            get
            {
                return effectiveFromAsString;
            }
            set
            {
                effectiveFromAsString = value;
                FirePropertyChanged("EffectiveFromAsString");
            }
        }


        public CommonMstData Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
                FirePropertyChanged("Item");
            }
        }


        public string Product
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
                FirePropertyChanged("Product");
                // Raises Product before validating, so ErrorLabel and ToolTip events follow the
                // Product event.
                IsValid(product);
            }
        }


        public CommonMstData PriceList
        {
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

        public CommonMstData Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                FirePropertyChanged("Unit");
            }
        }

        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {

                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        public decimal MRP
        {
            get
            {
                return mrp;
            }
            set
            {

                mrp = value;
                FirePropertyChanged("MRP");
            }
        }

        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {

                discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }

        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {

                disc = value;
                FirePropertyChanged("Disc");
            }
        }

        public DateTime EffectiveFrom
        {
            get
            {
                return effectiveFrom;
            }
            set
            {
                effectiveFrom = value;
                FirePropertyChanged("EffectiveFrom");
            }
        }

        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        public decimal MinRate
        {
            get
            {
                return minRate;
            }
            set
            {

                minRate = value;
                FirePropertyChanged("MinRate");
            }
        }

        public decimal MaxRate
        {
            get
            {
                return maxRate;
            }
            set
            {

                maxRate = value;
                FirePropertyChanged("MaxRate");
            }
        }

        public decimal NLC
        {
            get
            {
                return nLC;
            }
            set
            {

                nLC = value;
                FirePropertyChanged("NLC");
            }
        } 
        #endregion Public Member

        #region Property Changed Event Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Without a subscriber or with an empty name this returns at once, and a null reference
        /// property stays null. With a subscriber, handlers see the null first. The setter then
        /// runs again with a new object and raises a second event for the same name.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    
                    // Only one of these three names can match a given call, so at most one
                    // replacement happens each time.
                    if (propertyName == "PriceList")
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }

                    if (propertyName == "Unit")
                    {
                        if (Unit == null)
                        {
                            Unit = new CommonMstData();
                        }
                    }

                    if (propertyName == "Item")
                    {
                        if (Item == null)
                        {
                            Item = new CommonMstData();
                        }
                    }
                }
            }
        }

        #region Data Validation for UI

        /// <summary>
        /// Null or empty input sets ErrorLabel to "*" and ToolTip to the message. Any other value,
        /// including whitespace, clears both. Example: Product = null gives "*", and Product = "A"
        /// gives "".
        /// </summary>
        private void IsValid(string fieldname)
        {
            
            if (string.IsNullOrEmpty(fieldname))
            {
                ErrorLabel = "*";
                ToolTip = "Product Should not be Empty";
            }
            else
            {
                ErrorLabel = "";
                ToolTip = "";
            }
        } 

        #endregion Data Validation for UI
    }
}
