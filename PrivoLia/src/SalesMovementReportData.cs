/*
 * Describes sales movement over a FromDate to ToDate range. It holds product classification text,
 * supplier and barcode, and opening, inward, outward and closing quantity and value pairs. It also
 * holds first and last purchase and sale dates as text, day counts since the last purchase and
 * sale, a PRate, three text Formula values, Branch and an Int32 SZBS. The properties wrap their
 * fields with no arithmetic, so closing figures are not derived here from the opening, inward and
 * outward ones. The setters of SZBS, FromDate and ToDate pass their names to the private
 * FireProperyChanged helper; the rest only store the value.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class SalesMovementReportData: INotifyPropertyChanged
    {
        #region Private Members
        /// <summary>
        /// Both dates default to the local time at construction, and each DateTime.Now call reads
        /// the clock separately.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        private String product = String.Empty;
        private String productGroup = String.Empty;
        private String brand = String.Empty;
        private String category = String.Empty;
        private String subCategory = String.Empty;
        private String type = String.Empty;
        private String subType = String.Empty;
        private String style = String.Empty;
        private String variant = String.Empty;
        private String color = String.Empty;
        private String size = String.Empty;
        private String supplier = String.Empty;
        private String barcode = String.Empty;
        /// <summary>
        /// The four quantity and value pairs start at zero and are stored separately. Nothing here
        /// adds or subtracts them, so ClosingQty keeps its assigned value whatever OpeningQty,
        /// InwardQty and OutwardQty hold.
        /// </summary>
        private Decimal openingQty = new Decimal(0);
        private Decimal openingValue = new Decimal(0);
        private Decimal inwardQty = new Decimal(0);
        private Decimal inwardValue = new Decimal(0);
        private Decimal outwardQty = new Decimal(0);
        private Decimal outwardValue = new Decimal(0);
        private Decimal closingQty = new Decimal(0);
        private Decimal closingValue = new Decimal(0);
        /// <summary>
        /// Purchase and sale dates are strings, not DateTime. Their format is whatever the caller
        /// supplies, they cannot be compared as dates without parsing, and an empty string is the
        /// unset default.
        /// </summary>
        private String firstPurDate = String.Empty;
        private String lastPurDate = String.Empty;
        private String firstSaleDate = String.Empty;
        private String lastSaleDate = String.Empty;
        /// <summary>
        /// daysSinceLastPur and daysSinceLastSale are Int32 counts stored as given. They are not
        /// computed from the date strings or from ToDate, so they can disagree with them.
        /// </summary>
        private Int32 daysSinceLastPur = 0;
        private Int32 daysSinceLastSale = 0;
        private Decimal pRate = new Decimal(0);
        private String formula1 = String.Empty;
        private String formula2 = String.Empty;
        private String formula3 = String.Empty;
        private String branch = String.Empty;
        /// <summary>
        /// sZBS is an Int32 defaulting to zero. It is the only non-date field whose setter passes
        /// its name to FireProperyChanged.
        /// </summary>
        private Int32 sZBS = 0;
        #endregion

        #region Public Properties
        /// <summary>
        /// Assigns the field before passing "SZBS" to the helper, so anything the helper does sees
        /// the new value.
        /// </summary>
        public Int32 SZBS
        {
            get
            {
                return sZBS;
            }
            set
            {
                sZBS = value;
                FireProperyChanged("SZBS");
            }
        }

        public String Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
            }
        }
        /// <summary>
        /// These Formula properties are text, like those in LotsStatusReportData and
        /// MonthlySACReportData but unlike the decimal ones in MonthWiseNetSalesData.
        /// </summary>
        public String Formula1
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
        public String Formula2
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
        public String Formula3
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
        /// <summary>
        /// PRate is a standalone decimal. ClosingValue and the other values are not computed from
        /// it.
        /// </summary>
        public Decimal PRate
        {
            get
            {
                return pRate;
            }
            set
            {
                pRate = value;
            }
        }
        public Int32 DaysSinceLastSale
        {
            get
            {
                return daysSinceLastSale;
            }
            set
            {
                daysSinceLastSale = value;
            }
        }
        public Int32 DaysSinceLastPur
        {
            get
            {
                return daysSinceLastPur;
            }
            set
            {
                daysSinceLastPur = value;
            }
        }
        /// <summary>
        /// Returned exactly as stored. Because these are strings, an empty value and a missing date
        /// look the same to callers.
        /// </summary>
        public String LastSaleDate
        {
            get
            {
                return lastSaleDate;
            }
            set
            {
                lastSaleDate = value;
            }
        }
        public String FirstSaleDate
        {
            get
            {
                return firstSaleDate;
            }
            set
            {
                firstSaleDate = value;
            }
        }
        public String LastPurDate
        {
            get
            {
                return lastPurDate;
            }
            set
            {
                lastPurDate = value;
            }
        }
        public String FirstPurDate
        {
            get
            {
                return firstPurDate;
            }
            set
            {
                firstPurDate = value;
            }
        }
        /// <summary>
        /// ClosingValue is stored independently of ClosingQty and PRate. For example, ClosingQty 6
        /// and PRate 2 do not produce 12 here.
        /// </summary>
        public Decimal ClosingValue
        {
            get
            {
                return closingValue;
            }
            set
            {
                closingValue = value;
            }
        }
        public Decimal ClosingQty
        {
            get
            {
                return closingQty;
            }
            set
            {
                closingQty = value;
            }
        }
        public Decimal OutwardValue
        {
            get
            {
                return outwardValue;
            }
            set
            {
                outwardValue = value;
            }
        }
        public Decimal OutwardQty
        {
            get
            {
                return outwardQty;
            }
            set
            {
                outwardQty = value;
            }
        }
        public Decimal InwardValue
        {
            get
            {
                return inwardValue;
            }
            set
            {
                inwardValue = value;
            }
        }
        public Decimal InwardQty
        {
            get
            {
                return inwardQty;
            }
            set
            {
                inwardQty = value;
            }
        }
        public Decimal OpeningValue
        {
            get
            {
                return openingValue;
            }
            set
            {
                openingValue = value;
            }
        }
        public Decimal OpeningQty
        {
            get
            {
                return openingQty;
            }
            set
            {
                openingQty = value;
            }
        }
        /// <summary>
        /// Barcode is free text that nothing here validates or checks for uniqueness.
        /// </summary>
        public String Barcode
        {
            get
            {
                return barcode;
            }
            set
            {
                barcode = value;
            }
        }

        public String Supplier
        {
            get
            {
                return supplier;
            }
            set
            {
                supplier = value;
            }
        }

        public String Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }

        public String Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        public String Variant
        {
            get
            {
                return variant;
            }
            set
            {
                variant = value;
            }
        }

        public String Style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;
            }
        }
        public String SubType
        {
            get
            {
                return subType;
            }
            set
            {
                subType = value;
            }
        }
        public String Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        public String SubCategory
        {
            get
            {
                return subCategory;
            }
            set
            {
                subCategory = value;
            }
        }
        public String Category
        {
            get
            {
                return category;
            }
            set
            {
                category = value;
            }
        }

        public String Brand
        {
            get
            {
                return brand;
            }
            set
            {
                brand = value;
            }
        }

        public String ProductGroup
        {
            get
            {
                return productGroup;
            }
            set
            {
                productGroup = value;
            }
        }

        public String Product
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
        
        /// <summary>
        /// Formatted from the ToDate property on each read, dropping the time of day. No format
        /// provider is passed, so the current culture's calendar is used.
        /// </summary>
        public String ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
      
        /// <summary>
        /// The setter stores the new date, then passes "ToDate" to the helper. Nothing checks that
        /// the new value is on or after FromDate.
        /// </summary>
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
        /// Uses the same year-first format as ToDateAsyyyyMMdd, so the two strings compare as text
        /// in date order.
        /// </summary>
        public String FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }
        #endregion
           
        #region Constructor
        /// <summary>
        /// The body is empty because the field initializers already set every default.
        /// </summary>
        public SalesMovementReportData()
        {

        }
        #endregion

        #region Events
        /// <summary>
        /// Declared to satisfy INotifyPropertyChanged so binding code can subscribe.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void FireProperyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
            }
        }
        #endregion
    }
}
