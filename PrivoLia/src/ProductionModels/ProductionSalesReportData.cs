/*
 * Holds one row of a production, sales, costing or value-analysis report as settable properties,
 * each backed by a private field whose initializer supplies its starting value: an empty string,
 * zero, a new CommonMstData or an empty list. Nothing here derives one figure from another.
 * Totals, averages, "InCC" amounts and value columns are stored exactly as the caller sets them,
 * and the only computed members are two read-only properties that format FromDate and ToDate as
 * text. Most setters store the value and then call FireProperyChanged with the property's own
 * name, which raises PropertyChanged for listeners such as data bindings. Many text and rate
 * setters store silently instead. While at least one handler is attached, FireProperyChanged also
 * replaces any null among four CommonMstData properties, so that repair only happens on an
 * instance someone is listening to.
 */
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
    public class ProductionSalesReportData : INotifyPropertyChanged
    {
        #region Local Variables
        //Common Data
        private String date = String.Empty;
        /// <summary>
        /// Taken from the local clock when the object is built, so it carries a time of day.
        /// FromDateAsyyyyMMdd drops that time, but code that compares FromDate directly still sees
        /// it.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        /// <summary>
        /// Read from the clock separately, just after fromDate, so the two defaults need not be
        /// equal and can differ by a few ticks. A fresh object therefore starts with both ends of
        /// its range on the current local day.
        /// </summary>
        private DateTime toDate = DateTime.Now;
        /// <summary>
        /// These header strings start empty rather than null, so they can be read or concatenated
        /// at once. Their setters store whatever is given, null included, without checking, and
        /// none of them raises a change notification.
        /// </summary>
        private String branch = String.Empty;
        private String voucherNo = String.Empty;
        private String branchZone = String.Empty;
        private String account = String.Empty;
        private String executive = String.Empty;
        private String remarks = String.Empty;

        //Item Table Data
        private String product = String.Empty;
        /// <summary>
        /// Item text fields follow the same rule as the header strings: empty until set, stored as
        /// given, and silent when changed through their properties.
        /// </summary>
        private String storageBin = String.Empty;
        /// <summary>
        /// Quantities and prices start at zero and stay independent of each other. Setting Qty 10
        /// and Rate 2.5 leaves Gross at 0, not 25, until the caller sets Gross itself.
        /// </summary>
        private Decimal qty = 0;
        private Decimal rate = 0;
        private Decimal gross = 0;
        /// <summary>
        /// Each rate field here pairs with an amount field (discRate with disc, vATRate with vAT,
        /// eDMRate with eDM, and so on through cSTRate with cST). Nothing links a pair. In every
        /// such pair the rate's setter is silent while the amount's setter notifies.
        /// </summary>
        private Decimal discRate = 0;
        private Decimal disc = 0;
        private Decimal vATRate = 0;
        private Decimal vAT = 0;
        private Decimal net = 0;
        /// <summary>
        /// Free text with a silent setter; nothing in this class parses it.
        /// </summary>
        private String lineInfo = String.Empty;
        private Decimal eDMRate = 0;
        private Decimal eDM = 0;
        private Decimal addlDiscRate = 0;
        private Decimal addlDisc = 0;
        /// <summary>
        /// totalDisc, totalExcise and totalTaxes are stored totals, not sums. Changing disc or
        /// addlDisc leaves totalDisc as it was, so code that edits a part must set the matching
        /// total again itself.
        /// </summary>
        private Decimal totalDisc = 0;
        private Decimal gMD = 0;
        private Decimal assVal = 0;       
        private Decimal customsDutyRate = 0;
        private Decimal customsDuty = 0;
        private Decimal aVForED = 0;
        private Decimal bEDRate = 0;
        private Decimal bED = 0;
        private Decimal edCessRate = 0;
        private Decimal edCess = 0;
        private Decimal sHEdCessRate = 0;
        private Decimal sHEdCess = 0;
        private Decimal addlDutyRate = 0;
        private Decimal addlDuty = 0;
        private Decimal totalExcise = 0;
        private Decimal cSTRate = 0;
        private Decimal cST = 0;
        private Decimal totalTaxes = 0;
        /// <summary>
        /// dueDate, refBillDate and lRDate are strings, unlike fromDate and toDate, so no date
        /// format or range is enforced on them and an empty string is their starting value.
        /// </summary>
        private String dueDate = String.Empty;
        private String taxClass = String.Empty;
        private String priceList = String.Empty;
        private String voucherType = String.Empty;
        private String refBillNo = String.Empty;
        private String refBillDate = String.Empty;
        private String color = String.Empty;
        private String size = String.Empty;
        private String unit = String.Empty;
        /// <summary>
        /// cF and qtyInBase are separate values: setting CF does not rescale QtyInBase. Of the two
        /// setters, only QtyInBase's notifies.
        /// </summary>
        private Decimal cF = 0;
        private Decimal qtyInBase = 0;
        /// <summary>
        /// Starts at 0; the MRP setter stores without raising a notification.
        /// </summary>
        private Decimal mRP = 0;
        /// <summary>
        /// The transport and party text fields in this block all start empty, and each of their
        /// setters stores silently.
        /// </summary>
        private String broker = String.Empty;
        private String waybill = String.Empty;
        private String vehicle = String.Empty;
        private String driver = String.Empty;
        private String agent = String.Empty;
        private String transporter = String.Empty;
        private String currency = String.Empty;
        private String exchangeRateType = String.Empty;
        /// <summary>
        /// Starts at 0, and nothing in this class multiplies or divides by it. The "InCC" figures
        /// are set on their own, so any conversion is done by the caller, which must handle the
        /// zero default before dividing by it.
        /// </summary>
        private Decimal exchangeRate = 0;
        private String contraAccount = String.Empty;
        private String location = String.Empty;
        /// <summary>
        /// raisedQty and pendingQty are stored separately, and nothing keeps pendingQty in step
        /// with raisedQty or qty.
        /// </summary>
        private Decimal raisedQty = 0;
        private Decimal pendingQty = 0;
        private String division = String.Empty;
        private String lRNo = String.Empty;
        private String lRDate = String.Empty;
        /// <summary>
        /// Spelled as shown. Its property Reasion uses the same spelling, and callers and bindings
        /// must use that exact name.
        /// </summary>
        private String reasion = String.Empty;
        private String type = String.Empty;
        /// <summary>
        /// freeQty is not added into qty or qtyInBase anywhere in this class.
        /// </summary>
        private Decimal freeQty = 0;
        /// <summary>
        /// Party text. Its setter is silent, like most text properties here.
        /// </summary>
        private String party = String.Empty;

        //Income & Expense Ledger
        private Decimal grossInCC = 0;
        /// <summary>
        /// The "InCC" amounts sit beside gross, disc, VAT, net and the duty, cess and tax amounts,
        /// but they are separate fields, each exposed by a notifying property. Setting Gross leaves
        /// GrossInCC at its own value.
        /// </summary>
        private Decimal discInCC = 0;
        private Decimal vATInCC = 0;
        private Decimal netInCC = 0;
        private Decimal addlDiscInCC = 0;
        private Decimal edCessInCC = 0;
        private Decimal shEDCessInCC = 0;
        private Decimal totalDiscInCC = 0;
        private Decimal edmInCC = 0;
        /// <summary>
        /// Backing field of the CustomsDutyInCC property despite the different spelling, so a
        /// search for the property name will not find this field.
        /// </summary>
        private Decimal customDutyInCC = 0;
        private Decimal bedInCC = 0;
        private Decimal addlDutyInCC = 0;
        private Decimal cstInCC = 0;
        private Decimal totalTaxesInCC = 0;
        private Decimal totalExciseInCC = 0;
        /// <summary>
        /// transType, orderType and route are strings with silent setters, whereas the formula1 to
        /// formula3 setters below do notify.
        /// </summary>
        private String transType = string.Empty;
        private String orderType = string.Empty;
        private String route = string.Empty;
        /// <summary>
        /// The formula strings are held as text only; nothing in this class evaluates or checks
        /// them.
        /// </summary>
        private String formula1 = string.Empty;
        private String formula2 = string.Empty;
        private String formula3 = string.Empty;

        /// <summary>
        /// serviceTax is not folded into totalTaxes by this class; the two are set independently.
        /// </summary>
        private decimal serviceTax = 0;
        private decimal serviceTaxInCC = 0;

        //Consolidate Costing
        private decimal tcCharges = 0;
        /// <summary>
        /// Cost-sheet figures are stored as given. Total keeps whatever was last assigned even
        /// after TCCharges, Landed or Credits change.
        /// </summary>
        private decimal total = 0;
        private decimal landed = 0;
        private decimal credits = 0;
        /// <summary>
        /// Starts at 0 and is exposed through NoMV, whose setter notifies.
        /// </summary>
        private decimal noMV = 0;
        private decimal costPerKg = 0;

        //Value Analysis
        private decimal openQty = 0;
        /// <summary>
        /// Each value-analysis group is a qty, rate and value triple (open, pur, tot, sal, salFG,
        /// salScrap, cloBal), and no setter derives one member from the others. After OpenQty 100
        /// and OpenRate 3, OpenValue is still 0 until the caller sets it to 300.
        /// </summary>
        private decimal openRate = 0;
        private decimal openValue = 0;
        private decimal purQty = 0;
        private decimal purRate = 0;
        private decimal purValue = 0;
        private decimal totQty = 0;
        private decimal totRate = 0;
        private decimal totValue = 0;
        private decimal salQty = 0;
        private decimal salRate = 0;
        private decimal salValue = 0;
        private decimal salQtyFG = 0;
        private decimal salRateFG = 0;
        private decimal salValueFG = 0;
        private decimal salQtyScrap = 0;
        private decimal salRateScrap = 0;
        private decimal salValueScrap = 0;
        private decimal cloBalQty = 0;
        private decimal cloBalRate = 0;
        private decimal cloBalValue = 0;
        /// <summary>
        /// siProduct has a silent setter while salProductId beside it notifies. The class does not
        /// look one up from the other.
        /// </summary>
        private string siProduct = string.Empty;
        private Int64 salProductId = 0;
        /// <summary>
        /// Each instance gets its own CommonMstData object here, so changing one row's object does
        /// not touch another row's. While a PropertyChanged handler is attached, FireProperyChanged
        /// swaps in a fresh object when this member, or any of the three that follow it in its
        /// chain, is found null.
        /// </summary>
        private CommonMstData priceListList = new CommonMstData();
        /// <summary>
        /// Second in FireProperyChanged's null-repair chain, after priceListList, so it is repaired
        /// only once priceListList is non-null.
        /// </summary>
        private CommonMstData pmPriceListList = new CommonMstData();

        //Product Production Sales Group
        private String productGroup = String.Empty;
        /// <summary>
        /// Starts at 0 and notifies through Weight. This class does not use it to compute costPerKg
        /// or any other figure.
        /// </summary>
        private Decimal weight = 0;

        /// <summary>
        /// rawMaterial text and rawMaterialId are independent; setting one does not fill in the
        /// other.
        /// </summary>
        private String rawMaterial = String.Empty;
        private Decimal rmCost = 0;
        private Decimal rmQty = 0;
        /// <summary>
        /// An int rather than a bool, so the IsMasterBatch setter stores any integer without
        /// restricting it to 0 or 1.
        /// </summary>
        private int isMasterBatch = 0;
        /// <summary>
        /// Plain int with no range check; the RMType setter stores any value and notifies.
        /// </summary>
        private int rmType = 0;
        private String rmGroup = String.Empty;

        /// <summary>
        /// Third in FireProperyChanged's null-repair chain, checked only after priceListList and
        /// pmPriceListList are non-null.
        /// </summary>
        private CommonMstData taxClassList = new CommonMstData();

        private Int64 rawMaterialId = 0;
        /// <summary>
        /// Text with a silent setter; no format is checked.
        /// </summary>
        private String mobileNo = String.Empty;

        /// <summary>
        /// Backing field of the property named Value, whose setter raises "Value", not "values".
        /// </summary>
        private decimal values = 0;
        /// <summary>
        /// mbPercentage and mbCost are stored independently. Setting MBPercentage does not
        /// recalculate MBCost from TotCost or from any other field.
        /// </summary>
        private decimal mbPercentage = 0;
        private decimal mbCost = 0;
        private decimal totCost = 0;

        /// <summary>
        /// The three pvDisc amounts notify through their properties. The pV reference strings below
        /// them (PVNo, PVDate, PRefBillNo, PRefBillDate) are stored silently.
        /// </summary>
        private decimal pvDiscValue = 0;
        private decimal pvDiscRate = 0;
        private decimal pvDiscQty = 0;
        private String pVNo = string.Empty;
        private String pVDate = string.Empty;
        private String pRefBillNo = string.Empty;
        private String pRefBillDate = string.Empty;

        /// <summary>
        /// Stored beside tcCharges; nothing here nets one against the other or folds either into
        /// total.
        /// </summary>
        private decimal tcDeductions = 0;

        /// <summary>
        /// Each instance starts with its own empty list. The setter replaces the reference without
        /// notification, and adding items raises no event either, because List&lt;String&gt; does
        /// not report collection changes.
        /// </summary>
        private List<String> rateSalesList = new List<string>();
        /// <summary>
        /// Same rules as rateSalesList. A null assigned through the property is kept, so readers
        /// must expect null after such an assignment.
        /// </summary>
        private List<String> rateSalesListFG = new List<string>();
        /// <summary>
        /// Same rules as the two lists above; the three lists are never merged or compared here.
        /// </summary>
        private List<String> rateSalesListScrap = new List<string>();

        /// <summary>
        /// Last in FireProperyChanged's null-repair chain, so it is replaced only after the three
        /// earlier CommonMstData members are non-null.
        /// </summary>
        private CommonMstData productsGroup = new CommonMstData();
        /// <summary>
        /// mfg, inSideRate, outSideRate, diffRate and basicPrice are stored values. InSideRate 12
        /// with OutSideRate 10 leaves DiffRate at 0 until the caller sets it.
        /// </summary>
        private Decimal mfg = 0;
        private Decimal inSideRate = 0;
        private Decimal outSideRate = 0;
        private Decimal diffRate = 0;
        private Decimal basicPrice = 0;
        /// <summary>
        /// The eight numbered quantities feed no sum here. RM1Qty 4 and RM2Qty 6 do not make
        /// RMTotalQty 10; it stays at whatever was last set.
        /// </summary>
        private Decimal rm1Qty = 0;
        private Decimal rm2Qty = 0;
        private Decimal rm3Qty = 0;
        private Decimal rm4Qty = 0;
        private Decimal rm5Qty = 0;
        private Decimal rm6Qty = 0;
        private Decimal rm7Qty = 0;
        private Decimal rm8Qty = 0;
        private Decimal rmTotalQty = 0;

        /// <summary>
        /// Costs work the same way: rmTotalCost and rmAVGCost are stored, not computed. No division
        /// by rmTotalQty happens, so a zero total quantity causes no error in this class.
        /// </summary>
        private Decimal rm1Cost = 0;
        private Decimal rm2Cost = 0;
        private Decimal rm3Cost = 0;
        private Decimal rm4Cost = 0;
        private Decimal rm5Cost = 0;
        private Decimal rm6Cost = 0;
        private Decimal rm7Cost = 0;
        private Decimal rm8Cost = 0;
        private Decimal rmTotalCost = 0;
        private Decimal rmAVGCost = 0;

        /// <summary>
        /// PMTotalCost is likewise not the sum of PM1Cost through PM8Cost; each is set on its own.
        /// </summary>
        private Decimal pm1Cost = 0;
        private Decimal pm2Cost = 0;
        private Decimal pm3Cost = 0;
        private Decimal pm4Cost = 0;
        private Decimal pm5Cost = 0;
        private Decimal pm6Cost = 0;
        private Decimal pm7Cost = 0;
        private Decimal pm8Cost = 0;
        private Decimal pmTotalCost = 0;

        /// <summary>
        /// component is one of the few text fields whose property setter notifies. The five gb
        /// costs beside it are independent decimals starting at 0.
        /// </summary>
        private string component = string.Empty;
        private Decimal gb1Cost = 0;
        private Decimal gb2Cost = 0;
        private Decimal gb3Cost = 0;
        private Decimal gb4Cost = 0;
        private Decimal gb5Cost = 0;

        /// <summary>
        /// The act fields match rm1Cost to rm8Cost, pm1Cost to pm8Cost and mbCost by number, but
        /// each pair is separate. Setting RM3Cost leaves ACTRM3Cost unchanged.
        /// </summary>
        private Decimal actRM1Cost = 0;
        private Decimal actRM2Cost = 0;
        private Decimal actRM3Cost = 0;
        private Decimal actRM4Cost = 0;
        private Decimal actRM5Cost = 0;
        private Decimal actRM6Cost = 0;
        private Decimal actRM7Cost = 0;
        private Decimal actRM8Cost = 0;

        /// <summary>
        /// Same independence for the pm pairs: ACTPM5Cost never follows PM5Cost automatically.
        /// </summary>
        private Decimal actPM1Cost = 0;
        private Decimal actPM2Cost = 0;
        private Decimal actPM3Cost = 0;
        private Decimal actPM4Cost = 0;
        private Decimal actPM5Cost = 0;
        private Decimal actPM6Cost = 0;
        private Decimal actPM7Cost = 0;
        private Decimal actPM8Cost = 0;
        /// <summary>
        /// Counterpart of mbCost, kept separately and notified as "ACTMBCost".
        /// </summary>
        private Decimal actMBCost = 0;
        /// <summary>
        /// Spelled as shown. It starts false, and nothing in this class reads it or changes
        /// behaviour because of it.
        /// </summary>
        private bool isScrapReleated = false;

        /// <summary>
        /// Does no work. Every starting value comes from the field initializers above, which C#
        /// runs before any constructor body, so any constructor of this class starts from the same
        /// defaults.
        /// </summary>
        public ProductionSalesReportData()
        {
        }
        #endregion

        #region Overridden Events
        /// <summary>
        /// FireProperyChanged is the only place that raises this event. Attaching a handler also
        /// switches on the null repair of the four CommonMstData properties, and handlers run
        /// synchronously inside the setter that triggered them.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Properties
        /// <summary>
        /// IsScrapReleated
        /// </summary>
        public bool IsScrapReleated
        {
            get
            {
                return isScrapReleated;
            }
            // Raises "IsScrapReleated" even when the new value equals the old one. No notifying
            // setter here compares before raising.
            set
            {
                isScrapReleated = value;
                FireProperyChanged("IsScrapReleated");
            }
        }
        /// <summary>
        /// GB1Cost
        /// </summary>
        public Decimal GB1Cost
        {
            get
            {
                return gb1Cost;
            }
            // The literal name passed to FireProperyChanged must match the property name exactly
            // for name-based bindings to refresh, so renaming this or any notifying property needs
            // its string changed too.
            set
            {
                gb1Cost = value;
                FireProperyChanged("GB1Cost");
            }
        }
        /// <summary>
        /// GB2Cost
        /// </summary>
        public Decimal GB2Cost
        {
            get
            {
                return gb2Cost;
            }
            set
            {
                gb2Cost = value;
                FireProperyChanged("GB2Cost");
            }
        }
        /// <summary>
        /// GB3Cost
        /// </summary>
        public Decimal GB3Cost
        {
            get
            {
                return gb3Cost;
            }
            set
            {
                gb3Cost = value;
                FireProperyChanged("GB3Cost");
            }
        }
        /// <summary>
        /// GB4Cost
        /// </summary>
        public Decimal GB4Cost
        {
            get
            {
                return gb4Cost;
            }
            set
            {
                gb4Cost = value;
                FireProperyChanged("GB4Cost");
            }
        }
        /// <summary>
        /// GB5Cost
        /// </summary>
        public Decimal GB5Cost
        {
            get
            {
                return gb5Cost;
            }
            set
            {
                gb5Cost = value;
                FireProperyChanged("GB5Cost");
            }
        }
        /// <summary>
        /// Component
        /// </summary>
        public string Component
        {
            get
            {
                return component;
            }
            // Notifies, unlike Product, Branch and most other text properties, so a bound view
            // refreshes when Component changes.
            set
            {
                component = value;
                FireProperyChanged("Component");
            }
        }

        /// <summary>
        /// RM1Qty
        /// </summary>
        public Decimal RM1Qty
        {
            get
            {
                return rm1Qty;
            }
            // Storing a new RM1Qty leaves RMTotalQty alone. A caller that keeps the total
            // consistent must set it after changing any part.
            set
            {
                rm1Qty = value;
                FireProperyChanged("RM1Qty");
            }
        }
        /// <summary>
        /// RM2Qty
        /// </summary>
        public Decimal RM2Qty
        {
            get
            {
                return rm2Qty;
            }
            set
            {
                rm2Qty = value;
                FireProperyChanged("RM2Qty");
            }
        }

        /// <summary>
        /// RM3Qty
        /// </summary>
        public Decimal RM3Qty
        {
            get
            {
                return rm3Qty;
            }
            set
            {
                rm3Qty = value;
                FireProperyChanged("RM3Qty");
            }
        }

        /// <summary>
        /// RM4Qty
        /// </summary>
        public Decimal RM4Qty
        {
            get
            {
                return rm4Qty;
            }
            set
            {
                rm4Qty = value;
                FireProperyChanged("RM4Qty");
            }
        }

        /// <summary>
        /// RM5Qty
        /// </summary>
        public Decimal RM5Qty
        {
            get
            {
                return rm5Qty;
            }
            set
            {
                rm5Qty = value;
                FireProperyChanged("RM5Qty");
            }
        }

        /// <summary>
        /// RM6Qty
        /// </summary>
        public Decimal RM6Qty
        {
            get
            {
                return rm6Qty;
            }
            set
            {
                rm6Qty = value;
                FireProperyChanged("RM6Qty");
            }
        }

        /// <summary>
        /// RM7Qty
        /// </summary>
        public Decimal RM7Qty
        {
            get
            {
                return rm7Qty;
            }
            set
            {
                rm7Qty = value;
                FireProperyChanged("RM7Qty");
            }
        }

        /// <summary>
        /// RM8Qty
        /// </summary>
        public Decimal RM8Qty
        {
            get
            {
                return rm8Qty;
            }
            set
            {
                rm8Qty = value;
                FireProperyChanged("RM8Qty");
            }
        }

        /// <summary>
        /// RMTotalQty
        /// </summary>
        public Decimal RMTotalQty
        {
            get
            {
                return rmTotalQty;
            }
            // Holds whatever total the caller computed. There is no check that it matches the
            // eight RM quantities.
            set
            {
                rmTotalQty = value;
                FireProperyChanged("RMTotalQty");
            }
        }
        /// <summary>
        /// RM1Cost
        /// </summary>
        public Decimal RM1Cost
        {
            get
            {
                return rm1Cost;
            }
            set
            {
                rm1Cost = value;
                FireProperyChanged("RM1Cost");
            }
        }
        /// <summary>
        /// RM2Cost
        /// </summary>
        public Decimal RM2Cost
        {
            get
            {
                return rm2Cost;
            }
            set
            {
                rm2Cost = value;
                FireProperyChanged("RM2Cost");
            }
        }

        /// <summary>
        /// RM3Cost
        /// </summary>
        public Decimal RM3Cost
        {
            get
            {
                return rm3Cost;
            }
            set
            {
                rm3Cost = value;
                FireProperyChanged("RM3Cost");
            }
        }

        /// <summary>
        /// RM4Cost
        /// </summary>
        public Decimal RM4Cost
        {
            get
            {
                return rm4Cost;
            }
            set
            {
                rm4Cost = value;
                FireProperyChanged("RM4Cost");
            }
        }

        /// <summary>
        /// RM5Cost
        /// </summary>
        public Decimal RM5Cost
        {
            get
            {
                return rm5Cost;
            }
            set
            {
                rm5Cost = value;
                FireProperyChanged("RM5Cost");
            }
        }

        /// <summary>
        /// RM6Cost
        /// </summary>
        public Decimal RM6Cost
        {
            get
            {
                return rm6Cost;
            }
            set
            {
                rm6Cost = value;
                FireProperyChanged("RM6Cost");
            }
        }

        /// <summary>
        /// RM7Cost
        /// </summary>
        public Decimal RM7Cost
        {
            get
            {
                return rm7Cost;
            }
            set
            {
                rm7Cost = value;
                FireProperyChanged("RM7Cost");
            }
        }

        /// <summary>
        /// RM8Cost
        /// </summary>
        public Decimal RM8Cost
        {
            get
            {
                return rm8Cost;
            }
            set
            {
                rm8Cost = value;
                FireProperyChanged("RM8Cost");
            }
        }

        /// <summary>
        /// RMTotalCost
        /// </summary>
        public Decimal RMTotalCost
        {
            get
            {
                return rmTotalCost;
            }
            // Stored as given, and it does not feed RMAVGCost; both must be set by the caller.
            set
            {
                rmTotalCost = value;
                FireProperyChanged("RMTotalCost");
            }
        }
        /// <summary>
        /// PM1Cost
        /// </summary>
        public Decimal PM1Cost
        {
            get
            {
                return pm1Cost;
            }
            set
            {
                pm1Cost = value;
                FireProperyChanged("PM1Cost");
            }
        }
        /// <summary>
        /// PM2Cost
        /// </summary>
        public Decimal PM2Cost
        {
            get
            {
                return pm2Cost;
            }
            set
            {
                pm2Cost = value;
                FireProperyChanged("PM2Cost");
            }
        }

        /// <summary>
        /// PM3Cost
        /// </summary>
        public Decimal PM3Cost
        {
            get
            {
                return pm3Cost;
            }
            set
            {
                pm3Cost = value;
                FireProperyChanged("PM3Cost");
            }
        }

        /// <summary>
        /// PM4Cost
        /// </summary>
        public Decimal PM4Cost
        {
            get
            {
                return pm4Cost;
            }
            set
            {
                pm4Cost = value;
                FireProperyChanged("PM4Cost");
            }
        }

        /// <summary>
        /// PM5Cost
        /// </summary>
        public Decimal PM5Cost
        {
            get
            {
                return pm5Cost;
            }
            set
            {
                pm5Cost = value;
                FireProperyChanged("PM5Cost");
            }
        }

        /// <summary>
        /// PM6Cost
        /// </summary>
        public Decimal PM6Cost
        {
            get
            {
                return pm6Cost;
            }
            set
            {
                pm6Cost = value;
                FireProperyChanged("PM6Cost");
            }
        }

        /// <summary>
        ///PM7Cost
        /// </summary>
        public Decimal PM7Cost
        {
            get
            {
                return pm7Cost;
            }
            set
            {
                pm7Cost = value;
                FireProperyChanged("PM7Cost");
            }
        }

        /// <summary>
        /// PM8Cost
        /// </summary>
        public Decimal PM8Cost
        {
            get
            {
                return pm8Cost;
            }
            set
            {
                pm8Cost = value;
                FireProperyChanged("PM8Cost");
            }
        }

        /// <summary>
        /// PMTotalCost
        /// </summary>
        public Decimal PMTotalCost
        {
            get
            {
                return pmTotalCost;
            }
            // No validation against the PM costs. A negative or mismatched total is stored and
            // announced like any other value.
            set
            {
                pmTotalCost = value;
                FireProperyChanged("PMTotalCost");
            }
        }

        /// <summary>
        /// Actual RM1Cost
        /// </summary>
        public Decimal ACTRM1Cost
        {
            get
            {
                return actRM1Cost;
            }
            // Raises "ACTRM1Cost" on every assignment. Listeners to "RM1Cost" are not told, since
            // the two properties are unrelated in code.
            set
            {
                actRM1Cost = value;
                FireProperyChanged("ACTRM1Cost");
            }
        }

        /// <summary>
        /// Actual RM2Cost
        /// </summary>
        public Decimal ACTRM2Cost
        {
            get
            {
                return actRM2Cost;
            }
            set
            {
                actRM2Cost = value;
                FireProperyChanged("ACTRM2Cost");
            }
        }

        /// <summary>
        /// Actual RM3Cost
        /// </summary>
        public Decimal ACTRM3Cost
        {
            get
            {
                return actRM3Cost;
            }
            set
            {
                actRM3Cost = value;
                FireProperyChanged("ACTRM3Cost");
            }
        }

        /// <summary>
        /// Act RM4Cost
        /// </summary>
        public Decimal ACTRM4Cost
        {
            get
            {
                return actRM4Cost;
            }
            set
            {
                actRM4Cost = value;
                FireProperyChanged("ACTRM4Cost");
            }
        }

        /// <summary>
        /// Act RM5Cost
        /// </summary>
        public Decimal ACTRM5Cost
        {
            get
            {
                return actRM5Cost;
            }
            set
            {
                actRM5Cost = value;
                FireProperyChanged("ACTRM5Cost");
            }
        }

        /// <summary>
        /// ACT RM6Cost
        /// </summary>
        public Decimal ACTRM6Cost
        {
            get
            {
                return actRM6Cost;
            }
            set
            {
                actRM6Cost = value;
                FireProperyChanged("ACTRM6Cost");
            }
        }

        /// <summary>
        /// ACT RM7Cost
        /// </summary>
        public Decimal ACTRM7Cost
        {
            get
            {
                return actRM7Cost;
            }
            set
            {
                actRM7Cost = value;
                FireProperyChanged("ACTRM7Cost");
            }
        }

        /// <summary>
        /// Act RM8Cost
        /// </summary>
        public Decimal ACTRM8Cost
        {
            get
            {
                return actRM8Cost;
            }
            set
            {
                actRM8Cost = value;
                FireProperyChanged("ACTRM8Cost");
            }
        }


        /// <summary>
        /// ACT PM1Cost
        /// </summary>
        public Decimal ACTPM1Cost
        {
            get
            {
                return actPM1Cost;
            }
            set
            {
                actPM1Cost = value;
                FireProperyChanged("ACTPM1Cost");
            }
        }

        /// <summary>
        /// ACT PM2Cost
        /// </summary>
        public Decimal ACTPM2Cost
        {
            get
            {
                return actPM2Cost;
            }
            set
            {
                actPM2Cost = value;
                FireProperyChanged("ACTPM2Cost");
            }
        }

        /// <summary>
        /// ACT PM3Cost
        /// </summary>
        public Decimal ACTPM3Cost
        {
            get
            {
                return actPM3Cost;
            }
            set
            {
                actPM3Cost = value;
                FireProperyChanged("ACTPM3Cost");
            }
        }

        /// <summary>
        /// ACT PM4Cost
        /// </summary>
        public Decimal ACTPM4Cost
        {
            get
            {
                return actPM4Cost;
            }
            set
            {
                actPM4Cost = value;
                FireProperyChanged("ACTPM4Cost");
            }
        }

        /// <summary>
        /// ACT PM5Cost
        /// </summary>
        public Decimal ACTPM5Cost
        {
            get
            {
                return actPM5Cost;
            }
            set
            {
                actPM5Cost = value;
                FireProperyChanged("ACTPM5Cost");
            }
        }

        /// <summary>
        /// ACT PM6Cost
        /// </summary>
        public Decimal ACTPM6Cost
        {
            get
            {
                return actPM6Cost;
            }
            set
            {
                actPM6Cost = value;
                FireProperyChanged("ACTPM6Cost");
            }
        }

        /// <summary>
        /// ACT PM7Cost
        /// </summary>
        public Decimal ACTPM7Cost
        {
            get
            {
                return actPM7Cost;
            }
            set
            {
                actPM7Cost = value;
                FireProperyChanged("ACTPM7Cost");
            }
        }

        /// <summary>
        /// ACT PM8Cost
        /// </summary>
        public Decimal ACTPM8Cost
        {
            get
            {
                return actPM8Cost;
            }
            set
            {
                actPM8Cost = value;
                FireProperyChanged("ACTPM8Cost");
            }
        }
        /// <summary>
        /// RMAVGCost
        /// </summary>
        public Decimal RMAVGCost
        {
            get
            {
                return rmAVGCost;
            }
            // No averaging happens here, so a zero RMTotalQty cannot throw from this class. Code
            // that derives the average by dividing must guard that case itself, since decimal
            // division by zero throws.
            set
            {
                rmAVGCost = value;
                FireProperyChanged("RMAVGCost");
            }
        }

        /// <summary>
        /// DiffRate
        /// </summary>
        public Decimal DiffRate
        {
            get
            {
                return diffRate;
            }
            // Not computed from InSideRate and OutSideRate; it changes only through this setter.
            set
            {
                diffRate = value;
                FireProperyChanged("DiffRate");
            }
        }
        /// <summary>
        /// InSideRate
        /// </summary>
        public Decimal InSideRate
        {
            get
            {
                return inSideRate;
            }
            set
            {
                inSideRate = value;
                FireProperyChanged("InSideRate");
            }
        }
        /// <summary>
        /// OutSideRate
        /// </summary>
        public Decimal OutSideRate
        {
            get
            {
                return outSideRate;
            }
            set
            {
                outSideRate = value;
                FireProperyChanged("OutSideRate");
            }
        }
        /// <summary>
        /// MFG
        /// </summary>
        public Decimal MFG
        {
            get
            {
                return mfg;
            }
            set
            {
                mfg = value;
                FireProperyChanged("MFG");
            }
        }
        /// <summary>
        /// ProductsGroup
        /// </summary>
        public CommonMstData ProductsGroup
        {
            get
            {
                return productsGroup;
            }
            // With a handler attached, setting null is undone at once, provided the three earlier
            // members are non-null. The setter raises "ProductsGroup", FireProperyChanged then
            // finds it null, assigns a new CommonMstData and raises "ProductsGroup" again. Without
            // handlers the null stays.
            set
            {
                productsGroup = value;
                FireProperyChanged("ProductsGroup");
            }
        }

        /// <summary>
        /// BasicPrice
        /// </summary>
        public Decimal BasicPrice
        {
            get
            {
                return basicPrice;
            }
            // Notifies as "BasicPrice"; nothing here uses it to fill Rate or MRP.
            set
            {
                basicPrice = value;
                FireProperyChanged("BasicPrice");
            }
        }
        /// <summary>
        /// RateSalesList
        /// </summary>
        public List<String> RateSalesList
        {
            get
            {
                return rateSalesList;
            }
            // Silent: a binding to RateSalesList keeps showing the old list after this assignment
            // until something makes it read the property again.
            set
            {
                rateSalesList = value;
            }
        }
        /// <summary>
        /// RateSalesListFG
        /// </summary>
        public List<String> RateSalesListFG
        {
            get
            {
                return rateSalesListFG;
            }
            // Silent like the other two list setters; the previous list object is dropped, not
            // cleared.
            set
            {
                rateSalesListFG = value;
            }
        }
        /// <summary>
        /// RateSalesListScrap
        /// </summary>
        public List<String> RateSalesListScrap
        {
            get
            {
                return rateSalesListScrap;
            }
            // Stores the reference as given. Two rows can end up sharing one list if the same
            // object is assigned to both.
            set
            {
                rateSalesListScrap = value;
            }
        }
        /// <summary>
        /// PVNo
        /// </summary>
        public String PVNo
        {
            get
            {
                return pVNo;
            }
            // PVNo, PVDate, PRefBillNo and PRefBillDate all store silently, so their changes are
            // not announced even though the pvDisc properties beside them are.
            set
            {
                pVNo = value;
            }
        }
        /// <summary>
        /// Text, not a DateTime, so any format, including an empty string, is accepted.
        /// </summary>
        public String PVDate
        {
            get
            {
                return pVDate;
            }
            set
            {
                pVDate = value;
            }
        }
        /// <summary>
        /// PReferenceBillNo
        /// </summary>
        public String PRefBillNo
        {
            get
            {
                return pRefBillNo;
            }
            set
            {
                pRefBillNo = value;
            }
        }
        /// <summary>
        /// PReferenceBillDate
        /// </summary>
        public String PRefBillDate
        {
            get
            {
                return pRefBillDate;
            }
            set
            {
                pRefBillDate = value;
            }
        }
        /// <summary>
        /// PvDiscValue
        /// </summary>
        public decimal PVDiscValue
        {
            get
            {
                return pvDiscValue;
            }
            // Notifies, but it is not derived from PVDiscRate and PVDiscQty. Setting those to 2
            // and 5 leaves PVDiscValue at 0 until the caller sets it.
            set
            {
                pvDiscValue = value;
                FireProperyChanged("PVDiscValue");
            }
        }
        /// <summary>
        /// PvDiscRate
        /// </summary>
        public decimal PVDiscRate
        {
            get
            {
                return pvDiscRate;
            }
            set
            {
                pvDiscRate = value;
                FireProperyChanged("PVDiscRate");
            }
        }
        /// <summary>
        /// PVDiscQty
        /// </summary>
        public decimal PVDiscQty
        {
            get
            {
                return pvDiscQty;
            }
            set
            {
                pvDiscQty = value;
                FireProperyChanged("PVDiscQty");
            }
        }

        /// <summary>
        /// TotCost
        /// </summary>
        public Decimal TotCost
        {
            get
            {
                return totCost;
            }
            // Stored total. It is not the sum of RMTotalCost, PMTotalCost and MBCost, and none of
            // those setters touch it.
            set
            {
                totCost = value;
                FireProperyChanged("TotCost");
            }
        }
        /// <summary>
        /// MBPercentage
        /// </summary>
        public Decimal MBPercentage
        {
            get
            {
                return mbPercentage;
            }
            // Raises "MBPercentage" only. MBCost is not recalculated or announced.
            set
            {
                mbPercentage = value;
                FireProperyChanged("MBPercentage");
            }
        }
        /// <summary>
        /// MBCost
        /// </summary>
        public Decimal MBCost
        {
            get
            {
                return mbCost;
            }
            // Independent of ACTMBCost and MBPercentage; set by the caller.
            set
            {
                mbCost = value;
                FireProperyChanged("MBCost");
            }
        }
        /// <summary>
        /// Actual MBCost
        /// </summary>
        public Decimal ACTMBCost
        {
            get
            {
                return actMBCost;
            }
            set
            {
                actMBCost = value;
                FireProperyChanged("ACTMBCost");
            }
        }

        /// <summary>
        /// Separate from FromDate and ToDate: setting one does not change the others, and this
        /// setter does not notify.
        /// </summary>
        public String Date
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

        /// <summary>
        /// Uses the custom pattern "yyyy-MM-dd" under the current culture: four-digit year in that
        /// culture's calendar, two-digit month and day, literal dashes, time dropped. The fifth of
        /// March gives text ending "-03-05". Setting FromDate raises only "FromDate", so a listener
        /// to this name is not told it changed.
        /// </summary>
        public string FromDateAsyyyyMMdd { get { return FromDate.ToString("yyyy-MM-dd"); } }

        /// <summary>
        /// Same pattern and the same notification gap for ToDate: only "ToDate" is raised when it
        /// changes.
        /// </summary>
        public string ToDateAsyyyyMMdd { get { return ToDate.ToString("yyyy-MM-dd"); } }

        public DateTime ToDate
        {
            get { return toDate; }
            // No check against FromDate, so a ToDate earlier than FromDate is stored and announced
            // as given.
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            // Raises "FromDate" after storing. Consumers that need the text form must read
            // FromDateAsyyyyMMdd again themselves.
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }

        /// <summary>
        /// Branch and the other header strings below it have silent setters; bindings see new
        /// values only when they re-read.
        /// </summary>
        public String Branch
        {
            get { return branch; }
            set
            {
                branch = value;
            }
        }
        public String VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
            }
        }
        public String BranchZone
        {
            get { return branchZone; }
            set
            {
                branchZone = value;
            }
        }
        public String Account
        {
            get { return account; }
            set
            {
                account = value;
            }
        }
        public String Executive
        {
            get { return executive; }
            set
            {
                executive = value;
            }
        }
        public String Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
            }
        }
        /// <summary>
        /// Silent setter. SIProduct and RawMaterial are separate text values, and nothing here
        /// keeps them in step.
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
        public decimal Qty
        {
            get
            {
                return qty;
            }
            // Raises "Qty". With handlers attached, it can be followed at once by events for
            // repaired CommonMstData members: with PriceListList null, a Qty change yields "Qty"
            // and then "PriceListList".
            set
            {
                qty = value;
                FireProperyChanged("Qty");
            }
        }
        /// <summary>
        /// Silent setter: a view bound to Rate does not refresh on change, and Gross is not
        /// recalculated.
        /// </summary>
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
            }
        }
        public decimal Gross
        {
            get
            {
                return gross;
            }
            // Notifies as "Gross", but Disc, VAT and Net are left untouched.
            set
            {
                gross = value;
                FireProperyChanged("Gross");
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
            }
        }
        /// <summary>
        /// Silent setter, like every rate-style member except the amounts.
        /// </summary>
        public decimal MRP
        {
            get
            {
                return mRP;
            }
            set
            {
                mRP = value;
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
                FireProperyChanged("Disc");
            }
        }
        public decimal VATRate
        {
            get
            {
                return vATRate;
            }
            set
            {
                vATRate = value;
            }
        }
        public decimal VAT
        {
            get
            {
                return vAT;
            }
            set
            {
                vAT = value;
                FireProperyChanged("VAT");
            }
        }
        /// <summary>
        /// Net is not derived from Gross, Disc, VAT or any other field; it holds the last value
        /// set.
        /// </summary>
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                net = value;
                FireProperyChanged("Net");
            }
        }
        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
            }
        }
        public decimal EDMRate
        {
            get
            {
                return eDMRate;
            }
            set
            {
                eDMRate = value;
            }
        }
        public decimal EDM
        {
            get
            {
                return eDM;
            }
            set
            {
                eDM = value;
                FireProperyChanged("EDM");
            }
        }
        public decimal AddlDiscRate
        {
            get
            {
                return addlDiscRate;
            }
            set
            {
                addlDiscRate = value;
            }
        }
        public decimal AddlDisc
        {
            get
            {
                return addlDisc;
            }
            set
            {
                addlDisc = value;
                FireProperyChanged("AddlDisc");
            }
        }
        /// <summary>
        /// Notifies as "TotalDisc" and is set independently of Disc and AddlDisc.
        /// </summary>
        public decimal TotalDisc
        {
            get
            {
                return totalDisc;
            }
            set
            {
                totalDisc = value;
                FireProperyChanged("TotalDisc");
            }
        }
        public decimal GMD
        {
            get
            {
                return gMD;
            }
            set
            {
                gMD = value;
                FireProperyChanged("GMD");
            }
        }
        public decimal AssVal
        {
            get
            {
                return assVal;
            }
            set
            {
                assVal = value;
                FireProperyChanged("AssVal");
            }
        }
        public decimal CustomsDutyRate
        {
            get
            {
                return customsDutyRate;
            }
            set
            {
                customsDutyRate = value;
            }
        }
        public decimal CustomsDuty
        {
            get
            {
                return customsDuty;
            }
            set
            {
                customsDuty = value;
                FireProperyChanged("CustomsDuty");
            }
        }
        public decimal AVForED
        {
            get
            {
                return aVForED;
            }
            set
            {
                aVForED = value;
                FireProperyChanged("AVForED");
            }
        }
        public decimal BEDRate
        {
            get
            {
                return bEDRate;
            }
            set
            {
                bEDRate = value;
            }
        }
        public decimal BED
        {
            get
            {
                return bED;
            }
            set
            {
                bED = value;
                FireProperyChanged("BED");
            }
        }
        public decimal EdCessRate
        {
            get
            {
                return edCessRate;
            }
            set
            {
                edCessRate = value;
            }
        }
        public decimal EdCess
        {
            get
            {
                return edCess;
            }
            set
            {
                edCess = value;
                FireProperyChanged("EdCess");
            }
        }
        public decimal SHEdCessRate
        {
            get
            {
                return sHEdCessRate;
            }
            set
            {
                sHEdCessRate = value;
            }
        }
        public decimal SHEdCess
        {
            get
            {
                return sHEdCess;
            }
            set
            {
                sHEdCess = value;
                FireProperyChanged("SHEdCess");
            }
        }
        public decimal AddlDutyRate
        {
            get
            {
                return addlDutyRate;
            }
            set
            {
                addlDutyRate = value;
            }
        }
        public decimal AddlDuty
        {
            get
            {
                return addlDuty;
            }
            set
            {
                addlDuty = value;
                FireProperyChanged("AddlDuty");
            }
        }
        /// <summary>
        /// Stored total. BED, EdCess, SHEdCess and AddlDuty changes do not update it.
        /// </summary>
        public decimal TotalExcise
        {
            get
            {
                return totalExcise;
            }
            set
            {
                totalExcise = value;
                FireProperyChanged("TotalExcise");
            }
        }
        public decimal CSTRate
        {
            get
            {
                return cSTRate;
            }
            set
            {
                cSTRate = value;
            }
        }
        public decimal CST
        {
            get
            {
                return cST;
            }
            set
            {
                cST = value;
                FireProperyChanged("CST");
            }
        }
        /// <summary>
        /// Announced as "TotalTaxes"; it does not include ServiceTax or CST unless the caller puts
        /// them in.
        /// </summary>
        public decimal TotalTaxes
        {
            get
            {
                return totalTaxes;
            }
            set
            {
                totalTaxes = value;
                FireProperyChanged("TotalTaxes");
            }
        }
        /// <summary>
        /// Text, so no date parsing or ordering against other dates happens here.
        /// </summary>
        public string DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
            }
        }
        public string TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
            }
        }
        public string PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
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
        /// <summary>
        /// OrderType
        /// </summary>
        public string OrderType
        {
            get
            {
                return orderType;
            }
            set
            {
                orderType = value;
            }
        }
        /// <summary>
        /// RefBillNo
        /// </summary>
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
        /// <summary>
        /// RefBillDate
        /// </summary>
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
        /// <summary>
        /// Color
        /// </summary>
        public string Color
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
        /// <summary>
        /// Size
        /// </summary>
        public string Size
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
        /// <summary>
        /// Unit
        /// </summary>
        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }
        /// <summary>
        /// CF
        /// </summary>
        public Decimal CF
        {
            get
            {
                return cF;
            }
            // Silent setter, and QtyInBase is not rescaled by it.
            set
            {
                cF = value;
            }
        }
        /// <summary>
        /// QtyInBase
        /// </summary>
        public Decimal QtyInBase
        {
            get
            {
                return qtyInBase;
            }
            // Notifies, but it is not derived from Qty and CF; it changes only when assigned.
            set
            {
                qtyInBase = value;
                FireProperyChanged("QtyInBase");
            }
        }

        public string Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
            }
        }
        public string Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
            }
        }
        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
            }
        }
        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
            }
        }
        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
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
        /// <summary>
        /// Currency
        /// </summary>
        public string Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
            }
        }
        /// <summary>
        /// ExchangeRateType
        /// </summary>
        public string ExchangeRateType
        {
            get
            {
                return exchangeRateType;
            }
            set
            {
                exchangeRateType = value;
            }
        }
        /// <summary>
        /// ExchangeRate
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            // Announced as "ExchangeRate". None of the InCC amounts are recalculated when it
            // changes.
            set
            {
                exchangeRate = value;
                FireProperyChanged("ExchangeRate");
            }
        }
        /// <summary>
        /// ContraAccount
        /// </summary>
        public string ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
            }
        }
        /// <summary>
        /// Location
        /// </summary>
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
        /// <summary>
        /// RaisedQty
        /// </summary>
        public decimal RaisedQty
        {
            get
            {
                return raisedQty;
            }
            set
            {
                raisedQty = value;
                FireProperyChanged("RaisedQty");
            }
        }
        /// <summary>
        /// PendingQty
        /// </summary>
        public decimal PendingQty
        {
            get
            {
                return pendingQty;
            }
            // Stored independently of RaisedQty and Qty; a negative value is accepted.
            set
            {
                pendingQty = value;
                FireProperyChanged("PendingQty");
            }
        }
        /// <summary>
        /// Division
        /// </summary>
        public string Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value;
            }
        }
        /// <summary>
        /// LRNo
        /// </summary>
        public string LRNo
        {
            get
            {
                return lRNo;
            }
            set
            {
                lRNo = value;
            }
        }
        /// <summary>
        /// LRDate
        /// </summary>
        public string LRDate
        {
            get
            {
                return lRDate;
            }
            set
            {
                lRDate = value;
            }
        }
        /// <summary>
        /// Reasion
        /// </summary>
        public string Reasion
        {
            get
            {
                return reasion;
            }
            set
            {
                reasion = value;
            }
        }
        /// <summary>
        /// Type
        /// </summary>
        public string Type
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
        /// <summary>
        /// FreeQty
        /// </summary>
        public decimal FreeQty
        {
            get
            {
                return freeQty;
            }
            // Notifies as "FreeQty" only; Qty and QtyInBase stay as they were.
            set
            {
                freeQty = value;
                FireProperyChanged("FreeQty");
            }
        }
        /// <summary>
        /// RNo
        /// </summary>
        public int RNo { get; set; }
        #region Income & Expense Ledger
        /// <summary>
        /// EDMInCC
        /// </summary>
        public decimal EDMInCC
        {
            get
            {
                return edmInCC;
            }
            set
            {
                edmInCC = value;
                FireProperyChanged("EDMInCC");
            }
        }
        /// <summary>
        /// CustomsDutyInCC
        /// </summary>
        public decimal CustomsDutyInCC
        {
            get
            {
                return customDutyInCC;
            }
            // Writes customDutyInCC. The event uses the property spelling "CustomsDutyInCC", which
            // is what listeners must match.
            set
            {
                customDutyInCC = value;
                FireProperyChanged("CustomsDutyInCC");
            }
        }
        /// <summary>
        /// BEDInCC
        /// </summary>
        public decimal BEDInCC
        {
            get
            {
                return bedInCC;
            }
            set
            {
                bedInCC = value;
                FireProperyChanged("BEDInCC");
            }
        }
        /// <summary>
        /// AddlDutyInCC
        /// </summary>
        public decimal AddlDutyInCC
        {
            get
            {
                return addlDutyInCC;
            }
            set
            {
                addlDutyInCC = value;
                FireProperyChanged("AddlDutyInCC");
            }
        }
        /// <summary>
        /// CSTInCC
        /// </summary>
        public decimal CSTInCC
        {
            get
            {
                return cstInCC;
            }
            set
            {
                cstInCC = value;
                FireProperyChanged("CSTInCC");
            }
        }
        /// <summary>
        /// TotalTaxesInCC
        /// </summary>
        public decimal TotalTaxesInCC
        {
            get
            {
                return totalTaxesInCC;
            }
            set
            {
                totalTaxesInCC = value;
                FireProperyChanged("TotalTaxesInCC");
            }
        }
        /// <summary>
        /// TotalExciseInCC
        /// </summary>
        public decimal TotalExciseInCC
        {
            get
            {
                return totalExciseInCC;
            }
            set
            {
                totalExciseInCC = value;
                FireProperyChanged("TotalExciseInCC");
            }
        }

        /// <summary>
        /// TotalDiscInCC
        /// </summary>
        public decimal TotalDiscInCC
        {
            get
            {
                return totalDiscInCC;
            }
            set
            {
                totalDiscInCC = value;
                FireProperyChanged("TotalDiscInCC");
            }
        }
        /// <summary>
        /// AddlDiscInCC
        /// </summary>
        public decimal AddlDiscInCC
        {
            get
            {
                return addlDiscInCC;
            }
            set
            {
                addlDiscInCC = value;
                FireProperyChanged("AddlDiscInCC");
            }
        }
        /// <summary>
        /// TransType
        /// </summary>
        public string TransType
        {
            get
            {
                return transType;
            }
            set
            {
                transType = value;
            }
        }


        /// <summary>
        /// Route
        /// </summary>
        public string Route
        {
            get
            {
                return route;
            }
            set
            {
                route = value;
            }
        }
        /// <summary>
        /// Formula1
        /// </summary>
        public string Formula1
        {
            get
            {
                return formula1;
            }
            // Notifies, but the text is neither parsed nor checked, so any string, null included,
            // is stored.
            set
            {
                formula1 = value;
                FireProperyChanged("Formula1");
            }
        }
        /// <summary>
        /// Formula2
        /// </summary>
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
        /// <summary>
        /// Formula3
        /// </summary>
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
        /// <summary>
        /// Party
        /// </summary>
        public string Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
            }
        }

        /// <summary>
        /// GrossInCC
        /// </summary>
        public Decimal GrossInCC
        {
            get
            {
                return grossInCC;
            }
            // Independent of Gross. Both must be set if both are shown.
            set
            {
                grossInCC = value;
                FireProperyChanged("GrossInCC");
            }
        }
        /// <summary>
        /// DiscInCC
        /// </summary>
        public Decimal DiscInCC
        {
            get
            {
                return discInCC;
            }
            set
            {
                discInCC = value;
                FireProperyChanged("DiscInCC");
            }
        }
        /// <summary>
        /// VATInCC
        /// </summary>
        public Decimal VATInCC
        {
            get
            {
                return vATInCC;
            }
            set
            {
                vATInCC = value;
                FireProperyChanged("VATInCC");
            }
        }
        /// <summary>
        /// NetInCC
        /// </summary>
        public decimal NetInCC
        {
            get
            {
                return netInCC;
            }
            // Announced as "NetInCC". It is not the sum of the other InCC amounts.
            set
            {
                netInCC = value;
                FireProperyChanged("NetInCC");
            }
        }
        /// <summary>
        /// EdCessInCC
        /// </summary>
        public decimal EdCessInCC
        {
            get
            {
                return edCessInCC;
            }
            set
            {
                edCessInCC = value;
                FireProperyChanged("EdCessInCC");
            }
        }
        /// <summary>
        /// SHEdCessInCC
        /// </summary>
        public decimal SHEdCessInCC
        {
            get
            {
                return shEDCessInCC;
            }
            set
            {
                shEDCessInCC = value;
                FireProperyChanged("SHEdCessInCC");
            }
        }
        /// <summary>
        /// ServiceTax
        /// </summary>
        public decimal ServiceTax
        {
            get
            {
                return serviceTax;
            }
            // Stored alone; TotalTaxes is not adjusted when this changes.
            set
            {
                serviceTax = value;
                FireProperyChanged("ServiceTax");
            }
        }

        /// <summary>
        /// ServiceTaxInCC
        /// </summary>
        public decimal ServiceTaxInCC
        {
            get
            {
                return serviceTaxInCC;
            }
            set
            {
                serviceTaxInCC = value;
                FireProperyChanged("ServiceTaxInCC");
            }
        }
        #endregion

        #region Cost Sheet
        /// <summary>
        /// TCCharges
        /// </summary>
        public decimal TCCharges
        {
            get
            {
                return tcCharges;
            }
            set
            {
                tcCharges = value;
                FireProperyChanged("TCCharges");
            }
        }
        /// <summary>
        /// Total
        /// </summary>
        public decimal Total
        {
            get
            {
                return total;
            }
            // Stored total. TCCharges, Landed, Credits and TCDeductions changes do not recompute
            // it.
            set
            {
                total = value;
                FireProperyChanged("Total");
            }
        }
        /// <summary>
        /// Landed
        /// </summary>
        public decimal Landed
        {
            get
            {
                return landed;
            }
            set
            {
                landed = value;
                FireProperyChanged("Landed");
            }
        }
        /// <summary>
        /// Credits
        /// </summary>
        public decimal Credits
        {
            get
            {
                return credits;
            }
            set
            {
                credits = value;
                FireProperyChanged("Credits");
            }
        }
        /// <summary>
        /// NoMV
        /// </summary>
        public decimal NoMV
        {
            get
            {
                return noMV;
            }
            set
            {
                noMV = value;
                FireProperyChanged("NoMV");
            }
        }
        /// <summary>
        /// CostPerKg
        /// </summary>
        public decimal CostPerKg
        {
            get
            {
                return costPerKg;
            }
            // Not computed from Total and Weight, so a zero Weight causes no error here; the
            // caller supplies the figure.
            set
            {
                costPerKg = value;
                FireProperyChanged("CostPerKg");
            }
        }
        /// <summary>
        /// TCDeductions
        /// </summary>
        public decimal TCDeductions
        {
            get
            {
                return tcDeductions;
            }
            // Notifies as "TCDeductions"; Total does not change with it.
            set
            {
                tcDeductions = value;
                FireProperyChanged("TCDeductions");
            }
        }
        #endregion Cost Sheet

        #region Value Analysis
        /// <summary>
        /// OpenQty
        /// </summary>
        public decimal OpenQty
        {
            get
            {
                return openQty;
            }
            set
            {
                openQty = value;
                FireProperyChanged("OpenQty");
            }
        }
        /// <summary>
        /// OpenRate
        /// </summary>
        public decimal OpenRate
        {
            get
            {
                return openRate;
            }
            set
            {
                openRate = value;
                FireProperyChanged("OpenRate");
            }
        }
        /// <summary>
        /// OpenValue
        /// </summary>
        public decimal OpenValue
        {
            get
            {
                return openValue;
            }
            // Not OpenQty times OpenRate. It holds what the caller set, 0 by default.
            set
            {
                openValue = value;
                FireProperyChanged("OpenValue");
            }
        }
        /// <summary>
        /// PurQty
        /// </summary>
        public decimal PurQty
        {
            get
            {
                return purQty;
            }
            set
            {
                purQty = value;
                FireProperyChanged("PurQty");
            }
        }
        /// <summary>
        /// PurRate
        /// </summary>
        public decimal PurRate
        {
            get
            {
                return purRate;
            }
            set
            {
                purRate = value;
                FireProperyChanged("PurRate");
            }
        }
        /// <summary>
        /// PurValue
        /// </summary>
        public decimal PurValue
        {
            get
            {
                return purValue;
            }
            set
            {
                purValue = value;
                FireProperyChanged("PurValue");
            }
        }
        /// <summary>
        /// TotQty
        /// </summary>
        public decimal TotQty
        {
            get
            {
                return totQty;
            }
            set
            {
                totQty = value;
                FireProperyChanged("TotQty");
            }
        }
        /// <summary>
        /// TotRate
        /// </summary>
        public decimal TotRate
        {
            get
            {
                return totRate;
            }
            set
            {
                totRate = value;
                FireProperyChanged("TotRate");
            }
        }
        /// <summary>
        /// TotValue
        /// </summary>
        public decimal TotValue
        {
            get
            {
                return totValue;
            }
            set
            {
                totValue = value;
                FireProperyChanged("TotValue");
            }
        }
        /// <summary>
        /// SalQty
        /// </summary>
        public decimal SalQty
        {
            get
            {
                return salQty;
            }
            set
            {
                salQty = value;
                FireProperyChanged("SalQty");
            }
        }
        /// <summary>
        /// SalRate
        /// </summary>
        public decimal SalRate
        {
            get
            {
                return salRate;
            }
            set
            {
                salRate = value;
                FireProperyChanged("SalRate");
            }
        }
        /// <summary>
        /// SalValue
        /// </summary>
        public decimal SalValue
        {
            get
            {
                return salValue;
            }
            // Not the sum of SalValueFG and SalValueScrap; all three are set separately.
            set
            {
                salValue = value;
                FireProperyChanged("SalValue");
            }
        }
        /// <summary>
        /// SalQtyFG
        /// </summary>
        public decimal SalQtyFG
        {
            get
            {
                return salQtyFG;
            }
            // Independent of SalQty. Setting SalQtyFG 40 and SalQtyScrap 5 leaves SalQty as it
            // was, not 45.
            set
            {
                salQtyFG = value;
                FireProperyChanged("SalQtyFG");
            }
        }
        /// <summary>
        /// SalRateFG
        /// </summary>
        public decimal SalRateFG
        {
            get
            {
                return salRateFG;
            }
            set
            {
                salRateFG = value;
                FireProperyChanged("SalRateFG");
            }
        }
        /// <summary>
        /// SalValueFG
        /// </summary>
        public decimal SalValueFG
        {
            get
            {
                return salValueFG;
            }
            set
            {
                salValueFG = value;
                FireProperyChanged("SalValueFG");
            }
        }
        /// <summary>
        /// SalQtyScrap
        /// </summary>
        public decimal SalQtyScrap
        {
            get
            {
                return salQtyScrap;
            }
            set
            {
                salQtyScrap = value;
                FireProperyChanged("SalQtyScrap");
            }
        }
        /// <summary>
        /// SalRateScrap
        /// </summary>
        public decimal SalRateScrap
        {
            get
            {
                return salRateScrap;
            }
            set
            {
                salRateScrap = value;
                FireProperyChanged("SalRateScrap");
            }
        }
        /// <summary>
        /// SalValueScrap
        /// </summary>
        public decimal SalValueScrap
        {
            get
            {
                return salValueScrap;
            }
            set
            {
                salValueScrap = value;
                FireProperyChanged("SalValueScrap");
            }
        }
        /// <summary>
        /// CloBalQty
        /// </summary>
        public decimal CloBalQty
        {
            get
            {
                return cloBalQty;
            }
            set
            {
                cloBalQty = value;
                FireProperyChanged("CloBalQty");
            }
        }
        /// <summary>
        /// CloBalRate
        /// </summary>
        public decimal CloBalRate
        {
            get
            {
                return cloBalRate;
            }
            set
            {
                cloBalRate = value;
                FireProperyChanged("CloBalRate");
            }
        }
        /// <summary>
        /// CloBalValue
        /// </summary>
        public decimal CloBalValue
        {
            get
            {
                return cloBalValue;
            }
            // Closing value is stored, not derived from the open, pur and sal figures.
            set
            {
                cloBalValue = value;
                FireProperyChanged("CloBalValue");
            }
        }
        public string SIProduct
        {
            get
            {
                return siProduct;
            }
            // Silent setter; SalProductId is not looked up from this text.
            set
            {
                siProduct = value;
            }
        }
        public Int64 SalProductId
        {
            get
            {
                return salProductId;
            }
            // Notifies as "SalProductId"; SIProduct stays as it was.
            set
            {
                salProductId = value;
                FireProperyChanged("SalProductId");
            }
        }
        #endregion Value Analysis

        #region Product Production Sales Group
        public CommonMstData PriceListList
        {
            get
            {
                return priceListList;
            }
            // First in the repair chain, so with a handler attached a null assigned here is
            // replaced at once. "PriceListList" is raised while the value is null, then again
            // after a new CommonMstData is stored.
            set
            {
                priceListList = value;
                FireProperyChanged("PriceListList");
            }
        }

        public CommonMstData PMPriceListList
        {
            get
            {
                return pmPriceListList;
            }
            // A null set here is repaired at once only when PriceListList is non-null. Otherwise
            // PriceListList is repaired first, and the recursion then reaches this member.
            set
            {
                pmPriceListList = value;
                FireProperyChanged("PMPriceListList");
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
        public decimal Weight
        {
            get
            {
                return weight;
            }
            // Notifies; CostPerKg does not change with it.
            set
            {
                weight = value;
                FireProperyChanged("Weight");
            }
        }

        public string RawMaterial
        {
            get
            {
                return rawMaterial;
            }
            set
            {
                rawMaterial = value;
            }
        }
        public decimal RMCost
        {
            get
            {
                return rmCost;
            }
            set
            {
                rmCost = value;
                FireProperyChanged("RMCost");
            }
        }
        public decimal RMQty
        {
            get
            {
                return rmQty;
            }
            set
            {
                rmQty = value;
                FireProperyChanged("RMQty");
            }
        }
        /// <summary>
        /// Any int can be stored here; readers that treat it as a flag must decide how to handle
        /// values other than 0 and 1.
        /// </summary>
        public int IsMasterBatch
        {
            get
            {
                return isMasterBatch;
            }
            set
            {
                isMasterBatch = value;
                FireProperyChanged("IsMasterBatch");
            }
        }
        /// <summary>
        /// No range or enum check; the value is stored and "RMType" is raised.
        /// </summary>
        public int RMType
        {
            get
            {
                return rmType;
            }
            set
            {
                rmType = value;
                FireProperyChanged("RMType");
            }
        }
        public string RMGroup
        {
            get
            {
                return rmGroup;
            }
            set
            {
                rmGroup = value;
            }
        }

        /// <summary>
        /// Third in the repair chain. A null set here with a handler attached is replaced once
        /// PriceListList and PMPriceListList are non-null.
        /// </summary>
        public CommonMstData TaxClassList
        {
            get
            {
                return taxClassList;
            }
            set
            {
                taxClassList = value;
                FireProperyChanged("TaxClassList");
            }
        }
        /// <summary>
        /// Silent setter; the id is not checked against RawMaterial.
        /// </summary>
        public Int64 RawMaterialId
        {
            get
            {
                return rawMaterialId;
            }
            set
            {
                rawMaterialId = value;
            }
        }
        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
            }
        }

        /// <summary>
        /// Exposes the field named values; bindings and listeners use "Value".
        /// </summary>
        public decimal Value
        {
            get
            {
                return values;
            }
            set
            {
                values = value;
                FireProperyChanged("Value");
            }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// FireProperyChanged
        /// </summary>
        /// <param name="propertyName"></param>
        private void FireProperyChanged(String propertyName)
        {
            // Raises the change event for one property name and then repairs null CommonMstData
            // members. With no handler attached nothing happens at all, the repair included, so
            // nulls assigned to the four members stay until someone subscribes and a notifying
            // setter runs.
            if (this.PropertyChanged != null)
            {
                // This is a private method, and each caller in this class passes a literal
                // non-empty name. The guard only matters for an empty or null name, which would
                // skip both the event and the repair.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Raised before the repair, so a handler running now can still see a null
                    // CommonMstData member. The arguments carry only the name, so handlers read
                    // the new value back from the property.
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    // The else-if chain repairs at most one member per call, but the repair goes
                    // through a property setter that calls back into this method, and the nested
                    // call checks the rest. With PriceListList and TaxClassList null, setting Qty
                    // raises "Qty", then "PriceListList", then "TaxClassList".
                    if (this.PriceListList == null)
                    {
                        // Assigning through the property rather than the field is what raises
                        // "PriceListList" and drives the recursion on to later null members. With
                        // all four null, one setter call yields five events in the order of this
                        // chain.
                        this.PriceListList = new PrivoLia.CommonMstData();
                    }
                    else if (this.PMPriceListList == null)
                    {
                        // Reached only when PriceListList is non-null at this moment, which the
                        // line above guarantees on the nested path.
                        this.PMPriceListList = new PrivoLia.CommonMstData();
                    }
                    else if (this.TaxClassList == null)
                    {
                        // Reached only when the first two members are non-null; the nested call
                        // raised by this assignment then checks ProductsGroup.
                        this.TaxClassList = new PrivoLia.CommonMstData();
                    }
                    else if (this.ProductsGroup == null)
                    {
                        // Last step of the chain. After it, the nested call finds all four members
                        // non-null and returns, unless a handler has set one back to null in the
                        // meantime, in which case that member is repaired again.
                        this.ProductsGroup = new PrivoLia.CommonMstData();
                    }
                }
            }
        }
        #endregion
    }
}
