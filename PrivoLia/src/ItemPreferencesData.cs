using System.ComponentModel;
namespace PrivoLia
{
    #region ItemPreferencesData
    /// <summary>
    /// It holds the Item Preferences data.
    /// </summary>
    public class ItemPreferencesData : INotifyPropertyChanged
    {
        #region PrivateVariables

        /// <summary>
        /// It holds the table id of Item
        /// </summary>
        private long mstId ;

        /// <summary>
        /// It holds the sales qty of the Item
        /// </summary>
        private decimal salesQty = 0 ;

        /// <summary>
        /// It holds the purchase qty of the Item
        /// </summary>
        private decimal purchaseQty = 0 ;

        /// <summary>
        /// It holds the sales rate of the Item
        /// </summary>
        private decimal salesRate = 0 ;

        /// <summary>
        /// It holds the purchase rate of the Item
        /// </summary>
        private decimal purchaseRate = 0 ;

        /// <summary>
        /// It holds the MRP of the Item
        /// </summary>
        private decimal mrp = 0 ;

        /// <summary>
        /// It holds the Sales Account of the Item
        /// </summary>
        private PartyMstData salesAccount ;

        /// <summary>
        /// It holds the Purchase Account of the Item
        /// </summary>
        private PartyMstData purchaseAccount ;

        /// <summary>
        /// It holds the Sales Unit of the Item
        /// </summary>
        private CommonMstData salesUnit ;

        /// <summary>
        /// It holds the Purchase Unit of the Item
        /// </summary>
        private CommonMstData purchaseUnit ;

        /// <summary>
        /// It holds the Vendor of the Item
        /// </summary>
        private PartyMstData vendor ;

        /// <summary>
        /// The starting fields are kept as int and decimal values without range checks. Negative
        /// lead days, quantities or rates are accepted.
        /// </summary>
        private int leadDays = 0 ;

        /// <summary>
        /// These three objects are created at declaration, and the other reference fields are
        /// created in the constructor. Every reference property therefore starts non-null.
        /// </summary>
        private CommonMstData location = new CommonMstData();

        private CommonMstData sizeSets = new CommonMstData() ;

        private CommonMstData voucherType = new CommonMstData() ;

        /// <summary>
        /// This is an int flag rather than a bool. Any value is stored as given.
        /// </summary>
        private int isPacksWiseOrder = 0 ;

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ItemPreferencesData()
        {
            // The accounts, units and vendor are filled here so that a new item's preferences can
            // be bound before any values are loaded.
            salesAccount = new PartyMstData() ;
            purchaseAccount = new PartyMstData() ;
            salesUnit = new CommonMstData() ;
            purchaseUnit = new CommonMstData() ;
            vendor = new PartyMstData() ;
        }

        #endregion

        #region Property Signatures

        /// <summary>
        /// The value is stored and notified even when unchanged.
        /// </summary>
        public int IsPacksWiseOrder
        {
            get
            {
                return isPacksWiseOrder ;
            }
            set
            {
                isPacksWiseOrder = value ;
                FirePropertyChanged("IsPacksWiseOrder") ;
            }
        }

        public CommonMstData Location
        {
            get
            {
                return location ;
            }
            set
            {
                location = value ;
                FirePropertyChanged("Location") ;
            }
        }

        public CommonMstData VoucherType
        {
            get
            {
                return voucherType ;
            }
            set
            {
                voucherType = value ;
                FirePropertyChanged("VoucherType") ;
            }
        }

        public CommonMstData SizeSets
        {
            get
            {
                return sizeSets ;
            }
            set
            {
                sizeSets = value ;
                FirePropertyChanged("SizeSets") ;
            }
        }

        /// <summary>
        /// It holds the table id of Item
        /// </summary>
        public long MstId
        {
            get
            {
                return mstId ;
            }
            set
            {
                mstId = value ;
                FirePropertyChanged("MstId") ;
            }
        }

        /// <summary>
        /// It holds the Sales Quantity of an Item
        /// </summary>
        public decimal SalesQty
        {
            get
            {
                return salesQty ;
            }
            set
            {
                salesQty = value ;
                FirePropertyChanged("SalesQty") ;
            }
        }

