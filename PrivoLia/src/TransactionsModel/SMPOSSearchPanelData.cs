/*
 * Search criteria for a product panel, where every property setter raises PropertyChanged through
 * FirePropertyChanged. The notifier then keeps Product, Brand, Category and Bin from staying null
 * and keeps at most one of ShortDesc, Description and Barcode non-empty. Setting any of those
 * three text fields to a value clears the other two, each clear raising its own notification.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    public class SMPOSSearchPanelData : INotifyPropertyChanged
    {
        #region Fields...
        CommonMstData product = new CommonMstData();
        CommonMstData brand = new CommonMstData();
        CommonMstData category = new CommonMstData();
        /// <summary>
        /// The three alternative search texts; the notifier keeps only the most recently filled one
        /// non-empty.
        /// </summary>
        String barcode = String.Empty, description = String.Empty, shortDesc = String.Empty;
        CommonMstData bin = new CommonMstData();
        /// <summary>
        /// Quantity held for the panel; no range is enforced here.
        /// </summary>
        decimal qtyToPrint = 0;
        private String narration = String.Empty;
        private String narration2 = String.Empty;
        private String narration3 = String.Empty;

        #endregion Fields...

        #region Properties....

        public String Narration3
        {
            get
            {
                return narration3;
            }
            set
            {
                narration3 = value;
                FirePropertyChanged("Narration3");
            }
        }
        public String Narration2
        {
            get
            {
                return narration2;
            }
            set
            {
                narration2 = value;
                FirePropertyChanged("Narration2");
            }
        }
        public String Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
                FirePropertyChanged("Narration");
            }
        }

        public Decimal QtyToPrint
        {
            get
            {
                return qtyToPrint;
            }
            set
            {
                qtyToPrint = value;
                FirePropertyChanged("QtyToPrint");
            }
        }
        public CommonMstData Product
        {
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
        public CommonMstData Brand
        {
            get
            {
                return brand;
            }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }
        public CommonMstData Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }
        public String Barcode
        {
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
        public String Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        
        public CommonMstData Bin
        {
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
        public String ShortDesc
        {
            get
            {
                return shortDesc;
            }
            set
            {
                shortDesc = value;
                FirePropertyChanged("ShortDesc");
            }
        }
        #endregion Properties....

        #region Events...

        /// <summary>
        /// Starting with an empty delegate keeps the event non-null, so the checks and cascades
        /// below run even with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Raises PropertyChanged, then applies the follow-up rule for that name. Lookup properties
        /// set to null are replaced by a new empty CommonMstData, which re-enters the setter and
        /// notifies again. Text properties clear their two siblings only when set to a non-empty
        /// value, and clearing to empty does not cascade further.
        /// </summary>
        public void FirePropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Product"))
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Brand"))
                    {
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Category"))
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }
                    }                        
                    else if (propertyName.Equals("Bin"))
                    {
                        if (Bin == null)
                        {
                            Bin = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ShortDesc"))
                    {
                        // Example: with Description "red" and Barcode "123", setting ShortDesc
                        // "RD" empties Description, then Barcode, and raises a notification for
                        // each.
                        if (!String.IsNullOrEmpty(ShortDesc))
                        {
                            if (!String.IsNullOrEmpty(Description))
                            {
                                Description = String.Empty;
                            }
                            if (!String.IsNullOrEmpty(Barcode))
                            {
                                Barcode = String.Empty;
                            }
                        }
                    }
                    else if (propertyName.Equals("Description"))
                    {
                        if (!String.IsNullOrEmpty(Description))
                        {
                            if (!String.IsNullOrEmpty(ShortDesc))
                            {
                                ShortDesc = String.Empty;
                            }
                            if (!String.IsNullOrEmpty(Barcode))
                            {
                                Barcode = String.Empty;
                            }
                        }
                    }
                    else if (propertyName.Equals("Barcode"))
                    {
                        // An empty barcode leaves ShortDesc and Description as they are.
                        if (!String.IsNullOrEmpty(Barcode))
                        {
                            if (!String.IsNullOrEmpty(ShortDesc))
                            {
                                ShortDesc = String.Empty;
                            }
                            if (!String.IsNullOrEmpty(Description))
                            {
                                Description = String.Empty;
                            }
                        }
                    }

                }
            }
        }
        #endregion Events...
    }
}
