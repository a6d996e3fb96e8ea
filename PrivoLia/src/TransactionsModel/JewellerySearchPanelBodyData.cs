/*
 * Models one result row of a jewellery stock search as bindable fields, and most setters pass
 * their own name to FirePropertyChanged. That method raises PropertyChanged and then applies at
 * most one follow-up rule chosen by the name. A master data reference set to null is put back as
 * an empty CommonMstData, or an assigned QtyIssued is capped at AvailableQty when the login option
 * forbids negative stock. Both rules work by assigning the property again, so they re-enter
 * FirePropertyChanged, and the issuedQty flag is the only state shared across those nested calls.
 * Expiry dates are also exposed as read-only formatted strings.
 */
namespace PrivoLia.TransactionsModel
{
    using TalleTor.Constants;
    using TalleTor.Helpers;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// One product row in a jewellery stock search. Its master data properties start as
    /// CommonMstData instances, and FirePropertyChanged replaces any null later assigned to most of
    /// them. Callers can read their members without null checks, except on Branch and StorageBin.
    /// </summary>
    public class JewellerySearchPanelBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// SRate, SalesRate and Rate are three independent fields with no branch in
        /// FirePropertyChanged, so setting one never updates the others and the caller decides
        /// which to fill. No notifying setter in this class checks for equality, so assigning the
        /// current value still raises a notification.
        /// </summary>
        private decimal sRate = 0;
        public decimal SRate
        {
            get { return sRate; }
            set
            {
                // The field is written before FirePropertyChanged runs, so a handler that reads
                // SRate during the notification already sees the new value.
                sRate = value;
                FirePropertyChanged("SRate");
            }
        }

        /// <summary>
        /// The QtyIssued cap reads AvailableQty only at the moment QtyIssued is assigned, so a
        /// caller filling a row should set AvailableQty first. In the reverse order the cap
        /// compares against the old stock, which is zero on a new row, so any positive request is
        /// cut to 0.
        /// </summary>
        private decimal availableQty = 0;
        public decimal AvailableQty
        {
            get { return availableQty; }
            set
            {
                availableQty = value;
                FirePropertyChanged("AvailableQty");
            }
        }

        private decimal qtyIssued = 0;
        public decimal QtyIssued
        {
            get { return qtyIssued; }
            set
            {
                // Stored as requested, even above AvailableQty. Any cap is applied afterwards
                // inside FirePropertyChanged, which assigns this property a second time.
                qtyIssued = value;
                FirePropertyChanged("QtyIssued");
            }
        }

        /// <summary>
        /// Each row creates its own empty CommonMstData for every master data property, so new rows
        /// never share these defaults. An assigned object is stored by reference, so one object
        /// given to several rows is shared by all of them.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }

