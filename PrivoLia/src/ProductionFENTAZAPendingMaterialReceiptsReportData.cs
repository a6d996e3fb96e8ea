/*
 * Holds one row of a pending material receipts report, along with the date range and reference
 * fields that go with it, as a plain bindable object. Each property wraps a private field that
 * starts as an empty string, a zero, or the local time at construction. Some setters pass their
 * property name to FireProperyChanged so that bound views refresh, and others store the value
 * silently. No property is computed from another except the two date strings, which format
 * FromDate and ToDate on every read.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PrivoLia
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that UI bindings can observe the setters that announce
    /// changes. Listeners are not told about changes made through silent setters, so a bound view
    /// shows those values only when it reads them again.
    /// </summary>
    public class ProductionFENTAZAPendingMaterialReceiptsReportData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Raised only through FireProperyChanged, with the name of the property whose setter just
        /// ran.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name, but only when at least one handler is
        /// attached and the name is neither null nor empty. It does not compare old and new values,
        /// so setting NoofPacks to 5 twice raises two events, each naming "NoofPacks".
        /// </summary>
        void FireProperyChanged(string propertyName)
        {
            // With no subscribers, the call is skipped and the setter simply stores its value.
            if (PropertyChanged != null)
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each instance takes the local date and time at the moment it is created, time of day
        /// included, until a caller assigns a value.
        /// </summary>
        private System.DateTime fromDate = System.DateTime.Now;
        public System.DateTime FromDate
        {
            get { return fromDate; }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }
        /// <summary>
        /// Reformats FromDate on every read as a four-digit year, two-digit month and two-digit day
        /// joined by hyphens, dropping the time of day. Setting FromDate raises only "FromDate", so
        /// this property gets no change event of its own.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Set at construction in the same way as fromDate. Nothing here keeps ToDate on or after
        /// FromDate, so callers must order the range themselves.
        /// </summary>
        private System.DateTime toDate = System.DateTime.Now;
        public System.DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }
        /// <summary>
        /// Reads ToDate freshly each time with the same pattern as FromDateAsyyyyMMdd. It likewise
        /// gets no separate change notification.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Text fields start as string.Empty rather than null, so readers can use them without a
        /// null check unless a caller stores null.
        /// </summary>
        private string replanningVNo = string.Empty;
        public string ReplanningVNo
        {
            get { return replanningVNo; }
            set
            {
                replanningVNo = value;
                FireProperyChanged("ReplanningVNo");
            }
        }

        /// <summary>
        /// Held as text, not as a DateTime, so no parsing or format checking happens when it is
        /// assigned.
        /// </summary>
        private string refBillDate = string.Empty;
        public string RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FireProperyChanged("RefBillDate");
            }
        }


        private string allocationBin = string.Empty;
        public string AllocationBin
        {
            get { return allocationBin; }
            set
            {
                allocationBin = value;
                FireProperyChanged("AllocationBin");
            }
        }


        private string soVNo = string.Empty;
        public string SOVNo
        {
            get { return soVNo; }
            set
            {
                soVNo = value;
                FireProperyChanged("SOVNo");
            }
        }

        private string allocatedSOVNo = string.Empty;
        public string AllocatedSOVNo
        {
            get { return allocatedSOVNo; }
            set
            {
                allocatedSOVNo = value;
                FireProperyChanged("AllocatedSOVNo");
            }
        }

        private string allocatedWOVNo = string.Empty;
        public string AllocatedWOVNo
        {
            get { return allocatedWOVNo; }
            set
            {
                allocatedWOVNo = value;
                FireProperyChanged("AllocatedWOVNo");
            }
        }

        private string allocatedParty = string.Empty;
        public string AllocatedParty
        {
            get { return allocatedParty; }
            set
            {
                allocatedParty = value;
                FireProperyChanged("AllocatedParty");
            }
        }


        /// <summary>
        /// Numeric fields are decimal and start at zero. The setters do not check for negative or
        /// out-of-range values.
        /// </summary>
        private decimal noofPacks = 0;
        public decimal NoofPacks
        {
            get { return noofPacks; }
            set
            {
                noofPacks = value;
                FireProperyChanged("NoofPacks");
            }
        }

        private string size = string.Empty;
        public string Size
        {
            get { return size; }
            set
            {
                size = value;
                FireProperyChanged("Size");
            }
        }

        private decimal rejectedQty = 0;
        public decimal RejectedQty
        {
            get { return rejectedQty; }
            set
            {
                rejectedQty = value;
                FireProperyChanged("RejectedQty");
            }
        }
        private decimal receivedQty = 0;
        public decimal ReceivedQty
        {
            get { return receivedQty; }
            set
            {
                receivedQty = value;
                FireProperyChanged("ReceivedQty");
            }
        }
        private decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FireProperyChanged("Qty");
            }
        }
        /// <summary>
        /// Stored exactly as assigned. No code in this class derives it from Qty, ReceivedQty or
        /// RejectedQty, so any relationship between them must be kept by whoever fills the row.
        /// </summary>
        private decimal balanceQty = 0;
        public decimal BalanceQty
        {
            get { return balanceQty; }
            set
            {
                balanceQty = value;
                FireProperyChanged("BalanceQty");
            }
        }

        /// <summary>
        /// From here through Time, setters store the value without raising PropertyChanged. A bound
        /// control therefore won't update when these change after binding, unless it refreshes by
        /// some other means.
        /// </summary>
        private string productDescription = string.Empty;
        public string ProductDescription
        {
            get { return productDescription; }
            set
            {
                productDescription = value;
            }
        }

        private string productCode = string.Empty;
        public string ProductCode
        {
            get { return productCode; }
            set
            {
                productCode = value;
            }
        }

        private string productGroup = string.Empty;
        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
            }
        }

        private string finishedProduct = string.Empty;
        public string FinishedProduct
        {
            get { return finishedProduct; }
            set
            {
                finishedProduct = value;
            }
        }

        private string pattern = string.Empty;
        public string Pattern
        {
            get { return pattern; }
            set
            {
                pattern = value;
            }
        }

        private string brand = string.Empty;
        public string Brand
        {
            get { return brand; }
            set
            {
                brand = value;
            }
        }

        private string category = string.Empty;
        public string Category
        {
            get { return category; }
            set
            {
                category = value;
            }
        }

        private string subCategory = string.Empty;
        public string SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
            }
        }

        private string party = string.Empty;
        public string Party
        {
            get { return party; }
            set
            {
                party = value;
            }
        }

        /// <summary>
        /// Kept as a string like Date, independent of the FromDate and ToDate DateTime values.
        /// </summary>
        private string time = string.Empty;
        public string Time
        {
            get { return time; }
            set
            {
                time = value;
            }
        }

        /// <summary>
        /// Raises a change event like the quantity fields, unlike the descriptive text fields above
        /// it.
        /// </summary>
        private int menuItemId = 0;
        public int MenuItemId
        {
            get { return menuItemId; }
            set
            {
                menuItemId = value;
                FireProperyChanged("MenuItemId");
            }
        }

        /// <summary>
        /// Plain storage with no change notification, the same as VS below.
        /// </summary>
        private string vN = string.Empty;
        public string VN
        {
            get { return vN; }
            set { vN = value; }
        }

        private string vS = string.Empty;
        public string VS
        {
            get { return vS; }
            set { vS = value; }
        }

        /// <summary>
        /// This and the next two fields notify on change, like the quantity fields.
        /// </summary>
        private string sizeSet = string.Empty;
        public string SizeSet
        {
            get { return sizeSet; }
            set
            {
                sizeSet = value;
                FireProperyChanged("SizeSet");
            }
        }

        private string color = string.Empty;
        public string Color
        {
            get { return color; }
            set
            {
                color = value;
                FireProperyChanged("Color");
            }
        }

        private string storageBin = string.Empty;
        public string StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FireProperyChanged("StorageBin");
            }
        }

        /// <summary>
        /// An auto-property with no backing field and no notification. It starts at the default
        /// value of zero.
        /// </summary>
        public Int32 RNo { get; set; }
        private string product = string.Empty;
        public string Product
        {
            get { return product; }
            set
            {
                product = value;
                FireProperyChanged("Product");
            }
        }
        /// <summary>
        /// From Date through Location, the setters are silent. BaseUnit and VoucherType below
        /// follow the same pattern, while RefBillNo between them notifies.
        /// </summary>
        private string date = string.Empty;
        public string Date
        {
            get { return date; }
            set { date = value; }
        }
        private string voucherNo = string.Empty;
        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }
        private string branch = string.Empty;
        public string Branch
        {
            get { return branch; }
            set { branch = value; }
        }
        private string branchZone = string.Empty;
        public string BranchZone
        {
            get { return branchZone; }
            set { branchZone = value; }
        }
        private string location = string.Empty;
        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        private string baseUnit = string.Empty;
        public string BaseUnit
        {
            get { return baseUnit; }
            set { baseUnit = value; }
        }
        /// <summary>
        /// Notifies like RefBillDate, although most of the surrounding voucher fields do not.
        /// </summary>
        private string refBillNo = string.Empty;
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FireProperyChanged("RefBillNo");
            }
        }
        private string voucherType = string.Empty;
        public string VoucherType
        {
            get { return voucherType; }
            set { voucherType = value; }
        }
        /// <summary>
        /// The pack-count and value fields from here to BalanceNoofPacks all raise PropertyChanged.
        /// Like BalanceQty, BalanceNoofPacks is not computed from the received or issued figures.
        /// </summary>
        private decimal rejectedNoofPacks = 0;
        public decimal RejectedNoofPacks
        {
            get { return rejectedNoofPacks; }
            set
            {
                rejectedNoofPacks = value;
                FireProperyChanged("RejectedNoofPacks");
            }
        }
        private decimal receivedNoofPacks = 0;
        public decimal ReceivedNoofPacks
        {
            get { return receivedNoofPacks; }
            set
            {
                receivedNoofPacks = value;
                FireProperyChanged("ReceivedNoofPacks");
            }
        }
        /// <summary>
        /// ReceivedValue and IssuedValue are stored as given. Nothing in this class multiplies a
        /// quantity by a rate to produce them.
        /// </summary>
        private decimal receivedValue = 0;
        public decimal ReceivedValue
        {
            get { return receivedValue; }
            set
            {
                receivedValue = value;
                FireProperyChanged("ReceivedValue");
            }
        }  
        private decimal issuedNoofPacks = 0;
        public decimal IssuedNoofPacks
        {
            get { return issuedNoofPacks; }
            set
            {
                issuedNoofPacks = value;
                FireProperyChanged("IssuedNoofPacks");
            }
        }
        private decimal issuedValue = 0;
        public decimal IssuedValue
        {
            get { return issuedValue; }
            set
            {
                issuedValue = value;
                FireProperyChanged("IssuedValue");
            }
        }
        private decimal balanceNoofPacks = 0;
        public decimal BalanceNoofPacks
        {
            get { return balanceNoofPacks; }
            set
            {
                balanceNoofPacks = value;
                FireProperyChanged("BalanceNoofPacks");
            }
        }
        /// <summary>
        /// Formula1 through Formula3 are text that is stored and announced as assigned. Nothing in
        /// this class evaluates them.
        /// </summary>
        private string formula1 = string.Empty;
        public string Formula1
        {
            get { return formula1; }
            set
            {
                formula1 = value;
                FireProperyChanged("Formula1");
            }
        }
        private string formula2 = string.Empty;
        public string Formula2
        {
            get { return formula2; }
            set
            {
                formula2 = value;
                FireProperyChanged("Formula2");
            }
        }
        private string formula3 = string.Empty;
        public string Formula3
        {
            get { return formula3; }
            set
            {
                formula3 = value;
                FireProperyChanged("Formula3");
            }
        }
        private string rma = string.Empty;
    }
}
