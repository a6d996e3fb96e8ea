/*
 * Carries one row of day-end audit data together with the date range and menu item used to select
 * it, for data binding. The quantity, formula, date range, MenuItemId and TransId properties
 * announce changes through FireProperyChanged; the descriptive text properties, PendingId,
 * ProductId and RNo only store values, so a bound view shows later changes to those only when it
 * re-reads the object. Only the two date-string getters derive a value from another property, and
 * no setter validates or adjusts its input.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class DayEndAuditData : INotifyPropertyChanged
    {
        /// <summary>
        /// Both dates default to the clock time at construction, time of day included, and nothing
        /// here keeps FromDate at or before ToDate.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// Zero until assigned; the class gives zero no special meaning.
        /// </summary>
        private int menuItemId = 0;

        /// <summary>
        /// Row fields follow: every string starts empty and every number at zero, so a row created
        /// without data still binds without nulls.
        /// </summary>
        private long transId = 0;
        private string date = string.Empty;
        private string time = string.Empty;
        private string voucherNo = string.Empty;
        private string vS = string.Empty;
        private string vN = string.Empty;
        private string branch = string.Empty;
        private string branchZone = string.Empty;
        private string location = string.Empty;
        private string storageBin = string.Empty;
        private string voucherType = string.Empty;
        private string executive = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string broker = string.Empty;
        private string wayBill = string.Empty;
        private string remarks = string.Empty;

        private long pendingId = 0;
        private long productId = 0;
        private string product = string.Empty;
        private string productGroup = string.Empty;
        private string productCode = string.Empty;
        private string productDescription = string.Empty;
        private string baseUnit = string.Empty;
        /// <summary>
        /// The five quantity fields are stored separately; no setter recomputes BalanceQty or
        /// DiffQty from the others, so whatever fills the row must supply consistent values.
        /// </summary>
        private decimal receivedQty = 0;
        private decimal issuedQty = 0;
        private decimal balanceQty = 0;
        private decimal phyQty = 0;
        private decimal diffQty = 0;
        private string narration = string.Empty;
        private string narration1 = string.Empty;

        /// <summary>
        /// Formula texts are held as plain strings; nothing in this class evaluates them.
        /// </summary>
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;

        private string userName = string.Empty;
        private string productHSN = string.Empty;

        /// <summary>
        /// ProductHSN and UserName are plain stored values with no change notification.
        /// </summary>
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
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Private helper for the notifying setters; it raises nothing when no handler is attached
        /// or the name is empty.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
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
        /// Formats with a fixed pattern of four-digit year, two-digit month and two-digit day
        /// joined by hyphens, dropping the time. Setting FromDate raises only FromDate, so a
        /// binding to this string is not told to refresh.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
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
        /// <summary>
        /// Same pattern and refresh behaviour as FromDateAsyyyyMMdd, applied to ToDate.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }
        /// <summary>
        /// Announces changes, unlike most of the row's text properties.
        /// </summary>
        public int MenuItemId
        {
            get
            {
                return menuItemId;
            }
            set
            {
                menuItemId = value;
                FireProperyChanged("MenuItemId");
            }
        }

        /// <summary>
        /// Announces changes, while PendingId and ProductId below do not.
        /// </summary>
        public long TransId
        {
            get
            {
                return transId;
            }
            set
            {
                transId = value;
                FireProperyChanged("TransId");
            }
        }
        /// <summary>
        /// Date and Time are kept as text exactly as assigned; they are separate from the FromDate
        /// and ToDate range and are not parsed or checked.
        /// </summary>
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
        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }
        public string VoucherNo
        {
            get
            {
                return voucherNo;
            }
            set
            {
                voucherNo = value;
            }
        }
        public string VS
        {
            get
            {
                return vS;
            }
            set
            {
                vS = value;
            }
        }
        public string VN
        {
            get
            {
                return vN;
            }
            set
            {
                vN = value;
            }
        }
        /// <summary>
        /// Branch through Remarks are plain stored strings with no change event.
        /// </summary>
        public string Branch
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
        public string BranchZone
        {
            get
            {
                return branchZone;
            }
            set
            {
                branchZone = value;
            }
        }
        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }
        public string StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
            }
        }
        public string VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
            }
        }
        public string Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
            }
        }
        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
            }
        }
        public string RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
            }
        }
        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
            }
        }
        public string WayBill
        {
            get
            {
                return wayBill;
            }
            set
            {
                wayBill = value;
            }
        }
        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }
        /// <summary>
        /// An auto-property with no change event; it starts at zero.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// PendingId and ProductId are plain stored numbers with no change event.
        /// </summary>
        public long PendingId
        {
            get
            {
                return pendingId;
            }
            set
            {
                pendingId = value;
            }
        }
        public long ProductId
        {
            get
            {
                return productId;
            }
            set
            {
                productId = value;
            }
        }
        /// <summary>
        /// Product through BaseUnit are plain descriptive strings with no change event.
        /// </summary>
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
        public string ProductGroup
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
        public string ProductCode
        {
            get
            {
                return productCode;
            }
            set
            {
                productCode = value;
            }
        }
        public string ProductDescription
        {
            get
            {
                return productDescription;
            }
            set
            {
                productDescription = value;
            }
        }
        public string BaseUnit
        {
            get
            {
                return baseUnit;
            }
            set
            {
                baseUnit = value;
            }
        }
        /// <summary>
        /// Each quantity setter raises only its own name; for example, setting PhyQty to 8 while
        /// BalanceQty is 10 leaves DiffQty unchanged until it is set as well.
        /// </summary>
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
        public decimal BalanceQty
        {
            get
            {
                return balanceQty;
            }
            set
            {
                balanceQty = value;
                FireProperyChanged("BalanceQty");
            }
        }
        public decimal PhyQty
        {
            get
            {
                return phyQty;
            }
            set
            {
                phyQty = value;
                FireProperyChanged("PhyQty");
            }
        }
        /// <summary>
        /// Holds whatever the caller assigns; no difference is calculated here.
        /// </summary>
        public decimal DiffQty
        {
            get
            {
                return diffQty;
            }
            set
            {
                diffQty = value;
                FireProperyChanged("DiffQty");
            }
        }
        /// <summary>
        /// Narration and Narration1 are stored without change events, unlike the Formula properties
        /// below.
        /// </summary>
        public string Narration
        {
            get
            {
                return narration;
            }
            set
            {
                narration = value;
            }
        }
        public string Narration1
        {
            get
            {
                return narration1;
            }
            set
            {
                narration1 = value;
            }
        }

        /// <summary>
        /// Formula1 to Formula3 each raise their own change event, so a bound view updates as they
        /// are edited.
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
                FireProperyChanged("Formula1");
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
                FireProperyChanged("Formula2");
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
                FireProperyChanged("Formula3");
            }
        }
    }
}