        /// <summary>
        /// String fields start as string.Empty, but no string property has a follow-up rule. A null
        /// assigned to ProductGroup, LineInfo, ConsignmentNo, Barcode or the other text properties
        /// therefore stays null.
        /// </summary>
        private string productGroup = string.Empty;
        public string ProductGroup
        {
            get { return productGroup; }
            set
            {
                productGroup = value;
                FirePropertyChanged("ProductGroup");
            }
        }

        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        private string lineInfo = string.Empty;
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        private CommonMstData brand = new CommonMstData();
        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value;
                FirePropertyChanged("Brand");
            }
        }

        private CommonMstData category = new CommonMstData();
        public CommonMstData Category
        {
            get { return category; }
            set
            {
                category = value;
                FirePropertyChanged("Category");
            }
        }

        private CommonMstData subCategory = new CommonMstData();
        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set
            {
                subCategory = value;
                FirePropertyChanged("SubCategory");
            }
        }

        private CommonMstData type = new CommonMstData();
        public CommonMstData Type
        {
            get { return type; }
            set
            {
                type = value;
                FirePropertyChanged("Type");
            }
        }

        private CommonMstData subType = new CommonMstData();
        public CommonMstData SubType
        {
            get { return subType; }
            set
            {
                subType = value;
                FirePropertyChanged("SubType");
            }
        }

        private CommonMstData style = new CommonMstData();
        public CommonMstData Style
        {
            get { return style; }
            set
            {
                style = value;
                FirePropertyChanged("Style");
            }
        }

        private CommonMstData variant = new CommonMstData();
        public CommonMstData Variant
        {
            get { return variant; }
            set
            {
                variant = value;
                FirePropertyChanged("Variant");
            }
        }

        private string consignmentNo = string.Empty;
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set
            {
                consignmentNo = value;
                FirePropertyChanged("ConsignmentNo");
            }
        }


        private string partNo2 = string.Empty;

        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value;
                FirePropertyChanged("PartNo2");
            }
        }


        private CommonMstData size = new CommonMstData();
        public CommonMstData Size
        {
            get { return size; }
            set
            {
                size = value;
                FirePropertyChanged("Size");
            }
        }

        private CommonMstData color = new CommonMstData();
        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value;
                FirePropertyChanged("Color");
            }
        }


        private decimal pRate = 0;
        public decimal PRate
        {
            get { return pRate; }
            set
            {
                pRate = value;
                FirePropertyChanged("PRate");
            }
        }

        /// <summary>
        /// RatioWithVAT and RatioWithoutVAT are stored as given. This class computes neither of
        /// them from PRate, SalesRate or from each other.
        /// </summary>
        private decimal ratioWithVAT = 0;
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set
            {
                ratioWithVAT = value;
                FirePropertyChanged("RatioWithVAT");
            }
        }

        private decimal ratioWithoutVAT = 0;
        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set
            {
                ratioWithoutVAT = value;
                FirePropertyChanged("RatioWithoutVAT");
            }
        }

        private decimal salesRate = 0;
        public decimal SalesRate
        {
            get { return salesRate; }
            set
            {
                salesRate = value;
                FirePropertyChanged("SalesRate");
            }
        }

        private long currencyId = 0;
        public long CurrencyId
        {
            get { return currencyId; }
            set
            {
                currencyId = value;
                FirePropertyChanged("CurrencyId");
            }
        }

        /// <summary>
        /// ExchangeRate and NewExchangeRate are separate fields. Setting one leaves the other and
        /// CurrencyId unchanged, and no amount in this class is converted with either.
        /// </summary>
        private decimal exchangeRate = 0;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set
            {
                exchangeRate = value;
                FirePropertyChanged("ExchangeRate");
            }
        }

        /// <summary>
        /// Starts at the session default date, so a row whose expiry is never assigned shows that
        /// default in every formatted string property below.
        /// </summary>
        private DateTime expiryDate = LoginUserSession._defaultDate;
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set
            {
                // Only the name ExpiryDate is raised here. A binding on one of the formatted
                // string properties gets no notification when the date changes and keeps its old
                // text until it reads the value again.
                expiryDate = value;
                FirePropertyChanged("ExpiryDate");
            }
        }
        /// <summary>
        /// The formatted expiry dates are computed from the field on each read. They have no setter
        /// and raise no notification of their own. ExpiryDateAsString and ExpiryDateAsyyyyMMdd
        /// produce the same text.
        /// </summary>
        public string ExpiryDateAsString
        {
            get
            {
                // The hyphens in a custom pattern are literal, so the separator does not follow
                // culture settings. No format provider is passed, so the current culture still
                // supplies the calendar that yields the year, month and day.
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }
        public string ExpiryDateAsddMMyyyy
        {
            get
            {
                // Day comes first here and month first in ExpiryDateAsMMddyyyy. When both day and
                // month are twelve or less, the two strings look equally valid, and only the
                // property that produced them tells them apart.
                return expiryDate.ToString("dd-MM-yyyy");
            }
        }

        public string ExpiryDateAsMMddyyyy
        {
            get
            {
                return expiryDate.ToString("MM-dd-yyyy");
            }
        }

        public string ExpiryDateAsyyyyMMdd
        {
            get
            {
                return expiryDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Held as display text including the percent sign, starting at "0%".
        /// </summary>
        private string prevPerc = "0%";
        public string PrevPerc
        {
            get { return prevPerc; }
            set
            {
                prevPerc = value;
                FirePropertyChanged("PrevPerc");
            }
        }

        private long transId = 0;
        public long TransId
        {
            get { return transId; }
            set
            {
                transId = value;
                FirePropertyChanged("TransId");
            }
        }

        private decimal rate = 0;
        public decimal Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                FirePropertyChanged("Rate");
            }
        }

        private string barcode = string.Empty;
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }

        private int refRowNo = 0;
        public int RefRowNo
        {
            get { return refRowNo; }
            set
            {
                refRowNo = value;
                FirePropertyChanged("RefRowNo");
            }
        }

        /// <summary>
        /// Select is an int and HspSelect is a separate bool. Neither setter updates the other, so
        /// a selection held in one is not visible through the other.
        /// </summary>
        private int select = 0;
        public int Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }

        /// <summary>
        /// BranchStr, LocationStr and BinStr are plain text set independently of the Branch,
        /// StorageBin and Rack objects. Assigning one of those objects does not refresh these
        /// strings.
        /// </summary>
        private string branchStr = string.Empty;
        public string BranchStr
        {
            get { return branchStr; }
            set
            {
                branchStr = value;
                FirePropertyChanged("BranchStr");
            }
        }

        private string locationStr = string.Empty;
        public string LocationStr
        {
            get { return locationStr; }
            set
            {
                locationStr = value;
                FirePropertyChanged("LocationStr");
            }
        }

        private string binStr = string.Empty;
        public string BinStr
        {
            get { return binStr; }
            set
            {
                binStr = value;
                FirePropertyChanged("BinStr");
            }
        }
        private decimal mrp = 0;
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value;
                FirePropertyChanged("MRP");
            }
        }

        /// <summary>
        /// MarginPercentage and SaleDiscPercentage are stored without range checks and are not
        /// linked to MRP or to the rates, so a negative value or one above a hundred is kept as
        /// entered.
        /// </summary>
        private decimal marginPercentage = 0;
        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set
            {
                marginPercentage = value;
                FirePropertyChanged("MarginPercentage");
            }
        }

        private decimal saleDiscPercentage = 0;
        public decimal SaleDiscPercentage
        {
            get { return saleDiscPercentage; }
            set
            {
                saleDiscPercentage = value;
                FirePropertyChanged("SaleDiscPercentage");
            }
        }

        /// <summary>
        /// Branch and StorageBin are not covered by the null replacement in FirePropertyChanged, so
        /// a null assigned to either stays null.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        private CommonMstData storageBin = new CommonMstData();
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }
        /// <summary>
        /// Unlike Branch and StorageBin, Rack has a branch in FirePropertyChanged. A null assigned
        /// here is raised once and then replaced by an empty CommonMstData.
        /// </summary>
        private CommonMstData rack = new CommonMstData();
        public CommonMstData Rack
        {
            get { return rack; }
            set
            {
                rack = value;
                FirePropertyChanged("Rack");
            }
        }

        private string styleNo = string.Empty;
        public string StyleNo
        {
            get { return styleNo; }
            set
            {
                styleNo = value;
                FirePropertyChanged("StyleNo");
            }
        }

        private int uPLUG = 0;
        public int UPLUG
        {
            get { return uPLUG; }
            set
            {
                uPLUG = value;
                FirePropertyChanged("UPLUG");
            }
        }

        private string productHSN = string.Empty;

        /// <summary>
        /// Setting ProductHSN raises no change notification, and neither does RNo.
        /// </summary>
        public string ProductHSN
        {
            get { return productHSN; }
            set
            {
                productHSN = value;
            }
        }

        public int RNo { get; set; }

        /// <summary>
        /// SchemeQty and BSchemeDiscRate are stored as given. Nothing in this class applies them to
        /// Qty, QtyIssued or any rate.
        /// </summary>
        private decimal schemeQty = 0;
        public decimal SchemeQty
        {
            get { return schemeQty; }
            set
            {
                schemeQty = value;
                FirePropertyChanged("SchemeQty");
            }
        }

        private decimal bSchemeDiscRate = 0;
        public decimal BSchemeDiscRate
        {
            get { return bSchemeDiscRate; }
            set
            {
                bSchemeDiscRate = value;
                FirePropertyChanged("BSchemeDiscRate");
            }
        }

        /// <summary>
        /// Re-entry guard for the QtyIssued clamp. Clamping assigns QtyIssued again, which calls
        /// FirePropertyChanged recursively. While this flag is true the inner call skips the clamp,
        /// so the cap is applied once and the recursion stops after one level.
        /// </summary>
        private bool issuedQty = false;


        /// <summary>
        /// The jewellery measures and charges from MakingCharges to GivenPercentage have no
        /// follow-up rule. No weight, wastage or charge is derived from another here, so the caller
        /// must keep them consistent.
        /// </summary>
        private decimal makingCharges = 0;
        public decimal MakingCharges
        {
            get { return makingCharges; }
            set { makingCharges = value;
                FirePropertyChanged("MakingCharges");
            }
        }

        private decimal stonesWeight = 0;
        public decimal StonesWeight
        {
            get { return stonesWeight; }
            set { stonesWeight = value;
                FirePropertyChanged("StonesWeight");
            }
        }

        private decimal gold = 0;
        public decimal Gold
        {
            get { return gold; }
            set
            {
                gold = value;
                FirePropertyChanged("Gold");
            }
        }

        private decimal wastagePercentage = 0;

        public decimal WastagePercentage
        {
            get { return wastagePercentage; }
            set { wastagePercentage = value;
                FirePropertyChanged("WastagePercentage");
            }
        }

        private decimal stonesCharges = 0;
        public decimal StonesCharges
        {
            get { return stonesCharges; }
            set { stonesCharges = value;
                FirePropertyChanged("StonesCharges");
            }
        }

        private decimal weight = 0;
        public decimal Weight
        {
            get { return weight; }
            set { weight = value;
                FirePropertyChanged("Weight");
            }
        }

        private decimal wastageGrams = 0;
        public decimal WastageGrams
        {
            get { return wastageGrams; }
            set { wastageGrams = value;
                FirePropertyChanged("WastageGrams");
            }
        }


        /// <summary>
        /// Qty is independent of QtyIssued and AvailableQty and is never capped, whatever the
        /// negative stock option is set to.
        /// </summary>
        private decimal qty = 0;
        public decimal Qty
        {
            get { return qty; }
            set { qty = value;
                FirePropertyChanged("Qty");
            }
        }

        private decimal carat = 0;
        public decimal Carat
        {
            get { return carat; }
            set { carat = value;
                FirePropertyChanged("Carat");
            }
        }
        

        private decimal givenPercentage = 0;
        public decimal GivenPercentage
        {
            get { return givenPercentage; }
            set { givenPercentage = value;
                FirePropertyChanged("GivenPercentage");
            }
        }

        private bool hspselect = false;
        public bool HspSelect
        {
            get { return hspselect; }
            set { hspselect = value;
                FirePropertyChanged("HspSelect");
            }
        }

        private decimal newExchangeRate = 0;
        public decimal NewExchangeRate
        {
            get { return newExchangeRate; }
            set { newExchangeRate = value;
                FirePropertyChanged("NewExchangeRate");
            }
        }
        /// <summary>
        /// The event starts with an empty handler that outside code cannot remove, so the null
        /// check in FirePropertyChanged always passes in the shown code.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private ListHelper lh;
        /// <summary>
        /// Field initialisers run before this body, so every master data property and string
        /// already holds its starting value when the constructor runs.
        /// </summary>
        public JewellerySearchPanelBodyData()
        {
            lh = new ListHelper();
        }

        /// <summary>
        /// Raises the notification before applying the follow-up rule, so a listener sees a null
        /// reference or an over-limit quantity once before it is replaced. An empty or null name
        /// raises nothing.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The notification is raised before any follow-up rule. If a handler throws,
                    // the null replacement or the quantity cap for this change does not run.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // The else-if chain matches at most one name. Names without a branch, such as
                    // SRate, Weight, Branch or StorageBin, stop after the notification.
                    if (propertyName.Equals("Product"))
                    {

                        // Assigning null puts a new empty CommonMstData in place through a second
                        // setter call, which raises a second Product notification. The same
                        // pattern holds for the other master data properties handled below.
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
                    else if (propertyName.Equals("SubCategory"))
                    {
                        if (SubCategory == null)
                        {
                            SubCategory = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Type")
                    {
                        // This branch matches "Type" with ==, while other branches use Equals. For
                        // strings both compare ordinally and case-sensitively, so a name such as
                        // "type" matches no branch.
                        if (Type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }
                    else if (propertyName == "SubType")
                    {
                        if (SubType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Style")
                    {
                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Variant")
                    {
                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Size"))
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Color"))
                    {

                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Executive"))
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("QtyIssued"))
                    {
                        // Only an assignment to QtyIssued is checked. Lowering AvailableQty later
                        // does not re-clamp an issued quantity already set. When clamping happens,
                        // listeners receive two QtyIssued notifications: first the requested
                        // value, then the capped one.
                        if (!issuedQty)
                        {
                            issuedQty = true;
                            // The option is read on every QtyIssued assignment rather than cached.
                            // A change to it applies from the next assignment on and does not
                            // revisit quantities already set.
                            if (LoginUserOptions.DoNotAllowNegativeStock)
                            {
                                // With negative stock disallowed, the issued quantity is capped at
                                // the available stock. With AvailableQty 5 and QtyIssued 8 the
                                // result is 5. With AvailableQty 0 or -2 and QtyIssued 3 the
                                // result is 0, so the issue never goes negative. A request at or
                                // below stock is kept as entered. When negative stock is allowed,
                                // no cap applies at all.
                                if (QtyIssued > AvailableQty)
                                {
                                    // Stock strictly above zero selects the cap. Stock of exactly
                                    // zero falls to the else branch, which also yields 0, so both
                                    // branches agree at zero.
                                    if (AvailableQty > 0)
                                    {
                                        QtyIssued = AvailableQty;
                                    }
                                    else
                                    {
                                        // The cap only lowers a request above stock and never
                                        // raises one below it. With AvailableQty -2, a QtyIssued
                                        // of -5 is not above stock, so it never reaches here and
                                        // stays -5.
                                        QtyIssued = decimal.Zero;
                                    }
                                }
                            }
                        }
                        // The flag is cleared after the branch whether or not clamping ran, so the
                        // next assignment from outside is checked again. The inner recursive call
                        // also clears it before the outer call finishes, which changes nothing
                        // because the clamp has already been applied.
                        issuedQty = false;
                    }
                    else if (propertyName.Equals("Rack"))
                    {
                        if (Rack == null)
                        {
                            Rack = new CommonMstData();
                        }
                    }

                }

            }
        }
    }
}
