/*
 * Carries one row of a day-wise stock movement report together with the filter values behind it.
 * The filters are a date range, branch, location and storage bin, and the figures are opening,
 * received, issued and closing amounts, each as a quantity and in MT. The range, the branch,
 * location and bin, and the movement figures raise PropertyChanged through FireProperyChanged. The
 * product text fields, ProductWeight, Date, the three Formula strings and RNo are plain stored
 * values that notify nobody. FromDateAsyyyyMMdd and ToDateAsyyyyMMdd build their text from the two
 * DateTime properties on every read. When a listener is attached, setting Branch, Location or
 * StorageBin to null is followed at once by replacing it with a new CommonMstData.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.ReportsModel
{
    public class DayWiseStockMovementReportData : INotifyPropertyChanged
    {
        #region Fields
        string date = string.Empty;
        /// <summary>
        /// Both ends of the range default to the moment of construction, including the time of day,
        /// so a new instance covers a range from now to now until the dates are set.
        /// </summary>
        DateTime fromDate = DateTime.Now;
        DateTime toDate = DateTime.Now;
        string productCategory = string.Empty;
        string product = string.Empty;
        decimal productWeight = 0;
        decimal openingQty = 0; 
        decimal openingMT = 0;
        decimal receivedQty = 0;
        decimal receivedMT = 0;
        decimal issuedQty = 0;
        decimal issuedMT = 0;
        decimal closingQty = 0;
        decimal closingMT = 0;
        /// <summary>
        /// Each new instance gets its own CommonMstData objects rather than null, so readers can
        /// use Branch, Location and StorageBin without a null check unless null is assigned later.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        CommonMstData location = new CommonMstData();
        CommonMstData storageBin = new CommonMstData();
        string productHSN = string.Empty;
        string formula1 = string.Empty;
        string formula2 = string.Empty;
        string formula3 = string.Empty;
        #endregion

        #region Public Properties
        /// <summary>
        /// Formula1 to Formula3 store strings without raising PropertyChanged, so a view bound to
        /// them will not see later changes.
        /// </summary>
        public string Formula1
        {
            get
            {
                return formula1;
            }
            set
            {
                formula1 = value;
            }
        }

        public string Formula2
        {
            get
            {
                return formula2;
            }
            set
            {
                formula2 = value;
            }
        }

        public string Formula3
        {
            get
            {
                return formula3;
            }
            set
            {
                formula3 = value;
            }
        }

        public string ProductHSN
        {
            get
            {
                return productHSN;
            }
            set
            {
                productHSN = value;
            }
        }

        public int RNo { get; set; }

        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FireProperyChanged("StorageBin");
            }
        }

        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                FireProperyChanged("Location");
            }
        }

        public CommonMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FireProperyChanged("Branch");
            }
        }

        /// <summary>
        /// Computed on each read from FromDate as a four-digit year, two-digit month and two-digit
        /// day joined by hyphens. It has no field and raises no event of its own, so a binding on
        /// it does not refresh when FromDate changes.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get 
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Uses the same format, taken from ToDate, and likewise raises no change notification.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get 
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        public DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }

        public DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// Each movement value is stored exactly as set and is not derived from the others here, so
        /// a closing figure is whatever the caller assigns.
        /// </summary>
        public decimal ClosingMT
        {
            get
            {
                return closingMT;
            }
            set
            {
                closingMT = value;
                FireProperyChanged("ClosingMT");
            }
        }

        public decimal ClosingQty
        {
            get
            {
                return closingQty;
            }
            set
            {
                closingQty = value;
                FireProperyChanged("ClosingQty");
            }
        }

        public decimal IssuedMT
        {
            get
            {
                return issuedMT;
            }
            set
            {
                issuedMT = value;
                FireProperyChanged("IssuedMT");
            }
        }

        public decimal IssuedQty
        {
            get
            {
                return issuedQty;
            }
            set
            {
                issuedQty = value;
                FireProperyChanged("IssuedQty");
            }
        }
        
        public decimal ReceivedMT
        {
            get
            {
                return receivedMT;
            }
            set
            {
                receivedMT = value;
                FireProperyChanged("ReceivedMT");
            }
        }

        public decimal ReceivedQty
        {
            get
            {
                return receivedQty;
            }
            set
            {
                receivedQty = value;
                FireProperyChanged("ReceivedQty");
            }
        }
        
        public decimal OpeningMT
        {
            get
            {
                return openingMT;
            }
            set
            {
                openingMT = value;
                FireProperyChanged("OpeningMT");
            }
        }

        public decimal OpeningQty
        {
            get
            {
                return openingQty;
            }
            set
            {
                openingQty = value;
                FireProperyChanged("OpeningQty");
            }
        }
        
        /// <summary>
        /// ProductWeight, Product and ProductCategory are set without notification, unlike the
        /// quantity and MT figures above.
        /// </summary>
        public decimal ProductWeight
        {
            get
            {
                return productWeight;
            }
            set
            {
                productWeight = value;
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
            }
        }

        public string ProductCategory
        {
            get
            {
                return productCategory;
            }
            set
            {
                productCategory = value;
            }
        }

        public string Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }
        #endregion

        #region Constructor
        public DayWiseStockMovementReportData()
        {
        }
        #endregion

        #region INotifyPropertyChanged Interface Methods
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty, then
        /// replaces a null in any of the three master-data properties. For example, with a listener
        /// attached, Branch = null raises Branch once with null. This method then assigns a new
        /// CommonMstData through the setter, which raises Branch a second time. That nested call
        /// finds Branch non-null and stops, so listeners see two events. With no listener, the null
        /// stays.
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // This check runs after the event is raised, so handlers of the first
                    // notification still see the null value.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                    }
                }
            }
        }
    }
}