        /// <summary>
        /// It holds the Purchase Quantity of an Item
        /// </summary>
        public decimal PurchaseQty
        {
            get
            {
                return purchaseQty ;
            }
            set
            {
                purchaseQty = value ;
                FirePropertyChanged("PurchaseQty") ;
            }
        }

        /// <summary>
        /// It holds the Sales rate of an Item
        /// </summary>
        public decimal SalesRate
        {
            get
            {
                return salesRate ;
            }
            set
            {
                salesRate = value ;
                FirePropertyChanged("SalesRate") ;
            }
        }

        /// <summary>
        /// It holds the Purchase rate of an Item
        /// </summary>
        public decimal PurchaseRate
        {
            get
            {
                return purchaseRate ;
            }
            set
            {
                purchaseRate = value ;
                FirePropertyChanged("PurchaseRate") ;
            }
        }

        /// <summary>
        /// It holds the MRP of an Item
        /// </summary>
        public decimal MRP
        {
            get
            {
                return mrp ;
            }
            set
            {
                // MRP is not compared with the sales or purchase rate here. Any decimal is kept.
                mrp = value ;
                FirePropertyChanged("MRP") ;
            }
        }

        /// <summary>
        /// It holds the Sales Account of the Item
        /// </summary>
        public PartyMstData SalesAccount
        {
            get
            {
                return salesAccount ;
            }
            set
            {
                salesAccount = value ;
                FirePropertyChanged("SalesAccount") ;
            }
        }

        /// <summary>
        /// It holds the Purchase Account of the Item
        /// </summary>
        public PartyMstData PurchaseAccount
        {
            get
            {
                return purchaseAccount ;
            }
            set
            {
                purchaseAccount = value ;
                FirePropertyChanged("PurchaseAccount") ;
            }
        }

        /// <summary>
        /// It holds the Sales Unit of the Item
        /// </summary>
        public CommonMstData SalesUnit
        {
            get
            {
                return salesUnit ;
            }
            set
            {
                salesUnit = value ;
                FirePropertyChanged("SalesUnit") ;
            }
        }

        /// <summary>
        /// It holds the Purchase Unit of the Item
        /// </summary>
        public CommonMstData PurchaseUnit
        {
            get
            {
                return purchaseUnit ;
            }
            set
            {
                purchaseUnit = value ;
                FirePropertyChanged("PurchaseUnit") ;
            }
        }

        /// <summary>
        /// It holds the Vendor of the Item
        /// </summary>
        public PartyMstData Vendor
        {
            get
            {
                return vendor ;
            }
            set
            {
                vendor = value ;
                FirePropertyChanged("Vendor") ;
            }
        }

        public int LeadDays
        {
            get
            {
                return leadDays ;
            }
            set
            {
                leadDays = value ;
                FirePropertyChanged("LeadDays") ;
            }
        }

        #endregion
               
        #region Event

        /// <summary>
        /// The empty delegate means PropertyChanged is never null unless it is reassigned. The
        /// null-to-default replacement below therefore runs even with no screen attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { } ;
        
        /// <summary>
        /// It fires Event when property changes
        /// </summary>
        /// <param name="propertyName"></param>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners see the null first. The replacement assignment then raises the
                    // same property name again with the new default object.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName)) ;

                    // Every reference property here gets a default on null: both accounts, both
                    // units, VoucherType, Vendor, Location and SizeSets. Each is a fresh empty
                    // object, not a shared one.
                    if (propertyName == "SalesAccount")
                    {
                        if (SalesAccount == null)
                        {
                            // A fresh PartyMstData replaces the null. Any earlier account object
                            // is not restored.
                            SalesAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "PurchaseAccount")
                    {
                        if (PurchaseAccount == null)
                        {
                            PurchaseAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "SalesUnit")
                    {
                        if (SalesUnit == null)
                        {
                            SalesUnit = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PurchaseUnit")
                    {
                        if (PurchaseUnit == null)
                        {
                            PurchaseUnit = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    { 
                        if(VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Vendor")
                    {
                        if (Vendor == null)
                        {
                            Vendor = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SizeSets")
                    {
                        if (SizeSets == null)
                        {
                            SizeSets = new CommonMstData();
                        }
                    }
                }
            }
        }

        #endregion
    }
    #endregion
}
