/*
 * Holds one row of a pending-quantity report: a from/to date range, voucher, party, product and
 * transport details, and quantities kept both as decimals and as separately supplied strings.
 * Every member is a plain stored value with no validation and no computed link between fields,
 * apart from the two read-only getters that format the date range as yyyy-MM-dd text. Some setters
 * also raise PropertyChanged through the private FireProperyChanged helper, and the rest store
 * silently. A bound view therefore refreshes only for the notifying subset: the date range,
 * RaisedQty, PendingQty, Qty, the party contact and code fields, the billing totals and the
 * Formula1 to Formula5 strings.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// A data holder that implements INotifyPropertyChanged. Change notification is opt-in per
    /// property, so adding a new property does not make it observable unless its setter calls
    /// FireProperyChanged with the exact property name.
    /// </summary>
    public class DynamicPendingsReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// An empty constructor. All starting state comes from the field initializers below, so a
        /// new instance has empty strings, zero numbers and both dates set to the local time at
        /// creation.
        /// </summary>
        public DynamicPendingsReportData()
        {
        }

        #region Report Specific

        /// <summary>
        /// Each initializer calls DateTime.Now separately, so fromDate and toDate can differ by a
        /// few ticks. Both carry the time of day, not midnight, until a caller sets them.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        private DateTime toDate = DateTime.Now;

        /// <summary>
        /// String fields start as string.Empty rather than null, so a freshly built row can be
        /// concatenated or bound without null checks. The setters accept null, though, so a caller
        /// can still store one.
        /// </summary>
        private string date = string.Empty;
        private string dueDate = string.Empty;
        private string voucherNo = string.Empty;
        private string branch = string.Empty;
        private string account = string.Empty;
        private string party = string.Empty;
        private string voucherType = string.Empty;
        private string priceList = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillDate = string.Empty;
        private string remarks = string.Empty;
        /// <summary>
        /// An int counter that starts at zero. The class never increments or assigns it, so any
        /// numbering has to be set by the code that fills the row.
        /// </summary>
        private int rNo = 0;
        private string product = string.Empty;
        private string unit = string.Empty;
        /// <summary>
        /// Decimal quantity fields default to zero. Nothing here ties pendingQty to raisedQty or
        /// qty, so a caller that needs one derived from the others must compute it before
        /// assigning.
        /// </summary>
        private decimal cf = 0;
        private decimal raisedQty = 0;
        private decimal pendingQty = 0;
        private string location = string.Empty;
        private string executive = string.Empty;
        private string lineInfo = string.Empty;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
        private string branchZone = string.Empty;
        private string storageBin = string.Empty;
        private string contraAccount = string.Empty;
        private string agent = string.Empty;
        private string transporter = string.Empty;
        private string division = string.Empty;
        private string lRNo = string.Empty;
        private string lRDate = string.Empty;
        private string broker = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string waybill = string.Empty;
        private string costCentre = string.Empty;
        private string narration1 = string.Empty;
        private string vS = string.Empty;
        private string vN = string.Empty;
        /// <summary>
        /// An int defaulting to zero and stored as given; this class does not read it for anything.
        /// </summary>
        private int menuItemId = 0;

        /// <summary>
        /// Party detail fields. Most of their setters raise change notifications, but PartyGST's
        /// setter does not.
        /// </summary>
        private string partyGroup = string.Empty;
        private string partyCode = string.Empty;
        private string partyDescription = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyAddress3 = string.Empty;
        private string partyMobile = string.Empty;
        private string partyEmail = string.Empty;
        private string partyTin = string.Empty;
        private string partyPan = string.Empty;
        private string partyGST = string.Empty;

        private string productCode = string.Empty;
        private string productDescription = string.Empty;
        private string productGroup = string.Empty;

        private string month = string.Empty;
        private string time = string.Empty;

        /// <summary>
        /// The billing totals are independent decimals; this class never adds them up. Setting
        /// AssVal and TotTaxes does not update BillValue.
        /// </summary>
        private decimal billValue = 0;
        private decimal assVal = 0;
        private decimal totTaxes = 0;
        private string transactionStatus = string.Empty;
        private string tin = string.Empty;

        private decimal qty = 0;
        private string userName = string.Empty;

        private string deliveryDate = string.Empty;
        private string brand = string.Empty;
        private string category = string.Empty;
        private string subCategory = string.Empty;
        private string type = string.Empty;
        private string subType = string.Empty;
        private string productHSN = string.Empty;
        /// <summary>
        /// Stored as a long, unlike the int fields, so it can hold identifiers beyond the int
        /// range.
        /// </summary>
        private long productId = 0;

        /// <summary>
        /// A second set of product, unit and quantity fields, kept apart from product, unit, cf and
        /// qty. Their setters do not raise change notifications.
        /// </summary>
        private string rawProduct = string.Empty;
        private string rawUnit = string.Empty;
        private decimal rawCF = 0;
        private decimal rawQty = 0;

        /// <summary>
        /// Preformatted text counterparts of the decimal quantities. They are filled only by their
        /// own setters and are never computed from the decimal fields, so the two can disagree
        /// unless the caller sets both.
        /// </summary>
        private string pendingQtyAsStr = string.Empty;
        private string raisedQtyAsStr = string.Empty;
        private string qtyAsStr = string.Empty;

        private string rawQtyAsStr = string.Empty;
        private string cfAsStr = string.Empty;
        private string rawCFAsStr = string.Empty;

        /// <summary>
        /// Text paired with RawCF. Assigning RawCF leaves this value unchanged, and the reverse is
        /// also true.
        /// </summary>
        public string RawCFAsStr
        {
            set
            {
                this.rawCFAsStr = value;
            }
            get
            {
                return this.rawCFAsStr;
            }
        }

        public string CFAsStr
        {
            set
            {
                this.cfAsStr = value;
            }
            get
            {
                return this.cfAsStr;
            }
        }

        /// <summary>
        /// Text paired with RawQty. It is stored as given, so its rounding and format depend
        /// entirely on the caller.
        /// </summary>
        public string RawQtyAsStr
        {
            set
            {
                this.rawQtyAsStr = value;
            }
            get
            {
                return this.rawQtyAsStr;
            }
        }

        /// <summary>
        /// Text paired with Qty. Qty raises a change notification but this property does not, so a
        /// view bound here will not refresh when only Qty changes.
        /// </summary>
        public string QtyAsStr
        {
            set
            {
                this.qtyAsStr = value;
            }
            get
            {
                return this.qtyAsStr;
            }
        }

        /// <summary>
        /// Text paired with RaisedQty. It holds whatever string is assigned and does not follow
        /// later changes to RaisedQty.
        /// </summary>
        public string RaisedQtyAsStr
        {
            set
            {
                this.raisedQtyAsStr = value;
            }
            get
            {
                return this.raisedQtyAsStr;
            }
        }

        public string PendingQtyAsStr
        {
            set
            {
                this.pendingQtyAsStr = value;
            }
            get
            {
                return this.pendingQtyAsStr;
            }
        }

        /// <summary>
        /// A decimal stored as is, without rounding or sign checks, so negative or fractional
        /// values pass through.
        /// </summary>
        public decimal RawQty
        {
            set
            {
                this.rawQty = value;
            }
            get
            {
                return this.rawQty;
            }
        }

        public string RawUnit
        {
            set
            {
                this.rawUnit = value;
            }
            get
            {
                return this.rawUnit;
            }
        }

        public decimal RawCF
        {
            set
            {
                this.rawCF = value;
            }
            get
            {
                return this.rawCF;
            }
        }

        public string RawProduct
        {
            set
            {
                this.rawProduct = value;
            }
            get
            {
                return this.rawProduct;
            }
        }

        /// <summary>
        /// A plain long store; zero is the unassigned default and nothing here distinguishes it
        /// from a real value.
        /// </summary>
        public long ProductId
        {
            set
            {
                this.productId = value;
            }
            get
            {
                return this.productId;
            }
        }

        public string ProductHSN
        {
            set
            {
                this.productHSN = value;
            }
            get
            {
                return this.productHSN;
            }
        }

        public string SubType
        {
            set
            {
                this.subType = value;
            }
            get
            {
                return this.subType;
            }
        }

        public string Type
        {
            set
            {
                this.type = value;
            }
            get
            {
                return this.type;
            }
        }

        public string SubCategory
        {
            set
            {
                this.subCategory = value;
            }
            get
            {
                return this.subCategory;
            }
        }

        public string Category
        {
            set
            {
                this.category = value;
            }
            get
            {
                return this.category;
            }
        }

        public string Brand
        {
            set
            {
                this.brand = value;
            }
            get
            {
                return this.brand;
            }
        }

        /// <summary>
        /// Kept as a string rather than a DateTime, so no parsing or format check happens. Sorting
        /// this column sorts text, not dates.
        /// </summary>
        public string DeliveryDate
        {
            set
            {
                this.deliveryDate = value;
            }
            get
            {
                return this.deliveryDate;
            }
        }

        public string UserName
        {
            set
            {
                this.userName = value;
            }
            get
            {
                return this.userName;
            }
        }

        /// <summary>
        /// Raises PropertyChanged("Qty") on every assignment, including when the new value equals
        /// the old one, because the setter has no equality check.
        /// </summary>
        public decimal Qty
        {
            set
            {
                this.qty = value;
                this.FireProperyChanged("Qty");
            }
            get
            {
                return this.qty;
            }
        }

        public string Tin
        {
            set
            {
                this.tin = value;
                this.FireProperyChanged("Tin");
            }
            get
            {
                return this.tin;
            }
        }

        public string TransactionStatus
        {
            set
            {
                this.transactionStatus = value;
                this.FireProperyChanged("TransactionStatus");
            }
            get
            {
                return this.transactionStatus;
            }
        }

        public decimal TotTaxes
        {
            set
            {
                this.totTaxes = value;
                this.FireProperyChanged("TotTaxes");
            }
            get
            {
                return this.totTaxes;
            }
        }

        public decimal AssVal
        {
            set
            {
                this.assVal = value;
                this.FireProperyChanged("AssVal");
            }
            get
            {
                return this.assVal;
            }
        }

        /// <summary>
        /// Stores and notifies only. BillValue is not recomputed from AssVal plus TotTaxes, and
        /// setting those two does not raise a notification for BillValue.
        /// </summary>
        public decimal BillValue
        {
            set
            {
                this.billValue = value;
                this.FireProperyChanged("BillValue");
            }
            get
            {
                return this.billValue;
            }
        }

        public string Time
        {
            set
            {
                this.time = value;
            }
            get
            {
                return this.time;
            }
        }

        public string Month
        {
            set
            {
                this.month = value;
            }
            get
            {
                return this.month;
            }
        }

        public string ProductCode
        {
            set
            {
                this.productCode = value;
            }
            get
            {
                return this.productCode;
            }
        }

        public string ProductDescription
        {
            set
            {
                this.productDescription = value;
            }
            get
            {
                return this.productDescription;
            }
        }

        public string ProductGroup
        {
            set
            {
                this.productGroup = value;
            }
            get
            {
                return this.productGroup;
            }
        }

        /// <summary>
        /// Like the other party contact setters, this one raises a notification named after the
        /// property. The string literal must match the property name, or bindings will miss the
        /// update.
        /// </summary>
        public string PartyAddress1
        {
            set
            {
                this.partyAddress1 = value;
                this.FireProperyChanged("PartyAddress1");
            }
            get
            {
                return this.partyAddress1;
            }
        }

        public string PartyAddress2
        {
            set
            {
                this.partyAddress2 = value;
                this.FireProperyChanged("PartyAddress2");
            }
            get
            {
                return this.partyAddress2;
            }
        }

        public string PartyAddress3
        {
            set
            {
                this.partyAddress3 = value;
                this.FireProperyChanged("PartyAddress3");
            }
            get
            {
                return this.partyAddress3;
            }
        }

        public string PartyMobile
        {
            set
            {
                this.partyMobile = value;
                this.FireProperyChanged("PartyMobile");
            }
            get
            {
                return this.partyMobile;
            }
        }

        public string PartyEmail
        {
            set
            {
                this.partyEmail = value;
                this.FireProperyChanged("PartyEmail");
            }
            get
            {
                return this.partyEmail;
            }
        }

        public string PartyTin
        {
            set
            {
                this.partyTin = value;
                this.FireProperyChanged("PartyTin");
            }
            get
            {
                return this.partyTin;
            }
        }

        /// <summary>
        /// Unlike the neighbouring party setters, this one stores the value without calling
        /// FireProperyChanged, so a bound view will not see changes to it until rebound.
        /// </summary>
        public string PartyGST
        {
            set
            {
                this.partyGST = value;
            }
            get
            {
                return this.partyGST;
            }
        }

        public string PartyPan
        {
            set
            {
                this.partyPan = value;
                this.FireProperyChanged("PartyPan");
            }
            get
            {
                return this.partyPan;
            }
        }

        public string PartyGroup
        {
            set
            {
                this.partyGroup = value;
                this.FireProperyChanged("PartyGroup");
            }
            get
            {
                return this.partyGroup;
            }
        }

        public string PartyCode
        {
            set
            {
                this.partyCode = value;
                this.FireProperyChanged("PartyCode");
            }
            get
            {
                return this.partyCode;
            }
        }

        public string PartyDescription
        {
            set
            {
                this.partyDescription = value;
                this.FireProperyChanged("PartyDescription");
            }
            get
            {
                return this.partyDescription;
            }
        }

        /// <summary>
        /// An int store without notification; zero is the default.
        /// </summary>
        public int MenuItemId
        {
            set
            {
                this.menuItemId = value;
            }
            get
            {
                return this.menuItemId;
            }
        }

        /// <summary>
        /// A plain string store with no notification.
        /// </summary>
        public string VN
        {
            set
            {
                this.vN = value;
            }
            get
            {
                return this.vN;
            }
        }

        public string VS
        {
            set
            {
                this.vS = value;
            }
            get
            {
                return this.vS;
            }
        }

        public string Narration1
        {
            set
            {
                this.narration1 = value;
            }
            get
            {
                return this.narration1;
            }
        }

        public string CostCentre
        {
            set
            {
                this.costCentre = value;
            }
            get
            {
                return this.costCentre;
            }
        }

        public string Waybill
        {
            set
            {
                this.waybill = value;
            }
            get
            {
                return this.waybill;
            }
        }

        public string Driver
        {
            set
            {
                this.driver = value;
            }
            get
            {
                return this.driver;
            }
        }

        public string Vehicle
        {
            set
            {
                this.vehicle = value;
            }
            get
            {
                return this.vehicle;
            }
        }

        public string Broker
        {
            set
            {
                this.broker = value;
            }
            get
            {
                return this.broker;
            }
        }

        /// <summary>
        /// A string store; no date parsing or checking takes place.
        /// </summary>
        public string LRDate
        {
            set
            {
                this.lRDate = value;
            }
            get
            {
                return this.lRDate;
            }
        }

        public string LRNo
        {
            set
            {
                this.lRNo = value;
            }
            get
            {
                return this.lRNo;
            }
        }

        public string Division
        {
            set
            {
                this.division = value;
            }
            get
            {
                return this.division;
            }
        }

        public string Transporter
        {
            set
            {
                this.transporter = value;
            }
            get
            {
                return this.transporter;
            }
        }

        public string Agent
        {
            set
            {
                this.agent = value;
            }
            get
            {
                return this.agent;
            }
        }

        public string ContraAccount
        {
            set
            {
                this.contraAccount = value;
            }
            get
            {
                return this.contraAccount;
            }
        }

        public string StorageBin
        {
            set
            {
                this.storageBin = value;
            }
            get
            {
                return this.storageBin;
            }
        }

        /// <summary>
        /// Raises "FromDate" only. The derived FromDateAsyyyyMMdd getter is not announced, so a
        /// binding to it will not refresh when this date changes.
        /// </summary>
        public DateTime FromDate
        {
            set
            {
                this.fromDate = value;
                this.FireProperyChanged("FromDate");
            }
            get
            {
                return this.fromDate;
            }
        }

        /// <summary>
        /// Formats the full stored DateTime with a four-digit year and two-digit month and day,
        /// dropping the time part. The result sorts correctly as plain text and can be passed on as
        /// a date-only string.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get
            {
                return this.FromDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// The end of the range. The setter does not compare it with FromDate, so an end date
        /// earlier than the start is stored as given.
        /// </summary>
        public DateTime ToDate
        {
            set
            {
                this.toDate = value;
                this.FireProperyChanged("ToDate");
            }
            get
            {
                return this.toDate;
            }
        }

        /// <summary>
        /// The date-only text form of ToDate. Because the time of day is dropped, two different
        /// ToDate values on the same day give the same string.
        /// </summary>
        public string ToDateAsyyyyMMdd
        {
            get
            {
                return this.ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// A string store; it is separate from FromDate and ToDate and is never derived from them.
        /// </summary>
        public string Date
        {
            set
            {
                this.date = value;
            }
            get
            {
                return this.date;
            }
        }

        public string DueDate
        {
            set
            {
                this.dueDate = value;
            }
            get
            {
                return this.dueDate;
            }
        }

        public string VoucherNo
        {
            set
            {
                this.voucherNo = value;
            }
            get
            {
                return this.voucherNo;
            }
        }

        public string Branch
        {
            set
            {
                this.branch = value;
            }
            get
            {
                return this.branch;
            }
        }

        public string BranchZone
        {
            set
            {
                this.branchZone = value;
            }
            get
            {
                return this.branchZone;
            }
        }

        public string Account
        {
            set
            {
                this.account = value;
            }
            get
            {
                return this.account;
            }
        }

        public string Party
        {
            set
            {
                this.party = value;
            }
            get
            {
                return this.party;
            }
        }

        public string VoucherType
        {
            set
            {
                this.voucherType = value;
            }
            get
            {
                return this.voucherType;
            }
        }

        public string PriceList
        {
            set
            {
                this.priceList = value;
            }
            get
            {
                return this.priceList;
            }
        }

        public string RefBillNo
        {
            set
            {
                this.refBillNo = value;
            }
            get
            {
                return this.refBillNo;
            }
        }

        public string RefBillDate
        {
            set
            {
                this.refBillDate = value;
            }
            get
            {
                return this.refBillDate;
            }
        }

        public string Remarks
        {
            set
            {
                this.remarks = value;
            }
            get
            {
                return this.remarks;
            }
        }

        /// <summary>
        /// An int store with no notification and no automatic numbering.
        /// </summary>
        public int RNo
        {
            set
            {
                this.rNo = value;
            }
            get
            {
                return this.rNo;
            }
        }

        public string Product
        {
            set
            {
                this.product = value;
            }
            get
            {
                return this.product;
            }
        }

        public string Unit
        {
            set
            {
                this.unit = value;
            }
            get
            {
                return this.unit;
            }
        }

        /// <summary>
        /// A decimal store with no notification. It is independent of RawCF and of CFAsStr.
        /// </summary>
        public decimal CF
        {
            set
            {
                this.cf = value;
            }
            get
            {
                return this.cf;
            }
        }

        /// <summary>
        /// Notifies "RaisedQty". PendingQty is not adjusted when this changes, so the caller must
        /// keep the two consistent.
        /// </summary>
        public decimal RaisedQty
        {
            set
            {
                this.raisedQty = value;
                this.FireProperyChanged("RaisedQty");
            }
            get
            {
                return this.raisedQty;
            }
        }

        /// <summary>
        /// Notifies "PendingQty" only. PendingQtyAsStr and RaisedQty are left as they were.
        /// </summary>
        public decimal PendingQty
        {
            set
            {
                this.pendingQty = value;
                this.FireProperyChanged("PendingQty");
            }
            get
            {
                return this.pendingQty;
            }
        }

        public string Location
        {
            set
            {
                this.location = value;
            }
            get
            {
                return this.location;
            }
        }

        public string Executive
        {
            set
            {
                this.executive = value;
            }
            get
            {
                return this.executive;
            }
        }

        public string LineInfo
        {
            set
            {
                this.lineInfo = value;
            }
            get
            {
                return this.lineInfo;
            }
        }

        /// <summary>
        /// The five Formula setters each notify under their own name. They hold plain strings, and
        /// nothing in this class evaluates them.
        /// </summary>
        public string Formula1
        {
            set
            {
                this.formula1 = value;
                this.FireProperyChanged("Formula1");
            }
            get
            {
                return this.formula1;
            }
        }

        public string Formula2
        {
            set
            {
                this.formula2 = value;
                this.FireProperyChanged("Formula2");
            }
            get
            {
                return this.formula2;
            }
        }

        public string Formula3
        {
            set
            {
                this.formula3 = value;
                this.FireProperyChanged("Formula3");
            }
            get
            {
                return this.formula3;
            }
        }

        public string Formula4
        {
            set
            {
                this.formula4 = value;
                this.FireProperyChanged("Formula4");
            }
            get
            {
                return this.formula4;
            }
        }

        public string Formula5
        {
            set
            {
                this.formula5 = value;
                this.FireProperyChanged("Formula5");
            }
            get
            {
                return this.formula5;
            }
        }

        #endregion Report Specific

        /// <summary>
        /// This is null until a subscriber attaches. FireProperyChanged tests it before invoking so
        /// that rows built without a bound view do not throw.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The shared notification path for all notifying setters. The name is passed as a literal
        /// string, so renaming a property requires updating its literal too.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            // With no subscribers, the call does nothing and the setter has still stored its
            // value.
            if (this.PropertyChanged != null)
            {
                // A null or empty name is dropped instead of raised. This helper therefore never
                // sends the empty-name form that listeners treat as "all properties changed".
                if (!string.IsNullOrEmpty(propertyName))
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
