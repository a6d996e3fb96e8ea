/*
 * Two bindable models back a point-of-sale search panel. AccountingPOSSearchPanelBodyData holds
 * one line of item attributes, stock, rates, storage location and expiry, and
 * AccountingPOSSearchPanelData holds the matching search criteria. Nearly every setter stores its
 * value and then calls its class's FirePropertyChanged, which raises PropertyChanged and
 * afterwards repairs the value for selected names. For most CommonMstData properties, a null is
 * replaced with a fresh empty instance through the same setter, so assigning null produces two
 * notifications. The line class also clamps QtyIssued against AvailableQty when
 * LoginUserOptions.DoNotAllowNegativeStock is on, with the issuedQty flag stopping the clamp's own
 * reassignment from clamping again.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Bindable data for one line of the search panel: item master references, quantities, several
    /// rates, location and expiry. FirePropertyChanged is the single point where notification and
    /// value repair happen.
    /// </summary>
    public class AccountingPOSSearchPanelBodyData : INotifyPropertyChanged
    {
        ListHelper lh;
        /// <summary>
        /// The empty delegate gives the event a handler from construction, so raising it with no
        /// subscribers does not throw and the null test in FirePropertyChanged passes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public AccountingPOSSearchPanelBodyData()
        {
            lh = new ListHelper();
        }


        /// <summary>
        /// A null or empty name raises nothing and repairs nothing. The event is raised before any
        /// repair, so subscribers first see the value exactly as assigned (a null object or an
        /// unclamped quantity), then get a second notification if a branch below reassigns it.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Only one branch in this chain can match a given name. Names not listed here,
                    // such as Branch or StorageBin, are notified but never repaired.
                    if (propertyName.Equals("Product"))
                    {
                        // Setting Product = null raises "Product" with null; this line then
                        // assigns a new CommonMstData, whose setter re-enters here with "Product".
                        // The property is now non-null, so the recursion stops after one extra
                        // notification and the getter never returns null afterwards.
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
                        // issuedQty is false on the first entry, so the clamp runs. When the clamp
                        // assigns QtyIssued, the setter re-enters this method with the flag true
                        // and skips the clamp, which prevents endless recursion.
                        if (!issuedQty)
                        {
                            issuedQty = true;
                            // The option is read on every QtyIssued assignment, so changing it
                            // affects the next assignment only and does not revisit values already
                            // stored.
                            if (LoginUserOptions.DoNotAllowNegativeStock)
                            {
                                // With AvailableQty 5, assigning QtyIssued = 8 raises "QtyIssued"
                                // with 8, then this branch sets 5 and raises it again. Assigning 5
                                // or less leaves the value alone.
                                if (QtyIssued > AvailableQty)
                                {
                                    // When no stock is available, the issued quantity is forced to
                                    // zero rather than to a zero or negative AvailableQty. With
                                    // AvailableQty -2, assigning 3 ends at 0. A negative QtyIssued
                                    // that is not above AvailableQty passes through unchanged.
                                    if (AvailableQty > 0)
                                    {
                                        QtyIssued = AvailableQty;
                                    }
                                    else
                                    {
                                        QtyIssued = 0;
                                    }
                                }
                            }
                        }
                        // The nested call from the clamp also reaches this line and clears the
                        // flag before the outer call finishes. The outer call then clears it
                        // again, so every later QtyIssued assignment is checked afresh.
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

        /// <summary>
        /// Backing field for SRate, which is declared further down. The fields for SchemeQty and
        /// BSchemeDiscRate sit at the end of the class.
        /// </summary>
        private decimal sRate = 0;
        /// <summary>
        /// Stored as given with no range check and no effect on other rates.
        /// </summary>
        public decimal BSchemeDiscRate
        {
            get { return bSchemeDiscRate; }
            set
            {
                bSchemeDiscRate = value; FirePropertyChanged("BSchemeDiscRate");
            }
        }

        public decimal SchemeQty
        {
            get { return schemeQty; }
            set
            {
                schemeQty = value; FirePropertyChanged("SchemeQty");
            }
        }

        /// <summary>
        /// Compared against QtyIssued only when QtyIssued is assigned. Lowering AvailableQty later
        /// does not re-clamp a quantity already issued.
        /// </summary>
        private decimal availableQty = 0;
        private decimal qtyIssued = 0;
        private CommonMstData product = new CommonMstData();
        private string productGroup = string.Empty;
        private CommonMstData executive = new CommonMstData();
        private string lineInfo = string.Empty;
        /// <summary>
        /// Re-entrancy flag for the QtyIssued clamp. It is true only while FirePropertyChanged is
        /// inside the clamp branch.
        /// </summary>
        private bool issuedQty = false;
        string styleNo = string.Empty;
        public string StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; FirePropertyChanged("StyleNo"); }
        }
        /// <summary>
        /// Unlike the other CommonMstData fields, Branch and StorageBin have no branch in
        /// FirePropertyChanged, so assigning null to them leaves null in place.
        /// </summary>
        CommonMstData branch = new CommonMstData();
        CommonMstData storageBin = new CommonMstData();
        CommonMstData rack = new CommonMstData();
        /// <summary>
        /// Covered by the null-replacement branch, so a null assignment ends with an empty
        /// CommonMstData.
        /// </summary>
        public CommonMstData Rack
        {
            get { return rack; }
            set { rack = value; FirePropertyChanged("Rack"); }
        }

        public CommonMstData Branch
        {
            get { return branch; }
            set { branch = value; FirePropertyChanged("Branch"); }
        }
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set { storageBin = value; FirePropertyChanged("StorageBin"); }

        }
        decimal saleDiscPercentage = 0;
        public decimal SaleDiscPercentage
        {
            get { return saleDiscPercentage; }
            set
            {
                saleDiscPercentage = value;
                FirePropertyChanged("SaleDiscPercentage");
            }
        }
        decimal marginPercentage = 0;
        public decimal MarginPercentage
        {
            get { return marginPercentage; }
            set
            {
                marginPercentage = value;
                FirePropertyChanged("MarginPercentage");
            }
        }
     
        CommonMstData type = new CommonMstData();

        public CommonMstData Type
        {
            get { return type; }
            set { type = value; FirePropertyChanged("Type"); }
        }
        CommonMstData subType = new CommonMstData();

        public CommonMstData SubType
        {
            get { return subType; }
            set { subType = value; FirePropertyChanged("SubType"); }
        }
        CommonMstData style = new CommonMstData();

        public CommonMstData Style
        {
            get { return style; }
            set { style = value; FirePropertyChanged("Style"); }
        }
        CommonMstData variant = new CommonMstData();

        public CommonMstData Variant
        {
            get { return variant; }
            set { variant = value; FirePropertyChanged("Variant"); }
        }
        decimal mrp = 0;
        public decimal MRP
        {
            get { return mrp; }
            set
            {
                mrp = value; FirePropertyChanged("MRP");
            }
        }
        /// <summary>
        /// These plain-text location fields are independent of the Branch and StorageBin objects.
        /// Setting one does not update the other.
        /// </summary>
        string branchStr = string.Empty;
        string locationStr = string.Empty;
        string binStr = string.Empty;
        public string BranchStr
        {
            get { return branchStr; }
            set { branchStr = value; FirePropertyChanged("BranchStr"); }
        }
        public string LocationStr
        {
            get { return locationStr; }
            set { locationStr = value; FirePropertyChanged("LocationStr"); }
        }
        public string BinStr
        {
            get { return binStr; }
            set { binStr = value; FirePropertyChanged("BinStr"); }
        }

        /// <summary>
        /// Only stored and notified here. Nothing in this class reads HspSelect or Select.
        /// </summary>
        bool hspselect = false;
        public bool HspSelect
        {
            get { return hspselect; }
            set { hspselect = value; FirePropertyChanged("HspSelect"); }
        }

        int select = 0;
        public int Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select"); }
        }
        int refRowNo = 0;
        public int RefRowNo
        {
            get { return refRowNo; }
            set { refRowNo = value; FirePropertyChanged("RefRowNo"); }
        }
        string barcode = string.Empty;
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; FirePropertyChanged("Barcode"); }
        }
        /// <summary>
        /// Rate, SRate, SalesRate, PRate and MRP are separate values. No setter derives one from
        /// another, so callers keep them consistent.
        /// </summary>
        decimal rate = 0;
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }
        decimal newExchangeRate = 0;
        public decimal NewExchangeRate
        {
            get { return newExchangeRate; }
            set { newExchangeRate = value; FirePropertyChanged("NewExchangeRate"); }
        }

        long transId = 0;
        public long TransId
        {
            get { return transId; }
            set { transId = value; FirePropertyChanged("TransId"); }
        }

        /// <summary>
        /// Starts as the text "0%", not a number, so consumers that compute with it must parse it.
        /// </summary>
        string prevPerc = "0%";
        public string PrevPerc
        {
            get { return prevPerc; }
            set { prevPerc = value; FirePropertyChanged("PrevPerc"); }
        }

        /// <summary>
        /// Starts at LoginUserSession._defaultDate rather than DateTime.MinValue, so a line whose
        /// expiry was never set carries that session default.
        /// </summary>
        DateTime expiryDate = LoginUserSession._defaultDate;
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
            set { expiryDate = value; FirePropertyChanged("ExpiryDate"); }
        }

        /// <summary>
        /// The formatted views below are computed on read and raise no notification of their own.
        /// Only "ExpiryDate" is raised, so a binding to one of these strings refreshes only when it
        /// re-reads. This property and ExpiryDateAsyyyyMMdd produce the same year-month-day text.
        /// </summary>
        public string ExpiryDateAsString
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Day-month-year order with hyphens, built from the same expiryDate field.
        /// </summary>
        public string ExpiryDateAsddMMyyyy
        {
            get { return expiryDate.ToString("dd-MM-yyyy"); }
        }
        /// <summary>
        /// Month-day-year order with hyphens.
        /// </summary>
        public string ExpiryDateAsMMddyyyy
        {
            get { return expiryDate.ToString("MM-dd-yyyy"); }
        }
        public string ExpiryDateAsyyyyMMdd
        {
            get { return expiryDate.ToString("yyyy-MM-dd"); }
        }
        decimal exchangeRate = 0;
        public decimal ExchangeRate
        {
            get { return exchangeRate; }
            set { exchangeRate = value; FirePropertyChanged("ExchangeRate"); }
        }
        long currencyId = 0;
        public long CurrencyId
        {
            get { return currencyId; }
            set { currencyId = value; FirePropertyChanged("CurrencyId"); }
        }
        decimal salesRate = 0;
        public decimal SalesRate
        {
            get { return salesRate; }
            set { salesRate = value; FirePropertyChanged("SalesRate"); }
        }
        /// <summary>
        /// The ratios are stored as given. Nothing here computes them from the VAT-inclusive or
        /// VAT-exclusive rates.
        /// </summary>
        decimal ratioWithoutVAT = 0;
        public decimal RatioWithoutVAT
        {
            get { return ratioWithoutVAT; }
            set { ratioWithoutVAT = value; FirePropertyChanged("RatioWithoutVAT"); }
        }

        decimal ratioWithVAT = 0;
        public decimal RatioWithVAT
        {
            get { return ratioWithVAT; }
            set { ratioWithVAT = value; FirePropertyChanged("RatioWithVAT"); }
        }
        decimal pRate = 0;
        public decimal PRate
        {
            get { return pRate; }
            set { pRate = value; FirePropertyChanged("PRate"); }
        }
        /// <summary>
        /// The setter stores the value before notifying, and FirePropertyChanged may then overwrite
        /// it. Reading QtyIssued right after assigning can return less than what was assigned.
        /// </summary>
        public decimal QtyIssued
        {
            get { return qtyIssued; }
            set
            {
                qtyIssued = value;
                FirePropertyChanged("QtyIssued");

            }
        }
        /// <summary>
        /// Assigning AvailableQty only notifies. The clamp is tied to the "QtyIssued" name, so it
        /// does not run here.
        /// </summary>
        public decimal AvailableQty
        {
            get { return availableQty; }
            set { availableQty = value; FirePropertyChanged("AvailableQty"); }
        }
        public decimal SRate
        {
            get { return sRate; }
            set { sRate = value; FirePropertyChanged("SRate"); }
        }

        CommonMstData brand = new CommonMstData();
        CommonMstData category = new CommonMstData();
        CommonMstData subCategory = new CommonMstData();
        /// <summary>
        /// Brand, Category and SubCategory are all covered by the null-replacement branches, so
        /// none of them stays null after assignment.
        /// </summary>
        public CommonMstData Brand
        {
            get { return brand; }
            set
            {
                brand = value; FirePropertyChanged("Brand");
            }
        }
        public CommonMstData Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }
        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanged("SubCategory"); }
        }

        string consignmentNo = string.Empty;
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }
        string partNo2 = string.Empty;
        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }

        /// <summary>
        /// A plain auto-property, so changes to RNo raise no PropertyChanged.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Initialised to an empty CommonMstData, and a null assignment is replaced, so code
        /// reading Product can rely on a non-null instance.
        /// </summary>
        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }
        /// <summary>
        /// In this class ProductGroup is a string and has no repair branch, so null can be stored.
        /// </summary>
        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }
        CommonMstData size = new CommonMstData();
        CommonMstData color = new CommonMstData();
        public CommonMstData Color
        {
            get { return color; }
            set
            {
                color = value; FirePropertyChanged("Color");
            }
        }
        public CommonMstData Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }

        /// <summary>
        /// Covered by the null-replacement branch like the item references.
        /// </summary>
        public CommonMstData Executive
        {
            get { return executive; }
            set { executive = value; FirePropertyChanged("Executive"); }
        }

        /// <summary>
        /// Free text with no repair. Null is stored as given.
        /// </summary>
        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value; FirePropertyChanged("LineInfo");
            }
        }
        /// <summary>
        /// Stored and notified only. No other member reads it.
        /// </summary>
        int uPLUG = 0;
        public int UPLUG
        {
            get { return uPLUG; }
            set { uPLUG = value; FirePropertyChanged("UPLUG"); }
        }

        string productHSN = string.Empty;
        /// <summary>
        /// This setter skips FirePropertyChanged, so bound views are not told when the HSN text
        /// changes.
        /// </summary>
        public string ProductHSN { get { return productHSN; } set { productHSN = value; } }
        /// <summary>
        /// Backing fields for SchemeQty and BSchemeDiscRate declared above. Both start at zero.
        /// </summary>
        decimal schemeQty = 0;
        decimal bSchemeDiscRate = 0;
    }

    /// <summary>
    /// Search criteria for the panel, most of them CommonMstData selections. It uses the same
    /// notify-then-repair pattern as the line class, without any quantity logic.
    /// </summary>
    public class AccountingPOSSearchPanelData : INotifyPropertyChanged
    {
        /// <summary>
        /// As in the line class, the no-op handler keeps raising the event safe when nothing is
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public AccountingPOSSearchPanelData()
        {
        }

        /// <summary>
        /// Raises the event, then replaces a null with a new CommonMstData for Product, Brand,
        /// Category, SubCategory, Color, Size, Type, SubType, Style, Variant, ProductGroup and
        /// Rack. Each replacement goes through the setter, giving a second notification with the
        /// same name. PriceList and Bin have no branch, so null stays in them.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName.Equals("Product"))
                    {
                        if (Product == null)
                        {
                            Product = new CommonMstData();
                        }
                    }
                    // These first checks are separate if statements rather than an else-if chain.
                    // Each name can match only one test, so the result is the same as a chain,
                    // just with more string comparisons per call.
                    if (propertyName.Equals("Brand"))
                    {
                        if (Brand == null)
                        {
                            Brand = new CommonMstData();
                        }
                    }

                    if (propertyName.Equals("Category"))
                    {
                        if (Category == null)
                        {
                            Category = new CommonMstData();
                        }
                    }
                    if (propertyName.Equals("SubCategory"))
                    {
                        if (SubCategory == null)
                        {
                            SubCategory = new CommonMstData();
                        }
                    }

                    if (propertyName.Equals("Color"))
                    {
                        if (Color == null)
                        {
                            Color = new CommonMstData();
                        }
                    }
                    // The else-if chain from here hangs on the Size test. Names other than "Size"
                    // still reach Type, SubType and the rest, because only a match on Size skips
                    // them.
                    if (propertyName.Equals("Size"))
                    {
                        if (Size == null)
                        {
                            Size = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Type"))
                    {
                        if (Type == null)
                        {
                            Type = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("SubType"))
                    {
                        if (SubType == null)
                        {
                            SubType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Style"))
                    {
                        if (Style == null)
                        {
                            Style = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Variant"))
                    {
                        if (Variant == null)
                        {
                            Variant = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("ProductGroup"))
                    {
                        // Here ProductGroup is a CommonMstData, unlike the string of the same name
                        // in the line class, so it can take the same null replacement.
                        if (ProductGroup == null)
                        {
                            ProductGroup = new CommonMstData();
                        }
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

        /// <summary>
        /// Every CommonMstData criterion starts as an empty instance, so an untouched criterion is
        /// an empty object rather than null.
        /// </summary>
        CommonMstData productGroup = new CommonMstData();
        CommonMstData product = new CommonMstData();
        CommonMstData type = new CommonMstData();
        CommonMstData subType = new CommonMstData();
        CommonMstData style = new CommonMstData();
        CommonMstData variant = new CommonMstData();
        CommonMstData rack = new CommonMstData();
        string styleNo = string.Empty;
        CommonMstData priceList = new CommonMstData();
        /// <summary>
        /// The date criterion is kept as raw text. No parsing or format check happens here.
        /// </summary>
        string date = string.Empty;
        string consignmentNo = string.Empty;
        CommonMstData brand = new CommonMstData();
        CommonMstData category = new CommonMstData();
        CommonMstData subCategory = new CommonMstData();
        string partNo2 = string.Empty;
        CommonMstData size = new CommonMstData();
        CommonMstData color = new CommonMstData();
        string barcode = string.Empty;
        /// <summary>
        /// Backs Bin. It is not in the repair list, so assigning null leaves it null.
        /// </summary>
        CommonMstData bin = new CommonMstData();

        public string Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }
        public CommonMstData PriceList
        {
            get { return priceList; }
            set { priceList = value; FirePropertyChanged("PriceList"); }
        }
        public CommonMstData Rack
        {
            get { return rack; }
            set { rack = value; FirePropertyChanged("Rack"); }
        }
        public string StyleNo
        {
            get { return styleNo; }
            set { styleNo = value; FirePropertyChanged("StyleNo"); }
        }
        public CommonMstData Type
        {
            get { return type; }
            set
            { type = value; FirePropertyChanged("Type"); }
        }
        public CommonMstData SubType
        {
            get { return subType; }
            set { subType = value; FirePropertyChanged("SubType"); }

        }
        public CommonMstData Style
        {
            get { return style; }
            set { style = value; FirePropertyChanged("Style"); }
        }
        public CommonMstData Variant
        {
            get { return variant; }
            set { variant = value; FirePropertyChanged("Variant"); }
        }
        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }
        public CommonMstData ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }
        public string ConsignmentNo
        {
            get { return consignmentNo; }
            set { consignmentNo = value; FirePropertyChanged("ConsignmentNo"); }
        }
        public CommonMstData Brand
        {
            get { return brand; }
            set { brand = value; FirePropertyChanged("Brand"); }
        }
        public CommonMstData Category
        {
            get { return category; }
            set { category = value; FirePropertyChanged("Category"); }
        }
        public CommonMstData SubCategory
        {
            get { return subCategory; }
            set { subCategory = value; FirePropertyChanged("SubCategory"); }
        }
        public string PartNo2
        {
            get { return partNo2; }
            set { partNo2 = value; FirePropertyChanged("PartNo2"); }
        }
        public CommonMstData Size
        {
            get { return size; }
            set { size = value; FirePropertyChanged("Size"); }
        }
        public CommonMstData Color
        {
            get { return color; }
            set { color = value; FirePropertyChanged("Color"); }
        }
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; FirePropertyChanged("Barcode"); }
        }
        public CommonMstData Bin
        {
            get { return bin; }
            set { bin = value; FirePropertyChanged("Bin"); }
        }
    }
}
